/*
 * Pushes the TournamentLobbyViewModel service onto the root view stack when the tournament lobby
 * is entered.
 */
using TorneVik.Common;
using Dice.Client;
using RentaFen;

public class EndOfTurnFastPlayViewModel : ViewModel
{
	public EndOfTurnFastPlayViewModel()
	{

	}

	public void EnterTournamentLobby()
	{
		TournamentLobbyViewModel tournamentLobbyView = CommonServiceFactory.GetService<TournamentLobbyViewModel>();
		CommonServiceFactory.GetService<RootViewStack>().Push(tournamentLobbyView, false, true);
	}
}
