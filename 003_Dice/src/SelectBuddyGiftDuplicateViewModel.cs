using System.Collections.Generic;
using TorneVik.Common;

/// <summary>
/// The buddy list of the gifting game: the players suggested for the duplicate die, from which the
/// player picks the one to give it to, or leaves the pick to luck.
/// </summary>
public class SelectBuddyGiftDuplicateViewModel : SelectBuddyViewModel
{
    private List<SelectGiftDuplicateBuddyCellChallengeModel> _cells = new List<SelectGiftDuplicateBuddyCellChallengeModel>();

    public IEnumerable<SelectGiftDuplicateBuddyCellChallengeModel> SelectBuddyCellChallengeData
    {
        get { return _cells; }
    }

    public override void OnLoaded()
    {
        CommonServiceFactory.GetService<Views>().SelectBuddyGiftDuplicateView = this;
    }

    public override void LoadData()
    {
        base.LoadData();
        _selectBuddiesChallengeManager.UpdateSuggestedGiftDuplicateUsers(() => UpdateList());
    }

    protected override void UpdateList(string filter = null)
    {
        _cells.Clear();

        if (_selectBuddiesChallengeManager.SuggestedGiftingGameUserDtoList != null)
        {
            foreach (var o in _selectBuddiesChallengeManager.SuggestedGiftingGameUserDtoList)
            {
                if (string.IsNullOrEmpty(filter) || o.User.Name.ToLower().Contains(filter.ToLower()))
                    _cells.Add(new SelectGiftDuplicateBuddyCellChallengeModel(o));
            }
        }

        RaisePropertyChanged("SelectBuddyCellChallengeData", _cells);
    }

    public void SelectRandomBuddy()
    {
        _selectBuddiesChallengeManager.IsFeelLucky = true;
        CommonServiceFactory.GetService<Views>().RChallengeGiftDuplicateViewModel.OnComingBack();
        TransitionOut(false);
    }
}
