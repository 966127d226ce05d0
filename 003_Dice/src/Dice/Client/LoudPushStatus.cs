namespace Dice.Client
{
    /// <summary>
    /// Whether the device shows notifications with sound; null while unknown.
    /// </summary>
    public class LoudPushStatus
    {
        public bool? IsLoudPushEnabled { get; set; }
    }
}
