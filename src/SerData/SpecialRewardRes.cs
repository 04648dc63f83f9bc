using System;
using System.Collections.Generic;

namespace SerData
{
    /// <summary>
    /// Reply to a finished special (red cliff) battle.
    /// </summary>
    public class SpecialRewardRes : GameResponseBase, IReward
    {
        public int gold;
        public List<SerBagPropData> items { get; set; }
    }
}
