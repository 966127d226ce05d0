using TorneVik.Common.PrizeBoxes;

/// <summary>
/// What a milestone's prize box may hold, before it is opened.
/// </summary>
public class WeeklyChallengeMilestonePrizePlaceholderModel
{
    public WeeklyChallengeMilestonePrizePlaceholderModel(PrizeBoxLootDto loot)
    {
        Loot = loot;
    }

    public PrizeBoxLootDto Loot { get; private set; }
}
