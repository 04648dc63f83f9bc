/*
 * Carries a battle outcome, a uid, string-to-int maps for attacking and defending heroes, and a
 * security log that starts empty.
 */
using System;
using System.Collections.Generic;

using LitJson;

[Serializable]
public class LegionConsume : IBattleConsume
{
    public Dictionary<string, int> atkHeros { get; set; }

    public Dictionary<string, int> defHeros { get; set; }

    public string[] securityLog = new string[] { };

    public string Uid { get; set; }

    public int result
    {
        get;
        set;
    }
}
