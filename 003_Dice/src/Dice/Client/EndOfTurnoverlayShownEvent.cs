using System;
using TorneVik.Common;
using System.Collections.Generic;

namespace Dice.Client
{
	/// <summary>
	/// For analytics. Raised whenever the end of turn overlay is animating in
	/// </summary>
	public class EndOfTurnoverlayShownEvent : IDomainEvent
	{
		/// <summary>
		/// Every enum value needs an entry here. An unmapped action makes the dictionary indexer
		/// throw KeyNotFoundException.
		/// </summary>
		public static readonly Dictionary<EndOfTurnAction, string> ActionAnalyticsNames = new Dictionary<EndOfTurnAction, string>() {
			{EndOfTurnAction.SmartMatch, "smart_match"},
			{EndOfTurnAction.AidInbox, "aid_inbox"},
			{EndOfTurnAction.BuddyList, "buddy_list"},
			{EndOfTurnAction.Challenge, "challenge"},
			{EndOfTurnAction.EnterTournament, "enter_tournament"},
			{EndOfTurnAction.NewGameMenu, "new_game_menu"},
			{EndOfTurnAction.Nudge, "nudge"},
			{EndOfTurnAction.PlayPvpTurn, "play_pvp_turn"},
			{EndOfTurnAction.PlaySinglePlayerTurn, "play_single_player_turn"},
			{EndOfTurnAction.PlayTournamentTurn, "play_tournament_turn"},
			{EndOfTurnAction.Rematch, "rematch"},
			{EndOfTurnAction.StartSinglePlayer, "start_single_player"},
			{EndOfTurnAction.Store, "store"},
			{EndOfTurnAction.Unknown, "unknown"}
		};

		/// <summary>
		/// Unknown is first, so default(EndOfTurnAction) and an unset Action both read as Unknown.
		/// </summary>
		public enum EndOfTurnAction {
			Unknown,
			SmartMatch,
			AidInbox,
			BuddyList,
			Rematch,
			PlayPvpTurn,
			PlaySinglePlayerTurn,
			PlayTournamentTurn,
			Challenge,
			EnterTournament,
			StartSinglePlayer,
			Nudge,
			Store,
			NewGameMenu
		};
		
		/// <summary>
		/// What action did the player take from the end of turn?
		/// </summary>
		public EndOfTurnAction Action
		{
			get;
			set;
		}

		/// <summary>
		/// How many turns are available to the player to enter?
		/// </summary>
		public int NumTurnsWaitingOnMe
		{
			get;
			set;
		}	
	}
}
