using System.Collections.Generic;
using GameData;

/// <summary>
/// A legion city fight against another player's saved formation. Index is the city fought for.
/// CurData keeps the attacking heroes' hp from an earlier round of the same fight (null on the
/// first round: every hero comes in at full hp).
/// </summary>
public class PVPLegionArg : DefenderBattleArg
{
    public class LegionState
    {
        public Dictionary<string, SpecialHeroData> selfInfo;
    }

    public PVPLegionArg(List<RedHeroData> heros, BattleNodeData home, BattleNodeData castal,
        Dictionary<int, BattleNodeData> defItemsAhead, string atkName, string atkLv, string defName, string defLv,
        int index)
        : base(heros, home, castal, defItemsAhead, atkName, atkLv, defName, defLv)
    {
        Index = index;
    }

    public int Index { get; private set; }
    public LegionState CurData { get; set; }

    public override EmBattleArgType ArgType
    {
        get { return EmBattleArgType.Legion; }
    }
}
