namespace TorneVik.Dice.Common
{
    /// <summary>
    /// A feature switch name paired with the name of the flag that reports it enabled.
    /// </summary>
    public class GameFeature
    {
        public GameFeature(string name, string enabledFlagName)
        {
            Name = name;
            EnabledFlagName = enabledFlagName;
        }

        public string Name { get; private set; }

        public string EnabledFlagName { get; private set; }
    }
}
