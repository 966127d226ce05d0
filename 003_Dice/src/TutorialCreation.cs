 /*
  * Builds the scripted tutorial as a list of TutorialTurn objects, each a chain of TutorialStep
  * callbacks that all drive one shared TutorialGameboardViewModel. CreateAllTurns stores the view
  * model in a static field, then builds seven turns in order, and each turn gets its TurnIndex
  * from the list size just before it is appended. In each step, Execute sets up the board,
  * RollCheck and AllDiceSelected react to held dice, OnScoreClicked reacts to cell taps, and
  * ProgressTutorial tidies up and calls turn.NextStep. The first five turns replay preloaded die
  * queues so the outcomes are fixed, while turns six and seven use random dice or
  * TutorialRoll-generated games. The opponent's moves are written straight into the game data,
  * with no play logic behind them.
  */
 using System;
using System.Collections.Generic;
using TorneVik.Dice.Common;
/// <summary>
/// Every lambda built below reads the static gameboard field when it runs, not when it is created,
/// so assigning a different view model later redirects all existing steps to it.
/// </summary>
public class TutorialCreation {
	/// <summary>
	/// Assigned at the start of CreateAllTurns and read by every step and by CheckDiceHeld, so it
	/// must be set before any step runs.
	/// </summary>
	static TutorialGameboardViewModel gameboard;
	static GameDto game;

	/// <summary>
	/// Nothing here clears this list. A second CreateAllTurns call appends seven more turns, and
	/// their TurnIndex values continue from 7.
	/// </summary>
	static List<TutorialTurn> _turns = new List<TutorialTurn>();
	/// <summary>
	/// Returns the live list itself, not a copy, so callers see later additions and can change its
	/// contents.
	/// </summary>
	public static List<TutorialTurn> Turns {
		get {
			return _turns;
		}
	}

	/// <summary>
	/// Turns are appended in call order, so on the first call TurnIndex 0 through 6 match turns 1
	/// through 7. The same nextTurnCallback is handed to every TutorialTurn.
	/// </summary>
	public static void CreateAllTurns (TutorialGameboardViewModel gameboardVM, Action nextTurnCallback) {
		gameboard = gameboardVM;
		CreateTurn1 (nextTurnCallback);
		CreateTurn2 (nextTurnCallback);
		CreateTurn3 (nextTurnCallback);
		CreateTurn4 (nextTurnCallback);
		CreateTurn5 (nextTurnCallback);
		CreateTurn6 (nextTurnCallback);
		CreateTurn7 (nextTurnCallback);
	}

	/// <summary>
	/// Compares the wanted holds with gameboard.HeldDice, in which 0 marks a slot with no die held.
	/// It returns true only when every wanted die is held; extra held dice are not checked. Each
	/// step's RollCheck returns this result.
	/// </summary>
	static bool CheckDiceHeld(bool[] diceToBeHeld) {
		// These four flags are saved before anything changes so that the delayed restore below can
		// undo only what this call switched on.
		string origTextMessage = gameboard.CurrentTutorialMessage;
		bool showTutorialMessage = gameboard.ShowTutorialMessage;
		bool showTutorialMsgGB = gameboard.ShowTutorialMessageGameboard;
		bool showHeader = gameboard.ShowHeader;

		var heldDice = gameboard.HeldDice;
		List<int> diceToShowArrows = new List<int>();
		// The loop runs over HeldDice.Length, so diceToBeHeld must have at least that many
		// entries.
		for (int i = 0; i < heldDice.Length; i++) {
			// Example: wanted {true,true,false,false,false} with HeldDice {5,0,0,0,0}. Index 0 is
			// held and index 1 is not, so only die 1 gets an arrow and the method returns false.
			if (diceToBeHeld[i] && heldDice [i] == 0) {
				diceToShowArrows.Add (i);
			}
		}
		if (diceToShowArrows.Count > 0) {
			gameboard.ShowDiceArrows (diceToShowArrows);
			gameboard.CurrentTutorialMessage = Dice.Client.Modules.Localization.LocalizationManager.GetString ("HoldDiceSuggestion", "Tap the dice to hold them between rolls.", "Shown during the tutorial when the user hasn't selected the needed dice.");
			// The header and the standard message are forced on only when the gameboard-style
			// message was not already showing.
			if (!showTutorialMsgGB) {
				gameboard.ShowOpponentsRoll = false;
				gameboard.ShowHeader = true;
				gameboard.ShowTutorialMessage = true;
			}
			// The restore runs 4 seconds later whether or not the player has held the dice by
			// then. It only switches flags back off if they were off in the snapshot; it never
			// turns one back on.
			gameboard.DelayAction (4f, () => {
				gameboard.HideAllDieArrows();
				gameboard.CurrentTutorialMessage = origTextMessage;
				if (!showHeader) {
					gameboard.ShowHeader = false;
				}
				if (!showTutorialMessage) {
					gameboard.ShowTutorialMessage = false;
				}
				if (!showTutorialMsgGB) {
					gameboard.ShowTutorialMessageGameboard = false;
				}
			});
			// False is returned as soon as arrows and the hint are shown. The 4-second restore is
			// still pending at this point.
			return false;
		}
		return true;
	}

	/// <summary>
	/// Turn one has seven steps: two Next-button intro texts, a preset roll of four sixes and a
	/// one, choosing and playing SIXES, then the opponent's reply.
	/// </summary>
	static void CreateTurn1 (Action nextTurnCallback) {
		TutorialTurn turn = new TutorialTurn (nextTurnCallback);

		TutorialStep step = new TutorialStep () {
			Execute = () => {
				// The footer buttons and Roll are hidden and the board is shaded, so that Next is
				// the only way forward from this text.
				gameboard.HideFullButtons = true;
				gameboard.ShowRoll = false;
				gameboard.ShadeEntireBoard ();
                // text 1
                gameboard.ShowHeader = true;
                gameboard.ShowTutorialMessage = true;
                gameboard.CurrentTutorialMessage = Dice.Client.Modules.Localization.LocalizationManager.GetString("FirstTurnIntroText", "In Dice, the goal is to score more than your opponent!", "First text that plays for the first turn of the tutorial");
                gameboard.ShowNext = true;
                gameboard.ScoreboardScrolls = false;
                gameboard.ShowOpponentsRoll = false;
                gameboard.SubmitTurnsDisabled = true;
                gameboard.ShowScoreArrows = true;
                gameboard.ShowDiceRoll = true;
            },
            ProgressTutorial = () => {
                // Restores the footer and starts the device player's turn before advancing.
                // Step2's Execute then hides the footer again using the same setup.
                gameboard.HideFullButtons = false;
                gameboard.StartDevicePlayerTurn ();
                gameboard.ShowRoll = true;
                gameboard.ShowNext = false;
                gameboard.ClearAllArrows ();
				turn.NextStep();
			}
		};

		TutorialStep step2 = new TutorialStep () {
			Execute = () => {
				// Same setup as the first step except that the score arrows are turned off.
				gameboard.HideFullButtons = true;
				gameboard.ShowRoll = false;
				gameboard.ShadeEntireBoard ();
				// text 2
                gameboard.ShowHeader = true;
                gameboard.ShowTutorialMessage = true;
                gameboard.CurrentTutorialMessage = Dice.Client.Modules.Localization.LocalizationManager.GetString("FirstTurnIntroText2", "Score points by rolling combinations of five dice.", "Second text that plays for the first turn of the tutorial");
                gameboard.ShowNext = true;
                gameboard.ScoreboardScrolls = false;
                gameboard.ShowOpponentsRoll = false;
                gameboard.SubmitTurnsDisabled = true;
                gameboard.ShowScoreArrows = false;
				gameboard.ShowDiceRoll = true;
			},
			ProgressTutorial = () => {
				gameboard.HideFullButtons = false;
				gameboard.StartDevicePlayerTurn ();
				gameboard.ShowRoll = true;
				gameboard.ShowNext = false;
				gameboard.ClearAllArrows ();
                turn.NextStep();
			}
		};

		TutorialStep step3 = new TutorialStep () {
			Execute = () => {
				gameboard.Game = gameboard.Game;
				// Thirteen -1 entries give the player an empty board. The opponent arrays later in
				// the file use the same 13-slot layout.
				gameboard.SetPlayerGameboard (new int[] { -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1 });
                gameboard.SetPlayerTurnCount(0);
                // Zero rolls remaining, roll sequence 1 and the bonus roll marked used together
                // put the player after a roll that is already done. The only action left is the
                // scripted one.
                gameboard.SetRollsRemaining(0);
                gameboard.SetCurrentRollSequenceNumber(1);
                gameboard.SetBonusRollUsed(true);
                gameboard.SetDisableBonusRolls(true);
				gameboard.StartBounce (TutorialGameboardViewModel.FooterButtons.ROLL);
				gameboard.ShowRollCount = false;

                // Builds three identical roll records. Each holds the same roll1 instance four
                // times (a kept 6) plus roll2 (an unkept 1), so a change to roll1 would show in
                // all four positions.
                List<List<Roll>> rolls = new List<List<Roll>>();
				for (int j = 0; j < 3; j++) {
					Roll roll1 = new Roll ();
					roll1.Die = 6;
					roll1.Kept = true;
					Roll roll2 = new Roll ();
					roll2.Die = 1;
					roll2.Kept = false;

					List<Roll> rollsAux = new List<Roll> {
						roll1,
						roll1,
						roll1,
						roll1,
						roll2
					};

					rolls.Add (rollsAux);
				}
                gameboard.SetPlayerRolls(rolls);
                // The first five values, 6,6,6,6,1, line up with the held array on the next line,
                // {6,6,6,6,0}, where the trailing 0 marks the unheld fifth die.
                gameboard.SetPlayerRolledDie(new int[] { 6, 6, 6, 6, 1, 1, 1, 1, 1, 1, 1 });
                gameboard.SetHeldDiceArray(new int[] { 6, 6, 6, 6, 0 });
                gameboard.SetNumDieUsed(6);
                gameboard.DetectGameboardClick = true;
                gameboard.ShowTutorialMessage = false;
                // Submitting is enabled here and then disabled again in step4's Execute, before
                // the player can pick a cell.
                gameboard.EnableSubmitTurns();
				// text 3
				gameboard.ShowTutorialPopup(OnboardingDialogViewModel.OnboardingSpecialPrompt.TutorialNorsavanRollDice);
                gameboard.SetCanRoll(true, true);
			},
			ProgressTutorial = () => {
				// Rolling is switched off again and the roll count reappears once the preset roll
				// has been shown.
				gameboard.DetectGameboardClick = false;
				gameboard.ShowRollCount = true;
                gameboard.SetCanRoll(false, false);
                turn.NextStep();
			}
		};

		TutorialStep step4 = new TutorialStep () {
			Execute = () => {
				gameboard.ScrollToScore(RollCategory.SIXES);
                // A fresh int[5] is all zeros, which clears every held slot.
                gameboard.SetHeldDiceArray (new int[5]);

                gameboard.FreePlay = true;
                gameboard.SetUpperShadeRollCategory(RollCategory.SIXES);
                gameboard.SetLowerShadeRollCategory(RollCategory.SIXES);
                gameboard.SetGameboardCellsAnimated (true, new RollCategory[]{ RollCategory.SIXES });
				gameboard.ShowPlay = true;
				gameboard.CurrentTutorialMessage = Dice.Client.Modules.Localization.LocalizationManager.GetString ("FirstTurnSuggestSpotText", "Play your dice combination in a single box. Tap on the blue square!", "Text suggesting where the player should play their score on the firstTurn");
				gameboard.SubmitTurnsDisabled = true;
				// Only SIXES stays unlocked, so the tap handler below can only ever see that
				// category.
				gameboard.LockAllCellsExcept (new RollCategory[]{ RollCategory.SIXES });
			},
			OnScoreClicked = (type) => {
				// A tap on any other category does nothing and the step stays active.
				if (type == RollCategory.SIXES) {
					gameboard.SetGameboardCellsAnimated (false, new RollCategory[]{});
                    turn.NextStep();
                }
			}
		};

		TutorialStep step5 = new TutorialStep ();
		step5.Execute = () => {
			// Submit is enabled only after SIXES has been tapped. The text gives the sum as 6 + 6
			// + 6 + 6 = 24, with the single 1 not counted.
			gameboard.SubmitTurnsDisabled = false;
			gameboard.CurrentTutorialMessage = Dice.Client.Modules.Localization.LocalizationManager.GetString ("FirstTurnPlayText", "This combo is worth 24 points! In this box, score all Sixes (6 + 6 + 6 + 6 = 24), but the One doesn't score.", "Shown during the tutorial when the player is about to play their first turn");
		};
		step5.ProgressTutorial += () => {
			// Locks the cell just scored so it cannot be chosen again in later turns.
			gameboard.SetLockCell (RollCategory.SIXES, true);
			gameboard.FreePlay = false;
			gameboard.ShowRoll = false;
            gameboard.ScoreboardScrolls = true;
            turn.NextStep();
        };
            
        TutorialStep step6 = new TutorialStep ();
		step6.Execute = () => {
			// text 6
            gameboard.CurrentTutorialMessage = Dice.Client.Modules.Localization.LocalizationManager.GetString("FirstTurnOpponentText", "You're winning 24-0! Next, I'll roll my dice.", "Shown during the tutorial on the opponent's first turn.");
            gameboard.ForceHideRoll = true;
            gameboard.ShowPlay = false;
			gameboard.ShowNext = true;
			gameboard.StartBounce (TutorialGameboardViewModel.FooterButtons.NEXT);
			gameboard.SubmitTurnsDisabled = true;
            // Refreshes the player's score after the SIXES play, which the next message reports as
            // 24-0.
            gameboard.UpdatePlayerScore();
		};
		step6.ProgressTutorial += () => {
            // opponent simulation (play category SIXES)
            gameboard.SetOpponentGameboard(new int[] { -1, -1, -1, -1, -1, 18, -1, -1, -1, -1, -1, -1, -1 }); // sixes category has 18 points now
            LastRollDto lastRoll = new LastRollDto(new RollCategoryWithPoints(RollCategory.SIXES, 18));
            // Three sixes plus a 3 and a 2 gives 18 points in SIXES, matching the points passed to
            // LastRollDto.
            lastRoll.Dice = new int[] { 6, 3, 6, 2, 6 };
            // With "{0:n0} on {1}", 18 points becomes "18 on " followed by the localized category
            // name. The n0 format adds group separators to larger numbers.
            gameboard.Game.LastMove = string.Format(Dice.Client.Modules.Localization.LocalizationManager.GetString("DMSLastMoveText", "{0:n0} on {1}", "Shown as the banner text on the gameboard for each player's previous move"), lastRoll.Points, Dice.Client.Modules.Localization.RollCategoryLocalizedNames.GetLocalizedName(lastRoll.Category));
            gameboard.SetOpponentLastRoll(lastRoll);
            
            // While the opponent's turn is faked, Next is disabled so the player cannot skip the
            // 1.5-second wait before the step advances by itself.
            gameboard.WaitingForDMSTurn = true;
            gameboard.ShowHeader = false;
            gameboard.DisableNext = true;
            gameboard.DelayAction(1.5f, () => turn.NextStep());
		};

		TutorialStep step7 = new TutorialStep ();
		step7.Execute = () => {
            gameboard.WaitingForDMSTurn = false;
            gameboard.DisableNext = false;
            gameboard.ShowHeader = true;
            gameboard.CurrentTutorialMessage = Dice.Client.Modules.Localization.LocalizationManager.GetString("FirstTurnEndText", "Only 18! You're winning 24-18!", "Shown during tutorial after opponent Lady Rollerby makes her first move.");
            gameboard.ShowOpponentsRoll = true;
            gameboard.ShowNext = true;

            // Adds the points from Game.OpponentPlayer.LastRoll to Player2.Score. The "24-18" text
            // assumes this is the 18-point roll set in the previous step.
            gameboard.Game.Player2.Score += gameboard.Game.OpponentPlayer.LastRoll.Points;
            gameboard.UpdateOpponentScore();
            gameboard.RefreshCells();
        };
		step7.ProgressTutorial += () => {
            gameboard.ClearShades();
            gameboard.ShowHeader = false;
            gameboard.StopBounce(TutorialGameboardViewModel.FooterButtons.NEXT);
            gameboard.ShowRoll = false;
            // Next is re-enabled only after a 1-second delay, so a quick double tap cannot skip
            // ahead.
            gameboard.DelayNextEnable(1f);
            turn.NextStep();
        };

        // The order of the AddSteps arguments is the order the steps play in. TurnIndex is the
        // list size before adding, so it is zero-based.
        turn.AddSteps(step, step2, step3, step4, step5, step6, step7);
		turn.TurnIndex = _turns.Count;
		_turns.Add (turn);
	}
		
	/// <summary>
	/// Turn two teaches holding dice across three rolls and ends on 20 points in FIVES. Its steps
	/// keep the names step3 to step7, but five steps are added.
	/// </summary>
	static void CreateTurn2 (Action nextTurnCallback) {
		TutorialTurn turn = new TutorialTurn (nextTurnCallback);

		TutorialStep step3 = new TutorialStep ();
		step3.Execute = () => {
            // If the queue fills the unheld positions in order, it gives 5,5,3,1,2. Holding the
            // two fives then gives 5,5,4,3,5, and holding the third five gives 5,5,5,1,5, four
            // Fives worth 20.
            gameboard.SetPlayerRolledDie(new int[] { 5, 5, 3, 1, 2, 4, 3, 5, 5, 1, 1 });
            gameboard.SetPlayerTurnCount(1);
            gameboard.SetRollsRemaining(3);
            gameboard.SetCurrentRollSequenceNumber(-1);
            gameboard.SetHeldDiceArray(new int[5]);
            gameboard.SubmitTurnsDisabled = true;

            // The opponent's next move, a small straight for 30, is set before the player's turn.
            // It is only revealed and scored in step7.
            LastRollDto lastRoll = new LastRollDto(new RollCategoryWithPoints(RollCategory.SMALL_STRAIGHT, 30));
            lastRoll.Dice = new int[]{2, 3, 4, 4, 5};
            gameboard.Game.LastMove = String.Format(Dice.Client.Modules.Localization.LocalizationManager.GetString("DMSLastMoveText", "{0:n0} on {1}", "Shown as the banner text on the gameboard for each player's previous move"), lastRoll.Points, Dice.Client.Modules.Localization.RollCategoryLocalizedNames.GetLocalizedName(lastRoll.Category));
            gameboard.SetOpponentLastRoll(lastRoll);

            gameboard.Game = gameboard.Game;
            gameboard.SetBonusRollUsed(true);
            gameboard.SetDisableBonusRolls(true);

            // This turn uses the gameboard-style message instead of the header message.
            gameboard.ShowTutorialMessageGameboard = true;
            gameboard.ShowHeader = false;
            gameboard.ShowTutorialMessage = false;
            gameboard.ShowOpponentsRoll = false;
            gameboard.ScoreboardScrolls = true;
            gameboard.HideFullButtons = false;

            gameboard.ShowNext = false;
            gameboard.SetCanRoll(true, true);
            gameboard.StartDevicePlayerTurn();
            gameboard.ShowRoll = true;
            gameboard.CurrentTutorialMessage = Dice.Client.Modules.Localization.LocalizationManager.GetString("SecondTurnRollText", "Roll up to 3 times to make the best combo! The button shows how many Rolls you have left.", "Shown during the tutorial during the roll of the second turn");
            gameboard.SetLowerShadeRollCategory(RollCategory.SIXES);
			gameboard.StartBounce (TutorialGameboardViewModel.FooterButtons.ROLL);
			gameboard.DetectGameboardClick = true;
		};
		// The first roll ends this step. Rolling is switched to (false, true) while the hold steps
		// take over.
		step3.ProgressTutorial += () => {
            gameboard.SetCanRoll(false, true);
            gameboard.ClearAllArrows();
            gameboard.ForceHideRoll = false;
            turn.NextStep();
        };

		TutorialStep step4 = new TutorialStep ();
		step4.Execute = () => {
			// The animated die numbers are one higher than the indexes marked true in RollCheck
			// below: 1 and 2 pair with entries 0 and 1.
			gameboard.SetGameboardDieAnimated (true, new int[]{1,2});
			gameboard.CurrentTutorialMessage = Dice.Client.Modules.Localization.LocalizationManager.GetString ("SecondTurnSuggestSpot", "You can tap dice to hold them between Rolls. Tap the Fives now!", "First suggestion shown during the tuturoial during the roll of the second turn after the first roll to suggest dice to hold");
			// The lock flags are true exactly on the dice the player should not hold, so only the
			// two fives can be tapped.
			gameboard.SetDieHoldLocks (new bool[] {false,false,true,true,true});
		};
		step4.RollCheck = () => {
			// Needs dice 0 and 1 held. If either is missing, CheckDiceHeld shows arrows and
			// returns false.
			var heldSelection = new bool[] {true,true,false, false, false};

            return CheckDiceHeld (heldSelection);
        };
		// The Roll button bounces only while AllDiceSelected reports that every required die is
		// held.
		step4.AllDiceSelected = (allSelected) => {
			if (allSelected) {
				gameboard.StartBounce (TutorialGameboardViewModel.FooterButtons.ROLL);
			} else {
				gameboard.StopBounce (TutorialGameboardViewModel.FooterButtons.ROLL);
			}
		};
        step4.ProgressTutorial += () => {
            // Runs the pending delayed action early. If the 4-second restore from CheckDiceHeld is
            // still queued, this is where it gets advanced.
            gameboard.AdvanceDelayedAction();
            gameboard.SetLowerShadeRollCategory(RollCategory.SIXES);
            gameboard.ClearAllArrows();
            turn.NextStep();
        };

		TutorialStep step5 = new TutorialStep ();
		step5.Execute = () => {
			// Die 5 pairs with index 4, the new five from the second roll.
			gameboard.SetGameboardDieAnimated (true, new int[]{5});
			gameboard.SetDieHoldLocks (new bool[] {false,false,true,true,false});
		};
		step5.RollCheck = () => {
			// Holds accumulate across the turn: the first two fives stay required and index 4 is
			// added.
			var heldSelection = new bool[] {true,true,false, false, true};
            return CheckDiceHeld (heldSelection);
        };
		step5.AllDiceSelected = (allSelected) => {
			if (allSelected) {
				gameboard.StartBounce (TutorialGameboardViewModel.FooterButtons.ROLL);
			} else {
				gameboard.StopBounce (TutorialGameboardViewModel.FooterButtons.ROLL);
			}
        };
        step5.ProgressTutorial += () => {
            gameboard.AdvanceDelayedAction();
            turn.NextStep();
        };

		TutorialStep step6 = new TutorialStep ();
		step6.Execute = () => {
			gameboard.CurrentTutorialMessage = Dice.Client.Modules.Localization.LocalizationManager.GetString("SecondTurnHoldText", "Play your combo on Fives. It's worth 5 + 5 + 5 + 5 = 20 points!", "Shown during the tutorial on the second turn when the player is ready to submit they're score");
			// Only FIVES is animated and unlocked, and the board scrolls to it, so the 20-point
			// play described in the text is the only choice.
			gameboard.SetGameboardCellsAnimated (true, new RollCategory[]{ RollCategory.FIVES });
			gameboard.LockAllCellsExcept (new RollCategory[]{ RollCategory.FIVES });

            gameboard.ScrollToScore (RollCategory.FIVES);
			gameboard.SubmitTurnsDisabled = true;
			gameboard.FreePlay = true;
		};
		// Tapping FIVES enables submit and shows Play. The step itself only advances through
		// ProgressTutorial.
		step6.OnScoreClicked = (category) => {
			if (category == RollCategory.FIVES) {
				gameboard.SetGameboardCellsAnimated (false, new RollCategory[]{ });
				gameboard.SubmitTurnsDisabled = false;
                gameboard.ShowPlay = true;
			}
		};
		step6.ProgressTutorial += () => {
			// text 7
            gameboard.SetLockCell(RollCategory.FIVES, true);
			gameboard.FreePlay = false;
			gameboard.ShowPlay = false;
            gameboard.UpdatePlayerScore();
			gameboard.ForceHideRoll = true;
			gameboard.DisableNext = true;
			gameboard.ShowNext = true;
			gameboard.ShowTutorialMessageGameboard = false;
			gameboard.ShowHeader = false;
            gameboard.WaitingForDMSTurn = true;
            gameboard.DelayAction(1.5f, () => turn.NextStep());
		};

		TutorialStep step7 = new TutorialStep ();
		step7.Execute = () => {
            gameboard.WaitingForDMSTurn = false;
            gameboard.ShowHeader = true;
			gameboard.ShowTutorialMessage = false;
			gameboard.ShowTutorialMessageGameboard = false;
			gameboard.ShowOpponentsRoll = true;
            // Adds the 30 from the small straight set in step3. The board array now carries both
            // 18 and 30.
            gameboard.Game.Player2.Score += gameboard.Game.OpponentPlayer.LastRoll.Points;
            gameboard.UpdateOpponentScore ();
			gameboard.SetOpponentGameboard (new int[] { -1, -1, -1, -1, -1, 18, -1, -1, -1, 30, -1, -1, -1 });
			gameboard.RefreshCells ();
			// Next becomes usable again after 2 seconds. This step's ProgressTutorial only moves
			// on.
			gameboard.DelayAction (2f, () => {
                gameboard.DisableNext = false;
            });
        };
        step7.ProgressTutorial += () => turn.NextStep();
        turn.AddSteps (step3, step4, step5, step6, step7);
		turn.TurnIndex = _turns.Count;
		_turns.Add (turn);
	}

	/// <summary>
	/// Turn three introduces the lower section. It ends with four fives and a six played as
	/// FOUR_KIND_SUM, and the opponent's large straight for 40.
	/// </summary>
	static void CreateTurn3 (Action nextTurnCallback) {
		
		TutorialTurn turn = new TutorialTurn (nextTurnCallback);
		TutorialStep step2 = new TutorialStep ();
		step2.Execute = () => {
			gameboard.Game = gameboard.Game;
            gameboard.SubmitTurnsDisabled = true;
			gameboard.ForceHideRoll = false;
			gameboard.ShowNext = false;
			gameboard.DisableNext = false;
			gameboard.ShowPlay = false;
			// Step2 has no die queue of its own. The rolled dice are only loaded in step3's
			// Execute.
			gameboard.StartDevicePlayerTurn ();
			gameboard.ShowRoll = true;
			gameboard.SetCanRoll (true, false);
			gameboard.ShowTutorialMessageGameboard = true;
			gameboard.ShowOpponentsRoll = false;
			gameboard.ShowHeader = false;
			gameboard.ClearShades ();

			gameboard.StartListeningToScrollToNormalizedPositionY (0.4f);

			gameboard.CurrentTutorialMessage = Dice.Client.Modules.Localization.LocalizationManager.GetString ("ThirdTurnRollText", "Here in the LOWER SECTION, special combos are worth lots of points!", "Shown during the tutorial on the third turn when the player is making the first roll");
		};
		step2.ProgressTutorial += () => {
			// Any pending delayed action is dropped rather than run, and both message styles are
			// hidden before rolling resumes.
			gameboard.ClearDelayedAction ();
			gameboard.ShowTutorialMessageGameboard = false;
			gameboard.ShowTutorialMessage = false;
			gameboard.SetCanRoll (true, true);
			gameboard.StartBounce (TutorialGameboardViewModel.FooterButtons.ROLL);
            turn.NextStep();
        };

		// Define dice to grab on
		TutorialStep step3 = new TutorialStep ();
		step3.Execute = () => {
            // set up player data for TUT3: LOWER SECTION
            gameboard.SetPlayerRolledDie(new int[] { 5, 1, 2, 5, 3, 5, 4, 1, 5, 6, 1 });
            gameboard.SetPlayerTurnCount(2);
            gameboard.SetRollsRemaining(3);
            gameboard.SetCurrentRollSequenceNumber(-1);
            gameboard.SetHeldDiceArray(new int[5]);
            gameboard.Game = gameboard.Game;
            gameboard.SetBonusRollUsed(true);
            gameboard.SetDisableBonusRolls(true);

            gameboard.SubmitTurnsDisabled = true;
			gameboard.ForceHideRoll = false;
			gameboard.ShowNext = false;
			gameboard.DisableNext = false;
			gameboard.ShowPlay = false;
			gameboard.ShowOpponentsRoll = false;
			gameboard.ShowHeader = false;
			gameboard.ClearShades ();
            gameboard.DetectGameboardClick = true;
        };
           
        step3.ProgressTutorial += () => {
            gameboard.ClearAllArrows();
            gameboard.ClearDelayedAction();
            gameboard.ShowTutorialMessageGameboard = false;
            gameboard.ShowTutorialMessage = false;
            gameboard.SetCanRoll(true, true);
			gameboard.StartBounce (TutorialGameboardViewModel.FooterButtons.ROLL);
            turn.NextStep();
        };

		TutorialStep step4 = new TutorialStep ();
		step4.Execute = () => {
			gameboard.ClearShades ();
			// Dice 1 and 4 pair with indexes 0 and 3, the two fives of the first roll.
			gameboard.SetGameboardDieAnimated (true, new int[]{1,4});
			// Locks indexes 1, 2 and 4, so only the two fives can be held.
			gameboard.SetDieHoldLocks (new bool[] {false, true,true,false,true});
		};
		step4.RollCheck = () => {
			var heldSelection = new bool[] {true,false,false,true,false};

            return CheckDiceHeld (heldSelection);
        };
		step4.AllDiceSelected = (allSelected) => {
			if (allSelected) {
				gameboard.StartBounce (TutorialGameboardViewModel.FooterButtons.ROLL);
			} else {
				gameboard.StopBounce (TutorialGameboardViewModel.FooterButtons.ROLL);
			}
		};
        step4.ProgressTutorial += () => {
            gameboard.AdvanceDelayedAction();
            turn.NextStep();
        };

		TutorialStep step5 = new TutorialStep ();
		step5.Execute = () => {
			// Die 2 pairs with index 1, the five that the second roll brings in.
			gameboard.SetGameboardDieAnimated (true, new int[]{2});
			gameboard.SetDieHoldLocks (new bool[] {false, false,true,false,true});
		};
		step5.RollCheck = () => {
			// Requires the two earlier fives plus index 1, making three held fives before the last
			// roll.
			var heldSelection = new bool[] {true,true,false, true, false};
            return CheckDiceHeld (heldSelection);
        };
		step5.AllDiceSelected = (allSelected) => {
			if (allSelected) {
				gameboard.StartBounce (TutorialGameboardViewModel.FooterButtons.ROLL);
			} else {
				gameboard.StopBounce (TutorialGameboardViewModel.FooterButtons.ROLL);
			}
        };
        step5.ProgressTutorial += () => {
            gameboard.AdvanceDelayedAction();
            turn.NextStep();
        };

        TutorialStep step6 = new TutorialStep ();
		step6.Execute = () => {
			gameboard.FreePlay = true;
			gameboard.ShowPlay = true;
			gameboard.ShowHeader = true;
			gameboard.ShowTutorialMessageGameboard = false;
			gameboard.ShowTutorialMessage = true;
			// text 9
			gameboard.CurrentTutorialMessage = gameboard.CurrentTutorialMessage = Dice.Client.Modules.Localization.LocalizationManager.GetString ("ThirdTurnSuggestSpot", "3 or 4 of a Kind scores ALL your dice! (5 + 5 + 5 + 5 + 6 = 26 points)", "Shown during the tutorial after player completes their 3rd turn, suggesting a spot to play the roll");

			gameboard.ScrollToScore (RollCategory.FOUR_KIND_SUM);
			gameboard.SetGameboardCellsAnimated (true, new RollCategory[]{ RollCategory.FOUR_KIND_SUM });
			gameboard.LockAllCellsExcept (new RollCategory[]{ RollCategory.FOUR_KIND_SUM });
        };

		step6.OnScoreClicked = (category) => {
			// Only enables submit. Play is already shown by this step's Execute.
			if (category == RollCategory.FOUR_KIND_SUM) {
				gameboard.SetGameboardCellsAnimated (false, new RollCategory[]{ });
                gameboard.SubmitTurnsDisabled = false;
            }
		};
            
		step6.ProgressTutorial += () => {
			// text 10
			gameboard.FreePlay = false;
			gameboard.ShowPlay = false;
			gameboard.ShowRoll = true;
            gameboard.UpdatePlayerScore();
			// Every cell is locked after the play, so nothing can be tapped during the opponent's
			// turn.
			gameboard.SetLockAllCells (true);
			gameboard.ForceHideRoll = true;

            LastRollDto lastRoll = new LastRollDto(new RollCategoryWithPoints(RollCategory.LARGE_STRAIGHT, 40));
            // Five in a row, 2 to 6, for the opponent's 40-point LARGE_STRAIGHT, which is scored
            // in step7.
            lastRoll.Dice = new int[] { 2, 3, 4, 5, 6 };
            gameboard.Game.LastMove = string.Format(Dice.Client.Modules.Localization.LocalizationManager.GetString("DMSLastMoveText", "{0:n0} on {1}", "Shown as the banner text on the gameboard for each player's previous move"), lastRoll.Points, Dice.Client.Modules.Localization.RollCategoryLocalizedNames.GetLocalizedName(lastRoll.Category));
            gameboard.SetOpponentLastRoll(lastRoll);

			gameboard.ShowHeader = false;
            gameboard.WaitingForDMSTurn = true;
            // The 1.5-second step change is scheduled before the lines that follow, but those
            // lines run at once, so they take effect before the step advances.
            gameboard.DelayAction(1.5f, () => turn.NextStep());
            gameboard.Game = gameboard.Game;
            gameboard.SetCanRoll(true, false);
        };

		TutorialStep step7 = new TutorialStep ();
        step7.Execute = () => {
            // Adds the 40 and shows the board as 18, 30, 40. Nothing is attached to
            // ProgressTutorial; the step advances by itself after 2 seconds.
            gameboard.WaitingForDMSTurn = false;
            gameboard.ShowHeader = true;
            gameboard.ShowTutorialMessage = false;
            gameboard.ShowOpponentsRoll = true;
            gameboard.SubmitTurnsDisabled = true;

            gameboard.Game.Player2.Score += gameboard.Game.OpponentPlayer.LastRoll.Points;
            gameboard.UpdateOpponentScore();
            gameboard.SetOpponentGameboard(new int[] { -1, -1, -1, -1, -1, 18, -1, -1, -1, 30, 40, -1, -1 });
            gameboard.RefreshCells();
            gameboard.DelayAction(2f, () => turn.NextStep());
        };
		turn.AddSteps (step2, step3, step4, step5, step6, step7);
		turn.TurnIndex = _turns.Count;
		_turns.Add (turn);
	}

	/// <summary>
	/// Turn four builds 1-2-3, then 4, then 5 into a LARGE_STRAIGHT. It ends by queuing the
	/// opponent's 50-point five of a kind.
	/// </summary>
	static void CreateTurn4 (Action nextTurnCallback) {
		TutorialTurn turn = new TutorialTurn (nextTurnCallback);

		TutorialStep step2 = new TutorialStep ();
		step2.Execute = () => {
            // set up player data for TUT4: LARGE STRAIGHTS
            gameboard.SetPlayerRolledDie(new int[] { 1, 2, 3, 1, 3, 4, 3, 5, 1, 1, 1 });
            gameboard.SetPlayerTurnCount(3);
            gameboard.SetRollsRemaining(3);
            gameboard.SetCurrentRollSequenceNumber(-1);
            gameboard.SetHeldDiceArray(new int[5]);

            gameboard.SubmitTurnsDisabled = false;
			gameboard.Game = gameboard.Game;
            gameboard.SetBonusRollUsed(true);
            gameboard.SetDisableBonusRolls(true);
            gameboard.ForceHideRoll = false;
			gameboard.ShowHeader = false;
			gameboard.ShowNext = false;
			gameboard.ShowOpponentsRoll = false;
			gameboard.StartDevicePlayerTurn ();
			gameboard.ShowRoll = true;
			gameboard.StartBounce (TutorialGameboardViewModel.FooterButtons.ROLL);
			gameboard.ClearShades ();
			gameboard.ClearAllArrows ();
            gameboard.DetectGameboardClick = true;
            gameboard.SetCanRoll(true, true);
        };
		step2.ProgressTutorial += () => {
			// Stops the Roll bounce and clears leftovers, then disables submit before the hold
			// steps begin.
			gameboard.StopBounce (TutorialGameboardViewModel.FooterButtons.ROLL);
			gameboard.ClearDelayedAction ();
			gameboard.ClearShades ();
			gameboard.ClearAllArrows ();
			gameboard.SubmitTurnsDisabled = true;
            turn.NextStep();
        };

		TutorialStep step3 = new TutorialStep ();
		step3.Execute = () => {
			gameboard.SetCanRoll(false, false);
			// Dice 1 to 3 pair with indexes 0 to 2, the 1-2-3 of the first roll.
			gameboard.SetGameboardDieAnimated (true, new int[]{1,2,3});
			// text 11
			gameboard.CurrentTutorialMessage = Dice.Client.Modules.Localization.LocalizationManager.GetString("FourthTurnHoldTextKey", "1-2-3! Not far from a Large Straight, which is five in a row.", "Show during the tuturoial during the roll of the fourth turn after the first roll to suggest dice to hold");
			gameboard.ShowHeader = true;
			gameboard.ShowTutorialMessage = true;
			// Only indexes 3 and 4 are locked, so just the straight's first three dice can be
			// held.
			gameboard.SetDieHoldLocks (new bool[] {false,false,false, true,true});
			gameboard.ClearShades ();
			gameboard.ClearAllArrows ();
		};
		step3.RollCheck = () => {
			var heldSelection = new bool[] {true,true,true,false,false};

            return CheckDiceHeld (heldSelection);
        };
		step3.AllDiceSelected = (allSelected) => {
			if (allSelected) {
				gameboard.StartBounce (TutorialGameboardViewModel.FooterButtons.ROLL);
			} else {
				gameboard.StopBounce (TutorialGameboardViewModel.FooterButtons.ROLL);
			}
		};
        step3.ProgressTutorial += () => {
            gameboard.AdvanceDelayedAction();
            gameboard.ClearShades();
            gameboard.ClearAllArrows();
            turn.NextStep();
        };

        TutorialStep step4 = new TutorialStep ();
		step4.Execute = () => {
			// Die 4 pairs with index 3, where the 4 arrives after the second roll.
			gameboard.SetGameboardDieAnimated (true, new int[]{4});
			// text 12
			gameboard.CurrentTutorialMessage = Dice.Client.Modules.Localization.LocalizationManager.GetString("FourthTurnSecondHoldTextKey", "You rolled a 4! Hold it and keep rolling for a 5!", "Show during the tuturoial during the roll of the fourth turn after the second roll to suggest dice to hold");
			gameboard.SetDieHoldLocks (new bool[] {false,false,false,false,true});
			gameboard.ShowHeader = true;
			gameboard.ShowTutorialMessage = true;
			gameboard.ClearShades ();
			gameboard.ClearAllArrows ();
		};
		step4.RollCheck = () => {
			var heldSelection = new bool[] {true,true,true, true,false};

            return CheckDiceHeld (heldSelection);
        };
		step4.AllDiceSelected = (allSelected) => {
			if (allSelected) {
				gameboard.StartBounce (TutorialGameboardViewModel.FooterButtons.ROLL);
			} else {
				gameboard.StopBounce (TutorialGameboardViewModel.FooterButtons.ROLL);
			}
        };
        step4.ProgressTutorial += () => {
            gameboard.AdvanceDelayedAction();
            gameboard.ClearShades();
            gameboard.ClearAllArrows();
            turn.NextStep();
        };

        TutorialStep step5 = new TutorialStep ();
		step5.Execute = () => {
			// LARGE_STRAIGHT is the only unlocked cell. It is animated and scrolled into view.
			gameboard.ScrollToScore (RollCategory.LARGE_STRAIGHT);
			gameboard.SetGameboardCellsAnimated (true, new RollCategory[]{ RollCategory.LARGE_STRAIGHT });
			gameboard.LockAllCellsExcept (new RollCategory[]{ RollCategory.LARGE_STRAIGHT });

            gameboard.ShowPlay = true;
            // text 14
            gameboard.CurrentTutorialMessage = Dice.Client.Modules.Localization.LocalizationManager.GetString("FourthTurnSuggestSpotTextKey", "1-2-3-4-5! A Large Straight is worth 40 points!", "Text suggesting where the player should play their score on the fourth turn.");
            gameboard.FreePlay = true;
        };
        step5.OnScoreClicked = (type) =>
        {
            if (type == RollCategory.LARGE_STRAIGHT)
            {
                gameboard.SubmitTurnsDisabled = false;
				gameboard.SetGameboardCellsAnimated (false, new RollCategory[]{ });
			} else
            {
                // Other cells are locked, so taps on them only swap the text for a hint and leave
                // submit as it was.
                gameboard.CurrentTutorialMessage = Dice.Client.Modules.Localization.LocalizationManager.GetString("HintChooseSlot", "Choose a box before tapping Play.", "Text suggesting to select a box to play their score on the fourth turn.");
            }
		};
        step5.ProgressTutorial += () => {
            // Locks the straight's cell and hides Play and the message before the opponent's turn.
            gameboard.SetLockCell(RollCategory.LARGE_STRAIGHT, true);
            gameboard.SubmitTurnsDisabled = true;
            gameboard.ShowTutorialMessage = false;
            gameboard.FreePlay = false;
            gameboard.ShowPlay = false;
            turn.NextStep();
        };

        TutorialStep step6 = new TutorialStep ();
        step6.Execute = () => {
            // Five fives for 50 points. The score is only added at the start of turn five.
            LastRollDto lastRoll = new LastRollDto(new RollCategoryWithPoints(RollCategory.YAHTZEE, 50));
            lastRoll.Dice = new int[] { 5, 5, 5, 5, 5 };
            gameboard.Game.LastMove = string.Format(Dice.Client.Modules.Localization.LocalizationManager.GetString("DMSLastMoveText", "{0:n0} on {1}", "Shown as the banner text on the gameboard for each player's previous move"), lastRoll.Points, Dice.Client.Modules.Localization.RollCategoryLocalizedNames.GetLocalizedName(lastRoll.Category));
            gameboard.SetOpponentLastRoll(lastRoll);

            gameboard.WaitingForDMSTurn = true;
            gameboard.DelayAction(1.5f, () => {
                gameboard.WaitingForDMSTurn = false;
                turn.NextStep();
            });
            // Still queued after the 1.5-second NextStep, so these flags change while a later step
            // is already active.
            gameboard.DelayAction(4f, () => {
                gameboard.ShowOpponentsRoll = false;
                gameboard.ShowTutorialMessage = true;
            });
        };
        turn.AddSteps (step2, step3, step4, step5, step6);
		turn.TurnIndex = _turns.Count;
		_turns.Add (turn);
	}

	/// <summary>
	/// Turn five reveals the opponent's 50 points, builds five fours for RollCategory.YAHTZEE, and
	/// then queues a 25-point FULL_HOUSE_SUM for the opponent.
	/// </summary>
	static void CreateTurn5 (Action nextTurnCallback) {
		TutorialTurn turn = new TutorialTurn (nextTurnCallback);
		TutorialStep step1 = new TutorialStep ();
		step1.Execute = () => {
			// text 15
			gameboard.CurrentTutorialMessage = Dice.Client.Modules.Localization.LocalizationManager.GetString("TutorialFifthTurnRollText", "5 of a Kind! I score 50 Points with five of the same number!", "First text that plays for the fifth turn of the tutorial");
			gameboard.ShowTutorialMessage = true;
			// opponent data
            gameboard.Game.Player2.Score += gameboard.Game.OpponentPlayer.LastRoll.Points;
			gameboard.ShowOpponentsRoll = true;
			gameboard.ShowHeader = true;
			gameboard.ShowTutorialMessage = true;

            gameboard.SetPlayerTurnCount(4);
            gameboard.SetRollsRemaining(3);
            gameboard.SetCurrentRollSequenceNumber(-1);
            // The opponent board now holds 18, 30, 40 and 50.
            gameboard.SetOpponentGameboard(new int[] { -1, -1, -1, -1, -1, 18, -1, -1, -1, 30, 40, 50, -1 });
            gameboard.Game = gameboard.Game;
            gameboard.SetBonusRollUsed(true);
            gameboard.SetDisableBonusRolls(true);
            gameboard.ClearShades();
			gameboard.ClearAllArrows ();
			// Filling the unheld positions in order gives 4,4,1,2,4, then 4,4,3,4,4, then
			// 4,4,4,4,4.
			gameboard.SetPlayerRolledDie(new int[] { 4, 4, 1, 2, 4, 3, 4, 4, 1, 1, 1});
            gameboard.StartDevicePlayerTurn();
			gameboard.ShowRoll = true;
			gameboard.SetCanRoll (true, true);
			gameboard.SetLockAllCells (true);
			gameboard.StartBounce (TutorialGameboardViewModel.FooterButtons.ROLL);
            gameboard.DetectGameboardClick = true;
		};
        step1.ProgressTutorial += () => {
            // FULL_HOUSE_SUM is recorded as 25 points even though the dice 1,1,4,4,4 add up to 14.
            LastRollDto lastRoll = new LastRollDto(new RollCategoryWithPoints(RollCategory.FULL_HOUSE_SUM, 25));
            lastRoll.Dice = new int[] { 1, 1, 4, 4, 4 };
            gameboard.Game.LastMove = string.Format(Dice.Client.Modules.Localization.LocalizationManager.GetString("DMSLastMoveText", "{0:n0} on {1}", "Shown as the banner text on the gameboard for each player's previous move"), lastRoll.Points, Dice.Client.Modules.Localization.RollCategoryLocalizedNames.GetLocalizedName(lastRoll.Category));
            gameboard.SetOpponentLastRoll(lastRoll);

            gameboard.ClearAllArrows();
            gameboard.ShowOpponentsRoll = false;
            gameboard.ShowDiceRoll = true;
            turn.NextStep();
        };

		TutorialStep step2 = new TutorialStep ();
		step2.Execute = () => {
			gameboard.ShowTutorialMessage = true;
			gameboard.SetDieHoldLocks (new bool[] {false,false,true,true,false});
			// Dice 1, 2 and 5 pair with indexes 0, 1 and 4, the three fours of the first roll.
			gameboard.SetGameboardDieAnimated (true, new int[] {1,2,5});
			gameboard.ClearAllArrows ();
		};
		step2.RollCheck = () => {
			var heldSelection = new bool[] {true,true,false,false,true};

            return CheckDiceHeld (heldSelection);
        };
		step2.AllDiceSelected = (allSelected) => {
			if (allSelected) {
				gameboard.StartBounce (TutorialGameboardViewModel.FooterButtons.ROLL);
			} else {
				gameboard.StopBounce (TutorialGameboardViewModel.FooterButtons.ROLL);
			}
        };
        step2.ProgressTutorial += () => {
            gameboard.AdvanceDelayedAction();
            turn.NextStep();
        };

        TutorialStep step3 = new TutorialStep ();
		step3.Execute = () => {
			gameboard.SetDieHoldLocks (new bool[] {false,false,true,false,false});
			// Die 4 pairs with index 3, the fourth four.
			gameboard.SetGameboardDieAnimated (true, new int[] {4});
			gameboard.ClearAllArrows ();
		};
		step3.RollCheck = () => {
			var heldSelection = new bool[] {true,true,false,true,true};
            return CheckDiceHeld (heldSelection);
        };
		step3.AllDiceSelected = (allSelected) => {
			if (allSelected) {
				gameboard.StartBounce (TutorialGameboardViewModel.FooterButtons.ROLL);
			} else {
				gameboard.StopBounce (TutorialGameboardViewModel.FooterButtons.ROLL);
			}
        };
        step3.ProgressTutorial += () => {
            gameboard.AdvanceDelayedAction();
            turn.NextStep();
        };

		TutorialStep step4 = new TutorialStep ();
		step4.Execute = () => {
			// text 16
			gameboard.CurrentTutorialMessage = Dice.Client.Modules.Localization.LocalizationManager.GetString("TutorialFifthTurnSuggestText", "A 5 of a Kind is the best combo! Roll as many 5 of a Kinds as you can!", "Text that plays for the fifth turn of the tutorial when the user rolls a 5 of a kind");
			// Only the five-of-a-kind cell is unlocked, animated and scrolled into view.
			gameboard.SetGameboardCellsAnimated (true, new RollCategory[]{ RollCategory.YAHTZEE });
			gameboard.LockAllCellsExcept (new RollCategory[]{ RollCategory.YAHTZEE });
			gameboard.ScrollToScore (RollCategory.YAHTZEE);
			gameboard.ShowPlay = true;
			gameboard.FreePlay = true;
		};
		step4.OnScoreClicked = (type) => {
			if (type == RollCategory.YAHTZEE) {
				gameboard.SetGameboardCellsAnimated (false, new RollCategory[]{ });
				gameboard.SubmitTurnsDisabled = false;
			}
        };
        step4.ProgressTutorial += () => {
            gameboard.SetLockCell(RollCategory.YAHTZEE, true);
            gameboard.SetDieHoldLocks(new bool[] { false, false, false, false, true });
            // Resets the rolls counter to 3 right after the play, together with hiding Roll and
            // refreshing the cells.
            gameboard.SetRollsRemaining(3); // UI logic
            gameboard.ForceHideRoll = true; // UI logic
            gameboard.RefreshCells(); // UI logic

            gameboard.StopBounce(TutorialGameboardViewModel.FooterButtons.NEXT);
            gameboard.StopBounce(TutorialGameboardViewModel.FooterButtons.PLAY);

            gameboard.ShowPlay = false;
            gameboard.SetGameboardCellsAnimated(false, new RollCategory[] { });
            gameboard.SubmitTurnsDisabled = true;

            LastRollDto lastRoll = new LastRollDto(new RollCategoryWithPoints(RollCategory.FULL_HOUSE_SUM, 25));
            lastRoll.Dice = new int[] { 1, 1, 4, 4, 4 };
            gameboard.Game.LastMove = string.Format(Dice.Client.Modules.Localization.LocalizationManager.GetString("DMSLastMoveText", "{0:n0} on {1}", "Shown as the banner text on the gameboard for each player's previous move"), lastRoll.Points, Dice.Client.Modules.Localization.RollCategoryLocalizedNames.GetLocalizedName(lastRoll.Category));

            gameboard.ClearShades();
            // Unlocks every cell and clears the die locks, so turn six starts with a free board.
            gameboard.SetLockAllCells(false);
            gameboard.SetDieHoldLocks(new bool[] { false, false, false, false, false });
            gameboard.ScoreboardScrolls = true;

            gameboard.ShowHeader = false;
            gameboard.ShowTutorialMessage = false;
            gameboard.ShowTutorialMessageGameboard = false;

            // Player2.Score is not changed in this handler. Only the board array gains the 25 in
            // another slot.
            gameboard.UpdateOpponentScore();
            gameboard.SetOpponentGameboard(new int[] { -1, -1, -1, -1, -1, 18, -1, -1, 25, 30, 40, 50, -1 });

            // display tutorial text
            gameboard.DelayAction(4.5f, () => { gameboard.ShowTutorialMessage = true; });
            gameboard.DelayAction(7.5f, () => { gameboard.ShowTutorialMessage = false; });

            gameboard.SetCanRoll(true, false);

            // Advances at once. The two delayed message toggles fire later, while the next turn is
            // running.
            turn.NextStep();
		};
            
        turn.AddSteps (step1, step2, step3, step4);
		turn.TurnIndex = _turns.Count;
		_turns.Add (turn);
	}

	/// <summary>
	/// Turn six is a single step that keeps re-running its own Execute after each play. It switches
	/// to a TutorialRoll-generated game based on Player1's turn count.
	/// </summary>
	static void CreateTurn6 (Action nextTurnCallback) {
		TutorialTurn turn = new TutorialTurn (nextTurnCallback);

		TutorialStep step1 = new TutorialStep ();
		step1.Execute = () => {
            // When either value is null, the opponent update and all the timed actions inside this
            // block are skipped. Only the setup after the block runs.
            if (gameboard.Game.Player2.State.GameBoard != null && gameboard.Game.Player2.LastRoll != null)
            {
                // Writes the points into the cell indexed by the category's integer value and adds
                // them to Player2.Score. For example, a 25-point FULL_HOUSE_SUM fills that slot
                // with 25 and raises the score by 25.
                gameboard.Game.Player2.State.GameBoard[(int)gameboard.Game.Player2.LastRoll.Category] = gameboard.Game.Player2.LastRoll.Points;
                gameboard.Game.Player2.Score += gameboard.Game.Player2.LastRoll.Points;
                gameboard.SetOpponentGameboard(gameboard.Game.Player2.State.GameBoard);
                gameboard.SetOpponentLastRoll(gameboard.Game.Player2.LastRoll);

                gameboard.Game.LastMove = string.Format(Dice.Client.Modules.Localization.LocalizationManager.GetString("DMSLastMoveText", "{0:n0} on {1}", "Shown as the banner text on the gameboard for each player's previous move"), gameboard.Game.Player2.LastRoll.Points, Dice.Client.Modules.Localization.RollCategoryLocalizedNames.GetLocalizedName(gameboard.Game.Player2.LastRoll.Category));

                float delay = 0;
                // Shown once per game, for an upper total from 50 to 61. For example, 55 shows the
                // hint and sets delay to 4, while 62 or more never shows it.
                if (gameboard.PlayerUpperTotal >= 50 && gameboard.PlayerUpperTotal < 62 && !gameboard.HasShownBonusHint)
                {
                    gameboard.HasShownBonusHint = true;
                    gameboard.CurrentTutorialMessage = string.Format(Dice.Client.Modules.Localization.LocalizationManager.GetString("UpperHint", "You have {0:n0} Upper Section points! If you score 63 or higher in the Upper Section, you earn 35 bonus points!", "Show during the tutorial when the player is close to the Upper Bonus score."), gameboard.PlayerUpperTotal);
                    gameboard.ShowTutorialPopup(OnboardingDialogViewModel.OnboardingSpecialPrompt.TutorialNorsavanOnARoll);
                    gameboard.ShowHeader = true;
                    delay = 4f;

                    gameboard.DelayAction(delay, () => gameboard.ShowHeader = false);
                }

                // With delay 0 the waiting state starts at 0s, the opponent reveal happens at 1s
                // and the player's turn starts at 4s. The hint moves each of these 4 seconds
                // later.
                gameboard.DelayAction(delay, () => gameboard.WaitingForDMSTurn = true);

                gameboard.DelayAction(1f + delay, () => {
                    gameboard.WaitingForDMSTurn = false;
                    gameboard.ShowHeader = true;
                    gameboard.ShowOpponentsRoll = true;
                });

                    // The player's turn starts and submit is enabled. Rolling stays off here and
                    // is switched back on by ProgressTutorial.
                    gameboard.DelayAction (4f + delay, () => {
                        gameboard.StartDevicePlayerTurn();
                        gameboard.SetCanRoll(false, false);

                        gameboard.SubmitTurnsDisabled = false;
                        gameboard.ShowOpponentsRoll = false;
					});

            }

            gameboard.Game = gameboard.Game;
            gameboard.ForceHideRoll = false;

            gameboard.SetCurrentRollSequenceNumber(-1);
            gameboard.DetectGameboardClick = true;
            gameboard.SetBonusRollUsed(true);
            gameboard.SetDisableBonusRolls(true);

            gameboard.ShowDiceRoll = true;

            // pre-roll 20 dice
            int[] tempDiceArray = new int[20];
            // UnityEngine.Random.Range with int arguments excludes the upper bound, so each of the
            // 20 queued dice is 1 to 6.
            for (int i = 0; i < 20; i++)
            {
                tempDiceArray[i] = UnityEngine.Random.Range(1, 7);
            }
            gameboard.SetPlayerRolledDie(tempDiceArray);

            gameboard.EnableSubmitTurns();

            // Stays true for every repeat of this step and is cleared only on the turn-count-12
            // branch below.
            gameboard.DisableProgressTutorialOnRoll = true;
        };
		step1.ProgressTutorial += () => {
			gameboard.SetCanRoll (true, false);
            gameboard.ClearAllArrows();

            // TurnCount 11 loads the ante-penultimate roll and repeats the step. 12 loads the
            // penultimate roll and leaves the turn. Any other count loads a random roll and
            // repeats.
            switch (gameboard.Game.Player1.State.TurnCount)
            {
			case 11:
				gameboard.Game = TutorialRoll.GenerateAntePenultimateLastRoll (gameboard.Game);
				// Calling Execute directly re-runs the whole setup. That includes folding the
				// newly generated opponent roll into the board and score.
				step1.Execute();
				break;
			case 12:
				gameboard.Game = TutorialRoll.GeneratePenultimateLastRoll (gameboard.Game);
                gameboard.DisableProgressTutorialOnRoll = false;
				turn.NextStep();
				break;
			default:
				gameboard.Game = TutorialRoll.GenerateRandomLastRoll (gameboard.Game);
				step1.Execute();
				break;
			}
		};

        turn.AddSteps (step1);
		turn.TurnIndex = _turns.Count;
		_turns.Add (turn);
	}
	/// <summary>
	/// Turn seven scores the opponent's move, builds the player's last turn from
	/// TutorialRoll.GenerateLastTurn, and teaches the bonus roll before the final play.
	/// </summary>
	static void CreateTurn7 (Action nextTurnCallback) {
		TutorialTurn turn = new TutorialTurn (nextTurnCallback);

		TutorialStep step1 = new TutorialStep ();
		step1.Execute = () => {
			gameboard.SetLockAllCells (true);

            gameboard.ShowNext = false;
			gameboard.SetCanRoll (true, false);

            // set opponent data
            gameboard.Game.Player2.State.GameBoard[(int)gameboard.Game.Player2.LastRoll.Category] = gameboard.Game.Player2.LastRoll.Points;
            gameboard.Game.Player2.Score += gameboard.Game.Player2.LastRoll.Points;
            gameboard.SetOpponentGameboard(gameboard.Game.Player2.State.GameBoard);
            gameboard.SetOpponentLastRoll(gameboard.Game.Player2.LastRoll);

            gameboard.Game.LastMove = string.Format(Dice.Client.Modules.Localization.LocalizationManager.GetString("DMSLastMoveText", "{0:n0} on {1}", "Shown as the banner text on the gameboard for each player's previous move"), gameboard.Game.OpponentPlayer.LastRoll.Points, Dice.Client.Modules.Localization.RollCategoryLocalizedNames.GetLocalizedName(gameboard.Game.OpponentPlayer.LastRoll.Category));

            gameboard.WaitingForDMSTurn = true;

            // The opponent's roll is revealed 1 second after the step starts.
            gameboard.DelayAction (1f, () => {
                gameboard.Game = gameboard.Game;

                gameboard.WaitingForDMSTurn = false;
                gameboard.ShowHeader = true;
                gameboard.ShowOpponentsRoll = true;
            });

            // At 4 seconds the last turn is generated and the player's turn state is reset for it.
            gameboard.DelayAction (4f, () => {
                gameboard.SubmitTurnsDisabled = false;
                gameboard.ShowOpponentsRoll = false;
                gameboard.FreePlay = false;
                gameboard.SubmitTurnsDisabled = true;
                gameboard.Game = TutorialRoll.GenerateLastTurn (gameboard.Game);

                gameboard.SetPlayerTurnCount(12);
                gameboard.SetRollsRemaining(3);
                gameboard.SetCurrentRollSequenceNumber(-1);
                gameboard.SetHeldDiceArray(new int[5]);
                // Unlike the earlier turns, bonus rolls are left usable here because step4 teaches
                // them.
                gameboard.SetBonusRollUsed(false);
                gameboard.SetDisableBonusRolls(false);

                gameboard.ShowHeader = true;
                gameboard.StartDevicePlayerTurn ();
				gameboard.ShowRoll = true;
				gameboard.ClearShades ();
				gameboard.ClearAllArrows ();
                // The comparison is strict, so a tie gets the winning-or-tied text. For example,
                // 180 against 175 gets the losing text and 175 against 175 the other one.
                if (gameboard.Game.Player2.Score > gameboard.Game.DevicePlayer.Score)
                {
                    gameboard.CurrentTutorialMessage = Dice.Client.Modules.Localization.LocalizationManager.GetString("LastTurnRollLosingTextKey", "I've got more points! You need a 5 of a Kind bonus in the last box to have a chance to win.", "Text that plays for the last turn of the tutorial if the player is losing");
                }
                else
                {
                    gameboard.CurrentTutorialMessage = Dice.Client.Modules.Localization.LocalizationManager.GetString("LastTurnRollWinTiedTextKey", "It's a close game! Playing a 5 of a Kind bonus in the last box could help.", "Text that plays for the last turn of the tutorial if the player is winning or tied");
                }
                gameboard.ShowTutorialMessageGameboard = true;
                    gameboard.SetCanRoll (false, true);
			});
		};
            step1.ProgressTutorial += () => {
                gameboard.ClearShades();
                gameboard.ClearAllArrows();
                turn.NextStep();
            };

        TutorialStep step2 = new TutorialStep ();
		step2.Execute = () => {
			// Dice 1 to 3 pair with indexes 0 to 2, the first dice to hold.
			gameboard.SetGameboardDieAnimated (true, new int[]{1,2,3});
			gameboard.SetDieHoldLocks (new bool[] {false,false,false,true,true});
			gameboard.ClearShades ();
			gameboard.ClearAllArrows ();
		};
		step2.RollCheck = () => {
			var heldSelection = new bool[] {true,true,true,false,false};

            return CheckDiceHeld (heldSelection);
        };
		step2.AllDiceSelected = (allSelected) => {
			if (allSelected) {
				gameboard.StartBounce (TutorialGameboardViewModel.FooterButtons.ROLL);
			} else {
				gameboard.StopBounce (TutorialGameboardViewModel.FooterButtons.ROLL);
			}
		};
        step2.ProgressTutorial += () => {
            gameboard.AdvanceDelayedAction();
            gameboard.ClearShades();
            gameboard.ClearAllArrows();
            turn.NextStep();
        };

        TutorialStep step3 = new TutorialStep ();
		step3.Execute = () => {
			// Die 5 pairs with index 4.
			gameboard.SetGameboardDieAnimated (true, new int[]{5});
			gameboard.SetDieHoldLocks (new bool[] {false,false,false,true,false});
			gameboard.ClearShades ();
			gameboard.ClearAllArrows ();
		};
		step3.RollCheck = () => {
			var heldSelection = new bool[] {true,true,true,false,true};
            // These flags are set on every roll check before the held check, so they change even
            // when CheckDiceHeld returns false.
            gameboard.SetBonusRollUsed(false);
            gameboard.SetDisableBonusRolls(false);
            return CheckDiceHeld (heldSelection);
        };
		step3.AllDiceSelected = (allSelected) => {
			if (allSelected) {
				gameboard.StartBounce (TutorialGameboardViewModel.FooterButtons.ROLL);
			} else {
				gameboard.StopBounce (TutorialGameboardViewModel.FooterButtons.ROLL);
			}
        };
        step3.ProgressTutorial += () => {
            gameboard.AdvanceDelayedAction();
            gameboard.ClearShades();
            gameboard.ClearAllArrows();
            turn.NextStep();
        };

        TutorialStep step4 = new TutorialStep () {
			Execute = () => {
				// text 18
				gameboard.CurrentTutorialMessage = Dice.Client.Modules.Localization.LocalizationManager.GetString("LastTurnBonusRollTextKey", "So Close! You need a BONUS ROLL! You get a free bonus roll each game.", "Shown during the tuturoial in the last turn to teach bonus rolls");
				// Only index 3 stays locked, leaving the one die that still needs the bonus roll.
				gameboard.SetDieHoldLocks (new bool[] {false,false,false,true,false});
			},
			RollCheck = () => {
				var heldSelection = new bool[] {true,true,true,false, true};

                return CheckDiceHeld (heldSelection);
            },
			AllDiceSelected = (allSelected) => {
			if (allSelected) {
				gameboard.StartBounce (TutorialGameboardViewModel.FooterButtons.ROLL);
			} else {
				gameboard.StopBounce (TutorialGameboardViewModel.FooterButtons.ROLL);
			}
			},
			ProgressTutorial = () => {
                gameboard.AdvanceDelayedAction();
                gameboard.ClearShades();
				gameboard.ClearAllArrows ();
				gameboard.SetCanRoll (true, false);
				gameboard.FreePlay = true;
				turn.NextStep();
			}
		};

		TutorialStep step5 = new TutorialStep () {
			Execute = () => {
                // Unlike the earlier scoring steps, every cell is unlocked here, so the player can
                // choose any box while only the five-of-a-kind cell is animated.
                gameboard.SetGameboardCellsAnimated(true, new RollCategory[]{ RollCategory.YAHTZEE });
                gameboard.ShowPlay = true;
                gameboard.CurrentTutorialMessage = Dice.Client.Modules.Localization.LocalizationManager.GetString("LastTurnSuggestSpotTextKey", "Playing an additional 5 of Kind in another box scores 50 bonus points!", "Text informs the player how to play multiple five of a kinds.");
                gameboard.SubmitTurnsDisabled = false;
                gameboard.SetLockAllCells (false);
			},
			ProgressTutorial = () => {
				gameboard.SubmitTurnsDisabled = true;
				gameboard.WaitingForDMSTurn = true;
				gameboard.ShowTutorialMessageGameboard = false;

                // show player his current game board status
                gameboard.UpdatePlayerScore();
                // set updated board for opponent
                gameboard.Game.Player2.State.GameBoard[(int)gameboard.Game.Player2.LastRoll.Category] = gameboard.Game.Player2.LastRoll.Points;
                gameboard.Game.Player2.Score += gameboard.Game.Player2.LastRoll.Points;
                gameboard.SetOpponentGameboard(gameboard.Game.Player2.State.GameBoard);
                gameboard.SetOpponentLastRoll(gameboard.Game.Player2.LastRoll);
                gameboard.Game.LastMove = string.Format(Dice.Client.Modules.Localization.LocalizationManager.GetString("DMSLastMoveText", "{0:n0} on {1}", "Shown as the banner text on the gameboard for each player's previous move"), gameboard.Game.OpponentPlayer.LastRoll.Points, Dice.Client.Modules.Localization.RollCategoryLocalizedNames.GetLocalizedName(gameboard.Game.OpponentPlayer.LastRoll.Category));

                gameboard.Game = gameboard.Game;

                // Advances to the final step after 1.5 seconds of the waiting state.
                gameboard.DelayAction(1.5f, () => turn.NextStep());
			}
		};

        TutorialStep step6 = new TutorialStep()
        {
            Execute = () =>
            {
                // Last step of the tutorial. It hides the footer, shows the opponent's roll and
                // advances once more after 2 seconds.
                gameboard.HideFullButtons = true;
				gameboard.WaitingForDMSTurn = false;
				gameboard.ShowTutorialMessage = false;
				gameboard.ShowOpponentsRoll = true;
                gameboard.ShowHeader = true;
                gameboard.ShowPlay = false;

                gameboard.DelayAction(2f, () =>
                {
                    turn.NextStep();
                });
            }
        };

        // Six steps in this order. As in every turn, TurnIndex is taken from the list size before
        // the turn is added.
        turn.AddSteps(step1, step2, step3, step4, step5, step6);
        turn.TurnIndex = _turns.Count;
        _turns.Add(turn);
    }
}
