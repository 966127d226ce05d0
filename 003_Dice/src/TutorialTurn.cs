/*
 * Holds one tutorial turn's ordered steps and the index of the current one. NextStep advances the
 * index, raises an FtueEvent for analytics-style tracking, then runs the next step's Execute, or
 * calls the turn-finished callback once the steps run out. Reset rewinds to the first step without
 * clearing the list.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Dice.Client;
using TorneVik.Client.Services;

public class TutorialTurn
{
    private List<TutorialStep> _steps = new List<TutorialStep>();

    private int _currentStepIndex;

    /// <summary>
    /// The callback given at construction; the parameterless constructor leaves it null, and such a
    /// turn finishes silently.
    /// </summary>
    private Action OnTurnFinished;

    public TutorialTurn()
    {
    }

    public TutorialTurn(Action onTurnFinished)
    {
        OnTurnFinished = onTurnFinished;
    }

    public int TurnIndex { get; set; }

    public List<TutorialStep> Steps
    {
        get { return _steps; }
    }

    public TutorialStep CurrentStep
    {
        get
        {
            if (_steps.Count > _currentStepIndex)
            {
                return _steps[_currentStepIndex];
            }

            return null;
        }
    }

    public bool StepStarted
    {
        get
        {
            // True once the turn has advanced past its first step.
            return _currentStepIndex != 0;
        }
    }

    public void AddSteps(params TutorialStep[] steps)
    {
        _steps.AddRange(steps);
    }

    public void NextStep()
    {
        _currentStepIndex++;

        // Step is one-based, while SubStep is the new step index. For example, the first call on
        // TurnIndex 0 reports Step 1, SubStep 1.
        var ftueEvent = new FtueEvent{ Step = TurnIndex+1, SubStep = _currentStepIndex, FtueType = "Tutorial" };
        DomainEvents.Raise(ftueEvent);

        // Running past the last step finishes the turn; a step whose Execute is null is entered
        // without running anything.
        if (_currentStepIndex > _steps.Count - 1)
        {
            TurnFinished();
        }
        else if (_steps[_currentStepIndex].Execute != null)
        {
            _steps[_currentStepIndex].Execute();
        }
    }

    public void TurnFinished()
    {
        if (OnTurnFinished != null)
        {
            OnTurnFinished();
        }
    }

    public void Reset()
    {
        // Only the index is reset; the steps and the callback are kept for a restart.
        _currentStepIndex = 0;
    }
}
