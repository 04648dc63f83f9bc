/*
 * Carries the setup of a thief stage into battle. Every stage value goes unchanged to PVEBattleArg
 * with the PvE type fixed to EmPVEType.Thief, and the one extra value, the thief's spot, is kept
 * as the string passed in.
 */
using System.Collections.Generic;
using GameData;

/// <summary>
/// A thief stage: fought like a PvE stage; Pos is the map spot the thief stands on.
/// </summary>
public class PVEThiefBattleArg : PVEBattleArg
{
    public PVEThiefBattleArg(string childID, string backLevel, BattleNodeData home, BattleNodeData castal,
        Dictionary<int, BattleNodeData> defItemsAhead, Dictionary<int, BattleNodeData> defItemsBack,
        Dictionary<int, BattleNodeData> friendsAhead, Dictionary<int, BattleNodeData> friendsBack,
        DialogStory startStorys, DialogStory endStorys, string bgName, string defLv, int energy, float bestTime,
        List<RedHeroData> heros, RedHeroData employe, List<BlackHeroData> units, string atkName, string atkLv,
        string pos)
        : base(childID, backLevel, home, castal, defItemsAhead, defItemsBack, friendsAhead, friendsBack,
            startStorys, endStorys, bgName, defLv, energy, bestTime, EmPVEType.Thief, heros, employe, units,
            atkName, atkLv)
    {
        Pos = pos;
    }

    /// <summary>
    /// Set only by the constructor and stored as given, with no parsing or check, so null stays
    /// null.
    /// </summary>
    public string Pos { get; private set; }
}
