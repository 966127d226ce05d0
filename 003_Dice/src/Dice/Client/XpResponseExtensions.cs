/*
 * Look up a user's XP or level in the response's per-user maps.
 */
using TorneVik.Common;

namespace Dice.Client
{
    public static class XpResponseExtensions
    {
        public static int GetXpByUserId(this XpResponse response, int userId)
        {
            int results = -1;

            if (response.XpByUser != null)
            {
                // -1 survives only when the map is null; a present map without the user writes 0
                // through TryGetValue.
                response.XpByUser.TryGetValue(userId, out results);
            }

            return results;
        }

        public static int GetLevelByUserId(this XpResponse response, int userId)
        {
            int results = -1;

            if (response.LevelByUser != null)
            {
                response.LevelByUser.TryGetValue(userId, out results);
            }

            return results;
        }
    }
}
