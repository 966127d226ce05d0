using TorneVik.Common;

/// <summary>
/// Popup listing what a weekly challenge milestone awards; the lobby tells it which milestone's
/// score to show before pushing it.
/// </summary>
public class WeeklyChallengeMilestoneInfosViewModel : RentaFen.ViewModel
{
    public int Score { get; private set; }

    private void Awake()
    {
        CommonServiceFactory.Register(this);
    }

    public void SetScore(int score)
    {
        Score = score;
        RaisePropertyChanged("Score", Score);
    }
}
