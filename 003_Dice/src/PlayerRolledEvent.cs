/// <summary>
/// Carries one roll: game, die skin, rolled values, whether the device's player rolled, and
/// animation flags.
/// </summary>
public class PlayerRolledEvent
{
	public bool IsDevicePlayer { get; set; }

	public Dice.Client.Modules.Game.Game Game { get; set; }
	public DieSkinHolder DieSkin { get; set; }
	public int[] Rolls { get; set; }
	public bool SkipAnimation { get; set; }
	public bool FromSegue { get; set; }
}
