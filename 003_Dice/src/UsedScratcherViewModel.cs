using TorneVik.Common;

/// <summary>
/// The back of a scratcher card that has been scratched; it flips over to show the card is
/// used, and is turned back for the next scratcher.
/// </summary>
public class UsedScratcherViewModel : RentaFen.ViewModel
{
	private void Awake()
	{
		CommonServiceFactory.Register(this);
	}

	public void FlipScratcher()
	{
		RaiseTrigger("Flip");
	}

	public void ResetScratcherFlip()
	{
		RaiseTrigger("Reset");
	}
}
