using System;
using System.Collections.Generic;

/// <summary>
/// The arena as the server has it for the player.
/// </summary>
public class Jjc : GameResponseBase
{
    public AthleticData athletic;
    public FightList[] fightList;
    public int nowTime;

    // The arena fight result (AthleticAttack's result, CacheData.Arena).
    public ArenaFightLog fightLog;
    public Dictionary<int, string> wing;
    public Dictionary<int, string> rival_wing;
    /// <summary>
    /// 1 when the player won.
    /// </summary>
    public int fightResult;
    public int rank;
    public int maxRank;
    public int gold;
    public int gold_bond;
}

/// <summary>
/// The recorded arena fight: Log is frame number to the actions played in it; gradeList and
/// hpList are side ("A" player, "B" rival) to hero id to grade or hp.
/// </summary>
public class ArenaFightLog
{
    public Dictionary<string, List<List<object>>> Log;
    public ArenaGradeList gradeList;
    public Dictionary<string, Dictionary<int, int>> hpList;
    public string rival_r_name;
    public int rival_level;
}

public class ArenaGradeList
{
    public Dictionary<string, int> A;
    public Dictionary<string, int> B;
}

public class AthleticData
{
    public AthleticInfo athleticInfo;
    public DefRoleInfo[] rivalList;
    public int fightTimes;
    public int buyFightTimes;
    /// <summary>
    /// Seconds left before the next fight, 0 when none.
    /// </summary>
    public int preFightTime;
}

/// <summary>
/// The player's arena standing. Numbers arrive as strings; rank is null before the first fight.
/// </summary>
public class AthleticInfo
{
    public string rank;
    public string max_rank;
    public string honor;
    public Dictionary<string, int[]> form;
}
