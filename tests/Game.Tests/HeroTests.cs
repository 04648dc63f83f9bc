using System;
using System.IO;
using System.Linq;
using System.Text;
using GameData;
using UnityEngine;
using Xunit;

/// <summary>Heroes (issue 14): hero list and screen, exp potions, star up, skills, pieces.</summary>
public class HeroTests : IDisposable
{
    private readonly TextWriter m_out = Console.Out;
    private readonly StringWriter m_log = new StringWriter();

    public HeroTests()
    {
        // NetworkManager logs each request it sends ("EncryptMsg:" + the encrypted request).
        Console.SetOut(TextWriter.Synchronized(m_log));
    }

    public void Dispose()
    {
        Console.SetOut(m_out);
    }

    /// <summary>The requests sent so far, as JSON text.</summary>
    private string[] Sent()
    {
        return m_log.ToString().Split('\n').Where(l => l.StartsWith("EncryptMsg:"))
            .Select(l => Encoding.UTF8.GetString(Convert.FromBase64String(l.Substring(11).Trim()))).ToArray();
    }

    private static bool Said(Play play, string word)
    {
        return play.Host.Show().Split('\n').Any(l => l.StartsWith("[RiseWord]") && l.Contains(word));
    }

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
            Assert.Equal("Zhang Fei", play.Label("Lab_name"));
            Assert.Equal("LV.1", play.Label("Lab_lv"));
            Assert.Equal("+1", play.Label("Lab_pinjie"));
            Assert.Equal("50", play.Label("Lab_atk1"));
            Assert.Equal("500", play.Label("Lab_hp1"));
            Assert.Equal("10", play.Label("Lab_def1"));
            // exp for the next level from LevelData, pieces for the next star from Const.SPiecesStar
            Assert.Equal("100", play.Label("Lab_exp2"));
            Assert.Equal(Const.SPiecesStar[2].ToString(), play.Label("Lab_piece2"));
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
            Assert.Contains(Sent(), r => r.Contains("\"api\":\"UseHeroExp\"") && r.Contains("\"b_index\":20") && r.Contains("\"general_id\":4200001") && r.Contains("\"count\":1"));
            // 300 exp is more than level 1 holds (100) and the lord is level 1: the hero stops there.
            var row = GameHost.FindShown("4200001").GetComponents<Component>().OfType<HeroExpControl>().Single();
            Assert.Equal("1", row.Lab_lv2.text);
            Assert.Equal("Maxレベル", row.Lab_manji.text);
            Assert.True(Said(play, LocalizationManager.Instance.GATData.Get("HeroExpControl.cs_13")));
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
            Assert.True(Said(play, LocalizationManager.Instance.GATData.Get("HeroExpControl.cs_15")));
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
            Assert.True(Said(play, LocalizationManager.Instance.GATData.Get("HeroPanel.cs_23")));
            play.Host.Frames(90);
            Assert.DoesNotContain(Sent(), r => r.Contains("HeroStarUpgrade"));
            Assert.Equal(need - 1, PlayerData.GetCountByCfgID(4200001));

            PlayerData.AddProp(new SerData.SerBagPropData { b_index = 90, item_id = "4200001", item_count = need });
            play.Click("HeroPanel.OnClickUpStar");
            Assert.True(play.Host.WaitUntil(() => (int)data.BattleData.StarLevel != star), "the star up is not answered");
            Assert.Contains(Sent(), r => r.Contains("\"api\":\"HeroStarUpgrade\"") && r.Contains("\"general_id\":\"4200001\""));
            // the pieces of the star reached leave the bag
            Assert.Equal(need - Const.GetNextStarPieces((int)data.BattleData.StarLevel), PlayerData.GetCountByCfgID(4200001));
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
            Assert.Contains(Sent(), r => r.Contains("\"api\":\"HeroSkillUpgrade\"") && r.Contains("\"skill_id\":\"130003\""));
            Assert.Equal("Lv1", hero.m_lbskilllv1.text);
            Assert.Equal("[00FF00]" + Const.GetSkillUpgradeCost(1).Gold + "[-]", hero.m_lbskillgold1.text);
            // the hero is level 1: the next try is refused with the screen's word and nothing is sent
            play.Host.Frames(15);
            Assert.True(Said(play, LocalizationManager.Instance.GATData.Get("HeroPanel.cs_34")));
            Assert.Single(Sent(), r => r.Contains("HeroSkillUpgrade"));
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
            Assert.Contains(Sent(), r => r.Contains("\"api\":\"HeroWearEquipment\"") && r.Contains("\"pos\":" + sword.Index + ","));
            // the sword's attack (EquipmentData) is split out of the hero's attack of the reply
            Assert.Equal("[00FF00]+30[-]", play.Label("Lab_atk2"));
            Assert.Equal("50", play.Label("Lab_atk1"));
            Assert.Equal(count - 1, PlayerData.GetCountByCfgID("3100001"));

            // with no more of his equipment in the bag, one-key wear only says so
            Assert.Null(PlayerData.GetOnePropByCfgID("3100001"));
            hero.SendMessage("OnClickJinjie", hero.Btn_onejian_jinjie.gameObject);
            play.Host.Frames(5);
            Assert.True(Said(play, LocalizationManager.Instance.GATData.Get("HeroPanel.cs_45")));
            Assert.DoesNotContain(Sent(), r => r.Contains("WearGeneralWeaponOneKey"));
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
            Assert.Contains(Sent(), r => r.Contains("\"api\":\"HeroHecheng\"") && r.Contains("\"general_id\":\"4200003\""));
            Assert.Equal(40 - ConfigManager.GetConfig<ModelConfigItem>("4200003").NeedCount, PlayerData.GetCountByCfgID(4200003));
            Assert.Equal(LocalizationManager.Instance.GATData.Get("HeroPiecePanel.cs_7"), play.Label("lab_wenzi"));
            Assert.False(button.enabled);
            Assert.Equal(errors, EngineHost.ExceptionCount);
        }
    }
}
