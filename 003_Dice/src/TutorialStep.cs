/*
 * Holds the callbacks that make up one tutorial step; each is a public field that may be left
 * null, and the code that uses them chooses which to invoke.
 */
using System;
using UnityEngine;
using TorneVik.Dice.Common;

public class TutorialStep {

    public Action Execute;
    public Action<RollCategory> OnScoreClicked;
    public Action ProgressTutorial;
    public Action<bool> AllDiceSelected;
    public Func<bool> RollCheck;
}
