/*
 * A view model for one weekly challenge lobby cell. SetData binds a WeeklyChallengeLobbyCellModel,
 * raises the type flags and tiles, then raises only the properties its type uses, and for buddies
 * loads the picture and vanity frame. The static _currentPlayerScore, written when a Me cell is
 * bound, is shared by all cells and decides whether milestone boxes show as opened, so a milestone
 * bound before the Me cell compares against the earlier value. The static MilestonePressed flag
 * stops the milestone dialog from being pushed twice until the infos dialog clears it.
 */
using UnityEngine;
using Dice.Client;
using Dice.Client.Modules.Localization;
using RentaFen;
using TorneVik.Common;
using TorneVik.Dice.Common;

public class WeeklyChallengeLobbyCellViewModel : ScrollableLobbyCellViewModel
{
    #region Members

    private WeeklyChallengeLobbyCellModel _data;
    private Sprite _buddyPicture;
    private Sprite _buddyVanityFrame;
    /// <summary>
    /// Shared by every cell and 0 until a Me cell is bound, so until then only milestones at or
    /// below 0 count as opened.
    /// </summary>
    private static int _currentPlayerScore = 0;

    #endregion Members

    #region Constructors

    public WeeklyChallengeLobbyCellViewModel()
    {
    }

    #endregion Constructors

    public override void SetData(object data)
    {
        base.SetData(data);
        // data must be a WeeklyChallengeLobbyCellModel; any other type makes the cast throw.
        _data = (WeeklyChallengeLobbyCellModel) data;

        RaisePropertyChanged("IsMilestone", IsMilestone);
        RaisePropertyChanged("IsEndGoal", IsEndGoal);
        RaisePropertyChanged("IsBuddy", IsBuddy);
        RaisePropertyChanged("IsMe", IsMe);
        RaisePropertyChanged("IsRainbow", IsRainbow);
        RaisePropertyChanged("RainbowTile", RainbowTile);
        RaisePropertyChanged("BackgroundTile", BackgroundTile);

        switch (_data.Type)
        {
            case WeeklyChallengeLobbyCellModel.CellType.Buddy:
                RaisePropertyChanged("Score", Score);
                RaisePropertyChanged("BuddyName", BuddyName);
                RaisePropertyChanged("RankSprite", RankSprite);
                RaisePropertyChanged("AnchorLeft", AnchorLeft);
				RaisePropertyChanged("CaretPosition", CaretPosition);
				RaisePropertyChanged("PlayerRank", PlayerRank);
				RaisePropertyChanged("HasTextRank", HasTextRank);

				UpdateBuddyPicture();
				UpdateBuddyVanityFrame();
                break;
            case WeeklyChallengeLobbyCellModel.CellType.Milestone:
                RaisePropertyChanged("IsMegaBox", IsMegaBox);
                RaisePropertyChanged("IsPrizeBox", IsPrizeBox);
                RaisePropertyChanged("IsOpenedBox", IsOpenedBox);
                RaisePropertyChanged("IsOpenedMegaBox", IsOpenedMegaBox);
                break;
            case WeeklyChallengeLobbyCellModel.CellType.Me:
                RaisePropertyChanged("Score", Score);
                RaisePropertyChanged("RankSprite", RankSprite);
                RaisePropertyChanged("AnchorLeft", AnchorLeft);
                RaisePropertyChanged("CaretPosition", CaretPosition);
				RaisePropertyChanged("PlayerRank", PlayerRank);
				RaisePropertyChanged("HasTextRank", HasTextRank);
               	// Stored after the raises above, so milestone cells bound later compare against
               	// this score.
               	_currentPlayerScore = _data.Score;
                break;
        }

    }

	private void UpdateBuddyVanityFrame()
	{
		VanityItemManager itemManager = CommonServiceFactory.GetService<VanityItemManager>();
		
		itemManager.LoadVanityFrameSprite(_data.Buddy.EquippedVanityItems, texture =>
		                                  {
			_buddyVanityFrame = texture;
			RaisePropertyChanged("BuddyVanityFrame", BuddyVanityFrame);
		});
	}

	private void UpdateBuddyPicture()
	{
		StaticImages staticImages = CommonServiceFactory.GetService<StaticImages>();

		TextureManager textureManager = CommonServiceFactory.GetService<TextureManager>();
		// When the cell is reused, the texture loaded for the previous buddy is released, but the
		// shared default sprite is not.
		if (_buddyPicture != null && _buddyPicture != staticImages.DefaultProfilePictureSprite)
		{
			textureManager.ReleaseTexture(_buddyPicture.texture);
		}

		// The default sprite is shown at once so a reused cell doesn't keep the previous buddy's
		// picture while the download runs.
		_buddyPicture = staticImages.DefaultProfilePictureSprite;
		RaisePropertyChanged("BuddyPicture", _buddyPicture);

		// Coroutines can't start on an inactive object, so an inactive cell, or a buddy with no
		// picture, keeps the default.
		if (this.gameObject.activeInHierarchy && !string.IsNullOrEmpty(_data.Buddy.UserPicture.Medium ))
		{
			StartCoroutine(textureManager.GetSprite(_data.Buddy.UserPicture.Medium, delegate(Sprite texture)
			{
				_buddyPicture = texture;
				RaisePropertyChanged("BuddyPicture", _buddyPicture);
			}));
		}
	}

	/// <summary>
	/// Set by ShowMilestoneInfos and cleared by WeeklyChallengeInfosViewModel's HidePopup and
	/// OnDisable.
	/// </summary>
	public static bool MilestonePressed = false;

    public void ShowMilestoneInfos()
    {
        if (CommonServiceFactory.ServiceExists<WeeklyChallengeMilestoneInfosViewModel>() && !MilestonePressed)
        {
            MilestonePressed = true;
            WeeklyChallengeManager weeklyChallengeManager = CommonServiceFactory.GetService<WeeklyChallengeManager>();
            // The challenge is refreshed and this cell's score passed in before the milestone
            // dialog is pushed.
            weeklyChallengeManager.UpdateCurrentChallenge();
            CommonServiceFactory.GetService<WeeklyChallengeMilestoneInfosViewModel>().SetScore(_data.Score);
            CommonServiceFactory.GetService<RootViewStack>().Push(CommonServiceFactory.GetService<WeeklyChallengeMilestoneInfosViewModel>(), true, true);
        }
    }

    public virtual void OpenRivalStats()
    {
        // Converted before the wait so the callback captures the player data of this cell's buddy.
        var buddyPlayerDto = _data.Buddy.UserInfoToPlayerDto();
        ServiceUtility.WaitForService<StatsHeaderViewModel>(statsView =>
        {
            RaiseTrigger("HeaderButton", null);

            statsView.SetStatsSettings(false, true, buddyPlayerDto);
            CommonServiceFactory.GetService<RootViewStack>().Push(statsView, false, true);
        });
    }

    #region Properties

    public string Score
    {
        get
        {
            return string.Format(LocalizationManager.GetString("WeeklyChallengeScore", "{0} pts", "Scores shown in the weekly challenge lobby."), _data.Score);
        }
    }

    public Sprite RankSprite { get { return _data.Rank;  } }


    public bool AnchorLeft { get { return _data.AnchorLeft; } }

    public float CaretPosition { get { return _data.CaretPosition; } }

    public Sprite BackgroundTile { get { return _data.BackgroundTile; } }
    public Sprite RainbowTile { get { return _data.RainbowTile; } }

    public bool IsRainbow { get { return _data.IsRainbow; } }

    public Sprite BuddyPicture { get { return _buddyPicture; } }
    public Sprite BuddyVanityFrame { get { return _buddyVanityFrame; } }
    public string BuddyName { get { return _data.Buddy != null ? _data.Buddy.Name : string.Empty; } }

    public bool IsMilestone { get { return _data.Type == WeeklyChallengeLobbyCellModel.CellType.Milestone; } }
    public bool IsEndGoal { get { return _data.Type == WeeklyChallengeLobbyCellModel.CellType.EndGoal; } }
    public bool IsBuddy { get { return _data.Type == WeeklyChallengeLobbyCellModel.CellType.Buddy; } }
    public override bool IsMe { get { return _data.Type == WeeklyChallengeLobbyCellModel.CellType.Me; } }

    private bool ShouldUseMegaBox
    {
        get
        {
            WeeklyChallengeManager weeklyChallengeManager = CommonServiceFactory.GetService<WeeklyChallengeManager>();
            // The comparison is strict: with a goal of 5000, a 5000 milestone uses the regular box
            // and a 6000 one uses the mega box.
            if (_data.Score > weeklyChallengeManager.CurrentChallenge.Goal)
            {
                return true;
            }
            return false;
        }
    }

    public bool IsPrizeBoxOpen
    {
        get
        {
            // With a player score of 3200, a 3000 milestone is open and a 4000 one is not.
            return _currentPlayerScore >= _data.Score;
        }

    }

    /// <summary>
    /// The four box flags pair ShouldUseMegaBox with IsPrizeBoxOpen, so exactly one of them is true
    /// for any cell.
    /// </summary>
    public bool IsMegaBox
    {
        get
        {
            return ShouldUseMegaBox && !IsPrizeBoxOpen;
        }
    }

    public bool IsPrizeBox
    {
        get
        {
            return !ShouldUseMegaBox && !IsPrizeBoxOpen;
        }
    }

    public bool IsOpenedBox
    {
        get
        {
            return !ShouldUseMegaBox && IsPrizeBoxOpen;
        }
    }

    public bool IsOpenedMegaBox
    {
        get
        {
            return ShouldUseMegaBox && IsPrizeBoxOpen;
        }
    }

    public override int Index { get { return _data.Index; } }

	/// <summary>
	/// A rank of 4 shows the number as text, while ranks 3 and below do not.
	/// </summary>
	public bool HasTextRank { get { return _data.CellRank > 3; } }

	public string PlayerRank { get { return _data.CellRank.ToString(); } }

    #endregion Properties

}
