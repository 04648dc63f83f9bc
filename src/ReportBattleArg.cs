/*
 * Serves a recorded PvP report as battle input. Almost every property forwards to the report's
 * stored argument, so Report and its Arg must be set before any of them is read. The return level
 * is fixed in the constructor, story dialogs are null, energy is zero, sync is off, and IsWin is a
 * plain stored flag.
 */
using System;
using System.Collections.Generic;

using GameData;

public class ReportBattleArg : IBattleArg, IBattleDefArg
{
    public PvPBattleReport Report = null;
    readonly string m_back;

    public ReportBattleArg(string back, PvPBattleReport report)
    {
        Report = report;
        m_back = back;
    }

    /// <summary>
    /// Every forwarding property goes through here, so a null Report or a report without Arg throws
    /// on first read.
    /// </summary>
    PVPBattleArg Arg
    {
        get { return Report.Arg; }
    }
    
    public EmBattleArgType ArgType
    {
        get { return Arg.ArgType; }
    }

    public int RandomSeed
    {
        get { return Arg.RandomSeed; }
    }

    public string BackLevel
    {
        get { return m_back; }
        // Writes are discarded, so the value given to the constructor always stands.
        set { }
    }

    public BattleNodeData Home
    {
        get { return Arg.Home; }
    }

    public BattleNodeData Wall
    {
        get { return Arg.Wall; }
    }

    public BattleNodeData Castal
    {
        get { return Arg.Castal; }
    }

    public BattleNodeData ResGold
    {
        get { return Arg.ResGold; }
    }

    public BattleNodeData ResFood
    {
        get { return Arg.ResFood; }
    }

    public Dictionary<int, BattleNodeData> DefItemsAhead
    {
        get { return Arg.DefItemsAhead; }
    }

    public Dictionary<int, BattleNodeData> DefItemsBack
    {
        get { return Arg.DefItemsBack; }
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
        get { return Arg.Heros; }
    }

    public RedHeroData Employe
    {
        get { return Arg.Employe; }
    }

    public List<BlackHeroData> Units
    {
        get { return Arg.Units; }
    }

    public Dictionary<int, BattleNodeData> FriendsAhead
    {
        get { return Arg.FriendsAhead; }
    }

    public Dictionary<int, BattleNodeData> FriendsBack
    {
        get { return Arg.FriendsBack; }
    }

    public string BgName
    {
        get { return Arg.BgName; }
    }

    public int Gold
    {
        get { return Arg.Gold; }
    }

    public int Food
    {
        get { return Arg.Food; }
    }

    public string Uid
    {
        get { return Arg.Uid; }
    }

    public Boolean IsWin { get; set; }

    /// <summary>
    /// Fixed at zero, whatever the recorded argument holds.
    /// </summary>
    public int Energy
    {
        get
        {
            return 0;
        }
    }

    public bool NeedSync
    {
        // Always false, unlike the values read from the recorded argument.
        get
        {
            return false;
        }
    }

    public float LimitTime
    {
        get
        {
            return Arg.LimitTime;
        }
    }

    public string AtkName
    {
        get
        {
            return Arg.AtkName;
        }
    }

    public string AtkLv
    {
        get
        {
            return Arg.AtkLv;
        }
    }

    public string DefName
    {
        get
        {
            return Arg.DefName;
        }
    }

    public string DefLv
    {
        get
        {
            return Arg.DefLv;
        }
    }
}
