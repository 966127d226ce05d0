/*
 * Drives a multi-slide lesson screen. Assigning a lesson resets it to slide 1, takes the first
 * slide's action URL as the deep link, stores the slide count and refreshes the bindings. Slide
 * navigation stays within 1 and the slide count and raises a scroll event for each move. Segue
 * begin and end toggle TransitionComplete and resend the current page. Closing pops the root view
 * stack once per showing, and every transition out with a lesson reports it complete to
 * FtueManager.
 */
using System.Collections.Generic;

using UnityEngine;
using System.Collections;

using TorneVik.Client.Services;
using Dice.Client;
using Dice.Client.Modules.Localization;
using RentaFen;

using TorneVik.Common;
using Dice.Client.Analytics;

public class FtueMenuViewModel : RentaFen.ViewModel
{
    private FtueLessonModel _lesson;

    public FtueMenuViewModel()
    {

    }

    protected override void Start()
    {
        base.Start();
        // The handler is registered in Start. Its check keeps layout changes from re-showing the
        // screen while it is transitioned out or disabled.
        DomainEvents.RegisterDomainEventHandler<ScreenLayoutChangedEvent>(evt =>
                                                        {
                                                                 if (_isActive && this.isActiveAndEnabled)
                                                                 {
                                                                     // Blink deactivates this GameObject, which would
                                                                     // stop a coroutine owned by this component. It
                                                                     // therefore runs on the application-level coroutine
                                                                     // runner so the reactivation still happens.
                                                                     MojoApplication.StartApplicationCoroutine(Blink());
                                                                 }
                                                             });
    }

    IEnumerator Blink()
    {
        gameObject.SetActive(false);
        // Waiting one frame lets the inactive state take effect before the object is turned back
        // on.
        yield return null;
        gameObject.SetActive(true);
    }

    #region Properties
    public FtueLessonModel Lesson
    {
        get
        {
            return _lesson;
        }
        set
        {
            _lesson = value;
            _hasDeeplink = false;
            _deepLink = string.Empty;

            // Slides are numbered from 1, which is why IsFirstSlide compares to 1 and NextSlide
            // stops at the slide count. When value is null, _maxSlides keeps the previous lesson's
            // count.
            _currentSlide = 1;
            if (_lesson != null)
            {
                // Only the first slide with a non-null ActionUrl counts. If slides 2 and 3 both
                // have one, slide 2's URL becomes the deep link and FinishButtonText switches to
                // "Let's Go!".
                foreach (var slide in _lesson.Slides)
                {
                    if (slide.ActionUrl != null)
                    {
                        _hasDeeplink = true;
                        _deepLink = slide.ActionUrl;
                        break;
                    }
                }

                _maxSlides = _lesson.Slides.Count;
            }

            // A null name is passed here instead of naming each binding, because the name, slides,
            // slide flags and finish text all change with the lesson.
            RaisePropertyChanged(null);
        }
    }
    #endregion

    /// <summary>
    /// Clearing the flag here lets CloseFtue run again the next time this screen is shown.
    /// </summary>
    private void OnDisable()
    {
        _isClosing = false;
    }


    public bool DisplayOverlayBackground
    {
        get
        {
            return _displayOverlayBackground;
        }
        set
        {
            _displayOverlayBackground = value;
            RaisePropertyChanged("DisplayOverlayBackground", DisplayOverlayBackground);
        }
    }

    public override void OnWillTransitionIn()
    {
        DisplayOverlayBackground = true;
        _isActive = true;

        base.OnWillTransitionIn();
    }

    public override void OnWillTransitionOut()
    {
        base.OnWillTransitionOut();
        _isActive = false;
        DisplayOverlayBackground = false;

        if (_lesson != null)
        {
            CommonServiceFactory.GetService<FtueManager>().CompleteLesson(_lesson);
        }
    }

    public override void HandleSegueBegin()
    {
        base.HandleSegueBegin();

        _segueInProgress = true;
        // TransitionComplete is the inverse of _segueInProgress, so raising it here lets bound
        // controls react while the segue runs.
        RaisePropertyChanged("TransitionComplete", TransitionComplete);
    }

    public override void HandleSegueComplete()
    {
        base.HandleSegueComplete();

        _segueInProgress = false;
        RaisePropertyChanged("TransitionComplete", TransitionComplete);

        if (isActiveAndEnabled)
        {
            // After the segue ends, the pager is sent the current slide again so its position
            // matches _currentSlide. This only happens while the component is active and enabled.
            DomainEvents.Raise(new FTUEScrollToPageEvent() { pageScrolledTo = _currentSlide });
        }
    }

    private int _currentSlide;
    private int _maxSlides;
    private bool _hasDeeplink;
    private string _deepLink;
    private bool _isClosing = false;
    private bool _segueInProgress = false;
    private bool _displayOverlayBackground = false;
    private bool _isActive = false;

    #region Bindings
    public string Name { get { return _lesson == null ? null : _lesson.Name; } }
    /// <summary>
    /// Yields the lesson's slides lazily, one per step, each time the binding enumerates this
    /// property.
    /// </summary>
    public IEnumerable<FtueLessonSlideModel> FtueSlides { get { foreach (var item in _lesson.Slides) yield return item; } }

    private void OnLoaded()
    {
        // Makes this instance reachable through CommonServiceFactory and through the Views service
        // as its FtueView.
        CommonServiceFactory.Register<FtueMenuViewModel>(this);
        CommonServiceFactory.GetService<Views>().FtueView = this;
    }

    public void CloseFtue()
    {
        // The guard means repeated calls pop the view stack and raise the skipped event only once
        // until OnDisable resets it.
        if (!_isClosing)
        {
            _isClosing = true;
            CommonServiceFactory.GetService<RootViewStack>().Pop();
            DomainEvents.Raise(new FtueLessonPresentedEvent { Lesson = _lesson, WasSkipped = true, CurrentStep = _currentSlide });
        }
    }

    public void FinishFtue()
    {
        // Closing happens first; the deep link and the presented event follow.
        CloseFtue();

        if (_hasDeeplink)
        {
            CommonServiceFactory.GetService<DeepLinkManager>().RaiseDeepLink(_deepLink);
        }
        
        if (_lesson != null)
        {
            DomainEvents.Raise(new FtueLessonPresentedEvent { Lesson = _lesson, CurrentStep = _currentSlide });
        }
    }

    public void PreviousSlide()
    {
        // PreviousSlide stops at 1 and NextSlide stops at _maxSlides. With 3 slides, NextSlide on
        // slide 3 does nothing and raises no event.
        if (_currentSlide > 1)
        {
            _currentSlide--;
            DomainEvents.Raise(new FTUEScrollToPageEvent() { pageScrolledTo = _currentSlide });
            RaisePropertyChanged(null);
        }
    }

    public void NextSlide()
    {
        if (_currentSlide < _maxSlides)
        {
            _currentSlide++;
            DomainEvents.Raise(new FTUEScrollToPageEvent() { pageScrolledTo = _currentSlide });
            RaisePropertyChanged(null);
        }
    }

    public bool IsFirstSlide                    { get { return _currentSlide == 1; } }
    /// <summary>
    /// With zero slides, _currentSlide is 1 and _maxSlides is 0, so this is false.
    /// </summary>
    public bool IsFinalSlide                    { get { return _currentSlide == _maxSlides; } }
    public string FinishButtonText              { get { return _hasDeeplink ? LocalizationManager.GetString("LetsGo", "Let's Go!", "Shown on Ftue end button") : LocalizationManager.GetString("Done", "Done", "Shown on Ftue end button"); } }
    public bool TransitionComplete              { get { return !_segueInProgress; } }


    #endregion
}
