using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using GameData;
using UnityEngine;
using Xunit;

/// <summary>Tasks, sign-in, rankings, played from the town.</summary>
public class TaskTests : RequestLog
{
    /// <summary>
    /// Unlike Play.Shown, which keeps only the last match, this returns every T on an active
    /// object, in the order EngineHost.AllObjects lists them. Assertions that compare whole
    /// sequences rely on that order, or sort the rows by name first.
    /// </summary>
    static T[] ShownAll<T>() where T : Component
    {
        // The null check skips entries left in the object list after their object has gone.
        return EngineHost.AllObjects.Where(o => o != null && o.activeInHierarchy)
            .SelectMany(o => o.GetComponents<Component>().OfType<T>()).ToArray();
    }

    [Fact]
    public void TheTaskListShowsEachTaskAndClaimingAFinishedOnePaysItsRewardAndListsTheNext()
    {
        using (var play = new Play())
        {
            // EnterTown waits until the bag has loaded, so the PlayerData totals read later are
            // settled ones.
            play.EnterTown();
            play.Click("TownMainUIPanel2.OnTaskBtnClick2");
            Assert.True(play.Host.WaitUntil(() => ShownAll<TaskControll>().Length == 2), "the task list does not show");
            // Single fails when the id is missing or appears twice, so this also checks that no
            // row is duplicated.
            TaskControll main = ShownAll<TaskControll>().Single(r => r.TaskID == "1001");
            TaskControll daily = ShownAll<TaskControll>().Single(r => r.TaskID == "2001");
            // The main task's name comes from TaskBasicConfigItem2 and the daily one's from
            // TaskEveryDayConfigItem, so each row must read the table of its own type.
            Assert.Equal(ConfigManager.GetConfig<TaskBasicConfigItem2>("1001").Name, main.Lab_name.text);
            Assert.Equal(EmTaskType.Main, main.Type);
            Assert.False(main.Submitable); // the reply says it is not finished
            Assert.Equal(ConfigManager.GetConfig<TaskEveryDayConfigItem>("2001").Name, daily.Lab_name.text);
            Assert.Equal(ConfigManager.GetConfig<TaskEveryDayConfigItem>("2001").AwardDes, daily.Lab_award.text);
            Assert.Equal(EmTaskType.Day, daily.Type);
            Assert.True(daily.Submitable);

            // These totals are taken before the claim. The wait then ends on any change, and the
            // equality checks the exact sum: with 1000 gold and a reply gold of 200, the total
            // must reach 1200.
            int gold = PlayerData.Gold, exp = PlayerData.Exp;
            JsonNode reward = Play.Reply("SubmitTask");
            // Btns1 is the first shown object of that name, since Click defaults to nth 0.
            play.Click("Btns1"); // the finished task's claim button (the unfinished one's is hidden)
            Assert.True(play.Host.WaitUntil(() => PlayerData.Gold != gold), "the reward was not paid");
            Assert.Equal(gold + (int)reward["gold"], PlayerData.Gold);
            Assert.Equal(exp + (int)reward["exp"], PlayerData.Exp);
            // Says looks for a [RiseWord] line in the host's output holding the localized text.
            Assert.True(play.Says(Play.Word("TaskPanel2.cs_0")));
            string next = (string)reward["newTasks"][0]["task_id"];
            // The list is sorted with the default string order and must equal 1001 followed by the
            // new id, so the new id has to sort after 1001.
            Assert.Equal(new[] { "1001", next }, ShownAll<TaskControll>().Select(r => r.TaskID).OrderBy(i => i));
            // The new task's name is read from the daily table, so the newTasks entry is expected
            // to be a daily task.
            Assert.Equal(ConfigManager.GetConfig<TaskEveryDayConfigItem>(next).Name,
                ShownAll<TaskControll>().Single(r => r.TaskID == next).Lab_name.text);

            // An unfinished task's button sends the player back to the town: nothing is claimed.
            gold = PlayerData.Gold;
            // The unfinished task's button closes the task panel; gold is read again first so that
            // this step compares against the claimed total.
            play.Click("Btns0");
            // Shown returns null once no active TaskPanel2 is left.
            Assert.Null(play.Shown<TaskPanel2>());
            Assert.Equal(gold, PlayerData.Gold);
        }
    }

    /// <summary>The server's replies with the role holding that many ingots.</summary>
    static string RepliesWithIngots(int ingots)
    {
        // A fresh GUID-named folder under the temp path keeps one test's edited replies apart from
        // every other test's.
        string dir = Path.Combine(Path.GetTempPath(), "task-replies-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        foreach (string f in Directory.GetFiles(Play.ReplyDir)) File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
        // Login is read from ReplyDir rather than from the copy, but the two match because the
        // copy has just been made.
        JsonNode login = Play.Reply("Login");
        // gold_bond in the login role is the ingot balance that the client checks before a make-up
        // sign.
        login["role"]["gold_bond"] = ingots;
        File.WriteAllText(Path.Combine(dir, "Login.json"), login.ToJsonString());
        return dir;
    }

    /// <summary>
    /// Opening the daily sign signs today at once and pays DaySign's award. A make-up sign then
    /// pays ReplenishSign or, without enough ingots, is refused in the client.
    /// </summary>
    [Fact]
    public void TheDailySignShowsTheMonthSignsTodayAndAMakeUpSignCostsIngots()
    {
        using (var play = new Play())
        {
            play.EnterTown();
            // signMsg holds one entry per day already signed this month, so the count shown after
            // today's sign is that number plus one.
            JsonNode signed = Play.Reply("GetDaySignInfo")["signMsg"], award = Play.Reply("DaySign")["award"];
            int before = PlayerData.GetCountByCfgID((string)award["bagItem"]["item_id"]);
            GameUIManager.Show(EmMainUIBtnFuncType.Daily);
            // With four entries in signMsg, dayCount must read "5".
            string today = (signed.AsObject().Count + 1).ToString();
            Assert.True(play.Host.WaitUntil(() => play.Label("dayCount") == today), "today is not signed");
            // DailyMaster writes the month's awards to the host output as "item=<num>" entries
            // joined by " | ". The assertion only checks that a line starts with them.
            string month = string.Join(" | ", Play.Reply("GetDaySignMonthInfo")["awards"].AsArray().Select(a => "item=" + a["num"]));
            Assert.Contains(play.Host.Show().Split('\n'), l => l.StartsWith("[DailyMaster] " + month));
            // The bag item count rises by exactly the award's item_count, so a count read before
            // the screen opens is needed.
            Assert.Equal(before + (int)award["bagItem"]["item_count"], PlayerData.GetCountByCfgID((string)award["bagItem"]["item_id"]));

            JsonNode makeUp = Play.Reply("ReplenishSign");
            play.Click("DailyMaster.OnClickBuQian");
            // A make-up sign adds one more day, so the count becomes the signed days plus two.
            Assert.True(play.Host.WaitUntil(() => play.Label("dayCount") == (signed.AsObject().Count + 2).ToString()), "no make-up sign");
            // The ingot total equals the reply's gold_bond plus the award's gold_bond2: the
            // reply's balance replaces the old total and the award is added on top of it.
            Assert.Equal((int)makeUp["gold_bond"] + (int)makeUp["award"]["gold_bond2"], PlayerData.Ingot);
        }
        // With only 9 ingots the make-up sign must be refused in the client: a message shows, and
        // neither the count nor the ingots change.
        using (var play = new Play(RepliesWithIngots(9)))
        {
            play.EnterTown();
            GameUIManager.Show(EmMainUIBtnFuncType.Daily);
            string count = (Play.Reply("GetDaySignInfo")["signMsg"].AsObject().Count + 1).ToString();
            Assert.True(play.Host.WaitUntil(() => play.Label("dayCount") == count), "today is not signed");
            int ingot = PlayerData.Ingot;
            play.Click("DailyMaster.OnClickBuQian");
            // The refusal message comes from GetShowWord, not from the GAT table that Play.Word
            // reads.
            Assert.True(play.Says(LocalizationManager.GetShowWord("NotEnoughGold2")));
            Assert.Equal(count, play.Label("dayCount"));
            Assert.Equal(ingot, PlayerData.Ingot);
        }
        // An award of gold, food or ingots alone (no bag item) is credited too.
        string currencyOnly = Play.Replies(("DaySign.json", j => { j["award"].AsObject().Remove("bagItem"); j["award"]["gold"] = 500; j["award"]["food"] = 300; }),
            ("ReplenishSign.json", j => j["award"].AsObject().Remove("bagItem")));
        // These replies have the bag item removed from both awards, and DaySign's award now holds
        // 500 gold and 300 food, so only currency can be credited.
        using (var play = new Play(currencyOnly))
        {
            play.EnterTown();
            int gold = PlayerData.Gold, food = PlayerData.Food;
            GameUIManager.Show(EmMainUIBtnFuncType.Daily);
            string today = (Play.Reply("GetDaySignInfo")["signMsg"].AsObject().Count + 1).ToString();
            Assert.True(play.Host.WaitUntil(() => play.Label("dayCount") == today), "today is not signed");
            Assert.Equal(gold + 500, PlayerData.Gold);
            Assert.Equal(food + 300, PlayerData.Food);

            JsonNode makeUp = Play.Reply("ReplenishSign", currencyOnly);
            play.Click("DailyMaster.OnClickBuQian");
            // Here the wait ends on any change of the count rather than on an exact value.
            Assert.True(play.Host.WaitUntil(() => play.Label("dayCount") != today), "no make-up sign");
            Assert.Equal((int)makeUp["gold_bond"] + (int)makeUp["award"]["gold_bond2"], PlayerData.Ingot);
        }
    }

    /// <summary>
    /// The ingot reward sits on the month's last day. Its tip must colour the name by prop
    /// 5500001's grade.
    /// </summary>
    [Fact]
    public void ADaysIngotRewardIsNamedInTheColourOfItsGrade()
    {
        using (var play = new Play())
        {
            play.EnterTown();
            GameUIManager.Show(EmMainUIBtnFuncType.Daily);
            string today = (Play.Reply("GetDaySignInfo")["signMsg"].AsObject().Count + 1).ToString();
            Assert.True(play.Host.WaitUntil(() => play.Label("dayCount") == today), "today is not signed");
            // The month's last day (the third) pays ingots.
            play.Click("DailyMaster.OnSigniconClick:item");
            // The tip's LbName shows the reward's name once the tap has been handled.
            Assert.True(play.Host.WaitUntil(() => play.Label("LbName") == "Ingot"), "the reward is not shown");
            // GetPropColor maps a grade to a colour; the label must carry that exact colour.
            Assert.Equal(GameManager.GetPropColor(ConfigManager.GetConfig<PropConfigItem>("5500001").Grade), play.Shown<NetFrame.Scripts.DialyMaskPanel>().LbName.color);
        }
    }

    /// <summary>
    /// The seven-day sign is fed a week parsed from literal JSON rather than fetched from the
    /// server. Claiming today then pays GetAddCheckin's receve part.
    /// </summary>
    [Fact]
    public void TheSevenDaySignShowsEachDaysRewardAndClaimingTodayPaysTheReply()
    {
        using (var play = new Play())
        {
            play.EnterTown();
            // The week as the server sends it: day 2 is today.
            var week = LitJson.JsonMapper.ToObject<SevenSignRes>(@"{""cfg"":{""1"":{""days_num"":1,""gold"":1000},
                ""2"":{""days_num"":2,""wine"":500},""3"":{""days_num"":3,""gold_bond"":20}},""checkin"":{""days_num"":2,""wine"":500}}");
            // ShowSevenSignui takes the parsed SevenSignRes directly, so the week's data needs no
            // request.
            AppRoot.GetInstance<GameUIManager>().ShowSevenSignui(week);
            Assert.True(play.Host.WaitUntil(() => play.Shown<SignForAWeek>() != null), "the week does not show");
            SignAweekControll[] days = play.Shown<SignForAWeek>().M_signControlls;
            string gat(string k) => LocalizationManager.Instance.GATData.Get(k);
            // Each day's text is the GAT word for its currency plus " x" and the amount: day 1's
            // gold, day 2's wine and day 3's gold_bond use cs_0, cs_1 and cs_2.
            Assert.Equal(gat("SignAweekControll.cs_0") + " x1000", days[0].Text.text);
            Assert.Equal(gat("SignAweekControll.cs_1") + " x500", days[1].Text.text);
            Assert.Equal(gat("SignAweekControll.cs_2") + " x20", days[2].Text.text);
            // Each day's index is the index of its active Scene child, or -1 if none is active.
            // Day 1 shows child 1, which the final assertion marks as signed. Day 2, today, shows
            // child 0 and day 3 shows child 2.
            Assert.Equal(new[] { 1, 0, 2 }, days.Take(3).Select(d => Array.FindIndex(d.Scene, g => g.activeSelf)));

            // The reply spells the field "receve"; its wine is paid into PlayerData.Food.
            JsonNode got = Play.Reply("GetAddCheckin")["receve"];
            int food = PlayerData.Food;
            play.Click("SignForAWeek.BrtGetItem");
            Assert.True(play.Host.WaitUntil(() => PlayerData.Food != food), "the day's reward was not paid");
            Assert.Equal(food + (int)got["wine"], PlayerData.Food);
            // The item's count must equal the reply's count, so the bag is expected to hold none
            // of that item beforehand.
            Assert.Equal((int)got["item"]["count"], PlayerData.GetCountByCfgID((string)got["item"]["item_id"]));
            // The pop-up names the wine with SignSevenGetItem's cs_1 word, followed by " x" and
            // the amount.
            Assert.Equal(gat("SignSevenGetItem.cs_1") + " x" + got["wine"], play.Shown<SignForAWeek>().SignSevenGetItem.Name.text);
            Assert.True(days[1].Scene[1].activeSelf); // today is now signed
        }
    }

    /// <summary>
    /// Three pages are shown in turn: arena, then leagues one page right, then merit two pages
    /// left. Each page's rows are checked against the reply that fills it.
    /// </summary>
    [Fact]
    public void TheRankingsListEachReplysRowsOnesOwnPlaceAndTheRankAwards()
    {
        using (var play = new Play())
        {
            play.EnterTown();
            GameUIManager.Show(EmMainUIBtnFuncType.RankingListUi);
            JsonNode pvp = Play.Reply("AthleticRank2")["athleticRank"];
            // One RkPvp row appears for each entry of the reply's list. Rows are named by index
            // and sorted with int.Parse, so "10" would come after "9", and each row's first label
            // must hold r_name.
            Assert.True(play.Host.WaitUntil(() => ShownAll<RkPvp>().Length == pvp["list"].AsArray().Count), "the arena ranking does not show");
            Assert.Equal(pvp["list"].AsArray().Select(r => (string)r["r_name"]),
                ShownAll<RkPvp>().OrderBy(r => int.Parse(r.name)).Select(r => r.Lab_name_lv[0].text));
            RkTop top = play.Shown<AllRankingList2>().M_RkTop;
            // In the top block, Top1's labels at index 2 and 3 hold the player's current and best
            // arena rank as the reply gives them.
            Assert.Equal((string)pvp["info"]["rank"], top.Top1.Lab_name_lv_pm_maxPm[2].text);
            Assert.Equal((string)pvp["info"]["max_rank"], top.Top1.Lab_name_lv_pm_maxPm[3].text);
            var ranks = ConfigManager.GetConfigs<RankConfig>().Datas;
            RKReward[] awards = play.Shown<AllRankingList2>().M_RkPanel.RankRewards;
            // The reward labels are filled after the rows appear, so the test waits for the first
            // one to be non-empty.
            Assert.True(play.Host.WaitUntil(() => awards[0].Lab_zg_fl[1].text != ""), "no awards show");
            // The first reward rows, one per RankConfig entry, show each entry's money in config
            // order.
            Assert.Equal(ranks.Select(r => r.money.ToString()), awards.Take(ranks.Count).Select(a => a.Lab_zg_fl[1].text));

            // The next page: the leagues; the player is in none, so his place says so.
            JsonNode leagues = Play.Reply("GetLeagueRanking");
            play.Click("AllRankingList2.OnClickFanye:btn_right");
            // The wait uses >= because the page may hold spare RkLeague rows with no league; those
            // are filtered out before the names and vitality are compared.
            Assert.True(play.Host.WaitUntil(() => ShownAll<RkLeague>().Length >= leagues["list"].AsArray().Count), "the league ranking does not show");
            Assert.Equal(leagues["list"].AsArray().Select(r => (string)r["name"] + " " + r["vitality"]),
                ShownAll<RkLeague>().Where(r => r.M_RankingLeague != null).OrderBy(r => int.Parse(r.name)).Select(r => r.Lab_name_lv_hyd[0].text + " " + r.Lab_name_lv_hyd[2].text));
            // The player belongs to no league, so Top2's place label holds RkTop2's cs_0 word.
            Assert.Contains(LocalizationManager.Instance.GATData.Get("RkTop2.cs_0"), top.Top2.Lab_pm.text);

            // Back past the arena: the merit ranking, its rows from the reply's comma-joined entries.
            play.Click("AllRankingList2.OnClickFanye:btn_left");
            // Two pages left from the leagues, past the arena, lands on the merit ranking.
            play.Click("AllRankingList2.OnClickFanye:btn_left");
            Assert.True(play.Host.WaitUntil(() => ShownAll<RkRongyu>().Length == 2), "the merit ranking does not show");
            // Each entry of GetRankingList's rank is a comma-joined string; its third field is the
            // name the row's first label shows.
            Assert.Equal(Play.Reply("GetRankingList")["rank"].AsArray().Select(r => ((string)r).Split(',')[2]),
                ShownAll<RkRongyu>().OrderBy(r => int.Parse(r.name)).Select(r => r.Lab_name_lv_zg[0].text));
        }
    }

    /// <summary>
    /// A row tapped on each of the three pages opens a tip showing that row's player or league.
    /// </summary>
    [Fact]
    public void ARankingRowTappedOnEachPageShowsItsTip()
    {
        using (var play = new Play())
        {
            play.EnterTown();
            GameUIManager.Show(EmMainUIBtnFuncType.RankingListUi);
            Assert.True(play.Host.WaitUntil(() => ShownAll<RkPvp>().Length == 4), "the arena ranking does not show");
            // The arena row asks the server for that player (RankGeneral of its uid).
            play.Click("MyPanel1/grid/1");
            // The arena tip shows the name that the RankGeneral reply gives for the row's uid.
            Assert.True(play.Host.WaitUntil(() => play.Label("Lab_lv_name_league_power1") == "Lu Bu"), "no arena tip");

            play.Click("AllRankingList2.OnClickFanye:btn_right");
            // Only rows with an M_RankingLeague count, and the reply holds two leagues.
            Assert.True(play.Host.WaitUntil(() => ShownAll<RkLeague>().Count(r => r.M_RankingLeague != null) == 2), "the league ranking does not show");
            play.Click("MyPanel2/grid/2");
            // The league tip splits its text over two labels, which are joined here with a space.
            Assert.Equal("Wei Cao Cao", play.Label("Lab_name_tz_lv_num_xy0") + " " + play.Label("Lab_name_tz_lv_num_xy1"));

            play.Click("AllRankingList2.OnClickFanye:btn_left");
            play.Click("AllRankingList2.OnClickFanye:btn_left");
            Assert.True(play.Host.WaitUntil(() => ShownAll<RkRongyu>().Length == 2), "the merit ranking does not show");
            // On the merit page the row path names the page's grid, MyPanel0, and the row index.
            play.Click("MyPanel0/grid/1");
            Assert.Equal("Lu Bu", play.Label("Lab_lv_name_zg_league1"));
        }
    }

    /// <summary>
    /// The arena tip shows only the rival's shown heroes, and it can be closed, reopened and left
    /// open when the whole ranking closes.
    /// </summary>
    [Fact]
    public void TheArenaTipShowsTheRivalsHeroesWithTheirStarsAndClosesWithNoException()
    {
        using (var play = new Play())
        {
            play.EnterTown();
            GameUIManager.Show(EmMainUIBtnFuncType.RankingListUi);
            Assert.True(play.Host.WaitUntil(() => ShownAll<RkPvp>().Length == 4), "the arena ranking does not show");
            // No tip exists before a row is tapped, so the later check really sees a tip that the
            // tap created.
            Assert.Empty(ShownAll<RkTipPvp>());
            play.Click("MyPanel1/grid/1");
            Assert.True(play.Host.WaitUntil(() => play.Shown<RkTipPvp>() != null), "no arena tip");
            // each shown hero: its level and how many of its five stars show
            Assert.Equal(new[] { "9:3", "7:1" }, play.Shown<RkTipPvp>().R_heros.Where(h => h.gameObject.activeSelf)
                .Select(h => h.Lab_lv.text + ":" + h.Stars.Count(s => s.activeSelf)));
            // Btn_close closes the tip alone; the ranking stays open.
            play.Click("Btn_close");
            Assert.Empty(ShownAll<RkTipPvp>());
            // A different row opens a fresh tip after the first one has closed.
            play.Click("MyPanel1/grid/3");
            Assert.True(play.Host.WaitUntil(() => play.Shown<RkTipPvp>() != null), "no second arena tip");
            play.Click("AllRankingList2.Close");
            // ExceptionCount must still be zero after the ranking closes with a tip open on top.
            Assert.Equal(0, EngineHost.ExceptionCount);
        }
    }

    /// <summary>
    /// The secretary lists only the first type's tips that the lord's level has unlocked. The first
    /// tip's button leads to the castle.
    /// </summary>
    [Fact]
    public void TheSecretaryListsTheTipsOfTheLordsLevelAndATipLeadsToItsFunction()
    {
        using (var play = new Play())
        {
            play.EnterTown();
            GameUIManager.Show(EmMainUIBtnFuncType.XiaoMiShu);
            Assert.True(play.Host.WaitUntil(() => ShownAll<StrongItemControl>().Length > 0), "the secretary shows no tip");
            // The first SecretaryConfig entry is the one whose name heads the type list.
            SecretaryConfigItem first = ConfigManager.GetConfigs<SecretaryConfig>().Datas[0];
            Assert.Equal(first.Name, play.Shown<SecretaryPanel>().STypeList[0].buttonseltext.text);
            // The shown tips must be exactly those with unlocklev at or below PlayerData.Lv, in
            // config order.
            var open = first.SecretaryItemList.Where(i => i.unlocklev <= PlayerData.Lv).ToList();
            // At least one tip must stay locked at the current level, or the filter above would
            // prove nothing.
            Assert.True(open.Count < first.SecretaryItemList.Count); // the later tips wait for higher levels
            Assert.Equal(open.Select(i => i.itemname), ShownAll<StrongItemControl>().Select(c => c._name.text));

            // The first shown tip's gotobtn is tapped, and the result must be the BuildPanel.
            play.Click("SecretaryPanel.GotoStrongerClick:gotobtn");
            Assert.True(play.Host.WaitUntil(() => play.Shown<BuildPanel>() != null), "the tip does not lead to the castle");
        }
    }

    /// <summary>
    /// Day 1 and day 2 show their reward icons; only day 1 can be claimed. Claiming it sends id 801
    /// with type 8 and closes the panel.
    /// </summary>
    [Fact]
    public void TheAccumulatedSignShowsEachDaysRewardsAndClaimingPaysTheReply()
    {
        using (var play = new Play())
        {
            play.EnterTown(); // the sign-in fetches the accumulated sign-in's days (GetBussinessInfo): day 1 gives gold and wine
            play.Click("TownMainUIPanel2.OnClickLeijiSign");
            Assert.True(play.Host.WaitUntil(() => play.Shown<SignAccumulateManager>() != null), "the accumulated sign does not show");
            SignAccumulateConctroll[] days = play.Shown<SignAccumulateManager>().SevenDays;
            // Empty sprite names belong to unused icon slots and are skipped before comparing.
            Assert.Equal(new[] { "5500003", "5500002" }, days[0].Icon1.Select(i => i.spriteName).Where(n => !string.IsNullOrEmpty(n)));
            Assert.Equal(new[] { "5500001", "5600099" }, days[1].Icon1.Select(i => i.spriteName).Where(n => !string.IsNullOrEmpty(n)));
            Assert.True(days[0].Brt[0].activeSelf && days[1].Brt[1].activeSelf); // no day fetched yet: the first is to claim
            // nth 2 asks for the third Brt0. Host.Click returns false when no such object is
            // shown.
            Assert.False(play.Host.Click("Brt0", 2)); // the later days are locked: their claim buttons are hidden

            // Fetch returns the sent bussiness_id and type joined by a space.
            Assert.Equal("801 8", Fetch(play, () => play.Click("Brt0"))); // the first day's claim button
            Assert.Null(play.Shown<SignAccumulateManager>());
        }
    }

    /// <summary>Fetches a reward: the GetBussinessReward reply's gold is paid; returns "id type" as sent.</summary>
    string Fetch(Play play, Action claim)
    {
        // Gold is read before the claim so that the later equality checks the exact amount paid.
        int gold = PlayerData.Gold;
        // The claim action is passed in, so the same check works for a button click or a direct
        // method call.
        claim();
        Assert.True(play.Host.WaitUntil(() => PlayerData.Gold != gold), "the reward was not paid");
        // The reply's reward gold is added to the balance, not set as the new balance.
        Assert.Equal(gold + (int)Play.Reply("GetBussinessReward")["reward"]["gold"], PlayerData.Gold);
        // Single needs exactly one GetBussinessReward request in the log. Since the log keeps
        // every request of the test, each test can call Fetch only once.
        JsonNode sent = Sent("GetBussinessReward").Single();
        return sent["bussiness_id"] + " " + sent["type"];
    }

    /// <summary>
    /// A reached level reward sends type 13 with id 1301, and the VIP level in the reply becomes
    /// the player's.
    /// </summary>
    [Fact]
    public void ALevelRewardReachedGivesTheVipLevelTheServerSends()
    {
        using (var play = new Play(Play.Replies(("GetUpLvReward.json", j => j["vip_level"] = 1))))
        {
            play.EnterTown();
            play.Click("TownMainUIPanel2.OnBrtClickUpLvReward");
            Assert.True(play.Host.WaitUntil(() => play.Shown<UpLvReward>() != null), "the level rewards do not show");
            UpLvReward up = play.Shown<UpLvReward>();
            // The three tiers' labels show the levels 1, 20 and 30.
            Assert.Equal(new[] { "1", "20", "30" }, new[] { up.One.Text, up.Two.Text, up.Three.Text });
            Assert.Equal(new[] { false, true, true }, new[] { up.BrtLv10[1], up.BrtLv20[1], up.BrtLv30[1] }.Select(b => b.activeSelf)); // level 1 reached

            // OnBrtClickGetVip1 is the first tier's fetch; a confirmation panel follows the reply.
            play.Click("UpLvReward.OnBrtClickGetVip1");
            Assert.True(play.Host.WaitUntil(() => play.Shown<UpLvRewardComfirm>() != null), "no confirmation");
            JsonNode sent = Sent("GetUpLvReward").Single();
            Assert.Equal("13 1301", sent["type"] + " " + sent["bussiness_id"]);
            // PlayerData.VipLevel takes the reply's vip_level of 1.
            Assert.Equal(1, PlayerData.VipLevel);
            // The message is UpLvReward's cs_0 word directly followed by "VIP1".
            Assert.True(play.Says(Play.Word("UpLvReward.cs_0") + "VIP1"));
        }
    }

    /// <summary>
    /// With 200 recharged, the 100 tier is reached and the 500 tier is not. Only the reached tier's
    /// reward can be fetched, and the fetch is stored locally as done.
    /// </summary>
    [Fact]
    public void TheRechargePageShowsItsTiersAndFetchingAReachedOneMarksIt()
    {
        // 200 recharged (the shipped event info answers unpaid)
        using (var play = new Play(Play.Replies(("GetBussinessInfo.json", j => j["c_recharge"] = 200))))
        {
            play.EnterTown();
            play.Click("TownMainUIPanel2.OnBrtClickActiveCenter");
            // The activity center loads its own scene, so the test waits for both the scene name
            // and the two tier rows.
            Assert.True(play.Host.WaitUntil(() => Application.loadedLevelName == "Game_Activity" && ShownAll<Active1>().Length == 2), "the recharge page does not show");
            Active1[] tiers = ShownAll<Active1>();
            Assert.Equal(new[] { "100", "500" }, tiers.Select(t => t.Lab.Text)); // by goal
            // An active SprBg[0] marks a tier not yet reached: at 200 recharged only the 500 tier
            // shows it.
            Assert.Equal(new[] { false, true }, tiers.Select(t => t.SprBg[0].activeSelf)); // 200 recharged: the first is reached

            // OnBrtClickInfo is called directly on the row rather than through a named click.
            tiers[1].OnBrtClickInfo(); // not reached: its rewards, no claim
            Assert.True(play.Host.WaitUntil(() => play.Shown<RewardInfo>() != null), "no reward info");
            Assert.Equal("50", play.Shown<RewardInfo>().Counts[0].text);
            // The unreached tier's claim button keeps its collider disabled, so no tap can reach
            // it.
            Assert.False(play.Shown<RewardInfo>().BrtGet.GetComponent<Collider>().enabled);
            play.Shown<RewardInfo>().OnBrtClose();
            // A few frames let the closed info panel go before the next one opens, so Shown does
            // not find the old panel.
            play.Host.Frames(5);

            tiers[0].OnBrtClickInfo();
            Assert.True(play.Host.WaitUntil(() => play.Shown<RewardInfo>() != null), "no reward info");
            Assert.Equal(new[] { "2500", "300" }, play.Shown<RewardInfo>().Counts.Take(2).Select(c => c.text));
            // The fetch goes through RewardInfo's get button and sends id 1501 with type 15.
            Assert.Equal("1501 15", Fetch(play, () => play.Click("RewardInfo.BrtGetReward")));
            Assert.False(tiers[0].State[1].activeSelf); // claimed
            // The fetched id is stored under type1_4 in LocalStoreData.SOperator.
            Assert.Contains("1501", LocalStoreData.SOperator.GetString("type1_4")); // kept: the page shows it claimed again
        }
    }

    /// <summary>
    /// SubmitTask's reply gains roleUpgradeAwards with level 2, energy 110/110, 300 gold, 20
    /// gold_bond2 and 40 food. The level-up screen must show these figures and, once the task panel
    /// closes, the guide step for level 2.
    /// </summary>
    [Fact]
    public void ATaskThatLevelsTheLordUpShowsTheLevelUpScreen()
    {
        // The JSON is written with single quotes, which are swapped for double quotes before it is
        // parsed.
        using (var play = new Play(Play.Replies(("SubmitTask.json", j => j["roleUpgradeAwards"] =
            JsonNode.Parse("{'role':{'level':2,'energy':110,'energy_max':110},'gold':300,'gold_bond2':20,'food':40}".Replace('\'', '"'))))))
        {
            play.EnterTown();
            int gold = PlayerData.Gold, ingot = PlayerData.Ingot, food = PlayerData.Food;
            play.Click("TownMainUIPanel2.OnTaskBtnClick2");
            Assert.True(play.Host.WaitUntil(() => ShownAll<TaskControll>().Length == 2), "the task list does not show");
            play.Click("Btns1");
            Assert.True(play.Host.WaitUntil(() => play.Shown<LevelUpPanel>() != null), "no level-up screen");
            // Each label is looked up through the method group play.Label; the old level 1 becomes
            // level 2.
            Assert.Equal(new[] { "1", "2", "110/110", "300", "20", "40" }, new[] { "Lab_oldLv", "Lab_newLv", "Lab_energy", "Lab_gold", "Lab_ingot", "Lab_food" }.Select(play.Label));
            // Gold rises by the task's own gold plus the level-up's 300; ingots and food rise by
            // 20 and 40. With 1000 gold and a task gold of 100, the total must reach 1400.
            Assert.Equal(new[] { 2, gold + (int)Play.Reply("SubmitTask")["gold"] + 300, ingot + 20, food + 40 }, new[] { PlayerData.Lv, PlayerData.Gold, PlayerData.Ingot, PlayerData.Food });
            play.Click("LevelUpPanel.OnOkClick");
            Assert.Null(play.Shown<LevelUpPanel>());
            // The guide only shows once the task panel has closed.
            play.Click("TaskPanel2.OnCloseClick");
            // GuideCfg maps the level "2" to a guide id and a step; that step's Des must appear in
            // lbcontent.
            GuidelMapper mapper = Resources.Load<GuideCfg>("Guide/cfg").GetStepIDByLevel("2");
            string des = Resources.Load<GuideData>("Guide/" + mapper.GuideID).GetStep(mapper.StepID).Des;
            Assert.True(play.Host.WaitUntil(() => play.Label("lbcontent") == des), "the level's guide step does not show");
        }
    }

    /// <summary>
    /// With operators 2 and 14 switched off, the events list every other operator. Operator 1's
    /// rows show their rewards, and fetching row 101 hides its claim button. Operator 5 opens the
    /// description page.
    /// </summary>
    [Fact]
    public void TheEventsListTheOpenOperatorsAndFetchAReachedReward()
    {
        // In infos, a value of 0 switches that operator off.
        using (var play = new Play(Play.Replies(("GetAllActivityInfo.json", j => { j["infos"]["2"] = 0; j["infos"]["14"] = 0; }))))
        {
            play.EnterTown();
            Assert.False(play.Host.Click("TownMainUIPanel2.OnBrtClickPremierRecharge")); // closed too: the town hides its button
            // OpenOperator selects the operator's tab by the Paixu value in its config.
            EventsOperators events = play.OpenOperator("1");
            OperatorConfigItem notice = ConfigManager.GetConfig<OperatorConfigItem>("5");
            // The buttons follow OperatorConfig's order with only ID 2 left out.
            Assert.Equal(ConfigManager.GetConfigs<OperatorConfig>().Datas.Where(o => o.ID != "2").Select(o => o.Oper_Name),
                ShownAll<OperatorBtn>().Select(b => b.Lab_name.text)); // the server closed operator 2
            Assert.True(play.Host.WaitUntil(() => ShownAll<OperatorControll1>().Length == 2), "the operator's rows do not show");
            // Rows are named by their bussiness id, and sorting by name gives a fixed order.
            OperatorControll1[] rows = ShownAll<OperatorControll1>().OrderBy(r => r.name).ToArray();
            Assert.Equal(new[] { "101", "102" }, rows.Select(r => r.name));
            // The second count is shortened and ends with the localized "wan" word instead of
            // showing every digit.
            Assert.Equal(new[] { "800", "2.5" + LocalizationManager.GetShowWord("wan") }, rows[0].M_Items.Take(2).Select(i => i.Lab_count.text));
            Assert.Equal(new[] { "5500001", "5600099" }, rows[1].M_Items.Take(2).Select(i => i.Spr_icon.spriteName));
            Assert.Equal(Play.Word("EventsOperators.cs_5") + ":2033-05-18", events.Lab_time.text);

            // The claim button is held before the fetch so that it can be checked after the row
            // updates.
            GameObject claim = rows[0].M_ufe.gameObject; // the row's claim button, two levels down
            // The path goes from row 101 through btns to its first button.
            Assert.Equal("101 1", Fetch(play, () => play.Click("101/btns/0")));
            Assert.False(claim.activeSelf);
            Assert.Contains("101", LocalStoreData.SOperator.GetString("type1_4")); // kept as fetched

            // An operator with no tab of its own shows the description page; an end at 0:00 reads as 24:00 of the day before.
            play.OpenOperator("5");
            // The page object is taken from the events screen before it shows, so the wait can
            // poll its title.
            OperatorDesPage page = events.M_OperatorDesPage;
            Assert.True(play.Host.WaitUntil(() => page.Lab_title.text == notice.Oper_Title), "the description page does not show");
            // Assert.Same checks that the shown description page is the events screen's own page,
            // not another instance.
            Assert.Same(page, play.Shown<OperatorDesPage>()); // the title's frame hides, not the screen
            Assert.Equal("1/1 10:30-5/17 24:00", page.Lab_time.text);
            // The config holds literal backslash-n pairs; the label shows real line breaks.
            Assert.Equal(notice.Oper_Des.Replace("\\n", "\n"), page.Lab_des.text);
        }
    }

    /// <summary>The game with the server's time at half past that hour (the game's local time).</summary>
    static Play At(int hour)
    {
        // ConvertDateTimeInt turns a local time at half past the hour on a fixed day into the
        // server's integer time.
        int time = MathHelp.ConvertDateTimeInt(new DateTime(2026, 3, 2, hour, 30, 0));
        // Only current_time in the login reply changes, so the client's clock starts from that
        // value.
        return new Play(Play.Replies(("Login.json", j => j["current_time"] = time)));
    }

    /// <summary>
    /// At 12:30 the midday slot is free: one tap pays GetBussinessEnergy's energy once, then the
    /// slot marks itself taken.
    /// </summary>
    [Fact]
    public void InAFreeWindowTheEnergyPageGivesTheRepliesEnergyOnce()
    {
        using (var play = At(12))
        {
            play.EnterTown();
            EventsOperators events = play.OpenOperator("4");
            int energy = PlayerData.RoleData.energy;
            // Before 18:00 the evening slot cannot be tapped.
            Assert.False(play.Host.Click("TabBar_item4/1")); // the evening slot is greyed before 18:00
            play.Click("TabBar_item4/0");
            Assert.True(play.Host.WaitUntil(() => PlayerData.RoleData.energy != energy), "the energy was not given");
            Assert.Equal(energy + (int)Play.Reply("GetBussinessEnergy")["energy"], PlayerData.RoleData.energy);
            // The energy sprite switches to "Get" after the energy has been taken.
            Assert.Equal("Get", events.Spr_energy.spriteName);
            Assert.False(play.Host.Click("TabBar_item4/0"));
            // The second tap found nothing to click, so only one request was sent.
            Assert.Single(Sent("GetBussinessEnergy"));
        }
    }

    /// <summary>
    /// At 21:30 no free window is open, so the evening slot buys energy, and only once the
    /// confirmation is accepted.
    /// </summary>
    [Fact]
    public void OutsideTheFreeWindowsEnergyIsBoughtOnlyAfterTheConfirmation()
    {
        using (var play = At(21))
        {
            play.EnterTown();
            play.OpenOperator("4");
            play.Click("TabBar_item4/1");
            // The confirmation's text ends with a question mark.
            Assert.EndsWith("?", play.Shown<BcWarUI>().Label.text); // asks before it pays
            play.Click("BcWarUI.OnCancelBtnClick");
            // Cancelling sends no purchase request.
            Assert.Empty(Sent("ReplenishReceiveEnergy"));
            play.Click("TabBar_item4/1");
            play.Click("BcWarUI.OnConfirmBtnClick");
            int ingots = (int)Play.Reply("ReplenishReceiveEnergy")["gold_bond"];
            // The ingot total becomes the reply's gold_bond balance rather than the old total
            // minus a cost.
            Assert.True(play.Host.WaitUntil(() => PlayerData.Ingot == ingots), "the ingots are not the reply's");
            Assert.Single(Sent("ReplenishReceiveEnergy"));
            // A purchase must not also send the free-energy request.
            Assert.Empty(Sent("GetBussinessEnergy"));
        }
    }

    /// <summary>
    /// Operator 28's gift pays the reply's gold and item once. A second handler call on the same
    /// day sends nothing.
    /// </summary>
    [Fact]
    public void TheDailyGiftPaysItsRewardOnce()
    {
        using (var play = new Play())
        {
            play.EnterTown();
            EventsOperators events = play.OpenOperator("28");
            JsonNode reward = Play.Reply("GetDaliyReward")["reward"];
            int gold = PlayerData.Gold;
            play.Click("Spr_btn");
            Assert.True(play.Host.WaitUntil(() => PlayerData.Gold != gold), "the gift was not paid");
            Assert.Equal(gold + (int)reward["gold"], PlayerData.Gold);
            // The item is counted by its b_index, as the reply gives it.
            Assert.Equal((int)reward["item"]["item_count"], PlayerData.GetCountByBindex((int)reward["item"]["b_index"]));
            // The gold and the item each get their own GetManyItem.
            Assert.Equal(2, ShownAll<GetManyItem>().Length); // the gold, then the item
            Assert.Equal("Get", events.Event_28.Spr_btn.spriteName);
            // OnClick28 is called directly, as a tap would be, so the check covers the handler
            // itself and not only the button.
            events.OnClick28(events.Event_28.Spr_btn.gameObject); // taken today: even a tap that reached it sends nothing
            // Twenty frames give any second request time to be logged before the count is checked.
            play.Host.Frames(20);
            Assert.Single(Sent("GetDaliyReward"));
        }
    }

    /// <summary>
    /// Operator 30's shop shows each good's limit and price. Buying two of the first good costs 40
    /// ingots, and buying the second good's last unit greys its button.
    /// </summary>
    [Fact]
    public void TheLimitedShopListsItsGoodsAndAGoodBoughtToItsLimitIsGreyed()
    {
        using (var play = new Play())
        {
            play.EnterTown();
            EventsOperators events = play.OpenOperator("30");
            Operator_30[] rows = ShownAll<Operator_30>();
            // The limit labels show bought/limit: 0 of 5 for the first good and 2 of 3 for the
            // second.
            Assert.Equal(new[] { "限購0/5", "限購2/3" }, rows.Select(r => r.Lab_buyLimit.text));
            Assert.Equal(new[] { "20", "50" }, rows.Select(r => r.Lab_yuanbao.text));
            // 200 is the ingot amount the shop shows as still available to spend.
            Assert.Equal("200", events.Event_30.Lab_canBuyYuanbao.text);

            int ingots = PlayerData.Ingot;
            play.Click("0/Btn_buy");
            // Add raises the amount to buy from 1 to 2 before confirming.
            play.Click("Add");
            play.Click("YijianViewPanel.OnConfirmClick");
            Assert.True(play.Host.WaitUntil(() => PlayerData.Ingot != ingots), "the purchase was not paid");
            Assert.Equal(2, (int)Sent("GetbuyShopItem").Single()["count"]);
            // Two units at 20 each cost 40 ingots, and the available amount drops from 200 to 160.
            Assert.Equal(ingots - 40, PlayerData.Ingot);
            Assert.Equal("限購2/5", rows[0].Lab_buyLimit.text);
            Assert.Equal("160", events.Event_30.Lab_canBuyYuanbao.text);

            // The default amount of 1 buys the second good's third and last unit.
            play.Click("1/Btn_buy"); // the last one of the second good
            play.Click("YijianViewPanel.OnConfirmClick");
            // The button greys once the reply has been applied, so the test waits for it.
            Assert.True(play.Host.WaitUntil(() => rows[1].Btn_buy.Greyed), "the good at its limit is not greyed");
            Assert.False(play.Host.Click("1/Btn_buy"));
            // The greyed button took no tap, so only the two purchases were sent.
            Assert.Equal(2, Sent("GetbuyShopItem").Length);
        }
    }

    /// <summary>
    /// Operator 3's mission rows replace operator 1's rows. Claiming row 301 sends type 3 and shows
    /// its claimed button.
    /// </summary>
    [Fact]
    public void AMissionRowsClaimSendsItsIdAndMarksItClaimed()
    {
        using (var play = new Play())
        {
            play.EnterTown();
            play.OpenOperator("3");
            Assert.True(play.Host.WaitUntil(() => ShownAll<OperatorControll2>().Length == 2), "the mission rows do not show");
            Assert.Empty(ShownAll<OperatorControll1>()); // the first operator's rows hide with its tab

            Assert.Equal("301 3", Fetch(play, () => play.Click("301/btns/0")));
            // btns/1 is the claimed marker that takes the place of the claim button.
            Assert.NotNull(GameHost.FindShown("301/btns/1")); // claimed
            Assert.Contains("301", LocalStoreData.SOperator.GetString("type1_4"));
        }
    }

    /// <summary>
    /// Type 24 is switched on, and its data is a copy of type 19's with the type changed, so both
    /// pages show the same edited reward.
    /// </summary>
    [Fact]
    public void TheActivityCenterListsTheOpenActivitiesAndTheDrawPageFetches()
    {
        // The draw's reward holds Guan Yu, gold, a ticket and a sword; the ranking event (type 24) opens, its two tiers with that reward.
        string replies = Play.Replies(("GetAllActivityInfo.json", j => j["infos"]["24"] = 1), ("GetConfigBussinessData_19.json", j =>
        {
            // Reward 1 gets two items with counts 2 and 1 and a general, and its wine is set to 0.
            j["rewards"]["1"]["item_ids"] = new JsonArray("5600099", "3100001");
            j["rewards"]["1"]["counts"] = new JsonArray("2", "1");
            j["rewards"]["1"]["general_id"] = "4200001";
            j["rewards"]["1"]["wine"] = 0;
        }));
        // The type 19 data is read from the edited folder, so the copy keeps the reward edits.
        JsonNode ranking = Play.Reply("GetConfigBussinessData_19", replies);
        ranking["infos"]["type"] = 24;
        File.WriteAllText(Path.Combine(replies, "GetConfigBussinessData_24.json"), ranking.ToJsonString());
        using (var play = new Play(replies))
        {
            play.EnterTown();
            play.Click("TownMainUIPanel2.OnBrtClickActiveCenter");
            Assert.True(play.Host.WaitUntil(() => ShownAll<Active1>().Length == 2), "the first open activity's page does not show");
            // The button names follow the center's own order.
            Assert.Equal(new[] { "ActivePage1", "ActivePage4", "ActivePage7" }, ShownAll<ActiveBtn>().Select(b => b.name)); // as the center orders them

            // UICamera.Notify sends OnClick straight to the button's child named "2", as a tap on
            // it would.
            UICamera.Notify(ShownAll<ActiveBtn>()[1].transform.Find("2").gameObject, "OnClick", null);
            Assert.True(play.Host.WaitUntil(() => ShownAll<Active4>().Length == 2), "the draw page does not show");
            // The rows are ordered by is_daily.
            Active4[] rows = ShownAll<Active4>(); // by is_daily
            Assert.Equal(Play.Word("Active4.cs_4") + Play.Word("Active4.cs_7") + "：(3/3)", rows[0].Fois.text); // 5 of 3: reached
            Assert.Equal(Play.Word("Active4.cs_1") + Play.Word("Active4.cs_3") + "：(4/10)", rows[1].Fois.text); // fetched before
            // RewardTips is run on the draw page's rows before the fetch.
            RewardTips(play, "Control19");
            // The row's OnBrtClickGet is passed as the claim action, and the fetch sends id 1901
            // with type 19.
            Assert.Equal("1901 19", Fetch(play, rows[0].OnBrtClickGet));
            Assert.Contains("1901", LocalStoreData.SOperator.GetString("type1_4"));

            UICamera.Notify(ShownAll<ActiveBtn>()[2].transform.Find("2").gameObject, "OnClick", null);
            // The type 24 page shows its two tiers as Active7Control1 rows.
            Assert.True(play.Host.WaitUntil(() => ShownAll<Active7Control1>().Length == 2), "the ranking page's tiers do not show");
            RewardTips(play, "Control1");
        }
        // The temp folder is deleted only after the Play using it has been disposed.
        Directory.Delete(replies, true);
    }

    /// <summary>A reward row's slots (row: the row's prefab): the general and gold (1, 2) open no tip, the ticket (3) its item tip, the sword (4) its equipment tip.</summary>
    static void RewardTips(Play play, string row)
    {
        // A click that returns false means no such slot is shown or it takes no tap; neither the
        // general's slot nor the gold's opens a tip.
        Assert.False(play.Host.Click(row + "(Clone)/1"));
        Assert.False(play.Host.Click(row + "(Clone)/2"));
        // The third slot opens the item tip, whose LbName shows the ticket's name.
        play.Click(row + "(Clone)/3");
        Assert.True(play.Host.WaitUntil(() => play.Label("LbName") == "Sweep Ticket"), "no ticket tip");
        // The fourth slot opens the equipment tip on top of the item tip.
        play.Click(row + "(Clone)/4");
        Assert.True(play.Host.WaitUntil(() => play.Label("Name") == "Iron Sword"), "no sword tip");
        // Both tips are open at this point. Each close must find its panel shown, or Click fails.
        play.Click("PropViewPanel.Close");
        play.Click("EquipViewPanel.Close");
    }

    /// <summary>
    /// With 20 honour, the inn lists every general not yet hired and greys those whose rank needs
    /// more than 20. A locked general cannot be recruited; a free one shows as open.
    /// </summary>
    [Fact]
    public void TheInnListsTheGeneralsNotHiredAndLocksThoseAboveTheRank()
    {
        // tokens in the login role is the honour that the rank levels are compared with.
        using (var play = new Play(Play.Replies(("Login.json", j => j["role"]["tokens"] = 20))))
        {
            play.EnterTown();
            GameUIManager.Show(EmMainUIBtnFuncType.ZalrolixUI);
            Assert.True(play.Host.WaitUntil(() => play.Shown<ZalrolixPanel>() != null && !string.IsNullOrEmpty(play.Label("m_name"))), "the inn does not show");
            // Generals the player already holds as a red hero are left out, and the rest keep
            // config order.
            var open = ConfigManager.GetConfigs<ZalrolixConfig>().Datas.Where(z => PlayerData.GetRedHero(z.ID) == null).ToList();
            // CheckPoint names the RankConfigItem a general needs.
            RankConfigItem rank(ZalrolixConfigItem z) => ConfigManager.GetConfig<RankConfigItem>(z.CheckPoint.ToString());
            ZalrolixRole[] cards = ShownAll<ZalrolixRole>();
            Assert.Equal(open.Select(z => ConfigManager.GetConfig<ModelConfigItem>(z.ID).Name), cards.Select(c => c.roleName.text));
            // A card is greyed when its image's red channel is below 1, and that must happen
            // exactly for ranks above level 20.
            Assert.Equal(open.Select(z => rank(z).level > 20), cards.Select(c => c.spImg.color.r < 1f)); // greyed above the lord's honour

            // First fails if the config has no locked general or no free one, since the test needs
            // both.
            ZalrolixConfigItem locked = open.First(z => rank(z).level > 20), free = open.First(z => rank(z).level <= 20);
            play.Click("ZalrolixPanel.OnSelectRoleClick:" + locked.ID);
            // LockText shows ZalrolixPanel's cs_2 word, a full-width colon and the name of the
            // needed rank.
            Assert.Equal(Play.Word("ZalrolixPanel.cs_2") + "：" + rank(locked).Name, play.Label("LockText"));
            play.Click("ZalrolixPanel.OnStartDrink");
            Assert.Contains(Play.Word("ZalrolixPanel.cs_1"), play.Host.Show());
            // The refused drink sends no BuyHero request.
            Assert.Empty(Sent("BuyHero"));

            play.Click("ZalrolixPanel.OnSelectRoleClick:" + free.ID);
            Assert.Equal(ConfigManager.GetConfig<ModelConfigItem>(free.ID).Name, play.Label("m_name"));
            // An open general's LockText shows cs_3 in brackets.
            Assert.Equal("[" + Play.Word("ZalrolixPanel.cs_3") + "]", play.Label("LockText"));
        }
    }

    /// <summary>
    /// With 5 food, the first drink is paid and the next general is chosen. A second drink a few
    /// seconds later is refused for lack of food and sends nothing.
    /// </summary>
    [Fact]
    public void ARecruitsDrinkIsTakenBeforeTheNextGeneralIsWeighed()
    {
        // honour for every general, drink (5 each) for one
        using (var play = new Play(Play.Replies(("Login.json", j => { j["role"]["tokens"] = 200; j["role"]["food"] = 5; }))))
        {
            play.EnterTown();
            GameUIManager.Show(EmMainUIBtnFuncType.ZalrolixUI);
            Assert.True(play.Host.WaitUntil(() => play.Shown<ZalrolixPanel>() != null && !string.IsNullOrEmpty(play.Label("m_name"))), "the inn does not show");
            // The general's name is saved so that the wait can see the next general chosen.
            string first = play.Label("m_name");
            play.Click("ZalrolixPanel.OnStartDrink");
            Assert.True(play.Host.WaitUntil(() => play.Label("m_name") != first), "the next general is not chosen");
            // A drink costs 5 food, so the 5 in the login reply drops to 0.
            Assert.Equal("0", play.Label("Food"));
            EngineHost.Step(1f);
            // Two one-second steps pass the wait between requests, so the refusal that follows
            // comes from the food check.
            EngineHost.Step(1f); // a second request waits a second
            play.Click("ZalrolixPanel.OnStartDrink");
            Assert.Contains(Play.Word("ZalrolixPanel.cs_1"), play.Host.Show());
            // Only the first drink reached the server.
            Assert.Single(Sent("BuyHero"));
        }
    }

    /// <summary>
    /// The online reward due now is fetched, sending id 901 with type 9. The next reward waits 600
    /// seconds, and the clock counts that wait down.
    /// </summary>
    [Fact]
    public void TheOnlineRewardIsFetchedAndTheNextWaitsItsTime()
    {
        using (var play = new Play())
        {
            play.EnterTown();
            play.Click("TownMainUIPanel2.OnClickLineReward");
            Assert.True(play.Host.WaitUntil(() => play.Shown<LineReward>() != null), "no online reward");
            LineReward line = play.Shown<LineReward>();
            // The first two reward counts show 400 and 60.
            Assert.Equal(new[] { "400", "60" }, line.M_items.Take(2).Select(i => i.Lab_count.text));
            // An active M_btns[0] with an inactive M_btns[1] means the reward can be claimed now.
            Assert.True(line.M_btns[0].activeSelf && !line.M_btns[1].activeSelf); // due now
            Assert.Equal("901 9", Fetch(play, () => play.Click("LineReward.OnClickLingqu")));

            // RedPointManager holds the countdown between online rewards.
            var red = AppRoot.GetInstance<RedPointManager>();
            Assert.False(red.BoolLineReward); // the next one waits 600 s, counted down by the clock
            int left = red.SecondLineReward;
            // Three one-second steps should take exactly 3 off the countdown.
            for (int s = 0; s < 3; s++) EngineHost.Step(1f);
            // The countdown starts at 600 from the claim, or 599 if a clock tick passed since
            // then.
            Assert.InRange(left, 599, 600); // 600 from the claim, less a second the clock may have ticked since
            Assert.Equal(left - 3, red.SecondLineReward);
            play.Click("TownMainUIPanel2.OnClickLineReward");
            Assert.True(play.Host.WaitUntil(() => play.Shown<LineReward>() != null), "no online reward");
            // The next reward shows 15 in its first count, and its claim button stays hidden until
            // the countdown ends.
            Assert.Equal("15", play.Shown<LineReward>().M_items[0].Lab_count.text);
            Assert.False(play.Shown<LineReward>().M_btns[0].activeSelf);
        }
    }
}
