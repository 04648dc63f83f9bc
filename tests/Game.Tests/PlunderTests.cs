/*
 * Tests the town's plunder map and site fights, the daily income, the PvP rank-up and rival
 * change, the thieves, and the burning map with its boxes, shop and reset. Each test copies the
 * reply directory with PvPTests.CopyReplies and patches fields by dotted path with PvPTests.Set.
 * It then plays a fresh Play and checks labels, player data and the requests recorded by Sent.
 * OpenPlunder and OpenBurning bring up their maps from the town, OpenCity shows one site, and
 * FightAndGiveUp starts a fight, gives it up and returns the posted result. A patched directory
 * can be reused by a later Play in the same test, so its earlier patches still apply.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using GameData;
using UnityEngine;
using Xunit;

/// <summary>Treasure plunder, its income, the rank-up, the burning map and the thieves, played from the town.</summary>
public class PlunderTests : RequestLog
{
    /// <summary>
    /// Reads the first UISprite on the object; First throws when the object has no UISprite.
    /// </summary>
    static bool Greyed(GameObject go) { return go.GetComponents<Component>().OfType<UISprite>().First().Greyed; }

    void OpenPlunder(Play play)
    {
        // Enter requests are counted before opening, so the wait requires exactly one new Enter
        // request for this open.
        int sent = Sent("Enter").Length;
        play.EnterTown();
        GameUIManager.Show(EmMainUIBtnFuncType.Precious);
        Assert.True(play.Host.WaitUntil(() => Application.loadedLevelName == "Game_Precious" && Sent("Enter").Length == sent + 1), "the plunder map does not open");
        // The private m_state flag turns true once the Enter reply is laid out. If the field is
        // not found, GetField returns null and the GetValue call throws.
        var state = typeof(PreciousMainControl).GetField("m_state", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        Assert.True(play.Host.WaitUntil(() => (bool)state.GetValue(play.Shown<PreciousMainControl>())), "the event is not laid out"); // the Enter reply is in
    }

    /// <summary>Starts the fight with the picked heroes, gives it up and returns the result posted.</summary>
    JsonNode FightAndGiveUp(Play play, string attack, string post)
    {
        // Host.Click is retried until the hero pick's attack button can be clicked.
        Assert.True(play.Host.WaitUntil(() => play.Host.Click(attack)), "no heroes to pick"); // once the pick shows
        Assert.True(play.Host.WaitUntil(() => Application.loadedLevelName == Const.BATTLELEVEL && play.Label("Lab_defName") != null, 900), "the fight does not start");
        play.Click("BattleUIPanel.OnGiveUpBtnClick");
        // Exactly one result must be posted under the given name within 600 frames.
        Assert.True(play.Host.WaitUntil(() => Sent(post).Length == 1, 600), "the result is not posted");
        // Giving up posts a result of 0.
        Assert.Equal(0, (int)Sent(post)[0]["consume"]["result"]);
        return Sent(post)[0];
    }

    PreciousFight OpenCity(Play play, string id)
    {
        // The text after the colon is passed to the click handler as the building ID.
        play.Click("PreciousMainControl.OnBuildingClick:" + id);
        // The site panel counts as shown only once its Output label has text.
        Assert.True(play.Host.WaitUntil(() => play.Shown<PreciousFight>() != null && !string.IsNullOrEmpty(play.Label("Output"))), "the site does not show");
        play.Host.Frames(5);
        return play.Shown<PreciousFight>();
    }

    [Fact]
    public void ASiteShowsItsOutputAndItsGrabEndsInAFightPostedForIt()
    {
        string dir = PvPTests.CopyReplies();
        // The patched post credits 500 for a level 3 site of type 2.
        PvPTests.Set(dir, "PreciousBattlePost", "income", 500);
        PvPTests.Set(dir, "PreciousBattlePost", "resource", JsonNode.Parse("{\"type\":2,\"level\":3}"));
        using (var play = new Play(dir))
        {
            OpenPlunder(play);
            JsonNode site = Play.Reply("Enter", dir)["resource"]["2"];
            JsonNode info = Play.Reply("ResourceInfo", dir);
            OpenCity(play, "2");
            Assert.Equal("LV." + site["level"], play.Label("BuildingLv"));
            // The speed label is the site's output from the Enter reply followed by the
            // PreciousFight.cs_5 unit text.
            Assert.Equal(site["output"] + "/" + Play.Word("PreciousFight.cs_5"), play.Label("Speed"));
            Assert.Equal(info["output"].ToString(), play.Label("Output"));
            Assert.Equal(Play.Word("PreciousFight.cs_9"), play.Label("Name")); // a robot guard holds it
            // a winery held by a robot yields 500 wine
            play.Click("PreciousFight.OnBoxClick");
            Assert.True(play.Says(Play.Word("PreciousFight.cs_14") + "500" + Play.Word("PreciousFight.cs_4")));

            play.Click("PreciousFight.OnAttack");
            // Single fails unless exactly one Grab was sent, and it must name site 2.
            Assert.Equal(2, (int)Sent("Grab").Single()["id"]);
            int food = PlayerData.Food;
            FightAndGiveUp(play, "PlunderControl.OnAttackClick", "PreciousBattlePost");
            // the result: the winery's take is credited, and its close goes back to the plunder map
            Assert.True(play.Host.WaitUntil(() => play.Label("Num") == "500"), "no result shows");
            // The result's building line ends with the patched level 3.
            Assert.Equal(Play.Word("PreciousResult.cs_1") + "LV.3", play.Label("BuildingName"));
            // The 500 income is added to the player's food.
            Assert.Equal(food + 500, PlayerData.Food);
            play.Click("PreciousResult.OnObjClose");
            // A second Enter request shows that the plunder map was reopened.
            Assert.True(play.Host.WaitUntil(() => Application.loadedLevelName == "Game_Precious" && Sent("Enter").Length == 2), "the plunder map does not open again");
        }
    }

    [Fact]
    public void ASiteLikeOneHeldOrWhileResting_IsRefusedAndARivalsSiteYieldsATenth()
    {
        string dir = PvPTests.CopyReplies();
        // The player holds site 5, which marks it with the PreciousMain07 banner.
        PvPTests.Set(dir, "Enter", "self_resource", new JsonArray(5)); // site 5 is a winery, like 2
        PvPTests.Set(dir, "ResourceInfo", "rival.uid", "u_rival1");
        PvPTests.Set(dir, "ResourceInfo", "rival.name", "Ares");
        PvPTests.Set(dir, "ResourceInfo", "output", 123);
        using (var play = new Play(dir))
        {
            OpenPlunder(play);
            Assert.Equal("PreciousMain07", GameObject.Find("bg/Building/5/banner").GetComponents<Component>().OfType<UISprite>().First().spriteName);
            var fight = OpenCity(play, "2");
            // Site 2 is of the same kind as the site held, so its attack button is greyed, and a
            // click gives the PreciousFight.cs_13 message.
            Assert.True(Greyed(fight.Attack));
            play.Click("PreciousFight.OnAttack");
            Assert.True(play.Says(Play.Word("PreciousFight.cs_13")));
            play.Click("PreciousFight.OnBoxClick"); // Ares holds it: a tenth of 123, rounded up
            // 123 / 10 = 12.3, shown as 13.
            Assert.True(play.Says(Play.Word("PreciousFight.cs_17") + "13" + Play.Word("PreciousFight.cs_4")));
        }
        // an ingot mine while the troops rest: told so, and offered the speed-up for ten ingots
        PvPTests.Set(dir, "Enter", "cool", 300);
        using (var play = new Play(dir))
        {
            OpenPlunder(play);
            OpenCity(play, "3");
            play.Click("PreciousFight.OnAttack");
            Assert.True(play.Says(Play.Word("PreciousFight.cs_12")));
            // A refused attack sends no Grab.
            Assert.Empty(Sent("Grab"));
            Assert.True(play.Host.WaitUntil(() => play.Shown<BcWarUI>() != null), "no speed-up offered");
            int ingot = PlayerData.Ingot;
            play.Click("BcWarUI.OnConfirmBtnClick");
            // Confirming clears the rest for ten ingots with one PreciousClearCool request.
            Assert.True(play.Host.WaitUntil(() => Sent("PreciousClearCool").Length == 1 && PlayerData.Ingot == ingot - 10), "the rest is not cut short");
            // With the rest cleared, the site can be attacked again.
            Assert.True(play.Shown<PreciousFight>().TimeToClick);
        }
    }

    [Fact]
    public void TheIncomeShowsTheDaysTakeAndClaimingItAddsIt()
    {
        string dir = PvPTests.CopyReplies();
        // The three patched amounts appear in order as the Money, Jiu and Gold labels. The Gold
        // label shows gold_b2, the ingots.
        PvPTests.Set(dir, "Income", "gold", 1200);
        PvPTests.Set(dir, "Income", "wine", 300);
        PvPTests.Set(dir, "Income", "gold_b2", 2);
        using (var play = new Play(dir))
        {
            OpenPlunder(play);
            play.Click("PreciousMainControl.Income");
            Assert.True(play.Host.WaitUntil(() => play.Label("Money") == "1200"), "the income does not show");
            Assert.Equal("300", play.Label("Jiu"));
            Assert.Equal("2", play.Label("Gold"));
            int gold = PlayerData.Gold, food = PlayerData.Food, ingot = PlayerData.Ingot;
            play.Click("PreciousRewards.OnBtnClick");
            Assert.True(play.Host.WaitUntil(() => play.Shown<PreciousRewards>() == null), "the claim does not close");
            // Claiming sends one GetIncome.
            Assert.Single(Sent("GetIncome"));
            // Gold rises by 1200, food by 300, and ingots by 2.
            Assert.Equal(gold + 1200, PlayerData.Gold);
            Assert.Equal(food + 300, PlayerData.Food);
            Assert.Equal(ingot + 2, PlayerData.Ingot);
        }
    }

    [Fact]
    public void AThiefIsFoughtOnHisStageAndTheResultPostedForIt()
    {
        // The unpatched default replies.
        using (var play = new Play())
        {
            play.EnterTown();
            GameUIManager.Show(EmMainUIBtnFuncType.Daobaozei);
            Assert.True(play.Host.WaitUntil(() => play.Shown<StolenTreasureMain>() != null), "the thieves do not show");
            GameObject slot = play.Shown<StolenTreasureMain>().Thiefs[0];
            // A thief slot is named by its stage, and its first label carries the thief's name.
            string stage = slot.name, thief = slot.GetComponentInChildren<UILabel>().text; // a slot named by a stage holds a thief, his name on it
            Assert.NotEmpty(thief);
            play.Click(stage);
            Assert.True(play.Host.WaitUntil(() => play.Label("Lab_name") == thief), "the thief does not show");
            // The items the slot shows must match the active item sprites of the fight panel, in
            // order.
            Assert.Equal(slot.transform.Find("reward").GetComponentsInChildren<UISprite>().Select(s => s.spriteName),
                play.Shown<StolenTreasureWar>().Spr_items.Where(s => s.gameObject.activeSelf).Select(s => s.spriteName)); // the items he carries
            play.Click("StolenTreasureWar.OnAttackClick");
            // The hero pick names the thief's stage as its target.
            Assert.True(play.Host.WaitUntil(() => play.Label("Lab_target") == stage), "no heroes to pick");
            // The thief fight is posted as a BattlePost whose cid is the stage.
            Assert.Equal(stage, FightAndGiveUp(play, "PlunderControl.OnAttackClick", "BattlePost")["cid"].ToString());
        }
    }

    [Fact]
    public void APlunderThatLiftsTheHonorPastARankShowsThePromotion()
    {
        string dir = PvPTests.CopyReplies();
        // Level 11 opens PvP, and the post's 1950 tokens lift the honor above the next rank's
        // level.
        PvPTests.Set(dir, "Login", "role.level", 11);
        PvPTests.Set(dir, "PvPBattlePost", "tokens", 1950); // past the next rank's honor
        using (var play = new Play(dir))
        {
            play.EnterTown();
            GameUIManager.Show(EmMainUIBtnFuncType.ToPvPScene);
            Assert.True(play.Host.WaitUntil(() => !string.IsNullOrEmpty(play.Label("LbGold"))), "the search screen does not show");
            // Confirms the search's cost, which leads to the hero pick.
            play.Click("CfmCostPanel.OnBtn");
            FightAndGiveUp(play, "PlunderControl.OnAttackClick", "PvPBattlePost");
            Assert.True(play.Host.WaitUntil(() => play.Shown<shengjie>() != null && play.Label("NewPost") != null, 600), "no promotion shows");
            var ranks = ConfigManager.GetConfigs<RankConfig>().Datas;
            // reached is the last rank whose level the honor meets, and next is the rank after it.
            // Indexing past the end would throw if the honor reached the last rank.
            var reached = ranks.Last(r => PlayerData.Honor >= r.level);
            var next = ranks[ranks.IndexOf(reached) + 1];
            Assert.Equal(reached.Name, play.Label("Post"));
            Assert.Equal(next.Name, play.Label("NewPost"));
            Assert.Equal(next.level.ToString(), play.Label("NewHonor"));
            play.Click("shengjie.Close");
            // Closing the promotion leads back to the town.
            Assert.True(play.Host.WaitUntil(() => Application.loadedLevelName == Const.TOWNLEVEL && play.Shown<TownMainUIPanel2>() != null), "the town does not come back");
        }
    }

    [Fact]
    public void ARivalChangeWithTooLittleGoldIsRefusedWithItsWord()
    {
        string dir = PvPTests.CopyReplies();
        PvPTests.Set(dir, "Login", "role.level", 11);
        PvPTests.Set(dir, "Login", "role.gold", 200); // 35 left after the search's 165
        PvPTests.Set(dir, "Login", "role.league_name", "Wei");
        // The rival is of the player's own league, so attacking him offers a change of rival
        // instead of a fight.
        PvPTests.Set(dir, "PvPSearchRequire", "targetInfos.role.league_name", "Wei"); // a rival of the player's league
        using (var play = new Play(dir))
        {
            play.EnterTown();
            GameUIManager.Show(EmMainUIBtnFuncType.ToPvPScene);
            Assert.True(play.Host.WaitUntil(() => !string.IsNullOrEmpty(play.Label("LbGold"))), "the search screen does not show");
            play.Click("CfmCostPanel.OnBtn");
            Assert.True(play.Host.WaitUntil(() => play.Host.Click("PlunderControl.OnAttackClick")), "no heroes to pick");
            Assert.True(play.Host.WaitUntil(() => play.Shown<ConfirmPanel>() != null, 900), "no change of rival is offered");
            play.Click("ConfirmPanel.OnConfirmBtnClick");
            Assert.True(play.Host.WaitUntil(() => play.Shown<BattleUIChange>() != null), "the change screen does not show");
            play.Click("BattleUIChange.BtnClick");
            // The change costs more gold than the 35 left, so it is refused with this message.
            Assert.True(play.Says("Not enough gold to change the rival."));
        }
    }

    void OpenBurning(Play play)
    {
        play.EnterTown();
        GameUIManager.Show(EmMainUIBtnFuncType.SpecialBattle2);
        // The burning map is ready once its ResetCount label exists and the map holds its burning
        // battle data.
        Assert.True(play.Host.WaitUntil(() => play.Label("ResetCount") != null && play.Shown<BcMapField>().GetBurningBattle() != null), "the burning map does not open");
    }

    [Fact]
    public void TheBurningMapOpensTheFirstStageAndItsWonFightComesBackToTheMapAtTheNextStage()
    {
        string dir = PvPTests.CopyReplies();
        // Raised attack for both heroes, so the first stage is won.
        foreach (string hero in new[] { "4200001", "4200002" }) PvPTests.Set(dir, "GetGeneralList", "generals." + hero + ".attack_max", 400);
        using (var play = new Play(dir))
        {
            OpenBurning(play);
            var map = play.Shown<BcMapField>();
            Assert.False(map.bcNodes[0].SpImage.Greyed);
            // Only the first stage is open at the start, and the second stays greyed.
            Assert.True(map.bcNodes[1].SpImage.Greyed);
            play.Click("BcMapField.OnClickShowNodeUI:1");
            Assert.True(play.Host.WaitUntil(() => play.Label("LabID") != null), "the stage does not show");
            // The stage label reads stage 1 of 15.
            Assert.Equal(Play.Word("BcNodeUI.cs_0") + ": 1/15", play.Label("LabID"));
            // The stage shows the target's role name from the GetBurningBattleInfo reply.
            Assert.Equal((string)Play.Reply("GetBurningBattleInfo", dir)["target"]["role"]["r_name"], play.Label("LabName"));
            play.Click("BcNodeUI.OnAttackClick");
            Assert.True(play.Host.WaitUntil(() => play.Host.Click("BcTeamMapPanel.OnAttackClick")), "no heroes to pick");
            Assert.True(play.Host.WaitUntil(() => play.Shown<BattleRewardPanel>() != null, 6000), "no result shows");
            // The fight is posted once with a result of 1, a win.
            Assert.Equal(1, (int)Sent("PVEBurningBattlePost").Single()["consume"]["result"]);
            Assert.True(play.Shown<BattleRewardPanel>().burningPanel.activeSelf); // the burning win
            play.Click("BattleRewardPanel.OnBtnClick");
            // Returning asks the next stage's battle info, which is the second
            // GetBurningBattleInfo.
            Assert.True(play.Host.WaitUntil(() => Application.loadedLevelName == "Game_Burning" && Sent("GetBurningBattleInfo").Length == 2), "the map does not ask the next stage");
            Assert.True(play.Host.WaitUntil(() => play.Shown<BcMapField>().bcNodes[0].DestoryTown.activeSelf), "stage 1 is not taken");
            Assert.True(play.Shown<BcMapField>().bcNodes[1].SpImage.Greyed); // stage 2 waits for stage 1's box
        }
    }

    [Fact]
    public void TheBoxOfATakenStageGivesItsRewardAndOpensTheNextStage()
    {
        string dir = PvPTests.CopyReplies();
        // An index of 2 marks stage 1 as taken with its box not yet opened.
        PvPTests.Set(dir, "GetBurningInfo", "index", 2); // stage 1 taken, its box not yet opened
        using (var play = new Play(dir))
        {
            OpenBurning(play);
            var map = play.Shown<BcMapField>();
            Assert.True(map.bcNodes[1].SpImage.Greyed); // stage 2 waits for the box
            // The box is clicked by sending the event straight to its object.
            UICamera.Notify(map.bcBoxs[0].gameObject, "OnClick", null);
            Assert.True(play.Host.WaitUntil(() => play.Shown<BoxContrl>() != null && !string.IsNullOrEmpty(play.Label("Lable2"))), "the box does not open");
            var reward = ConfigManager.GetConfig<RewardConfigItem>(1);
            Assert.Equal(reward.Food.ToString(), play.Label("Lable1"));
            // The box's gold is the reward config's gold times the player's level.
            Assert.Equal((reward.Gold * PlayerData.Lv).ToString(), play.Label("Lable2"));
            play.Click("BoxContrl.OnClick:Card0");
            Assert.True(play.Host.WaitUntil(() => Sent("FetchReward").Length == 1), "no card drawn");
            // Card0 is fetched as index 1.
            Assert.Equal(1, (int)Sent("FetchReward")[0]["index"]);
            play.Click("BoxContrl.OnClick:Card1"); // one card a box
            // The second card click sends no further FetchReward.
            Assert.Single(Sent("FetchReward"));
            int gold = PlayerData.Gold;
            play.Click("BoxContrl.Onbtn");
            // Closing the box adds the shown gold, which is reward.Gold times the level.
            Assert.Equal(gold + reward.Gold * PlayerData.Lv, PlayerData.Gold);
            Assert.True(map.bcBoxs[0].State_2.activeSelf); // opened
            // The opened box opens stage 2.
            Assert.False(map.bcNodes[1].SpImage.Greyed);
        }
    }

    [Fact]
    public void TheBurningShopSellsForRationsAndRefreshesForIngots()
    {
        string dir = PvPTests.CopyReplies();
        using (var play = new Play(dir))
        {
            OpenBurning(play);
            play.Click("BruningUIPanel.StageShow");
            JsonNode list = Play.Reply("GetStageList", dir);
            // The rations the shop reply gives, which must show before any purchase.
            int forage = (int)list["forage"];
            Assert.True(play.Host.WaitUntil(() => play.Label("Forage") == forage.ToString()), "the shop does not show");
            JsonNode item = list["shop"]["2"]; // the last row
            play.Click("StagePanel.OnClickBuy:btn_buy");
            // The first buy button buys shop row 2.
            Assert.Equal(2, (int)Sent("GetBurningShop").Single()["shop_id"]);
            // The row's gold field is a string, and the rations label drops by that amount.
            Assert.Equal((forage - int.Parse((string)item["gold"])).ToString(), play.Label("Forage"));
            // The bag slot named in the shop reply, which must fill once the purchase lands.
            int slot = (int)Play.Reply("GetBurningShop", dir)["bagItem"]["b_index"];
            Assert.True(play.Host.WaitUntil(() => PlayerData.GetPropByIndex(slot) != null), "the item is not in the bag");
            // the other row costs more rations than are left
            play.Click("StagePanel.OnClickBuy:btn_buy");
            Assert.True(play.Says(Play.Word("StagePanel.cs_0")));
            // The refused purchase sends no further GetBurningShop.
            Assert.Single(Sent("GetBurningShop"));
            // a refresh costs 20 ingots and ten more a refresh done
            int ingot = PlayerData.Ingot;
            play.Click("StagePanel.Restart");
            play.Click("BcWarUI.OnConfirmBtnClick");
            Assert.True(play.Host.WaitUntil(() => Sent("GetBuyBurning").Length == 1), "the shop is not refreshed");
            // For example, with a refreshCount of 1, the refresh costs 20 + 10 = 30 ingots.
            Assert.Equal(ingot - 20 - 10 * (int)list["refreshCount"], PlayerData.Ingot);
            // the old rows all go from the list's grid, the refresh's rows come
            Assert.True(play.Host.WaitUntil(() => EngineHost.AllObjects.Count(o => o != null && o.GetComponents<Stagecontrl>().Any() && o.transform.parent.name == "grid") == Play.Reply("GetBuyBurning", dir)["shop"].AsObject().Count));
        }
    }

    [Fact]
    public void TheBurningMapResetsOnceOnly()
    {
        string dir = PvPTests.CopyReplies();
        // An index of 4 marks stages 1 to 3 as taken.
        PvPTests.Set(dir, "GetBurningInfo", "index", 4);
        using (var play = new Play(dir))
        {
            OpenBurning(play);
            var map = play.Shown<BcMapField>();
            Assert.True(map.bcNodes[2].DestoryTown.activeSelf); // stages 1-3 are taken
            play.Click("BruningUIPanel.ResetMap");
            play.Click("ConfirmPanel.OnConfirmBtnClick");
            // The reset is done when the battle info is asked again and the reset count shows 0.
            Assert.True(play.Host.WaitUntil(() => Sent("GetBurningBattleInfo").Length == 2 && play.Label("ResetCount") == "0"), "the map is not drawn again");
            Assert.Single(Sent("ResetBurning"));
            Assert.False(map.bcNodes[2].DestoryTown.activeSelf);
            // After the reset, stage 1 is open again and stage 3 is no longer taken.
            Assert.False(map.bcNodes[0].SpImage.Greyed);
            play.Click("BruningUIPanel.ResetMap");
            // With no resets left, a second reset shows this refusal text and sends nothing more.
            Assert.True(play.Says("リセット回数が足りません"));
            Assert.Single(Sent("ResetBurning"));
        }
    }
}
