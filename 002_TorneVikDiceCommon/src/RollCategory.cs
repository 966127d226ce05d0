namespace TorneVik.Dice.Common
{
    /// <summary>
    /// Score categories; each value is also the category's cell index on the game board, upper
    /// section first.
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
        Chance = 12
    }
}
