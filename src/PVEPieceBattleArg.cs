/*
 * Carries the setup of a hero-piece stage into battle. The constructor passes every stage value
 * unchanged to PVEBattleArg, with the PvE type fixed to EmPVEType.Piece, and keeps the piece type
 * and star as strings that cannot change once built.
 */
using System.Collections.Generic;
using GameData;

/// <summary>
/// A hero-piece stage: fought like a PvE stage; PieceType and Star say which piece reward it is.
/// </summary>
public class PVEPieceBattleArg : PVEBattleArg
{
    public PVEPieceBattleArg(string childID, string backLevel, BattleNodeData home, BattleNodeData castal,
        Dictionary<int, BattleNodeData> defItemsAhead, Dictionary<int, BattleNodeData> defItemsBack,
        Dictionary<int, BattleNodeData> friendsAhead, Dictionary<int, BattleNodeData> friendsBack,
        DialogStory startStorys, DialogStory endStorys, string bgName, string defLv, int energy, float bestTime,
        List<RedHeroData> heros, RedHeroData employe, List<BlackHeroData> units, string atkName, string atkLv,
        string pieceType, string star)
        : base(childID, backLevel, home, castal, defItemsAhead, defItemsBack, friendsAhead, friendsBack,
            startStorys, endStorys, bgName, defLv, energy, bestTime, EmPVEType.Piece, heros, employe, units,
            atkName, atkLv)
    {
        // Both values are stored as given, with no parsing or check, so a null or empty piece type
        // or star passes straight through.
        PieceType = pieceType;
        Star = star;
    }

    public string PieceType { get; private set; }
    public string Star { get; private set; }
}
