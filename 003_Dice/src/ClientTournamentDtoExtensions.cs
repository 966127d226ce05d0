using System.Linq;
using TorneVik.Client.Services;
using TorneVik.Common;

public static class ClientTournamentDtoExtensions
{
    public static bool HasFreeEntry(this ClientTournamentDto dto)
    {
        return dto.PlayerData != null && dto.PlayerData.HasFreeEntry;
    }

    /// <summary>
    /// The entry cost the player pays: the first listed cost their inventory covers, else the
    /// first listed one. Null when the tournament has no cost.
    /// </summary>
    public static TournamentCommodity GetMyEntryCost(this ClientTournamentDto dto)
    {
        var costs = dto.TournamentMetadata.EntryCost;
        if (costs == null || costs.Count == 0)
        {
            return null;
        }
        var inventory = CommonServiceFactory.GetService<InventoryService>().Inventory;
        return costs.FirstOrDefault(cost => inventory.GetQuantity(cost.Key) >= cost.Quantity) ?? costs[0];
    }
}
