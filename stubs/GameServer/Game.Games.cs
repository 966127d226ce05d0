// Stands in for the game's server: the routes of the lobby, starting and playing PvP games (jobs 14-34).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;

namespace GameServer
{
    internal partial class Game
    {
        private void AddGamesRoutes()
        {
            Add<GameListResponse>("POST", "games", true, GameList);
            Add<SuggestedUsersResponse>("GET", "suggested-users", true, SuggestedUsers);
            Add<SuggestedUsersResponse>("POST", "suggested-users", true, SuggestedUsers);
        }

        // Shows the games the client lacks or holds at another version, hides those it holds that aren't the user's.
        private object GameList(Call call)
        {
            var request = call.Read<GameListRequest>();
            var games = call.Account.Games;
            var existing = (request.ExistingGames ?? new List<GameVersionDto>()).GroupBy(g => g.GameId).ToDictionary(g => g.Key, g => g.First().Version);
            return new GameListResponse
            {
                ShowGames = games.Values.Where(g => !existing.ContainsKey(g.GameId) || existing[g.GameId] != g.Version).ToList(),
                HideGames = existing.Keys.Where(id => !games.ContainsKey(id)).Select(id => new GameInfoDto { GameId = id }).ToList()
            };
        }

        // The other players, most recently seen first.
        private object SuggestedUsers(Call call)
        {
            return new SuggestedUsersResponse
            {
                SuggestedUsers = _accounts.Where(a => a != call.Account).OrderByDescending(a => a.LastLoginDate).Take(20).Select(a => new SuggestedUser
                {
                    Id = a.Id,
                    Name = a.Name,
                    DisplayName = a.DisplayName,
                    LastLoginDate = a.LastLoginDate,
                    Type = SuggestedUserType.SuggestedUser
                }).ToList()
            };
        }
    }
}
