/*
 * Tests that drive the game from the town into the league, legion war, world boss and treasure
 * plunder screens, and check what each one shows and sends. Each test starts from a fresh
 * CopyReplies directory of canned replies, patches chosen fields with PvPTests.Set, and opens a
 * Play session on it. Assertions read labels on the shown panels, the requests recorded by the
 * RequestLog base through Sent, and the PlayerData balances. Waits go through Host.WaitUntil, with
 * a frame limit where the default is too short. WarReplies and EnterWar build the shared war state
 * used by the later tests: Wolves against Bears, with Bears holding city 1.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;
using GameData;
using UnityEngine;
using Xunit;

/// <summary>League, legion, world boss, played from the town.</summary>
public class LegionTests : RequestLog
{
    /// <summary>
    /// Patches three GetLeagueInfo fields to distinct values so each label can be matched to its
    /// own field. Waiting on the member count covers the reply's round trip, and the level and
    /// resource labels are read only after it.
    /// </summary>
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

    /// <summary>
    /// The default replies leave league_name empty, which the first assertion checks. Opening the
    /// legion must then give a message, with no GetLBInfo request and no scene switch.
    /// </summary>
    [Fact]
    public void TheLegionWarOutsideALeagueSaysSoAndAsksNothing()
    {
        using (var play = new Play())
        {
            play.EnterTown();
            Assert.Equal(string.Empty, PlayerData.RoleData.league_name);
            GameUIManager.Show(EmMainUIBtnFuncType.Legion);
            Assert.True(play.Says(Play.Word("GameUIManager.cs_1")));
            // Thirty frames give a stray GetLBInfo request time to be logged before the empty
            // check. The loaded level still being the town shows the scene never changed.
            play.Host.Frames(30);
            Assert.Empty(Sent("GetLBInfo"));
            Assert.Equal(Const.TOWNLEVEL, Application.loadedLevelName);
        }
    }

    /// <summary>
    /// Runs two sessions on differently patched replies. A leave of 0 is the gone boss: the killer
    /// label ends with a full-width colon and the killer's name, and the challenge button is
    /// hidden.
    /// </summary>
    [Fact]
    public void TheWorldBossShowsItsKillerWhenGoneItsNameWhenThereAndNeedsTenIngotsToInspire()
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
        // A leave of 600 is the boss still there. gold_bond 5 in the login reply is what
        // PlayerData.Ingot reads, as this session's last assertion confirms.
        PvPTests.Set(dir, "GetWorldBossInit", "init.leave", 600);
        PvPTests.Set(dir, "GetWorldBossInit", "init.times", 3);
        PvPTests.Set(dir, "Login", "role.gold_bond", 5);
        using (var play = new Play(dir))
        {
            play.EnterTown();
            GameUIManager.Show(EmMainUIBtnFuncType.WorldBoss);
            Assert.True(play.Host.WaitUntil(() => play.Label("BossStateDes") == Play.Word("WroldBossUIPanel.cs_11")), "the boss is not there");
            Assert.Equal(Play.Word("WroldBossUIPanel.cs_12") + " ", play.Label("WorldBossName"));
            // The null-coalescing fallback makes a missing label count the same as an empty one.
            Assert.Equal(string.Empty, play.Label("LastBossKiller") ?? string.Empty);
            // 5 ingots, enough gold: the inspire's 10 ingots are short, recharge is offered and nothing is sent
            play.Click("WroldBossUIPanel.InspireClick");
            // The recharge prompt is two words joined by a newline in Lab_des.
            Assert.Equal(Play.Word("BuyFoodPanel.cs_2") + "\n" + Play.Word("BuyFoodPanel.cs_3"), play.Label("Lab_des"));
            Assert.Empty(Sent("GetWorldBossInspire"));
            Assert.Equal(5, PlayerData.Ingot);
        }
    }

    /// <summary>
    /// coolTime 30 gives a cooldown for the clear button to buy off. The expected ranking rows come
    /// from reading the same canned GetWorldBossRank reply that the panel receives.
    /// </summary>
    [Fact]
    public void TheWorldBossRankingListsTheReplysDamageAndTheCooldownIsBoughtOff()
    {
        string dir = PvPTests.CopyReplies();
        PvPTests.Set(dir, "GetWorldBossInit", "init.leave", 600);
        PvPTests.Set(dir, "GetWorldBossInit", "init.coolTime", 30);
        using (var play = new Play(dir))
        {
            play.EnterTown();
            GameUIManager.Show(EmMainUIBtnFuncType.WorldBoss);
            Assert.True(play.Host.WaitUntil(() => play.Label("BossStateDes") == Play.Word("WroldBossUIPanel.cs_11")), "the boss is not there");
            play.Click("WroldBossUIPanel.ViewRankClick");
            var ranks = Play.Reply("GetWorldBossRank", dir)["ranks"].AsArray();
            // The wait ends only once the grid has one child for each ranked entry of the reply,
            // so every row is built.
            Assert.True(play.Host.WaitUntil(() => play.Shown<WroldBossPartUI>() != null
                && play.Shown<WroldBossPartUI>().RankGrid.transform.childCount == ranks.Count), "the ranking does not show");
            // a row of rank, name and damage for each ranked player of the reply
            Assert.Equal((string)ranks[1]["r_name"], play.Label("2/Lab_name"));
            Assert.Equal("2", play.Label("2/Lab_rank"));
            Assert.Equal(ranks[1]["hurt"].ToString(), play.Label("2/Lab_hurt"));
            // With these replies the player's own rank label holds a dash.
            Assert.Equal("-", play.Label("Lab_myRank"));
            play.Click("WroldBossPartUI.OnCloseClick");

            // The balance is taken before the clear so that the drop can be compared to
            // ClearCoolCost.
            int ingot = PlayerData.Ingot;
            play.Host.Frames(31);
            play.Click("WroldBossUIPanel.ClearWBCoolTimeClick");
            // The confirm text is ClearCoolCost formatted into a word with string.Format, so
            // changing that constant moves both the prompt and the expected ingot drop.
            Assert.Equal(string.Format(Play.Word("WroldBossPartUI.cs_0"), WroldBossPartUI.ClearCoolCost), play.Label("Lab_confirm"));
            play.Click("WroldBossPartUI.OnConfirmClick");
            Assert.True(play.Host.WaitUntil(() => PlayerData.Ingot == ingot - WroldBossPartUI.ClearCoolCost), "the cooldown is not bought off");
            // After the clear exactly one ClearWorldBossCool is on record, and the panel's own
            // copy of the init data has its coolTime set to zero.
            Assert.Single(Sent("ClearWorldBossCool"));
            Assert.Equal(0, play.Shown<WroldBossUIPanel>().WBInitData.init.coolTime);
        }
    }

    /// <summary>
    /// league_level 1 is refused first. end_info null keeps the war unfinished, so the sign-up
    /// panel opens rather than the statistics panel, and lastSceonds2Apply 3600 is the time left to
    /// apply.
    /// </summary>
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
            Assert.True(play.Says(Play.Word("GameUIManager.cs_10")));
            Assert.Null(play.Shown<LegionSignUp>());

            // The reply is patched mid-session and the legion is opened again. At level 2 the same
            // request now leads to the sign-up panel.
            PvPTests.Set(dir, "GetLBInfo", "league_level", 2);
            GameUIManager.Show(EmMainUIBtnFuncType.Legion);
            Assert.True(play.Host.WaitUntil(() => play.Shown<LegionSignUp>() != null && !string.IsNullOrEmpty(play.Label("LastTime"))), "the sign-up does not show");
            var panel = play.Shown<LegionSignUp>();
            Assert.True(panel.SignUp.activeSelf); // the leader (cmd_uid) may sign up
            // The countdown label is the 3600 seconds passed through MathHelp.SecondsToString.
            Assert.Equal(MathHelp.SecondsToString(3600), play.Label("LastTime"));
            play.Click("LegionSignUp.OnSignUpClick");
            // The sign-up may take up to 120 frames. Afterwards one ApplyLB is on record, and the
            // sign-up button gives way to the signed marker.
            Assert.True(play.Host.WaitUntil(() => panel.HaveSigned.activeSelf, 120), "the sign-up is not done");
            Assert.Single(Sent("ApplyLB"));
            Assert.False(panel.SignUp.activeSelf);
        }
    }

    [Fact]
    public void TreasurePlunderRefreshesAllForFiveIngotsWhileTheEventRuns()
    {
        string dir = PvPTests.CopyReplies();
        // activity 1 is set in both the Enter and the AllPreciousRefresh replies, so the event
        // counts as running.
        PvPTests.Set(dir, "Enter", "activity", 1);
        PvPTests.Set(dir, "AllPreciousRefresh", "activity", 1);
        using (var play = new Play(dir))
        {
            play.EnterTown();
            GameUIManager.Show(EmMainUIBtnFuncType.Precious);
            // Opening plunder switches to the Game_Precious scene and sends Enter exactly once.
            // Ten frames then pass before the first click.
            Assert.True(play.Host.WaitUntil(() => Application.loadedLevelName == "Game_Precious" && Sent("Enter").Length == 1), "the plunder map does not open");
            play.Host.Frames(10);
            int ingot = PlayerData.Ingot;
            play.Click("PreciousMainControl.AllRes");
            Assert.True(play.Host.WaitUntil(() => play.Shown<BcWarUI>() != null && !string.IsNullOrEmpty(play.Label("Label"))), "no confirmation");
            play.Click("BcWarUI.OnConfirmBtnClick");
            // The ingot change marks the refresh reply as handled. The exact drop must be five,
            // with one AllPreciousRefresh on record.
            Assert.True(play.Host.WaitUntil(() => PlayerData.Ingot != ingot), "the refresh is not paid");
            Assert.Single(Sent("AllPreciousRefresh"));
            Assert.Equal(ingot - 5, PlayerData.Ingot);
            // A successful refresh is followed by a second Enter, which shows the map again.
            Assert.True(play.Host.WaitUntil(() => Sent("Enter").Length == 2), "the map is not shown again");

            // with fewer than five ingots it is refused and nothing is sent
            PlayerData.Ingot = 4;
            // The balance was set straight on PlayerData, not through a reply, so four ingots is
            // one short of the price.
            play.Click("PreciousMainControl.AllRes");
            Assert.True(play.Host.WaitUntil(() => play.Shown<BcWarUI>() != null), "no confirmation");
            play.Click("BcWarUI.OnConfirmBtnClick");
            // The refusal is three words run together and must appear within 120 frames. The
            // request count staying at one shows the second attempt was never sent.
            Assert.True(play.Host.WaitUntil(() => play.Host.Show().Contains(Play.Word("PreciousMainControl.cs_6") + Play.Word("PreciousMainControl.cs_3") + Play.Word("PreciousMainControl.cs_7")), 120));
            Assert.Single(Sent("AllPreciousRefresh"));
            Assert.Equal(4, PlayerData.Ingot);
        }
    }

    /// <summary>
    /// Moves the process time zone to Tokyo, nine hours east of UTC. ConvertDateTimeInt must still
    /// give 0 for 06:00 with argument 0 and for 23:59:59 with argument 1 of the local day.
    /// </summary>
    [Fact]
    public void TheTreasureMapsSwitchTimesAreTheDevicesOwnHours()
    {
        // on a device nine hours east of UTC, 06:00 and 23:59:59 there are still the boundaries
        string zone = Environment.GetEnvironmentVariable("TZ");
        Environment.SetEnvironmentVariable("TZ", "Asia/Tokyo");
        // ClearCachedData drops the cached culture and time zone data, so DateTime.Now below is
        // computed in the new zone.
        System.Globalization.CultureInfo.CurrentCulture.ClearCachedData();
        try
        {
            // Both times are built from today's local midnight, so they are device hours, not UTC
            // hours.
            DateTime today = DateTime.Now.Date;
            Assert.Equal(0, PreciousMainControl.ConvertDateTimeInt(today.AddHours(6), 0));
            Assert.Equal(0, PreciousMainControl.ConvertDateTimeInt(today.Add(new TimeSpan(23, 59, 59)), 1));
        }
        finally
        {
            // The previous TZ is put back even when an assertion fails. A null value removes the
            // variable, so a zone that was unset is unset again.
            Environment.SetEnvironmentVariable("TZ", zone);
            System.Globalization.CultureInfo.CurrentCulture.ClearCachedData();
        }
    }

    [Fact]
    public void TheTreasureLogListsTheReplysEntriesNewestFirst()
    {
        // Only the Enter reply is patched here; the expected log rows are read from the canned Log
        // reply.
        string dir = PvPTests.CopyReplies();
        PvPTests.Set(dir, "Enter", "activity", 1);
        using (var play = new Play(dir))
        {
            play.EnterTown();
            GameUIManager.Show(EmMainUIBtnFuncType.Precious);
            Assert.True(play.Host.WaitUntil(() => Application.loadedLevelName == "Game_Precious" && Sent("Enter").Length == 1), "the plunder map does not open");
            // The Log reply is sorted by time, newest first, to give the order the rows should
            // appear in.
            var log = Play.Reply("Log", dir)["log"].AsArray().OrderByDescending(l => (int)l["time"]).ToList();
            play.Click("PreciousMainControl.Log");
            Assert.True(play.Host.WaitUntil(() => play.Shown<LegionLable>() != null), "the log does not show");
            // Rows are gathered like All<LegionLable>, with a further filter that leaves out
            // components without label text.
            var rows = EngineHost.AllObjects.Where(o => o != null && o.activeInHierarchy)
                .SelectMany(o => o.GetComponents<Component>().OfType<LegionLable>()).Where(r => r.Label != null && r.Label.text != null).ToList();
            // Only entries with state 1, 0 or -1 make a row. Any other state in the reply is
            // dropped, so the row count is compared with that filtered number.
            Assert.Equal(log.Count(l => new[] { "1", "0", "-1" }.Contains((string)l["state"])), rows.Count);
            // the newest entry (state 0: one's hold ended) first, with its income; then the taken site with its rival
            Assert.Contains((string)log[0]["income"], rows[0].Label.text);
            // The second row's text holds the rival's name and a resource level, built from a
            // word, LV. and the resource_id.
            Assert.Contains((string)log[1]["rival_name"], rows[1].Label.text);
            Assert.Contains(Play.Word("LegionCompeteForRecord.cs_0") + "LV." + log[1]["resource_id"], rows[1].Label.text);
        }
    }

    /// <summary>
    /// Replaces every single quote with a double quote before parsing, so JSON can be written
    /// inline without escapes: {'a':1} becomes {"a":1}. Values passed through it must not contain
    /// an apostrophe.
    /// </summary>
    static JsonNode J(string json) { return JsonNode.Parse(json.Replace('\'', '"')); }

    /// <summary>
    /// Collects every component of type T on active objects, skipping null entries. The result
    /// keeps EngineHost.AllObjects order, and the tests that index rows take that order as display
    /// order.
    /// </summary>
    static List<T> All<T>() where T : Component
    {
        return EngineHost.AllObjects.Where(o => o != null && o.activeInHierarchy).SelectMany(o => o.GetComponents<Component>().OfType<T>()).ToList();
    }

    /// <summary>Replies in which the league Wolves has signed up and its war with Bears runs; Bears hold city 1.</summary>
    static string WarReplies()
    {
        // Builds the replies for a running war. The login puts the player in Wolves, and GetLBInfo
        // gets 600 seconds left, Bears as target, and null end and self info so no finished-war
        // screen shows.
        string dir = PvPTests.CopyReplies();
        PvPTests.Set(dir, "Login", "role.league_name", "Wolves");
        var cities = new JsonObject();
        // Cities are keyed 1 to 9 as strings. Only city 1 has an occupying league, Bears, with six
        // successful defences; the others are empty, with zero.
        for (int i = 1; i <= 9; i++)
        {
            cities[i.ToString()] = J("{'occupied_uid':'','occupied_league':'" + (i == 1 ? "Bears" : "") + "','def_suc_count':'" + (i == 1 ? 6 : 0) + "'}");
        }
        // The tuple array relies on JsonNode's implicit conversions from int, bool and string. The
        // null entries hand Set a null node.
        foreach (var (key, value) in new (string, JsonNode)[] { ("lastSceonds2End", 600), ("applyCount", 2), ("isApply", true),
            ("target_name", "Bears"), ("end_info", null), ("self_info", null), ("allOccupied", cities) })
        {
            PvPTests.Set(dir, "GetLBInfo", key, value);
        }
        return dir;
    }

    /// <summary>From the town into the running war.</summary>
    static void EnterWar(Play play)
    {
        play.EnterTown();
        GameUIManager.Show(EmMainUIBtnFuncType.Legion);
        // Up to 6000 frames are allowed for the scene to load and for the rival's name to show on
        // the right side.
        Assert.True(play.Host.WaitUntil(() => Application.loadedLevelName == "Game_Legion" && play.Label("RightName") == "Bears", 6000), "the war does not show");
    }

    /// <summary>
    /// City 1 is reported held by Bears, with an empty defending formation and one building at
    /// level 1. The post-battle reply carries the rewards as strings.
    /// </summary>
    [Fact]
    public void ACityOfTheRivalLeagueShowsItsHolderAndIsFoughtForItsReward()
    {
        string dir = WarReplies();
        PvPTests.Set(dir, "GetBattleTargetinfo", "occupiedData.occupied_league", "Bears");
        PvPTests.Set(dir, "GetBattleTargetinfo", "formation.targetFormation", "{\"WallOff\":0,\"blackheros\":[],\"redheros\":[]}");
        PvPTests.Set(dir, "GetBattleTargetinfo", "formation.build_levels", new JsonObject { ["101001"] = 1 });
        PvPTests.Set(dir, "LegionBattlePost", "rwd_gold", "300");
        PvPTests.Set(dir, "LegionBattlePost", "rwd_wine", "200");
        PvPTests.Set(dir, "LegionBattlePost", "rwd_contribute", "15");
        using (var play = new Play(dir))
        {
            EnterWar(play);
            // City objects are named by index, and the target info request carries that index as
            // its key.
            play.Click("1");
            Assert.True(play.Host.WaitUntil(() => play.Shown<LegionCity>() != null && play.Label("LegionName") == "Bears"), "the city does not show");
            Assert.Equal("1", (string)Sent("GetBattleTargetinfo")[0]["key"]);
            Assert.Equal(Play.Word("LegionCity.cs_0"), play.Label("CityName"));
            Assert.StartsWith("3", play.Label("PointsOccupation")); // the first two cities are worth three
            play.Click("LegionCity.OnAttack");
            Assert.True(play.Host.WaitUntil(() => play.Shown<PlunderControl>() != null), "no battle set-up");
            // Gold and food are taken before the battle, because the wine reward is credited to
            // PlayerData.Food.
            int gold = PlayerData.Gold, food = PlayerData.Food;
            play.Click("PlunderControl.OnAttackClick");
            Assert.True(play.Host.WaitUntil(() => Application.loadedLevelName == Const.BATTLELEVEL && play.Label("Lab_defName") != null, 900), "the battle does not start");
            // Giving up still leads to the legion result screen, showing the patched contribution
            // of 15.
            play.Click("BattleUIPanel.OnGiveUpBtnClick");
            Assert.True(play.Host.WaitUntil(() => play.Shown<LegionReward>() != null && play.Label("LegionContribution") == "15", 900), "no legion result");
            Assert.Equal(Play.Word("LegionReward.cs_0"), play.Label("City"));
            Assert.Equal(gold + 300, PlayerData.Gold);
            Assert.Equal(food + 200, PlayerData.Food);
            play.Click("LegionReward.OnPlaneClose");
            // Closing the result goes back to the war scene rather than the town.
            Assert.True(play.Host.WaitUntil(() => Application.loadedLevelName == "Game_Legion"), "no way back to the war");
        }
    }

    [Fact]
    public void TheWarAsksForItsFightLogOnceTheRivalIsKnownAndShowsBothScores()
    {
        string dir = WarReplies();
        // The jfinfo scores are keyed by league name. The left side gets the player's own league,
        // Wolves with 12, and the right side the rival, Bears with 7.
        PvPTests.Set(dir, "GetFightLog", "jfinfo", J("{'Wolves':12,'Bears':7}"));
        using (var play = new Play(dir))
        {
            play.EnterTown();
            GameUIManager.Show(EmMainUIBtnFuncType.Legion);
            // The log's scores are read by the rival's name, which the league info brings: the log is asked for after it.
            Assert.True(play.Host.WaitUntil(() => Sent("GetFightLog").Length > 0, 6000), "no fight log asked for");
            Assert.Equal("Bears", play.Label("RightName"));
            Assert.True(play.Host.WaitUntil(() => play.Label("LeftNum") == "12" && play.Label("RightNum") == "7"), "the scores do not show");
        }
    }

    [Fact]
    public void TheWarRecordListsTakenCitiesAndGuardTitlesNewestFirst()
    {
        // Three log entries with rising time_op: Ares of Wolves, type 1 and result 1, on city 2;
        // Bo of Bears, type 2 with def_suc_count 5, on city 3; and Cy, type 1 and result 0, on
        // city 4.
        string dir = WarReplies();
        PvPTests.Set(dir, "GetFightLog", "fightlogs", J(
            "[{'op_name':'Ares','op_lname':'Wolves','target_r_name':'','index':2,'type':1,'result':1,'def_suc_count':0,'time_op':100}," +
            "{'op_name':'Bo','op_lname':'Bears','target_r_name':'','index':3,'type':2,'result':0,'def_suc_count':5,'time_op':200}," +
            "{'op_name':'Cy','op_lname':'Bears','target_r_name':'','index':4,'type':1,'result':0,'def_suc_count':0,'time_op':300}]"));
        using (var play = new Play(dir))
        {
            EnterWar(play);
            // The rule panel is opened and checked before the record button is clicked.
            play.Click("LegionMain.ShowRule");
            Assert.True(play.Host.WaitUntil(() => play.Shown<LgeionRule>() != null), "the rule does not show");
            play.Click("LegionMain.OnFightLogClick");
            Assert.True(play.Host.WaitUntil(() => play.Shown<LegionLable>() != null), "the record does not show");
            var rows = All<LegionLable>().Where(r => r.Label != null && r.Label.text != null).ToList();
            Assert.Equal(2, rows.Count); // a failed attack is not listed
            // Newest first: Bo at time 200 leads and Ares at time 100 follows, each row with its
            // own record word.
            Assert.Contains("Bo", rows[0].Label.text);
            Assert.Contains(Play.Word("LegionCompeteForRecord.cs_37"), rows[0].Label.text);
            Assert.Contains("Ares", rows[1].Label.text);
            Assert.Contains(Play.Word("LegionCompeteForRecord.cs_44"), rows[1].Label.text);
        }
    }

    [Fact]
    public void AnEndedWarShowsBothLeaguesScoresAndRewards()
    {
        string dir = PvPTests.CopyReplies();
        PvPTests.Set(dir, "Login", "role.league_name", "Wolves");
        PvPTests.Set(dir, "GetLBInfo", "league_level", 2);
        // A non-null end_info that holds both leagues, keyed by name, makes the legion button open
        // the statistics panel instead of the war.
        PvPTests.Set(dir, "GetLBInfo", "end_info", J(
            "{'Wolves':{'m_count':'4','jf':'25','atk_count':'9','league_name':'Wolves','l_exp':120}," +
            "'Bears':{'m_count':'5','jf':'30','atk_count':'11','league_name':'Bears','l_exp':80}}"));
        using (var play = new Play(dir))
        {
            play.EnterTown();
            GameUIManager.Show(EmMainUIBtnFuncType.Legion);
            Assert.True(play.Host.WaitUntil(() => play.Shown<LegionBattleStatics>() != null && play.Label("EnemyLegionName") == "Bears"), "the statistics do not show");
            Assert.Equal("25", play.Label("MyLegionIntegration"));
            Assert.Equal("30", play.Label("EnemyLegionIntegration"));
            // The reward label is a word followed by + and the own league's l_exp.
            Assert.Equal(Play.Word("LegionBattleStatics.cs_0") + "+120", play.Label("MyLegionReward"));
            Assert.Equal("CombatStatistics03", play.Shown<LegionBattleStatics>().MyResults.spriteName); // fewer points: lost
        }
    }

    [Fact]
    public void TheWorldBossIsInspiredForTenIngotsUpToFiveTimesAndFoughtForADamageReport()
    {
        // Three challenges left and a boss that is present let the inspire go through. The battle
        // post reply carries 500 gold and 30 wine.
        string dir = PvPTests.CopyReplies();
        PvPTests.Set(dir, "GetWorldBossInit", "init.leave", 600);
        PvPTests.Set(dir, "GetWorldBossInit", "init.times", 3);
        PvPTests.Set(dir, "GetWorldBossInspire", "buff_id", "11065");
        PvPTests.Set(dir, "BossBattlePost", "reward.gold", 500);
        PvPTests.Set(dir, "BossBattlePost", "reward.wine", 30);
        using (var play = new Play(dir))
        {
            play.EnterTown();
            GameUIManager.Show(EmMainUIBtnFuncType.WorldBoss);
            Assert.True(play.Host.WaitUntil(() => play.Label("TodayLeftTimes") == Play.Word("WroldBossUIPanel.cs_13") + "3"), "the boss is not there");
            int ingot = PlayerData.Ingot, gold = PlayerData.Gold, food = PlayerData.Food;
            play.Click("WroldBossUIPanel.InspireClick");
            // The inspire costs 10 ingots, and the effect text shown for buff 11065 is 40%.
            Assert.True(play.Host.WaitUntil(() => play.Label("InspireEffectText") == "40%"), "no inspire");
            Assert.Equal(ingot - 10, PlayerData.Ingot);

            play.Click("WroldBossUIPanel.GoToWBChallegeClick");
            Assert.True(play.Host.WaitUntil(() => play.Shown<PlunderControl>() != null), "no battle set-up");
            play.Click("PlunderControl.OnAttackClick");
            Assert.True(play.Host.WaitUntil(() => Application.loadedLevelName == Const.BATTLELEVEL && play.Label("Lab_defName") != null, 900), "the battle does not start");
            var field = play.Shown<BattleField>();
            play.Click("BattleUI.StartBattle");
            // Nodes with IsLeft false are the boss side. The wait allows up to 3000 frames and
            // ends at the first hit, so there is damage to report.
            Assert.True(play.Host.WaitUntil(() => field.Nodes.Any(n => n != null && !n.IsLeft && (int)n.Hp < (int)n.HpMax), 3000), "the boss is not hit");
            play.Click("BattleUIPanel.OnGiveUpBtnClick");
            Assert.True(play.Host.WaitUntil(() => play.Shown<BossReward>() != null && play.Label("Lab_money") == "500", 900), "no boss result");
            // Damage is each boss-side node's maximum hp minus its remaining hp floored at zero. A
            // node with HpMax 1000 left at -50 counts 1000, not 1050, and the sum must equal
            // Lab_dmg.
            int dmg = field.Nodes.Where(n => n != null && !n.IsLeft).Sum(n => (int)n.HpMax - Math.Max(0, (int)n.Hp));
            Assert.Equal(dmg.ToString(), play.Label("Lab_dmg"));
            // the reward shown reaches the player's gold and wine
            Assert.Equal((gold + 500, food + 30), (PlayerData.Gold, PlayerData.Food));
            play.Click("BossReward.OnOkClick");
            // OK leads back to the town main panel.
            Assert.True(play.Host.WaitUntil(() => play.Shown<TownMainUIPanel2>() != null), "no way back");

            // a sixth inspire, and one with no challenge left, are refused unsent and unpaid
            ingot = PlayerData.Ingot;
            // The balance is taken after the battle. Patching buffTimes to 5 with buff 11068,
            // shown as 100%, puts the panel at the inspire limit.
            PvPTests.Set(dir, "GetWorldBossInit", "init.buffTimes", 5);
            PvPTests.Set(dir, "GetWorldBossInit", "init.buff_id", "11068");
            GameUIManager.Show(EmMainUIBtnFuncType.WorldBoss);
            Assert.True(play.Host.WaitUntil(() => play.Label("InspireEffectText") == "100%"));
            play.Click("WroldBossUIPanel.InspireClick");
            // The limit message must appear within 120 frames.
            Assert.True(play.Host.WaitUntil(() => play.Host.Show().Contains("鼓舞の上限"), 120), "five inspires are not the limit");
            play.Click("WroldBossUIPanel.OnClose");
            // With zero challenges left the inspire is refused with another message. Only the
            // first inspire request stays on record, and the balance keeps its post-battle value.
            PvPTests.Set(dir, "GetWorldBossInit", "init.times", 0);
            GameUIManager.Show(EmMainUIBtnFuncType.WorldBoss);
            Assert.True(play.Host.WaitUntil(() => play.Label("TodayLeftTimes") == Play.Word("WroldBossUIPanel.cs_13") + "0"));
            play.Click("WroldBossUIPanel.InspireClick");
            Assert.True(play.Host.WaitUntil(() => play.Host.Show().Contains(Play.Word("WroldBossUIPanel.cs_30")), 120), "an inspire with no challenge left");
            Assert.Single(Sent("GetWorldBossInspire"));
            Assert.Equal(ingot, PlayerData.Ingot);
        }
    }

    [Fact]
    public void TheWarSituationListsEachMembersAttacksAndCityByCity()
    {
        string dir = WarReplies();
        // u1 has position 1 and a level-12 info entry, and u2 has position 0 and no info entry.
        // The LBLog gives u1 four attacks and city 2 for 30 points, and u2 one attack and city 5
        // for 10 points.
        PvPTests.Set(dir, "GetLeagueInfo", "members", J("{'u1':{'uid':'u1','position':1},'u2':{'uid':'u2','position':0}}"));
        PvPTests.Set(dir, "GetLeagueInfo", "memberInfos", J("{'u1':{'r_name':'Ares','level':12}}"));
        PvPTests.Set(dir, "GetLBLog", "infos", J(
            "{'u1':{'atk_count':'4','ocu_index':2,'ocu_jf':'30','name':'Ares'},'u2':{'atk_count':'1','ocu_index':5,'ocu_jf':'10','name':'Bo'}}"));
        using (var play = new Play(dir))
        {
            EnterWar(play);
            play.Click("LegionMain.Cateran");
            Assert.True(play.Host.WaitUntil(() => play.Shown<LegionFightingInformation>() != null && play.Shown<LegipnFightingInformationContrl>() != null));
            // The rows are read in All order, which the next assertion takes as display order.
            var rows = All<LegipnFightingInformationContrl>().ToList();
            Assert.Equal(new[] { "Bo", "Ares" }, rows.Select(r => r.Name.text)); // the higher city first
            // The first row, Bo's, shows the name word for city 5.
            Assert.Equal(Play.Word("LegipnFightingInformationContrl.cs_7"), rows[0].CityName.text);
            Assert.Equal("10", rows[0].Post.text); // no post: its points stand there
            // Ares, with position 1, shows a post word in place of points, next to its four
            // attacks.
            Assert.Equal(Play.Word("LegipnFightingInformationContrl.cs_0"), rows[1].Post.text);
            Assert.Equal("4", rows[1].AttackNum.text);
        }
    }

    [Fact]
    public void OnesOwnCityShowsItsGuardsLeftAndIsNotAttackedNorIsAnyDuringTheCooldown()
    {
        string dir = WarReplies();
        // City 2 is reported held by the player's own league. Of its two guards, 4200001 keeps 200
        // hp in general_info, and 4200002 has no entry.
        PvPTests.Set(dir, "GetBattleTargetinfo", "occupiedData.occupied_league", "Wolves");
        PvPTests.Set(dir, "GetBattleTargetinfo", "formation.targetGenerals", J(
            "{'4200001':{'general_id':4200001,'level':7,'star_level':1,'hp_max':500},'4200002':{'general_id':4200002,'level':8,'star_level':1,'hp_max':500}}"));
        PvPTests.Set(dir, "GetBattleTargetinfo", "general_info", J("{'4200001':200}"));
        using (var play = new Play(dir))
        {
            EnterWar(play);
            play.Click("2");
            Assert.True(play.Host.WaitUntil(() => play.Shown<LegionHero>() != null && play.Label("LegionName") == "Wolves"), "the city does not show");
            // On one's own city the attack button's collider is disabled, so it cannot be clicked.
            // Single also fails if the button has no collider or more than one.
            Assert.False(play.Shown<LegionCity>().Attack.GetComponents<Component>().OfType<Collider>().Single().enabled);
            // Guards are keyed by their level text, 7 and 8. Two guards of the same level would
            // make ToDictionary throw.
            var guards = All<LegionHero>().ToDictionary(h => h.Lv.text);
            Assert.False(guards["7"].Dead.activeSelf); // 200 hp kept
            Assert.True(guards["8"].Dead.activeSelf); // none kept
        }
        dir = WarReplies();
        // In the second session, an atkCD of 60 puts the war into attack cooldown, shown in the
        // AttackCool label, and city 3 is reported held by Bears.
        PvPTests.Set(dir, "GetLBInfo", "atkCD", 60);
        PvPTests.Set(dir, "GetBattleTargetinfo", "occupiedData.occupied_league", "Bears");
        using (var play = new Play(dir))
        {
            EnterWar(play);
            Assert.True(play.Host.WaitUntil(() => !string.IsNullOrEmpty(play.Label("AttackCool"))), "no cooldown shows");
            play.Click("3");
            Assert.True(play.Host.WaitUntil(() => play.Shown<LegionCity>() != null && play.Label("LegionName") == "Bears"), "the city does not show");
            play.Click("LegionCity.OnAttack");
            // The attack is refused with a message within 120 frames. Thirty more frames then pass
            // with no battle set-up opened.
            Assert.True(play.Host.WaitUntil(() => play.Host.Show().Contains(Play.Word("LegionCity.cs_15")), 120), "no refusal");
            play.Host.Frames(30);
            Assert.Null(play.Shown<PlunderControl>());
        }
    }

    [Fact]
    public void TheBanditsDealCostsFiveThousandGoldMorePerDealTaken()
    {
        string dir = WarReplies();
        // cateranCount 2 is the number of deals already taken. The price shown is 15000, and eight
        // deals remain.
        PvPTests.Set(dir, "GetLBInfo", "cateranCount", 2);
        using (var play = new Play(dir))
        {
            EnterWar(play);
            play.Click("Bandit");
            Assert.True(play.Host.WaitUntil(() => play.Label("Money") == "15000"), "the bandits do not show");
            Assert.Equal("8", play.Label("Num"));
            // At 14999 gold, one short, the deal is refused with a message, and no Cateran request
            // goes out.
            PlayerData.Gold = 14999;
            play.Click("LegionBandit.OnBtnClick");
            Assert.True(play.Host.WaitUntil(() => play.Host.Show().Contains(Play.Word("LegionBandit.cs_0")), 120), "too little gold is not refused");
            Assert.Empty(Sent("Cateran"));
            // The chained assignment sets the balance to exactly 15000 and keeps that value in
            // gold. The accepted deal takes all of it and lowers the remaining count to 7.
            int gold = PlayerData.Gold = 15000;
            play.Click("LegionBandit.OnBtnClick");
            Assert.True(play.Host.WaitUntil(() => play.Label("Num") == "7"), "no deal");
            Assert.Equal(gold - 15000, PlayerData.Gold);
            Assert.Single(Sent("Cateran"));
        }
    }
}
