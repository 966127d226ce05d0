/*
 * Shows progress on the current weekly challenge in a lobby cell, reading score, progress, time
 * left and the challenge itself from WeeklyChallengeManager. Start fetches the manager, pushes the
 * initial score state and subscribes to its OnPropertyChanged, and OnDestroy unsubscribes. Manager
 * notifications then choose which bindings are raised. Score and challenge updates refresh either
 * completion or progress. Time-left updates refresh the countdown and can switch both colours to
 * the warning colour once the challenge's warning date has passed.
 */
using System;
using Dice.Client;
using Dice.Client.Modules.Localization;
using RentaFen;
using UnityEngine;
using TorneVik.Common;
using TorneVik.Common.RecurringChallenges;

public class WeeklyChallengeGoalsEntryCellViewModel : ViewModel
{
    private Color _weeklyChallengeTimeLeftTextColor;
    private Color _weeklyChallengeClockTimerColor;
    private bool _weeklyChallengeCompleted;
    private WeeklyChallengeManager _weeklyChallengeManager;
    private bool _weeklyChallengeReady;
    private bool _weeklyChallengeLobbyReady;

    /// <summary>
    /// Colours start black and the completed flag starts false. The ready flags are raised only
    /// after the manager has been fetched, because SetChallengeScore and the property getters read
    /// it.
    /// </summary>
    protected override void Start()
    {
			base.Start();
	        _weeklyChallengeTimeLeftTextColor = new Color(0, 0, 0, 1);
	        _weeklyChallengeClockTimerColor = new Color(0, 0, 0, 1);
			_weeklyChallengeCompleted = false;
			_weeklyChallengeLobbyReady = true;

	        _weeklyChallengeManager = CommonServiceFactory.GetService<WeeklyChallengeManager>();

			_weeklyChallengeReady = true;
	        SetChallengeScore();
			RaisePropertyChanged("WeeklyChallengeReady", WeeklyChallengeReady);

			InitWCManagerPropertyChangedHandler();
			RaisePropertyChanged("WeeklyChallengeLobbyReady", WeeklyChallengeLobbyReady);
    }

    private void InitWCManagerPropertyChangedHandler()
    {
        _weeklyChallengeManager.OnPropertyChanged += OnWCManagerPropertyChanged;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // The manager is null when the object is destroyed before Start ran, so there is nothing
        // to unsubscribe.
        if (_weeklyChallengeManager != null)
        {
            _weeklyChallengeManager.OnPropertyChanged -= OnWCManagerPropertyChanged;
        }
    }

    /// <summary>
    /// Property names other than the three checked here are ignored.
    /// </summary>
    private void OnWCManagerPropertyChanged(string propertyName)
    {
        {
            if (propertyName == "WeeklyChallengeUpdate" || propertyName == "WeeklyChallengeScoreUpdate")
            {
                SetChallengeScore();
            }
            else if (propertyName == "WeeklyChallengeTimeLeftUpdate")
            {
                RaisePropertyChanged("WeeklyChallengeTimeLeft", WeeklyChallengeTimeLeft);
                UpdateWarningDate();
            }
        }
    }

    /// <summary>
    /// Does nothing without a current challenge. A completed challenge raises only the completion
    /// flag and incentive text; otherwise only the progress text and value are raised.
    /// </summary>
    private void SetChallengeScore()
    {
        if (Challenge != null)
        {
            // The check is inclusive: with a Goal of 500, a RealTimeScore of 500 already counts as
            // completed.
            _weeklyChallengeCompleted = _weeklyChallengeManager.RealTimeScore >= Challenge.Goal;

            if (_weeklyChallengeCompleted)
            {
                UpdateWeeklyChallengeCompletedIncentiveText();
                RaisePropertyChanged("WeeklyChallengeCompleted", WeeklyChallengeCompleted);
            }
            else
            {
                RaisePropertyChanged("WeeklyScoreProgressFormatted", WeeklyScoreProgressFormatted);
                RaisePropertyChanged("WeeklyScoreProgress", WeeklyScoreProgress);
            }
        }
    }

    private void UpdateWarningDate()
    {
        if (Challenge != null && Challenge.WarningDate != null)
        {
            // Compare returns 0 or 1 when now is at or after the warning date, so the warning also
            // applies at that exact instant.
            if (DateTime.Compare(DateTime.Now, Challenge.WarningDate.Value) > -1)
            {
                _weeklyChallengeTimeLeftTextColor = _weeklyChallengeClockTimerColor = new Color(255, 0, 0, 1);
                RaisePropertyChanged("WeeklyChallengeTimeLeftTextColor", WeeklyChallengeTimeLeftTextColor);
                RaisePropertyChanged("WeeklyChallengeClockTimerColor", WeeklyChallengeClockTimerColor);
            }
        }
    }

    private void UpdateWeeklyChallengeCompletedIncentiveText()
    {
        RaisePropertyChanged("WeeklyChallengeIncentiveText", WeeklyChallengeIncentiveText);
    }

    public Color WeeklyChallengeTimeLeftTextColor
    {
        get { return _weeklyChallengeTimeLeftTextColor; }
    }

    public Color WeeklyChallengeClockTimerColor
    {
        get { return _weeklyChallengeClockTimerColor; }
    }

    public bool WeeklyChallengeCompleted
    {
        get { return _weeklyChallengeCompleted; }
    }

    public string WeeklyChallengeTimeLeft
    {
        get { return _weeklyChallengeManager.CurrentChallengeTimeLeft; }
    }

    public float WeeklyScoreProgress
    {
        get { return _weeklyChallengeManager.CurrentChallengeProgress; }
        set { }
    }

    public string WeeklyScoreProgressFormatted
    {
        get { return _weeklyChallengeManager.CurrentChallengeFormattedProgress; }
    }

    /// <summary>
    /// Empty without a current challenge. The prize text is chosen when any milestone lies strictly
    /// above the current score. With milestones at 100 and 200, a score of 150 gives the
    /// keep-playing-for-a-prize string, and a score of 200 gives the keep-rolling string.
    /// </summary>
    public string WeeklyChallengeIncentiveText
    {
        get
        {
            if (Challenge != null)
            {
                bool hasMilestones = false;

                foreach (var milestone in Challenge.Milestones)
                {
                    if (milestone.Score > _weeklyChallengeManager.RealTimeScore)
                    {
                        hasMilestones = true;
                    }
                }

                return hasMilestones
                    ? LocalizationManager.GetString("WeeklyChallengeKeepPlayingPrize")
                    : LocalizationManager.GetString("WeeklyChallengeKeepRolling");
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
    	get { return _weeklyChallengeReady; }
    }

	public bool WeeklyChallengeLobbyReady
	{
		get { return _weeklyChallengeLobbyReady; }
	}
    
    public string Title
    {
    	get { return LocalizationManager.GetString("WeeklyChallengeTitle"); }
    }
    
    public bool ShowSubtitle
    {
    	// The subtitle shows for any language code other than "en".
    	get { return LocalizationManager.CurrentLanguageCode != "en"; }
    }
}
