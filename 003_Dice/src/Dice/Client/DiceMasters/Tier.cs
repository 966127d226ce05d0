using TorneVik.Dice.Common;

namespace Dice.Client.DiceMasters
{
    /// <summary>
    /// One tier of a tower, with its index in the tower.
    /// </summary>
    public class Tier
    {
        public Tier(TierModel dto)
        {
            Dto = dto;
        }

        public TierModel Dto { get; private set; }

        public int Index { get; set; }

        public TowerInfoModel Tower { get; set; }
    }
}
