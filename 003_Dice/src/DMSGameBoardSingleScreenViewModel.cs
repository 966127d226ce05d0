/*
 * Board view model that keeps all of the DMS game board behaviour it inherits and changes only one
 * thing: IsScrollable is overridden to always return false.
 */
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;
using Dice.Client;
using Dice.Client.Modules.DiceMasters;
using Dice.Client.Modules.Game;
using Dice.Client.Modules.Localization;
using Dice.Client.Modules.Networking;
using Dice.Client.Modules.UI;
using TorneVik.Dice.Common;
using Opencoding.CommandHandlerSystem;
using RentaFen;
using Dice.Client.Analytics;

public class DMSGameBoardSingleScreenViewModel : DMSGameBoardViewModel
{
	protected override bool IsScrollable { get { return false; }}
}
