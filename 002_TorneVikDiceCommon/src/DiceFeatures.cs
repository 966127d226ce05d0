/*
 * Names the dice game's feature flags as string constants and gathers them into Features, a
 * read-only list. ScratchersV2 is also wrapped in a GameFeature object, and the list takes its
 * entry from that object's Name rather than from the constant. A new constant is not part of
 * Features until it is added to the list by hand.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using TorneVik.Common;

namespace TorneVik.Dice.Common
{
    public static class DiceFeatures
    {
        public const string RollValidation = "RollValidation";
        public const string TurnValidation = "TurnValidation";
        public const string NewCurrency = "NewCurrency";
        public const string TowerReward = "TowerReward";
        public const string MasterShowdownV2 = "MasterShowdownV2";
        public const string NoChallengeExpiry = "NoChallengeExpiry";
        public const string DmsSeasons = "DmsSeasons";
        public const string DiceBotLogicV2 = "DiceBotLogicV2";
        public const string PvPWagering = "PvPWagering";
        public const string ScratchersV2Feature = "ScratchersV2";
        public const string TreeClimb = "TreeClimb";
        public const string GiftingGame = "GiftingGame";
        public const string TreeClimbV2 = "TreeClimbV2";
        public const string Rivalries = "Rivalries";
        public const string Maze = "Maze";
        public const string UnreadMessageCount = "UnreadMessageCount";
        
        /// <summary>
        /// Static initializers run in textual order, so this object exists before Features reads
        /// its Name.
        /// </summary>
        public static readonly GameFeature ScratchersV2 = new GameFeature(ScratchersV2Feature, "IsScratchersV2Enabled");

        /// <summary>
        /// ReadOnlyCollection stops callers from changing the list through Features.
        /// </summary>
        public static readonly ReadOnlyCollection<string> Features = new ReadOnlyCollection<string>(new List<string>
        {
            RollValidation,
            TurnValidation,
            NewCurrency,
            TowerReward,
            MasterShowdownV2,
            NoChallengeExpiry,
            DmsSeasons,
            DiceBotLogicV2,
            PvPWagering,
            ScratchersV2.Name,
            TreeClimb,
            GiftingGame,
            TreeClimbV2,
            Rivalries,
            Maze,
            UnreadMessageCount
        });
    }
}
