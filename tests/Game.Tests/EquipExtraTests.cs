using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Assets.UGUI.Component.Control;
using Assets.Scripts.Game.Gem.UI.MainUI;
using GameData;
using UnityEngine;
using Xunit;

/// <summary>Wings, gems and warcraft, played from the town.</summary>
public class EquipExtraTests
{
    static void Log(string s) { File.AppendAllText("/tmp/eq22.txt", s + "\n"); }

    /// <summary>A copy of the stand-in's replies with some replies changed (file name -> change).</summary>
    static string Replies(params (string file, System.Action<JsonObject> change)[] changes)
    {
        var up = new DirectoryInfo(System.AppContext.BaseDirectory);
        while (!Directory.Exists(Path.Combine(up.FullName, "stubs", "GameServer", "replies")))
        {
            up = up.Parent;
        }
        string dir = Path.Combine(Path.GetTempPath(), "replies-equipextra-" + System.Environment.ProcessId);
        Directory.CreateDirectory(dir);
        foreach (string f in Directory.GetFiles(Path.Combine(up.FullName, "stubs", "GameServer", "replies")))
        {
            File.Copy(f, Path.Combine(dir, Path.GetFileName(f)), true);
        }
        foreach (var c in changes)
        {
            string path = Path.Combine(dir, c.file + ".json");
            var json = JsonNode.Parse(File.ReadAllText(path)).AsObject();
            c.change(json);
            File.WriteAllText(path, json.ToJsonString());
        }
        return dir;
    }

    /// <summary>What the prefab's UIButtonMessage on that shown object does: calls the method on its scripts.</summary>
    static void Press(string name, string method)
    {
        GameHost.FindShown(name).SendMessage(method, SendMessageOptions.DontRequireReceiver);
    }

    static Play Town(string replies = null)
    {
        var play = new Play(replies);
        play.EnterTown();
        Assert.True(play.Host.WaitUntil(() => Application.loadedLevelName == Const.TOWNLEVEL && PlayerData.GetRedHero(4200001) != null), "no town");
        play.Host.Frames(60);
        return play;
    }

    static string Gat(string key)
    {
        return LocalizationManager.Instance.GATData.Get(key);
    }

    /// <summary>The words shown last (RiseWord).</summary>
    static bool Said(Play play, string text)
    {
        return play.Host.Show().Split('\n').Any(l => l.StartsWith("[RiseWord]") && l.Contains(text));
    }

    /// <summary>Clicks the wing screen's tab checkbox of that name (the prefab's tabs are missing art).</summary>
    static void Tab(Play play, string name)
    {
        var panel = play.Shown<WingPanel>();
        var go = new GameObject(name);
        go.transform.parent = panel.transform;
        var box = go.AddComponent<UICheckbox>();
        box.checkSprite = new GameObject("check").AddComponent<UISprite>();
        box.startsChecked = false;
        box.eventReceiver = panel.gameObject;
        play.Host.Frames(1);
        play.Click(name);
        play.Host.Frames(60); // the screen takes no second click within 50 frames
    }

    [Fact]
    public void WingsAreMadeMixedUpWornTakenOffAndResolved()
    {
        using (var play = Town())
        {
            RedHeroData hero = PlayerData.GetRedHero(4200001);
            AppRoot.GetInstance<GameUIManager>().ShowWingMain(hero);
            Assert.True(play.Host.WaitUntil(() => play.Shown<WingPanel>() != null));
            var panel = play.Shown<WingPanel>();
            // The prefab's four material views of the mix-up tab (missing art).
            for (int i = panel.WingViewLst.Count; i < 4; i++)
            {
                var view = (GameObject)Object.Instantiate(Resources.Load("wingview"));
                view.transform.parent = panel.transform;
                panel.WingViewLst.Add(view.GetComponent<WingView>());
            }
            int coin = PlayerData.Gold;

            // Make wing 3 from wings 1 and 2 (the material tab), then once more without them.
            Tab(play, "3");
            var recipe = ConfigManager.GetConfig<EquipCompoundConfigItem>("6600003");
            Assert.Equal("([69E80D]1[-]/" + recipe.Equip1_count + ")", play.Label("LabelWingMixMatCount1"));
            play.Click("WingPanel.MixMatUpClick");
            Assert.True(Said(play, Gat("WingPanel.cs_42")));
            Assert.Equal((coin - recipe.UseGold).ToString(), play.Label("PlayerCoin"));
            Assert.Equal("[69E80D]1", play.Label("LabelWingOwnCount"));
            Assert.Equal("([E43D06]0[-]/1)", play.Label("LabelWingMixMatCount1"));
            play.Host.Frames(60);
            play.Click("WingPanel.MixMatUpClick");
            Assert.True(Said(play, Gat("WingPanel.cs_40") + "、" + Gat("WingPanel.cs_41")));

            // Wear it and take it off.
            Tab(play, "0");
            Assert.Equal("Wing 3", ConfigManager.GetConfig<WingItemConfig>(6600003).WingName);
            Assert.Equal("300", play.Label("LabLife"));
            play.Click("WingPanel.WearPutOffClick");
            Assert.Equal(6600003, PlayerData.GetRedHero(4200001).wing);
            Assert.Equal(0, PlayerData.GetCountByCfgID(6600003));
            play.Host.Frames(30);
            play.Click("WingPanel.WearPutOffClick");
            Assert.Equal(0, PlayerData.GetRedHero(4200001).wing);
            Assert.Equal(1, PlayerData.GetCountByCfgID(6600003));

            // Resolve it into its materials.
            Tab(play, "4");
            var resolve = ConfigManager.GetConfig<WingResolveItemConfig>(6600003);
            Assert.Equal(resolve.ResolveEquit1Count.ToString(), play.Label("LabelResolvbemat1CountLabel"));
            play.Click("WingPanel.ResolveClick");
            Assert.Equal(0, PlayerData.GetCountByCfgID(6600003));
            Assert.Equal(resolve.ResolveEquit1Count, PlayerData.GetCountByCfgID(resolve.ResolveEquit1ID));
            Assert.Equal(Gat("WingPanel.cs_49"), play.Label("LabelResolveWingName"));

            // Mix up Guan Yu's wing 1 from refining stones.
            Tab(play, "2");
            Assert.Equal("[00ff00]Guan Yu   [FFD700]" + Gat("WingPanel.cs_19"), play.Label("MixWingBelong"));
            play.Click("WingPanel.MixUpClick");
            Assert.True(Said(play, Gat("WingPanel.cs_32")));
            Assert.Equal(1, PlayerData.GetCountByCfgID(6600001));
            Assert.Equal(0, EngineHost.ExceptionCount);
        }
    }

    [Fact]
    public void GemsAreWornRemovedUpgradedAndDecomposedAndTheSuitShows()
    {
        string dir = Replies(("Login", j => j["role"]["level"] = 50),
            ("GetBagList", j =>
            {
                j["bag"]["15"] = JsonNode.Parse("{\"b_index\":15,\"item_id\":\"7000501\",\"item_count\":2}");
                j["bag"]["16"] = JsonNode.Parse("{\"b_index\":16,\"item_id\":\"7010101\",\"item_count\":50}");
            }));
        using (var play = Town(dir))
        {
            // The gem screens' prefab values (missing art): page size and item of the bag list, six slots.
            var gemUi = ((GameObject)Resources.Load("UI/GemMainUI")).GetComponent<GemMainUI>();
            gemUi.mGemBookListRight.mPageViewControl.ElementNumPreOnePage = 8;
            gemUi.mGemBookListRight.mPageViewControl.GoPageViewContent.GoWarcraftElement.GetComponent<GemUIItem>();
            gemUi.mGemBookListLeft.count = 6;
            ((GameObject)Resources.Load("UI/GemLoadUI")).GetComponent<GemLoadUI>().mGemBookLoadList.count = 6;
            AppRoot.GetInstance<GameUIManager>().ShowHeroViewUi(PlayerData.GetRedHero(4200001));
            play.Host.Frames(30);
            play.Click("HeroPanel.OnGemClick");
            Assert.True(play.Host.WaitUntil(() => play.Label("mLblCount") == "2"), "the bag's two rubies are not listed");
            var gem = ConfigManager.GetConfig<GemConfigItem>(7000501);
            var suit = ConfigManager.GetConfigs<GemSuitConfig>().Datas.First(s => s.GemLevel <= gem.GemLevel && s.GemNeedNum == 2);

            // Wear both rubies (weapon and dagger slots): the suit of two shows.
            foreach (string slot in new[] { "GemItem1", "GemItem4" })
            {
                Press("GoWarcraftElement00", "OnClickItem");
                play.Host.Frames(10);
                play.Click("GemShowInfoUI.OnEqpmentBtnClick");
                Press(slot, "OnClickItem");
                play.Host.Frames(90);
            }
            var shown = play.Shown<GemMainUI>();
            Assert.Equal(suit.GemLevel.ToString(), shown.mGemSypathizeShowItemUi.mSypathizeNum.spriteName);
            Assert.True(Said(play, suit.GemSuitDesc01));
            Assert.Equal(2, CacheData.CurrentWarcraftRedHeroData.BattleData.GemEquipments.Count);

            // Take the dagger's ruby off: back in the bag, the suit is gone.
            Press("GemItem4", "OnClickItem");
            play.Host.Frames(10);
            play.Click("GemShowInfoUI.OnUnLoadBtnClick");
            Assert.Equal("1", play.Label("mLblCount"));
            Assert.Equal("0", shown.mGemSypathizeShowItemUi.mSypathizeNum.spriteName);

            // Upgrade it with pieces, then decompose it.
            Press("GoWarcraftElement00", "OnClickItem");
            play.Host.Frames(10);
            play.Click("GemShowInfoUI.OnUpgradeBtnClick");
            Assert.Equal(gem.GemPieceNum.ToString(), play.Label("m_LblCost"));
            play.Click("GemUpgradeUI.OnClickConfrim");
            var next = ConfigManager.GetConfig<GemConfigItem>(gem.GemNextId);
            Assert.Equal("Lv." + next.GemLevel, GameHost.FindShown("GoWarcraftElement00").GetComponentsInChildren<UILabel>().First(l => l.name == "mLblLv").text);
            Press("GoWarcraftElement00", "OnClickItem");
            play.Host.Frames(10);
            play.Click("GemShowInfoUI.OnDecomposeBtnClick");
            Assert.Equal("X" + next.GemDecomposeNum, play.Label("Lab_get"));
            play.Click("GemOpterationUI.OnClickConfrim");
            Assert.Null(play.Label("mLblCount"));
            Assert.Equal(0, EngineHost.ExceptionCount);
        }
    }
}
