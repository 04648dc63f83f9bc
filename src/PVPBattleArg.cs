using System.Collections.Generic;
using GameData;

/// <summary>
/// A plunder fight against another player's town: wall, castle and both resource buildings are
/// targets; Gold and Food are what the town holds. Read and written by LitJson as part of a
/// PvPBattleReport, so it has a public parameterless constructor and settable properties.
/// </summary>
public class PVPBattleArg : IBattleArg, IRealBattleArg, IBattleDefArg
{
    public PVPBattleArg()
    {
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
    }

    public EmBattleArgType ArgType
    {
        get { return EmBattleArgType.PVP; }
    }

    public EmPVPType PVPType { get; set; }
    public string Uid { get; set; }
    public int WinToken { get; set; }
    public int RandomSeed { get; set; }
    public string BackLevel { get; set; }
    public BattleNodeData Home { get; set; }
    public BattleNodeData Wall { get; set; }
    public BattleNodeData Castal { get; set; }
    public BattleNodeData ResGold { get; set; }
    public BattleNodeData ResFood { get; set; }
    public Dictionary<int, BattleNodeData> DefItemsAhead { get; set; }
    public Dictionary<int, BattleNodeData> DefItemsBack { get; set; }

    public DialogStory StartStorys
    {
        get { return null; }
    }

    public DialogStory EndStorys
    {
        get { return null; }
    }

    public List<RedHeroData> Heros { get; set; }
    public RedHeroData Employe { get; set; }
    public List<BlackHeroData> Units { get; set; }
    public Dictionary<int, BattleNodeData> FriendsAhead { get; set; }
    public Dictionary<int, BattleNodeData> FriendsBack { get; set; }
    public string BgName { get; set; }
    public int Gold { get; set; }
    public int Food { get; set; }

    public int Energy
    {
        get { return 0; }
    }

    public bool NeedSync
    {
        get { return true; }
    }

    public float LimitTime { get; set; }
    public string AtkName { get; set; }
    public string AtkLv { get; set; }
    public string DefName { get; set; }
    public string DefLv { get; set; }
    public bool IsWin { get; set; }
}
