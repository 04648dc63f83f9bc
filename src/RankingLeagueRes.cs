using System;
using System.Collections.Generic;

/// <summary>
/// A page of the league ranking and the player's own league.
/// </summary>
public class RankingLeagueRes : GameResponseBase
{
    public int allCount;
    public List<RankingLeague> list;
    public RankingLeague mine;
}
