using System;
using System.Collections.Generic;
using SerData;

/// <summary>
/// Reply to a ten-times sweep.
/// </summary>
public class SweepBattleTenRes : GameResponseBase
{
    public int energy;
    public int goldb2;
    /// <summary>
    /// Sweep tickets used.
    /// </summary>
    public int j_count;
    public List<SerRedHeroData> generals;
    public LevelUpData roleUpgradeAwards;
    public SweepRewardData rwd_data;
}

/// <summary>
/// Per-sweep exp and gold, and the items of each sweep.
/// </summary>
public class SweepRewardData
{
    public int exp;
    public int gold;
    public List<ItemInfos> item_infos;
}
