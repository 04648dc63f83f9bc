using System.Collections.Generic;
using GameData;

/// <summary>
/// One stage of the burning dungeon. MapID is the stage index; CurData is the run's state, whose
/// selfInfo keeps each hero's hp and sp between stages.
/// </summary>
public class PVEBurningArg : DefenderBattleArg
{
    public PVEBurningArg(List<RedHeroData> heros, BattleNodeData home, BattleNodeData castal,
        Dictionary<int, BattleNodeData> defItemsAhead, string atkName, string atkLv, string defName, string defLv,
        int mapID, BurningInfo curData)
        : base(heros, home, castal, defItemsAhead, atkName, atkLv, defName, defLv)
    {
        MapID = mapID;
        CurData = curData;
        BackLevel = "Game_Burning";
    }

    public int MapID { get; private set; }
    public BurningInfo CurData { get; private set; }

    public override EmBattleArgType ArgType
    {
        get { return EmBattleArgType.PVEBurning; }
    }
}
