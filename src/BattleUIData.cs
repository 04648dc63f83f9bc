/*
 * Battle support data whose black heroes are clones of the battle definition's units with Count
 * set to 0. Lookups ignore the count and DoSupport does nothing, so the same heroes stay
 * available.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleUIData : BattleUIDataCommon{

    public override void Init(object[] args = null)
    {
        if (args != null)
        {
            // args[0] must be an IBattleDefArg; when args is null, BlackHeros is left unset.
            var arg = (IBattleDefArg)args[0];

            BlackHeros = new List<GameData.BlackHeroData>();
            foreach (var unit in arg.Units)
            {
                var data = unit.Clone();
                //为什么设置为0，因为是必须要使用的英雄
                data.BattleData.Count = 0;
                BlackHeros.Add(data);
            }
        }
    }

    /// <summary>
    /// 尝试去调用==type的一个黑卡数据
    /// </summary>
    /// <param name="type">type种类的英雄数据</param>
    public override GameData.BlackHeroData TrySupportBlackHero(int type)
    {
        // Unlike the base class, returns the first hero of the type even when its Count is 0.
        foreach (var data in BlackHeros)
        {
            if (data.BattleData.HeroType == type)
            {
                return data;
            }
        }
        return null;
    }

    public override void DoSupport(int type, GameData.HeroBattleData data)
    {
    }
}
