/*
 * Drives the town's screens end to end against canned server replies, one fresh game per test.
 * Start empties the static building-level cache before each Play is built, and Play.Replies lets a
 * test edit fields of named reply files first. A test enters the town, opens panels through
 * GameUIManager, taps buttons by their handler names or object names, then compares labels with
 * config rows and player fields read before and after. State that arrives with a reply is awaited
 * with Until, while Open only runs a fixed number of frames. The requests the game sent are read
 * back through Sent, which this class inherits from RequestLog.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using GameData;
using UnityEngine;
using Xunit;

/// <summary>The town: building info and upgrade, the barracks, the bar, buying energy and wine.</summary>
public class TownTests : RequestLog
{
    /// <summary>
    /// The game started afresh, as a new user: building levels (SBuildingData) are a static cache of the
    /// process that a new sign-in keeps.
    /// </summary>
    static Play Start(string replies = null)
    {
        // The field is private and static, so both binding flags are needed; if it were renamed,
        // GetField would return null and the next line would throw before any test ran.
        const System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static;
        ((System.Collections.IDictionary)typeof(SBuildingData).GetField("s_buildings", flags).GetValue(null)).Clear();
        // The cache is cleared before Play is built so the levels of an earlier test never reach
        // the sign-in of this one.
        return new Play(replies);
    }

    /// <summary>
    /// Config rows are keyed by the building type's integer value, an underscore and the level; the
    /// tests rely on a missing row coming back as null, as for a level past the last one.
    /// </summary>
    static BuildingConfigItem Building(EmBuildType type, int level)
    {
        // For example, level 2 of a type whose value is T is looked up as "T_2".
        return ConfigManager.GetConfig<BuildingConfigItem>((int)type + "_" + level);
    }

    /// <summary>Waits for what a reply brings (the frames a click lets pass may be too few for the request).</summary>
    static void Until(Play play, Func<bool> condition, string what)
    {
        // On a timeout the message carries the whole shown screen and the engine's last exception,
        // so a failure shows where the game stopped.
        Assert.True(play.Host.WaitUntil(condition), what + " does not come\n" + play.Host.Show() + EngineHost.LastException);
    }

    /// <summary>
    /// Twenty frames let the panel build and fill its labels; a panel that needs a reply first must
    /// still be awaited with Until.
    /// </summary>
    static void Open(Play play, EmMainUIBtnFuncType func)
    {
        GameUIManager.Show(func);
        play.Host.Frames(20);
    }

    [Fact]
    public void EachBuildingShowsTheConfigRowOfItsLevel()
    {
        // The VIP level is forced to 3 in the login reply, and the gold bonus below reads the VIP
        // row with that same key.
        using (var play = Start(Play.Replies(("Login.json", j => j["vip_level"] = 3))))
        {
            Assert.Equal("3", play.EnterTown().VipLv.Text);
            Open(play, EmMainUIBtnFuncType.BuildCastalInfoUI);
            // The castle's level is read under the key "101001", and the info panel must show the
            // Hp of that level's row.
            BuildingConfigItem castle = Building(EmBuildType.Castle, LocalStoreData.SBuilding.GetBuildingLevel("101001"));
            Assert.Equal(castle.Hp.ToString(), play.Label("Lab_castle0"));
            // The description is expected wrapped in the corner brackets and closing full stop
            // that the panel adds around the config text.
            Assert.Equal("「" + castle.Des + "。」", play.Label("Lab_castle3"));
            play.Click("BuildInfoPanel.OnBackClick");

            Open(play, EmMainUIBtnFuncType.BuildGoldMakerInfoUI);
            // The gold maker's level is read under the key "105001".
            BuildingConfigItem gold = Building(EmBuildType.GoldMaker, LocalStoreData.SBuilding.GetBuildingLevel("105001"));
            // The gold made an hour, and the VIP level's bonus on it.
            int hourly = (int)(gold.GoldAdd * 3600);
            // GoldAdd is scaled by 3600 and truncated, and the bonus is that figure times
            // Per_addGold over 100, truncated again; for example, 0.5 and 10 give
            // "1800[FF0000](+180)[-]".
            Assert.Equal(hourly + "[FF0000](+" + (int)(hourly * ConfigManager.GetConfig<VipDataConfigItem>(3).Per_addGold / 100f) + ")[-]", play.Label("Lab_gold1"));
            // (Lab_gold2 is also the name of the upgrade view's labels, so the info label is read from the panel.)
            Assert.Equal(gold.GoldMax.ToString(), play.Shown<BuildInfoPanel>().Lab_gold[2].text);
            play.Click("BuildInfoPanel.OnBackClick");

            Open(play, EmMainUIBtnFuncType.BuildWallInfoUI);
            // The wall's level is read under "107001"; its attack bonus is shown with a percent
            // sign.
            BuildingConfigItem wall = Building(EmBuildType.Wall, LocalStoreData.SBuilding.GetBuildingLevel("107001"));
            Assert.Equal(wall.DefNum.ToString(), play.Label("Lab_wall1"));
            Assert.Equal(wall.AtkJiacheng + "%", play.Shown<BuildInfoPanel>().Lab_wall[2].text);
            play.Click("BuildInfoPanel.OnBackClick");

            // The mail, league and activity buildings show their info only: the back button closes it.
            foreach (var info in new[] { EmMainUIBtnFuncType.EmailInfoUi, EmMainUIBtnFuncType.LeagueInfoUi, EmMainUIBtnFuncType.HuodongInfoUi })
            {
                // Each info panel must open and then be gone after the back button, so the next
                // pass starts with no panel shown.
                Open(play, info);
                Assert.NotNull(play.Shown<BuildInfoPanel>());
                play.Click("BuildInfoPanel.OnBackClick");
                Assert.Null(play.Shown<BuildInfoPanel>());
            }
        }
    }

    [Fact]
    public void UpgradingTheCastleSendsItsTypeAndTakesTheLevelOfTheReply()
    {
        // The lord level is set to 2, at which the castle's level 2 is open to upgrade.
        using (var play = Start(Play.Replies(("Login.json", j => j["role"]["level"] = 2))))
        {
            play.EnterTown();
            Open(play, EmMainUIBtnFuncType.BuildCastalLevelUpUI);
            // The gain label is the Hp difference between the two rows, while both prices come
            // from the current level's row: the current row holds the cost of leaving it.
            BuildingConfigItem cur = Building(EmBuildType.Castle, 1), next = Building(EmBuildType.Castle, 2);
            Assert.Equal("+" + (next.Hp - cur.Hp), play.Label("Lab_castle24"));
            Assert.Equal(cur.CostMoney.ToString(), play.Label("Lab_castle28"));
            Assert.Equal(cur.CostFood.ToString(), play.Label("Lab_castle29"));
            // Gold and food are taken before the tap so the price paid can be checked as an exact
            // difference.
            int gold = PlayerData.Gold, food = PlayerData.Food;

            play.Click("BuildInfoPanel.OnUpgradBtnClick");
            // The reply names the building of the request (build_type) at its new level; the shown price is paid.
            Until(play, () => LocalStoreData.SBuilding.GetBuildingLevel("101001") == 2, "the castle's level 2");
            // Tuple equality checks both resources in one assertion, and the panel must close
            // itself once the level arrives.
            Assert.Equal((gold - cur.CostMoney, food - cur.CostFood), (PlayerData.Gold, PlayerData.Food));
            Assert.Null(play.Shown<BuildInfoPanel>());
            // Says checks a shown message: a localized prefix followed by the new level.
            Assert.True(play.Says(LocalizationManager.Instance.GATData.Get("TownControl.cs_6") + "2"));
        }
    }

    [Fact]
    public void TheTownsUpgradeArrowsNeedTheLordLevelAndTheGold()
    {
        // At lord level 2 the castle's next level is open while the wall's and camp's are not,
        // which the three checks below rely on.
        using (var play = Start(Play.Replies(("Login.json", j => j["role"]["level"] = 2))))
        {
            play.EnterTown();
            // The arrows are read from Btn_buildUp on the town's control, indexed as the comment
            // below gives.
            var town = play.Shown<TownControl>();
            // Arrows: 0 wall, 1 castle, 2 camp. At lord level 2 only the castle's next level is open.
            Func<int, EmBuildType, bool> shown = (i, type) =>
            {
                // The level is read under the type's integer value, and Building yields null past
                // the last level, which hides the arrow.
                BuildingConfigItem next = Building(type, LocalStoreData.SBuilding.GetBuildingLevel(((int)type).ToString()) + 1);
                // Each call checks that the arrow's visibility matches the rule (a next row
                // exists, the lord level reaches CanUpLv, the gold covers CostMoney), then returns
                // it so the caller can also pin the value it expects.
                Assert.Equal(next != null && next.CanUpLv <= PlayerData.Lv && next.CostMoney <= PlayerData.Gold, town.Btn_buildUp[i].gameObject.activeSelf);
                return town.Btn_buildUp[i].gameObject.activeSelf;
            };
            Assert.True(shown(1, EmBuildType.Castle));
            Assert.False(shown(0, EmBuildType.Wall));
            Assert.False(shown(2, EmBuildType.Camp));
            // Host.Click returns false when no live object takes the tap.
            Assert.False(play.Host.Click("2")); // a hidden arrow takes no tap

            // With less gold than the next level costs, the arrow is gone when the town shows again.
            int spent = PlayerData.Gold - Building(EmBuildType.Castle, 2).CostMoney + 1;
            // Spending gold minus price plus one leaves exactly one less than the price; for
            // example, 1000 gold and a price of 300 spend 701 and leave 299.
            PlayerData.Cost(new PlayerCost { Gold = spent });
            // Opening and closing the energy panel makes the town show again, which is when the
            // arrows are worked out anew.
            Open(play, EmMainUIBtnFuncType.BuyEngryUI);
            play.Click("BuyEngryUI.BrtClose");
            Assert.False(shown(1, EmBuildType.Castle));
            // A negative cost gives the gold back, so the arrow returns on the next showing.
            PlayerData.Cost(new PlayerCost { Gold = -spent });
            Open(play, EmMainUIBtnFuncType.BuyEngryUI);
            play.Click("BuyEngryUI.BrtClose");
            Assert.True(shown(1, EmBuildType.Castle));

            // The castle's arrow (button "3") upgrades it for its level's price; its next level needs a higher lord level.
            int gold = PlayerData.Gold;
            // The tap sends the upgrade at once; the new level is awaited because it comes with
            // the reply.
            play.Click("3");
            Until(play, () => LocalStoreData.SBuilding.GetBuildingLevel("101001") == 2, "the castle's level 2");
            Assert.Equal(gold - Building(EmBuildType.Castle, 1).CostMoney, PlayerData.Gold);
            Assert.False(shown(1, EmBuildType.Castle));
            // The arrow's message uses a different localized prefix from the panel's upgrade
            // message.
            Assert.True(play.Says(LocalizationManager.Instance.GATData.Get("TownControl.cs_16") + "2"));
        }
    }

    [Fact]
    public void AnUpgradeAboveTheLordLevelOrTheLastLevelIsGreyed()
    {
        // The upgrade reply is edited to return level 5, so one upgrade of the castle lands on
        // level 5 whatever level was asked for.
        using (var play = Start(Play.Replies(("Login.json", j => j["role"]["level"] = 2), ("BuildUpgradeRequire.json", j => j["build"]["build_level"] = 5))))
        {
            play.EnterTown();
            Open(play, EmMainUIBtnFuncType.BuildCampLevelUpUI);
            var panel = play.Shown<BuildInfoPanel>();
            // At lord level 2 the camp's next level is out of reach, so the button is greyed and
            // its collider is switched off.
            Assert.True(panel.Brt.Greyed);
            Assert.False(panel.Brt.GetComponents<Component>().OfType<Collider>().Single().enabled);
            // The requirement label is two localized pieces around the needed lord level, shown in
            // red.
            Assert.Equal(LocalizationManager.Instance.GATData.Get("BuildInfoPanel.cs_14") + "[FF0000]" + Building(EmBuildType.Camp, 2).CanUpLv + "[-]"
                + LocalizationManager.Instance.GATData.Get("BuildInfoPanel.cs_15"), play.Label("Lab_camp23"));
            // the greyed button takes no tap: no upgrade is asked for
            Assert.False(play.Host.Click("BuildInfoPanel.OnUpgradBtnClick"));

            // The panel is closed before the castle's panel is opened from the same kind of
            // screen.
            play.Click("BuildInfoPanel.OnBackClick");

            // The castle (open at lord level 2) upgraded to the last level of the config: no gains, no upgrade.
            Open(play, EmMainUIBtnFuncType.BuildCastalLevelUpUI);
            Assert.False(play.Shown<BuildInfoPanel>().Brt.Greyed);
            play.Click("BuildInfoPanel.OnUpgradBtnClick");
            // Level 5 comes from the edited reply, not from adding one to the old level.
            Until(play, () => LocalStoreData.SBuilding.GetBuildingLevel("101001") == 5, "the castle's level 5");
            Open(play, EmMainUIBtnFuncType.BuildCastalLevelUpUI);
            panel = play.Shown<BuildInfoPanel>();
            // With no level-6 row, the panel falls back to the current Hp, a gain of "+0", a
            // localized word in the price label, and a greyed button.
            Assert.Null(Building(EmBuildType.Castle, 6));
            Assert.Equal(Building(EmBuildType.Castle, 5).Hp.ToString(), play.Label("Lab_castle21"));
            Assert.Equal("+0", play.Label("Lab_castle24"));
            Assert.Equal(LocalizationManager.Instance.GATData.Get("BuildInfoPanel.cs_4"), play.Label("Lab_castle27"));
            Assert.True(panel.Brt.Greyed);
        }
    }

    [Fact]
    public void TheBarracksRecruitsAndUpgradesASoldier()
    {
        // No reply is edited, so the camp level and the spearman's count come from the default
        // replies.
        using (var play = Start())
        {
            play.EnterTown();
            Open(play, EmMainUIBtnFuncType.BuildCampUI);
            // The spearman is looked up by its general ID; his count and level are read off
            // BattleData.
            BlackHeroData spearman = PlayerData.GetBlackHero(4100001);
            int count = spearman.BattleData.Count, food = PlayerData.Food, gold = PlayerData.Gold;
            int campLv = LocalStoreData.SBuilding.GetBuildingLevel("103001");
            // The population is count times the per-unit room over 20 plus twice the camp level;
            // for example, 5 spearmen taking 1 each at camp level 2 read "5/24".
            Assert.Equal(count * BuildCampPanel.shibing_renkou(4100001) + "/" + (20 + 2 * campLv), play.Label("lab_miaoshu"));
            Assert.Equal(ConfigManager.GetConfig<ModelConfigItem>(4100001).Name, play.Label("LbType"));

            // The price is read from the label, and the payment is checked against food, not gold.
            int price = int.Parse(play.Label("LbRecruitGold"));
            play.Click("BuildCampPanel.OnRecruitBtnClick");
            Until(play, () => spearman.BattleData.Count == count + 1, "the recruit");
            Assert.Equal(food - price, PlayerData.Food);
            // The population label is awaited on its own, because it can refresh a frame after the
            // count.
            Until(play, () => play.Label("lab_miaoshu") == (count + 1) * BuildCampPanel.shibing_renkou(4100001) + "/" + (20 + 2 * campLv), "the population");

            int level = spearman.BattleData.Level;
            // GetUpgradeUnitCost at the current level is the price shown now and paid; after the
            // upgrade the label moves on to the next level's price.
            Assert.Equal(Const.GetUpgradeUnitCost(level).Gold.ToString(), play.Label("LbUpgradeGold"));
            play.Click("BuildCampPanel.OnUpgradeBtnClick");
            Until(play, () => play.Label("LbLevel") == (level + 1).ToString(), "the upgrade");
            Assert.Equal(gold - Const.GetUpgradeUnitCost(level).Gold, PlayerData.Gold);
            Assert.Equal(Const.GetUpgradeUnitCost(level + 1).Gold.ToString(), play.Label("LbUpgradeGold"));
        }
    }

    [Fact]
    public void ASoldierAtTheCapOfTheCampLevelIsNotUpgraded()
    {
        using (var play = Start())
        {
            play.EnterTown();
            Open(play, EmMainUIBtnFuncType.BuildCampUI);
            // The soldier cap is the lvMax_1 of the SoliderLevelLimit row keyed by the camp's
            // level, read under "103001".
            int cap = ConfigManager.GetConfig<SoliderLevelLimitConfigItem>(LocalStoreData.SBuilding.GetBuildingLevel("103001")).lvMax_1;
            // Each upgrade is awaited before the next tap, so taps are never sent ahead of the
            // level they depend on.
            while (PlayerData.GetBlackHero(4100001).BattleData.Level < cap)
            {
                int level = PlayerData.GetBlackHero(4100001).BattleData.Level;
                play.Click("BuildCampPanel.OnUpgradeBtnClick");
                Until(play, () => PlayerData.GetBlackHero(4100001).BattleData.Level > level, "the upgrade");
            }
            int gold = PlayerData.Gold;
            // This tap is at the cap, so it must be refused with no level gained and no gold
            // taken.
            play.Click("BuildCampPanel.OnUpgradeBtnClick");
            // The ID of the first limit row with a higher cap is the camp level that the refusal
            // message names after its fixed prefix.
            string needed = ConfigManager.GetConfigs<SoliderLevelLimitConfig>().Datas.First(d => d.lvMax_1 > cap).ID;
            Assert.True(play.Says("兵営はレベ" + needed));
            Assert.Equal(cap, PlayerData.GetBlackHero(4100001).BattleData.Level);
            Assert.Equal(gold, PlayerData.Gold);
        }
    }

    [Fact]
    public void ASoldierUpgradedToTheTopLevelShowsTheNextLevelsGains()
    {
        // The spearman's level is set to 9 in the general-list reply, one below the level this
        // upgrade reaches.
        using (var play = Start(Play.Replies(("GetGeneralList.json", j => j["units"]["4100001"]["level"] = 9))))
        {
            play.EnterTown();
            // The camp level is written straight into the local store after sign-in, so the panel
            // opens with the camp at level 5.
            LocalStoreData.SBuilding.SetBuildingLevel("103001", 5); // the camp at its top level, as this device saved it
            Open(play, EmMainUIBtnFuncType.BuildCampUI);
            play.Click("BuildCampPanel.OnUpgradeBtnClick");
            // After the upgrade the next-level label must read 11 in green and the level label 10,
            // with no exception thrown while the panel looks past the top level.
            Until(play, () => play.Label("LbNextLevel") == "[00ff00]11[-]", "the level after the top one");
            Assert.Equal("10", play.Label("LbLevel"));
            Assert.Null(EngineHost.LastException);
        }
    }

    [Fact]
    public void ASoldierTheCampHasNotOpenedShowsTheLevelItNeedsAndIsNotRecruited()
    {
        using (var play = Start())
        {
            play.EnterTown();
            Open(play, EmMainUIBtnFuncType.BuildCampUI);
            var panel = play.Shown<BuildCampPanel>();
            // The last control in the panel is taken as the soldier still locked, and the
            // assertion below pins that.
            BuildCampControl locked = panel.GetComponentsInChildren<BuildCampControl>().Last();
            Assert.False(locked.Open);
            // Tapping a locked entry shows Panel3, the opening tip, in place of Panel1.
            play.Click(locked.name);
            Assert.True(panel.Panel3.activeSelf);
            Assert.False(panel.Panel1.activeSelf);
            // The tip is the localized "camp_opentip" format filled with the camp level that the
            // soldier's row needs.
            Assert.Equal(string.Format(Local.Get("camp_opentip"), locked.CfgData.OpenLevelNeed), play.Label("LbOpenTip"));

            play.Click("BuildCampPanel.OnRecruitBtnClick");
            // The recruit tap on a locked soldier must leave the player with no such soldier.
            Assert.Null(PlayerData.GetBlackHero(locked.CfgData.ID));
        }
    }

    [Fact]
    public void TheBarRecruitsTheChosenGeneralForWine()
    {
        // Honour enough for the rank that each of the bar's generals asks.
        using (var play = Start(Play.Replies(("Login.json", j => j["role"]["tokens"] = 4000))))
        {
            // The tokens are raised to 4000 in the login reply.
            play.EnterTown();
            Open(play, EmMainUIBtnFuncType.BuildBarUI);
            // The hero count label must equal the number of red heroes the player holds.
            Assert.Equal(PlayerData.GetAllRedHeros().Count.ToString(), play.Label("Lab_heroCount"));
            play.Click("BarPanel.OnZhaomuClick");
            // The general's name label fills only after the bar's reply, so both the panel and the
            // label are awaited.
            Until(play, () => play.Shown<ZalrolixPanel>() != null && play.Label("m_name") != null, "the bar's generals");

            // The first general of the bar that the player lacks is chosen.
            ZalrolixConfigItem chosen = ConfigManager.GetConfigs<ZalrolixConfig>().Datas.First(z => PlayerData.GetRedHero(z.ID) == null);
            // The name and the wine price both come from the ModelConfig row of the chosen
            // general's ID.
            ModelConfigItem model = ConfigManager.GetConfig<ModelConfigItem>(chosen.ID);
            Assert.Equal(model.Name, play.Label("m_name"));
            Assert.Equal(model.DrinkMaxCount.ToString(), play.Label("WineText"));
            int food = PlayerData.Food;

            play.Click("ZalrolixPanel.OnStartDrink");
            Until(play, () => PlayerData.GetRedHero(chosen.ID) != null, "the recruited general");
            // Recruiting takes DrinkMaxCount from food, and the food label must show the new
            // total.
            Assert.Equal(food - model.DrinkMaxCount, PlayerData.Food);
            Assert.Equal(PlayerData.Food.ToString(), play.Label("Food"));
            // Once recruited, the chosen general is replaced by another, so the name label
            // changes.
            Assert.NotEqual(model.Name, play.Label("m_name"));

            // Closing "you got a hero" shows the bar's general again, and the next one is recruited with his model.
            Until(play, () => play.Shown<BarWinUIPanel>() != null, "the recruited general's screen");
            // Closing the recruit screen must bring back the bar's avatar, the state the second
            // recruit starts from.
            play.Click("BarWinUIPanel.OnOkClick");
            ZalrolixPanel bar = play.Shown<ZalrolixPanel>();
            Assert.True(bar.Avatar.gameObject.activeSelf);
            int heroes = PlayerData.GetAllRedHeros().Count;
            play.Host.Frames(30); // the bar takes one request a second
            play.Click("ZalrolixPanel.OnStartDrink");
            // The second recruit is checked by the hero count rising and the avatar holding a
            // model, with no exception along the way.
            Until(play, () => PlayerData.GetAllRedHeros().Count > heroes && bar.Avatar.Model != null, "the second general");
            Assert.Null(EngineHost.LastException);
        }
    }

    [Fact]
    public void WithoutTheWineAGeneralAsksNothingOfTheServer()
    {
        // Food is set to 0, so no general's wine price can be met.
        using (var play = Start(Play.Replies(("Login.json", j => j["role"]["food"] = 0))))
        {
            play.EnterTown();
            Open(play, EmMainUIBtnFuncType.BuildBarUI);
            play.Click("BarPanel.OnZhaomuClick");
            Until(play, () => play.Label("m_name") != null, "the bar's generals");
            string chosen = ConfigManager.GetConfigs<ZalrolixConfig>().Datas.First(z => PlayerData.GetRedHero(z.ID) == null).ID;
            play.Click("ZalrolixPanel.OnStartDrink");
            // The localized refusal is looked for anywhere on screen, and then 30 frames pass,
            // long enough for a request to have been answered had one gone out.
            Until(play, () => play.Host.Show().Contains(LocalizationManager.Instance.GATData.Get("ZalrolixPanel.cs_1")), "the screen's message");
            play.Host.Frames(30);
            Assert.Null(PlayerData.GetRedHero(chosen));
            Assert.Equal(0, PlayerData.Food);
        }
    }

    [Fact]
    public void AGeneralIsHiredOutAndItsFeeCollected()
    {
        // The first hire entry in the reply is given a fee of 500 and a count of 2, the figures
        // the slot must show.
        string replies = Play.Replies(("GetRegisterEmploy.json", j => { j["employs"][0]["money"] = 500; j["employs"][0]["count"] = 2; }));
        using (var play = Start(replies))
        {
            play.EnterTown();
            Open(play, EmMainUIBtnFuncType.FriendUI);
            play.Click("btn_4");
            // The hire slots are built from a reply, so their panel is awaited.
            Until(play, () => play.Shown<EmployUI>() != null, "the hire slots");
            // Among every EmployUI alive, exactly one holds a general; Single fails if none or
            // several do.
            EmployUI slot = EngineHost.AllObjects.SelectMany(o => o.GetComponents<Component>().OfType<EmployUI>()).Single(e => e.hd.BattleData != null);
            Assert.Equal(4200001, slot.hd.BattleData.GeneralID);
            Assert.Equal("500", slot.goldText.text);
            Assert.Equal("2", slot.countText.text);

            // The slot's button (its message goes to this slot): collect the fee and take the general back.
            int gold = PlayerData.Gold;
            slot.gameObject.SendMessage("OnRemoveHeroClick");
            // The fee is added at once on the tap, so it is checked without waiting.
            Assert.Equal(gold + 500, PlayerData.Gold);
            Assert.True(play.Says(LocalizationManager.Instance.GATData.Get("EmployUI.cs_1") + "500"));

            // Hire out another general in the slot: it is marked hired (state 2) and shown there.
            slot.gameObject.SendMessage("OnImgBtnClick");
            Until(play, () => play.Shown<EmployListUI>() != null, "the generals to hire");
            // The suffix after the colon picks the list entry of that general ID.
            play.Click("EmployListUI.OnClickEmploy:4200002");
            // The hired general is marked at once; the slot shows his ID as its sprite and a count
            // of 0.
            Assert.Equal(2, PlayerData.GetRedHero(4200002).BattleData.State);
            Assert.Equal("4200002", slot.imgSp.spriteName);
            Assert.Equal("0", slot.countText.text);
            slot.gameObject.SendMessage("OnRemoveHeroClick");
            // Taking him back returns his state to 0.
            Assert.Equal(0, PlayerData.GetRedHero(4200002).BattleData.State);
        }
    }

    [Fact]
    public void BuyingEnergyAndWineCostsThePriceShownForTodaysCount()
    {
        using (var play = Start())
        {
            play.EnterTown();
            Open(play, EmMainUIBtnFuncType.BuyEngryUI);
            // The count and the price come from a reply, so the label is awaited before it is
            // parsed.
            Until(play, () => play.Label("buyCount") != null, "today's energy count");
            int bought = int.Parse(play.Label("buyCount")), price = int.Parse(play.Label("forGold"));
            int ingot = PlayerData.Ingot, energy = PlayerData.RoleData.energy;
            // The ingot total and the label values are taken first so the cost and the new count
            // can be checked as differences.
            play.Click("BuyEngryUI.buyHungerOnClick");
            Until(play, () => PlayerData.Ingot != ingot, "the energy bought");
            Assert.Equal(ingot - price, PlayerData.Ingot);
            // Each purchase is expected to add 60 energy, and the next one must cost more than
            // this one did.
            Assert.Equal(energy + 60, PlayerData.RoleData.energy);
            Assert.Equal((bought + 1).ToString(), play.Label("buyCount"));
            Assert.True(int.Parse(play.Label("forGold")) > price);
            play.Click("BuyEngryUI.BrtClose");

            Open(play, EmMainUIBtnFuncType.BuywineUI);
            // The wine screen's price label is awaited for the same reason as the energy screen's.
            Until(play, () => play.Label("forFood") != null, "today's wine count");
            price = int.Parse(play.Label("forFood"));
            ingot = PlayerData.Ingot;
            int food = PlayerData.Food;
            play.Click("BuywineUI.buywineUIOnClick");
            Until(play, () => PlayerData.Food != food, "the wine bought");
            Assert.Equal(ingot - price, PlayerData.Ingot);
            // Each wine purchase is expected to add 10000 food and to show the GetFood message
            // filled with 10000.
            Assert.Equal(food + 10000, PlayerData.Food);
            Assert.True(play.Says(string.Format(LocalizationManager.GetShowWord("GetFood"), 10000)));
        }
    }

    [Fact]
    public void WineIsNotSoldAfterFiveToday()
    {
        // The wine-count reply is edited to 5, which the screen must show as 6.
        using (var play = Start(Play.Replies(("GetBuyWineCount.json", j => j["count"] = 5))))
        {
            play.EnterTown();
            Open(play, EmMainUIBtnFuncType.BuywineUI);
            Until(play, () => play.Label("buyCount") == "6", "today's wine count");
            int food = PlayerData.Food, ingot = PlayerData.Ingot;
            // The refusal is checked straight after the tap, and neither food nor ingots may
            // change.
            play.Click("BuywineUI.buywineUIOnClick");
            Assert.True(play.Says(LocalizationManager.GetShowWord("Dissatisfy")));
            Assert.Equal(food, PlayerData.Food);
            Assert.Equal(ingot, PlayerData.Ingot);
        }
    }

    [Fact]
    public void TheTownsRedPointsFollowTheRoleReply()
    {
        // Each of the three sessions builds the town from a different login reply; the five frames
        // let the dots settle before they are read.
        using (var play = Start(Play.Replies(("Login.json", j => { j["role"]["level"] = 5; j["isSign"] = 0; j["shoptag8red"] = true; }))))
        {
            var town = play.EnterTown();
            play.Host.Frames(5);
            // With isSign 0 the sign dot is on, and with shoptag8red true the shop dot is on.
            Assert.True(town.Spr_sign_RedPoint.enabled);
            Assert.True(town.Spr_shop_RedPoint.enabled);
            // The free draw is ready, but the draw's dot waits for lord level 6.
            Assert.False(town.Spr_lottery_RedPoint.enabled);
        }
        // At lord level 6 with isSign 1 and no shop flag, the sign and shop dots are off and the
        // draw's dot is on.
        using (var play = Start(Play.Replies(("Login.json", j => { j["role"]["level"] = 6; j["isSign"] = 1; }))))
        {
            var town = play.EnterTown();
            play.Host.Frames(5);
            Assert.False(town.Spr_sign_RedPoint.enabled);
            Assert.False(town.Spr_shop_RedPoint.enabled);
            Assert.True(town.Spr_lottery_RedPoint.enabled);
        }
        // With these lottery_info values the draw's dot stays off even at lord level 6.
        using (var play = Start(Play.Replies(("Login.json", j => { j["role"]["level"] = 6; j["lottery_info"]["freeCount"] = 5; j["lottery_info"]["goldLastTime"] = 3600; }))))
        {
            var town = play.EnterTown();
            play.Host.Frames(5);
            Assert.False(town.Spr_lottery_RedPoint.enabled);
        }
    }

    /// <summary>
    /// The helper takes the player from the town to the map scene, taps the stage "10110001" once
    /// it is shown, and taps attack on its panel.
    /// </summary>
    static void TryStageWithoutEnergy(Play play)
    {
        play.EnterTown();
        GameUIManager.Show(EmMainUIBtnFuncType.ToMapScene);
        // The scene name and the stage object are both awaited, and ten frames pass before the tap
        // so the map can finish building.
        Until(play, () => Application.loadedLevelName == "Game_MapS1" && GameHost.FindShown("10110001") != null, "the map");
        play.Host.Frames(10);
        play.Click("10110001");
        Until(play, () => play.Shown<MapPassUI>() != null, "the stage panel");
        play.Click("MapPassUI.OnAttClick");
    }

    [Fact]
    public void TooLittleEnergyOffersTheEnergyPurchaseWhileTodaysPurchasesLast()
    {
        // The stage's energy cost comes from its MapHard row, or 6 when the row is missing; the
        // player is given one less than that.
        int cost = ConfigManager.GetConfig<MapHardConfigItem>("10110001")?.Energy ?? 6;
        // The energy-count reply is set to 1, which leaves a purchase open for today.
        using (var play = Start(Play.Replies(("Login.json", j => j["role"]["energy"] = cost - 1), ("GetBuyEnergyCount.json", j => j["count"] = 1))))
        {
            TryStageWithoutEnergy(play);
            Until(play, () => play.Shown<BuyFoodPanel>() != null, "the energy prompt");
            Assert.Equal("体力が足りません。\n購入に行きますか？", play.Label("Lab_des"));
            play.Click("BuyFoodPanel.OnBuyBtnClicks");
            // Accepting the prompt buys energy: the count label goes to 2 and the prompt closes.
            Until(play, () => play.Label("buyCount") == "2", "the energy purchase");
            // The price label must then read 50, which the test writes as 10 plus twice 20.
            Assert.Equal((10 + 2 * 20).ToString(), play.Label("forGold"));
            Assert.Null(play.Shown<BuyFoodPanel>());
        }
        // VIP 0 buys energy twice a day: after two, a word says so instead.
        using (var play = Start(Play.Replies(("Login.json", j => j["role"]["energy"] = cost - 1), ("GetBuyEnergyCount.json", j => j["count"] = 2))))
        {
            TryStageWithoutEnergy(play);
            var gat = LocalizationManager.Instance.GATData;
            // At a count of 2 no prompt opens; the message shown is three localized pieces joined.
            Assert.True(play.Says(gat.Get("GameUIManager.cs_14") + gat.Get("GameUIManager.cs_5") + gat.Get("GameUIManager.cs_15")));
            Assert.Null(play.Shown<BuyFoodPanel>());
        }
    }

    [Fact]
    public void UnlockingASoldierAsksTheServerAndPaysTheUnlockCost()
    {
        using (var play = Start())
        {
            play.EnterTown();
            Open(play, EmMainUIBtnFuncType.BuildCampUI);
            var panel = play.Shown<BuildCampPanel>();
            // As in the locked-soldier test, the last control is the locked one.
            BuildCampControl locked = panel.GetComponentsInChildren<BuildCampControl>().Last();
            play.Click(locked.name);
            Assert.False(locked.Open);
            int gold = PlayerData.Gold, food = PlayerData.Food, ingot = PlayerData.Ingot;
            // The heroes are kept as ID, level and max Hp so the check after the unlock can show
            // that none of them changed.
            var heroes = PlayerData.GetAllRedHeros().Select(h => h.BattleData.GeneralID + ":" + h.BattleData.Level + ":" + h.BattleData.HpMax).ToArray();
            play.Click("BuildCampPanel.OnUnlockBtnClick");
            // The unlock is awaited through the change in gold, which comes with the reply.
            Until(play, () => PlayerData.Gold != gold, "the unlock");
            // Exactly one unlock request must have gone out, carrying the soldier's config ID.
            Assert.Equal(locked.CfgData.ID, Sent("BlackHeroUnlockRequire").Single()["id"].ToString());
            // Gold, food and ingots each drop by the matching unlock cost in the soldier's row.
            Assert.Equal(gold - locked.CfgData.UnlockGoldNeed, PlayerData.Gold);
            Assert.Equal(food - locked.CfgData.UnlockFoodNeed, PlayerData.Food);
            Assert.Equal(ingot - locked.CfgData.UnlockIngotNeed, PlayerData.Ingot);
            // The panel switches back from the tip to the normal view.
            Assert.True(panel.Panel1.activeSelf);
            Assert.False(panel.Panel3.activeSelf);
            Assert.Equal(heroes, PlayerData.GetAllRedHeros().Select(h => h.BattleData.GeneralID + ":" + h.BattleData.Level + ":" + h.BattleData.HpMax).ToArray());
            // The soldier is the player's now, and his entry opens (at level 1, none recruited).
            Assert.True(locked.Open);
            Assert.Equal("LV1", locked.LbLv.text);
            Assert.Equal("0", locked.LbCount.text);
        }
    }

    [Fact]
    public void HiringOutAnotherGeneralInAnOccupiedSlotTakesTheFirstBack()
    {
        // The general-list reply marks 4200001 with state 2, so one slot already holds him when
        // the screen opens.
        using (var play = Start(Play.Replies(("GetGeneralList.json", j => j["generals"]["4200001"]["state"] = 2))))
        {
            play.EnterTown();
            Open(play, EmMainUIBtnFuncType.FriendUI);
            play.Click("btn_4");
            // The lambda is evaluated again on each call, because the slots only exist after the
            // reply.
            Func<EmployUI[]> slots = () => EngineHost.AllObjects.SelectMany(o => o.GetComponents<Component>().OfType<EmployUI>()).Where(e => e.hd.BattleData != null).ToArray();
            Until(play, () => slots().Length > 0, "the hired general");
            EmployUI slot = slots().Single();
            Assert.Equal(4200001, slot.hd.BattleData.GeneralID);
            slot.gameObject.SendMessage("OnImgBtnClick");
            Until(play, () => play.Shown<EmployListUI>() != null, "the generals to hire");
            play.Click("EmployListUI.OnClickEmploy:4200002");
            // Twenty frames let both requests go out before the log is read.
            play.Host.Frames(20);
            // Exactly one request takes the first general back and exactly one hires out the
            // second, and their states swap to 0 and 2.
            Assert.Equal("4200001", Sent("UnRegisterEmploy").Single()["general_id"].ToString());
            Assert.Equal("4200002", Sent("RegisterEmploy").Single()["general_id"].ToString());
            Assert.Equal(0, PlayerData.GetRedHero(4200001).BattleData.State);
            Assert.Equal(2, PlayerData.GetRedHero(4200002).BattleData.State);
            Assert.Equal("4200002", slot.imgSp.spriteName);
        }
    }

    [Fact]
    public void HiringOutAGeneralInAnEmptySlotRegistersHimThere()
    {
        using (var play = Start())
        {
            play.EnterTown();
            Open(play, EmMainUIBtnFuncType.FriendUI);
            play.Click("btn_4");
            // The shown EmployUI is awaited until it is the clone named "EmployControl(Clone)",
            // which the test treats as the empty slot.
            Until(play, () => play.Shown<EmployUI>()?.name == "EmployControl(Clone)", "the hire slots");
            // The last slot is empty (the reply hires out one general): as Unity's prefab does, it holds a blank general.
            EmployUI slot = play.Shown<EmployUI>();
            // The empty slot's general has no BattleData.
            Assert.Null(slot.hd.BattleData);
            play.Click("EmployUI.OnImgBtnClick");
            Until(play, () => play.Shown<EmployListUI>() != null, "the generals to hire");
            play.Click("EmployListUI.OnClickEmploy:4200002");
            play.Host.Frames(20);
            // Hiring into an empty slot sends one register request and no unregister request.
            Assert.Equal("4200002", Sent("RegisterEmploy").Single()["general_id"].ToString());
            Assert.Empty(Sent("UnRegisterEmploy"));
            Assert.Equal(2, PlayerData.GetRedHero(4200002).BattleData.State);
            Assert.Equal("4200002", slot.imgSp.spriteName);
        }
    }

    [Fact]
    public void TheOneClickScreenRecruitsTheSoldiersAddedWithinTheRoom()
    {
        using (var play = Start())
        {
            play.EnterTown();
            // (No screen of src opens it: GameUIManager.ShowOneClickSoldierui has no caller.)
            AppRoot.GetInstance<GameUIManager>().ShowOneClickSoldierui();
            Until(play, () => play.Shown<OneClickPanel>() != null, "the one-click screen");
            var panel = play.Shown<OneClickPanel>();
            OneClickSlider spearmen = panel.Sliders[0];
            int count = PlayerData.GetBlackHero(4100001).BattleData.Count, food = PlayerData.Food;
            // The room is the camp's population cap, 20 plus twice its level, and each is one
            // spearman's share of it.
            int room = 20 + 2 * LocalStoreData.SBuilding.GetBuildingLevel("103001"), each = BuildCampPanel.shibing_renkou(4100001);
            Assert.Equal(count.ToString(), spearmen.lab_num1.text);
            Assert.Equal(count * each + "/" + room, panel.Lab_renkou.text);

            // Each OnClickAdd adds one pending spearman; the "+2" label and the population count
            // include the pending ones before anything is sent.
            spearmen.gameObject.SendMessage("OnClickAdd");
            spearmen.gameObject.SendMessage("OnClickAdd");
            Assert.Equal("+2", spearmen.lab_num2.text);
            Assert.Equal((count + 2) * each + "/" + room, panel.Lab_renkou.text);
            // The cost label covers both recruits, so halving it gives one recruit's price, with
            // integer division.
            int price = int.Parse(panel.Lab_cost.text) / 2;
            play.Click("OneClickPanel.OnConfirmClick");
            Until(play, () => play.Shown<OneClickPanel>() == null, "the recruits");
            // The confirmation sends one recruit request per soldier, two for the spearman's ID,
            // and food drops by twice the price.
            Assert.Equal(2, Sent("BlackHeroRecuitRequire").Count(r => (int)r["id"] == 4100001));
            Assert.Equal(count + 2, PlayerData.GetBlackHero(4100001).BattleData.Count);
            Assert.Equal(food - 2 * price, PlayerData.Food);
        }
    }

    [Fact]
    public void TheWheelsAskTheServerForTheirDataAndPriceAndKeepThem()
    {
        using (var play = Start())
        {
            play.EnterTown();
            // The wheel's state lives on the TableManager instance, which is read after the scene
            // opens.
            var wheel = AppRoot.GetInstance<TableManager>();
            Open(play, EmMainUIBtnFuncType.ToTableIngotScene);
            // Both replies are awaited: Data set and a non-zero price count.
            Until(play, () => wheel.Data != null && wheel.PriceCount != 0, "the wheel's replies");
            Assert.False(wheel.IsGoldMod);
            // Play.Reply reads the canned reply, so the kept values are compared with what the
            // server sent.
            Assert.Equal((int)Play.Reply("GetZPData")["goldBondFreeTime"], wheel.Data.goldBondFreeTime);
            Assert.Equal((int)Play.Reply("GetRefreshPriceZp")["count"], wheel.PriceCount);
            // The price request must carry type 6, and the data request must be sent exactly once.
            Assert.Equal(6, (int)Sent("GetRefreshPriceZp").Single()["type"]);
            Assert.Single(Sent("GetZPData"));
        }
    }
}
