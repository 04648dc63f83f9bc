/*
 * Drives the hero screens of the game through a scripted Play session, checking what each one
 * shows and which requests it sends. Each test builds its server replies with Play.Replies, where
 * small JSON edits change the stock data for that test alone. It then enters the town, opens a
 * screen and taps controls by name, waiting frames or polling with WaitUntil until the UI catches
 * up. The assertions read labels, PlayerData counts and the requests gathered through Sent. The
 * helpers OpenHero, OpenGetPieces, Promotable and OpenWearing hold the setup that several tests
 * share. Every Play is disposed by its using block, so each test ends its own session.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using GameData;
using UnityEngine;
using Xunit;

/// <summary>Heroes: hero list and screen, exp potions, star up, skills, pieces.</summary>
public class HeroTests : RequestLog
{
    /// <summary>
    /// Opens the hero list, taps the entry named by the hero id and returns the HeroPanel once it
    /// is built. EnterTown must have run first, and every caller does this. The player must own the
    /// hero, or the first wait fails with the hero-list message.
    /// </summary>
    private static HeroPanel OpenHero(Play play, int id)
    {
        GameUIManager.Show(EmMainUIBtnFuncType.HeroUI);
        // List entries are named and found by the hero id, so the id's text is both the label key
        // and the tap target.
        Assert.True(play.Host.WaitUntil(() => play.Label(id.ToString()) != null), "the hero list does not show");
        play.Click(id.ToString());
        // Lab_exp2 is set only once the hero screen has filled its stats, so waiting on it keeps
        // the later label reads from catching a half-built screen.
        Assert.True(play.Host.WaitUntil(() => play.Label("Lab_exp2") != null), "the hero screen does not show");
        return play.Shown<HeroPanel>();
    }

    [Fact]
    public void TheHeroListAndScreenShowTheHeroesOfTheReply()
    {
        using (var play = new Play())
        {
            play.EnterTown();
            GameUIManager.Show(EmMainUIBtnFuncType.HeroUI);
            Assert.True(play.Host.WaitUntil(() => play.Label("4200002") != null), "the hero list does not show");
            // List labels join the name and level, so each expected text holds both.
            Assert.Equal("Guan Yu Lv.1", play.Label("4200001"));
            Assert.Equal("Zhang Fei Lv.1", play.Label("4200002"));
            play.Click("4200002");
            Assert.True(play.Host.WaitUntil(() => play.Label("Lab_exp2") != null), "the hero screen does not show");
            Assert.Equal("Zhang Fei", play.Shown<HeroPanel>().Lab_name.text);
            Assert.Equal("LV.1", play.Label("Lab_lv"));
            // Lab_pinjie shows the grade; after a promotion later in this class it reads +2.
            Assert.Equal("+1", play.Label("Lab_pinjie"));
            Assert.Equal("50", play.Label("Lab_atk1"));
            Assert.Equal("500", play.Label("Lab_hp1"));
            Assert.Equal("10", play.Label("Lab_def1"));
            // exp for the next level from LevelData, pieces for the next star from Const.SPiecesStar
            Assert.Equal("100", play.Label("Lab_exp2"));
            // Both sides are compared as text, so the count from Const is turned into a string
            // first.
            Assert.Equal(Const.SPiecesStar[2].ToString(), play.Label("Lab_piece2"));
            // his bond of PairsData (ModelData's partner) shows lit: the player has its heroes
            var pair = play.Shown<HeroPanel>().Partner[0].transform.Find("0").GetComponents<Component>().OfType<HeroYuanfenshuxing>().Single();
            // The leading bracketed hex code is a colour tag kept in the label text, so the
            // expected strings include it.
            Assert.Equal("[8f2f00]Oath of the Peach Garden", pair.Lab_name.text);
            Assert.Equal("[8f2f00]Attack up", pair.Lab_Vdes.text);
            play.Click("uck2/1"); // the partner tab hides the bonds
            // activeInHierarchy is false when any parent is hidden, so this holds even though the
            // tab hides a container rather than the cell itself.
            Assert.False(pair.gameObject.activeInHierarchy);
        }
    }

    [Fact]
    public void FromTheTownTheHeroScreenCountsTheHerosPiecesInTheBag()
    {
        // Adds bag slot 40 with 25 items whose item_id is the hero id, so the reply puts those
        // pieces in the bag.
        string replies = Play.Replies(("GetBagList.json", bag => bag["bag"]["40"] = JsonNode.Parse("{\"b_index\":40,\"item_id\":\"4200001\",\"item_count\":25}")));
        using (var play = new Play(replies))
        {
            play.EnterTown();
            OpenHero(play, 4200001);
            // Lab_piece1 shows the count of the hero's pieces in the bag, here the 25 from the
            // edited reply.
            Assert.Equal("25", play.Label("Lab_piece1"));
        }
    }

    [Fact]
    public void AnExpPotionFromTheBagFillsTheHeroUpToTheLordsLevel()
    {
        using (var play = new Play())
        {
            play.EnterTown();
            GameUIManager.Show(EmMainUIBtnFuncType.BagUI);
            // The bag fills its slots after it shows, so the wait polls until a slot's prop has
            // RealID 5500061 and does not stop at the panel alone.
            Assert.True(play.Host.WaitUntil(() => play.Shown<TownBagPanel>() != null
                && play.Shown<TownBagPanel>().GetComponentsInChildren<PropUIData>().Any(u => u.Prop != null && u.Prop.RealID == "5500061")));
            GameObject slot = play.Shown<TownBagPanel>().GetComponentsInChildren<PropUIData>().First(u => u.Prop != null && u.Prop.RealID == "5500061").gameObject;
            Assert.Equal(PlayerData.GetCountByCfgID("5500061").ToString(), slot.transform.parent.GetComponentInChildren<UILabel>().text); // each slot counts its own
            // SendMessage calls the panel's OnPropMouseDown by name with the slot, as a tap on
            // that slot would, and opens the item view.
            play.Shown<TownBagPanel>().SendMessage("OnPropMouseDown", slot);
            // The item view is filled over a few frames before its name label is read.
            play.Host.Frames(10);
            Assert.Equal("Exp Potion 2", play.Label("LbName"));
            play.Click("PropViewPanel.OnBtn1Click");
            Assert.True(play.Host.WaitUntil(() => GameHost.FindShown("4200001") != null), "the exp list does not show");
            // The count is taken here, before the hero is tapped, so the spend can be checked as
            // exactly one less.
            int before = PlayerData.GetCountByCfgID("5500061");

            play.Click("4200001");
            Assert.True(play.Host.WaitUntil(() => PlayerData.GetCountByCfgID("5500061") == before - 1), "the potion is not spent");
            // The request names bag slot 20, the hero 4200001 and a count of one potion.
            Assert.Contains(Sent("UseHeroExp"), r => (int)r["b_index"] == 20 && (int)r["general_id"] == 4200001 && (int)r["count"] == 1);
            // 300 exp is more than level 1 holds (100) and the lord is level 1: the hero stops there.
            var row = GameHost.FindShown("4200001").GetComponents<Component>().OfType<HeroExpControl>().Single();
            Assert.Equal("1", row.Lab_lv2.text);
            Assert.Equal("Maxレベル", row.Lab_manji.text);
            // Says checks that a notice with this localized text was shown; HeroExpControl.cs_13
            // is the word for a capped hero.
            Assert.True(play.Says(LocalizationManager.Instance.GATData.Get("HeroExpControl.cs_13")));
            // A capped hero takes no more: a second click spends nothing.
            play.Click("4200001");
            // Assert.Single proves the second tap added no new UseHeroExp request, and the
            // unchanged count below shows no potion was spent.
            Assert.Single(Sent("UseHeroExp"));
            Assert.Equal(before - 1, PlayerData.GetCountByCfgID("5500061"));
            play.Click("HeroListPanel2.OnPageClick:1"); // the page of heroes recruited from pieces
            // StartsWith is used because the label also carries the level after the name.
            Assert.StartsWith("Zhao Yun ", play.Label("4200003"));
        }
    }

    [Fact]
    public void ExpPotionsLiftAHeroBelowTheLordByTheLevelData()
    {
        using (var play = new Play())
        {
            play.EnterTown();
            // Raising the lord to level 3 lifts the cap above the hero's level, so the potion's
            // exp is applied by the level table rather than cut at the lord.
            PlayerData.Lv = 3;
            // Index is the bag slot of the first prop with RealID 5500061; the exp list spends
            // potions from that slot.
            int bindex = PlayerData.GetBagProps().First(p => p.RealID == "5500061").Index;
            // Opens the exp list directly with the slot and 300 exp, without going through the bag
            // screen.
            AppRoot.GetInstance<GameUIManager>().ShowHeroList_Expui(bindex, 300);
            Assert.True(play.Host.WaitUntil(() => GameHost.FindShown("4200002") != null), "the exp list does not show");
            var row = GameHost.FindShown("4200002").GetComponents<Component>().OfType<HeroExpControl>().Single();

            play.Click("4200002");
            // 300 exp: level 1 takes 100, level 2 (400) keeps the other 200.
            Assert.Equal("2", row.Lab_lv2.text);
            // HeroExpControl.cs_15 differs from the cs_13 word of the capped case, which shows the
            // two outcomes take different paths.
            Assert.True(play.Says(LocalizationManager.Instance.GATData.Get("HeroExpControl.cs_15")));
        }
    }

    [Fact]
    public void StarUpNeedsThePiecesOfConst()
    {
        using (var play = new Play())
        {
            play.EnterTown();
            HeroPanel hero = OpenHero(play, 4200001);
            var data = PlayerData.GetRedHero(4200001);
            // The star before the star up is kept, so the wait below can see it change.
            int star = (int)data.BattleData.StarLevel;
            // need is the piece count Const gives for the next star, star + 1.
            int need = Const.GetNextStarPieces(star + 1);
            // Every piece of the hero is removed first, so the count is known before a shortfall
            // is built.
            PlayerData.SubtractHeroSomePiece(4200001, PlayerData.GetCountByCfgID(4200001));
            // Puts need - 1 pieces in slot 90, one short of the star up; with a need of 20 the bag
            // would hold 19.
            PlayerData.AddProp(new SerData.SerBagPropData { b_index = 90, item_id = "4200001", item_count = need - 1 });

            play.Click("HeroPanel.OnClickUpStar");
            Assert.True(play.Says(LocalizationManager.Instance.GATData.Get("HeroPanel.cs_23")));
            // where the pieces drop, on the screen of that hero alone
            Assert.Equal("Guan Yu", play.Label("HeroName"));
            // A short star up opens the get-pieces screen for this hero, not the general piece
            // panel.
            Assert.Null(play.Shown<HeroPiecePanel>());
            // 90 frames give a request time to go out, so the empty check below is not passed only
            // because of timing.
            play.Host.Frames(90);
            Assert.Empty(Sent("HeroStarUpgrade"));
            Assert.Equal(need - 1, PlayerData.GetCountByCfgID(4200001));

            PlayerData.AddProp(new SerData.SerBagPropData { b_index = 90, item_id = "4200001", item_count = need });
            play.Click("HeroPanel.OnClickUpStar");
            // The wait polls the same BattleData object, so it ends when the reply changes the
            // star.
            Assert.True(play.Host.WaitUntil(() => (int)data.BattleData.StarLevel != star), "the star up is not answered");
            Assert.Contains(Sent("HeroStarUpgrade"), r => (string)r["general_id"] == "4200001");
            // the pieces of the star reached leave the bag
            Assert.Equal(need - Const.GetNextStarPieces((int)data.BattleData.StarLevel), PlayerData.GetCountByCfgID(4200001));
        }
    }

    /// <summary>Guan Yu's get-pieces screen, with the first stage won as this device saved it.</summary>
    private static GetHeroPiece OpenGetPieces(Play play)
    {
        play.EnterTown();
        // Set before the screen opens, so the stage listing sees stage 10110001 as won.
        LocalStoreData.SLevel.CurLevel = 10110001;
        OpenHero(play, 4200001);
        // With the stock bag short of pieces, the star-up button opens the get-pieces screen, as
        // the star-up case shows.
        play.Click("HeroPanel.OnClickUpStar");
        // NameMap1 is the second stage row; waiting on it ensures at least two stages are listed
        // before the screen is returned.
        Assert.True(play.Host.WaitUntil(() => play.Label("NameMap1") != null), "the get-pieces screen lists no stage");
        return play.Shown<GetHeroPiece>();
    }

    [Fact]
    public void TheGetPiecesScreenListsItsStagesAndSweepsTheWonOneFromLordLevelSeven()
    {
        using (var play = new Play())
        {
            GetHeroPiece screen = OpenGetPieces(play);
            Assert.Equal("Yellow Turbans", play.Label("NameMap0"));
            Assert.Equal("Village Raid", play.Label("NameMap1"));
            // NoOpen[1] is the locked mark of that row and shows as active.
            Assert.True(screen.NoOpen[1].activeInHierarchy);
            // Host.Click returns false here, so no control for sweeping stage index 2 takes a tap.
            Assert.False(play.Host.Click("GetHeroPiece.OnClickSaodang:2"));

            play.Click("GetHeroPiece.OnClickSaodang:1");
            // Below lord level 7 the sweep is refused with the word followed by "7", and no sweep
            // request goes out.
            Assert.True(play.Says(Play.Word("GetHeroPiece.cs_0") + "7"));
            Assert.Empty(Sent("SweepBattlePost"));

            PlayerData.Lv = 7;
            // The count of item 5600099 is read before the sweep, so the spend of one can be
            // checked.
            int tickets = PlayerData.GetCountByCfgID("5600099");
            play.Click("GetHeroPiece.OnClickSaodang:1");
            Assert.True(play.Host.WaitUntil(() => play.Label("LbGold") != null), "the sweep's result does not show");
            // The request's cid is the stage id set by OpenGetPieces, which ties the sweep to the
            // won stage.
            Assert.Equal("10110001", Sent("SweepBattlePost").Single()["cid"].ToString());
            Assert.Equal(tickets - 1, PlayerData.GetCountByCfgID("5600099"));
            // The gold label must equal the gold field of the SweepBattlePost reply, compared as
            // text.
            Assert.Equal(Play.Reply("SweepBattlePost")["gold"].ToString(), play.Label("LbGold"));
            play.Click("btn_again");
            // btn_again sends a second SweepBattlePost, so the wait counts two logged requests.
            Assert.True(play.Host.WaitUntil(() => Sent("SweepBattlePost").Length == 2), "the sweep-again sends no sweep");
        }
    }

    [Fact]
    public void AThirdStageShowsUnderItsOwnChapter()
    {
        using (var play = new Play())
        {
            play.EnterTown();
            // Hero 4200002's get-pieces screen lists three stages, unlike 4200001's.
            OpenHero(play, 4200002);
            play.Click("HeroPanel.OnClickUpStar");
            Assert.True(play.Host.WaitUntil(() => play.Label("NameMap2") != null), "the get-pieces screen lists no third stage");
            Assert.Equal("Hulao Gate", play.Label("NameMap2"));
            // NameShodang2 labels the chapter of the third row, which differs from the first two
            // rows' chapter.
            Assert.Equal("Chapter 2", play.Label("NameShodang2"));
        }
    }

    [Fact]
    public void WithoutATicketTheSweepIsConfirmedAndCostsTwoIngots()
    {
        // Sets the lord to level 7 so the sweep passes the level check. It drops bag slot 0, and
        // the sweep reply returns sweep_b_index -1.
        string replies = Play.Replies(("Login.json", j => j["role"]["level"] = 7),
            ("GetBagList.json", bag => bag["bag"].AsObject().Remove("0")),
            ("SweepBattlePost.json", j => j["sweep_b_index"] = -1));
        using (var play = new Play(replies))
        {
            GetHeroPiece screen = OpenGetPieces(play);
            int ingots = PlayerData.Ingot;
            play.Click("GetHeroPiece.OnClickSaodang:1");
            // nobtn closes the confirmation; the hidden Confirm_sweep and the empty log show that
            // the sweep was dropped.
            play.Click("nobtn");
            Assert.False(screen.Confirm_sweep.activeSelf);
            Assert.Empty(Sent("SweepBattlePost"));

            play.Click("GetHeroPiece.OnClickSaodang:1");
            play.Click("yesbtn");
            // After yesbtn the wait checks for exactly 2 ingots fewer than before the first tap.
            Assert.True(play.Host.WaitUntil(() => PlayerData.Ingot == ingots - 2), "the sweep takes no ingots");
            Assert.Single(Sent("SweepBattlePost"));
        }
    }

    [Fact]
    public void ThePieceScreenOpenedForAHeroShowsThatHero()
    {
        // 40 pieces of Zhao Yun, whom the player lacks: the town's piece button opens the screen on him.
        using (var play = new Play(Play.Replies(("GetBagList.json", bag => bag["bag"]["1"]["item_count"] = 40))))
        {
            play.EnterTown();
            GameUIManager.Show(EmMainUIBtnFuncType.HeroPieceUi);
            Assert.True(play.Host.WaitUntil(() => !string.IsNullOrEmpty(play.Label("Lab_heroName"))), "the piece screen does not show");
            // Ten frames let the selection settle after the name first appears.
            play.Host.Frames(10);
            Assert.Equal("Zhao Yun", play.Label("Lab_heroName"));
            play.Click("btn_skill1");
            // The tip's name must match skill 130005 from the config.
            Assert.True(play.Host.WaitUntil(() => play.Label("lab_skillName") == ConfigManager.GetConfig<SkillConfigItem>(130005).SkillName), "his big skill's tip does not show");
        }
    }

    [Fact]
    public void TheThirdSkillsTipOffersItsUpgradeByItsOwnLevel()
    {
        // at hero level 12 a skill under level 3 can rise: his first small skill is at 0, the next at 3
        string replies = Play.Replies(("GetGeneralList.json", j =>
        {
            // Edits hero 4200002 in the hero list reply: level 12, small skill level 0 and third
            // skill level 3.
            var hero = j["generals"]["4200002"];
            hero["level"] = 12;
            hero["small_skill_lvl"] = 0;
            hero["skill_lv3"] = 3;
        }));
        using (var play = new Play(replies))
        {
            play.EnterTown();
            OpenHero(play, 4200002);
            play.Click("m_spskillicon3");
            // The tip is waited for by its level text, which matches the third skill's level of 3.
            Assert.True(play.Host.WaitUntil(() => play.Label("lab_skillLevel") == "ﾚﾍﾞﾙ 3"), "the third skill's tip does not show");
            // The button label is the localized word SkillTipPanel.cs_8 with "??" appended,
            // exactly as shown.
            Assert.Equal(Play.Word("SkillTipPanel.cs_8") + "??", play.Label("yesbtn/Label"));
        }
    }

    [Fact]
    public void ASkillRisesToTheHerosLevelAtTheCostOfTheFormula()
    {
        using (var play = new Play())
        {
            play.EnterTown();
            HeroPanel hero = OpenHero(play, 4200002);
            var data = PlayerData.GetRedHero(4200002);
            play.Click("m_spskillicon1");
            Assert.True(play.Host.WaitUntil(() => play.Label("lab_skillName") != null), "the skill tip does not show");
            // Before any rise, the tip for this skill shows level 0 and a gold cost of 80.
            Assert.Equal("Rage 2", play.Label("lab_skillName"));
            Assert.Equal("ﾚﾍﾞﾙ 0", play.Label("lab_skillLevel"));
            Assert.Equal("80", play.Label("lab_upGold"));
            // The tip is closed before tapping the upgrade button, and a few frames pass so the
            // tap reaches the hero screen.
            play.Shown<SkillTipPanel>().Close();
            play.Host.Frames(5);

            play.Click("m_spskillUp1");
            Assert.True(play.Host.WaitUntil(() => data.BattleData.BigSkillLvl == 1), "the skill does not rise");
            // m_spskillUp1 raises skill 130003 and sets BigSkillLvl, so button 1 maps to the big
            // skill.
            Assert.Contains(Sent("HeroSkillUpgrade"), r => (string)r["skill_id"] == "130003");
            Assert.Equal("Lv1", hero.m_lbskilllv1.text);
            // The next cost is shown green, from Const.GetSkillUpgradeCost(1).Gold wrapped in
            // colour tags.
            Assert.Equal("[00FF00]" + Const.GetSkillUpgradeCost(1).Gold + "[-]", hero.m_lbskillgold1.text);
            // the hero is level 1: the next try is refused with the screen's word and nothing is sent
            play.Host.Frames(15);
            Assert.True(play.Says(LocalizationManager.Instance.GATData.Get("HeroPanel.cs_34")));
            // Assert.Single proves no second HeroSkillUpgrade went out, and BigSkillLvl stays at
            // 1.
            Assert.Single(Sent("HeroSkillUpgrade"));
            Assert.Equal(1, (int)data.BattleData.BigSkillLvl);

            // skill 1's button toggled off, skill 2's (a level deeper) rises
            play.Click("m_spskillUp1");
            // The second button sits deeper in the tree, so its full child path is tapped.
            play.Click("skill2/bg/m_spskillUp2");
            Assert.True(play.Host.WaitUntil(() => data.BattleData.SmallSkillLvl == 1), "skill 2 does not rise");
            // Button 2 raises skill 130004 through SmallSkillLvl.
            Assert.Contains(Sent("HeroSkillUpgrade"), r => (string)r["skill_id"] == "130004");
        }
    }

    [Fact]
    public void WearingTheSwordShowsItsAttackOnTheHeroScreen()
    {
        using (var play = new Play())
        {
            play.EnterTown();
            HeroPanel hero = OpenHero(play, 4200001);
            // Slot 0 starts in State 14, the state in which the slot opens the item view to wear
            // it.
            Assert.Equal(14, hero.Hv_equip[0].State);
            // The sword prop's bag index and count are kept, since wearing must send that index
            // and take one item.
            var sword = PlayerData.GetOnePropByCfgID("3100001");
            int count = sword.Count;

            // SendMessage calls OnClickEquip with slot 0, as a tap would.
            hero.SendMessage("OnClickEquip", hero.Hv_equip[0].gameObject);
            play.Host.Frames(10);
            Assert.Equal("Iron Sword", play.Label("Name"));
            play.Click("EquipViewPanel.OnBtn1Click");
            Assert.True(play.Host.WaitUntil(() => !string.IsNullOrEmpty(play.Label("Lab_atk2"))), "the attack does not change");
            // pos in the request is the sword's bag slot.
            Assert.Contains(Sent("HeroWearEquipment"), r => (int)r["pos"] == sword.Index);
            // the sword's attack (EquipmentData) is split out of the hero's attack of the reply
            Assert.Equal("[00FF00]+30[-]", play.Label("Lab_atk2"));
            Assert.Equal("50", play.Label("Lab_atk1"));
            Assert.Equal(count - 1, PlayerData.GetCountByCfgID("3100001"));

            // with no more of his equipment in the bag, one-key wear only says so
            Assert.Null(PlayerData.GetOnePropByCfgID("3100001"));
            play.Click("Btn_onejian_jinjie");
            play.Host.Frames(5);
            Assert.True(play.Says(LocalizationManager.Instance.GATData.Get("HeroPanel.cs_45")));
            // One-key wear shows the HeroPanel.cs_45 word and sends no request when nothing in the
            // bag fits.
            Assert.Empty(Sent("WearGeneralWeaponOneKey"));
        }
    }

    [Fact]
    public void CompoundingAHeroWithEnoughPiecesAddsTheHero()
    {
        // 40 pieces of Zhao Yun, whom the player lacks
        string replies = Play.Replies(("GetBagList.json", bag => bag["bag"]["1"]["item_count"] = 40));
        using (var play = new Play(replies))
        {
            play.EnterTown();
            GameUIManager.Show(EmMainUIBtnFuncType.HeroPieceUi);
            Assert.True(play.Host.WaitUntil(() => !string.IsNullOrEmpty(play.Label("Lab_heroName"))), "the piece screen does not show");
            var panel = play.Shown<HeroPiecePanel>();
            // the first tab, Kingdom 2, lists Guan Yu, Zhang Fei, Zhao Yun: the player taps the third
            play.Click("row0/M_grid0/2");
            Assert.True(play.Host.WaitUntil(() => play.Label("Lab_heroName") == "Zhao Yun"), "Zhao Yun is not selected");
            // lab_wenzi shows HeroPiecePanel.cs_6 while the pieces are enough to recruit.
            Assert.Equal(LocalizationManager.Instance.GATData.Get("HeroPiecePanel.cs_6"), play.Label("lab_wenzi"));
            // The BoxCollider is what takes taps on the button, so its enabled flag tells whether
            // the button is live.
            var button = panel.Btn_lingqu.GetComponents<Component>().OfType<BoxCollider>().Single();
            Assert.True(button.enabled);
            // The exception count is read before the tap, so any exception raised while
            // compounding makes the last check fail.
            int errors = EngineHost.ExceptionCount;
            play.Click("Btn_lingqu");
            Assert.True(play.Host.WaitUntil(() => PlayerData.GetRedHero(4200003) != null), "the hero is not added");
            Assert.Contains(Sent("HeroHecheng"), r => (string)r["general_id"] == "4200003");
            // The bag keeps 40 pieces less the NeedCount from ModelData; with a NeedCount of 30
            // that leaves 10.
            Assert.Equal(40 - ConfigManager.GetConfig<ModelConfigItem>("4200003").NeedCount, PlayerData.GetCountByCfgID(4200003));
            Assert.Equal(LocalizationManager.Instance.GATData.Get("HeroPiecePanel.cs_7"), play.Label("lab_wenzi"));
            // After recruiting, the text switches to cs_7 and the collider is turned off, so the
            // button takes no more taps.
            Assert.False(button.enabled);
            Assert.Equal(errors, EngineHost.ExceptionCount);
        }
    }

    [Fact]
    public void TheCountryTabsListTheirHeroesAndTooFewPiecesRecruitNone()
    {
        using (var play = new Play())
        {
            play.EnterTown();
            GameUIManager.Show(EmMainUIBtnFuncType.HeroPieceUi);
            Assert.True(play.Host.WaitUntil(() => !string.IsNullOrEmpty(play.Label("Lab_heroName"))), "the piece screen does not show");
            // Tab 1 is checked by the name it shows, after which tab 0 is reopened to select the
            // third hero.
            play.Click("M_uicheckBox/1"); // Kingdom 1: Cao Cao alone
            Assert.True(play.Host.WaitUntil(() => play.Label("Lab_heroName") == "Cao Cao"), "the tab lists no Cao Cao");
            play.Click("M_uicheckBox/0");
            play.Click("row0/M_grid0/2");
            Assert.True(play.Host.WaitUntil(() => play.Label("Lab_heroName") == "Zhao Yun"), "Zhao Yun is not selected");
            // 10 of his 30 pieces: the greyed button takes no tap, by name or by its method
            Assert.False(play.Host.Click("Btn_lingqu"));
            Assert.False(play.Host.Click("HeroPiecePanel.OnClickPiece"));
            // 30 frames pass so a late request would still be logged before the empty check.
            play.Host.Frames(30);
            Assert.Empty(Sent("HeroHecheng"));
        }
    }

    [Fact]
    public void TheSkillShowingOfTwoHeroesEndsAndTheListDragsAgain()
    {
        using (var play = new Play())
        {
            play.EnterTown();
            GameUIManager.Show(EmMainUIBtnFuncType.HeroPieceUi);
            Assert.True(play.Host.WaitUntil(() => !string.IsNullOrEmpty(play.Label("Lab_heroName"))), "the piece screen does not show");
            // Each of the first two heroes is selected and plays its skill showing, so both
            // showings must end.
            foreach (string hero in new[] { "row0/M_grid0/0", "row0/M_grid0/1" })
            {
                play.Click(hero);
                play.Click("HeroPiecePanel.OnClickWushuangji");
                var cover = play.Shown<HeroPiecePanel>().GetComponent<BoxCollider>(); // blocks taps while the skill shows
                // The showing is over once the cover collider is disabled again; until then taps
                // are blocked.
                Assert.True(play.Host.WaitUntil(() => !cover.enabled), "the skill showing does not end");
            }
            Assert.Null(EngineHost.LastException);
            // Drag returns true when the drag reaches HeroLeftDrag; a drag of 0,50 turns the
            // country list to the next tab.
            Assert.True(play.Host.Drag("HeroLeftDrag", 0, 50));
            Assert.True(play.Host.WaitUntil(() => play.Label("Lab_heroName") == "Cao Cao"), "the country list does not turn");
        }
    }

    /// <summary>Replies where the hero wears his six items (parts 9,1,2,5,7,8) and has that quality.</summary>
    private static string Promotable(int quality)
    {
        return Play.Replies(("GetGeneralList.json", list =>
        {
            var hero = list["generals"]["4200001"];
            // The keys are part numbers and the values item ids, one per part.
            hero["pos_weapon"] = JsonNode.Parse("{\"9\":3100001,\"1\":3100002,\"2\":3100003,\"5\":3100004,\"7\":3100005,\"8\":3100006}");
            hero["quality"] = quality;
            // the totals of the reply hold the items' 60 attack, 200 hp and 40 defence
            hero["attack_max"] = 110;
            hero["hp_max"] = 700;
            hero["defense"] = 50;
        }));
    }

    /// <summary>
    /// Opens hero 4200001, the hero that Promotable edits, so the promotion tests read the worn
    /// items.
    /// </summary>
    private static HeroPanel OpenWearing(Play play)
    {
        return OpenHero(play, 4200001);
    }

    [Fact]
    public void WithSixItemsWornTheHeroIsPromotedAndTheGainsShow()
    {
        using (var play = new Play(Promotable(1)))
        {
            play.EnterTown();
            HeroPanel hero = OpenWearing(play);
            var data = PlayerData.GetRedHero(4200001);
            // six items worn turn one-key wear into promotion
            Assert.Equal("9", hero.Btn_onejian_jinjie.spriteName);
            // Lab_atk1 shows the base attack without items: 110 less the items' 60 is 50.
            Assert.Equal("50", play.Label("Lab_atk1"));

            play.Click("Btn_onejian_jinjie");
            Assert.True(play.Host.WaitUntil(() => play.Shown<HeroUpgrandUI>() != null), "the promotion screen does not show");
            // The tap sends HeroEvolve for the hero and opens HeroUpgrandUI with the gains.
            Assert.Contains(Sent("HeroEvolve"), r => (string)r["general_id"] == "4200001");
            Assert.Equal("+2", hero.Lab_pinjie.text);
            // the items come off and the button turns back to one-key wear
            Assert.Empty(data.EquipmentDatas);
            Assert.Equal("50", hero.Btn_onejian_jinjie.spriteName);
            // old base attack against the reply's 60 attack without items
            Assert.Equal("50", play.Label("LabAtkO"));
            // +10 takes the base attack of 50 up to 60.
            Assert.Equal("+10", play.Label("AddLabAtk"));
            // Hp gains 100 on its 500 base (700 less 200), and defence gains 2 on its 10 base (50
            // less 40).
            Assert.Equal("+100", play.Label("AddLabHp"));
            Assert.Equal("+2", play.Label("AddLabDef"));
        }
    }

    [Fact]
    public void AGradeTheDataMarksAsLastIsNotPromoted()
    {
        // HeroListData 4200001_2 has CanEvolve 0
        using (var play = new Play(Promotable(2)))
        {
            play.EnterTown();
            HeroPanel hero = OpenWearing(play);
            Assert.Equal("9", hero.Btn_onejian_jinjie.spriteName);
            play.Click("Btn_onejian_jinjie");
            play.Host.Frames(10);
            // The refusal word is HeroPanel.cs_54; no HeroEvolve is sent, and the hero's quality
            // stays at 2.
            Assert.True(play.Says(LocalizationManager.Instance.GATData.Get("HeroPanel.cs_54")));
            Assert.Empty(Sent("HeroEvolve"));
            Assert.Equal(2, (int)PlayerData.GetRedHero(4200001).BattleData.Quality);
        }
    }

    [Fact]
    public void ABondWithTheLordIsDrawnWithAFateTokenKeptAndUndone()
    {
        string replies = Play.Replies(("GetGeneralList.json", list =>
        {
            // The hero's JSON is round-tripped through text to copy it, because a JsonNode that
            // already has a parent cannot be added under a second key.
            var lord = JsonNode.Parse(list["generals"]["4200001"].ToJsonString());
            lord["general_id"] = PlayerData.PlayerHeroID;
            // The copy is stored under the lord's id, so the reply lists the lord as a hero.
            list["generals"][PlayerData.PlayerHeroID.ToString()] = lord;
        }), ("GetBagList.json", bag => bag["bag"]["40"] = JsonNode.Parse("{\"b_index\":40,\"item_id\":\"5500201\",\"item_count\":1}")));
        using (var play = new Play(replies))
        {
            play.EnterTown();
            PlayerData.Lv = 23; // bonds open at lord level 23
            OpenHero(play, PlayerData.PlayerHeroID);
            // The bonds are fetched after the hero screen opens, so the wait holds until
            // RoleYuanInfo is filled.
            Assert.True(play.Host.WaitUntil(() => PlayerData.RoleYuanInfo != null), "the bonds are not fetched");
            play.Click("HeroPanel.OnJieYuanClick");
            var yuan = play.Shown<HeroYuanUIPanel>();
            // VIP 0 opens the slots up to VipData's YuanfenCount 3; the lord is no candidate
            Assert.Equal("結縁済みの武将一覧0/3", yuan.CanYuanText.text);
            var cells = yuan.HeroYuanList.GetComponentsInChildren<RoleViewYuan>();
            // The names are sorted so the check does not depend on the order of the cells; the
            // lord is not among them.
            Assert.Equal(new[] { "Guan Yu", "Zhang Fei" }, cells.Select(c => c.Name.text).OrderBy(n => n));

            // SendMessage picks the 4200001 cell as a tap would and opens the bond screen for that
            // hero.
            yuan.SendMessage("OnJieYuanHeroClick", cells.First(c => c.Name.text == "Guan Yu").gameObject);
            Assert.True(play.Host.WaitUntil(() => play.Label("WujiangName") == "Guan Yu"), "the bond screen does not show");
            var gat = LocalizationManager.Instance.GATData;
            // With no bond yet, CurYuanDes is the cs_1 word after two leading spaces.
            Assert.Equal("  " + gat.Get("JieyuanUIPanel.cs_1"), play.Label("CurYuanDes"));
            // The token count shows green at 1 while a draw is affordable.
            Assert.Equal("[00ff00]1", play.Label("JieYuanDanNum"));

            play.Click("JieyuanUIPanel.OnNorYuanClick");
            Assert.True(play.Host.WaitUntil(() => PlayerData.GetCountByCfgID("5500201") == 0), "the token is not spent");
            // type 1 marks the draw that spends a token.
            Assert.Contains(Sent("RefreshYuanInfo"), r => (int)r["general_id"] == 4200001 && (int)r["type"] == 1);
            Assert.True(play.Says("結縁丹を１個消費して更新ました"));
            // the reply's bond: attribute 1, colour 3, value 5
            Assert.Equal(gat.Get("JieyuanUIPanel.cs_12") + PlayerData.GetProText(1), play.Label("RepYuanDes"));
            Assert.Equal("[0096ff]+5%", play.Label("RepYuanBuff"));
            // After the draw the token count is 0 and turns red.
            Assert.Equal("[ff0000]0", play.Label("JieYuanDanNum"));

            play.Click("JieyuanUIPanel.OnRelYuanClick");
            // Keeping the draw moves its buff to CurYuanBuff and sends JieYuan with type 1.
            Assert.True(play.Host.WaitUntil(() => play.Label("CurYuanBuff") == "[0096ff]+5%"), "the bond is not kept");
            Assert.Contains(Sent("JieYuan"), r => (int)r["general_id"] == 4200001 && (int)r["type"] == 1);
            Assert.Equal(gat.Get("JieyuanUIPanel.cs_21") + PlayerData.GetProText(1), play.Label("CurYuanDes"));

            // without a token a new draw is refused and nothing is sent
            play.Host.Frames(30);
            play.Click("JieyuanUIPanel.OnNorYuanClick");
            Assert.True(play.Says("結縁丹が足りないので縁故属性を更新できません。"));
            // Still a single RefreshYuanInfo, so the refused draw sent nothing.
            Assert.Single(Sent("RefreshYuanInfo"));

            play.Click("JieyuanUIPanel.OnDelYuanClick");
            // Undoing first asks for confirmation, and the confirmation text names the hero.
            Assert.Contains("Guan Yu", play.Shown<JieyuanUIPanel>().ComfirmRefreshWord.text);
            play.Click("JieyuanUIPanel.OnYuanComfirmClick");
            // Once DelYuan is answered, CurYuanDes goes back to the no-bond text.
            Assert.True(play.Host.WaitUntil(() => play.Label("CurYuanDes") == "  " + gat.Get("JieyuanUIPanel.cs_1")), "the bond is not undone");
            Assert.Contains(Sent("DelYuan"), r => (int)r["general_id"] == 4200001);
            Assert.Equal(0, EngineHost.ExceptionCount);
        }
    }

    [Fact]
    public void AGodHeroShowsHisGodFormItsStatsAndTheListOfGods()
    {
        string replies = Play.Replies(("GetGeneralList.json", list =>
        {
            // A separate copy of hero 4200001 becomes 4200003 with quality 9, five stars and a god
            // id.
            var god = JsonNode.Parse(list["generals"]["4200001"].ToJsonString());
            god["general_id"] = 4200003;
            god["quality"] = 9;
            god["star_level"] = 5;
            god["god_general_id"] = 4200003;
            list["generals"]["4200003"] = god;
        }));
        using (var play = new Play(replies))
        {
            play.EnterTown();
            HeroPanel hero = OpenHero(play, 4200003);
            // ModelData opens his god form; quality 9 and five stars show the button
            Assert.True(hero.GodBtn.activeSelf);
            play.Click("HeroPanel.OnClickGodBtn");
            var model = ConfigManager.GetConfig<ModelConfigItem>(4200003);
            Assert.True(play.Host.WaitUntil(() => play.Label("Lab_godName") == model.Name), "the god screen does not show");

            play.Click("GodHeroPanel.OnDetailClick");
            Assert.True(play.Host.WaitUntil(() => play.Shown<HeroUpgrandUI2>() != null), "the god stats do not show");
            // growth times the five-star factor 3
            Assert.Equal((model.GrowAtk * 3f).ToString("0.0"), play.Label("LabAtkO"));
            Assert.Equal((model.GrowHp * 3f).ToString("0.0"), play.Label("LabHpO"));
            // The two skill labels show the names of the model's LitSkillID3 and LitSkillID4
            // skills.
            Assert.Equal(ConfigManager.GetConfig<SkillConfigItem>(model.LitSkillID3).SkillName, play.Label("SkillLab1"));
            Assert.Equal(ConfigManager.GetConfig<SkillConfigItem>(model.LitSkillID4).SkillName, play.Label("SkillLab2"));
            // Brt_X closes HeroUpgrandUI2, and a few frames pass before the next tap.
            play.Shown<HeroUpgrandUI2>().Brt_X();
            play.Host.Frames(5);

            play.Click("GodHeroPanel.OnChangeClick");
            Assert.True(play.Host.WaitUntil(() => play.Shown<GodHeroList>() != null), "the god list does not show");
            Assert.Equal(model.Name, play.Label("4200003"));
            // Opening the god list hides the god panel, and picking a god hides the list and
            // brings the panel back.
            Assert.Null(play.Shown<GodHeroPanel>());
            play.Click("4200003");
            Assert.True(play.Host.WaitUntil(() => play.Shown<GodHeroPanel>() != null), "the chosen god does not show");
            Assert.Null(play.Shown<GodHeroList>());
            Assert.Equal(0, EngineHost.ExceptionCount);
        }
    }

    [Fact]
    public void AHeroAboveLevelTenOpensWithTheExpOfItsLevel()
    {
        // Only the level of hero 4200001 is set, to 30; the exp label must then follow the level
        // table.
        using (var play = new Play(Play.Replies(("GetGeneralList.json", list => list["generals"]["4200001"]["level"] = 30))))
        {
            play.EnterTown();
            OpenHero(play, 4200001);
            Assert.Equal("LV.30", play.Label("Lab_lv"));
            // Lab_exp2 shows the Exp of LevelConfigItem 30, compared as text.
            Assert.Equal(ConfigManager.GetConfig<LevelConfigItem>(30).Exp.ToString(), play.Label("Lab_exp2"));
        }
    }

    [Fact]
    public void TheFiveThousandExpPotionIsAConsumableThatOpensTheExpList()
    {
        // Adds bag slot 21 holding one 5500063.
        string replies = Play.Replies(("GetBagList.json", bag => bag["bag"]["21"] = JsonNode.Parse("{\"b_index\":21,\"item_id\":\"5500063\",\"item_count\":1}")));
        using (var play = new Play(replies))
        {
            play.EnterTown();
            GameUIManager.Show(EmMainUIBtnFuncType.BagUI);
            Assert.True(play.Host.WaitUntil(() => play.Shown<TownBagPanel>() != null
                && play.Shown<TownBagPanel>().GetComponentsInChildren<PropUIData>().Any(u => u.Prop != null && u.Prop.RealID == "5500063")));
            GameObject slot = play.Shown<TownBagPanel>().GetComponentsInChildren<PropUIData>().First(u => u.Prop != null && u.Prop.RealID == "5500063").gameObject;
            play.Shown<TownBagPanel>().SendMessage("OnPropMouseDown", slot);
            play.Host.Frames(10);
            // Its PropType is Consume, and the view's Btn1 shows the consume word, which leads to
            // the exp list.
            Assert.Equal(EmPropType.Consume, PlayerData.GetOnePropByCfgID("5500063").PropType);
            Assert.Equal(Play.Word("ViewBtnUseConsume.cs_0"), play.Label("Btn1"));
            play.Click("PropViewPanel.OnBtn1Click");
            Assert.True(play.Host.WaitUntil(() => GameHost.FindShown("4200001") != null), "the exp list does not show");
            play.Click("4200001");
            Assert.True(play.Host.WaitUntil(() => PlayerData.GetCountByCfgID("5500063") == 0), "the potion is not spent");
            // The request names slot 21 and the hero, and the stack's count reaches 0.
            Assert.Contains(Sent("UseHeroExp"), r => (int)r["b_index"] == 21 && (int)r["general_id"] == 4200001);
            // the stack's one potion fills the hero up to the lord's level
            Assert.Equal("Maxレベル", GameHost.FindShown("4200001").GetComponents<Component>().OfType<HeroExpControl>().Single().Lab_manji.text);
        }
    }

    [Fact]
    public void AHeroSlotsItemIsCompoundedFromTheBagsMaterials()
    {
        using (var play = new Play())
        {
            play.EnterTown();
            HeroPanel hero = OpenHero(play, 4200001);
            // the last slot holds the Jade Necklace of his list; its recipe's materials are in the bag
            var recipe = ConfigManager.GetConfig<EquipCompoundConfigItem>(ConfigManager.GetConfig<EquipmentConfigItem>("3100006").CompoundId);
            // Slot 5 is in State 15, which leads to the compound view, unlike the State 14 wear
            // slot.
            Assert.Equal(15, hero.Hv_equip[5].State);
            // SendMessage taps slot 5, and OnBtn1Click then opens the compound part.
            hero.SendMessage("OnClickEquip", hero.Hv_equip[5].gameObject);
            play.Host.Frames(10);
            Assert.Equal("Jade Necklace", play.Label("Name"));
            play.Click("EquipViewPanel.OnBtn1Click");
            play.Click("PropChildCompound.OnClickBtnHc");
            // The necklace count reaching 1 shows the ComposeEquipment reply was applied.
            Assert.True(play.Host.WaitUntil(() => PlayerData.GetCountByCfgID("3100006") == 1), "the necklace is not made");
            Assert.Equal("3100006", (string)Sent("ComposeEquipment").Single()["id"]);
            // Both recipe materials end at 0, so the compound used all of each.
            Assert.Equal(0, PlayerData.GetCountByCfgID(recipe.Equip1.ToString()));
            Assert.Equal(0, PlayerData.GetCountByCfgID(recipe.Equip2.ToString()));
        }
    }

    [Fact]
    public void AHeroSlotShortOfAMaterialShowsTheRecipeAndSendsNothing()
    {
        // one refining stone of the two the necklace's recipe takes
        using (var play = new Play(Play.Replies(("GetBagList.json", bag => bag["bag"]["12"]["item_count"] = 1))))
        {
            play.EnterTown();
            HeroPanel hero = OpenHero(play, 4200001);
            var equip = ConfigManager.GetConfig<EquipmentConfigItem>("3100006");
            var recipe = ConfigManager.GetConfig<EquipCompoundConfigItem>(equip.CompoundId);
            // HaventEquipe is enabled on slot 5 because nothing is worn there.
            Assert.True(hero.Hv_equip[5].HaventEquipe.enabled);
            hero.SendMessage("OnClickEquip", hero.Hv_equip[5].gameObject);
            Assert.True(play.Host.WaitUntil(() => !string.IsNullOrEmpty(play.Label("BAtrValue0"))));
            // The first attribute row shows the HP word from AtrData and the equipment's HpMaxAdd.
            Assert.Equal(LocalizationManager.Instance.AtrData.Get(EmAttribute.AtrHP.ToString()), play.Label("BAtrDes0"));
            Assert.Equal(equip.HpMaxAdd.ToString(), play.Label("BAtrValue0"));

            // Gold is read before the compound, so the refusal can be shown to cost nothing.
            int gold = PlayerData.RoleData.gold;
            play.Click("EquipViewPanel.OnBtn1Click");
            var compound = play.Shown<EquipViewPanel>().Right;
            Assert.Equal(recipe.UseGold.ToString(), compound.Hc_gold.text);
            // The owned count of the first material comes from the bag; the second is the single
            // stone set in the reply.
            string[] owned = { PlayerData.GetCountByCfgID(recipe.Equip1.ToString()).ToString(), "1" };
            string[] need = { recipe.Equip1_count.ToString(), recipe.Equip2_count.ToString() };
            for (int i = 0; i < 2; i++)
            {
                Assert.Equal(owned[i], ObjectHelp.GetChildComponent<UILabel>(compound.Hc_childLab[i], "lab_num1").text);
                Assert.Equal(need[i], ObjectHelp.GetChildComponent<UILabel>(compound.Hc_childLab[i], "lab_num2").text);
            }
            // The third material row stays hidden because this recipe has two materials.
            Assert.False(compound.Hc_childLab[2].gameObject.activeSelf);
            // The short material's owned count is drawn red.
            Assert.Equal(Color.red, (Color)ObjectHelp.GetChildComponent<UILabel>(compound.Hc_childLab[1], "lab_num1").color);

            // The bag is kept as RealID and Count strings, so the later list comparison catches
            // any change in ids or counts.
            var bag = PlayerData.GetBagProps().Select(b => b.RealID + "x" + b.Count).ToList();
            play.Click("PropChildCompound.OnClickBtnHc");
            // The refusal shows PropChildCompound.cs_1.
            Assert.True(play.Says(Play.Word("PropChildCompound.cs_1")));
            // 60 frames give a request time to go out, after which the log, gold and bag must be
            // unchanged.
            play.Host.Frames(60);
            Assert.Empty(Sent("ComposeEquipment"));
            Assert.Equal(gold, PlayerData.RoleData.gold);
            Assert.Equal(bag, PlayerData.GetBagProps().Select(b => b.RealID + "x" + b.Count).ToList());
        }
    }

    [Fact]
    public void TheTrialShowsItsHeroAndTheAttemptsLeftAndResetsFreeOnce()
    {
        // The same edit sets the trial hero to 4200004 in all three replies, so every reply names
        // the same hero.
        Action<JsonObject> caoCao = j => j["info"]["general_id"] = 4200004;
        // dir is also passed to Play.Reply below, so the expected values are read from the edited
        // replies.
        string dir = Play.Replies(("PieceNum.json", caoCao), ("PieceInfo.json", caoCao), ("PieceResInfo.json", caoCao));
        using (var play = new Play(dir))
        {
            play.EnterTown();
            GameUIManager.Show(EmMainUIBtnFuncType.Piece);
            Assert.True(play.Host.WaitUntil(() => play.Shown<BattlePiece>() != null), "the trial does not show");
            play.Click("CheckOut01");
            // CheckOut01 sends PicePrizePool with type 3.
            Assert.Contains(Sent("PicePrizePool"), r => (int)r["type"] == 3);
            play.Click("BattlePiece.OnBtn:Assist");
            var trial = Play.Reply("PieceInfo", dir)["info"];
            string name = ConfigManager.GetConfig<ModelConfigItem>((int)trial["general_id"]).Name;
            // The Piece label is the model name followed by the BattlePiece.cs_2 word.
            Assert.True(play.Host.WaitUntil(() => play.Label("Piece") == name + Play.Word("BattlePiece.cs_2")), "the trial's hero does not show");
            // A word key still containing ".cs_" on screen means a lookup failed, so Show's text
            // must not contain it.
            Assert.DoesNotContain(".cs_", play.Host.Show()); // no word shows as its key
            // Attempts left are the VIP level's HeroSlCount less bCount from PieceNum, where
            // bCount arrives as a string; a HeroSlCount of 5 with bCount "2" would show 3.
            int attempts = ConfigManager.GetConfig<VipDataConfigItem>(PlayerData.VipLevel).HeroSlCount - int.Parse((string)Play.Reply("PieceNum", dir)["bCount"]);
            Assert.Equal("残り挑戦回数:" + attempts, play.Label("Num"));
            play.Click("Ordinary1");
            // Tapping Ordinary1 switches the Pieces sprite to "piece2".
            Assert.Equal("piece2", play.Shown<BattlePiece>().Pieces.spriteName);

            play.Click("BattlePiece.Rest");
            Assert.True(play.Says(Play.Word("BattlePiece.cs_5")));
            // The free reset shows BattlePiece.cs_5 and sends one PieceResInfo.
            Assert.Single(Sent("PieceResInfo"));
            // the next reset costs 20 ingots
            Assert.Equal("20", play.Label("Gold"));
        }
    }
}
