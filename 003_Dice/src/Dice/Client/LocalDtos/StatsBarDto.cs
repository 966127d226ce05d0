namespace Dice.Client.LocalDtos
{
    /// <summary>
    /// One bar on the stats screen: a value out of a maximum, optionally shown as a percent.
    /// </summary>
    public class StatsBarDto
    {
        public string BarHeader { get; set; }
        public int CurrentValue { get; set; }
        public int MaxValue { get; set; }
        public bool IsPercent { get; set; }
    }
}
