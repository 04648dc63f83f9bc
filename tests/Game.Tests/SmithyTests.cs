/*
 * Drives the smithy (smelting items into a hero's weapon exp, the VIP one-click upgrade, weapon
 * reset), the bag (selling, using, opening chests and packs) and the weapon's stat labels through
 * a Play session. It checks the screen against PlayerData, the config tables and the requests that
 * Sent lists. OpenSmithy and OpenBag enter the town, show the screen and wait until its lists hold
 * data; OpenBagTip opens an item's tip the way a slot tap does. Expected numbers come from the
 * reply files, read through Play.Reply or the local Reply reader, from ConfigManager, and from
 * SmeltExp's recomputation of the smelt exp preview.
 */
using System.Linq;
using GameData;
using UnityEngine;
using Xunit;

/// <summary>Smithy, equipment compound, bag, equipment values.</summary>
public class SmithyTests : RequestLog
{
    static int Count(string id)
    {
        // The owned count of a config id across the bag.
        return PlayerData.GetCountByCfgID(id);
    }

    /// <summary>The exp an item gives the weapon, from its config level (SmeltPanel2.OnClickAdd).</summary>
    static int SmeltExp(string id)
    {
        // t grows by one every ten config levels (integer division). Levels 0 to 9 give t = 1 and
        // 1 + 5 + 5 = 11 exp; level 25 gives t = 3 and 9 + 15 + 5 = 29.
        int t = 1 + ConfigManager.GetConfig<PropConfigItem>(id).Level / 10;
        return t * t + 5 * t + 5;
    }

    static SmeltPanel2 OpenSmithy(Play play)
    {
        play.EnterTown();
        GameUIManager.Show(EmMainUIBtnFuncType.StrenthUI);
        // The smithy counts as ready once its first slot shows a positive count, that is, once the
        // bag has been loaded; on failure the message carries the screen dump and the last
        // exception.
        Assert.True(play.Host.WaitUntil(() => play.Shown<SmeltPanel2>() != null && play.Shown<SmeltPanel2>().M_smeltItems[0].M_count2 > 0), play.Host.Show() + EngineHost.LastException);
        return play.Shown<SmeltPanel2>();
    }

    [Fact]
    public void SmeltingAnItemPreviewsItsExpSendsItAndTakesItFromTheBag()
    {
        using (var play = new Play())
        {
            SmeltPanel2 panel = OpenSmithy(play);
            // The smithy opens on 4999000's weapon.
            Assert.Equal(ConfigManager.GetConfig<ModelConfigItem>(4999000).HeName, play.Label("Lab_wuqiName"));
            SmeltItem slot = panel.M_smeltItems[0];
            string id = slot.Id;
            int owned = Count(id);
            // Before anything is chosen, a slot shows only the owned count.
            Assert.Equal(owned.ToString(), slot.Lab_num.text);

            // Clicking a slot chooses one of it: the label becomes chosen/owned and the preview
            // shows that item's SmeltExp.
            play.Click(slot.name);
            Assert.Equal(SmeltExp(id).ToString(), play.Label("Lab_exp1"));
            Assert.Equal("1/" + owned, slot.Lab_num.text);

            // A second entry chosen and taken back out by its minus button; then its minus hides.
            SmeltItem other = panel.M_smeltItems[1];
            play.Click(other.name);
            // The previews of chosen entries add up.
            Assert.Equal((SmeltExp(id) + SmeltExp(other.Id)).ToString(), play.Label("Lab_exp1"));
            play.Click(other.name + "/Spr_tip/btn_minus");
            // Taking the entry back restores the plain owned count and drops its exp from the
            // preview.
            Assert.Equal(other.M_count2.ToString(), other.Lab_num.text);
            Assert.Equal(SmeltExp(id).ToString(), play.Label("Lab_exp1"));
            // With nothing chosen in that slot, its minus button is hidden and the click is not
            // taken.
            Assert.False(play.Host.Click(other.name + "/Spr_tip/btn_minus"));

            play.Click("SmeltPanel2.OnClickSmelt");
            Assert.True(play.Host.WaitUntil(() => Count(id) == owned - 1), "the smelted item stays in the bag");
            var sent = Sent("HeroWeaponUpgrade").Single();
            // Request fields are strings except one_key, which is 0 for a normal smelt.
            Assert.Equal("4999000", (string)sent["general_id"]);
            Assert.Equal(slot.Bindex.ToString(), (string)sent["b_index"]);
            Assert.Equal("1", (string)sent["count"]);
            Assert.Equal(0, (int)sent["one_key"]);
            Assert.True(play.Says(Play.Word("SmeltPanel2.cs_1")));
            // The reply's weapon exp replaces the preview.
            Assert.Equal(PlayerData.GetRedHero(4999000).BattleData.WeaponExp.ToString(), play.Label("Lab_exp1"));
        }
    }

    [Fact]
    public void SmeltingRefusesAnEmptyChoiceAndMoreThanOwned()
    {
        using (var play = new Play())
        {
            SmeltPanel2 panel = OpenSmithy(play);
            // A snapshot of the bag as "id x count" entries, to prove later that choosing changes
            // nothing.
            var before = PlayerData.GetBagProps().Select(b => b.RealID + "x" + b.Count).ToList();
            play.Click("SmeltPanel2.OnClickSmelt");
            // Smelting with nothing chosen is refused with cs_0.
            Assert.True(play.Says(Play.Word("SmeltPanel2.cs_0")));

            // Takes the first slot with items whose whole stack gives under 96 exp.
            SmeltItem slot = panel.M_smeltItems.First(s => s.M_count2 > 0 && s.M_count2 * SmeltExp(s.Id) < 96);
            // One click more than the items owned; the choice stops at the owned count, so the
            // label reads n/n.
            for (int i = 0; i <= slot.M_count2; i++)
            {
                play.Click(slot.name);
            }
            Assert.Equal(slot.M_count2 + "/" + slot.M_count2, slot.Lab_num.text);
            Assert.Equal((slot.M_count2 * SmeltExp(slot.Id)).ToString(), play.Label("Lab_exp1"));
            // Choosing alone changes no bag count and posts nothing.
            Assert.Equal(before, PlayerData.GetBagProps().Select(b => b.RealID + "x" + b.Count).ToList());
            Assert.Empty(Sent("HeroWeaponUpgrade"));

            // Another hero is chosen in the smithy's hero list only from level 30.
            play.Click("SmeltPanel2.BrtOnClickHeroList");
            Assert.True(play.Host.WaitUntil(() => play.Shown<SmithyControl>() != null));
            SmithyControl row = play.Shown<SmithyControl>();
            // Precondition: every hero is below level 30.
            Assert.True(PlayerData.GetAllRedHeros().All(h => h.BattleData.Level < 30));
            play.Click("SmithyControl.BrtClickHero");
            // The hero's mask is shown, no hero panel opens, and the smithy stays on its weapon.
            Assert.True(row.Mask.gameObject.activeSelf);
            Assert.NotNull(play.Shown<SmithyHeroPanel>());
            Assert.Equal(ConfigManager.GetConfig<ModelConfigItem>(4999000).HeName, play.Label("Lab_wuqiName"));
        }
    }

    [Fact]
    public void TheSmeltListTurnsItsPagesOfSixteen()
    {
        string replies = Play.Replies(("GetBagList.json", j =>
        {
            for (int i = 40; i < 58; i++) // 18 swords beside the shipped sword and stone
            {
                // Adds 18 stacks of 3100001 at b_index 40 to 57 with counts 1 to 18, which makes
                // 20 entries in all.
                j["bag"][i.ToString()] = new System.Text.Json.Nodes.JsonObject { ["b_index"] = i, ["item_id"] = "3100001", ["item_count"] = i - 39 };
            }
        }));
        using (var play = new Play(replies))
        {
            SmeltPanel2 panel = OpenSmithy(play);
            Assert.Equal(20, panel.BagpropdataList.Count);
            // At 16 per page, 20 entries make two pages; left on page 1 stays on page 1.
            play.Click("btn_left"); // page 1 stays
            Assert.Equal("1/2", panel.Lab_num.text);
            play.Click("btn_right");
            Assert.Equal("2/2", panel.Lab_num.text);
            // Page 2's filled slots hold entries 17 to 20 of the list, in bag order.
            Assert.Equal(panel.BagpropdataList.Skip(16).Select(b => b.Index), panel.M_smeltItems.Where(s => s.M_count2 > 0).Select(s => s.Bindex));
            play.Click("btn_left");
            Assert.Equal("1/2", panel.Lab_num.text);
            // Back on page 1, all 16 slots show the first 16 entries again.
            Assert.Equal(panel.BagpropdataList.Take(16).Select(b => b.Index), panel.M_smeltItems.Select(s => s.Bindex));
        }
        System.IO.Directory.Delete(replies, true);
    }

    [Fact]
    public void AHeroFromLevelThirtyIsChosenInTheSmithysHeroList()
    {
        string replies = Play.Replies(("GetGeneralList.json", j =>
        {
            // Every hero is raised to level 35, above the limit of 30.
            foreach (var g in j["generals"].AsObject()) g.Value["level"] = 35;
        }));
        using (var play = new Play(replies))
        {
            OpenSmithy(play);
            play.Click("SmeltPanel2.BrtOnClickHeroList");
            Assert.True(play.Host.WaitUntil(() => play.Shown<SmithyControl>() != null));
            RedHeroData hero = play.Shown<SmithyControl>().Data;
            Assert.True(hero.BattleData.Level >= 30);
            play.Click("SmithyControl.BrtClickHero");
            // An eligible hero is taken directly: no hero panel opens, and the weapon name
            // switches to that hero's.
            Assert.Null(play.Shown<SmithyHeroPanel>());
            Assert.Equal(ConfigManager.GetConfig<ModelConfigItem>(hero.BattleData.GeneralID).HeName, play.Label("Lab_wuqiName"));
        }
    }

    [Fact]
    public void AWeaponAtTheLevelCapShowsItsStats()
    {
        string replies = Play.Replies(("Login.json", j =>
        {
            // DeepClone is needed because a System.Text.Json node that already has a parent cannot
            // be assigned elsewhere.
            j["general"]["level"] = j["maxLevel"].DeepClone();
            j["general"]["weapon_level"] = j["maxLevel"].DeepClone();
        }));
        using (var play = new Play(replies))
        {
            OpenSmithy(play);
            // The level label is "+" followed by the max level.
            Assert.Equal("+" + PlayerData.maxLevel, play.Label("WeaponLv"));
            var level = ConfigManager.GetConfig<HeroEquipLevelConfigItem>(PlayerData.maxLevel);
            // Attack is the model's HeAtk times the level's Atk multiplier, truncated to an int.
            Assert.Equal(((int)(ConfigManager.GetConfig<ModelConfigItem>(4999000).HeAtk * level.Atk)).ToString(), play.Label("Text0"));
            Assert.Equal(0, EngineHost.ExceptionCount);
        }
        System.IO.Directory.Delete(replies, true);
    }

    [Fact]
    public void HeroScreenOpensTheForgeOnThatHeroAndRefusesAWeaponResetBelowLevelTen()
    {
        using (var play = new Play())
        {
            play.EnterTown();
            GameUIManager.Show(EmMainUIBtnFuncType.HeroUI);
            play.Host.Frames(20);
            play.Click("4200001");
            Assert.True(play.Host.WaitUntil(() => play.Shown<HeroPanel>() != null));
            // Precondition: the weapon is below level 10, so the reset is refused with
            // InitWeaponLimitLv.
            Assert.True(PlayerData.GetRedHero(4200001).BattleData.WeaponLevel < 10);
            play.Click("HeroPanel.OnInitWeaponBtnClick");
            Assert.True(play.Says(LocalizationManager.GetShowWord("InitWeaponLimitLv")));

            play.Click("HeroPanel.OnSmeltBtnClick");
            // The smelt button opens the smithy on the same hero's weapon.
            Assert.True(play.Host.WaitUntil(() => play.Label("Lab_wuqiName") == ConfigManager.GetConfig<ModelConfigItem>(4200001).HeName));
        }
    }

    static TownBagPanel OpenBag(Play play)
    {
        play.EnterTown();
        GameUIManager.Show(EmMainUIBtnFuncType.BagUI);
        // The bag is ready once any slot holds a prop.
        Assert.True(play.Host.WaitUntil(() => play.Shown<TownBagPanel>() != null && play.Shown<TownBagPanel>().GetComponentsInChildren<PropUIData>().Any(p => p.Prop != null)));
        return play.Shown<TownBagPanel>();
    }

    /// <summary>The item's tip: PropViewPanel names it in LbName, EquipViewPanel (equipment) in Name.</summary>
    static void OpenBagTip(Play play, TownBagPanel bag, string id)
    {
        // Takes the first bag slot holding that id.
        GameObject slot = bag.GetComponentsInChildren<PropUIData>().First(p => p.Prop != null && p.Prop.RealID == id).gameObject;
        // The slot's button message (missing art) calls OnPropMouseDown with the slot.
        bag.SendMessage("OnPropMouseDown", slot);
        string name = ConfigManager.GetConfig<PropConfigItem>(id).Name;
        // Either tip is accepted: props name the item in LbName, equipment in Name.
        Assert.True(play.Host.WaitUntil(() => play.Label("LbName") == name || play.Label("Name") == name));
    }

    [Fact]
    public void BagListsThePropsSellsOneAndUsesTheRestWithTheReplies()
    {
        using (var play = new Play())
        {
            var bag = OpenBag(play);
            var shown = bag.GetComponentsInChildren<PropUIData>().Where(p => p.Prop != null).Select(p => p.Prop.RealID).OrderBy(x => x);
            // The bag screen shows exactly the bag props, compared as sorted ids.
            Assert.Equal(PlayerData.GetBagProps().Select(p => p.RealID).OrderBy(x => x), shown);

            const string ticket = "5600099";
            int owned = Count(ticket), gold = PlayerData.RoleData.gold, energy = PlayerData.RoleData.energy;
            // At least two tickets are needed, so one can be sold and the rest used.
            Assert.True(owned > 1);
            OpenBagTip(play, bag, ticket);
            // The tip shows the config SellGold.
            Assert.Equal(ConfigManager.GetConfig<PropConfigItem>(ticket).SellGold.ToString(), play.Label("GoldValue"));
            // The second button opens the count dialog as a sale; its maximum is the owned count.
            play.Click("PropViewPanel.OnBtn2Click");
            Assert.Equal(Play.Word("PropViewPanel.cs_7"), play.Label("Lab_title"));
            Assert.Equal(owned.ToString(), play.Label("Lab_max"));
            play.Click("Add");
            Assert.Equal("2", play.Label("Lab_count"));
            play.Click("Minus");
            // The count does not go below one, so one ticket is sold.
            play.Click("Minus"); // not below one
            play.Click("OneClickUse.OnConfirmClick");
            Assert.True(play.Host.WaitUntil(() => Count(ticket) == owned - 1), "the sold ticket stays");
            var sold = Sent("SellProp").Single();
            Assert.Equal(ticket, (string)sold["item_id"]);
            Assert.Equal(1, (int)sold["count"]);
            // Gold rises by the gold value read from the SellProp reply file.
            Assert.Equal(gold + Reply("SellProp", "gold"), PlayerData.RoleData.gold);

            OpenBagTip(play, bag, ticket);
            play.Click("PropViewPanel.OnBtn1Click");
            // Max sets the count to all remaining tickets.
            play.Click("OneClickUse.OnMaxClick");
            Assert.Equal((owned - 1).ToString(), play.Label("Lab_count"));
            play.Click("OneClickUse.OnConfirmClick");
            Assert.True(play.Host.WaitUntil(() => Count(ticket) == 0), "the used tickets stay");
            var used = Sent("UseConsume").Single();
            Assert.Equal(ticket, (string)used["item_id"]);
            Assert.Equal(owned - 1, (int)used["count"]);
            // Energy rises by eft_value for each ticket used: 3 tickets at 10 each add 30.
            Assert.Equal(energy + Reply("UseConsume", "valueItem", "eft_value") * (owned - 1), PlayerData.RoleData.energy);
            // A used-up stack leaves the bag screen.
            Assert.DoesNotContain(bag.GetComponentsInChildren<PropUIData>(), p => p.Prop != null && p.Prop.RealID == ticket);
        }
    }

    [Fact]
    public void EquipmentSoldFromTheBagLeavesIt()
    {
        using (var play = new Play())
        {
            var bag = OpenBag(play);
            play.Host.Frames(1); // the screen's first frame
            play.Click("btn_3"); // the equipment tab
            Assert.Equal(PlayerData.GetBagEquips().Select(p => p.RealID).OrderBy(x => x), bag.GetComponentsInChildren<PropUIData>().Where(p => p.Prop != null).Select(p => p.Prop.RealID).OrderBy(x => x));
            const string sword = "3100001";
            int gold = PlayerData.RoleData.gold;
            OpenBagTip(play, bag, sword);
            // EquipViewPanel sells on the word of its button's label, which PropChildPanel writes.
            Assert.Equal(Play.Word("ViewBtnSell.cs_0"), play.Shown<EquipViewPanel>().Lab_btn1.text);
            // Equipment is sold with one tap, with no count dialog, and the whole item leaves the
            // bag.
            play.Click("EquipViewPanel.OnBtn1Click");
            Assert.True(play.Host.WaitUntil(() => Count(sword) == 0), "the sold sword stays");
            Assert.Equal(sword, (string)Sent("SellProp").Single()["item_id"]);
            Assert.Equal(gold + Reply("SellProp", "gold"), PlayerData.RoleData.gold);
            Assert.DoesNotContain(bag.GetComponentsInChildren<PropUIData>(), p => p.Prop != null && p.Prop.RealID == sword);
        }
    }

    [Fact]
    public void TheGuestsChestOpensWithItsKeyAndHisPackIsUsedFromTheBag()
    {
        const string chest = "5500091", pack = "5500070";
        // The chest asks for a league: the shipped guest has none, so it is refused and stays in the bag.
        using (var play = new Play())
        {
            var bag = OpenBag(play);
            int chests = Count(chest);
            OpenBagTip(play, bag, chest);
            play.Click("PropViewPanel.OnBtn1Click");
            // Without a league the chest is refused with cs_1; no OpenBox request is posted and
            // the chest stays.
            Assert.True(play.Says(Play.Word("PropViewPanel.cs_1")));
            Assert.Empty(Sent("OpenBox"));
            Assert.Equal(chests, Count(chest));
        }
        using (var play = new Play(Play.Replies(("Login.json", j => j["role"]["league_name"] = "Wei"))))
        {
            var bag = OpenBag(play);
            // The chest's key comes from its config OpenKey; the player must own one.
            string key = ConfigManager.GetConfig<PropConfigItem>(chest).OpenKey;
            Assert.True(Count(key) > 0);
            // Chest and pack take the same path, each with its own api; the reply's first bagItems
            // entry is the item expected to arrive.
            foreach (var (id, api) in new[] { (chest, "OpenBox"), (pack, "UsePack") })
            {
                var item = Play.Reply(api)["bagItems"][0];
                OpenBagTip(play, bag, id);
                play.Click("PropViewPanel.OnBtn1Click");
                // Done once the item is gone and the reply's item sits at its b_index.
                Assert.True(play.Host.WaitUntil(() => Count(id) == 0 && PlayerData.GetPropByIndex((int)item["b_index"]) != null), api + " is not done");
                Assert.Equal(id, (string)Sent(api).Single()["item_id"]);
                Assert.Equal((string)item["item_id"], PlayerData.GetPropByIndex((int)item["b_index"]).RealID);
            }
            // Opening the chest used up the key.
            Assert.Equal(0, Count(key));
        }
    }

    [Fact]
    public void TheOneClickUpgradeNeedsTheVipLevelThenSendsTheFlagAndShowsTheRepliedWeapon()
    {
        using (var play = new Play())
        {
            OpenSmithy(play);
            play.Click("SmeltPanel2.OnClickVipBtn");
            // The lowest VIP level whose config allows one-click smelting; the player is below it,
            // so the refusal names it.
            string vip = ConfigManager.GetConfigs<VipDataConfig>().Datas.First(v => v.Smelt_oneClick == 1).ID;
            Assert.True(PlayerData.VipLevel < int.Parse(vip));
            Assert.True(play.Says("VIP" + vip));
            Assert.Empty(Sent("HeroWeaponUpgrade"));
        }
        // VIP 3 and an upgrade reply with weapon level 1, exp 20 and a 12 ingot cost.
        string replies = Play.Replies(("Login.json", j => j["vip_level"] = 3), ("HeroWeaponUpgrade.json", j =>
        {
            j["general"]["weapon_level"] = 1;
            j["general"]["weapon_exp"] = 20;
            j["op_goldb2"] = 12;
        }));
        using (var play = new Play(replies))
        {
            OpenSmithy(play);
            int ingot = PlayerData.Ingot;
            // The ingots shown: an eighth of the exp still needed for the level.
            Assert.Equal(System.Math.Max(1, (int.Parse(play.Label("Lab_exp2")) - int.Parse(play.Label("Lab_exp1"))) / 8).ToString(), play.Label("Lab_yuanbao"));
            play.Click("SmeltPanel2.OnClickVipBtn");
            Assert.True(play.Host.WaitUntil(() => PlayerData.GetRedHero(4999000).BattleData.WeaponLevel == 1), "the weapon stays");
            var sent = Sent("HeroWeaponUpgrade").Single();
            // A one-click upgrade sends empty b_index and count with one_key 1.
            Assert.Equal("", (string)sent["b_index"]);
            Assert.Equal("", (string)sent["count"]);
            Assert.Equal(1, (int)sent["one_key"]);
            // The charge is the reply's op_goldb2.
            Assert.Equal(ingot - 12, PlayerData.Ingot);
            Assert.Equal("+1", play.Label("WeaponLv"));
            Assert.Equal("20", play.Label("Lab_exp1"));
            Assert.Equal((3 + 30 + 96).ToString(), play.Label("Lab_exp2"));
        }
        System.IO.Directory.Delete(replies, true);
    }

    [Fact]
    public void AWeaponResetCostsByLevelCappedAt400RefusedWithoutIngotsThenReturnsTheWeaponToZero()
    {
        string replies = Play.Replies(("Login.json", j => j["role"]["gold_bond"] = 100),
            ("GetGeneralList.json", j => j["generals"]["4200001"]["weapon_level"] = 41));
        using (var play = new Play(replies))
        {
            play.EnterTown();
            GameUIManager.Show(EmMainUIBtnFuncType.HeroUI);
            play.Host.Frames(20);
            play.Click("4200001");
            Assert.True(play.Host.WaitUntil(() => play.Shown<HeroPanel>() != null));
            // Level 41: (66420 + 24600 + 3936) / 2000 * 9 = 423, above the cap.
            string sure = string.Format(LocalizationManager.GetShowWord("InitWeaponSure"), 400);
            play.Click("HeroPanel.OnInitWeaponBtnClick");
            Assert.True(play.Host.WaitUntil(() => play.Label("Label") == sure), play.Host.Show());
            play.Click("BcWarUI.OnConfirmBtnClick");
            // With 100 ingots the confirm is refused with InitWeaponLimitGold and nothing is
            // posted.
            Assert.True(play.Says(LocalizationManager.GetShowWord("InitWeaponLimitGold")));
            Assert.Empty(Sent("InitWeapon"));

            // Ingots are set directly to exactly the capped cost.
            PlayerData.RoleData.gold_bond = 400;
            play.Click("HeroPanel.OnInitWeaponBtnClick");
            Assert.True(play.Host.WaitUntil(() => play.Label("Label") == sure));
            play.Click("BcWarUI.OnConfirmBtnClick");
            Assert.True(play.Host.WaitUntil(() => PlayerData.GetRedHero(4200001).BattleData.WeaponLevel == 0), "the weapon stays");
            Assert.Equal("4200001", (string)Sent("InitWeapon").Single()["general_id"]);
            // Ingots are set to the reply's gold_bond rather than reduced locally.
            Assert.Equal(Reply("InitWeapon", "gold_bond"), PlayerData.RoleData.gold_bond);
            // The returned stones land at the reply's b_index with its count.
            Assert.Equal(Reply("InitWeapon", "furnace_stone", "item_count"), PlayerData.GetPropByIndex(Reply("InitWeapon", "furnace_stone", "b_index")).Count);
            Assert.EndsWith("LV.  0", play.Label("Lab_wuqiName_lv"));
            // The returned stone is shown in a GetManyItem window.
            Assert.True(play.Host.WaitUntil(() => play.Shown<GetManyItem>() != null), "the stone is not shown");
        }
        System.IO.Directory.Delete(replies, true);
    }

    /// <summary>A value of the server stand-in's reply file of that api.</summary>
    static int Reply(string api, string field, string sub = null)
    {
        // Walks up from the working directory to the first folder that holds
        // stubs/GameServer/replies.
        var dir = new System.IO.DirectoryInfo(System.IO.Directory.GetCurrentDirectory());
        while (!System.IO.Directory.Exists(System.IO.Path.Combine(dir.FullName, "stubs/GameServer/replies")))
        {
            dir = dir.Parent;
        }
        // Parses the shipped api.json with Newtonsoft; a directory made by Play.Replies is not
        // read here.
        var json = Newtonsoft.Json.Linq.JObject.Parse(System.IO.File.ReadAllText(System.IO.Path.Combine(dir.FullName, "stubs/GameServer/replies", api + ".json")));
        // Returns the top-level field, or the sub value inside it, cast to int.
        return sub == null ? (int)json[field] : (int)json[field][sub];
    }
}
