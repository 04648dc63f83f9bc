using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;
using GameData;
using UnityEngine;
using Xunit;

/// <summary>League, legion, world boss (issue 20), played from the town.</summary>
public class LegionTests : RequestLog
{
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

    [Fact]
    public void TheLeaderSignsTheLeagueUpWhileTheSignUpRunsAndALowLeagueIsRefused()
    {
        string dir = PvPTests.CopyReplies();
        PvPTests.Set(dir, "Login", "role.league_name", "Wolves");
        PvPTests.Set(dir, "GetLBInfo", "league_level", 1);
        PvPTests.Set(dir, "GetLBInfo", "end_info", null);
        PvPTests.Set(dir, "GetLBInfo", "cmd_uid", "$uid");
        PvPTests.Set(dir, "GetLBInfo", "lastSceonds2Apply", 3600);
        using (var play = new Play(dir))
        {
            play.EnterTown();
            // a league below level 2 is told so
            GameUIManager.Show(EmMainUIBtnFuncType.Legion);
            Assert.True(play.Host.WaitUntil(() => play.Host.Show().Split('\n').Any(l => l.StartsWith("[RiseWord]") && l.Contains(Word("GameUIManager.cs_10"))), 120));
            Assert.Null(play.Shown<LegionSignUp>());

            PvPTests.Set(dir, "GetLBInfo", "league_level", 2);
            GameUIManager.Show(EmMainUIBtnFuncType.Legion);
            Assert.True(play.Host.WaitUntil(() => play.Shown<LegionSignUp>() != null && !string.IsNullOrEmpty(play.Label("LastTime"))), "the sign-up does not show");
            var panel = play.Shown<LegionSignUp>();
            Assert.True(panel.SignUp.activeSelf); // the leader (cmd_uid) may sign up
            Assert.Equal(MathHelp.SecondsToString(3600), play.Label("LastTime"));
            play.Click("LegionSignUp.OnSignUpClick");
            Assert.True(play.Host.WaitUntil(() => panel.HaveSigned.activeSelf, 120), "the sign-up is not done");
            Assert.Single(Sent("ApplyLB"));
            Assert.False(panel.SignUp.activeSelf);
        }
    }

    [Fact]
    public void TreasurePlunderRefreshesAllForFiveIngotsWhileTheEventRuns()
    {
        string dir = PvPTests.CopyReplies();
        PvPTests.Set(dir, "Enter", "activity", 1);
        PvPTests.Set(dir, "AllPreciousRefresh", "activity", 1);
        using (var play = new Play(dir))
        {
            play.EnterTown();
            GameUIManager.Show(EmMainUIBtnFuncType.Precious);
            Assert.True(play.Host.WaitUntil(() => Application.loadedLevelName == "Game_Precious" && Sent("Enter").Length == 1), "the plunder map does not open");
            play.Host.Frames(10);
            int ingot = PlayerData.Ingot;
            play.Click("PreciousMainControl.AllRes");
            Assert.True(play.Host.WaitUntil(() => play.Shown<BcWarUI>() != null && !string.IsNullOrEmpty(play.Label("Label"))), "no confirmation");
            play.Click("BcWarUI.OnConfirmBtnClick");
            Assert.True(play.Host.WaitUntil(() => PlayerData.Ingot != ingot), "the refresh is not paid");
            Assert.Single(Sent("AllPreciousRefresh"));
            Assert.Equal(ingot - 5, PlayerData.Ingot);
            Assert.True(play.Host.WaitUntil(() => Sent("Enter").Length == 2), "the map is not shown again");

            // with fewer than five ingots it is refused and nothing is sent
            PlayerData.Ingot = 4;
            play.Click("PreciousMainControl.AllRes");
            Assert.True(play.Host.WaitUntil(() => play.Shown<BcWarUI>() != null), "no confirmation");
            play.Click("BcWarUI.OnConfirmBtnClick");
            Assert.True(play.Host.WaitUntil(() => play.Host.Show().Contains(Word("PreciousMainControl.cs_6") + Word("PreciousMainControl.cs_3") + Word("PreciousMainControl.cs_7")), 120));
            Assert.Single(Sent("AllPreciousRefresh"));
            Assert.Equal(4, PlayerData.Ingot);
        }
    }

    [Fact]
    public void TheTreasureLogListsTheReplysEntriesNewestFirst()
    {
        string dir = PvPTests.CopyReplies();
        PvPTests.Set(dir, "Enter", "activity", 1);
        using (var play = new Play(dir))
        {
            play.EnterTown();
            GameUIManager.Show(EmMainUIBtnFuncType.Precious);
            Assert.True(play.Host.WaitUntil(() => Application.loadedLevelName == "Game_Precious" && Sent("Enter").Length == 1), "the plunder map does not open");
            var log = PvPTests.Reply("Log", dir)["log"].AsArray().OrderByDescending(l => (int)l["time"]).ToList();
            play.Click("PreciousMainControl.Log");
            Assert.True(play.Host.WaitUntil(() => play.Shown<LegionLable>() != null), "the log does not show");
            var rows = EngineHost.AllObjects.Where(o => o != null && o.activeInHierarchy)
                .SelectMany(o => o.GetComponents<Component>().OfType<LegionLable>()).Where(r => r.Label != null && r.Label.text != null).ToList();
            Assert.Equal(log.Count(l => new[] { "1", "0", "-1" }.Contains((string)l["state"])), rows.Count);
            // the newest entry (state 0: one's hold ended) first, with its income; then the taken site with its rival
            Assert.Contains((string)log[0]["income"], rows[0].Label.text);
            Assert.Contains((string)log[1]["rival_name"], rows[1].Label.text);
            Assert.Contains(Word("LegionCompeteForRecord.cs_0") + "LV." + log[1]["resource_id"], rows[1].Label.text);
        }
    }
}
