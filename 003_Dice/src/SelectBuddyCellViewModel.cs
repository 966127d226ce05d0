using TorneVik.Common;
using UnityEngine;

/// <summary>
/// A row in a pick-a-player list. Subclasses load the player's picture, vanity frame and dice
/// for their kind of data; tapping the row selects the player.
/// </summary>
public abstract class SelectBuddyCellViewModel : RentaFen.ViewModel
{
    protected SelectBuddiesChallengeManager _selectBuddiesChallengeManager;
    protected Sprite _buddyPicture;
    protected Sprite _buddyVanityFrame;
    protected Sprite _vanityDicePicture;

    protected virtual void Awake()
    {
        _selectBuddiesChallengeManager = CommonServiceFactory.GetService<SelectBuddiesChallengeManager>();
    }

    public Sprite BuddyPicture
    {
        get { return _buddyPicture; }
    }

    public Sprite BuddyVanityFrame
    {
        get { return _buddyVanityFrame; }
    }

    public Sprite VanityDicePicture
    {
        get { return _vanityDicePicture; }
    }

    public abstract void SelectBuddy();

    protected abstract void UpdateBuddyPicture();

    protected abstract void UpdateBuddyVanityFrame();

    protected abstract void UpdateBuddyVanityDice();
}
