using System.Collections.Generic;
using GameData;
using SerData;

/// <summary>
/// A special stage (red cliff): fixed monsters in front, random monsters behind. Info is the
/// stage state the server keeps between fights and StartData its answer to the start request
/// (null in local tests). CurData keeps each hero's hp and sp from an earlier fight of the same
/// stage (null: every hero comes in fresh).
/// </summary>
public class PVESpecialBattleArg : IBattleArg, IRealBattleArg, IBattleDefArg
{
    public class SpecialState
    {
        public Dictionary<string, SpecialHeroData> infos;
    }

    public PVESpecialBattleArg(string backLevel, List<RedHeroData> heros, Dictionary<int, BattleNodeData> defItemsAhead,
        Dictionary<int, BattleNodeData> defItemsBack, SpecialStartRes startData, SpecialInfoRes info,
        SpecialBattleDefData defData, List<BlackHeroData> units)
    {
        BackLevel = backLevel;
        Heros = heros;
        DefItemsAhead = defItemsAhead;
        DefItemsBack = defItemsBack;
        StartData = startData;
        Info = info;
        DefData = defData;
        Units = units;
        Home = BattleNodeGenerater.GetDataFrom(EmBuildType.Castle, 1);
    }

    public SpecialStartRes StartData { get; private set; }
    public SpecialInfoRes Info { get; private set; }
    public SpecialState CurData { get; set; }
    public SpecialBattleDefData DefData { get; private set; }

    public EmBattleArgType ArgType
    {
        get { return EmBattleArgType.PVESpecial; }
    }

    public int RandomSeed
    {
        get { return 0; }
    }

    public string BackLevel { get; set; }
    public BattleNodeData Home { get; private set; }

    public BattleNodeData Wall
    {
        get { return null; }
    }

    public BattleNodeData Castal
    {
        get { return null; }
    }

    public BattleNodeData ResGold
    {
        get { return null; }
    }

    public BattleNodeData ResFood
    {
        get { return null; }
    }

    public Dictionary<int, BattleNodeData> DefItemsAhead { get; private set; }
    public Dictionary<int, BattleNodeData> DefItemsBack { get; private set; }

    public DialogStory StartStorys
    {
        get { return null; }
    }

    public DialogStory EndStorys
    {
        get { return null; }
    }

    public List<RedHeroData> Heros { get; private set; }

    public RedHeroData Employe
    {
        get { return null; }
    }

    public List<BlackHeroData> Units { get; private set; }

    public Dictionary<int, BattleNodeData> FriendsAhead
    {
        get { return null; }
    }

    public Dictionary<int, BattleNodeData> FriendsBack
    {
        get { return null; }
    }

    public string BgName
    {
        get { return "bg10"; }
    }

    public int Gold
    {
        get { return 0; }
    }

    public int Food
    {
        get { return 0; }
    }

    public int Energy
    {
        get { return 0; }
    }

    public bool NeedSync
    {
        get { return false; }
    }

    public float LimitTime
    {
        get { return PVEBattleArg.DefaultLimitTime; }
    }

    public string AtkName
    {
        get { return PlayerData.Name; }
    }

    public string AtkLv
    {
        get { return PlayerData.Lv.ToString(); }
    }

    public string DefName
    {
        get { return DefData != null ? DefData.ID : string.Empty; }
    }

    public string DefLv
    {
        get { return string.Empty; }
    }

    public bool IsWin { get; set; }
}
