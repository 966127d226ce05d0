/*
 * Drives a tutorial as an ordered list of turns, each holding steps, built by TutorialCreation for
 * a gameboard. Start or Restart executes the first step of the first turn. NextTurn is handed to
 * TutorialCreation as a callback and moves on to each later turn's first step. After the last
 * turn, TutorialFinished raises a completion event, decides the tutorial game's result from the
 * two scores and raises a game-over event.
 */
using RentaFen;
using UnityEngine;
using System.Collections.Generic;
using System;
using Dice.Client;
using Dice.Client.Modules.Game;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;
using TorneVik.Client;

public class TutorialFlow
{
    public const string TUTORIAL_ID = "tutorial";

    public DateTime stepStarted;
    private int _currentTurnIndex;

    private List<TutorialTurn> _tutorialTurns = new List<TutorialTurn>();
    private Game _game;

    public TutorialFlow(TutorialGameboardViewModel gb)
    {
        // NextTurn is passed in so the created turns can call back into this flow; the list is
        // then read from the static TutorialCreation.Turns.
        TutorialCreation.CreateAllTurns(gb, NextTurn);

        _tutorialTurns = TutorialCreation.Turns;
        _game = gb.Game;
    }

    public bool TutorialStarted
    {
        get {
            // True once any turn after the first is active, or once the first turn has moved past
            // its first step.
            return (_currentTurnIndex != 0 || (TutorialTurns.Count > 0 && _currentTurnIndex == 0 && TutorialTurns[_currentTurnIndex].StepStarted) );
        }
    }

    public TutorialStep CurrentStep
    {
        get
        {
            if (_tutorialTurns.Count > _currentTurnIndex)
            {
                return _tutorialTurns[_currentTurnIndex].CurrentStep;
            }

            return null;
        }
    }

    public List<TutorialTurn> TutorialTurns
    {
        get { return _tutorialTurns; }
    }

    public void Start()
    {
        // Assumes at least one turn with at least one step, and calls that step's Execute without
        // a null check.
        _tutorialTurns[0].Steps[0].Execute();
    }

    public void Restart(TutorialGameboardViewModel gb)
    {
        _game = gb.Game;
        // The turn index and each turn's step index are reset, but the turn list itself is kept
        // and not rebuilt for the new board.
        _currentTurnIndex = 0;

        foreach (var turn in _tutorialTurns) {
            turn.Reset();
        }

        _tutorialTurns[0].Steps[0].Execute();
    }

    public void NextTurn()
    {
        // The index only advances while another turn exists; calling this on the last turn
        // finishes the tutorial instead.
        if (_currentTurnIndex + 1 < _tutorialTurns.Count)
        {
            _currentTurnIndex++;
            _tutorialTurns[_currentTurnIndex].Steps[0].Execute();
        }
        else
        {
            TutorialFinished();
        }
    }

    public void OnSkip()
    {
        // Fetches the tutorial gameboard view model and pops it from the root view stack.
        CommonServiceFactory.GetService<GameboardsLoader>().GetTutorialGameboardViewModel(
           (gameboardView) =>
           {
               CommonServiceFactory.GetService<RootViewStack>().Pop(gameboardView);
           });
    }

    private void TutorialFinished()
    {
        // The completion event is raised even when _game is null; only the result and game-over
        // event need a game.
        DomainEvents.Raise(new TutorialCompletedEvent{ Skipped = false });

        if (_game != null)
        {
            // The higher score wins and its owner's UserId is recorded. Equal scores set Tie and
            // leave WinningPlayerId unchanged.
            if (_game.DevicePlayer.Score > _game.Player2.Score)
            {
                _game.Status = GameStatus.Completed;
                _game.WinningPlayerId = _game.DevicePlayer.UserId;
            }
            else if (_game.Player2.Score > _game.DevicePlayer.Score)
            {
                _game.Status = GameStatus.Completed;
                _game.WinningPlayerId = _game.Player2.UserId;
            }
            else
            {
                _game.Status = GameStatus.Tie;
            }

            DomainEvents.Raise(new TutorialGameOverEvent { Game = _game });
        }
    }

}
