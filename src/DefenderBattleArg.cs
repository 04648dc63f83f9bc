using System.Collections.Generic;
using GameData;

/// <summary>
/// Shared shape of the battles where the player's heroes attack a line of defenders in front of a
/// castle (boss, burning, legion, precious): no friends, no back line, no units, no resources.
/// </summary>
public abstract class DefenderBattleArg : IBattleArg, IRealBattleArg, IBattleDefArg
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
    }

    public abstract EmBattleArgType ArgType { get; }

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

    public BattleNodeData Castal { get; private set; }

    public BattleNodeData ResGold
    {
        get { return null; }
    }

    public BattleNodeData ResFood
    {
        get { return null; }
    }

    public Dictionary<int, BattleNodeData> DefItemsAhead { get; private set; }

    public Dictionary<int, BattleNodeData> DefItemsBack
    {
        get { return null; }
    }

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

    public virtual string BgName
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

    public virtual float LimitTime
    {
        get { return PVEBattleArg.DefaultLimitTime; }
    }

    public string AtkName { get; private set; }
    public string AtkLv { get; private set; }
    public string DefName { get; private set; }
    public string DefLv { get; private set; }
    public bool IsWin { get; set; }
}
