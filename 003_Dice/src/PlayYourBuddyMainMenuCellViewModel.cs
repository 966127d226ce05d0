/*
 * Rotates a localized subtitle on a menu cell at a fixed interval, and starts the buddy sign-up
 * flow. Awake resolves each serialized entry once into _subtitleCache. TickerRoutine starts on
 * every enable and stops on disable. Each time it runs, it publishes SubtitleText and then moves
 * the index forward with wrap-around. PlayBuddySignUp connects the current account, and only when
 * that succeeds does it push the rematch view.
 */
using System;
using System.Collections;
using UnityEngine;
using TorneVik;
using TorneVik.Common;
using TorneVik.Client.Services;

public class PlayYourBuddyMainMenuCellViewModel : RentaFen.ViewModel
{
    [SerializeField] private float _tickerRefreshSpeedSeconds;
    /// <summary>
    /// The order of the array sets the order in which subtitles appear.
    /// </summary>
    [SerializeField] private LocalizationEntry[] _tickerSubtitles;

    private string[] _subtitleCache;
    private Coroutine _tickerRoutine;
    private int _tickerIndex;

    [Serializable]
    public class LocalizationEntry
    {
        public string key;
        public string defaultEnglish;
        public string context;
    }

	public PlayYourBuddyMainMenuCellViewModel() : base()
	{
		// constructor is called directly and clobbers Unity properties! Use Awake
	}

	protected void Awake()
    {
        // The cache has the same length as _tickerSubtitles, so index i in one matches index i in
        // the other.
        _subtitleCache = new string[_tickerSubtitles.Length];
        for(int i = 0; i < _tickerSubtitles.Length; i++)
        {
            LocalizationEntry entry = _tickerSubtitles[i];
            // Strings are resolved only here. The cache is not rebuilt while the object lives.
            _subtitleCache[i] = Dice.Client.Modules.Localization.LocalizationManager.GetString(entry.key, entry.defaultEnglish, entry.context);
        }
	}

    protected override void OnEnable()
    {
        base.OnEnable();

        // Stopping any routine left from before keeps a second ticker from running beside it.
        if (null != _tickerRoutine)
        {
            StopCoroutine(_tickerRoutine);
            _tickerRoutine = null;
        }

        _tickerRoutine = StartCoroutine(TickerRoutine());
    }

	public void OnDisable()
    {
        if (null != _tickerRoutine)
        {
            StopCoroutine(_tickerRoutine);
            _tickerRoutine = null;
        }
	}

    public string SubtitleText
    {
        get
        {
            return _subtitleCache[_tickerIndex];
        }
    }

    IEnumerator TickerRoutine()
    {
        // Every enable starts again from the first subtitle.
        _tickerIndex = 0;
        while(true)
        {
            RaisePropertyChanged("SubtitleText", SubtitleText);
            // The value published is the one before this step. With three entries, the view shows
            // 0, 1, 2, 0 and so on.
            _tickerIndex = (_tickerIndex + 1) % _subtitleCache.Length;

            yield return new WaitForSeconds(_tickerRefreshSpeedSeconds);
        }
    }

	public void PlayBuddySignUp()
	{
		var facebookManager = CommonServiceFactory.GetService<FacebookManager>();
		facebookManager.ConnectCurrentAccount(
            true,
			null,
            null,
            () =>
            { 
                // The connection state is checked again in the completion callback, so the view
                // changes only after a successful connect.
                if (facebookManager.IsConnected)
                {
                    // The view is set up before it is pushed, so it appears already set up.
                    CommonServiceFactory.GetService<Views>().RematchBuddyView.SetFacebookOnly(true);
                    CommonServiceFactory.GetService<RootViewStack>().Push(CommonServiceFactory.GetService<Views>().RematchBuddyView, false, true);
                }
            });
	}
}
