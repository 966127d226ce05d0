/*
 * Overlay shown after a five of a kind, offering a keep-playing button, a help FAQ and a bonus
 * message. The message and the deferred close both read IsFirstFiveOfKind from the parent
 * BaseGameBoardViewModel found in the hierarchy.
 */
using Dice.Client.Modules.Localization;
using Helpshift;
using RentaFen;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FiveOfKindOverlayViewModel : ViewModel
{
    /// <summary>
    /// Seconds TransitionOutDeferred waits before it decides whether to close the overlay.
    /// </summary>
    public float delaySeconds = 5f;

    public void KeepPlaying()
    {
        TransitionOut(false);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
    }

    private IEnumerator TransitionOutDeferred()
    {
        yield return new WaitForSeconds(delaySeconds);

        BaseGameBoardViewModel baseGameVM = GetComponentInParent<BaseGameBoardViewModel>();
        // Closes by itself only when no board is found or this is the first five of a kind.
        // Otherwise the overlay stays open until KeepPlaying is called.
        if (baseGameVM == null || baseGameVM.IsFirstFiveOfKind)
        {
            TransitionOut(false);
        }
    }

    public void InfoButton()
    {
        Dictionary<string, object> config = new Dictionary<string, object>();
        HelpshiftSdk.getInstance().showSingleFAQ("168", config);
    }

    public string KeepPlayingText
    {
        get
        {
            return LocalizationManager.GetString("KeepPlaying", "Keep Playing!", "Message shown on keep playing button after scoring an additinal 5 of a Kind.");
        }
    }

    public string FiveOfKindBonusText
    {
        get
        {
            BaseGameBoardViewModel baseGameVM = GetComponentInParent<BaseGameBoardViewModel>();
            if (baseGameVM == null)
            {
                return null;
            }
            else
            {
                // The first five of a kind gets a reminder that more can be scored in the same
                // game. Later ones explain the 50 bonus points instead.
                return baseGameVM.IsFirstFiveOfKind ? LocalizationManager.GetString("FirstFiveOfAKindText", "Great job! And remember, you can score multiple Five of a Kinds each game!", "Message shown on Bonus notification after a subsequent 5 of a Kind.") : LocalizationManager.GetString("FiveOfKindBonusText", "Score this turn like you normally would and get 50 BONUS POINTS!", "Message shown on Bonus notification after a subsequent 5 of a Kind.");
            }
        }
    }
}
