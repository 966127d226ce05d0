/*
 * A gameboard for PVP games that never scrolls and shows the forfeit button only on the player's
 * turn, and only when the base board allows it.
 */
using RentaFen;
using UnityEngine;

// ReSharper disable once CheckNamespace
public class PVPGameboardSingleScreenViewModel : PVPGameBoardViewModel
{
	public PVPGameboardSingleScreenViewModel()
	{
	}

	protected override bool IsScrollable
	{
		get { return false; }
	} 
	
	public override bool ShowForfeitButton
	{
		get { return this.IsPlayerTurn && base.ShowForfeitButton; }
	}

}
