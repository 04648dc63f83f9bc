using System.Collections.Generic;
using GameData;

/// <summary>
/// A PvE stage: the stage's defenders and friendly helpers from its level file, the player's
/// heroes, hired hero and units. ChildID is the stage id the result is posted for.
/// </summary>
public class PVEBattleArg : BattleArgBase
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
        NeedSync = true; // units used in a PvE stage are reported to the server
        LimitTime = DefaultLimitTime;
    }

    public string ChildID { get; private set; }
    public EmPVEType PVEType { get; private set; }
    public float BestTime { get; private set; }

    public override EmBattleArgType ArgType
    {
        get { return EmBattleArgType.PVENormal; }
    }
}
