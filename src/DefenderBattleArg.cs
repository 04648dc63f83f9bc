using System.Collections.Generic;
using GameData;

/// <summary>
/// Shared shape of the battles where the player's heroes attack a line of defenders in front of a
/// castle (boss, burning, legion, precious): no friends, no back line, no units, no resources.
/// </summary>
public abstract class DefenderBattleArg : BattleArgBase
{
    protected DefenderBattleArg(List<RedHeroData> heros, BattleNodeData home, BattleNodeData castal,
        Dictionary<int, BattleNodeData> defItemsAhead, string atkName, string atkLv, string defName, string defLv)
    {
        Heros = heros;
        Home = home;
        Castal = castal;
        DefItemsAhead = defItemsAhead;
        AtkName = atkName;
        AtkLv = atkLv;
        DefName = defName;
        DefLv = defLv;
        BackLevel = Const.TOWNLEVEL;
        Units = new List<BlackHeroData>();
        BgName = "bg10";
        LimitTime = PVEBattleArg.DefaultLimitTime;
    }
}
