using TorneVik.Dice.Common;

namespace Dice.Client.DiceMasters
{
    /// <summary>
    /// One master's challenge in a tower tier, with where it sits in the tower.
    /// </summary>
    public class MasterChallenge
    {
        public MasterChallenge(MasterChallengeModel dto)
        {
            Dto = dto;
        }

        public MasterChallengeModel Dto { get; private set; }

        public int IndexInTier { get; set; }

        public int TierIndex { get; set; }

        public TierModel TierModel { get; set; }

        public TowerInfoModel Tower { get; set; }
    }
}
