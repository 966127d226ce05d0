/*
 * Shows one daily award as a list cell. SetData stores the award model and caches the shared icon
 * and the progress color, and the bound properties build the title, description and countdown text
 * from that model. A coroutine raises EndTimer once per second while the cell is active. It is
 * started through StartOrRestartCoroutine on each SetData and each OnEnable, because its loop ends
 * when the object is deactivated. Clicking the cell opens the awards screen.
 */
using System;
using System.Collections;
using System.Text;
using Dice.Client;
using Dice.Client.Modules.Localization;
using RentaFen;
using UnityEngine;
using UnityEngine.UI;
using TorneVik.Client.Services;
using TorneVik.Common;

public class DailyAwardCellViewModel : ViewModel
{
    private AchievementWithProgress _dailyAward;
    private Sprite _awardIcon;

    private Coroutine _updateTimerRoutine;
    private Color progressColor;

    public DailyAwardCellViewModel()
    {
    }

    /// <summary>
    /// Static, so every cell shares one buffer; Title clears it before each use and copies the
    /// result out with ToString.
    /// </summary>
    private static StringBuilder _builder = new StringBuilder();

    public override void SetData(object data)
    {
        // An argument that is not an AchievementWithProgress leaves this null, and every property
        // then returns its empty value.
        _dailyAward = data as AchievementWithProgress;

        _awardIcon = CommonServiceFactory.GetService<StaticImages>().DailyAwardCellIconSprite;

        progressColor = ActiveColorDatabase.Instance.ColorDatabase.GetEntry("WBThemeColorXpQuantity").colorValue;

        this.StartOrRestartCoroutine(ref _updateTimerRoutine, UpdateTimer());
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        this.StartOrRestartCoroutine(ref _updateTimerRoutine, UpdateTimer());
    }

    public Sprite Image
    {
        // Unity's overloaded equality makes a destroyed sprite compare equal to null, so a
        // destroyed sprite is returned as a true null.
        get { return _awardIcon != null ? _awardIcon : null; }
    }

    public string Title
    {
        get
        {
            if (_dailyAward != null)
            {
                if (ShowProgress && _dailyAward.Status != AchievementStatus.Completed)//dont show progress if completed
                {
                    // For 3 of 5 this yields "(3/5)", which is colored and then appended directly
                    // after the title with no space.
                    string progress = string.Format("({0}/{1})", _dailyAward.MetricProgress, _dailyAward.MetricQuantity);
                    progress = progress.ColorString(progressColor);

                    _builder.Length = 0;
                    _builder.Append(_dailyAward.Title).Append(progress);
                    return _builder.ToString();
                }
                else
                {
                    return _dailyAward.Title;
                }
            }

            return string.Empty;
        }
    }

    public bool ShowProgress
    {
        get { return _dailyAward != null && _dailyAward.Status != AchievementStatus.Completed && _dailyAward.ShowProgress; }
    }

    public string Description
    {
        get { return _dailyAward != null ? _dailyAward.Description : null; }
    }

    private IEnumerator UpdateTimer()
    {
        // The loop ends when the cell is deactivated, which is why OnEnable starts it again.
        while (gameObject.activeInHierarchy)
        {
            yield return new WaitForSeconds(1);
            RaisePropertyChanged("EndTimer", EndTimer);
        }
    }

    public string EndTimer
    {
        get
        {
            if (_dailyAward == null ||
                !_dailyAward.ValidTo.HasValue)
            {
                return null;
            }

            TimeSpan endsIn = _dailyAward.ValidTo.Value - NetworkService.ApproximateServerTime;
            return string.Format(LocalizationManager.GetString("CellEndTimer", "Ends in: {0}", "Timer shown on event cell"), endsIn.FriendlyText(0));
        }
    }

    public void ClickDailyAwardCell()
    {
        RaiseTrigger("DailyAwardButton");
        RootViewStack rootStack = CommonServiceFactory.GetService<RootViewStack>();
        Views views = CommonServiceFactory.GetService<Views>();
        // The awards screen is pushed only when both the stack and its view exist, and the menu is
        // then switched to its awards state.
        if (rootStack != null && views.AwardsView != null)
        {
            rootStack.Push(views.AwardsView);
            CommonServiceFactory.GetService<AwardsMenuViewModel>().MenuState = (int)AwardsMenuViewModel.AwardMenuState.Awards;
        }
    }
}
