using TorneVik.Dice.Common;

public static class GameInfoDtoExtensions
{
    /// <summary>
    /// A summary's own fields are all set already: whose turn it is comes with the games list, and
    /// GamesManager.UpdateGameSummary sets it from the game's current player before calling this.
    /// </summary>
    public static void FetchClientFields(this GameInfoDto dto)
    {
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
