using TorneVik.Dice.Common;

/// <summary>
/// The end of a ranked game; tapping it offers a rematch against the same opponent.
/// </summary>
public class RankedGameOverToast : Toast
{
	public RankedGameOverToast(GameInfoDto game)
		: base(ToastType.RankedGameOver)
	{
		GameDto = game;
	}

	public GameInfoDto GameDto { get; private set; }
}
