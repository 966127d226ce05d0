namespace TorneVik.Dice.Common
{
    /// <summary>
    /// Score categories; each value is also the category's cell index on the game board, upper
    /// section first. The names after Chance are other names for the same categories.
    /// </summary>
    public enum RollCategory
    {
        None = -1,
        Ones = 0,
        Twos = 1,
        Threes = 2,
        Fours = 3,
        Fives = 4,
        Sixes = 5,
        ThreeOfAKind = 6,
        FourOfAKind = 7,
        FullHouse = 8,
        SmallStraight = 9,
        LargeStraight = 10,
        FiveOfAKind = 11,
        Chance = 12,

        DiceAces = Ones,
        DiceTwos = Twos,
        DiceThrees = Threes,
        DiceFours = Fours,
        DiceFives = Fives,
        FIVES = Fives,
        DiceSixes = Sixes,
        SIXES = Sixes,
        ThreeKind = ThreeOfAKind,
        FourKind = FourOfAKind,
        FOUR_KIND_SUM = FourOfAKind,
        FULL_HOUSE_SUM = FullHouse,
        SMALL_STRAIGHT = SmallStraight,
        BigStraight = LargeStraight,
        LARGE_STRAIGHT = LargeStraight,
        Yahtzee = FiveOfAKind,
        YAHTZEE = FiveOfAKind
    }
}
