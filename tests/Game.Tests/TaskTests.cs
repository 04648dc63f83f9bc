using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using GameData;
using UnityEngine;
using Xunit;

/// <summary>Tasks, sign-in, rankings, played from the town.</summary>
public class TaskTests
{
    static readonly string Replies = FindReplies();

    static string FindReplies()
    {
        for (var d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
        {
            string p = Path.Combine(d.FullName, "stubs", "GameServer", "replies");
            if (Directory.Exists(p)) return p;
        }
        return Path.GetFullPath(Path.Combine("stubs", "GameServer", "replies"));
    }

    static JsonNode Reply(string api) { return JsonNode.Parse(File.ReadAllText(Path.Combine(Replies, api + ".json"))); }

    static T[] ShownAll<T>() where T : Component
    {
        return EngineHost.AllObjects.Where(o => o != null && o.activeInHierarchy)
            .SelectMany(o => o.GetComponents<Component>().OfType<T>()).ToArray();
    }

    /// <summary>Rows of that kind, shown or not: the placeholder prefab keeps all of a screen's pages under one
    /// group, so a page switch that hides the other page's slot hides them too.</summary>
    static T[] Made<T>() where T : Component
    {
        return EngineHost.AllObjects.Where(o => o != null).SelectMany(o => o.GetComponents<Component>().OfType<T>()).ToArray();
    }

    static bool Says(Play play, string text)
    {
        return play.Host.Show().Split('\n').Any(l => l.StartsWith("[RiseWord]") && l.Contains(text));
    }

    [Fact]
    public void TheTaskListShowsEachTaskAndClaimingAFinishedOnePaysItsRewardAndListsTheNext()
    {
        using (var play = new Play())
        {
            play.EnterTown();
            play.Click("TownMainUIPanel2.OnTaskBtnClick2");
            Assert.True(play.Host.WaitUntil(() => ShownAll<TaskControll>().Length == 2), "the task list does not show");
            TaskControll main = ShownAll<TaskControll>().Single(r => r.TaskID == "1001");
            TaskControll daily = ShownAll<TaskControll>().Single(r => r.TaskID == "2001");
            Assert.Equal(ConfigManager.GetConfig<TaskBasicConfigItem2>("1001").Name, main.Lab_name.text);
            Assert.Equal(EmTaskType.Main, main.Type);
            Assert.False(main.Submitable); // the reply says it is not finished
            Assert.Equal(ConfigManager.GetConfig<TaskEveryDayConfigItem>("2001").Name, daily.Lab_name.text);
            Assert.Equal(ConfigManager.GetConfig<TaskEveryDayConfigItem>("2001").AwardDes, daily.Lab_award.text);
            Assert.Equal(EmTaskType.Day, daily.Type);
            Assert.True(daily.Submitable);

            int gold = PlayerData.Gold, exp = PlayerData.Exp;
            JsonNode reward = Reply("SubmitTask");
            play.Click("Btns1"); // the finished task's claim button (the unfinished one's is hidden)
            Assert.True(play.Host.WaitUntil(() => PlayerData.Gold != gold), "the reward was not paid");
            Assert.Equal(gold + (int)reward["gold"], PlayerData.Gold);
            Assert.Equal(exp + (int)reward["exp"], PlayerData.Exp);
            Assert.True(Says(play, LocalizationManager.Instance.GATData.Get("TaskPanel2.cs_0")));
            string next = (string)reward["newTasks"][0]["task_id"];
            Assert.Equal(new[] { "1001", next }, ShownAll<TaskControll>().Select(r => r.TaskID).OrderBy(i => i));
            Assert.Equal(ConfigManager.GetConfig<TaskEveryDayConfigItem>(next).Name,
                ShownAll<TaskControll>().Single(r => r.TaskID == next).Lab_name.text);

            // An unfinished task's button sends the player back to the town: nothing is claimed.
            gold = PlayerData.Gold;
            play.Click("Btns0");
            Assert.Null(play.Shown<TaskPanel2>());
            Assert.Equal(gold, PlayerData.Gold);
        }
    }

    /// <summary>The server's replies with the role holding that many ingots.</summary>
    static string RepliesWithIngots(int ingots)
    {
        string dir = Path.Combine(Path.GetTempPath(), "task-replies-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        foreach (string f in Directory.GetFiles(Replies)) File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
        JsonNode login = Reply("Login");
        login["role"]["gold_bond"] = ingots;
        File.WriteAllText(Path.Combine(dir, "Login.json"), login.ToJsonString());
        return dir;
    }

    [Fact]
    public void TheDailySignShowsTheMonthSignsTodayAndAMakeUpSignCostsIngots()
    {
        using (var play = new Play())
        {
            play.EnterTown();
            JsonNode signed = Reply("GetDaySignInfo")["signMsg"], award = Reply("DaySign")["award"];
            int before = PlayerData.GetCountByCfgID((string)award["bagItem"]["item_id"]);
            GameUIManager.Show(EmMainUIBtnFuncType.Daily);
            string today = (signed.AsObject().Count + 1).ToString();
            Assert.True(play.Host.WaitUntil(() => play.Label("dayCount") == today), "today is not signed");
            string month = string.Join(" | ", Reply("GetDaySignMonthInfo")["awards"].AsArray().Select(a => "item=" + a["num"]));
            Assert.Contains(play.Host.Show().Split('\n'), l => l.StartsWith("[DailyMaster] " + month));
            Assert.Equal(before + (int)award["bagItem"]["item_count"], PlayerData.GetCountByCfgID((string)award["bagItem"]["item_id"]));

            JsonNode makeUp = Reply("ReplenishSign");
            play.Click("DailyMaster.OnClickBuQian");
            Assert.True(play.Host.WaitUntil(() => play.Label("dayCount") == (signed.AsObject().Count + 2).ToString()), "no make-up sign");
            Assert.Equal((int)makeUp["gold_bond"] + (int)makeUp["award"]["gold_bond2"], PlayerData.Ingot);
        }
        using (var play = new Play(RepliesWithIngots(9)))
        {
            play.EnterTown();
            GameUIManager.Show(EmMainUIBtnFuncType.Daily);
            string count = (Reply("GetDaySignInfo")["signMsg"].AsObject().Count + 1).ToString();
            Assert.True(play.Host.WaitUntil(() => play.Label("dayCount") == count), "today is not signed");
            int ingot = PlayerData.Ingot;
            play.Click("DailyMaster.OnClickBuQian");
            Assert.True(Says(play, LocalizationManager.GetShowWord("NotEnoughGold2")));
            Assert.Equal(count, play.Label("dayCount"));
            Assert.Equal(ingot, PlayerData.Ingot);
        }
    }

    [Fact]
    public void TheSevenDaySignShowsEachDaysRewardAndClaimingTodayPaysTheReply()
    {
        using (var play = new Play())
        {
            play.EnterTown();
            // The week as the server sends it: day 2 is today.
            var week = LitJson.JsonMapper.ToObject<SevenSignRes>(@"{""cfg"":{""1"":{""days_num"":1,""gold"":1000},
                ""2"":{""days_num"":2,""wine"":500},""3"":{""days_num"":3,""gold_bond"":20}},""checkin"":{""days_num"":2,""wine"":500}}");
            AppRoot.GetInstance<GameUIManager>().ShowSevenSignui(week);
            Assert.True(play.Host.WaitUntil(() => play.Shown<SignForAWeek>() != null), "the week does not show");
            SignAweekControll[] days = play.Shown<SignForAWeek>().M_signControlls;
            string gat(string k) => LocalizationManager.Instance.GATData.Get(k);
            Assert.Equal(gat("SignAweekControll.cs_0") + " x1000", days[0].Text.text);
            Assert.Equal(gat("SignAweekControll.cs_1") + " x500", days[1].Text.text);
            Assert.Equal(gat("SignAweekControll.cs_2") + " x20", days[2].Text.text);
            Assert.Equal(new[] { 1, 0, 2 }, days.Take(3).Select(d => Array.FindIndex(d.Scene, g => g.activeSelf)));

            JsonNode got = Reply("GetAddCheckin")["receve"];
            int food = PlayerData.Food;
            play.Click("SignForAWeek.BrtGetItem");
            Assert.True(play.Host.WaitUntil(() => PlayerData.Food != food), "the day's reward was not paid");
            Assert.Equal(food + (int)got["wine"], PlayerData.Food);
            Assert.Equal((int)got["item"]["count"], PlayerData.GetCountByCfgID((string)got["item"]["item_id"]));
            Assert.Equal(gat("SignSevenGetItem.cs_1") + " x" + got["wine"], play.Shown<SignForAWeek>().SignSevenGetItem.Name.text);
            Assert.True(days[1].Scene[1].activeSelf); // today is now signed
        }
    }

    [Fact]
    public void TheRankingsListEachReplysRowsOnesOwnPlaceAndTheRankAwards()
    {
        using (var play = new Play())
        {
            play.EnterTown();
            GameUIManager.Show(EmMainUIBtnFuncType.RankingListUi);
            JsonNode pvp = Reply("AthleticRank2")["athleticRank"];
            Assert.True(play.Host.WaitUntil(() => ShownAll<RkPvp>().Length == pvp["list"].AsArray().Count), "the arena ranking does not show");
            Assert.Equal(pvp["list"].AsArray().Select(r => (string)r["r_name"]),
                ShownAll<RkPvp>().OrderBy(r => int.Parse(r.name)).Select(r => r.Lab_name_lv[0].text));
            RkTop top = play.Shown<AllRankingList2>().M_RkTop;
            Assert.Equal((string)pvp["info"]["rank"], top.Top1.Lab_name_lv_pm_maxPm[2].text);
            Assert.Equal((string)pvp["info"]["max_rank"], top.Top1.Lab_name_lv_pm_maxPm[3].text);
            var ranks = ConfigManager.GetConfigs<RankConfig>().Datas;
            RKReward[] awards = play.Shown<AllRankingList2>().M_RkPanel.RankRewards;
            Assert.True(play.Host.WaitUntil(() => awards[0].Lab_zg_fl[1].text != ""), "no awards show");
            Assert.Equal(ranks.Select(r => r.money.ToString()), awards.Take(ranks.Count).Select(a => a.Lab_zg_fl[1].text));

            // The next page: the leagues; the player is in none, so his place says so.
            JsonNode leagues = Reply("GetLeagueRanking");
            play.Click("AllRankingList2.OnClickFanye:btn_right");
            Assert.True(play.Host.WaitUntil(() => Made<RkLeague>().Length >= leagues["list"].AsArray().Count), "the league ranking does not show");
            Assert.Equal(leagues["list"].AsArray().Select(r => (string)r["name"] + " " + r["vitality"]),
                Made<RkLeague>().Where(r => r.M_RankingLeague != null).OrderBy(r => int.Parse(r.name)).Select(r => r.Lab_name_lv_hyd[0].text + " " + r.Lab_name_lv_hyd[2].text));
            Assert.Contains(LocalizationManager.Instance.GATData.Get("RkTop2.cs_0"), top.Top2.Lab_pm.text);
        }
    }

    [Fact]
    public void TheSecretaryListsTheTipsOfTheLordsLevelAndATipLeadsToItsFunction()
    {
        using (var play = new Play())
        {
            play.EnterTown();
            GameUIManager.Show(EmMainUIBtnFuncType.XiaoMiShu);
            Assert.True(play.Host.WaitUntil(() => ShownAll<StrongItemControl>().Length > 0), "the secretary shows no tip");
            SecretaryConfigItem first = ConfigManager.GetConfigs<SecretaryConfig>().Datas[0];
            Assert.Equal(first.Name, play.Shown<SecretaryPanel>().STypeList[0].buttonseltext.text);
            var open = first.SecretaryItemList.Where(i => i.unlocklev <= PlayerData.Lv).ToList();
            Assert.True(open.Count < first.SecretaryItemList.Count); // the later tips wait for higher levels
            Assert.Equal(open.Select(i => i.itemname), ShownAll<StrongItemControl>().Select(c => c._name.text));

            play.Click("SecretaryPanel.GotoStrongerClick:gotobtn");
            Assert.True(play.Host.WaitUntil(() => play.Shown<BuildPanel>() != null), "the tip does not lead to the castle");
        }
    }

    [Fact]
    public void TheAccumulatedSignShowsEachDaysRewardsAndClaimingPaysTheReply()
    {
        using (var play = new Play())
        {
            play.EnterTown();
            // The accumulated sign-in as the server describes it (nothing in src fetches it): day 1 gives gold and wine.
            PlayerData.LeijiSignInfo = LitJson.JsonMapper.ToObject<BussinessInfoRes>(@"{""config"":{""1"":{""bussiness_id"":801,""reward_id"":1},
                ""2"":{""bussiness_id"":802,""reward_id"":2}},""rewards"":{""1"":{""gold"":500,""wine"":300},""2"":{""gold2"":20,""item_ids"":[""5600099""],""counts"":[""1""]}}}");
            play.Click("TownMainUIPanel2.OnClickLeijiSign");
            Assert.True(play.Host.WaitUntil(() => play.Shown<SignAccumulateManager>() != null), "the accumulated sign does not show");
            SignAccumulateConctroll[] days = play.Shown<SignAccumulateManager>().SevenDays;
            Assert.Equal(new[] { "5500003", "5500002" }, days[0].Icon1.Select(i => i.spriteName).Where(n => !string.IsNullOrEmpty(n)));
            Assert.Equal(new[] { "5500001", "5600099" }, days[1].Icon1.Select(i => i.spriteName).Where(n => !string.IsNullOrEmpty(n)));
            Assert.True(days[0].Brt[0].activeSelf && days[1].Brt[1].activeSelf); // no day fetched yet: the first is to claim

            JsonNode got = Reply("GetBussinessReward")["reward"];
            int gold = PlayerData.Gold;
            play.Shown<SignAccumulateManager>().OnClickLingqu(days[0].Brt[0]); // the first day's claim button
            Assert.True(play.Host.WaitUntil(() => PlayerData.Gold != gold), "the day's reward was not paid");
            Assert.Equal(gold + (int)got["gold"], PlayerData.Gold);
            Assert.Null(play.Shown<SignAccumulateManager>());
        }
    }
}
