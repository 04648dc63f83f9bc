/*
 * Battle argument for tutorial battles, serving as the normal, real-battle and defence argument at
 * once. The constructor stores the defence layouts, heroes, units, friend layouts, names, levels,
 * and the home and castle nodes it is given. Every other member returns a fixed value. A tutorial
 * therefore has no wall, resource nodes, stories, employee, gold, food or energy, no sync, a zero
 * time limit and a zero random seed.
 */
using System.Collections.Generic;
using GameData;

public class TutorialsBattleArg : IBattleArg, IRealBattleArg, IBattleDefArg
{
    public TutorialsBattleArg(
                    Dictionary<int, BattleNodeData> defItemsAhead, 
                    Dictionary<int, BattleNodeData> defItemsBack,
                    List<RedHeroData> heros,
                    List<BlackHeroData> units,

                    Dictionary<int, BattleNodeData> friendsAhead,
                    Dictionary<int, BattleNodeData> friendsBack,

                    string bgName,
                    string atkName,
                    string atkLv,
                    string defName,
                    string defLv,

                    BattleNodeData home,
                    BattleNodeData castal,
                    string cpid
        )
    {
        // The lists and dictionaries are kept by reference, so later changes by the caller show
        // through these properties.
        Cpid = cpid;
        Castal = castal;
        Home = home;
        FriendsBack = friendsBack;
        FriendsAhead = friendsAhead;
        DefItemsAhead = defItemsAhead;
        DefItemsBack = defItemsBack;
        Heros = heros;
        Units = units;
        BgName = bgName;
        AtkName = atkName;
        AtkLv = atkLv;
        DefName = defName;
        DefLv = defLv;
    }

    /// <summary>
    /// 不用
    /// </summary>
    public string Cpid
    {
        get;
        private set;
    }

    public EmBattleArgType ArgType
    {
        // Fixed to Tutorials for every instance.
        get { return EmBattleArgType.Tutorials; }
    }

    /// <summary>
    /// Constant 0, so every tutorial run gets the same value.
    /// </summary>
    public int RandomSeed
    {
        get { return 0; }
    }
    public string BackLevel
    {
        // The setter discards its value, so BackLevel always reads "Game_MapS1".
        get { return "Game_MapS1"; }
        set { }
    }
    public BattleNodeData Home
    {
        get;
        private set;
    }


    public BattleNodeData Wall
    {
        get { return null; }
    }


    public BattleNodeData Castal 
    { 
        get;
        private set;
    }



    public BattleNodeData ResGold
    {
        get { return null; }
    }

    public BattleNodeData ResFood
    {
        get { return null; }
    }

    public Dictionary<int, BattleNodeData> DefItemsAhead
    {
        get;
        private set;
    }

    public Dictionary<int, BattleNodeData> DefItemsBack
    {
        get;
        private set;
    }

    public DialogStory StartStorys
    {
        get { return null; }
    }

    public DialogStory EndStorys
    {
        get { return null; }
    }

    public List<RedHeroData> Heros 
    {
        get;
        private set;
    }

    public RedHeroData Employe
    {
        get { return null; }
    }

    public List<BlackHeroData> Units
    {
        get;
        private set;
    }

    public Dictionary<int, BattleNodeData> FriendsAhead
    {
        get;
        private set;
    }

    public Dictionary<int, BattleNodeData> FriendsBack
    {
        get;
        private set;
    }

    public string BgName
    {
        get;
        private set;
    }

    public int Gold
    {
        get { return 0; }
    }


    public int Food
    {
        get { return 0; }
    }

    public int Energy
    {
        get { return 0; }
    }

    public bool NeedSync
    {
        get { return false; }
    }

    public float LimitTime
    {
        get { return 0; }
    }

    public string AtkName
    {
        get;private set;
    }

    public string AtkLv
    {
        get;private set;
    }

    public string DefName
    {
        get;private set;
    }

    public string DefLv
    {
        get;private set;
    }

    /// <summary>
    /// The only member that can really change after construction, since BackLevel's setter is
    /// ignored.
    /// </summary>
    public bool IsWin { get; set; }
}
