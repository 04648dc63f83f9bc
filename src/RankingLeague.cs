using System;
using System.Collections.Generic;

/// <summary>
/// One league in the league ranking; change is the move since last time.
/// </summary>
public class RankingLeague
{
    public string name;
    public string leader_name;
    public string notice;
    public int level;
    public int member_count;
    public int vitality;
    public int ranking;
    public int change;
}
