using Dice.Client.Modules.Game;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;

public static class GameInfoDtoExtensions
{
    /// <summary>
    /// Sets the fields the client works out from a received summary: whose turn it is, from the
    /// id of the user to play.
    /// </summary>
    public static void FetchClientFields(this GameInfoDto dto)
    {
        if (!dto.IsLocalGame())
        {
            dto.IsYourTurn = dto.UsersTurn == CommonServiceFactory.GetService<UserService>().User.Id;
        }
    }

    /// <summary>
    /// Gives each player of a received game a board state, which the game board always reads.
    /// </summary>
    public static void FetchClientFields(this GameDto dto)
    {
        foreach (var player in new[] { dto.Player1, dto.Player2 })
        {
            if (player != null && player.State == null)
            {
                player.State = ClientGameState.Initial();
            }
        }
    }

    public static string GetOpponentPresenceString(this GameInfoDto dto)
    {
        var opponent = dto.GetOpponentPlayerInfo();
        return opponent == null ? string.Empty : opponent.GetPresenceString();
    }

    /// <summary>
    /// The games list entry for a game the client has just loaded.
    /// </summary>
    public static GameInfoDto FromGame(Game game)
    {
        return new GameInfoDto
        {
            GameId = game.GameId,
            Status = game.Status,
            LastMove = game.LastMove,
            LastMoveDate = game.LastMoveDate,
            LastRoll = game.LastRoll,
            Expiration = game.Expiration,
            GameOverDate = game.GameOverDate,
            IsRanked = game.IsRanked,
            WinningPlayerId = game.WinningPlayerId,
            ResigningPlayerId = game.ResigningPlayerId,
            SitAndGoTierId = game.SitAndGoTierId,
            SitAndGoRoomId = game.SitAndGoRoomId,
            PhantomUserId = game.PhantomUserId,
            PhantomUserType = game.PhantomUserType,
            TurnTimeLimitMinutes = game.TurnTimeLimitMinutes,
            TimeLimitLastTurnDate = game.TimeLimitLastTurnDate,
            Player1Gift = game.Player1Gift,
            Player2Gift = game.Player2Gift,
            PlayerCreatedRankedPlayAnteRewards = game.PlayerCreatedRankedPlayAnteRewards,
            Player2RankedPlayAnteRewards = game.Player2RankedPlayAnteRewards,
            OpponentUserId = game.OpponentUserId,
            Player1 = ToPlayerInfo(game.Player1),
            Player2 = ToPlayerInfo(game.Player2)
        };
    }

    private static PlayerInfoDto ToPlayerInfo(PlayerDto player)
    {
        return player == null ? null : new PlayerInfoDto
        {
            UserId = player.UserId,
            Name = player.Name,
            DisplayName = player.DisplayName,
            Score = player.Score,
            Level = player.Level,
            PictureUrlSmall = player.PictureUrlSmall,
            PictureUrlMedium = player.PictureUrlMedium,
            EquippedVanityItems = player.EquippedVanityItems
        };
    }
}
