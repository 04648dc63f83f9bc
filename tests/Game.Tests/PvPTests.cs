/*
 * These tests drive the game from the town through PvP search and fight, revenge, and the arena
 * with its shop, lineups, fight log replays and refreshes. They check both the labels on screen
 * and the requests recorded through the inherited Sent. Some tests change the fake server's
 * replies by copying the reply folder and editing JSON values with Set, or by editing them with
 * Play.Replies. Each test opens a Play in a using block and enters the town first. Screens and
 * scenes arrive over frames, so every step waits with WaitUntil before reading labels.
 * FightAndGiveUp and Attack hold the steps shared by several tests, from opening a fight to its
 * start or end.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;
using GameData;
using UnityEngine;
using Xunit;

/// <summary>PvP search and fight, revenge, the arena, played from the town.</summary>
public class PvPTests : RequestLog
{
    /// <summary>A copy of the server's replies, to change some for one test.</summary>
    internal static string CopyReplies()
    {
        // The GUID, written in "N" form without hyphens, gives each call its own folder, so one
        // test's edits never reach the shared Play.ReplyDir or another test's copy.
        string dir = Path.Combine(Path.GetTempPath(), "pvp-replies-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        // Only the top-level files are copied; the reply folder is flat here, and each file is one
        // API's reply.
        foreach (string f in Directory.GetFiles(Play.ReplyDir)) File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
        return dir;
    }

    /// <summary>Sets a value ("a.b" path) in a reply of the copy; the server reads it at the next request.</summary>
    internal static void Set(string dir, string api, string path, JsonNode value)
    {
        // A reply file is named after its API, for example "Login" becomes Login.json.
        string file = Path.Combine(dir, api + ".json");
        JsonNode root = JsonNode.Parse(File.ReadAllText(file));
        string[] keys = path.Split('.');
        JsonNode node = root;
        // The loop walks every key but the last. For "role.level", node becomes root["role"] and
        // the last step sets ["level"]. A single key such as "count" skips the loop and sets the
        // value on the root. A missing middle key leaves node null, and the next indexer throws.
        for (int i = 0; i < keys.Length - 1; i++) node = node[keys[i]];
        // Assignment replaces an existing value or adds the key. Callers pass plain ints, which
        // convert implicitly to JsonNode.
        node[keys[keys.Length - 1]] = value;
        // The whole file is rewritten. Set can therefore be called while a Play is running, as the
        // refusal test does between its two clicks.
        File.WriteAllText(file, root.ToJsonString());
    }

    /// <summary>Attacks with the picked heroes the rival of the reply's targetInfos, who defends with his formation's
    /// general, gives the fight up and waits for the PvP result screen.</summary>
    static BattlePvPPanel FightAndGiveUp(Play play, JsonNode target)
    {
        play.Click("PlunderControl.OnAttackClick");
        // The battle scene has loaded only once the level name matches and the defender's name
        // label exists; both are needed before labels are read.
        Assert.True(play.Host.WaitUntil(() => Application.loadedLevelName == Const.BATTLELEVEL && play.Label("Lab_defName") != null, 900), "the battle does not start");
        // The expected text is the rival's name, " Lv." and his level, for example "Foo Lv.12".
        Assert.Equal((string)target["role"]["r_name"] + " Lv." + target["role"]["level"], play.Label("Lab_defName"));
        // The first key of targetGenerals is the CfgID that the defending general must carry.
        string defender = target["targetGenerals"].AsObject().First().Key;
        var field = play.Shown<BattleField>();
        // Right-hand nodes (IsLeft false) are the rival's. Empty slots and nodes without OriData
        // are skipped before the CfgID is compared.
        Assert.True(play.Host.WaitUntil(() => field.Nodes.Any(n => n != null && !n.IsLeft && n.OriData != null && n.OriData.CfgID == defender)), "the rival's general does not defend");
        // the settings' music switch is on at the start: the battle's music plays
        Assert.True(play.Host.WaitUntil(() => AppRoot.GetInstance<BgmHelp>().GetComponent<AudioSource>()?.isPlaying == true), "no battle music");
        // Giving up ends the battle at once, so the result screen comes without playing the fight
        // through.
        play.Click("BattleUIPanel.OnGiveUpBtnClick");
        // The ADhonor label exists only on the PvP result screen, which marks that it has shown.
        Assert.True(play.Host.WaitUntil(() => play.Label("ADhonor") != null, 600), "no result shows");
        return play.Shown<BattlePvPPanel>();
    }

    [Fact]
    public void BelowLevelElevenTheTownSaysTheLevelNeededAndNothingIsSearched()
    {
        using (var play = new Play())
        {
            play.EnterTown();
            // The default Login reply is below level 11. The assert makes the test fail plainly if
            // that data changes.
            Assert.True(PlayerData.Lv < 11);
            GameUIManager.Show(EmMainUIBtnFuncType.ToPvPScene);
            // The expected message is the localized "NeedPlayerLevel" format filled with 11.
            Assert.True(play.Says(string.Format(LocalizationManager.GetShowWord("NeedPlayerLevel"), 11)));
            // Waiting 30 frames gives a late panel or request time to appear before their absence
            // is checked.
            play.Host.Frames(30);
            Assert.Null(play.Shown<CfmCostPanel>());
            Assert.Empty(Sent("GetPVPCountRequire"));
            Assert.Empty(Sent("PvPSearchRequire"));
        }
    }

    [Fact]
    public void ASearchPaysItsCostFindsTheRivalAndTheFightEndsInTheReportsSpoils()
    {
        string dir = CopyReplies();
        // Level 11 is the lowest level the PvP screen accepts.
        Set(dir, "Login", "role.level", 11);
        using (var play = new Play(dir))
        {
            play.EnterTown();
            GameUIManager.Show(EmMainUIBtnFuncType.ToPvPScene);
            Assert.True(play.Host.WaitUntil(() => !string.IsNullOrEmpty(play.Label("LbGold"))), "the search screen does not show");
            // The search costs 15 gold per level. At level 11 that is 165.
            int cost = PlayerData.Lv * 15;
            Assert.Equal(cost.ToString(), play.Label("LbGold"));
            // Num shows the attack count from the GetPVPCountRequire reply.
            Assert.Equal(Play.Reply("GetPVPCountRequire", dir)["count"].ToString(), play.Label("Num"));

            int gold = PlayerData.Gold;
            play.Click("CfmCostPanel.OnBtn");
            // Lab_count appears once the search reply has shown the rival.
            Assert.True(play.Host.WaitUntil(() => play.Label("Lab_count") != null), "no rival is found");
            Assert.Single(Sent("PvPSearchRequire"));
            // The cost is taken from the local gold once, after exactly one search request.
            Assert.Equal(gold - cost, PlayerData.Gold);
            // A search opens a Normal-type target.
            Assert.Equal(EmPVPType.Normal.ToString(), play.Label("Lab_target"));

            JsonNode rival = Play.Reply("PvPSearchRequire", dir)["targetInfos"];
            JsonNode spoils = Play.Reply("PvPBattlePost", dir);
            int honor = PlayerData.Honor;
            // Gold is read again after the search cost, so the spoils are compared with the
            // charged amount.
            gold = PlayerData.Gold;
            FightAndGiveUp(play, rival);
            // The fight's post names the rival found by the search, by uid.
            Assert.Equal((string)rival["role"]["uid"], (string)Sent("PvPBattlePost").Single()["uid"]);
            Assert.Equal(gold + (int)spoils["gold"], PlayerData.Gold);
            Assert.Equal(honor + (int)spoils["tokens"], PlayerData.Honor);
            // The next rank is the first RankConfig row, in list order, whose level exceeds the
            // honor held before the fight. With rows 100 and 500 and honor 120, it is 500, and the
            // label reads "new honor/500".
            var next = ConfigManager.GetConfigs<RankConfig>().Datas.First(r => honor < r.level);
            Assert.Equal(PlayerData.Honor + "/" + next.level, play.Label("ADhonor"));
            // Waiting 60 frames comes before the spoils' own labels are read.
            play.Host.Frames(60);
            Assert.Equal(spoils["gold"].ToString(), play.Label("Gold"));
            Assert.Equal(spoils["tokens"].ToString(), play.Label("Token"));

            play.Click("BattlePvPPanel.Close");
            // Closing the result loads the town level again and shows its main panel.
            Assert.True(play.Host.WaitUntil(() => Application.loadedLevelName == Const.TOWNLEVEL && play.Shown<TownMainUIPanel2>() != null), "the town does not come back");
        }
    }

    [Fact]
    public void AFightThatReachesTheTopRankShowsItsPromotionAndLeadsBackToTheTown()
    {
        string dir = CopyReplies();
        Set(dir, "Login", "role.level", 11);
        Set(dir, "Login", "role.tokens", 3995); // the fight's tokens reach the last rank's level
        using (var play = new Play(dir))
        {
            play.EnterTown();
            GameUIManager.Show(EmMainUIBtnFuncType.ToPvPScene);
            Assert.True(play.Host.WaitUntil(() => !string.IsNullOrEmpty(play.Label("LbGold"))), "the search screen does not show");
            play.Click("CfmCostPanel.OnBtn");
            Assert.True(play.Host.WaitUntil(() => play.Label("Lab_count") != null), "no rival is found");
            FightAndGiveUp(play, Play.Reply("PvPSearchRequire", dir)["targetInfos"]);
            // The top rank is the last RankConfig row.
            var top = ConfigManager.GetConfigs<RankConfig>().Datas.Last();
            Assert.True(PlayerData.Honor >= top.level);
            // The promotion panel's Post label shows the rank's name.
            Assert.True(play.Host.WaitUntil(() => play.Shown<shengjie>() != null && play.Label("Post") != null, 600), "no promotion shows");
            Assert.Equal(top.Name, play.Label("Post"));
            play.Click("shengjie.Close");
            Assert.True(play.Host.WaitUntil(() => Application.loadedLevelName == Const.TOWNLEVEL && play.Shown<TownMainUIPanel2>() != null), "the town does not come back");
        }
    }

    [Fact]
    public void TheSearchIsRefusedWithNoAttackLeftOrTooLittleGold()
    {
        string dir = CopyReplies();
        // At level 12 the search costs 180 gold.
        Set(dir, "Login", "role.level", 12);
        Set(dir, "GetPVPCountRequire", "count", 0);
        using (var play = new Play(dir))
        {
            play.EnterTown();
            GameUIManager.Show(EmMainUIBtnFuncType.ToPvPScene);
            // Waiting for Num to read "0" proves that the edited count reply has been shown.
            Assert.True(play.Host.WaitUntil(() => play.Label("Num") == "0"), "the search screen does not show");
            play.Click("CfmCostPanel.OnBtn");
            // The cs_1 word is the refusal for no attacks left.
            Assert.True(play.Says(Play.Word("CfmCostPanel.cs_1")));

            // one attack left, but less gold than the level's cost
            Set(dir, "GetPVPCountRequire", "count", 1);
            // PVPCount is set directly because the screen has already read the count; the reply is
            // edited too for any later request.
            PlayerData.PVPCount = 1;
            // Gold is one below the cost: 12 × 15 − 1 = 179.
            PlayerData.Gold = PlayerData.Lv * 15 - 1;
            play.Click("CfmCostPanel.OnBtn");
            // The cs_0 word is the refusal for too little gold.
            Assert.True(play.Says(Play.Word("CfmCostPanel.cs_0")));
            // An empty search log covers both refusals, and gold stays at 179.
            Assert.Empty(Sent("PvPSearchRequire"));
            Assert.Equal(PlayerData.Lv * 15 - 1, PlayerData.Gold);
        }
    }

    [Fact]
    public void RevengeListsTheLogAndFightsTheAttacker()
    {
        using (var play = new Play())
        {
            play.EnterTown();
            GameUIManager.Show(EmMainUIBtnFuncType.RevengeUI);
            // The log entries are the values of the logRevenge object.
            var log = Play.Reply("GetLogRevenge")["logRevenge"].AsObject().Select(p => p.Value).ToList();
            Assert.True(play.Host.WaitUntil(() => play.Shown<RevengeControlLost>() != null), "the log does not show");
            // All active revenge rows are gathered as components across the live objects.
            var lost = EngineHost.AllObjects.Where(o => o != null && o.activeInHierarchy)
                .SelectMany(o => o.GetComponents<Component>().OfType<RevengeControlLost>()).ToList();
            var won = EngineHost.AllObjects.Where(o => o != null && o.activeInHierarchy)
                .SelectMany(o => o.GetComponents<Component>().OfType<RevengeControlWin>()).ToList();
            // Entries with a nonzero is_win show as lost rows, and entries with zero show as won
            // rows.
            Assert.Equal(log.Count(l => (int)l["is_win"] != 0), lost.Count);
            Assert.Equal(log.Count(l => (int)l["is_win"] == 0), won.Count);
            // The attacker expected first is the lost entry with the highest id.
            JsonNode hater = log.Where(l => (int)l["is_win"] != 0).OrderByDescending(l => (int)l["id"]).First();
            // Rows are named with integers, and the lowest name is the first row.
            RevengeControlLost row = lost.OrderBy(r => int.Parse(r.name)).First();
            Assert.Equal((string)hater["name"], row.Name.text);
            // The lost gold is shown with a leading "-".
            Assert.Equal("-" + hater["gold"], row.Gold.text);

            // The click goes to the first lost row's Brt_revege button.
            play.Click("RevengeControlLost.OnBtnDown:Brt_revege");
            Assert.True(play.Host.WaitUntil(() => play.Label("Lab_target") != null), "the hero choice does not show");
            Assert.Equal(hater["name"] + " Lv." + hater["level"], play.Label("Lab_target"));
            // The revenge fight's rival comes from the GetRoleBattleDataRequire reply, not from a
            // search.
            FightAndGiveUp(play, Play.Reply("GetRoleBattleDataRequire")["targetInfos"]);
            // That request names the attacker by uid, and the fight then posts one result.
            Assert.Equal((string)hater["uid"], (string)Sent("GetRoleBattleDataRequire").Single()["uid"]);
            Assert.Single(Sent("PvPBattlePost"));
        }
    }

    [Fact]
    public void TheArenaShowsTheRivalsTheRankRewardTheShopAndTheAttackForm()
    {
        using (var play = new Play())
        {
            play.EnterTown();
            GameUIManager.Show(EmMainUIBtnFuncType.Jjc);
            JsonNode arena = Play.Reply("AthleticInit")["athletic"];
            var rivals = arena["rivalList"].AsArray();
            // Rivals 0 and 1 fill the left and centre names, and rival 2's rank fills RightCpm.
            Assert.True(play.Host.WaitUntil(() => play.Label("LeftName") == (string)rivals[0]["r_name"]), "the rivals do not show");
            Assert.Equal((string)rivals[1]["r_name"], play.Label("CenterName"));
            Assert.Equal((string)rivals[2]["rank"], play.Label("RightCpm"));
            // ChallengeNum shows the reply's fightTimes.
            Assert.Equal(arena["fightTimes"].ToString(), play.Label("ChallengeNum"));

            // the reward of one's rank: the first prize row whose rank reaches it
            play.Click("JjCmain.ShowRule");
            // The rank arrives as a string in the reply.
            int rank = int.Parse((string)arena["athleticInfo"]["rank"]);
            // The prize is the first row, in list order, whose numeric ID is at least the rank.
            // With IDs 1, 10 and 50 and rank 7, the row with ID 10 is used.
            var prize = ConfigManager.GetConfigs<ArenaPrizeDataConfig>().Datas.First(r => int.Parse(r.ID) >= rank);
            Assert.Equal(prize.Gold, play.Label("MyGold"));
            Assert.Equal(prize.Honor, play.Label("Myhonor"));
            play.Click("JjCmain.RuleClose");

            // the shop: an item dearer than one's medals is refused, a cheaper one is paid
            play.Click("JjCmain.Shop");
            // The honor here is the player's arena medals.
            int honor = int.Parse((string)arena["athleticInfo"]["honor"]);
            Assert.True(play.Host.WaitUntil(() => play.Shown<JjcShopContrl>() != null), "the shop lists nothing");
            var goods = EngineHost.AllObjects.Where(o => o != null && o.activeInHierarchy)
                .SelectMany(o => o.GetComponents<Component>().OfType<JjcShopContrl>()).Where(g => g.m_tokens != null).ToList();
            // The replies must list at least one item above and one at or below the medals, or
            // First throws.
            JjcShopContrl dear = goods.First(g => int.Parse(g.m_tokens) > honor), cheap = goods.First(g => int.Parse(g.m_tokens) <= honor);
            UICamera.Notify(dear.transform.Find("btn_buy").gameObject, "OnClick", null); // the row's own buy button, tapped
            // A refused buy leaves the medals label unchanged.
            Assert.Equal(honor.ToString(), play.Label("Honor"));
            UICamera.Notify(cheap.transform.Find("btn_buy").gameObject, "OnClick", null);
            // A paid buy lowers the label by the item's price.
            Assert.Equal((honor - int.Parse(cheap.m_tokens)).ToString(), play.Label("Honor"));
            Assert.True(play.Says(Play.Word("JjcShop.cs_1")));
            // The buy request carries the row's shop_id.
            Assert.Equal(cheap.m_shop_id, (string)Sent("AthleticShopBuy").Single()["shop_id"]);
            JsonNode bought = Play.Reply("AthleticShopBuy")["item"];
            Assert.Equal(cheap.m_item_id, (string)bought["item_id"]);
            Assert.Equal((int)bought["item_count"], PlayerData.GetCountByCfgID(cheap.m_item_id)); // the bag slot's new count
            play.Click("JjCmain.ShopClose");

            // attacking the first rival asks for his form and opens the attack formation
            play.Click("JjCmain.Attack:Change1");
            Assert.True(play.Host.WaitUntil(() => play.Shown<JjcForm>() != null), "the attack form does not show");
            JsonNode asked = Sent("RivalInfo").Single();
            Assert.Equal((string)rivals[0]["uid"], (string)asked["uid"]);
            // The rank is compared as text because the sent value is read as a number or string
            // node.
            Assert.Equal((string)rivals[0]["rank"], asked["rank"].ToString());
        }
    }

    /// <summary>From the town, the first rival attacked with one's own hero on box [0,1] ("0_1_A"), up to the fight's start.</summary>
    static ArenaField Attack(Play play, JsonNode arena)
    {
        // Attack starts from the town, so the arena is opened here.
        GameUIManager.Show(EmMainUIBtnFuncType.Jjc);
        Assert.True(play.Host.WaitUntil(() => play.Label("LeftName") == (string)arena["rivalList"][0]["r_name"]), "the rivals do not show");
        play.Click("JjCmain.Attack:Change1");
        Assert.True(play.Host.WaitUntil(() => play.Shown<JjcForm>() != null), "the attack form does not show");
        // The hero is picked first, then box [0,1], and saving the form sends the attack.
        play.Click("4999000");
        play.Click("[0,1]");
        play.Click("JjcForm.OnSaveFormClick");
        // The fight counts as begun only in Game_Arena, once the field's GameStart is set.
        Assert.True(play.Host.WaitUntil(() => Application.loadedLevelName == "Game_Arena" && play.Shown<ArenaField>() != null
            && play.Shown<ArenaField>().GameStart), "the fight does not start");
        return play.Shown<ArenaField>();
    }

    [Fact]
    public void AnArenaAttackReplaysTheFightLogToTheResultAndBack()
    {
        using (var play = new Play())
        {
            play.EnterTown();
            JsonNode arena = Play.Reply("AthleticInit")["athletic"];
            int gold = PlayerData.Gold;
            var field = Attack(play, arena);
            JsonNode sent = Sent("AthleticAttack").Single();
            // The sent form maps the picked hero's key to its box.
            Assert.Equal("{\"4999000\":[0,1]}", (string)sent["form"]);
            Assert.Equal((string)arena["rivalList"][0]["uid"], (string)sent["uid"]);

            // the fight replays the reply's log: the hero at [0,1] takes the rival's hits, the rival side falls
            JsonNode res = Play.Reply("AthleticAttack")["result"], log = res["fightLog"];
            Assert.True(play.Host.WaitUntil(() => play.Shown<JjcResults>() != null), "the result does not show");
            Assert.True(field.GameOver);
            // Each frame of Log holds entries. An "atk" entry's third element is the target and
            // its fourth is the damage. Two hits of 50 and 30 on "0_1_A" give 80 taken.
            int taken = log["Log"].AsObject().SelectMany(f => f.Value.AsArray())
                .Where(e => (string)e[0] == "atk" && (string)e[2] == "0_1_A").Sum(e => (int)e[3]);
            // The hero's HP is the log's starting HP for 4999000 on side A minus the damage taken.
            // For example, 1000 − 80 = 920.
            Assert.Equal((int)log["hpList"]["A"]["4999000"] - taken, field.SelfRoles["0_1_A"].Hp);
            // Every rival node ends at zero HP, and the replay raises no exceptions.
            Assert.All(field.EnemyRoles.Values, n => Assert.Equal(0, n.Hp));
            Assert.Equal(0, EngineHost.ExceptionCount);

            // the result: ranks climbed from one's rank to the reply's, the gold won is added
            int climbed = Math.Abs((int)res["rank"] - int.Parse((string)arena["athleticInfo"]["rank"]));
            Assert.Equal(climbed.ToString(), play.Label("MyCpm"));
            Assert.Equal(gold + (int)res["gold"], PlayerData.Gold);
            play.Click("JjcResults.OnBtnClick");
            // OnBtnClick goes back to the Game_Jjc level.
            Assert.True(play.Host.WaitUntil(() => Application.loadedLevelName == "Game_Jjc" && play.Label("LeftName") != null), "back does not reach the arena");
            // avatar2 is rival 1's figure; his lineup's label is his name followed by the cs_3
            // word.
            play.Click("avatar2"); // a rival's figure shows his lineup
            Assert.True(play.Host.WaitUntil(() => play.Label("Label") == arena["rivalList"][1]["r_name"] + Play.Word("JjcForm.cs_3")), "the rival's lineup does not show");
        }
    }

    [Fact]
    public void TheDefenceLineupSavedTwiceSendsTheSameLineupTwice()
    {
        using (var play = new Play())
        {
            play.EnterTown();
            GameUIManager.Show(EmMainUIBtnFuncType.Jjc);
            Assert.True(play.Host.WaitUntil(() => play.Label("LeftName") != null), "the arena does not show");
            // The defence form relies on the ViewRankGeneral reply, so the test waits for that
            // request.
            Assert.True(play.Host.WaitUntil(() => Sent("ViewRankGeneral").Length > 0), "one's own heroes are not asked for");
            play.Host.Frames(10); // its reply gives the defence's heroes
            play.Click("JjCmain.Defense");
            Assert.True(play.Host.WaitUntil(() => play.Shown<JjcForm>() != null), "the defence form does not show");
            play.Click("JjcForm.OnSaveFormClick");
            // A second save right after the first also sends a Fight request.
            play.Click("JjcForm.OnSaveFormClick");
            var saved = Sent("Fight");
            Assert.Equal(2, saved.Length);
            // Both requests carry the same form text.
            Assert.Equal((string)saved[0]["form"], (string)saved[1]["form"]);
        }
    }

    [Fact]
    public void AnArenaSkillsHitsLandWhenItsEffectStrikes()
    {
        // Frame 24 gets a skill entry by "0_1_A" hitting "0_0_B" for 300, and frame 60 gets the
        // matching skill-over entry.
        string replies = Play.Replies(("AthleticAttack.json", j =>
        {
            j["result"]["fightLog"]["Log"]["24"] = JsonNode.Parse("[[\"sSk\",\"0_1_A\",130002,0,[[\"0_0_B\",300,0]]]]");
            j["result"]["fightLog"]["Log"]["60"] = JsonNode.Parse("[[\"sSkOver\",\"0_1_A\"]]");
        }));
        using (var play = new Play(replies))
        {
            play.EnterTown();
            var field = Attack(play, Play.Reply("AthleticInit", replies)["athletic"]);
            ArenaNode rival = field.EnemyRoles["0_0_B"];
            // The rival's HP is read once the fight has started, before the skill's frame.
            int hp = rival.Hp;
            // the skill's effect strikes before the log says the skill is over
            Assert.True(play.Host.WaitUntil(() => rival.Hp == hp - 300), "the skill's hit does not land");
            // A FrameCount below 60 shows the hit landed before the skill-over entry.
            Assert.True(field.FrameCount < 60, "landed at frame " + field.FrameCount);
            Assert.True(play.Host.WaitUntil(() => play.Shown<JjcResults>() != null), "the result does not show");
            Assert.Equal(0, EngineHost.ExceptionCount);
        }
    }

    [Fact]
    public void TheFightListShowsTwoFightsAndEachRowReplaysItsLogWithNoArenaFightBefore()
    {
        using (var play = new Play())
        {
            play.EnterTown();
            GameUIManager.Show(EmMainUIBtnFuncType.Jjc);
            var fights = Play.Reply("FightList")["fightList"].AsArray();
            string[] rows = { "Win(Clone)", "Lost(Clone)" }; // fightResult 1 with fightState 1, then with fightState 0
            for (int i = 0; i < rows.Length; i++)
            {
                // Each pass starts from the arena screen, which a replay leads back to.
                Assert.True(play.Host.WaitUntil(() => Application.loadedLevelName == "Game_Jjc" && play.Label("LeftName") != null), "the arena does not show");
                play.Host.Frames(20); // the rivals' figures load
                play.Click("JjCmain.OnFightListClick");
                Assert.True(play.Host.WaitUntil(() => play.Label("List1Name") != null), "the fight list does not show");
                var shown = EngineHost.AllObjects.Where(o => o != null && o.activeInHierarchy)
                    .SelectMany(o => o.GetComponents<Component>().OfType<JjcFightListContrl>());
                // The list's names must match the reply's rival_name values in order.
                Assert.Equal(fights.Select(f => (string)f["rival_name"]), shown.Select(r => r.List1Name.text));
                play.Click("JjcFightListContrl.OnFightLog:" + rows[i], 1);
                // Sent grows by one FightLog request per pass, and the i-th carries the i-th row's
                // logKey.
                Assert.Equal((string)fights[i]["logKey"], (string)Sent("FightLog")[i]["key"]);
                // A replay runs to GameOver with no arena attack before it, within a limit of
                // 1200.
                Assert.True(play.Host.WaitUntil(() => play.Shown<ArenaField>() != null && play.Shown<ArenaField>().GameOver, 1200), "the replay does not end");
                Assert.Equal(0, EngineHost.ExceptionCount);
            }
            Assert.True(play.Host.WaitUntil(() => Application.loadedLevelName == "Game_Jjc"), "the replay does not lead back to the arena");
        }
    }

    [Fact]
    public void TheArenaShopRefreshesForTenThenTwentyIngotsAndIsRefusedWithTooFew()
    {
        // 45 gold_bond shows locally as 45 ingots.
        string replies = Play.Replies(("Login.json", j => j["role"]["gold_bond"] = 45));
        using (var play = new Play(replies))
        {
            play.EnterTown();
            GameUIManager.Show(EmMainUIBtnFuncType.Jjc);
            Assert.True(play.Host.WaitUntil(() => play.Label("LeftName") != null), "the arena does not show");
            play.Host.Frames(20); // the rivals' figures load
            play.Click("JjCmain.Shop");
            foreach (int left in new[] { 35, 15, 15 }) // 10 at no refresh yet, 20 at the reply's one, then 15 is too few
            {
                play.Click("JjcShop.OnRestar");
                // Each refresh is confirmed in the BcWarUI dialog.
                play.Click("BcWarUI.OnConfirmBtnClick");
                Assert.Equal(left, PlayerData.Ingot);
            }
            // The cs_2 word is the refusal for too few ingots.
            Assert.True(play.Says(Play.Word("JjcShop.cs_2")));
            // Only the two paid refreshes send AthleticShopRes; the refused one sends nothing.
            Assert.Equal(2, Sent("AthleticShopRes").Length);
        }
    }
}
