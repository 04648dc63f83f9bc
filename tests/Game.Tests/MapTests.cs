/*
 * Drives the game end to end through a scripted host and checks the map, its battles, sweeps, star
 * boxes and the daily, tutorial, special and burning-map battles against configs and canned server
 * replies. Each test builds a reply directory with Play.Replies, whose edits patch named JSON
 * replies, and starts a fresh Play in the town with Start. It then clicks through screens by
 * object or handler name, and waits on frames with Until. Requests the game sent are read back
 * through Sent from RequestLog, and player state through PlayerData, LocalStoreData and the cached
 * map data. The shared helpers ToMap, Fight and OpenStage fix the order of clicks that every map
 * battle goes through.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using GameData;
using UnityEngine;
using Xunit;

/// <summary>The map (Game_MapS1), a stage battle from the map through BattleManager to its reward screen, sweeps.</summary>
public class MapTests : RequestLog
{
    /// <summary>The player's heroes as the server sends them, with these stats.</summary>
    static (string, Action<JsonObject>) Heroes(int hp, int atk)
    {
        // The pair is a reply file name plus an edit that Play.Replies applies to that reply, so
        // it can be passed alongside other edits.
        return ("GetGeneralList.json", j =>
        {
            // Every entry of the generals object gets the same maximum hp and attack, so one call
            // sets the strength of the whole roster.
            foreach (var g in j["generals"].AsObject())
            {
                g.Value["hp_max"] = hp;
                g.Value["attack_max"] = atk;
            }
        });
    }

    /// <summary>The game afresh, in the town.</summary>
    static Play Start(string replies, int progress = -1)
    {
        // Every test starts here, so no test depends on state left in a Play from another test.
        var play = new Play(replies);
        play.EnterTown();
        // The default of -1 leaves the saved progress untouched, which is why the loss and daily
        // tests can expect CurLevel still to be -1 afterwards.
        if (progress > 0)
        {
            LocalStoreData.SLevel.CurLevel = progress; // the last stage won, as this device saved it
        }
        return play;
    }

    static void ToMap(Play play)
    {
        GameUIManager.Show(EmMainUIBtnFuncType.ToMapScene);
        // Both conditions are needed: the scene name alone is true before the first stage node
        // exists to be clicked.
        Assert.True(play.Host.WaitUntil(() => Application.loadedLevelName == "Game_MapS1" && GameHost.FindShown("10110001") != null), "the map does not show");
        // After the node appears, ten more frames run before control returns to the caller's first
        // click.
        play.Host.Frames(10);
    }

    /// <summary>On the map, the first stage's fight with the heroes the team screen offers.</summary>
    static void Fight(Play play)
    {
        // The order matters: each click needs the screen that the previous wait brought up.
        play.Click("10110001");
        Until(play, () => play.Shown<MapPassUI>() != null, "the stage panel");
        play.Click("MapPassUI.OnAttClick");
        Until(play, () => play.Label("Lab_count") != null, "the team screen");
        play.Click("HeroIntoBattlePanel.OnFightClick");
    }

    static string[] Stages()
    {
        // Only active objects that carry a MapNodeUI count, so locked or hidden nodes are left
        // out; sorting by name lets the result match the sorted expected arrays whatever the scene
        // order.
        return EngineHost.AllObjects.Where(o => o != null && o.activeInHierarchy && o.GetComponents<Component>().OfType<MapNodeUI>().Any())
            .Select(o => o.name).OrderBy(n => n).ToArray();
    }

    static void Until(Play play, Func<bool> condition, string what, int frames = 3000)
    {
        // On a timeout the message carries the host's dump of what is shown and the last engine
        // exception, which are the only clues a failing run leaves.
        Assert.True(play.Host.WaitUntil(condition, frames), what + " does not come\n" + play.Host.Show() + EngineHost.LastException);
    }

    [Fact]
    public void TheMapShowsItsStagesStarsAndLocksFromTheConfigsAndProgress()
    {
        string replies = Play.Replies(("GetAttackInfo.json", j =>
        {
            // The stars come to 3 + 2 + 3 = 8, the total that curLab is checked against below.
            j["infos"] = JsonNode.Parse("{\"10110001\":{\"cp_id\":10110001,\"star\":3},\"10110002\":{\"cp_id\":10110002,\"star\":2},\"10110003\":{\"cp_id\":10110003,\"star\":3}}");
            // One attack recorded on the first stage drives the attack counter checked in the
            // stage panel.
            j["atkInfos"] = JsonNode.Parse("{\"10110001\":1}");
        }));
        using (var play = Start(replies, 10110002))
        {
            ToMap(play);
            // A stage of map 1 counts as open when its LastID is at most the saved progress; with
            // 10110002 saved, the three stages above qualify.
            var expected = ConfigManager.GetConfigs<MapHardConfig>().Datas
                .Where(c => c.ID.StartsWith("10110") && c.LastID <= 10110002).Select(c => c.ID).OrderBy(n => n).ToArray();
            Assert.Equal(new[] { "10110001", "10110002", "10110003" }, expected);
            Assert.Equal(expected, Stages());
            var boxes = ConfigManager.GetConfigs<MapStarConfig>().Datas.Where(c => c.MapID == 1).ToList();
            Assert.Equal("8", play.Label("curLab"));
            // maxLab shows the star count of the map's last box row.
            Assert.Equal(boxes.Last().mapCount.ToString(), play.Label("maxLab"));
            Assert.Equal(boxes[0].StarCount.ToString(), play.Label("boxLabs0"));

            play.Click("10110001");
            Until(play, () => play.Shown<MapPassUI>() != null, "the stage panel");
            var stage = ConfigManager.GetConfig<MapHardConfigItem>("10110001");
            Assert.Equal(stage.Name, play.Label("LevelLab"));
            // The expected text pairs the stage's PassCount with the one attack recorded above;
            // with a PassCount of 5 it reads "4/5".
            Assert.Equal((stage.PassCount - 1) + "/" + stage.PassCount, play.Label("AttCountLab"));
            Assert.Equal(stage.Energy.ToString(), play.Label("PowerLab"));
            Assert.Equal(3, play.Shown<MapPassUI>().StarObjs.Count(o => o.activeSelf));
            // The hard tab shows exactly when the stage's LockCount is at least 2.
            Assert.Equal(stage.LockCount >= 2, play.Shown<MapPassUI>().HardBtn.activeSelf);
            play.Click("hard"); // the same place's hard stage
            Assert.Equal(ConfigManager.GetConfig<MapHardConfigItem>("10120001").Gold, play.Label("GoldLab"));
            Assert.False(play.Shown<MapPassUI>().VeryHardBtn.activeSelf); // 10130001 is the gold trial, not its very hard stage

            play.Click("MapPassUI.OnClose");
            play.Click("10110003"); // a stage with no hard row shows no hard tab
            // Waiting on the stage's name rather than on the panel matters because the panel
            // object can still be found from the first stage.
            Until(play, () => play.Label("LevelLab") == "River Ford", "the third stage's panel");
            Assert.False(play.Shown<MapPassUI>().HardBtn.activeSelf);
        }
    }

    [Fact]
    public void AStageWonFromTheMapShowsTheRepliesRewardAndOpensTheNextStage()
    {
        // The unedited reply directory is used, so the battle reply read next is the one the game
        // will get.
        string dir = Play.ReplyDir; // the shipped guest's heroes win the first stage
        var reply = JsonNode.Parse(File.ReadAllText(Path.Combine(dir, "BattlePost.json")));
        using (var play = Start(dir))
        {
            ToMap(play);
            // With no saved progress only the first stage is open.
            Assert.Equal(new[] { "10110001" }, Stages());
            int energy = PlayerData.RoleData.energy;
            play.Click("10110001");
            Until(play, () => play.Shown<MapPassUI>() != null, "the stage panel");
            play.Click("MapPassUI.OnAttClick");
            Until(play, () => play.Label("Lab_count") != null, "the team screen");
            // The default roster offers two heroes on the team screen.
            Assert.Equal("2/" + HeroIntoBattlePanel.MaxHeros, play.Label("Lab_count"));
            play.Click("HeroIntoBattlePanel.OnFightClick");
            // A battle runs on its own, so the wait allows far more frames than the default.
            Until(play, () => play.Shown<BattleRewardPanel>() != null, "the battle's end", 30 * 200);

            Assert.True(play.Shown<BattleField>().IsWin);
            // The last BattlePost is the one this battle sent.
            var post = Sent("BattlePost").Last();
            Assert.Equal("10110001", post["cid"].ToString());
            // Each of the three security requests must have gone out at least once during a won
            // battle.
            foreach (string security in new[] { "BeforeBattleSecurity", "AfterBattleSecurity1", "AfterBattleSecurity2" })
            {
                Assert.NotEmpty(Sent(security));
            }
            // The reward screen fills its labels some frames after it shows, hence a wait before
            // the later labels are read directly.
            Until(play, () => play.Label("Gold") == reply["gold"].ToString(), "the reward's gold");
            Assert.Equal(reply["food"].ToString(), play.Label("Food"));
            Assert.Equal(reply["exp"].ToString(), play.Label("Exp"));
            // the reply's copy of the hero leaves him his stats
            Assert.NotEqual(0, PlayerData.GetRedHero((int)reply["generals"][0]["general_id"]).BattleData.HpMax);
            var stage = ConfigManager.GetConfig<MapHardConfigItem>("10110001");
            // The expected drop is one less than the stage's Energy: with an Energy of 6, energy
            // falls by 5.
            Assert.Equal(energy - (stage.Energy - 1), PlayerData.RoleData.energy);
            // The won stage becomes the saved progress, which opens the next stage on the map.
            Assert.Equal(10110001, LocalStoreData.SLevel.CurLevel);

            play.Click("BattleRewardPanel.OnBtnClick");
            Until(play, () => Application.loadedLevelName == "Game_MapS1" && GameHost.FindShown("10110002") != null, "the map after the battle");
            // The map returns with the next stage added to the open ones.
            Assert.Equal(new[] { "10110001", "10110002" }, Stages());

            // The first win hands the guide its battle step, shown back in the town.
            GuidelMapper mapper = Resources.Load<GuideCfg>("Guide/cfg").GetStepIDByBattle("10110001");
            // The step's text is looked up from the guide config that maps this battle to a guide
            // and step, then awaited in the town.
            GameManager.EnterHome();
            string des = Resources.Load<GuideData>("Guide/" + mapper.GuideID).GetStep(mapper.StepID).Des;
            Until(play, () => play.Label("lbcontent") == des, "the battle's guide step");
            // its tap, forwarded to the task button, opens the tasks
            Until(play, () => play.Shown<GuidePanel>().Point.gameObject.activeInHierarchy, "the guide's pointer");
            play.Click("GuidePanel.OnGuideBtnClick");
            Until(play, () => play.Shown<TaskPanel2>() != null, "the tasks");
        }
    }

    [Fact]
    public void LearnedRageSkillsAndAGodGeneralsSkillPlayWithTheCloseUpOnAndOffAndTheBattleEnds()
    {
        string replies = Play.Replies(("GetGeneralList.json", j =>
        {
            // The entry is copied through its JSON text because a System.Text.Json node with a
            // parent cannot be added under a second key.
            var god = JsonNode.Parse(j["generals"]["4200001"].ToJsonString()).AsObject();
            (god["general_id"], god["quality"], god["star_level"], god["god_general_id"], god["god_skill4_level"]) = (4200003, 9, 5, 4200003, 1);
            j["generals"]["4200003"] = god;
            // The two default heroes learn their rage skill, so all three heroes on the team have
            // one.
            foreach (string id in new[] { "4200001", "4200002" }) j["generals"][id]["big_skill_lvl"] = 1;
        }));
        // The whole battle runs twice in fresh games, once with the close-up camera setting on and
        // once off.
        foreach (bool closeUp in new[] { true, false })
        {
            using (var play = Start(replies))
            {
                LocalStoreData.SGame.SettingBigSkillCamOff = closeUp; // what the settings' switch2 keeps
                ToMap(play);
                play.Click("10110001");
                Until(play, () => play.Shown<MapPassUI>() != null, "the stage panel");
                play.Click("MapPassUI.OnAttClick");
                // Three heroes are now offered: the two defaults and the added copy.
                Until(play, () => play.Label("Lab_count") == "3/" + HeroIntoBattlePanel.MaxHeros, "the team screen");
                play.Click("HeroIntoBattlePanel.OnFightClick");
                // An exception also ends the wait, so a throw fails on the null check below
                // instead of timing out.
                Until(play, () => play.Shown<BattleRewardPanel>() != null || EngineHost.LastException != null, "the battle's end", 30 * 200);
                Assert.Null(EngineHost.LastException);
                // each hero began his rage skill (Zhao Yun: his god skill)
                var heroes = play.Shown<BattleField>().Nodes.Where(n => n.IsLeft && n.OriData.HeroID / 100000 == 42).ToList();
                Assert.Equal(3, heroes.Count);
                Assert.All(heroes, n => Assert.NotEqual(0, n.BSkillSecurityAngry));
            }
        }
    }

    [Fact]
    public void AllThreeLearnedSkillsStrikeWhatTheirEffectsMeetAndTheStageIsWon()
    {
        string replies = Play.Replies(("GetGeneralList.json", j =>
        {
            foreach (string id in new[] { "4200001", "4200002" })
            {
                // Both heroes learn all three skills.
                foreach (string skill in new[] { "small_skill_lvl", "big_skill_lvl", "skill_lv3" }) j["generals"][id][skill] = 1;
                j["generals"][id]["quality"] = 6; // the third skill's quality
            }
        }));
        using (var play = Start(replies))
        {
            ToMap(play);
            Fight(play);
            // Guan Yu's rage skill puts its buff on each unit it strikes
            Until(play, () => play.Shown<BattleField>().Nodes.Any(n => n && n.GetComponents<BuffStatus>().Any(b => b.bci.ID == "110001")), "the rage skill's buff", 30 * 200);
            // The combat records are taken while the battle runs; the checks after its end read
            // these same objects.
            var heroes = new[] { "4200001", "4200002" }.Select(id => AppRoot.GetInstance<GameBattleSecurity>().LeftCombatDatas[id]).ToList();
            Until(play, () => play.Shown<BattleRewardPanel>() != null || EngineHost.LastException != null, "the battle's end", 30 * 200);
            Assert.Null(EngineHost.LastException);
            Assert.True(play.Shown<BattleField>().IsWin);
            Assert.NotEmpty(Sent("BattlePost"));
            // each hero's rage skill and third skill struck (what AfterBattleSecurity1 recorded)
            Assert.All(heroes, hero => Assert.True(hero.BigSkillData.SkillHitCount > 0 && hero.BigSkillData.SkillDmgTotal > 0 && hero.SmallSkillData.SkillHitCount > 0));
            // the hit rows of his small skills are filed under each small cast's own count
            var smallRows = AppRoot.GetInstance<GameBattleSecurity>().ServerData.dic["4200001"].SkillData.Keys.Where(k => k[0] == 's').ToList();
            Assert.NotEmpty(smallRows);
            // A key such as "s2" parses to 2, which must lie between 1 and the number of small
            // casts.
            Assert.All(smallRows, k => Assert.InRange(int.Parse(k.Substring(1)), 1, heroes[0].SmallSkillData.SkillCount));
        }
    }

    [Fact]
    public void TheRageSkillStandsAtItsCasterAndWeakensEachEnemyItStrikesForItsTime()
    {
        // weak heroes, so the enemies still stand when Guan Yu's rage comes; only he has skills
        string replies = Play.Replies(Heroes(400, 2), ("GetGeneralList.json", j =>
        {
            foreach (string skill in new[] { "small_skill_lvl", "big_skill_lvl" }) j["generals"]["4200001"][skill] = 1;
            // Only this hero gets skills and a raised quality; the Heroes edit before it has
            // already weakened the whole roster.
            j["generals"]["4200001"]["quality"] = 2;
        }));
        using (var play = Start(replies))
        {
            ToMap(play);
            Fight(play);
            GameObject effect = null;
            // The found object is kept through the assignment inside the condition, for the checks
            // that follow.
            Until(play, () => (effect = GameObject.Find("eff_130001(Clone)")) != null, "the rage skill's effect", 30 * 200);
            BattleNode guanYu = play.Shown<BattleField>().Nodes.First(n => n && n.OriData.CfgID == "4200001");
            // a left caster's effect stands where he stands and faces his way
            Assert.Equal(guanYu.transform.position, effect.transform.position);
            // The effect's rotation is compared with the hero's model rather than the hero's own
            // transform.
            Assert.Equal(guanYu.GetComponent<AvatarCreator>().Model.transform.eulerAngles, effect.transform.eulerAngles);
            BattleNode enemy = null;
            // The first enemy found carrying a damage buff is kept, and the rest of the test
            // watches that one unit.
            Until(play, () => (enemy = play.Shown<BattleField>().Nodes.FirstOrDefault(n => n && !n.IsLeft && n.BuffAddDmgLst.Count > 0)) != null, "the buff on an enemy");
            // Each of its buffs is this skill's, given as a percentage with a negative amount.
            Assert.All(enemy.BuffAddDmgLst, b => Assert.True(b.bci.ID == "110001" && b.bPercentage && b.addDmg < 0));
            // The same enemy must lose the buff while the battle goes on.
            Until(play, () => enemy.BuffAddDmgLst.Count == 0, "the buff's end");
            // Its hp above zero shows that the buff ran out on a living unit rather than being
            // cleared by its death.
            Assert.True((int)enemy.Hp > 0);
            Assert.Null(EngineHost.LastException);
        }
    }

    [Fact]
    public void ALostStageGrantsNothing()
    {
        // These stats are low enough for the heroes to lose.
        using (var play = Start(Play.Replies(Heroes(300, 20))))
        {
            ToMap(play);
            int energy = PlayerData.RoleData.energy;
            Fight(play);
            // The heroes fall; the units left to send (drag input) keep the fight on until its time is up.
            Until(play, () => play.Shown<BattleRewardPanel>() != null, "the battle's end", 30 * 200);
            Assert.False(play.Shown<BattleField>().IsWin);
            // The loss shows the reward panel under its loss name.
            Assert.Equal("rewardlostui", play.Shown<BattleRewardPanel>().name);
            Assert.NotEmpty(Sent("BattlePost"));
            // A loss still posts the battle but sends no AfterBattleSecurity1.
            Assert.Empty(Sent("AfterBattleSecurity1"));
            // Neither the energy nor the saved progress changes after a loss.
            Assert.Equal(energy, PlayerData.RoleData.energy);
            Assert.Equal(-1, LocalStoreData.SLevel.CurLevel);
            // Picking this button before confirming sends the player to the town's smithy instead
            // of the map.
            play.Click("btn3"); // the loss screen's way to the smithy
            play.Click("BattleRewardPanel.OnBtnClick");
            Until(play, () => Application.loadedLevelName == Const.TOWNLEVEL && play.Shown<SmeltPanel2>() != null, "the smithy after the battle");
        }
    }

    [Fact]
    public void TooLittleEnergyForTheStageStartsNoBattle()
    {
        // The login reply is patched to one energy point below the stage's cost.
        int cost = ConfigManager.GetConfig<MapHardConfigItem>("10110001")?.Energy ?? 6;
        using (var play = Start(Play.Replies(("Login.json", j => j["role"]["energy"] = cost - 1))))
        {
            ToMap(play);
            play.Click("10110001");
            Until(play, () => play.Shown<MapPassUI>() != null, "the stage panel");
            play.Click("MapPassUI.OnAttClick");
            // The attack click opens the energy purchase screen instead of the team screen.
            Until(play, () => play.Shown<BuyFoodPanel>() != null, "the energy purchase screen");
            Assert.Equal(cost - 1, PlayerData.RoleData.energy);
            Assert.Null(play.Shown<HeroIntoBattlePanel>());
            // The energy is unchanged, no team screen shows and the map stays loaded.
            Assert.Equal("Game_MapS1", Application.loadedLevelName);
        }
    }

    [Fact]
    public void EnergyBoughtOnTheMapLeavesTheMapShownAndTheStageIsFought()
    {
        // Starting with 3 energy sends the attack click to the purchase screen.
        using (var play = Start(Play.Replies(("Login.json", j => j["role"]["energy"] = 3))))
        {
            ToMap(play);
            play.Click("10110001");
            Until(play, () => play.Shown<MapPassUI>() != null, "the stage panel");
            play.Click("MapPassUI.OnAttClick");
            play.Click("BuyFoodPanel.OnBuyBtnClicks");
            play.Click("BuyEngryUI.buyHungerOnClick");
            // The purchase completes in a later frame, so the test waits for the new energy value.
            Until(play, () => PlayerData.RoleData.energy == 63, "the bought energy");
            play.Click("BuyEngryUI.BrtClose");
            // Closing the purchase must not bring up the town over the map, and the stage must
            // still be fightable.
            Assert.Null(play.Shown<TownMainUIPanel2>());
            Assert.Null(EngineHost.LastException);
            Fight(play);
            Until(play, () => play.Shown<BattleRewardPanel>() != null, "the battle's end", 30 * 200);
            Assert.NotEmpty(Sent("BattlePost"));
        }
    }

    /// <summary>
    /// Matching the panel's stage id keeps a panel left over from another stage from satisfying the
    /// wait.
    /// </summary>
    static void OpenStage(Play play, string id)
    {
        play.Click(id);
        Until(play, () => play.Shown<MapPassUI>() != null && play.Shown<MapPassUI>().M_gkId.ToString() == id, "the stage panel");
    }

    [Fact]
    public void AClearedStageIsSweptOnceAndTenTimes()
    {
        string replies = Play.Replies(
            ("Login.json", j => { j["role"]["level"] = 23; j["vip_level"] = 5; }),
            ("GetAttackInfo.json", j => j["infos"] = JsonNode.Parse("{\"10110001\":{\"cp_id\":10110001,\"star\":3}}")),
            ("SweepBattleTen.json", j =>
            {
                // The ten-sweep reply reports two sweeps done, a new energy of 70, and one item
                // entry per sweep.
                j["energy"] = 70;
                j["j_count"] = 2;
                j["rwd_data"]["item_infos"] = JsonNode.Parse("[{\"items\":[],\"itemsCount\":[]},{\"items\":[],\"itemsCount\":[]}]");
            }));
        using (var play = Start(replies, 10110001))
        {
            ToMap(play);
            var stage = ConfigManager.GetConfig<MapHardConfigItem>("10110001");
            int energy = PlayerData.RoleData.energy, gold = PlayerData.RoleData.gold, ingots = PlayerData.RoleData.gold_bond;
            OpenStage(play, "10110001");
            // The ticket count is read before sweeping and must match the panel's label.
            int tickets = PlayerData.GetCountByCfgID("5600099");
            Assert.Equal(tickets.ToString(), play.Label("SaodangCount"));

            play.Click("MapPassUI.OnSaodangClick");
            Until(play, () => play.Shown<MultyAtkRewardPanel>() != null, "the sweep's reward");
            var post = Sent("SweepBattlePost").Last();
            Assert.Equal("10110001", post["cid"].ToString());
            // A single sweep posts a level of 1.
            Assert.Equal("1", post["level"].ToString());
            // The message is formatted with the count left after one ticket is used.
            Assert.True(play.Says(string.Format(LocalizationManager.GetCommonWord("SweepSuccess"), tickets - 1)));
            Assert.Equal(tickets - 1, PlayerData.GetCountByCfgID("5600099"));
            // A sweep costs the stage's full Energy, unlike a won battle.
            Assert.Equal(energy - stage.Energy, PlayerData.RoleData.energy);
            // a sweep leaves the player his level and adds its gold, as a battle does
            Assert.Equal(23, PlayerData.Lv);
            // The gold check adds the amount from the sweep reply stored in the reply directory.
            gold += (int)Play.Reply("SweepBattlePost", replies)["gold"];
            Assert.Equal(gold, PlayerData.RoleData.gold);
            var cache = AppRoot.GetInstance<CacheData>();
            // The cached attack count of the stage rises to 1.
            Assert.Equal(1, cache.MapData[cache.SelectMapName].atkInfos["10110001"]);
            play.Click("MultyAtkRewardPanel.OnCloseBtnClick2");
            Assert.Null(play.Shown<MultyAtkRewardPanel>());
            // The whole single sweep must have passed without any engine exception.
            Assert.Equal(0, EngineHost.ExceptionCount);

            // Ten sweeps: as many as the energy and the stage's attacks left allow; the reply's sweeps count.
            OpenStage(play, "10110001");
            play.Click("MapPassUI.OnClickVipBtn");
            Until(play, () => play.Shown<SweepBattleTenPanel>() != null, "the ten sweeps' reward");
            // the lord's exp bar reads the level data past his level 23
            Until(play, () => play.Label("Lab_lv") == "Lv. " + Play.Reply("SweepBattleTen", replies)["generals"][0]["level"], "the lord's level");
            var ten = Sent("SweepBattleTen").Last();
            Assert.Equal("10110001", ten["cid"].ToString());
            Assert.Equal("0", ten["b_index"].ToString());
            // One attack from the single sweep plus the reply's two sweeps gives 3.
            Assert.Equal(1 + 2, cache.MapData[cache.SelectMapName].atkInfos["10110001"]);
            // Energy is taken from the reply's value, not computed on the client.
            Assert.Equal(70, PlayerData.RoleData.energy);
            // Tickets fall by one for the single sweep and by two more for the two sweeps done.
            Assert.Equal(tickets - 1 - 2, PlayerData.GetCountByCfgID("5600099"));
            Assert.Equal(23, PlayerData.Lv);
            // Ingots stay the same through both sweeps.
            Assert.Equal(ingots, PlayerData.RoleData.gold_bond);
            // Each of the two sweeps adds the reply's reward gold: with 100 gold per sweep, 200 is
            // added.
            Assert.Equal(gold + 2 * (int)Play.Reply("SweepBattleTen", replies)["rwd_data"]["gold"], PlayerData.RoleData.gold);
            // the reply's copy of the lord leaves him his stats
            Assert.NotEqual(0, PlayerData.GetRedHero((int)Play.Reply("SweepBattleTen", replies)["generals"][0]["general_id"]).BattleData.HpMax);
        }
    }

    [Fact]
    public void AStarBoxOpensOnceTheMapsStarsReachIt()
    {
        // The two stages hold 3 + 2 = 5 stars.
        string dir = Play.Replies(("GetAttackInfo.json", j => j["infos"] = JsonNode.Parse("{\"10110001\":{\"cp_id\":10110001,\"star\":3},\"10110002\":{\"cp_id\":10110002,\"star\":2}}")));
        var reply = JsonNode.Parse(File.ReadAllText(Path.Combine(dir, "AcquiredMapStarRwd.json")));
        using (var play = Start(dir, 10110002))
        {
            ToMap(play);
            var boxes = ConfigManager.GetConfigs<MapStarConfig>().Datas.Where(c => c.MapID == 1).ToList();
            // The 5 stars reach the first box and fall short of the second, which the rest of the
            // test relies on.
            Assert.True(boxes[0].StarCount <= 5 && boxes[1].StarCount > 5);
            play.Click("boxUIs1");
            Until(play, () => play.Shown<MapPricePanel>() != null, "the second box");
            Assert.Equal(boxes[1].StarCount.ToString(), play.Label("StarCount"));
            Assert.False(play.Shown<MapPricePanel>().Btn.activeSelf);
            // The host's click reports false when the named handler has nothing shown to take it.
            Assert.False(play.Host.Click("MapPricePanel.OnGetPriceClick")); // its claim button is hidden
            play.Click("MapPricePanel.OnClose");
            Until(play, () => play.Shown<MapPricePanel>() == null, "the box's closing");

            // The first item of the canned box reply is tracked, and its count from before the
            // claim is kept.
            string prop = reply["bagItems"][0]["item_id"].ToString();
            int had = PlayerData.GetCountByCfgID(prop);
            play.Click("boxUIs0");
            Until(play, () => play.Shown<MapPricePanel>() != null, "the first box");
            Assert.Equal(boxes[0].StarCount.ToString(), play.Label("StarCount"));
            Assert.True(play.Shown<MapPricePanel>().Btn.activeSelf);
            play.Click("MapPricePanel.OnGetPriceClick");
            Until(play, () => Sent("AcquiredMapStarRwd").Any(), "the box's request");
            var post = Sent("AcquiredMapStarRwd").Last();
            Assert.Equal("1", post["map_id"].ToString());
            // The first box, boxUIs0, posts step 1, and the cache then holds its claim under the
            // key "1".
            Assert.Equal("1", post["step"].ToString());
            // The item's count grows by the reply's count, which arrives some frames after the
            // request.
            Until(play, () => PlayerData.GetCountByCfgID(prop) == had + (int)reply["bagItems"][0]["item_count"], "the box's items");
            Assert.True(AppRoot.GetInstance<CacheData>().MapStarData[1].infos.ContainsKey("1"));
        }
    }

    [Fact]
    public void TheTutorialBattleIsFoughtWithItsFixedHeroesAndPosted()
    {
        // No reply directory is given to this game.
        using (var play = Start(null))
        {
            // What the guide's step calls.
            AppRoot.GetInstance<BattleManager>().CreateTutorialsBattle();
            Until(play, () => play.Shown<TutorialsBattleUIPanel>() != null && play.Label("Lab_defName") != null, "the tutorial battle");
            // The defender's label is the localized name from BattleManager followed by level 1.
            Assert.Equal(LocalizationManager.Instance.GATData.Get("BattleManager.cs_0") + " Lv.1", play.Label("Lab_defName"));
            // Left units are gathered from every active object, and Contains below allows any
            // further left units.
            var heroes = EngineHost.AllObjects.Where(o => o != null && o.activeInHierarchy).SelectMany(o => o.GetComponents<Component>().OfType<BattleNode>())
                .Where(n => n.IsLeft && n.OriData != null).Select(n => Convert.ToString(n.OriData.CfgID)).ToList();
            foreach (string hero in new[] { "4210002", "4210006", "4210004", "4999000" }) // BattleManager's tutorial heroes
            {
                Assert.Contains(hero, heroes);
            }
            Until(play, () => play.Shown<BattleRewardPanel>() != null, "the battle's end", 30 * 200);
            Assert.True(play.Shown<BattleField>().IsWin);
            // The battle is posted under BattleManager's tutorial stage id.
            Assert.Equal(BattleManager.Tb1, Sent("BattlePost").Last()["cid"].ToString());
        }
    }

    [Fact]
    public void ADailyBattleFromTheTownIsFoughtAsADayStageAndLeavesTheMapAsItWas()
    {
        string dir = Play.Replies(Heroes(5000, 400));
        var reply = JsonNode.Parse(File.ReadAllText(Path.Combine(dir, "BattlePost.json")));
        using (var play = Start(dir))
        {
            GameUIManager.Show(EmMainUIBtnFuncType.DialyBattle);
            Until(play, () => play.Shown<DayBattlePanel>() != null && GameHost.FindShown("10130001") != null, "the daily battles");
            // The daily stages are the config rows of the panel's battle type, and the grid must
            // list them in config order.
            var daily = ConfigManager.GetConfigs<MapHardConfig>().Datas.Where(c => c.BtType == play.Shown<DayBattlePanel>().DailyBtType).ToList();
            Assert.Equal(daily.Select(c => c.ID), play.Shown<DayBattlePanel>().StageGrid.transform.Cast<Transform>().Select(t => t.name));
            // The first daily stage the player's level allows is fought.
            var stage = daily.First(c => c.LimitLv <= PlayerData.Lv);
            int energy = PlayerData.RoleData.energy;

            play.Click(stage.ID);
            Until(play, () => play.Label("Lab_count") != null, "the team screen");
            Assert.Equal(stage.Name, play.Label("Lab_name"));
            play.Click("HeroIntoBattlePanel.OnFightClick");
            Until(play, () => play.Shown<BattleRewardPanel>() != null, "the battle's end", 30 * 200);

            Assert.True(play.Shown<BattleField>().IsWin);
            Assert.Equal(stage.ID, Sent("BattlePost").Last()["cid"].ToString());
            // The security record names a day battle (round type 4), its stage and energy.
            string[] before = Sent("BeforeBattleSecurity").Last()["content"].ToString().Split('|');
            // The pipe-split content holds the round type and stage id as its sixth and seventh
            // fields, and the energy as its eleventh.
            Assert.Equal(new[] { "4", stage.ID }, before.Skip(5).Take(2));
            Assert.Equal(stage.Energy.ToString(), before[10]);
            Until(play, () => play.Label("Gold") == reply["gold"].ToString(), "the reward's gold");
            // Like a map stage, the daily win costs one less than the stage's Energy.
            Assert.Equal(energy - (stage.Energy - 1), PlayerData.RoleData.energy);
            Assert.Equal(-1, LocalStoreData.SLevel.CurLevel); // a day stage opens no map stage

            play.Click("BattleRewardPanel.OnBtnClick");
            // Confirming the reward returns to the town, not to the map.
            Until(play, () => Application.loadedLevelName == Const.TOWNLEVEL && play.Shown<TownMainUIPanel2>() != null, "the town after the battle");
        }
    }

    [Fact]
    public void ASpecialBattleStartedBySrcsBattleTestIsFoughtPostedAndPaid()
    {
        string dir = Play.Replies(Heroes(5000, 400));
        var reply = JsonNode.Parse(File.ReadAllText(Path.Combine(dir, "SpecialBattlePost.json")));
        using (var play = Start(dir))
        {
            // No screen starts a special battle (GameUIManager.Show(SpecialBattle) does nothing);
            // src's own starter is the BattleTest component of a test scene.
            var level = Resources.Load<SpecialBattleDefData>("BattleSpecial/1");
            // The starter's fields are set right after AddComponent, before any further frame
            // runs.
            var starter = new GameObject("BattleTest").AddComponent<BattleTest>();
            starter.BattleType = EmBattleArgType.PVESpecial;
            starter.SpLevelID = "1";
            int gold = PlayerData.RoleData.gold;
            Until(play, () => play.Shown<SpecialBattleUIPanel>() != null, "the special battle");
            Assert.Equal("1", Sent("StartSpecialBattleRequire").Last()["id"].ToString());
            // Enemies are the right-side units, compared sorted so spawn order does not matter.
            var enemies = EngineHost.AllObjects.Where(o => o != null && o.activeInHierarchy).SelectMany(o => o.GetComponents<Component>().OfType<BattleNode>())
                .Where(n => !n.IsLeft && n.OriData != null).Select(n => Convert.ToString(n.OriData.CfgID)).OrderBy(c => c);
            // The enemies are exactly the level's fixed monsters together with its random ones.
            Assert.Equal(level.Monsters.Concat(level.RandomMonsters).Select(m => m.CfgID).OrderBy(c => c), enemies);

            Until(play, () => play.Shown<BattleRewardPanel>() != null, "the battle's end", 30 * 200);
            Assert.True(play.Shown<BattleField>().IsWin);
            var consume = Sent("SpecialBattlePost").Last()["consume"];
            Assert.Equal("1", consume["cp_id"].ToString());
            Assert.Equal("1", consume["result"].ToString());
            // The posted heroes are the first five of the player's heroes with HeroType 0,
            // compared as sorted ids.
            var picked = PlayerData.RedHeros.Where(h => h.BattleData.HeroType == 0).Take(5).Select(h => h.BattleData.GeneralID.ToString());
            Assert.Equal(picked.OrderBy(h => h), consume["heros"].AsObject().Select(h => h.Key).OrderBy(h => h));
            // Gold rises by the special battle reply's gold.
            Assert.Equal(gold + (int)reply["gold"], PlayerData.RoleData.gold);

            play.Click("BattleRewardPanel.OnBtnClick");
            Until(play, () => Application.loadedLevelName == Const.TOWNLEVEL && play.Shown<TownMainUIPanel2>() != null, "the town after the battle");
        }
    }

    [Fact]
    public void ALockedChestOfTheBurningMapShowsItsPreview()
    {
        using (var play = Start(null))
        {
            GameUIManager.Show(EmMainUIBtnFuncType.SpecialBattle2);
            // The chests take their states once the map's battle info is in; each then reports to the map.
            Until(play, () => play.Shown<BcMapField>() != null && play.Shown<BcMapField>().bcBoxs.All(b => b.sendObj == play.Shown<BcMapField>().gameObject), "the burning map");
            // A chest whose second collider is still enabled is one not yet reached.
            var box = play.Shown<BcMapField>().bcBoxs.First(b => b.Coll2.enabled); // a chest not yet reached
            // The click is sent straight to this chest's object instead of by name, so it cannot
            // land on the stage node of the same name.
            UICamera.Notify(box.gameObject, "OnClick", null); // (a stage node shares its name)
            Until(play, () => play.Shown<BattleYulan>() != null, "the chest's preview");
            // The preview's title is the chest's own object name.
            Assert.Equal(box.name, play.Label("Lab_name"));
        }
    }
}
