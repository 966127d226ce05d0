using UnityEngine;
using Dice.Client.Modules.Localization;
using TorneVik.Dice.Common;
using TorneVik.Common;

public class GameBoardCellSingleScreenViewModel : GameBoardCellViewModel
{
    public override void PlayDice()
    {        
        // First tap clears other previews, opens only this cell's tooltip and falls through to
        // preview the score. A second tap only hides the tooltip and returns without calling the
        // base. A locked cell goes straight to the base, which handles the tutorial case.
        if (!IsPendingScoreLocked)
        {
            BaseGameBoardViewModel gameBoardVM = GetComponentInParent<BaseGameBoardViewModel>();
            gameBoardVM.ClearAllScores();
            if (!IsTooltipVisible) // If the tooltip is hidden, close all tooltips and display this cell's.
            {
                gameBoardVM.CloseAllTooltips();
                IsTooltipVisible = true; // Show this cell's tooltip.
            }
            else // If this cell's tooltip is already visible, then lock this score.
            {
                IsTooltipVisible = false;
                return;
            }
        }

        base.PlayDice();        
    }
}
