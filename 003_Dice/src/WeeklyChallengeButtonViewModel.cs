/*
 * Drives a lobby button for the current weekly challenge. It shows progress or completion, the
 * time left with a warning color, and a reward thumbnail. Challenge data is read live from
 * WeeklyChallengeManager through pass-through properties. The fields hold only derived display
 * state. Start gets the manager, works out the score state, requests the dice thumbnail, publishes
 * the ready flags and subscribes to manager changes. From then on, score updates recompute
 * completion, and time-left updates publish the new text and may switch the colors to the warning
 * state.
 */
using UnityEngine;
using System.Collections.Generic;
using TorneVik;
using TorneVik.Common;
using Dice.Client.Modules.Localization;
using Dice.Client.Modules.Economy;
using System;
using TorneVik.Client.Services;
using TorneVik.Common.RecurringChallenges;

public class WeeklyChallengeButtonViewModel : RentaFen.ViewModel
{
	private Color _weeklyChallengeTimeLeftTextColor;
	private Color _weeklyChallengeClockTimerColor;
	private bool _weeklyChallengeCompleted;
    private WeeklyChallengeManager _weeklyChallengeManager;
	private bool _weeklyChallengeReady;
    private bool _weeklyChallengeLobbyReady;
    private Sprite _diceReward;
    private bool _vanityItemLoaded;

    public WeeklyChallengeButtonViewModel() : base()
	{
		// constructor is called directly and clobbers Unity properties! Use Start
	}

	protected override void Start()
	{
		base.Start();

		// Both colors start as opaque black. UpdateWarningDate is the only place that changes
		// them.
		_weeklyChallengeTimeLeftTextColor = new UnityEngine.Color(0, 0, 0, 1);
		_weeklyChallengeClockTimerColor = new UnityEngine.Color(0, 0, 0, 1);
		_weeklyChallengeCompleted = false;
        _weeklyChallengeLobbyReady = true;
        _vanityItemLoaded = false;
		
        // This must be set before SetChallengeScore runs, because Challenge reads through the
        // manager.
        _weeklyChallengeManager = CommonServiceFactory.GetService<WeeklyChallengeManager>();
        SetChallengeScore();

        _weeklyChallengeReady = true;
        SetChallengeScore();
        SetChallengeRewardDice();

        RaisePropertyChanged("WeeklyChallengeReady", WeeklyChallengeReady);
        InitWCManagerPropertyChangedHandler();

        RaisePropertyChanged("WeeklyChallengeLobbyReady", WeeklyChallengeLobbyReady);
    }

    // Handler for real-time updates from WeeklyChallengeManager.
    private void InitWCManagerPropertyChangedHandler() {
        // Score and challenge updates go to SetChallengeScore. Time-left updates publish the text
        // and then check the warning date. Other property names are ignored.
        _weeklyChallengeManager.OnPropertyChanged += delegate(string propertyName) {
            if (propertyName == "WeeklyChallengeUpdate" || propertyName == "WeeklyChallengeScoreUpdate") {
                SetChallengeScore();
            } else if (propertyName == "WeeklyChallengeTimeLeftUpdate") {
                RaisePropertyChanged("WeeklyChallengeTimeLeft", WeeklyChallengeTimeLeft);
                UpdateWarningDate();
            }
        };
    }

	private void SetChallengeScore()
	{

        // Challenge is null when the manager has no current challenge. Every helper checks for
        // that and then does nothing.
        if (Challenge != null)
        {
            // Complete when the live score reaches the goal. For example, goal 500 with score 500
            // counts as complete.
            _weeklyChallengeCompleted = ( _weeklyChallengeManager.RealTimeScore >= Challenge.Goal );

            // Once complete, only the completion state and the incentive text are published. The
            // progress values are no longer raised.
            if ( _weeklyChallengeCompleted )
            {
                UpdateWeeklyChallengeCompletedIncentiveText();
                RaisePropertyChanged( "WeeklyChallengeCompleted", WeeklyChallengeCompleted );
            }
            else
            {
                RaisePropertyChanged( "WeeklyScoreProgressFormatted", WeeklyScoreProgressFormatted );
                RaisePropertyChanged( "WeeklyScoreProgress", WeeklyScoreProgress );
            }
        }
	}

	private void SetChallengeRewardDice() {
        // With no featured item, no thumbnail is requested and VanityItemLoaded stays false.
        if (Challenge != null && Challenge.FeaturedItem != null)
        {
            var commodityAssetManager = CommonServiceFactory.GetService<CommodityAssetManager>();
            commodityAssetManager.StartGetDiceThumbnailSprite(Challenge.FeaturedItem.CommodityKey, (Sprite texture) =>
                {
                    _diceReward = texture;
                    RaisePropertyChanged("DiceReward", _diceReward);
                    // The flag turns true only after the sprite has arrived, so the view can wait
                    // for the image before showing it.
                    _vanityItemLoaded = true;
                    RaisePropertyChanged("VanityItemLoaded", _vanityItemLoaded);
                });
        }
	}

	private void UpdateWarningDate ()
	{
        if (Challenge != null)
        {
            // Warning date
            Nullable<DateTime> warningDate = Challenge.WarningDate;
            if (warningDate.HasValue)
            {
                DateTime currentDate = DateTime.Now;
                // A result above -1 means the current local time is at or after the warning date.
                // Nothing in the class sets the colors back after this.
                if (DateTime.Compare(currentDate, (DateTime)warningDate) > -1)
                {
                    _weeklyChallengeTimeLeftTextColor = _weeklyChallengeClockTimerColor = new UnityEngine.Color(255, 0, 0, 1);
                    RaisePropertyChanged("WeeklyChallengeTimeLeftTextColor", WeeklyChallengeTimeLeftTextColor);
                    RaisePropertyChanged("WeeklyChallengeClockTimerColor", WeeklyChallengeClockTimerColor);
                }
            }
        }
    }


	private void UpdateWeeklyChallengeCompletedIncentiveText()
	{
        RaisePropertyChanged("WeeklyChallengeIncentiveText", WeeklyChallengeIncentiveText);
	}

	public Color WeeklyChallengeTimeLeftTextColor
	{
		get
		{
			return _weeklyChallengeTimeLeftTextColor;
		}
	}

	public Color WeeklyChallengeClockTimerColor
	{
		get
		{
			return _weeklyChallengeClockTimerColor;
		}
	}

	public bool WeeklyChallengeCompleted
	{
		get
		{
			return _weeklyChallengeCompleted;
		}
	}

	public string WeeklyChallengeTimeLeft
	{
		get
		{
			// This is a pass-through, so the view gets whatever the manager holds when the change
			// is raised.
			return _weeklyChallengeManager.CurrentChallengeTimeLeft;
		}
	}

	public float WeeklyScoreProgress
	{
        set {}
		get
		{
			return _weeklyChallengeManager.CurrentChallengeProgress;
		}
	}

	public string WeeklyScoreProgressFormatted
	{
		get
		{
			return _weeklyChallengeManager.CurrentChallengeFormattedProgress;
		}
	}
	
	public string WeeklyChallengeIncentiveText
	{
		get
		{
            if (Challenge != null)
            {
                List<RecurringChallengeMilestoneDto> milestones = Challenge.Milestones;

                Boolean weeklyChallengeUnmet = false;
                // The challenge is unmet if any milestone's score is above the live score. For
                // example, milestones 100 and 300 with a score of 250 are unmet, which gives the
                // keep-playing-prize text. With an empty list, the keep-rolling text is used.
                foreach (RecurringChallengeMilestoneDto milestone in milestones)
                {
                    if (milestone.Score > _weeklyChallengeManager.RealTimeScore) {
                        weeklyChallengeUnmet = true;
                    }
                }

                string text = ( weeklyChallengeUnmet ? 
                    LocalizationManager.GetString("WeeklyChallengeKeepPlayingPrize") : 
                    LocalizationManager.GetString("WeeklyChallengeKeepRolling")
                );
                return text;
			}
            return string.Empty;
        }
	}

    public RecurringChallengeDto Challenge
    {
        get { return _weeklyChallengeManager.CurrentChallenge; }
    }

	public bool WeeklyChallengeReady
	{
		get
		{
			return _weeklyChallengeReady;
		}
	}

    public bool WeeklyChallengeLobbyReady
    {
        get
        {
            return _weeklyChallengeLobbyReady;
        }
    }

    public Sprite DiceReward
    {
        get
        {
            return _diceReward;
        }
    }

    public bool VanityItemLoaded
    {
        get
        {
            return _vanityItemLoaded;
        }
    }

    public string Title
    {
        get
        {
            return LocalizationManager.GetString("WeeklyChallengeTitle");
        }
    }

    public bool ShowSubtitle
    {
        get
        {
            // The subtitle shows for every language code except "en".
            return LocalizationManager.CurrentLanguageCode != "en";
        }
    }
}
