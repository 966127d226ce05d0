/// <summary>
/// One reward inside a weekly challenge milestone's prize box.
/// </summary>
public class WeeklyChallengeMilestonePrizeContentModel
{
    public WeeklyChallengeMilestonePrizeContentModel(int quantity, string commodityKey)
    {
        Quantity = quantity;
        CommodityKey = commodityKey;
    }

    public int Quantity { get; private set; }

    public string CommodityKey { get; private set; }
}
