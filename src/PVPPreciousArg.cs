using System.Collections.Generic;
using GameData;

/// <summary>
/// A fight for a treasure building held by another player. ID is the building fought for.
/// </summary>
public class PVPPreciousArg : DefenderBattleArg
{
    public PVPPreciousArg(List<RedHeroData> heros, BattleNodeData home, BattleNodeData castal,
        Dictionary<int, BattleNodeData> defItemsAhead, string atkName, string atkLv, string defName, string defLv,
        int id)
        : base(heros, home, castal, defItemsAhead, atkName, atkLv, defName, defLv)
    {
        ID = id;
    }

    public int ID { get; private set; }

    public override EmBattleArgType ArgType
    {
        get { return EmBattleArgType.Precious; }
    }
}
