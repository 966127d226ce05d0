/*
 * Produces scripted rolls for the tutorial opponent, Player2. Most generators work out how far
 * Player2's score is from leading Player1 by OpponentScoreLead and pick dice to close or hold that
 * gap. Each then shuffles the dice, scores them with ScoreCalculator and stores the result as
 * Player2.LastRoll on the game it returns. GenerateLastTurn also writes a dice sequence for
 * Player1. All randomness comes from one shared System.Random, and the scoring helpers below are
 * used only through ScoreCalculator.
 */
using System;
using UnityEngine;
using TorneVik.Dice.Common;
using Random = System.Random;

public class TutorialRoll : MonoBehaviour
{
    /// <summary>
    /// The target lead that the generators steer Player2's score difference towards.
    /// </summary>
    public static readonly int OpponentScoreLead = 35;
    private static Random _generator = new Random();

    /// <summary>
    /// Set by every ScoreCalculator call, so it reflects only the most recently scored dice.
    /// </summary>
    private static bool _yahtzeeBonus;

    public static Dice.Client.Modules.Game.Game GenerateRandomLastRoll(Dice.Client.Modules.Game.Game game)
    {
        var categories = new[]
        {
            RollCategory.Twos, RollCategory.Threes, RollCategory.Fours, RollCategory.Fives, RollCategory.Chance
        };
        RollCategory category;
        // Draws categories until it finds one whose Player2 board entry is below zero. Entries of
        // zero or more count as filled, so at least one of the five must still be open for this
        // loop to end.
        do
        {
            category = categories[_generator.Next(categories.Length)];
        } while (game.Player2.State.GameBoard[(int) category] >= 0);

        var diff = game.Player2.Score - game.Player1.Score;
        var dice = new int[5];
        if (category == RollCategory.Chance)
        {
            for (var i = 0; i < 5; i++)
            {
                dice[i] = _generator.Next(6) + 1;
            }
        }
        else if (diff >= OpponentScoreLead)
        {
            dice = new[] {1, 2, 3, 5, 6};
        }
        else
        {
            for (var i = 0; i < 5; i++)
            {
                // The first three dice show (int)category + 1 and the last two show any other
                // face; Chance instead takes five free random dice.
                var num = (int) category + 1;
                if (i < 3)
                {
                    dice[i] = num;
                }
                else
                {
                    int random;
                    do
                    {
                        random = _generator.Next(6) + 1;
                    } while (random == num);
                    dice[i] = random;
                }
            }
        }

        ShuffleDice(dice);

        var rollDTO = new LastRollDto();
        rollDTO.Category = category;
        rollDTO.Points = ScoreCalculator(category, dice, true);
        rollDTO.Dice = dice;
        game.Player2.LastRoll = rollDTO;

        return game;
    }

    public static Dice.Client.Modules.Game.Game GenerateAntePenultimateLastRoll(Dice.Client.Modules.Game.Game game)
    {
        var category = RollCategory.FourKind;

        var diff = game.Player2.Score - game.Player1.Score;
        var dice = new int[5];
        // This is how many points Player2 still needs to reach the target lead. For example, a
        // diff of 15 gives 20.
        var whatWeNeed = OpponentScoreLead - diff;
        // A need of 25 or more (a lead of 10 or less) goes to GenerateHighScoreDice, which fills
        // dice in place and may switch the category to Ones.
        if (whatWeNeed >= OpponentScoreLead - 10)
        {
            var roll = GenerateHighScoreDice(game, whatWeNeed, dice);
            if (roll.HasValue)
                category = roll.Value;
        }
        else if (whatWeNeed > 5)
        {
            // The top face for the four matching dice grows with the need, clamped to 1..6. For
            // example, a need of 20 gives 20/8 = 2, so the four dice show 1 or 2 and the fifth
            // differs.
            var min = (OpponentScoreLead - diff)/8;
            min = Math.Max(Math.Min(min, 6), 1);

            var num = _generator.Next(min) + 1;
            dice = new int[5];
            for (var i = 0; i < 5; i++)
            {
                if (i < 4)
                {
                    dice[i] = num;
                }
                else
                {
                    int random;
                    do
                    {
                        random = _generator.Next(6) + 1;
                    } while (random == num);
                    dice[i] = random;
                }
            }
        }
        else
        {
            // With a need of 5 or less, these dice hold no four of a kind, so FourKind scores 0.
            dice = new[] {1, 3, 4, 1, 6};
        }

        ShuffleDice(dice);

        var rollDTO = new LastRollDto();
        rollDTO.Category = category;
        rollDTO.Points = ScoreCalculator(category, dice, true);
        rollDTO.Dice = dice;
        game.Player2.LastRoll = rollDTO;

        return game;
    }

    public static Dice.Client.Modules.Game.Game GeneratePenultimateLastRoll(Dice.Client.Modules.Game.Game game)
    {
        var category = RollCategory.ThreeKind;

        var diff = game.Player2.Score - game.Player1.Score;
        var dice = new int[5];
        var whatWeNeed = OpponentScoreLead - diff;
        if (whatWeNeed >= OpponentScoreLead - 10)
        {
            var roll = GenerateHighScoreDice(game, whatWeNeed, dice);
            if (roll.HasValue)
                category = roll.Value;
        }
        else if (whatWeNeed > 5)
        {
            // The five dice sum to exactly whatWeNeed, since 3*num + x + (z - x) = whatWeNeed. For
            // example, 20 gives num 4, z 8, x 3 and dice 4,4,3,5,4, a three of a kind scoring 20.
            var num = Math.Min((whatWeNeed + 2)/5, 6);
            var z = whatWeNeed - num*3;
            var x = (z - 1)/2;
            dice = new[] {num, num, x, z - x, num};
        }
        else
        {
            dice = new[] {1, 3, 4, 1, 6};
        }

        ShuffleDice(dice);

        var rollDTO = new LastRollDto();
        rollDTO.Category = category;
        rollDTO.Points = ScoreCalculator(category, dice, true);
        rollDTO.Dice = dice;
        game.Player2.LastRoll = rollDTO;

        return game;
    }

    public static Dice.Client.Modules.Game.Game GenerateLastTurn(Dice.Client.Modules.Game.Game game)
    {
        // FourKind is used if Player2's board slot 7 is open, otherwise ThreeKind if slot 6 is
        // open, otherwise Ones.
        var category = game.Player2.State.GameBoard[7] == -1
            ? RollCategory.FourKind
            : (game.Player2.State.GameBoard[6] == -1 ? RollCategory.ThreeKind : RollCategory.Ones);
        // These dice contain no three of a kind and no ones, so each possible category scores 0
        // here.
        var dice = new[] {6, 6, 5, 2, 5};

        var lastMove = GetLastMovePlayer1(game);
        // Below 6, Player1 gets twelve values mostly equal to lastMove + 1. Indexes 3, 4, 5 and 7
        // get a different face from GenerateDifferentDieThan; otherwise a fixed sequence is used.
        if (lastMove < 6)
        {
            var diceNumbers = new int[12];
            for (var i = 0; i < 12; i++)
            {
                if (i != 3 && i != 4 && i != 5 && i != 7)
                {
                    diceNumbers[i] = (lastMove + 1);
                }
                else
                {
                    diceNumbers[i] = GenerateDifferentDieThan(lastMove);
                }
            }

            game.Player1.RolledDice = diceNumbers;
        }
        else
        {
            game.Player1.RolledDice = new[] {6, 6, 6, 3, 1, 4, 6, 5, 6, 6, 6, 6};
        }

        var rollDTO = new LastRollDto();
        rollDTO.Category = category;
        rollDTO.Points = ScoreCalculator(category, dice, true);
        rollDTO.Dice = dice;
        game.Player2.LastRoll = rollDTO;

        return game;
    }

    private static RollCategory? GenerateHighScoreDice(Dice.Client.Modules.Game.Game game, int whatWeNeed, int[] dice)
    {
        RollCategory? category = null;
        // When the need is 45 or more, or Player2's slot 0 is not open, all five dice get one face
        // and the category stays null, so the caller keeps its own. Five equal dice also earn
        // ScoreCalculator's 50 bonus.
        if (whatWeNeed >= OpponentScoreLead + 10 || game.Player2.State.GameBoard[0] != -1)
        {
            var num = (whatWeNeed - (OpponentScoreLead + 10))/5;
            // Values below 1 clamp up. For example, a need of 30 with slot 0 filled gives (30 -
            // 45)/5 = -3, so all ones; a need of 60 gives 3, so all threes, which score 15 + 50 =
            // 65 as FourKind.
            num = Math.Max(Math.Min(num, 6), 1);
            for (var i = 0; i < 5; i++)
            {
                dice[i] = num;
            }
        }
        else if (whatWeNeed >= OpponentScoreLead - 10)
        {
            // Otherwise a need from 25 to 44 switches to Ones with three ones, worth 3.
            category = RollCategory.Ones;
            dice[0] = 1;
            dice[1] = 3;
            dice[2] = 1;
            dice[3] = 1;
            dice[4] = 6;
        }

        return category;
    }

    private static int GetLastMovePlayer1(Dice.Client.Modules.Game.Game game)
    {
        // Returns the index of the first open slot among Player1's 13 board entries, or 0 when
        // none is open.
        var lastMove = 0;
        for (var i = 0; i < 13; i++)
        {
            if (game.Player1.State.GameBoard[i] == -1)
            {
                lastMove = i;
                break;
            }
        }

        return lastMove;
    }

    private static int GenerateDifferentDieThan(int die)
    {
        int random;
        do
        {
            // Draws 0..5 excluding die and returns it plus one, so the result is 1..6 and never
            // equals die + 1. That keeps it apart from the lastMove + 1 values written beside it.
            random = _generator.Next(6);
        } while (random == die);
        return random + 1;
    }

    private static void ShuffleDice(int[] dice)
    {
        // Each position is swapped with a random position anywhere in the array, so the array is
        // reordered in place.
        for (var i = 0; i < dice.Length; i++)
        {
            var randomIndex = _generator.Next(dice.Length);
            var temp = dice[randomIndex];
            dice[randomIndex] = dice[i];
            dice[i] = temp;
        }
    }

    public static int[] RollDiceWithoutYahtzee()
    {
        // Fifteen values where no face appears more than four times; a face that already has four
        // uses is redrawn. Six faces allow up to 24 values, so the loop can always finish.
        var rolls = new int[15];
        var numsCount = new int[6];
        for (var i = 0; i < 15; i++)
        {
            do
            {
                rolls[i] = _generator.Next(6) + 1;
            } while (numsCount[rolls[i] - 1] >= 4);

            numsCount[rolls[i] - 1]++;
        }
        ShuffleDice(rolls);
        return rolls;
    }

    private static int ScoreCalculator(RollCategory type, int[] dice, bool fiveOfAKindPlayed)
    {
        var score = 0;
        // Five equal dice add 50 to whatever the category scores. Categories not in the switch
        // score only this bonus.
        _yahtzeeBonus = ScoreFiveOfAKind(dice) == 50;

        switch (type)
        {
            case RollCategory.Ones:
                score = ScoreTop(dice, 1);
                break;
            case RollCategory.Twos:
                score = ScoreTop(dice, 2);
                break;
            case RollCategory.Threes:
                score = ScoreTop(dice, 3);
                break;
            case RollCategory.Fours:
                score = ScoreTop(dice, 4);
                break;
            case RollCategory.Fives:
                score = ScoreTop(dice, 5);
                break;
            case RollCategory.Sixes:
                score = ScoreTop(dice, 6);
                break;
            case RollCategory.ThreeKind:
                score = ScoreThreeOfAKind(dice);
                break;
            case RollCategory.FourKind:
                score = ScoreFourOfAKind(dice);
                break;
            case RollCategory.Yahtzee:
                score = ScoreFiveOfAKind(dice);
                break;
            case RollCategory.FullHouse:
                score = ScoreFullHouse(dice);
                break;
            case RollCategory.SmallStraight:
                score = ScoreSmallStraight(dice);
                break;
            case RollCategory.LargeStraight:
                score = ScoreLargeStraight(dice);
                break;
            case RollCategory.Chance:
                score = ScoreChance(dice);
                break;
        }

        if (_yahtzeeBonus)
        {
            score += 50;
        }

        return score;
    }

    //----------------------------------------------------------//
    //---------------------Scoring Methods----------------------//
    //----------------------------------------------------------//

    private static int ScoreTop(int[] dice, int number)
    {
        // Sums only the dice showing number; for example, 2,2,5,2,6 for twos gives 6.
        var score = 0;
        foreach (var t in dice)
            if (t == number)
                score += t;

        return score;
    }

    private static int ScoreThreeOfAKind(int[] dice)
    {
        var score = 0;
        // The total is taken before sorting, and the three windows of the sorted dice cover every
        // position a triple can hold; a match scores all five dice.
        var allNumsTotal = dice[0] + dice[1] + dice[2] + dice[3] + dice[4];
        var numbers = dice;
        Array.Sort(numbers);

        if (numbers[0] == numbers[1] && numbers[1] == numbers[2])
            score = allNumsTotal;
        else if (numbers[1] == numbers[2] && numbers[2] == numbers[3])
            score = allNumsTotal;
        else if (numbers[2] == numbers[3] && numbers[3] == numbers[4])
            score = allNumsTotal;

        return score;
    }

    private static int ScoreFourOfAKind(int[] dice)
    {
        var score = 0;
        var allNumsTotal = dice[0] + dice[1] + dice[2] + dice[3] + dice[4];
        var numbers = dice;
        Array.Sort(numbers);

        // A four of a kind in sorted dice must fill either the first four or the last four
        // positions.
        if (numbers[0] == numbers[1] && numbers[1] == numbers[2] && numbers[2] == numbers[3])
            score = allNumsTotal;
        else if (numbers[1] == numbers[2] && numbers[2] == numbers[3] && numbers[3] == numbers[4])
            score = allNumsTotal;

        return score;
    }

    private static int ScoreFiveOfAKind(int[] dice)
    {
        var score = 0;
        // 50 only when all five dice are equal, otherwise 0.
        if (dice[0] == dice[1])
            if (dice[1] == dice[2])
                if (dice[2] == dice[3])
                    if (dice[3] == dice[4])
                        score = 50;

        return score;
    }

    private static int ScoreFullHouse(int[] dice)
    {
        var score = 0;
        var sortedDice = dice;
        Array.Sort(sortedDice);

        // first two a pair
        if (sortedDice[0] == sortedDice[1] && sortedDice[2] == sortedDice[3] && sortedDice[3] == sortedDice[4] &&
            sortedDice[0] != sortedDice[3])
        {
            score = 25;
        }
        else if (sortedDice[0] == sortedDice[1] && sortedDice[1] == sortedDice[2] && sortedDice[3] == sortedDice[4] &&
                 sortedDice[0] != sortedDice[3])
        {
            score = 25;
        }

        return score;
    }

    private static int ScoreSmallStraight(int[] dice)
    {
        var score = 0;
        // sorted dice
        var sortedDice = dice;
        Array.Sort(sortedDice);
        // Each duplicate found is moved to the end so the distinct values gather at the front. For
        // example, 1,2,2,3,4 becomes 1,2,3,4,2, and the first check then sees a run of four.
        for (var i = 0; i < 4; i++)
        {
            var num = 0;
            if (sortedDice[i] == sortedDice[i + 1])
            {
                num = sortedDice[i];
                for (var j = i; j < 4; j++)
                    sortedDice[j] = sortedDice[j + 1];

                sortedDice[4] = num;
            }
        }

        if (sortedDice[0] + 1 == sortedDice[1] &&
            sortedDice[1] + 1 == sortedDice[2] &&
            sortedDice[2] + 1 == sortedDice[3])
        {
            score = 30;
        }
        else if (sortedDice[1] + 1 == sortedDice[2] &&
                 sortedDice[2] + 1 == sortedDice[3] &&
                 sortedDice[3] + 1 == sortedDice[4])
        {
            score = 30;
        }

        return score;
    }

    private static int ScoreLargeStraight(int[] dice)
    {
        var score = 0;

        // sorted dice
        var sortedDice = dice;
        Array.Sort(sortedDice);

        // A large straight needs all five sorted dice to be consecutive.
        if (sortedDice[0] + 1 == sortedDice[1] &&
            sortedDice[1] + 1 == sortedDice[2] &&
            sortedDice[2] + 1 == sortedDice[3] &&
            sortedDice[3] + 1 == sortedDice[4])
        {
            score = 40;
        }

        return score;
    }

    private static int ScoreChance(int[] dice)
    {
        var score = 0;

        // Chance is simply the sum of all five dice.
        foreach (var num in dice)
            score += num;

        return score;
    }
}
