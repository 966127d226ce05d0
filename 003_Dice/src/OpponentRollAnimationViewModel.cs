/*
 * Decides whether to play an animated comment after the opponent rolls, based on the category and
 * points of their last roll. PlayerRolled ignores the device player's own rolls. It calls
 * TriggerConditions to classify the roll into _rollDialogType. When a type applies, it raises the
 * dialog text and then fires the "OpponentRollAnimationStart" trigger. Only events with FromSegue
 * set are classified; every other event leaves the type NotApplicable and plays nothing.
 */
using Dice.Client;
using Dice.Client.Modules.Localization;
using RentaFen;
using TorneVik.Common;
using TorneVik.Dice.Common;

public class OpponentRollAnimationViewModel : ViewModel
{
    /// <summary>
    /// Written by TriggerConditions on every call; nothing else reads it.
    /// </summary>
    private OpponentRollDialogType _rollDialogType;

    private enum OpponentRollDialogType
    {
        NotApplicable,
        FourMatchingInTopScore,
        ThreeOfAKindFourOfAKindChance,
        LargeStraightFiveOfAKind,
    }

    public void PlayerRolled(PlayerRolledEvent evt)
    {
        if (evt.IsDevicePlayer || !TriggerConditions(evt)){ 
            return;
        }
        RaisePropertyChanged("OpponentRollDialog", OpponentRollDialog);
        RaiseTrigger("OpponentRollAnimationStart", null);
    }

    private bool TriggerConditions(PlayerRolledEvent evt)
    {
        // Reset first so a classification from an earlier roll never carries over.
        _rollDialogType = OpponentRollDialogType.NotApplicable;
        if (evt.FromSegue)
        {
            LastRollDto lastRoll = evt.Game.OpponentPlayer.LastRoll;
            // Each threshold is four times the face value, for example 4 for aces and 24 for
            // sixes.
            bool isMatchingRow = (lastRoll.Category == RollCategory.DiceAces && lastRoll.Points >= 4) ||
                (lastRoll.Category == RollCategory.DiceTwos && lastRoll.Points >= 8) ||
                (lastRoll.Category == RollCategory.DiceThrees && lastRoll.Points >= 12) ||
                (lastRoll.Category == RollCategory.DiceFours && lastRoll.Points >= 16) ||
                (lastRoll.Category == RollCategory.DiceFives && lastRoll.Points >= 20) ||
                (lastRoll.Category == RollCategory.DiceSixes && lastRoll.Points >= 24);

            bool isLotsOfBigPoints = lastRoll.Points >= 25 && (lastRoll.Category == RollCategory.Chance 
                                                               || lastRoll.Category == RollCategory.FourOfAKind
                                                               || lastRoll.Category == RollCategory.ThreeOfAKind);

            // Five of a kind and big straight count for any non-zero score, since a zero here
            // means the category was scratched.
            bool isSuperDuperBigPoints = lastRoll.Points > 0 && (lastRoll.Category == RollCategory.FiveOfAKind
                                                                    || lastRoll.Category == RollCategory.BigStraight);

            // Walks up the hierarchy to the first parent whose ViewModel is a
            // BaseGameBoardViewModel; parent ends null if there is none.
            var parent = transform.parent;
            while (parent != null)
            {
                if (parent.GetComponent<ViewModel>() is BaseGameBoardViewModel)
                {
                    break;
                }
                parent = parent.parent;
            }
            // The true argument includes inactive children in the search.
            var playerRolls = parent.GetComponentInChildren<PlayerRollsViewModel>(true);
            // A missing PlayerRollsViewModel counts as a different turn.
            bool isSameTurn = playerRolls != null && playerRolls.IsSameTurn;
            
            //Determine which, if any dialogs should be shown
            if (isSameTurn)
            {
                // The checks run in priority order. For example, FourOfAKind with 28 points gives
                // ThreeOfAKindFourOfAKindChance, while any same-turn roll shows nothing.
                _rollDialogType = OpponentRollDialogType.NotApplicable;
            }
            else if (isSuperDuperBigPoints)
            {
                _rollDialogType = OpponentRollDialogType.LargeStraightFiveOfAKind;
            }
            else if (isLotsOfBigPoints)
            {
                _rollDialogType = OpponentRollDialogType.ThreeOfAKindFourOfAKindChance;
            }
            else if (isMatchingRow)
            {
                _rollDialogType = OpponentRollDialogType.FourMatchingInTopScore;
            }
        }
        return _rollDialogType != OpponentRollDialogType.NotApplicable;
    }

    public string OpponentRollDialog
    {
        get
        {
            // The same localized text is returned for every dialog type.
            var comment = LocalizationManager.GetString(
                "OpponentRollDialog", 
                "Hmm...", 
                "Default comment when the opponent scores something");
            return comment;
        }
    }
}
