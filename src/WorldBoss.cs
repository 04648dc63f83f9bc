/*
 * Declares plain data types for world-boss responses. The init payload nests an info object, which
 * nests the boss's stats. The rank response carries a list of per-player entries plus a separate
 * rank and damage pair, and the attack response carries a reward, a death flag and remaining hp.
 * Only the top-level response types derive from GameResponseBase; the nested ones are plain
 * classes.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using JetBrains.Annotations;

public class WorldBossInitRes : GameResponseBase
{
    public WorldBossInitInfoRes init;
}
public class WorldBossInitInfoRes
{
    public WorldBossInfoRes boss;
    public int coolTime;
    public int leave;
    public int times;
    public int time;
    public string killer;
    public int buffTimes;
    public string buff_id;
}
public class WorldBossInfoRes
{
    public int id;
    public int general_id;
    public int level;
    public int hp;
    public int max_hp;
    public int attack;
    public int defend;
    public int hit;
    public int dodge;
    public int crit;
}
public class WorldBossRankRes : GameResponseBase
{
    public List<WorldBossRankResInfo> ranks;
    public WorldBossGetRankInfo info;
    public string killer;
}
public class WorldBossGetRankInfo
{
    public int rank;
    public int hurt;
}
public class WorldBossRes : GameResponseBase
{
    public WorldRewardData reward;
    public int is_die;
    public int hp;
    public string killer;
}
public class WorldRewardData
{
    public string uid;
    public int gold;
    public int wine;
}
public class WorldBossInspireRes : GameResponseBase
{
    public string buff_id;
}

// 战斗前
public class WorldBossBeforeBattle : GameResponseBase
{
    public WorldBossInfoRes boss;
    public int leave;
    /// <summary>
    /// buff_id is an int here but a string in WorldBossInitInfoRes and WorldBossInspireRes.
    /// </summary>
    public int buff_id;
}

public class WorldBossRankResInfo
{
    public string uid;
    public string r_name;
    public int hurt;
    public int time;
}
