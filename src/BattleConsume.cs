/*
 * Holds one battle's result as serializable data: an outcome code, gold and food gained, wall and
 * boss counters, a security log, hero ids and an optional hired general's target.
 */
using System;
using System.Collections.Generic;

using LitJson;

[Serializable]
public class BattleConsume : IBattleConsume
{
    public int result
    {
        get;
        set;
    }

    public EmployUse employ;

    public int get_gold;

    public int get_food;

    public int over_wall;

    public int over_boss;

    public string[] securityLog = new string[] { };

    public List<int> heros = new List<int>();
}

[Serializable]
public class EmployUse
{
    public string target_uid;
    public int target_general_id;
}
