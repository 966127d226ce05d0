// ReSharper disable once CheckNamespace
public class LuckyDiceGameBoardSingleScreenViewModel : LuckyDiceGameBoardViewModel
{
	/// <summary>
	/// The single-screen variant turns off board scrolling, like the other single-screen boards.
	/// </summary>
	protected override bool IsScrollable
	{
		get { return false; }
	}
}
