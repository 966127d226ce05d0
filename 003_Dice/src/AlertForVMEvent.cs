/*
 * A subclass of AlertEvent that adds no members and keeps the base constructor's defaults.
 */
using Dice.Client.Modules.UI;
using RentaFen;
using UnityEngine;

public class AlertForVMEvent : AlertEvent
{
	public AlertForVMEvent()
	{
	}
}
