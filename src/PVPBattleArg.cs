using System.Collections.Generic;
using GameData;

/// <summary>
/// A plunder fight against another player's town: wall, castle and both resource buildings are
/// targets; Gold and Food are what the town holds. Read and written by LitJson as part of a
/// PvPBattleReport, so it has a public parameterless constructor and settable properties.
/// </summary>
public class PVPBattleArg : BattleArgBase
{
    public PVPBattleArg()
    {
        NeedSync = true;
    }

    public PVPBattleArg(string backLevel, BattleNodeData home, BattleNodeData wall, BattleNodeData castal,
        BattleNodeData resGold, BattleNodeData resFood, Dictionary<int, BattleNodeData> defItemsAhead,
        int randomSeed, float limitTime, int gold, int food, int winToken, List<RedHeroData> heros,
        List<BlackHeroData> units, EmPVPType pvpType, string uid, string atkName, string atkLv,
        string defName, string defLv)
    {
        BackLevel = backLevel;
        Home = home;
        Wall = wall;
        Castal = castal;
        ResGold = resGold;
        ResFood = resFood;
        DefItemsAhead = defItemsAhead;
        RandomSeed = randomSeed;
        LimitTime = limitTime > 0 ? limitTime : PVEBattleArg.DefaultLimitTime;
        Gold = gold;
        Food = food;
        WinToken = winToken;
        Heros = heros;
        Units = units;
        PVPType = pvpType;
        Uid = uid;
        AtkName = atkName;
        AtkLv = atkLv;
        DefName = defName;
        DefLv = defLv;
        BgName = "bg10";
        NeedSync = true;
    }

    public override EmBattleArgType ArgType
    {
        get { return EmBattleArgType.PVP; }
    }

    public EmPVPType PVPType { get; set; }
    public string Uid { get; set; }
    public int WinToken { get; set; }
}
