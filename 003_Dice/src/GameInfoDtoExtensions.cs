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
}
