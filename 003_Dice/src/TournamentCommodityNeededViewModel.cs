/*
 * Builds popup text for a player who cannot pay a tournament's entry cost, giving the shortfall
 * and a store hint with the commodity's sprite. Only the first EntryCost item is read. Both
 * strings are null while no tournament metadata is present.
 */
using Dice.Client.Modules.Localization;
using RentaFen;
using TorneVik.Common;
using TorneVik.Client.Services;

public class TournamentCommodityNeededViewModel : ViewModel
{
    private ClientTournamentDto _tournament;

    public TournamentCommodityNeededViewModel() { }

    protected override void Start()
    {
        base.Start();

        // Start replaces any earlier tournament with a new ClientTournamentDto, so both strings
        // depend on what that instance's TournamentMetadata holds.
        _tournament = new ClientTournamentDto();
    }

    public string CommodityNeeded
    {
        get
        {
            if(_tournament == null || _tournament.TournamentMetadata == null)
                return null;

            var inventory = CommonServiceFactory.GetService<InventoryService>();
            int currentQuantity = inventory.Inventory.GetQuantity(_tournament.TournamentMetadata.EntryCost[0].Key);
            // Quantity is truncated to int before subtracting, so an entry cost of 10 with 4 held
            // gives 6.
            int missing = (int)_tournament.TournamentMetadata.EntryCost[0].Quantity - currentQuantity;
            return string.Format(LocalizationManager.GetString("TournamentCommodityNeeded", "You need an additional {0}{1} to enter this tournament.",
                "Shown on popup when user doesn't have enough commodities to pay entry cost."),
                                 missing, CommodityStringHelper.GetSprite(_tournament.TournamentMetadata.EntryCost[0].Key, null, null));
        }
    }

    public string GetMore
    {
        get
        {
            if(_tournament == null || _tournament.TournamentMetadata == null)
                return null;

            // Shows the first entry cost commodity's sprite inside the localized "buy more" text.
            return string.Format(LocalizationManager.GetString("TournamentGetMore", "Buy more {0} in the store!",
                "Shown on popup when user doesn't have enough commodities to pay entry cost."), CommodityStringHelper.GetSprite(_tournament.TournamentMetadata.EntryCost[0].Key, null, null));
        }
    }
}
