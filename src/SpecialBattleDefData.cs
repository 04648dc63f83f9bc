using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A special stage's level file (Resources "BattleSpecial/&lt;id&gt;"): fixed monsters by position and
/// random monsters placed behind them.
/// </summary>
public class SpecialBattleDefData : ScriptableObject
{
    public string ID;
    public List<BattleDefItem> Monsters = new List<BattleDefItem>();
    public List<BattleDefItem> RandomMonsters = new List<BattleDefItem>();
}
