/*
 * Lets the player type a username and asks the GamesManager to create a game against it.
 * IsSearching blocks repeated requests while one is in flight. It is cleared when the callback
 * returns, on any AlertEvent, on back navigation and on transition out. A created game is either
 * passed to CreatedGameHandler or shown on a freshly loaded PVP gameboard, and this view is popped
 * in every outcome except an error.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

using RentaFen;

using TorneVik.Common;
using TorneVik.Client.Services;

using Dice.Client.Modules.Game;
using Dice.Client.Modules.UI;


public class SearchBuddyUsernameViewModel : ViewModel
{
	private string _usernameToSearchFor;
	private bool _isSearching;

	public SearchBuddyUsernameViewModel()
	{
		
	}

	void OnLoaded ()
	{
		CanNavigate = true;
		CommonServiceFactory.Register(this);
	}

	public bool CanNavigate
	{
		get;
		set;
	}

	private Dice.Client.Modules.Game.Game _createdGame;

	public Dice.Client.Modules.Game.Game CreatedGame
	{
		get
		{
			return _createdGame;
		}
	}

	public StartContext StartContext
	{
		get;
		set;
	}

	protected override void Start()
	{
		base.Start();

		// Any alert raised anywhere clears the searching flag, so an error reported as an alert
		// lets the user search again.
		DomainEvents.RegisterDomainEventHandler<AlertEvent>((evt) =>
		{
			IsSearching = false;
		});
	}

	protected override void OnEnable ()
	{
		base.OnEnable ();

		// The previous entry is wiped each time the view is enabled.
		_usernameToSearchFor = string.Empty;
		RaisePropertyChanged("UsernameToSearchFor", UsernameToSearchFor);
	}

	public void NavigateBack ()
	{
		IsSearching = false;

		CommonServiceFactory.GetService<RootViewStack>().Pop();
	}
	
	public override void OnWillTransitionOut ()
	{
		IsSearching = false;
	}
	
	public string UsernameToSearchFor
	{
		get{
			return _usernameToSearchFor;
		}

		set{
			_usernameToSearchFor = value;
			RaisePropertyChanged("HasUsernameToSearchFor", HasUsernameToSearchFor);
		}
	}

	public bool HasUsernameToSearchFor
	{
		get{
			return !string.IsNullOrEmpty(_usernameToSearchFor);
		}
	}

	public bool IsSearching
	{
		get
		{
			return _isSearching;
		}

		set{
			_isSearching = value;
			RaisePropertyChanged("IsSearching", IsSearching);
		}
	}

	public void SearchForBuddy ()
	{
		// Ignores the request while the name is empty or a search is still running.
		if(HasUsernameToSearchFor && ! IsSearching){
			CreateGame();
		}
	}

	public Action<Game> CreatedGameHandler { get; set; }

	public void CreateGame()
	{
		IsSearching = true;
		CommonServiceFactory.GetService<GamesManager>().CreateGame(
			UsernameToSearchFor,
			(err, newGame) =>
			{
				IsSearching = false;

				if (err != null) 
				{
					// Error already handled in GamesManager
					return;
				}

				if (CreatedGameHandler != null) {
					// CreatedGameHandler handles transition when it exists
					// We need to pop the current view off the view stack silently, lest we get two transitions
					CommonServiceFactory.GetService<RootViewStack>().Pop();
					CreatedGameHandler(newGame);
				} else if (newGame != null) {
					// Kept in a field until the gameboard loader calls back, then assigned to the
					// board and cleared.
					_createdGame = newGame;

					CommonServiceFactory.GetService<RootViewStack>().Pop();
					CommonServiceFactory.GetService<Dice.Client.GameboardsLoader>().GetPVPGameboardViewModel(
						(gameboardView) =>
						{
							gameboardView.Game = _createdGame;
							gameboardView.Show(false);
							_createdGame = null;
						});
				} else {
					// With no error and no game, the view is only popped.
					CommonServiceFactory.GetService<RootViewStack>().Pop();
				}
			}, 
			StartContext);
	}
}
