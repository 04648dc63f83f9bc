using System.Collections.Generic;
using GameData;

/// <summary>
/// What the arguments of the game's own battles share: each part of IBattleArg as a property that a
/// battle's constructor sets; a part it leaves unset is empty (null, 0, false). The properties can
/// be set from outside too, as a saved PvP report is read back (PvPBattleReport).
/// </summary>
public abstract class BattleArgBase : IBattleArg, IRealBattleArg, IBattleDefArg
{
    public abstract EmBattleArgType ArgType { get; }
    public int RandomSeed { get; set; }
    public string BackLevel { get; set; }
    public BattleNodeData Home { get; set; }
    public BattleNodeData Wall { get; set; }
    public BattleNodeData Castal { get; set; }
    public BattleNodeData ResGold { get; set; }
    public BattleNodeData ResFood { get; set; }
    public Dictionary<int, BattleNodeData> DefItemsAhead { get; set; }
    public Dictionary<int, BattleNodeData> DefItemsBack { get; set; }
    public DialogStory StartStorys { get; set; }
    public DialogStory EndStorys { get; set; }
    public List<RedHeroData> Heros { get; set; }
    public RedHeroData Employe { get; set; }
    public List<BlackHeroData> Units { get; set; }
    public Dictionary<int, BattleNodeData> FriendsAhead { get; set; }
    public Dictionary<int, BattleNodeData> FriendsBack { get; set; }
    public string BgName { get; set; }
    public int Gold { get; set; }
    public int Food { get; set; }
    public int Energy { get; set; }

    /// <summary>
    /// Whether the units used are reported to the server.
    /// </summary>
    public bool NeedSync { get; set; }

    public float LimitTime { get; set; }
    public string AtkName { get; set; }
    public string AtkLv { get; set; }
    public string DefName { get; set; }
    public string DefLv { get; set; }
    public bool IsWin { get; set; }
}
