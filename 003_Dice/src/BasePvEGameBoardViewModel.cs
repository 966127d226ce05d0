/*
 * Shared board view model for player-versus-environment matches, layered on
 * BaseGameBoardViewModel. SubmitTurn scores the chosen cell, then writes the turn into the device
 * player's state through SubmitTurnWithFlag, which calls the overridable CopyGameBoardData hook
 * and recomputes the total score. It then runs post-submit effects and refreshes roll
 * availability. Roll availability is a private flag that feeds CanRoll and the roll button alpha,
 * and it fires DevicePlayerTurn or OpponentTurn triggers when it changes; WaitingForOpponentTurn
 * drives it and returns false in this class. TripleReplaySetUp handles a server reply for the
 * replay feature, and two console commands force a scripted win or loss.
 */
using System;
using System.Linq;
using UnityEngine;
using Dice.Client;
using Dice.Client.Modules.Game;
using Dice.Client.Modules.Localization;
using Opencoding.CommandHandlerSystem;
using TorneVik.Dice.Common;

public class BasePvEGameBoardViewModel : BaseGameBoardViewModel
{
    protected Dice.Client.Modules.Game.Game _backupGame;
    protected ClientGameState _state;
    private const float RollButtonVisibilityEnabled = 1.0f;
    private const float RollButtonVisibilityDisabled = 0.3f;
    private bool _rollVisibility = true;

    public virtual Dice.Client.Modules.Game.Game BackUpGame { get { return _backupGame; } }
    public ClientGameState State { get { return _state; } }

    protected virtual int GetTurnCount()
    {
        return 0;
    }

    public override void Show(bool ignoreOngoingTransition = false)
    {
        base.Show(ignoreOngoingTransition);
        UpdateRollPopupVisibility();
    }

    public override void SubmitTurn()
    {
        // The contextual prompt can take over the submit; when it does, nothing is scored or
        // submitted.
        if (NewUserExperienceManager.HandleUseAllRollsContextualPrompt(_currentRollSequenceNumber))
        {
            return;
        }

        // Read before ScoreTurn and the submit run, so the effects decision reflects whether a
        // score type was chosen on entry.
        bool hasScore = _scoreType.HasValue;
        ScoreTurn(); //implemented in sections
        SubmitTurnWithFlag(false, null);
        if (hasScore)
        {
            StartCoroutine(PostSubmitTurnEffects(false));
        }

        UpdateRollPopupVisibility();
    }

    public virtual void SubmitTurnWithFlag(bool isTutorial, bool? autoplayWin)
    {
        // Tutorial submits only go through while IsSubmittingTurn is set.
        if (isTutorial && !IsSubmittingTurn)
        {
            return;
        }

        _backupGame = _game;
        _state = _game.DevicePlayer.State;
        _state.NeedsToPlay = true;
        _state.TurnOver = true;
        _state.TurnCount++;
        // The timestamp is an 8-byte counter. A null timestamp counts as 0, so the first submit
        // stores the bytes of 1, and the unchecked add wraps ulong.MaxValue around to 0 instead of
        // throwing. BitConverter uses the machine's byte order for both the read and the write.
        ulong val = (ulong) (_state.Timestamp == null ? 0 : BitConverter.ToUInt64(_state.Timestamp, 0));
        _state.Timestamp = BitConverter.GetBytes(unchecked(val + 1));
        // Casting the nullable score type picks the board slot that receives this turn's score.
        _state.GameBoard[(int) _scoreType] = _score;

        CopyGameBoardData();//implemented in sections
        // When the device player is the second player, submitting a turn also marks the game as
        // accepted.
        if (_game.DevicePlayer == Game.Player2)
        {
            Game.IsGameAccepted = true;
        }

        Game.LastMoveDate = TorneVik.Client.Services.NetworkService.ApproximateServerTime;

        // The total is every cell's score, plus 50 for each cell with the bonus flag, plus 35 when
        // the upper score exceeds 62. For example, cells summing to 180, one flagged cell and an
        // upper score of 63 give 180 + 50 + 35 = 265.
        int total = 0;
        for (int i = 0; i < Cells.Length; ++i)
        {
            int preBonus = Cells[i].DevicePlayerScore;
            int bonus = Cells[i].HasYahtzeeBonus ? 50 : 0;
            total += preBonus + bonus;
        }
        total += _game.DevicePlayer.State.GetUpperScoreForBonus() > 62 ? 35 : 0;
        _game.DevicePlayer.Score = total;

        // Rebuilds the device player's rolls as a jagged array, one inner array per entry in the
        // state's roll list, in the same order.
        Roll[][] rolls = new Roll[_state.Rolls.Count][];
        for (int i = 0; i < rolls.Length; i++)
        {
            rolls[i] = _state.Rolls[i].ToArray();
        }
        _game.DevicePlayer.Rolls = rolls;
    }

    public virtual void CopyGameBoardData()
    {
    }

    public virtual bool IsGameModelValid()
    {
        return true;
    }

    public virtual void PvEDiceRollLogic()
    {
        RollLogic(false);
    }
    
    public virtual void TripleReplaySetUp(MutateGameResponse dmsGame, PvEMutateGameResponse luckyDiceGame, TorneVik.Common.Error error)
    {
        // Cleared before the reply is examined, so both the failure and the success paths leave it
        // false.
        _isUsingTripleReplay = false;

        // A reply with neither response, or with an error, counts as a failure, and the cause is
        // worked out from the local inventory.
        if ((dmsGame == null && luckyDiceGame == null) || error != null)
        {
            // crappy info coming from the server so figure it out ourselves
            int quantity = TorneVik.Common.CommonServiceFactory.GetService<TorneVik.Client.Services.InventoryService>().Inventory.GetQuantity(_game.DevicePlayer.DoOverStatus.CostCommodityKey);

            // When the player is short of the cost, the store prompt gets the shortfall: a cost of
            // 3 with 1 held asks for 2 more. Otherwise a generic failure alert is raised.
            if (quantity < _game.DevicePlayer.DoOverStatus.Cost)
            {
                InsufficientInventoryViewModel.Show(_game.DevicePlayer.DoOverStatus.Cost - quantity, _game.DevicePlayer.DoOverStatus.CostCommodityKey,
                    LocalizationManager.GetString("InsufficientTripleReplayCommodity", "use a Triple Replay!", "Shown as the action text when the user doesn't have enough inventory to use a Triple Replay"), "BonusRollStore");
            }
            else
            {
                // send a generic message
                TorneVik.Client.Services.DomainEvents.Raise<Dice.Client.Modules.UI.AlertEvent>(new Dice.Client.Modules.UI.AlertEvent
                {
                    Title = string.Empty,
                    Message = LocalizationManager.GetString("TripleReplayFailed", "Using Triple Replay failed. Please try again.", "This message is called when a user tries to use the Triple Replay feature but something goes wrong on the server call.")
                });
            }

            return;
        }

        RaiseTrigger("TripleReplay");
    }

    public override bool CanRoll
    {
        get
        {
            // Rolling needs both the base conditions and the roll flag that marks the device
            // player's turn.
            return base.CanRoll && RollVisibility;
        }
    }

    public float RollVisibilityAlpha
    {
        get
        {
            return RollVisibility ? RollButtonVisibilityEnabled : RollButtonVisibilityDisabled;
        }
    }

    private bool RollVisibility
    {
        get
        {
            return _rollVisibility;
        }
        set
        {
            // Only a real change notifies and fires a trigger, so repeated updates with the same
            // value stay silent.
            if (_rollVisibility != value)
            {
                _rollVisibility = value;
                RaisePropertyChanged("RollVisibilityAlpha", RollVisibilityAlpha);
                RaisePropertyChanged("CanRoll", CanRoll);
                if (_rollVisibility)
                {
                    RaiseTrigger("DevicePlayerTurn");
                }
                else
                {
                    RaiseTrigger("OpponentTurn");
                }
            }
        }
    }

    protected virtual bool WaitingForOpponentTurn
    {
        get
        {
            return false;
        }
    }

    protected void UpdateRollPopupVisibility()
    {
        // Called on Show, after each submit and when the opponent roll transition ends, so roll
        // availability follows the turn.
        RollVisibility = !WaitingForOpponentTurn;
    }

    public void OpponentRollTransitionCompleted()
    {
        UpdateRollPopupVisibility();
    }

    /// <summary>
    /// Registered as a console command. It skips the contextual prompt, passes true as autoplayWin
    /// and always runs the post-submit effects.
    /// </summary>
    [CommandHandler(Name = "pveautoplaywin", Description = "Automatically win the dms match. Must be used before first turn.")]
    public virtual void PvEAutoplayWin()
    {

        ScoreTurn(); //implemented in sections
        SubmitTurnWithFlag(false, true);
        StartCoroutine(PostSubmitTurnEffects(false));
    }

    /// <summary>
    /// Follows the same path as the win command, with autoplayWin set to false.
    /// </summary>
    [CommandHandler(Name = "pveautoplaylose", Description = "Automatically loses the dms match. Must be used before first turn.")]
    public virtual void PvEAutoplayLose()
    {

        ScoreTurn(); //implemented in sections
        SubmitTurnWithFlag(false, false);
        StartCoroutine(PostSubmitTurnEffects(false));
    }

}
