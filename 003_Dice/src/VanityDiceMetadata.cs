/// <summary>
/// Holds a die's feature priority and rarity parsed from strings; a value that fails to parse
/// becomes 0.
/// </summary>
public class VanityDiceMetadata
{
    public VanityDiceMetadata(string priority, string rarity)
    {
        var priv = 0;
        var rare = 0;

        int.TryParse(priority, out priv);
        int.TryParse(rarity, out rare);

        FeaturePriority = priv;
        Rarity = rare;
    }

    public int FeaturePriority { get; set; }
    public int Rarity { get; set; }
}
