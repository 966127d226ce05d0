/*
 * Holds references to the game's screens on one component, which registers itself with
 * CommonServiceFactory in Awake so other code can reach a screen through it. The fields are public
 * and are filled in from outside. Nothing here assigns or checks them, so a field left unset stays
 * null. Most fields carry a specific view model type, so callers can use that screen's own members
 * directly; the second block is mostly declared only as RentaFen.ViewModel.
 */
using Dice.Client;
using TorneVik.Common;
using UnityEngine;

/// <summary>
/// Where screens that are opened from elsewhere are found: each registers itself here when it
/// starts, the rest are assigned on the component. Screens that callers only push or pop are
/// held as plain view models.
/// </summary>
[RegisteredSingleton]
public class Views : MonoBehaviour
{
    public AwardsMenuViewModel AwardsView;
    public RematchBuddyViewModel RematchBuddyView;
    public SelectBuddyViewModel SelectBuddyGiftDuplicateView;
    public ConfirmDiceDuelDialogViewModel ConfirmDiceDuelDialogViewModel;
    public DMSTowerViewModel DMSTowerView;
    public FtueMenuViewModel FtueView;
    public InsufficientInventoryViewModel InsufficientInventoryViewModel;
    public InviteBuddiesViewModel InviteBuddies;
    /// <summary>
    /// MainStorefrontView and StorefrontView share one type but are separate fields, so each can
    /// point at its own storefront instance.
    /// </summary>
    public StorefrontViewModel MainStorefrontView;
    public StorefrontViewModel StorefrontView;
    public NewGameOverlayViewModel NewGameOverlayView;
    public PVPWageringDialogViewModel PVPWageringDialogViewModel;
    public PvpConfirmationViewModel PvpConfirmationViewModel;
    public RecurringChallengeGiftDuplicateViewModel RChallengeGiftDuplicateViewModel;
    public RecurringChallengeGiftCompleteViewModel RChallengeGiftViewModel;
    public RecurringChallengeGiftingGameChallengeRequestViewModel RecurringChallengeGiftingGameChallengeRequestViewModel;
    public RecurringChallengeMysteryDiceSequenceViewModel RecurringChallengeMisteryDiceSequenceViewModel;
    public BuddiesViewModel RematchBuddies;
    public WeeklyChallengeLobbyViewModel WeeklyChallengeLobbyView;
    public StatsHeaderViewModel StatsView;

    /// <summary>
    /// From here on most fields are typed only as RentaFen.ViewModel, so callers reach just that
    /// type's members. SelectBuddyPVPWageringView, TutorialEOGO and WageringLobbyViewModel keep
    /// their specific types.
    /// </summary>
    public RentaFen.ViewModel MainMenu;
    public RentaFen.ViewModel FastPlayLeaderboardView;
    public RentaFen.ViewModel TournamentLeaderboardView;
    public RentaFen.ViewModel AddBlockedBuddyView;
    public RentaFen.ViewModel BlockListView;
    public RentaFen.ViewModel BlockedUserDialog;
    public RentaFen.ViewModel UnblockUserDialog;
    public RentaFen.ViewModel CommunityEventLeaderboardView;
    public RentaFen.ViewModel CommunityEventView;
    public RentaFen.ViewModel CreateGameView;
    public RentaFen.ViewModel DiceDuelsRankUpViewModel;
    public RentaFen.ViewModel EventDetailsView;
    public RentaFen.ViewModel EventsRewardsView;
    public RentaFen.ViewModel FastPlayConfirmDialog;
    public RentaFen.ViewModel FastPlayDetailsView;
    public SelectBuddyPVPWageringViewModel SelectBuddyPVPWageringView;
    public RentaFen.ViewModel StandingsView;
    public RentaFen.ViewModel StatsLeaderboardView;
    public RentaFen.ViewModel TournamentConfirmDialog;
    public RentaFen.ViewModel TournamentView;
    public PVPGameConsequenceViewModel TutorialEOGO;
    public WageringLobbyViewModel WageringLobbyViewModel;

    private void Awake()
    {
        // Awake runs before any Start of objects loaded with it, so components that look this up
        // from their Start already find it.
        CommonServiceFactory.Register(this);
    }
}
