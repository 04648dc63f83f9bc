using System.Collections.Generic;
using GameData;

/// <summary>
/// A PvE stage: the stage's defenders and friendly helpers from its level file, the player's
/// heroes, hired hero and units. ChildID is the stage id the result is posted for.
/// </summary>
public class PVEBattleArg : IBattleArg, IRealBattleArg, IBattleDefArg
{
    /// <summary>
    /// Seconds a PvE fight may last before it counts as lost.
    /// </summary>
    public const float DefaultLimitTime = 180f;

    public PVEBattleArg(string childID, string backLevel, BattleNodeData home, BattleNodeData castal,
        Dictionary<int, BattleNodeData> defItemsAhead, Dictionary<int, BattleNodeData> defItemsBack,
        Dictionary<int, BattleNodeData> friendsAhead, Dictionary<int, BattleNodeData> friendsBack,
        DialogStory startStorys, DialogStory endStorys, string bgName, string defLv, int energy, float bestTime,
        EmPVEType pveType, List<RedHeroData> heros, RedHeroData employe, List<BlackHeroData> units,
        string atkName, string atkLv)
    {
        ChildID = childID;
        BackLevel = backLevel;
        Home = home;
        Castal = castal;
        DefItemsAhead = defItemsAhead;
        DefItemsBack = defItemsBack;
        FriendsAhead = friendsAhead;
        FriendsBack = friendsBack;
        StartStorys = startStorys;
        EndStorys = endStorys;
        BgName = bgName;
        DefLv = defLv;
        Energy = energy;
        BestTime = bestTime;
        PVEType = pveType;
        Heros = heros;
        Employe = employe;
        Units = units;
        AtkName = atkName;
        AtkLv = atkLv;
        DefName = childID;
    }

    public string ChildID { get; private set; }
    public EmPVEType PVEType { get; private set; }
    public float BestTime { get; private set; }

    public virtual EmBattleArgType ArgType
    {
        get { return EmBattleArgType.PVENormal; }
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
    public Dictionary<int, BattleNodeData> DefItemsBack { get; private set; }
    public DialogStory StartStorys { get; private set; }
    public DialogStory EndStorys { get; private set; }
    public List<RedHeroData> Heros { get; private set; }
    public RedHeroData Employe { get; private set; }
    public List<BlackHeroData> Units { get; private set; }
    public Dictionary<int, BattleNodeData> FriendsAhead { get; private set; }
    public Dictionary<int, BattleNodeData> FriendsBack { get; private set; }
    public string BgName { get; private set; }

    public int Gold
    {
        get { return 0; }
    }

    public int Food
    {
        get { return 0; }
    }

    public int Energy { get; private set; }

    /// <summary>
    /// Units used in a PvE stage are reported to the server.
    /// </summary>
    public bool NeedSync
    {
        get { return true; }
    }

    public float LimitTime
    {
        get { return DefaultLimitTime; }
    }

    public string AtkName { get; private set; }
    public string AtkLv { get; private set; }
    public string DefName { get; private set; }
    public string DefLv { get; private set; }
    public bool IsWin { get; set; }
}
