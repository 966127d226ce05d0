/*
 * Drives the header of a player stats screen. It builds an ordered list of header cells for the
 * first user, the opponent, head-to-head and any fetched rivals. It maps the selected page to a
 * player, hands that player to the shared PlayerStatsViewModel or PVPStatsViewModel, and raises
 * domain events for page scrolls and cell selection. Callers set the users and flags with
 * SetStatsSettings. Start, a finished segue on the top view or a new last opponent then calls
 * Refresh, which rebuilds the cell list and, one frame later, forces ChangeStatsPage to the
 * default page. The page index, the active user and the menu state are shared by all the Open,
 * Refresh and Change methods, so the last caller wins.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dice.Client;
using UnityEngine;
using RentaFen;
using Dice.Client.Modules;
using TorneVik.Client.Services;
using Dice.Client.Modules.Localization;
using Dice.Client.Modules.Networking;
using TorneVik.Common;
using TorneVik.Dice.Common;
using Dice.Client.Modules.UI;
using Dice.Client.Modules.Game;

public class StatsHeaderViewModel : ViewModel
{
	#region Private Instance Properties

	/// <summary>
	/// First user of the header: the logged-in user by default, or whoever SetUser1PlayerDto was
	/// given; Refresh builds cell 0 from it.
	/// </summary>
	private PlayerDto _playerInfo;
	/// <summary>
	/// Second user; may stay null. ChangeStatsPage overwrites it with the player of any selected
	/// Rival or head-to-head cell, so later Open calls act on that player.
	/// </summary>
	private PlayerDto _opponentInfo;
	
	private PlayerStatsViewModel _playerStatsVM;
	private PVPStatsViewModel _pvpStatsVM;
	
	/// <summary>
	/// Header cells in page order: the index here is the page number used by ChangeStatsPage and
	/// HideFooter. Refresh clears and rebuilds it, and the rivals request appends to it later.
	/// </summary>
	private List<StatsHeaderCellViewModel.StatsHeaderCellViewModelDto> _data = new List<StatsHeaderCellViewModel.StatsHeaderCellViewModelDto >();
	/// <summary>
	/// Player last pushed into a stats view model; RefreshStatsViewModel uses it to skip repeats,
	/// and UpdateSelectedStatus falls back to the device user when it is null.
	/// </summary>
	private PlayerDto _activeStatsUser;

	/// <summary>
	/// Set once by Start; until then Refresh does nothing, so a segue that finishes before Start
	/// builds no cells.
	/// </summary>
	private bool _hasReachedStart = false;

	/// <summary>
	/// False only while the duel (head-to-head) view is shown; it becomes isHeadToHeadStats in the
	/// selection events.
	/// </summary>
	private bool _isSingleView = true;
	private bool _isPlayerView = false;

	/// <summary>
	/// True while a rivals request is in flight, so a second Refresh does not queue another;
	/// cleared on null data or after the results are added.
	/// </summary>
	private bool _fetchingRivalsAsync = false;

    private bool _isFromTournamentCell = false;

    /// <summary>
    /// Page that every Refresh selects one frame after rebuilding; SetStatsSettings sets it, and a
    /// negative scrollToPage resets it to 0.
    /// </summary>
    private int _defaultToPage = 0;

    private bool _showName = true;


    // Loading the stats page requires some fancy footwork to know how long we have to wait for certain elements to definitely be loaded
    private ScrollStickyElement _currentElement = null;
    /// <summary>
    /// Set by SetPendingScroll and consumed once by DelayForPendingScroll; a user, if given, is
    /// used before the cell type.
    /// </summary>
    private bool _isPendingScroll = false;
    private PlayerDto _pendingScrollToUser;
    private StatsHeaderCellViewModel.StatsHeaderCellType _pendingScrollToType;

	#endregion

    #region Inspector Properties

    /// <summary>
    /// Assigned in the inspector; when it is missing, ScrollToElement silently does nothing.
    /// </summary>
    [SerializeField]
    private StickyScrollRect _stickyScrollRect;

    #endregion

    #region Public Instance Properties

    private bool _updateOnPageChange = false;
    private bool _shouldUpdate = false;

	/// <summary>
	/// When true, Refresh adds the opponent as a Rival cell and a HeadToHead cell rather than
	/// fetching rivals.
	/// </summary>
	[NonSerialized]
	public bool pvpMode = false; // Not serialized so it clears out between uses
	/// <summary>
	/// Inverse of the enableRivals argument; when false outside pvp mode Refresh fetches rivals,
	/// and when true a single view of another player forces page 1.
	/// </summary>
	[NonSerialized]
	public bool disableRivals = true;

	/// <summary>
	/// Starts at -1 so the first ChangeStatsPage to page 0 is not skipped as unchanged.
	/// </summary>
	private int _currentPage = -1;
	/// <summary>
	/// Created or cleared by Refresh and refilled with the first user and the opponent (which may
	/// be null); OnLoadedCachedPlayerInfo appends to it afterwards.
	/// </summary>
	private List<PlayerDto> _selectableUsers;	
	
	private StatsMenuState _menuState;
	
	private bool _showRivalsStats = false;

    #endregion

    #region Public Localization Properties

    /// <summary>
    /// Chooses the title from _isPlayerView, so it must be re-raised whenever a page change flips
    /// that flag.
    /// </summary>
    public string HeaderTitle
    {
        get
        {
            string headerTitle = string.Empty;
            if (_isPlayerView)
            {
                headerTitle = LocalizationManager.GetString("StatsMyProfileTitleHeader", "My Profile", "Shown at the top of the pvp stats screen");
            }
            else
            {
                headerTitle = LocalizationManager.GetString("StatsProfileTitleHeader", "Profile", "Shown at the top of the pvp stats screen");
            }
            return headerTitle;
        }
    }


    #endregion Pulbic Localization Properties
    #region Protected Methods

    protected virtual void OnLoaded()
	{
        // Registers this instance with the service factory so other code can look it up as a
        // service.
        CommonServiceFactory.Register<StatsHeaderViewModel>(this);
	}

	protected override void Start()
	{
		base.Start();
		
		// The flag is set before Refresh because Refresh returns early while it is false.
		if (!_hasReachedStart)
		{
			_hasReachedStart = true;
			Refresh();
		}

        // Any change of the last opponent takes the new opponent and rebuilds the header.
        CommonServiceFactory.GetService<PlayerInfoManager>().OnPropertyChanged += (property) =>
        {
            // The manager raises changes for all of its properties; only a new last opponent
            // matters here.
            if (property == "LastOpponentAdded")
            {
                // Passing null makes SetUser2PlayerDto take LastOpponentAdded before the header is
                // rebuilt.
                SetUser2PlayerDto();
                Refresh();
            }


        };


	}

	public override void HandleSegueComplete()
	{
		base.HandleSegueComplete ();
		// Rebuilds only when this view is on top of the root view stack, so a segue finishing
		// under another view leaves the header as it is.
		if (CommonServiceFactory.GetService<RootViewStack> ().Current == this)
		Refresh ();
	}

    public override void OnWillTransitionOut()
    {
        base.OnWillTransitionOut();
        // Restores the default so the next opening shows the name unless SetStatsSettings turns it
        // off.
        _showName = true;
    }
    #endregion

    #region Scroll stuff
    public void ScrollToElement(ScrollStickyElement element)
    {
        if (_stickyScrollRect != null && element!=null)
        {
            _stickyScrollRect.GotoStickyElement(element);
        }

    }

    public ScrollStickyElement GetElementFromPlayer(PlayerDto player)
    {
        // Searches the cells under this object; by Unity's default inactive children are left out.
        // The first cell whose player compares equal wins.
        StatsHeaderCellViewModel[] allCells = this.gameObject.GetComponentsInChildren<StatsHeaderCellViewModel>();
        if(allCells!=null)
        {
            foreach(StatsHeaderCellViewModel cell in allCells)
            {
                if(cell.UserData==player)
                {
                    return cell.gameObject.GetComponent<ScrollStickyElement>();
                }
            }
        }
        return null;
    }
    /// <summary>
    /// With player null, the first cell of the given type wins; with a player, both the type and
    /// the player must match.
    /// </summary>
    public ScrollStickyElement GetElementFromData(StatsHeaderCellViewModel.StatsHeaderCellType type, PlayerDto player = null)
    {
        StatsHeaderCellViewModel[] allCells = this.gameObject.GetComponentsInChildren<StatsHeaderCellViewModel>();
        if (allCells != null)
        {
            foreach (StatsHeaderCellViewModel cell in allCells)
            {
                if (cell.CellType == type)
                {
                    if (player == null || cell.UserData==player)
                    {
                        return cell.gameObject.GetComponent<ScrollStickyElement>();
                    }
                }
            }
        }
        return null;
    }
    public void SetPendingScroll(StatsHeaderCellViewModel.StatsHeaderCellType type, PlayerDto user = null)
    {
        _isPendingScroll = true;
        _pendingScrollToType = type;
        _pendingScrollToUser = user;
    }
    /// <summary>
    /// Waits two end-of-frame points so that cells created by a rebuild exist before they are
    /// searched; the pending flag is cleared only when a scroll was pending.
    /// </summary>
    IEnumerator DelayForPendingScroll()
    {

        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        if (_isPendingScroll)
        {
            if (_pendingScrollToUser != null)
            {
                this.ScrollToElement(GetElementFromPlayer(_pendingScrollToUser));
            }
            else
            {
                this.ScrollToElement(GetElementFromData(_pendingScrollToType, null));
            }
            _isPendingScroll = false;
        }
        
      
    }
    #endregion

    #region Public Instance Methods

    // Sets the startup state, and resets all hte values
    public void SetStatsSettings(bool isPvpMode, bool enableRivals = true, PlayerDto user1PlayerDto = null, PlayerDto user2PlayerDto = null, int menuState = 0, bool isFromTournamentCell = false, bool shouldShowName = true, int scrollToPage = -1, float ScrollToDelay = 0f)
    {
        // Flags and menu state are set before the users, and the title is re-raised at once. The
        // header is rebuilt later by Start or a finished segue, not here.
        this.pvpMode = isPvpMode;
        this.disableRivals = !enableRivals;
        this._isFromTournamentCell = isFromTournamentCell;
        MenuState = menuState;
        ShowName = shouldShowName;
        RaisePropertyChanged("HeaderTitle", HeaderTitle);

        this.SetUser1PlayerDto(user1PlayerDto);
        this.SetUser2PlayerDto(user2PlayerDto);

        // Handle scroll to the proper page when they connect
        if (scrollToPage >= 0)
        {
            // Example: scrollToPage 2 with delay 0.5 stores page 2 as the default and raises a
            // scroll event for page 2 after half a second; with delay 0 the event is raised when
            // the coroutine first runs.
            _defaultToPage = scrollToPage;
            if (ScrollToDelay > 0f)
            {
                MojoApplication.StartApplicationCoroutine(SetPageScrolledTo(scrollToPage, ScrollToDelay));
            }
            else
            {
                MojoApplication.StartApplicationCoroutine(SetPageScrolledTo(scrollToPage));
            }                               
        }
        else
        {
            _defaultToPage = 0;
        }

    }

    // When creating a toggle using the OnConnectToTransition, this method allows listening to see when a user struct gets updated
    public void SetUser1PlayerDto(PlayerDto user1PlayerDto = null)
    {        
        // With no user given, the device user is converted, then replaced by the server's latest
        // player data when it carries the same name.
        if (user1PlayerDto == null)
        {
            _playerInfo = DataTransferObjectShims.DeviceUserInfoToPlayerDto(UserService.Instance.User);
            // If the player data is ready from the server we defer to it
            var playerInfoManager = CommonServiceFactory.GetService<PlayerInfoManager>();
            
            if (playerInfoManager.LatestPlayerData != null && playerInfoManager.LatestPlayerData.Name == _playerInfo.Name)
            {
                _playerInfo = playerInfoManager.LatestPlayerData;
            }
        }
        else
        {
            _playerInfo = user1PlayerDto;
        }       
    }

    public void SetUser2PlayerDto(PlayerDto user2PlayerDto = null)
    {
        // With no user given and no last opponent known, the previous opponent is kept.
        if (user2PlayerDto == null)
        {
            // If the player data is ready from the server we defer to it
            var playerInfoManager = CommonServiceFactory.GetService<PlayerInfoManager>();
            if (playerInfoManager.LastOpponentAdded!=null)
            {
                _opponentInfo = playerInfoManager.LastOpponentAdded;
            }          
        }
        else
        {
            _opponentInfo = user2PlayerDto;
        }

    }
    /// <summary>
    /// Rebuilds the selectable users and the header cells from the current users and flags, raises
    /// all changes and then schedules the default page. _playerInfo must be set by this point,
    /// since its UserId is read.
    /// </summary>
    private void Refresh()
	{
        if (_hasReachedStart)
        {
            if (_selectableUsers == null)
            {
                _selectableUsers = new List<PlayerDto>();
            }
            else
            {
                _selectableUsers.Clear();
            }
            _selectableUsers.Add(_playerInfo);
            _selectableUsers.Add(_opponentInfo);

            // The rivals stats section is shown only when there is a second user.
            ShowRivalsStats = (_opponentInfo != null);

            _data.Clear();
            // Cell 0 is Me when the first user is the logged-in user, and Rival otherwise, as when
            // viewing someone else's profile.
            if (_playerInfo.UserId == CommonServiceFactory.GetService<UserService>().User.Id)
            {
                _data.Add(new StatsHeaderCellViewModel.StatsHeaderCellViewModelDto { playerDto = _playerInfo, cellType = StatsHeaderCellViewModel.StatsHeaderCellType.Me });
            }
            else
            {
                _data.Add(new StatsHeaderCellViewModel.StatsHeaderCellViewModelDto { playerDto = _playerInfo, cellType = StatsHeaderCellViewModel.StatsHeaderCellType.Rival });
            }
            // pvp mode gives a fixed three pages: 0 first user, 1 opponent, 2 head-to-head against
            // the opponent.
            if (pvpMode)
            {
                _data.Add(new StatsHeaderCellViewModel.StatsHeaderCellViewModelDto { playerDto = _opponentInfo, cellType = StatsHeaderCellViewModel.StatsHeaderCellType.Rival });
                _data.Add(new StatsHeaderCellViewModel.StatsHeaderCellViewModelDto { playerDto = _opponentInfo, cellType = StatsHeaderCellViewModel.StatsHeaderCellType.HeadToHead });
            }
            else if (!_fetchingRivalsAsync)
            {
                // Rival cells are built in background work, and StatsHeaders is raised in the
                // completion callback. They are appended after cell 0, so the first rival becomes
                // page 1.
                if(!disableRivals)
                {
                    _fetchingRivalsAsync = true;
                    NetworkService.QueueNetworkRequest(CommonServiceFactory.GetService<DiceNetworkRequestFactory>().GetRivals(response =>
                    {
                        if (response.Data == null)
                        {
                            _fetchingRivalsAsync = false;
                            return;
                        }


                        CommonServiceFactory.GetService<BackgroundWork>().ScheduleBackgroundWork(() =>
                        {
                            _data.AddRange(response.Data.Rivals.NullSafeEnumerable().Select(rival => new StatsHeaderCellViewModel.StatsHeaderCellViewModelDto()
                            {
                                playerDto = DataTransferObjectShims.UserInfoToPlayerDto(rival),
                                cellType = StatsHeaderCellViewModel.StatsHeaderCellType.HeadToHeadNamed
                            }
                        ));
                        }, () =>
                        {
                            RaisePropertyChanged("StatsHeaders", this.StatsHeaders);

                            _fetchingRivalsAsync = false;
                        });


                    }));

                }
           }

            RaisePropertyChanged(null, null);

            // Waits for the rebuilt view before selecting _defaultToPage.
            MojoApplication.StartApplicationCoroutine(RefreshStatsViewModelOnReentry());
        }

	}
	
	public void ChangeStatsPage(int page)
	{
        ChangeStatsPage(page, false);
    }

	/// <summary>
	/// StatsHeaders is raised even when the page is unchanged, so bindings re-read the cells. With
	/// force, the same page is applied again, as after a rebuild.
	/// </summary>
	public void ChangeStatsPage(int page, bool force)
	{
        RaisePropertyChanged("StatsHeaders", this.StatsHeaders);

        // The new page is stored before the lookup, so an out-of-range page is still recorded even
        // though nothing else changes.
        if (!force && page == _currentPage)
		{
			return;
		}

		_currentPage = page;

        StatsHeaderCellViewModel.StatsHeaderCellViewModelDto dto = StatsHeaders.ElementAtOrDefault(_currentPage);
		
		if (dto == null)
		{
			return;
		}

		// Example in pvp mode: page 0 is Me and shows the player view; page 1 is Rival and shows a
		// single view of the opponent; page 2 is HeadToHead and opens the duel view against that
		// opponent.
		if (dto.cellType == StatsHeaderCellViewModel.StatsHeaderCellType.Me)
		{
			_isPlayerView = true;
			RaisePropertyChanged("HidePlayerBoundStats", HidePlayerBoundStats);
			RefreshStatsViewModel(_playerInfo, true);
		}
		else if (dto.cellType == StatsHeaderCellViewModel.StatsHeaderCellType.Rival )
		{
			_isPlayerView = false;
			RaisePropertyChanged("HidePlayerBoundStats", HidePlayerBoundStats);
			_opponentInfo = dto.playerDto;
			RefreshStatsViewModel(_opponentInfo, true);
		}
		else if (dto.cellType == StatsHeaderCellViewModel.StatsHeaderCellType.HeadToHead || dto.cellType == StatsHeaderCellViewModel.StatsHeaderCellType.HeadToHeadNamed )
		{
			_isPlayerView = false;
			RaisePropertyChanged("HidePlayerBoundStats", HidePlayerBoundStats);
			_opponentInfo = dto.playerDto;
			RefreshStatsViewModel(_opponentInfo, false);
		}
        RaisePropertyChanged("IsPlayerView", IsPlayerView);
        RaisePropertyChanged("HeaderTitle", HeaderTitle);
        RaisePropertyChanged("HideFooter", HideFooter);
    }

    /// <summary>
    /// Also refreshes both stats view models; they stay null until RefreshStatsViewModel has
    /// resolved them from the service factory.
    /// </summary>
    private IEnumerator RefreshStatsViewModelOnReentry()
	{
		yield return null; // Wait a frame for the view to be available.
		ChangeStatsPage(_defaultToPage, true);
		// The stats view models are set only once RefreshStatsViewModel has resolved them.
		if (_playerStatsVM != null)
		{
			_playerStatsVM.Refresh();
		}
		if (_pvpStatsVM != null)
		{
			_pvpStatsVM.Refresh();
		}
	}

    

    public void OnLoadedCachedPlayerInfo(PlayerDto playerDto)
    {
        // _selectableUsers is created by Refresh, so this must follow the first Refresh.
        _selectableUsers.Add(playerDto);
    }

    public IEnumerable<PlayerDto> SelectableUsers
	{
		get
		{
			// Yields the live list; items added before enumeration appear, but adding during
			// enumeration makes List throw.
			foreach (var rival in _selectableUsers)
			{
				yield return rival;
			}		
		}
	}
	
	/// <summary>
	/// Exposed as an int for binding and stored as StatsMenuState: 0 is Single, 1 is Duel. Only
	/// this class can set it, and each set raises a change.
	/// </summary>
	public int MenuState
	{
		get
		{
			return (int)_menuState;
		}
		
		private set
		{
			_menuState = (StatsMenuState)value;
            RaisePropertyChanged("MenuState", (int)_menuState);
		}
	}

    /// <summary>
    /// Raises the selection event again for the active user, without a page, and re-raises
    /// HideFooter.
    /// </summary>
    public void UpdateSelectedStatus()
    {
        if (_activeStatsUser == null ) 
        {
            _activeStatsUser = DataTransferObjectShims.DeviceUserInfoToPlayerDto(UserService.Instance.User);
        }
        
        var statsHeaderCellSelectedEvent = new StatsHeaderCellSelectedEvent();
        statsHeaderCellSelectedEvent.user = _activeStatsUser;
        statsHeaderCellSelectedEvent.isPlayerStats = (_activeStatsUser.UserId == UserService.Instance.User.Id);
        statsHeaderCellSelectedEvent.isHeadToHeadStats = !_isSingleView;
        DomainEvents.Raise(statsHeaderCellSelectedEvent);
        RaisePropertyChanged("HideFooter", HideFooter);
    }   

	/// <summary>
	/// Sets the page before delegating because RefreshStatsViewModel may override it: the first
	/// user always gets 0, while a single view of another player keeps 1 or gets 1 when rivals are
	/// disabled.
	/// </summary>
	public void RefreshStatsViewModel(bool isPlayerStats)
	{
		if (isPlayerStats)
		{
			_isSingleView = true;
            _currentPage = 0;
            RefreshStatsViewModel(_playerInfo, true);
            
            var statsHeaderScrollChangeEvent = new StatsHeaderScrollChangeEvent();
            statsHeaderScrollChangeEvent.pageScrolledTo = 0;
            DomainEvents.Raise(statsHeaderScrollChangeEvent);

			_isPlayerView = true;
			RaisePropertyChanged("HidePlayerBoundStats", HidePlayerBoundStats);
		}
		else
		{
			_isSingleView = true;
            _currentPage = 1;
			RefreshStatsViewModel(_opponentInfo, true);
						
			var statsHeaderScrollChangeEvent = new StatsHeaderScrollChangeEvent();
			statsHeaderScrollChangeEvent.pageScrolledTo = 1;
			DomainEvents.Raise(statsHeaderScrollChangeEvent);
			
			_isPlayerView = false;
			RaisePropertyChanged("HidePlayerBoundStats", HidePlayerBoundStats);
		}
	}
	
	/// <summary>
	/// Page 2 is the duel page; the non-single overload puts the first user and the opponent into
	/// the PVP stats view model.
	/// </summary>
	public void RefreshPVPStatsViewModel()
	{
        _isSingleView = false;
        _currentPage = 2;
        RefreshStatsViewModel(_opponentInfo, false);
	
		var statsHeaderScrollChangeEvent = new StatsHeaderScrollChangeEvent();
		statsHeaderScrollChangeEvent.pageScrolledTo = 2;
		DomainEvents.Raise(statsHeaderScrollChangeEvent);		
	}
	
	/// <summary>
	/// Defaults to the duel view, except for the first user, who always gets the single view.
	/// </summary>
	public void RefreshStatsViewModel(PlayerDto info)
	{
		RefreshStatsViewModel(info, false);
	}

    public bool ShowRivalsStats
    {
        get
        {
            return _showRivalsStats;
        }

        private set
        {
            // Raises the change on every set, even when the value is unchanged.
            _showRivalsStats = value;
            RaisePropertyChanged("ShowRivalsStats", ShowRivalsStats);
        }
    }


	/// <summary>
	/// Routes a player to the stats view models and picks the page and menu state. It returns
	/// without changes when the same player is already shown in the requested mode.
	/// </summary>
	public void RefreshStatsViewModel(PlayerDto info, bool singleView)
	{
        if (_activeStatsUser == info)
        {
            // && binds tighter than ||: the call is skipped for a single request while Single is
            // shown, or for a duel request while Duel is shown.
            if (singleView && MenuState == (int)StatsMenuState.Single || !singleView && MenuState == (int)StatsMenuState.Duel)
            {
                return;
            }
        }

        // The active user is recorded before the service checks, so it changes even when a missing
        // view model ends the call early.
        _activeStatsUser = info;
                
		if (CommonServiceFactory.ServiceExists<PlayerStatsViewModel>())
		{
            if (_playerStatsVM == null)
            {
                _playerStatsVM = CommonServiceFactory.GetService<PlayerStatsViewModel>();
            }
		}
		else
		{
			return;
		}
		
		if (CommonServiceFactory.ServiceExists<PVPStatsViewModel>())
		{
			if (_pvpStatsVM == null && CommonServiceFactory.ServiceExists<PVPStatsViewModel>())
            {                
                _pvpStatsVM = CommonServiceFactory.GetService<PVPStatsViewModel>();
            }
		}
		else
		{
			return;
		}

        // The first user always gets the single view on page 0, even when a duel was requested.
        if (info.UserId == _playerInfo.UserId)
        {
            _playerStatsVM.PlayerDto = info;
            _currentPage = 0;
            MenuState = (int)StatsMenuState.Single;
            _isSingleView = true;
        }
        else if (singleView)
		{
			_playerStatsVM.PlayerDto = info;
			
			// With rivals enabled the page set by the caller is kept, because rival cells take the
			// indices after page 0.
			if (disableRivals)
			{
				_currentPage = 1;
			}		

            MenuState = (int)StatsMenuState.Single;
            
            _isSingleView = true;
		}
		else
		{
            // The duel always pits the first user against the chosen player.
            _pvpStatsVM.PlayerDto = _playerInfo;
			_pvpStatsVM.OpponentDto = info;

            _currentPage = 2;
            MenuState = (int)StatsMenuState.Duel;
            
            _isSingleView = false;
		}

        var statsHeaderCellSelectedEvent = new StatsHeaderCellSelectedEvent();
       
        statsHeaderCellSelectedEvent.user = info;
        // Player stats means the active user is the logged-in user; for a Rival first cell this is
        // false even on page 0.
        statsHeaderCellSelectedEvent.isPlayerStats = (_activeStatsUser.UserId == UserService.Instance.User.Id);
        statsHeaderCellSelectedEvent.isHeadToHeadStats = !_isSingleView;
        statsHeaderCellSelectedEvent.page = _currentPage;
        DomainEvents.Raise(statsHeaderCellSelectedEvent);

        var statsMenuOpenedEvent = new StatsMenuOpenedEvent();


        // Raised after the selection event, with the same page.
        statsMenuOpenedEvent.openingPage = _currentPage;
        DomainEvents.Raise(statsMenuOpenedEvent);
        
	}

    /// <summary>
    /// A zero delay raises the scroll event when the coroutine first runs; any other value waits
    /// that many seconds first.
    /// </summary>
    public IEnumerator SetPageScrolledTo(int page, float delay=0f)
	{
        if (delay==0f)
        {
            var statsHeaderScrollChangeEvent = new StatsHeaderScrollChangeEvent();
            statsHeaderScrollChangeEvent.pageScrolledTo = page;
            DomainEvents.Raise(statsHeaderScrollChangeEvent);
        } else
        {
            yield return new WaitForSeconds(delay);
            var statsHeaderScrollChangeEvent = new StatsHeaderScrollChangeEvent();
            statsHeaderScrollChangeEvent.pageScrolledTo = page;
            DomainEvents.Raise(statsHeaderScrollChangeEvent);

        }
        yield break;
    }

	//this is called when the mini cell is clicked
	public void OpenPlayerStats(float delay=0f)
	{
        // The scroll event for page 0 goes out before the view models are updated; a delay defers
        // both through OpenStatsMenuDeferred.
        if (delay==0f)
        {
            _isSingleView = true;
            var statsHeaderScrollChangeEvent = new StatsHeaderScrollChangeEvent();
            statsHeaderScrollChangeEvent.pageScrolledTo = 0;
            DomainEvents.Raise(statsHeaderScrollChangeEvent);
            RefreshStatsViewModel(_playerInfo, true);
        } else
        {
            MojoApplication.StartApplicationCoroutine(OpenStatsMenuDeferred(_playerInfo, true ,0 , delay));
        }
		
	}
	
	public void OpenOpponentStats(float delay=0f)
	{
        // The user is read now, so a deferred open shows the opponent as it was at call time, even
        // if a page change replaces it meanwhile.
        if (delay==0f)
        {
            _isSingleView = true;
            var statsHeaderScrollChangeEvent = new StatsHeaderScrollChangeEvent();
            statsHeaderScrollChangeEvent.pageScrolledTo = 1;
            DomainEvents.Raise(statsHeaderScrollChangeEvent);
            RefreshStatsViewModel(_opponentInfo, true);

        } else
        {
            MojoApplication.StartApplicationCoroutine(OpenStatsMenuDeferred(_opponentInfo, true ,1 , delay));
        }	
	}

    /// <summary>
    /// Opens the duel page 2 against the current opponent, immediately or after the delay.
    /// </summary>
    public void OpenRivalStats(float delay=0f)
    {
        if (delay == 0f)
        {
            _isSingleView = false;
            var statsHeaderScrollChangeEvent = new StatsHeaderScrollChangeEvent();
            statsHeaderScrollChangeEvent.pageScrolledTo = 2;
            DomainEvents.Raise(statsHeaderScrollChangeEvent);
            RefreshStatsViewModel(_opponentInfo, false);

        }
        else
        {
            MojoApplication.StartApplicationCoroutine(OpenStatsMenuDeferred(_opponentInfo, false, 2, delay));
        }
    }
    private IEnumerator OpenStatsMenuDeferred(PlayerDto UserInfo, bool singleView, int page, float delay)
    {
        yield return new WaitForSeconds(delay);
        // If the header was hidden during the wait, neither the scroll nor the refresh happens.
        if (!gameObject.activeInHierarchy)
        {
            yield break;
        }
        _isSingleView = singleView;
        var statsHeaderScrollChangeEvent = new StatsHeaderScrollChangeEvent();
        statsHeaderScrollChangeEvent.pageScrolledTo = page;
        DomainEvents.Raise(statsHeaderScrollChangeEvent);
        RefreshStatsViewModel(UserInfo, singleView);
    }

    /// <summary>
    /// Challenges the first user to a buddy pvp game, and only when that user is not the logged-in
    /// user; the popup is released when the response arrives.
    /// </summary>
    public void StartGame()
    {
        if (_playerInfo.UserId != UserService.Instance.User.Id)
        {
            IndeterminateOperationPopup popUp = new IndeterminateOperationPopup();

            var request = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().CreatePvpBuddyGame(this._playerInfo.UserId, StartContext.BuddyChallenge, false, (gameResponse) =>
            {
                popUp.ReleaseReservation();
                EnterGame(gameResponse);
            });

            NetworkService.QueueNetworkRequest(request);
        }
        
    }

    /// <summary>
    /// Handles three outcomes: an error shows a create-game alert, data downloads the game and
    /// opens the pvp board, and null data is only logged.
    /// </summary>
    void EnterGame(Response<GameGetResponse> gameResponse)
    {
        if (gameResponse.Error != null)
        {
            Debug.LogError("Error creating game from API: "+gameResponse.Error);
            DomainEvents.Raise(new AlertEvent()
            {
                Title = LocalizationManager.GetString("GameCreateError", "Sorry!", "Shown when a game has failed to be created per failed response from the server"),
                Message = LocalizationManager.GetString("GameCreateErrorMessage", "We ran into an error while starting your game on our servers. Please try again in a moment.", "Shown when a game has failed to be created per failed response from the server.")
            });
        }
        else if(gameResponse.Data != null)
        {
            var transitionPopup = new IndeterminateOperationPopup();
            CommonServiceFactory.GetService<GamesManager>().DownloadGame(gameResponse.Data.Game.GameId, (error, game) =>
            {
                transitionPopup.ReleaseReservation();
                // A download with no error but no game is logged and shown with the same open-game
                // alert as an error.
                if (error != null || game == null)
                {
                    if (game == null)
                    {
                        Debug.LogError("Null received for GetGame even though there was no error reported");
                    }

                    DomainEvents.Raise(new AlertEvent()
                    {
                        Title = LocalizationManager.GetString("OpenGameErrorTitle"),
                        Message = LocalizationManager.GetString("OpenGameErrorMessage")
                    });
                }
                else
                {
					var gameBoardsLoader = CommonServiceFactory.GetService<GameboardsLoader>();
					
                    gameBoardsLoader.GetPVPGameboardViewModel(gameboardView =>
                    {
                        gameboardView.Game = game;
                        gameboardView.Show(false);
                    });
                }
            });
        }
        
        else { Debug.Log("Got response with null data"); }
    }

	#endregion

	#region Public Properties
	

	public string PlayerName
	{
		get
		{
			if (_playerInfo != null) 
			{				
				return _playerInfo.Name;
			}
			return string.Empty;
		}
	}

    public bool ShowName
    {
        get
        {
            return _showName;
        }
        set
        {
            _showName = value;
        }
    }

	public string OpponentName
	{
		get
		{
			if (_opponentInfo != null)
			{
				// The opponent's name goes through SwapSearchingText before display.
				return LocalizationManager.SwapSearchingText(_opponentInfo.Name);
			}
			return string.Empty;
		}
	}

    public string PlayerXP
    {
        get
        {
            // Returns the inventory star count as text, or null while the user's progress is not
            // loaded.
            var userProgress = CommonServiceFactory.GetService<AwardsManager>().UserProgress;
            if (userProgress != null)
            {
                return userProgress.StarsInInventory.ToString();
            }
            return null;
        }
    }

	/// <summary>
	/// The int values match the menuState argument of SetStatsSettings and the int form of
	/// MenuState.
	/// </summary>
	public enum StatsMenuState
	{
		Single,
		Duel,	
	}

	#endregion

	#region MojoGUI Public Properties

	public IEnumerable<StatsHeaderCellViewModel.StatsHeaderCellViewModelDto> StatsHeaders
	{
		get
		{
			// Read by page index in ChangeStatsPage and HideFooter, so the cell order is the page
			// order.
			return _data.NullSafeEnumerable();
		}
	}

	public bool IsPlayerView
	{
		get
		{
			return _isPlayerView;
		}
	}

	public bool HidePlayerBoundStats
	{
		get
		{
            // Example: a tournament cell hides these stats on every page; in pvp mode they show
            // only in the player view.
            return _isFromTournamentCell || (pvpMode && !IsPlayerView);
		}
	}

	public bool HideFooter
	{
		get
		{
            // Example: the footer is hidden on any Rival or head-to-head page, and shown on a Me
            // page or when the page index has no cell.
            StatsHeaderCellViewModel.StatsHeaderCellViewModelDto dto = StatsHeaders.ElementAtOrDefault(_currentPage);

			return dto != null && dto.cellType != StatsHeaderCellViewModel.StatsHeaderCellType.Me;
		}	
	}

	#endregion
}
