/*
 * Gives callers one set of getters over either game shape. Each getter checks whether PvEGameModel
 * is null: if it is, the getter reads GameModel and its Player1 or Player2; if not, it reads
 * PvEGameModel and its Player or Opponent. Which constructor was used therefore decides every
 * value, and nothing can change that choice afterwards.
 */
using System;
using TorneVik.Dice.Common;

/* A PvEGamesModel provides one view over two kinds of game records. An instance of this
 * class contains either a PvEGameModel and a BossChallengeDto, or a GameModel and a
 * TowerInfoModel (they are mutually exclusive).*/
public class PvEGamesModel
{
	/// <summary>
	/// GameModel and TowersModel stay null, so every getter reads from the PvE model.
	/// </summary>
	public PvEGamesModel(PvEGameModel pvEGameModel, BossChallengeDto luckyDiceInfoModel)
	{
		PvEGameModel = pvEGameModel;
		LuckyDiceInfoModel = luckyDiceInfoModel;
	}

	/// <summary>
	/// PvEGameModel stays null, so every delegating getter depends on gameModel, and a null
	/// gameModel makes them throw NullReferenceException.
	/// </summary>
	public PvEGamesModel(GameModel gameModel, TowerInfoModel tower)
	{
		GameModel = gameModel;
		TowersModel = tower;
	}

	public PvEGameModel PvEGameModel
	{
		get; private set;
	}

	public GameModel GameModel
	{
		get; private set;
	}

	public int Score
	{
		get
		{
			// Player1 corresponds to Player, and the same mapping is used by the first-player
			// getters that follow.
			return this.PvEGameModel == null ? this.GameModel.Player1.Score : this.PvEGameModel.Player.Score;
		}
	}

	public int[] RolledDice
	{
		get
		{
			return this.PvEGameModel == null ? GameModel.Player1.RolledDice : this.PvEGameModel.Player.RolledDice;
		}
	}

	public string DisplayName
	{
		get
		{
			return this.PvEGameModel == null ? this.GameModel.Player1.DisplayName : this.PvEGameModel.Player.DisplayName;
		}
	}

	public int UserId
	{
		get
		{
			return this.PvEGameModel == null ? this.GameModel.Player1.UserId : this.PvEGameModel.Player.UserId;
		}
	}

	public ClientGameStateModel State
	{
		get
		{
			return this.PvEGameModel == null ? this.GameModel.Player1.State : this.PvEGameModel.Player.State;
		}
	}

	/// <summary>
	/// GameBoard, GameOver and TurnCount go through State, so they always describe the first
	/// player's board.
	/// </summary>
	public int[] GameBoard
	{
		get
		{
			return this.State.GameBoard;
		}
	}

	public bool GameOver
	{
		get
		{
			return this.State.GameOver;
		}
	}

	public int TurnCount
	{
		get
		{
			return this.State.TurnCount;
		}
	}

	public int StateVersion
	{
		get
		{
			return this.PvEGameModel == null ? this.GameModel.Player1.StateVersion : this.PvEGameModel.Player.StateVersion;
		}
	}

	public DoOverStatusModel DoOverStatus
	{
		get
		{
			return this.PvEGameModel == null ? this.GameModel.Player1.DoOverStatus : this.PvEGameModel.Player.DoOverStatus;
		}
	}

	public TurnModel LastRoll
	{
		get
		{
			return this.PvEGameModel == null ? this.GameModel.Player1.LastRoll : this.PvEGameModel.Player.LastRoll;
		}
	}
	
	public EquippedVanityItemsModel EquippedVanityItems
	{
		get
		{
			return this.PvEGameModel == null ? GameModel.Player1.EquippedVanityItems : this.PvEGameModel.Player.EquippedVanityItems ;
		}
	}
	
	public int GameBonusRollCount
	{
		get
		{
			return this.PvEGameModel == null ? GameModel.Player1.GameBonusRollCount : this.PvEGameModel.Player.GameBonusRollCount;
		}
	}

	/// <summary>
	/// The second-player getters map Player2 to Opponent in the same way.
	/// </summary>
	public string PLayer2DisplayName
	{
		get
		{
			return this.PvEGameModel == null ? this.GameModel.Player2.DisplayName : this.PvEGameModel.Opponent.DisplayName;
		}
	}

	public int Player2UserId
	{
		get
		{
			return this.PvEGameModel == null ? this.GameModel.Player2.UserId : this.PvEGameModel.Opponent.UserId;
		}
	}

	public string Player2Name
	{
		get
		{
			return this.PvEGameModel == null ? this.GameModel.Player2.Name : this.PvEGameModel.Opponent.Name;
		}
	}

	public string Player2Picture
	{
		// Returns null for the GameModel shape, because only the PvE opponent has a picture here.
		get { return this.PvEGameModel == null ? null : this.PvEGameModel.Opponent.Picture; }
	}

	public int Player2Score
	{
		get
		{
			return this.PvEGameModel == null ? this.GameModel.Player2.Score : this.PvEGameModel.Opponent.Score;
		}
	}

	public ClientGameStateModel Player2State
	{
		get
		{
			return this.PvEGameModel == null ? this.GameModel.Player2.State : this.PvEGameModel.Opponent.State;
		}
	}

	public DoOverStatusModel Player2DoOverStatus
	{
		get
		{
			return this.PvEGameModel == null ? this.GameModel.Player2.DoOverStatus : this.PvEGameModel.Opponent.DoOverStatus;
		}
	}

	public int Player2StateVersion
	{
		get
		{
			return this.PvEGameModel == null ? this.GameModel.Player2.StateVersion : this.PvEGameModel.Opponent.StateVersion;
		}
	}

	public TurnModel Player2LastRoll
	{
		get
		{
			return this.PvEGameModel == null ? this.GameModel.Player2.LastRoll : this.PvEGameModel.Opponent.LastRoll;
		}
	}
	
	public EquippedVanityItemsModel Player2EquippedVanityItems
	{
		get
		{
			return this.PvEGameModel == null ? this.GameModel.Player2.EquippedVanityItems : this.PvEGameModel.Opponent.EquippedVanityItems;
		}
	}
	
	/// <summary>
	/// This value and the ones below come from the game object itself rather than from either
	/// player.
	/// </summary>
	public DateTime? GameOverDate
	{
		get
		{
			return this.PvEGameModel == null ? this.GameModel.GameOverDate : this.PvEGameModel.GameOverDate;
		}
	}

	public DateTime? LastMoveDate
	{
		get
		{
			return this.PvEGameModel == null ? this.GameModel.LastMoveDate : this.PvEGameModel.LastMoveDate;
		}
	}

	public int CurrentPlayerId
	{
		get
		{
			return this.PvEGameModel == null ? this.GameModel.CurrentPlayerId : this.PvEGameModel.CurrentPlayerId;
		}
	}

	public int? WinningPlayerId
	{
		get
		{
			return this.PvEGameModel == null ? this.GameModel.WinningPlayerId : this.PvEGameModel.WinningPlayerId;
		}
	}

	public PvEGameStatus Status
	{
		get
		{
			return this.PvEGameModel == null ? this.GameModel.Status : this.PvEGameModel.Status;
		}
	}

	/// <summary>
	/// Only the PvE constructor sets LuckyDiceInfoModel, and only the GameModel constructor sets
	/// TowersModel, so one of the two is always null.
	/// </summary>
	public BossChallengeDto LuckyDiceInfoModel
	{
		get; private set;
	}
	
	public TowerInfoModel TowersModel
	{
		get; private set;
	}
}
