using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;
using GameData;
using UnityEngine;
using Xunit;

/// <summary>League, legion, world boss (issue 20), played from the town.</summary>
public class LegionTests : IDisposable
{
    readonly TextWriter m_out = Console.Out;
    readonly StringWriter m_log = new StringWriter();

    public LegionTests()
    {
        Console.SetOut(TextWriter.Synchronized(m_log));
    }

    public void Dispose()
    {
        Console.SetOut(m_out);
    }

    /// <summary>The requests of that api sent so far.</summary>
    JsonNode[] Sent(string api)
    {
        return m_log.ToString().Split('\n').Where(l => l.StartsWith("EncryptMsg:"))
            .Select(l => JsonNode.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(l.Substring(11).Trim()))))
            .Where(r => (string)r["api"] == api).ToArray();
    }

    static string Word(string key) { return LocalizationManager.Instance.GATData.Get(key); }

    [Fact]
    public void TheLeagueScreenShowsTheLeagueOfTheReply()
    {
        string dir = PvPTests.CopyReplies();
        PvPTests.Set(dir, "GetLeagueInfo", "league.level", 3);
        PvPTests.Set(dir, "GetLeagueInfo", "league.member_count", 17);
        PvPTests.Set(dir, "GetLeagueInfo", "league.resource", 4200);
        using (var play = new Play(dir))
        {
            play.EnterTown();
            GameUIManager.Show(EmMainUIBtnFuncType.LeagueUi);
            Assert.True(play.Host.WaitUntil(() => play.Label("Lab_members") == "17"), "the league does not show");
            Assert.Equal("3", play.Label("Lab_level"));
            Assert.Equal("4200", play.Label("Lab_resource"));
        }
    }

    [Fact]
    public void TheLegionWarOutsideALeagueSaysSoAndAsksNothing()
    {
        using (var play = new Play())
        {
            play.EnterTown();
            Assert.Equal(string.Empty, PlayerData.RoleData.league_name);
            GameUIManager.Show(EmMainUIBtnFuncType.Legion);
            Assert.True(play.Host.WaitUntil(() => play.Host.Show().Split('\n').Any(l => l.StartsWith("[RiseWord]") && l.Contains(Word("GameUIManager.cs_1"))), 120));
            play.Host.Frames(30);
            Assert.Empty(Sent("GetLBInfo"));
            Assert.Equal(Const.TOWNLEVEL, Application.loadedLevelName);
        }
    }

    [Fact]
    public void TheWorldBossShowsItsKillerWhenGoneAndItsNameWhenThere()
    {
        string dir = PvPTests.CopyReplies();
        PvPTests.Set(dir, "GetWorldBossInit", "init.leave", 0);
        PvPTests.Set(dir, "GetWorldBossInit", "init.killer", "Ares");
        using (var play = new Play(dir))
        {
            play.EnterTown();
            GameUIManager.Show(EmMainUIBtnFuncType.WorldBoss);
            Assert.True(play.Host.WaitUntil(() => !string.IsNullOrEmpty(play.Label("LastBossKiller"))), "the world boss does not show");
            Assert.EndsWith("：Ares", play.Label("LastBossKiller"));
            Assert.False(play.Shown<WroldBossUIPanel>().Challenge.activeSelf);
        }
        dir = PvPTests.CopyReplies();
        PvPTests.Set(dir, "GetWorldBossInit", "init.leave", 600);
        using (var play = new Play(dir))
        {
            play.EnterTown();
            GameUIManager.Show(EmMainUIBtnFuncType.WorldBoss);
            Assert.True(play.Host.WaitUntil(() => play.Label("BossStateDes") == Word("WroldBossUIPanel.cs_11")), "the boss is not there");
            Assert.Equal(Word("WroldBossUIPanel.cs_12") + " ", play.Label("WorldBossName"));
            Assert.Equal(string.Empty, play.Label("LastBossKiller") ?? string.Empty);
        }
    }
}
