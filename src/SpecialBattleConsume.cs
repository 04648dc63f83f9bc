using System;
using System.Collections.Generic;

using LitJson;

[Serializable]
public class SpecialBattleConsume : IBattleConsume
{
    /// <summary>
    /// Per-hero data keyed by string, null until assigned.
    /// </summary>
    public Dictionary<string, SpecialHeroData> heros { get; set; }
    public int hp;

    public int result
    {
        get;
        set;
    }

    public int pay
    {
        get;
        set;
    }

    public string cp_id
    {
        get;
        set;
    }
}
