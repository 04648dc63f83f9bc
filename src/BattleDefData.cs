using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A PvE stage's level file (Resources "Battle/&lt;stage id&gt;"): the enemy castle, the enemy
/// units, the friendly helpers ("cfgid" or "cfgid_level") and the stories told before and after.
/// </summary>
public class BattleDefData : ScriptableObject
{
    public BattleDefItem Castal;
    public List<BattleDefItem> Items = new List<BattleDefItem>();
    public string[] Friends = new string[0];
    public DialogStory StartStorys1;
    public DialogStory EndStorys1;
}
