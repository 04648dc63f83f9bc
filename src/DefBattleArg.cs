/*
 * Holds the hero list and the monster list passed in when a battle is created. The constructor
 * stores both lists as given, and their setters are private.
 */
using System.Collections.Generic;
using UnityEngine;
using GameData;

/// <summary>
/// 创建战斗的参数
/// </summary>
public class DefBattleArg:IBattleDefArg
{

    /// <summary>
    /// 英雄序列
    /// </summary>
    public List<RedHeroData> Heros { get; private set; }

    /// <summary>
    /// 怪物序列
    /// </summary>
    public List<BlackHeroData> Units { get; private set; }

    public DefBattleArg(List<RedHeroData> heros, List<BlackHeroData> units)
    {
        this.Heros = heros;
        this.Units = units;
    }

}
