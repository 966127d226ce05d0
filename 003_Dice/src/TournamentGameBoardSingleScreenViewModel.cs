/*
 * A tournament gameboard whose board never scrolls.
 */
using RentaFen;
using UnityEngine;

// ReSharper disable once CheckNamespace
public class TournamentGameBoardSingleScreenViewModel : TournamentGameBoardViewModel
{
	public TournamentGameBoardSingleScreenViewModel()
	{
	}

	protected override bool IsScrollable
	{
		get { return false; }
	}
}
