/*
 * Presents one promotional marquee. SetData stores the model and, when it has a background URL,
 * fetches the sprite asynchronously and raises BackgroundImage on arrival. While enabled, a
 * coroutine raises TimeRemaining every second, computed from the model's end time and approximate
 * server time. A click raises the model's deep link, then sends analytics whose screen and module
 * depend on the active root page.
 */
using UnityEngine;
using System.Collections;

using TorneVik.Common;
using TorneVik.Client.Services;
using Dice.Client;
using Dice.Client.Modules.Localization;
using Dice.Client.Analytics;
using System;

public class MarqueeViewModel : RentaFen.ViewModel
{
	public MarqueeViewModel()
	{
	}

    public override void SetData(object data)
    {
        _marquee = data as MarqueeModel;
        // Without a model or background URL no fetch starts, and _backgroundImage keeps whatever
        // sprite it already held, which is null on a new instance.
        if (_marquee == null || _marquee.BannerBackground == null)
        {
            return;
        }

        CommonServiceFactory.GetService<Dice.Client.TextureManager>().GetSpriteAsync(_marquee.BannerBackground, delegate (Sprite texture)
        {
            _backgroundImage = texture;
            RaisePropertyChanged("BackgroundImage", BackgroundImage);
        });
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        // The coroutine handle lives in _updateTimerCoroutine and is passed by reference so the
        // helper can track and replace it on every enable.
        this.StartOrRestartCoroutine(ref _updateTimerCoroutine, UpdateTimer());
    }

    protected IEnumerator UpdateTimer()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            RaisePropertyChanged("TimeRemaining", TimeRemaining);
        }
    }

    #region Bindings
    public Sprite BackgroundImage                   { get { return _backgroundImage == null ? null : _backgroundImage; } }
    public string Title                             { get { return _marquee == null || _marquee.Title == null ? null : _marquee.Title; } }
    public string SubTitle                          { get { return _marquee == null || _marquee.Subtitle == null ? null : _marquee.Subtitle; } }
    /// <summary>
    /// Falls back to the localized "Enter" text when there is no model or the model has no button
    /// text.
    /// </summary>
    public string ButtonText                        { get { return _marquee == null || _marquee.ButtonText == null ? LocalizationManager.GetString("EnterButton", "Enter", "Shown on buttons that say Enter") : _marquee.ButtonText; } }
    public string TimeRemaining                     {
        get
        {
            if (_marquee == null)
            {
                return null;
            }

            // Once the end time has passed, the text of a zero TimeSpan is shown instead of a
            // negative span.
            if (_marquee.EndTime < NetworkService.ApproximateServerTime)
            {
                return new TimeSpan().FriendlyText();
            }

            // With an end time 300 seconds after server time, this gives a 5-minute span for
            // FriendlyText to format.
            var timeSpan = _marquee.EndTime - NetworkService.ApproximateServerTime;

            return timeSpan.FriendlyText();
        }
    }
    #endregion

    public void OnClickMarquee()
    {
        // _marquee is used without a null check, so a model must have been set before clicks
        // arrive.
        CommonServiceFactory.GetService<DeepLinkManager>().RaiseDeepLink(_marquee.DeepLinkUrl);
        var root = CommonServiceFactory.GetService<ApplicationRootViewModel>();
        if (root != null)
        {
            if (root.ActivePage == ApplicationRootViewModel.RootScreens.Arenas)
            {
                // CardPosition is this object's index among its siblings. Pages other than Arenas
                // and MainLobby send no analytics event.
                DomainEvents.Raise(new UXV5AnalyticsEvent { ScreenType = "arenas", ModuleName = "featured_games", CardType = _marquee.Title, CardPosition = transform.GetSiblingIndex(), ActionButton = "navigate", ActionType = "click" });
            } else if (root.ActivePage == ApplicationRootViewModel.RootScreens.MainLobby)
            {
                DomainEvents.Raise(new UXV5AnalyticsEvent { ScreenType = "main_lobby", ModuleName = "promotions", CardType = _marquee.Title, CardPosition = transform.GetSiblingIndex(), ActionType = "click" });
            }
        }
    }

    private MarqueeModel _marquee;
    private Sprite _backgroundImage;
    protected Coroutine _updateTimerCoroutine;

    public int DurationSeconds
    {
        get
        {
            // Returns 0 when no model is set.
            return (_marquee != null) ? _marquee.DurationSeconds : 0;
        }
    }

    public MarqueeModel MarqueeModel
    {
        get
        {
            return _marquee;
        }
        set
        {
            // Unlike SetData, this setter only stores the model; it starts no background fetch and
            // raises no changes.
            _marquee = value;
        }
    }
}
