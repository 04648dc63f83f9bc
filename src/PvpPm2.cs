using System;
using System.Collections.Generic;

/// <summary>
/// A page of the arena ranking.
/// </summary>
public class PvpPm2 : GameResponseBase
{
    public AthleticRankPage athleticRank;
}

public class AthleticRankPage
{
    public List<RankList> list;
    public AthleticInfo info;
}
