/*
 * Converts pass-and-play games between live Game objects and the saved LocalGameData form, and
 * builds list summaries and rebuilt Game objects from that form. Both the summary and the rebuild
 * work out whose turn it is from the two boards through ParseGameboards. Player 1 is always
 * treated as the signed-in user, and the local opponent gets user id -1.
 */
using Dice.Client.LocalDtos;
using Dice.Client.Modules.Game;
using Dice.Client.Modules.Localization;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;

public static class LocalGameDataExtensions
{
	/// <summary>
	/// Builds saved data from raw parts; the boards go through their setters, not the object
	/// initializer.
	/// </summary>
	public static LocalGameData Create(string gameId, int[] player1Gameboard, int[] player2Gameboard, LastRollDto player1LastRoll, 
        LastRollDto player2LastRoll, bool isGameOver, string lastMove, int player1TotalScore, int player2TotalScore)
	{
		var result = new LocalGameData {
			gameIdString = gameId,
			player1LastRoll = player1LastRoll,
			player2LastRoll = player2LastRoll,
			isGameOver = isGameOver,
			lastMove = lastMove,
			player1Score = player1TotalScore,
			player2Score = player2TotalScore
		};
		result.SetPlayer1Gameboard(player1Gameboard);
		result.SetPlayer2Gameboard(player2Gameboard);

		return result;
	}

	public static LocalGameData Create(this Game game)
	{
        var result = new LocalGameData
		{
			gameIdString = game.GameId,
			player1LastRoll = game.Player1.LastRoll,
			player2LastRoll = game.Player2.LastRoll,
			isGameOver = game.IsGameOver,
			lastMove = game.LastMove,
			player1Score = game.Player1.Score,
			player2Score = game.Player2.Score,
            wasForfiet = game.Status == GameStatus.Resigned,
			player1Forfiet = game.ResigningPlayerId == CommonServiceFactory.GetService<UserService>().User.Id && game.ResigningPlayerId != null
        };
		result.SetPlayer1Gameboard(game.Player1.State.GameBoard);
		result.SetPlayer2Gameboard(game.Player2.State.GameBoard);

        return result;
	}

	
	/// <summary>
	/// The summary shows the last roll of the player whose turn it is. Resigned games name the
	/// other side as winner, equal scores give Tied, and other finished games give Complete with
	/// the user's id or -1 as winner. For example, scores of 120 to 95 give Complete with the user
	/// winning.
	/// </summary>
	public static GameInfoDto GenerateGameSummary(this LocalGameData localGameData)
	{
		int player1TurnCount;
		int player2TurnCount;
		bool isPlayer1Turn;

		ParseGameboards(localGameData, out player1TurnCount, out player2TurnCount, out isPlayer1Turn);

		var gameSummary = new GameInfoDto {
            GameId = localGameData.gameIdString,
			LastRoll = isPlayer1Turn ? localGameData.player1LastRoll : localGameData.player2LastRoll,
			LastMove = localGameData.lastMove,
			IsYourTurn = isPlayer1Turn,
			OpponentDisplayName = LocalizationManager.GetString("LocalMatchSummaryTitle", "Local Match", "Game summary for Local Matches"),
			OpponentName = LocalizationManager.GetString("LocalMatchSummaryTitle", "Local Match", "Game summary for Local Matches"),
			OpponentUserId = -1
        };

        if (localGameData.isGameOver) {

            if (localGameData.wasForfiet) {
                gameSummary.Status = GameStatus.Resigned;
                // The user's id marks player 1 and -1 marks the local opponent, for both resigner
                // and winner.
                gameSummary.ResigningPlayerId = localGameData.player1Forfiet ? CommonServiceFactory.GetService<UserService>().User.Id : -1;
                gameSummary.WinningPlayerId = localGameData.player1Forfiet ? -1 : CommonServiceFactory.GetService<UserService>().User.Id;
            } else {
                if (localGameData.player1Score == localGameData.player2Score) {
                    gameSummary.Status = GameStatus.Tied;
                } else {
                    gameSummary.Status = GameStatus.Complete;

                    if (localGameData.player1Score > localGameData.player2Score) {
                        var UserService = CommonServiceFactory.GetService<UserService>();
                        // With no signed-in user, WinningPlayerId keeps its default here.
                        if (UserService != null && UserService.User != null) {
                            gameSummary.WinningPlayerId = UserService.User.Id;
                        }
					} else {
						gameSummary.WinningPlayerId = -1;
					}
                }
            }
        } else {
            // Any game not over is listed as Normal, whatever its scores.
            gameSummary.Status = GameStatus.Normal;
        }

        return gameSummary;
	}

	/// <summary>
	/// Rebuilds the saved pass-and-play game. Player 1 is the signed-in user and player 2 the local
	/// opponent (user id -1); the seat to play is the one ParseGameboards finds.
	/// </summary>
	public static Game GenerateLocalGameFromData(LocalGameData localGameData)
	{
		int player1TurnCount;
		int player2TurnCount;
		bool isPlayer1Turn;
		ParseGameboards(localGameData, out player1TurnCount, out player2TurnCount, out isPlayer1Turn);

		// The summary supplies status, winner, resigner, last roll and opponent names, so the
		// rebuilt game agrees with the list entry.
		var summary = localGameData.GenerateGameSummary();
		var user = CommonServiceFactory.GetService<UserService>().User;
		var player1 = new PlayerDto { UserId = user.Id, Name = user.Name, DisplayName = user.DisplayName, Score = localGameData.player1Score, LastRoll = localGameData.player1LastRoll, State = ClientGameState.Initial() };
		var player2 = new PlayerDto { UserId = -1, Name = summary.OpponentName, DisplayName = summary.OpponentDisplayName, Score = localGameData.player2Score, LastRoll = localGameData.player2LastRoll, State = ClientGameState.Initial() };
		// Each seat draws its dice on this device, as the board draws them again after each turn.
		player1.RolledDice = DrawDice();
		player2.RolledDice = DrawDice();
		// Each state starts from Initial, then takes the saved board array itself and the turn
		// count derived from it.
		player1.State.GameBoard = localGameData.player1Gameboard;
		player1.State.TurnCount = player1TurnCount;
		player2.State.GameBoard = localGameData.player2Gameboard;
		player2.State.TurnCount = player2TurnCount;

		var game = new Game(new GameDto {
			GameId = localGameData.gameIdString,
			Status = summary.Status,
			LastMove = localGameData.lastMove,
			LastRoll = summary.LastRoll,
			WinningPlayerId = summary.WinningPlayerId,
			ResigningPlayerId = summary.ResigningPlayerId,
			CurrentPlayerId = isPlayer1Turn ? player1.UserId : player2.UserId,
			Player1 = player1,
			Player2 = player2
		});
		game.SetLocalStatus(true);
		return game;
	}

	/// <summary>
	/// A turn's dice: three rolls of five.
	/// </summary>
	static int[] DrawDice()
	{
		var dice = new int[15];
		for (int i = 0; i < dice.Length; i++)
		{
			// Random.Range with ints excludes the upper bound, so each die is 1 to 6.
			dice[i] = UnityEngine.Random.Range(1, 7);
		}
		return dice;
	}

    /// <summary>
    /// Counts board cells of 0 or more as played and negative cells as empty. Player 1 moves when
    /// player 2 has played at least as many cells. For example, 3 and 3 give player 1, 4 and 3 give
    /// player 2, and two empty boards give player 1.
    /// </summary>
    static void ParseGameboards(LocalGameData localGameData, out int player1TurnCount, out int player2TurnCount, out bool isPlayer1Turn)
    {
        player1TurnCount = 0;
        player2TurnCount = 0;
        isPlayer1Turn = false;
        for (int i = 0; i < localGameData.player1Gameboard.Length; i++) {
            if (localGameData.player1Gameboard[i] >= 0) {
                player1TurnCount++;
            }
        }

		for (int i = 0; i < localGameData.player2Gameboard.Length; i++) {
			if(localGameData.player2Gameboard[i] >= 0) {
				player2TurnCount++;
			}
		}

		if(player2TurnCount >= player1TurnCount) {
			isPlayer1Turn = true;
		} else {
			isPlayer1Turn = false;
		}
    }
}
