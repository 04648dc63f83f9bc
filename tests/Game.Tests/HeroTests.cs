using System;
using System.Linq;
using System.Text.Json.Nodes;
using GameData;
using UnityEngine;
using Xunit;

/// <summary>Heroes (issue 14): hero list and screen, exp potions, star up, skills, pieces.</summary>
public class HeroTests : RequestLog
{
    private static HeroPanel OpenHero(Play play, int id)
    {
        GameUIManager.Show(EmMainUIBtnFuncType.HeroUI);
        Assert.True(play.Host.WaitUntil(() => play.Label(id.ToString()) != null), "the hero list does not show");
        play.Click(id.ToString());
        Assert.True(play.Host.WaitUntil(() => play.Label("Lab_exp2") != null), "the hero screen does not show");
        return play.Shown<HeroPanel>();
    }

    private static void LoadBag(Play play)
    {
        bool done = false;
        var net = AppRoot.GetInstance<NetworkManager>();
        net.StartCoroutine(Then(PlayerData.WaitGetBagProps(), () => done = true));
        Assert.True(play.Host.WaitUntil(() => done));
    }

    private static System.Collections.IEnumerator Then(System.Collections.IEnumerator first, Action then)
    {
        yield return first;
        then();
    }

    [Fact]
    public void TheHeroListAndScreenShowTheHeroesOfTheReply()
    {
        using (var play = new Play())
        {
            play.EnterTown();
            GameUIManager.Show(EmMainUIBtnFuncType.HeroUI);
            Assert.True(play.Host.WaitUntil(() => play.Label("4200002") != null), "the hero list does not show");
            Assert.Equal("Guan Yu Lv.1", play.Label("4200001"));
            Assert.Equal("Zhang Fei Lv.1", play.Label("4200002"));
            play.Click("4200002");
            Assert.True(play.Host.WaitUntil(() => play.Label("Lab_exp2") != null), "the hero screen does not show");
            Assert.Equal("Zhang Fei", play.Shown<HeroPanel>().Lab_name.text);
            Assert.Equal("LV.1", play.Label("Lab_lv"));
            Assert.Equal("+1", play.Label("Lab_pinjie"));
            Assert.Equal("50", play.Label("Lab_atk1"));
            Assert.Equal("500", play.Label("Lab_hp1"));
            Assert.Equal("10", play.Label("Lab_def1"));
            // exp for the next level from LevelData, pieces for the next star from Const.SPiecesStar
            Assert.Equal("100", play.Label("Lab_exp2"));
            Assert.Equal(Const.SPiecesStar[2].ToString(), play.Label("Lab_piece2"));
            // his bond of PairsData (ModelData's partner) shows lit: the player has its heroes
            var pair = play.Shown<HeroPanel>().Partner[0].transform.Find("0").GetComponents<Component>().OfType<HeroYuanfenshuxing>().Single();
            Assert.Equal("[8f2f00]Oath of the Peach Garden", pair.Lab_name.text);
            Assert.Equal("[8f2f00]Attack up", pair.Lab_Vdes.text);
        }
    }

    [Fact]
    public void AnExpPotionFromTheBagFillsTheHeroUpToTheLordsLevel()
    {
        using (var play = new Play())
        {
            play.EnterTown();
            GameUIManager.Show(EmMainUIBtnFuncType.BagUI);
            Assert.True(play.Host.WaitUntil(() => play.Shown<TownBagPanel>() != null
                && play.Shown<TownBagPanel>().GetComponentsInChildren<PropUIData>().Any(u => u.Prop != null && u.Prop.RealID == "5500061")));
            GameObject slot = play.Shown<TownBagPanel>().GetComponentsInChildren<PropUIData>().First(u => u.Prop != null && u.Prop.RealID == "5500061").gameObject;
            play.Shown<TownBagPanel>().SendMessage("OnPropMouseDown", slot);
            play.Host.Frames(10);
            Assert.Equal("Exp Potion 2", play.Label("LbName"));
            play.Click("PropViewPanel.OnBtn1Click");
            Assert.True(play.Host.WaitUntil(() => GameHost.FindShown("4200001") != null), "the exp list does not show");
            int before = PlayerData.GetCountByCfgID("5500061");

            play.Click("4200001");
            Assert.True(play.Host.WaitUntil(() => PlayerData.GetCountByCfgID("5500061") == before - 1), "the potion is not spent");
            Assert.Contains(Sent("UseHeroExp"), r => (int)r["b_index"] == 20 && (int)r["general_id"] == 4200001 && (int)r["count"] == 1);
            // 300 exp is more than level 1 holds (100) and the lord is level 1: the hero stops there.
            var row = GameHost.FindShown("4200001").GetComponents<Component>().OfType<HeroExpControl>().Single();
            Assert.Equal("1", row.Lab_lv2.text);
            Assert.Equal("Maxレベル", row.Lab_manji.text);
            Assert.True(play.Says(LocalizationManager.Instance.GATData.Get("HeroExpControl.cs_13")));
        }
    }

    [Fact]
    public void ExpPotionsLiftAHeroBelowTheLordByTheLevelData()
    {
        using (var play = new Play())
        {
            play.EnterTown();
            PlayerData.Lv = 3;
            LoadBag(play);
            int bindex = PlayerData.GetBagProps().First(p => p.RealID == "5500061").Index;
            AppRoot.GetInstance<GameUIManager>().ShowHeroList_Expui(bindex, 300);
            Assert.True(play.Host.WaitUntil(() => GameHost.FindShown("4200002") != null), "the exp list does not show");
            var row = GameHost.FindShown("4200002").GetComponents<Component>().OfType<HeroExpControl>().Single();

            play.Click("4200002");
            // 300 exp: level 1 takes 100, level 2 (400) keeps the other 200.
            Assert.Equal("2", row.Lab_lv2.text);
            Assert.True(play.Says(LocalizationManager.Instance.GATData.Get("HeroExpControl.cs_15")));
        }
    }

    [Fact]
    public void StarUpNeedsThePiecesOfConst()
    {
        using (var play = new Play())
        {
            play.EnterTown();
            LoadBag(play);
            HeroPanel hero = OpenHero(play, 4200001);
            var data = PlayerData.GetRedHero(4200001);
            int star = (int)data.BattleData.StarLevel;
            int need = Const.GetNextStarPieces(star + 1);
            PlayerData.SubtractHeroSomePiece(4200001, PlayerData.GetCountByCfgID(4200001));
            PlayerData.AddProp(new SerData.SerBagPropData { b_index = 90, item_id = "4200001", item_count = need - 1 });

            play.Click("HeroPanel.OnClickUpStar");
            Assert.True(play.Says(LocalizationManager.Instance.GATData.Get("HeroPanel.cs_23")));
            play.Host.Frames(90);
            Assert.Empty(Sent("HeroStarUpgrade"));
            Assert.Equal(need - 1, PlayerData.GetCountByCfgID(4200001));

            PlayerData.AddProp(new SerData.SerBagPropData { b_index = 90, item_id = "4200001", item_count = need });
            play.Click("HeroPanel.OnClickUpStar");
            Assert.True(play.Host.WaitUntil(() => (int)data.BattleData.StarLevel != star), "the star up is not answered");
            Assert.Contains(Sent("HeroStarUpgrade"), r => (string)r["general_id"] == "4200001");
            // the pieces of the star reached leave the bag
            Assert.Equal(need - Const.GetNextStarPieces((int)data.BattleData.StarLevel), PlayerData.GetCountByCfgID(4200001));
        }
    }
    [Fact]
    public void ThePieceScreenOpenedForAHeroShowsThatHero()
    {
        // 40 pieces of Zhao Yun, whom the player lacks: the town's piece button opens the screen on him.
        using (var play = new Play(Play.Replies(("GetBagList.json", bag => bag["bag"]["1"]["item_count"] = 40))))
        {
            play.EnterTown();
            LoadBag(play);
            GameUIManager.Show(EmMainUIBtnFuncType.HeroPieceUi);
            Assert.True(play.Host.WaitUntil(() => !string.IsNullOrEmpty(play.Label("Lab_heroName"))), "the piece screen does not show");
            play.Host.Frames(10);
            Assert.Equal("Zhao Yun", play.Label("Lab_heroName"));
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
            // the prefab holds each skill's icon and buttons in a row "skill1".."skill5"
            hero.m_spskillicon4.transform.parent = hero.transform.Find("skill4");
            hero.m_spskillicon5.transform.parent = hero.transform.Find("skill5");
            GameObject skill1 = hero.transform.Find("skill1/btn").gameObject;

            hero.SendMessage("OnClickSkillIcon", skill1);
            Assert.True(play.Host.WaitUntil(() => play.Label("lab_skillName") != null), "the skill tip does not show");
            Assert.Equal("Rage 2", play.Label("lab_skillName"));
            Assert.Equal("ﾚﾍﾞﾙ 0", play.Label("lab_skillLevel"));
            Assert.Equal("80", play.Label("lab_upGold"));
            play.Shown<SkillTipPanel>().Close();
            play.Host.Frames(5);

            hero.SendMessage("OnClickSkillUpBtn", skill1);
            Assert.True(play.Host.WaitUntil(() => data.BattleData.BigSkillLvl == 1), "the skill does not rise");
            Assert.Contains(Sent("HeroSkillUpgrade"), r => (string)r["skill_id"] == "130003");
            Assert.Equal("Lv1", hero.m_lbskilllv1.text);
            Assert.Equal("[00FF00]" + Const.GetSkillUpgradeCost(1).Gold + "[-]", hero.m_lbskillgold1.text);
            // the hero is level 1: the next try is refused with the screen's word and nothing is sent
            play.Host.Frames(15);
            Assert.True(play.Says(LocalizationManager.Instance.GATData.Get("HeroPanel.cs_34")));
            Assert.Single(Sent("HeroSkillUpgrade"));
            Assert.Equal(1, (int)data.BattleData.BigSkillLvl);
        }
    }

    [Fact]
    public void WearingTheSwordShowsItsAttackOnTheHeroScreen()
    {
        using (var play = new Play())
        {
            play.EnterTown();
            LoadBag(play);
            HeroPanel hero = OpenHero(play, 4200001);
            // the prefab names the six equipment slots "0".."5"
            for (int i = 0; i < 6; i++)
            {
                hero.Hv_equip[i].name = i.ToString();
            }
            hero.ShuaxinEquip();
            Assert.Equal(14, hero.Hv_equip[0].State);
            var sword = PlayerData.GetOnePropByCfgID("3100001");
            int count = sword.Count;

            hero.SendMessage("OnClickEquip", hero.Hv_equip[0].gameObject);
            play.Host.Frames(10);
            Assert.Equal("Iron Sword", play.Label("Name"));
            play.Click("EquipViewPanel.OnBtn1Click");
            Assert.True(play.Host.WaitUntil(() => !string.IsNullOrEmpty(play.Label("Lab_atk2"))), "the attack does not change");
            Assert.Contains(Sent("HeroWearEquipment"), r => (int)r["pos"] == sword.Index);
            // the sword's attack (EquipmentData) is split out of the hero's attack of the reply
            Assert.Equal("[00FF00]+30[-]", play.Label("Lab_atk2"));
            Assert.Equal("50", play.Label("Lab_atk1"));
            Assert.Equal(count - 1, PlayerData.GetCountByCfgID("3100001"));

            // with no more of his equipment in the bag, one-key wear only says so
            Assert.Null(PlayerData.GetOnePropByCfgID("3100001"));
            hero.SendMessage("OnClickJinjie", hero.Btn_onejian_jinjie.gameObject);
            play.Host.Frames(5);
            Assert.True(play.Says(LocalizationManager.Instance.GATData.Get("HeroPanel.cs_45")));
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
            LoadBag(play);
            GameUIManager.Show(EmMainUIBtnFuncType.HeroPieceUi);
            Assert.True(play.Host.WaitUntil(() => !string.IsNullOrEmpty(play.Label("Lab_heroName"))), "the piece screen does not show");
            var panel = play.Shown<HeroPiecePanel>();
            // the prefab gives each faction's row its own parent and points the rows back at the screen
            Transform group = panel.M_grid[0].transform.parent;
            for (int i = 0; i < 4; i++)
            {
                var row = new GameObject("row" + i);
                row.transform.parent = group;
                panel.M_grid[i].transform.parent = row.transform;
            }
            panel.M_grid[0].GetComponents<Component>().OfType<HeroPieceCountry>().Single().Hpp = panel;
            group.gameObject.SetActive(true);
            play.Host.Frames(10);
            play.Click("HeroPiecePanel.OnOperationSelect:M_uicheckBox0");

            // Kingdom 2 lists Guan Yu, Zhang Fei, Zhao Yun: the player taps the third
            play.Click("2");
            Assert.True(play.Host.WaitUntil(() => play.Label("Lab_heroName") == "Zhao Yun"), "Zhao Yun is not selected");
            Assert.Equal(LocalizationManager.Instance.GATData.Get("HeroPiecePanel.cs_6"), play.Label("lab_wenzi"));
            var button = panel.Btn_lingqu.GetComponents<Component>().OfType<BoxCollider>().Single();
            Assert.True(button.enabled);
            int errors = EngineHost.ExceptionCount;
            play.Click("HeroPiecePanel.OnClickPiece");
            Assert.True(play.Host.WaitUntil(() => PlayerData.GetRedHero(4200003) != null), "the hero is not added");
            Assert.Contains(Sent("HeroHecheng"), r => (string)r["general_id"] == "4200003");
            Assert.Equal(40 - ConfigManager.GetConfig<ModelConfigItem>("4200003").NeedCount, PlayerData.GetCountByCfgID(4200003));
            Assert.Equal(LocalizationManager.Instance.GATData.Get("HeroPiecePanel.cs_7"), play.Label("lab_wenzi"));
            Assert.False(button.enabled);
            Assert.Equal(errors, EngineHost.ExceptionCount);
        }
    }
    /// <summary>Replies where the hero wears his six items (parts 9,1,2,5,7,8) and has that quality.</summary>
    private static string Promotable(int quality)
    {
        return Play.Replies(("GetGeneralList.json", list =>
        {
            var hero = list["generals"]["4200001"];
            hero["pos_weapon"] = JsonNode.Parse("{\"9\":3100001,\"1\":3100002,\"2\":3100003,\"5\":3100004,\"7\":3100005,\"8\":3100006}");
            hero["quality"] = quality;
            // the totals of the reply hold the items' 60 attack, 200 hp and 40 defence
            hero["attack_max"] = 110;
            hero["hp_max"] = 700;
            hero["defense"] = 50;
        }));
    }

    private static HeroPanel OpenWearing(Play play)
    {
        LoadBag(play);
        HeroPanel hero = OpenHero(play, 4200001);
        for (int i = 0; i < 6; i++)
        {
            hero.Hv_equip[i].name = i.ToString();
        }
        hero.ShuaxinEquip();
        return hero;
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
            Assert.Equal("50", play.Label("Lab_atk1"));

            hero.SendMessage("OnClickJinjie", hero.Btn_onejian_jinjie.gameObject);
            Assert.True(play.Host.WaitUntil(() => play.Shown<HeroUpgrandUI>() != null), "the promotion screen does not show");
            Assert.Contains(Sent("HeroEvolve"), r => (string)r["general_id"] == "4200001");
            Assert.Equal("+2", hero.Lab_pinjie.text);
            // the items come off and the button turns back to one-key wear
            Assert.Empty(data.EquipmentDatas);
            Assert.Equal("50", hero.Btn_onejian_jinjie.spriteName);
            // old base attack against the reply's 60 attack without items
            Assert.Equal("50", play.Label("LabAtkO"));
            Assert.Equal("+10", play.Label("AddLabAtk"));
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
            hero.SendMessage("OnClickJinjie", hero.Btn_onejian_jinjie.gameObject);
            play.Host.Frames(10);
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
            var lord = JsonNode.Parse(list["generals"]["4200001"].ToJsonString());
            lord["general_id"] = PlayerData.PlayerHeroID;
            list["generals"][PlayerData.PlayerHeroID.ToString()] = lord;
        }), ("GetBagList.json", bag => bag["bag"]["40"] = JsonNode.Parse("{\"b_index\":40,\"item_id\":\"5500201\",\"item_count\":1}")));
        using (var play = new Play(replies))
        {
            play.EnterTown();
            LoadBag(play);
            PlayerData.Lv = 23; // bonds open at lord level 23
            OpenHero(play, PlayerData.PlayerHeroID);
            Assert.True(play.Host.WaitUntil(() => PlayerData.RoleYuanInfo != null), "the bonds are not fetched");
            play.Click("HeroPanel.OnJieYuanClick");
            var yuan = play.Shown<HeroYuanUIPanel>();
            // VIP 0 opens the slots up to VipData's YuanfenCount 3; the lord is no candidate
            Assert.Equal("結縁済みの武将一覧0/3", yuan.CanYuanText.text);
            var cells = yuan.HeroYuanList.GetComponentsInChildren<RoleViewYuan>();
            Assert.Equal(new[] { "Guan Yu", "Zhang Fei" }, cells.Select(c => c.Name.text).OrderBy(n => n));

            yuan.SendMessage("OnJieYuanHeroClick", cells.First(c => c.Name.text == "Guan Yu").gameObject);
            Assert.True(play.Host.WaitUntil(() => play.Label("WujiangName") == "Guan Yu"), "the bond screen does not show");
            var gat = LocalizationManager.Instance.GATData;
            Assert.Equal("  " + gat.Get("JieyuanUIPanel.cs_1"), play.Label("CurYuanDes"));
            Assert.Equal("[00ff00]1", play.Label("JieYuanDanNum"));

            play.Click("JieyuanUIPanel.OnNorYuanClick");
            Assert.True(play.Host.WaitUntil(() => PlayerData.GetCountByCfgID("5500201") == 0), "the token is not spent");
            Assert.Contains(Sent("RefreshYuanInfo"), r => (int)r["general_id"] == 4200001 && (int)r["type"] == 1);
            Assert.True(play.Says("結縁丹を１個消費して更新ました"));
            // the reply's bond: attribute 1, colour 3, value 5
            Assert.Equal(gat.Get("JieyuanUIPanel.cs_12") + PlayerData.GetProText(1), play.Label("RepYuanDes"));
            Assert.Equal("[0096ff]+5%", play.Label("RepYuanBuff"));
            Assert.Equal("[ff0000]0", play.Label("JieYuanDanNum"));

            play.Click("JieyuanUIPanel.OnRelYuanClick");
            Assert.True(play.Host.WaitUntil(() => play.Label("CurYuanBuff") == "[0096ff]+5%"), "the bond is not kept");
            Assert.Contains(Sent("JieYuan"), r => (int)r["general_id"] == 4200001 && (int)r["type"] == 1);
            Assert.Equal(gat.Get("JieyuanUIPanel.cs_21") + PlayerData.GetProText(1), play.Label("CurYuanDes"));

            // without a token a new draw is refused and nothing is sent
            play.Host.Frames(30);
            play.Click("JieyuanUIPanel.OnNorYuanClick");
            Assert.True(play.Says("結縁丹が足りないので縁故属性を更新できません。"));
            Assert.Single(Sent("RefreshYuanInfo"));

            play.Click("JieyuanUIPanel.OnDelYuanClick");
            Assert.Contains("Guan Yu", play.Shown<JieyuanUIPanel>().ComfirmRefreshWord.text);
            play.Click("JieyuanUIPanel.OnYuanComfirmClick");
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
            LoadBag(play);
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
            Assert.Equal(ConfigManager.GetConfig<SkillConfigItem>(model.LitSkillID3).SkillName, play.Label("SkillLab1"));
            Assert.Equal(ConfigManager.GetConfig<SkillConfigItem>(model.LitSkillID4).SkillName, play.Label("SkillLab2"));
            play.Shown<HeroUpgrandUI2>().Brt_X();
            play.Host.Frames(5);

            play.Click("GodHeroPanel.OnChangeClick");
            Assert.True(play.Host.WaitUntil(() => play.Shown<GodHeroList>() != null), "the god list does not show");
            Assert.Equal(model.Name, play.Label("4200003"));
            Assert.Null(play.Shown<GodHeroPanel>());
            play.Click("4200003");
            Assert.True(play.Host.WaitUntil(() => play.Shown<GodHeroPanel>() != null), "the chosen god does not show");
            Assert.Null(play.Shown<GodHeroList>());
            Assert.Equal(0, EngineHost.ExceptionCount);
        }
    }
}
