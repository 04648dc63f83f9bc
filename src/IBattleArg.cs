using System.Collections.Generic;
using GameData;

/// <summary>
/// Everything a battle level needs to build one fight: both sides' units and buildings, the
/// backdrop, the names shown, the limits, and where to go back to afterwards. IsWin is written by
/// the battle when it ends.
/// </summary>
public interface IBattleArg
{
    EmBattleArgType ArgType { get; }
    int RandomSeed { get; }
    string BackLevel { get; set; }
    BattleNodeData Home { get; }
    BattleNodeData Wall { get; }
    BattleNodeData Castal { get; }
    BattleNodeData ResGold { get; }
    BattleNodeData ResFood { get; }
    Dictionary<int, BattleNodeData> DefItemsAhead { get; }
    Dictionary<int, BattleNodeData> DefItemsBack { get; }
    DialogStory StartStorys { get; }
    DialogStory EndStorys { get; }
    List<RedHeroData> Heros { get; }
    RedHeroData Employe { get; }
    List<BlackHeroData> Units { get; }
    Dictionary<int, BattleNodeData> FriendsAhead { get; }
    Dictionary<int, BattleNodeData> FriendsBack { get; }
    string BgName { get; }
    int Gold { get; }
    int Food { get; }
    int Energy { get; }
    bool NeedSync { get; }
    float LimitTime { get; }
    string AtkName { get; }
    string AtkLv { get; }
    string DefName { get; }
    string DefLv { get; }
    bool IsWin { get; set; }
}
