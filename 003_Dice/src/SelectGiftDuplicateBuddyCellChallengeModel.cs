/*
 * Holds one suggested gifting-game user for a list cell; the buddy can be set only through the
 * constructor.
 */
using TorneVik.Dice.Common.GiftingGame;

public class SelectGiftDuplicateBuddyCellChallengeModel
{
    public TorneVik.Dice.Common.GiftingGame.SuggestedGiftingGameUserDto buddy { get; private set; }

    public SelectGiftDuplicateBuddyCellChallengeModel(TorneVik.Dice.Common.GiftingGame.SuggestedGiftingGameUserDto buddy)
    {
        this.buddy = buddy;
    }
}
