/*
 * Help menu actions. Each one hides the dropdown, then opens the tutorial board, a single
 * Helpshift FAQ or the full FAQ list.
 */
using Dice.Client;
using Helpshift;
using RentaFen;
using System.Collections.Generic;
using TorneVik.Common;

public class HelpDropDownViewModel : ViewModel
{
    public void ViewTutorial()
    {
        this.gameObject.SetActive(false);
        // The tutorial board loads asynchronously, and the tutorial flag is set only in the
        // callback once the board is shown.
        CommonServiceFactory.GetService<GameboardsLoader>().GetTutorialGameboardViewModel((gameboardView) =>
        {
            gameboardView.Show(false);
            NewUserExperienceManager.IsTutorial = true;
        });
    }

    public void ViewScoreCombos()
    {
        this.gameObject.SetActive(false);
        Dictionary<string, object> config = new Dictionary<string, object>();
        HelpshiftSdk.getInstance().showSingleFAQ("2074", config);
    }

    public void ViewHelpGuide()
    {
        this.gameObject.SetActive(false);
        HelpshiftSdk.getInstance().showFAQs();
    }

    public void HideHelp()
    {
        // Ignored while a transition is already running.
        if (!IsTransitioning)
        {
            TransitionOut(false);
        }
    }
}
