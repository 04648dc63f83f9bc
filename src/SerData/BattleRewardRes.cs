using System;
using System.Collections.Generic;

namespace SerData
{
    /// <summary>
    /// Reply to a finished or swept battle: what the battle gave and the heroes after it.
    /// </summary>
    public class BattleRewardRes : GameResponseBase, IReward
    {
        public int exp;
        public int food;
        public int gold;
        public int honor;
        public int tokens;
        /// <summary>
        /// The role's gold after the battle (not the amount gained).
        /// </summary>
        public int roleGold;
        /// <summary>
        /// Reward rate: 1 normal, above 1 doubled drops and so on.
        /// </summary>
        public int multiple;
        public double multiple_exp;
        /// <summary>
        /// Bag index of the sweep ticket used, -1 when none.
        /// </summary>
        public int sweep_b_index = -1;
        public List<SerRedHeroData> generals;
        public List<SerBagPropData> items { get; set; }
        public List<int> itemsCount;
        public LevelUpData roleUpgradeAwards;
    }
}
