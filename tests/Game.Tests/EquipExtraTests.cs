/*
 * Tests play the wing, gem and warcraft-book screens from the town, checking labels, PlayerData
 * and CacheData after each click. Replies copies every reply file into a per-process temp folder
 * and rewrites chosen ones, so a Play can start with a changed login or bag. RepliesDir finds the
 * replies folder by walking up from the test binaries. Town opens a session, waits for the town
 * and hero 4200001, and lets it settle. OpenWings, OpenGems and StoneTip build on Town to reach
 * each screen.
 */
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Assets.Scripts.Game.Gem.UI.MainUI;
using Assets.Scripts.Game.Warcraft.MainUI;
using GameData;
using UnityEngine;
using Xunit;

/// <summary>Wings, gems and warcraft, played from the town.</summary>
public class EquipExtraTests
{
    /// <summary>A copy of the stand-in's replies with some replies changed (file name -> change).</summary>
    static string Replies(params (string file, System.Action<JsonObject> change)[] changes)
    {
        // The process id keeps separate test processes apart. Within one process every call reuses
        // this folder, but it copies all files again with overwrite on, so one test's changes do
        // not carry into the next.
        string dir = Path.Combine(Path.GetTempPath(), "replies-equipextra-" + System.Environment.ProcessId);
        Directory.CreateDirectory(dir);
        foreach (string f in Directory.GetFiles(RepliesDir()))
        {
            File.Copy(f, Path.Combine(dir, Path.GetFileName(f)), true);
        }
        foreach (var c in changes)
        {
            // A change names its file without the extension. The file is parsed as a JSON object,
            // changed in place and written back compactly. Changes run in the order given, so two
            // changes to one file both apply.
            string path = Path.Combine(dir, c.file + ".json");
            var json = JsonNode.Parse(File.ReadAllText(path)).AsObject();
            c.change(json);
            File.WriteAllText(path, json.ToJsonString());
        }
        return dir;
    }

    static string RepliesDir()
    {
        var up = new DirectoryInfo(System.AppContext.BaseDirectory);
        // Climbs parent directories until one holds stubs/GameServer/replies.
        while (!Directory.Exists(Path.Combine(up.FullName, "stubs", "GameServer", "replies")))
        {
            up = up.Parent;
        }
        return Path.Combine(up.FullName, "stubs", "GameServer", "replies");
    }

    static Play Town(string replies = null)
    {
        var play = new Play(replies);
        play.EnterTown();
        // Waits for hero 4200001's data as well as the town level, since every test below works on
        // that hero.
        Assert.True(play.Host.WaitUntil(() => Application.loadedLevelName == Const.TOWNLEVEL && PlayerData.GetRedHero(4200001) != null), "no town");
        play.Host.Frames(60);
        return play;
    }

    /// <summary>Clicks the wing screen's tab checkbox of that name.</summary>
    static void Tab(Play play, string name)
    {
        play.Click("tabs/" + name);
        play.Host.Frames(60); // the screen takes no second click within 50 frames
    }

    static void OpenWings(Play play)
    {
        // Opens the wing screen directly for hero 4200001 rather than through the town's buttons.
        AppRoot.GetInstance<GameUIManager>().ShowWingMain(PlayerData.GetRedHero(4200001));
        Assert.True(play.Host.WaitUntil(() => play.Shown<WingPanel>() != null));
        play.Host.Frames(10); // its tabs take clicks from their first frame on
    }

    [Fact]
    public void WingsAreMadeMixedUpWornTakenOffAndResolved()
    {
        using (var play = Town())
        {
            OpenWings(play);
            // Gold is read first so the coin label can be checked against the recipe. For example,
            // 5000 coins and UseGold 1000 must show "4000".
            int coin = PlayerData.Gold;

            // Make wing 3 from wings 1 and 2 (the material tab), then once more without them.
            Tab(play, "3");
            var recipe = ConfigManager.GetConfig<EquipCompoundConfigItem>("6600003");
            // The count label shows a coloured owned count over the recipe's Equip1_count. It
            // shows one before the mix and zero over one after it.
            Assert.Equal("([69E80D]1[-]/" + recipe.Equip1_count + ")", play.Label("LabelWingMixMatCount1"));
            play.Click("WingPanel.MixMatUpClick");
            Assert.True(play.Says(Play.Word("WingPanel.cs_42"), 3000));
            Assert.Equal((coin - recipe.UseGold).ToString(), play.Label("PlayerCoin"));
            Assert.Equal("[69E80D]1", play.Label("LabelWingOwnCount"));
            Assert.Equal("([E43D06]0[-]/1)", play.Label("LabelWingMixMatCount1"));
            play.Host.Frames(60);
            play.Click("WingPanel.MixMatUpClick");
            // A second mix with no materials left is refused, with two words joined by "、".
            Assert.True(play.Says(Play.Word("WingPanel.cs_40") + "、" + Play.Word("WingPanel.cs_41")));

            // Wear it and take it off.
            Tab(play, "0");
            Assert.Equal("Wing 3", ConfigManager.GetConfig<WingItemConfig>(6600003).WingName);
            Assert.Equal("300", play.Label("LabLife"));
            play.Click("WingPanel.WearPutOffClick");
            // Wearing moves the wing from the bag to the hero, so its bag count falls to 0. Taking
            // it off brings the count back to 1.
            Assert.True(play.Host.WaitUntil(() => PlayerData.GetRedHero(4200001).wing == 6600003));
            Assert.Equal(0, PlayerData.GetCountByCfgID(6600003));
            play.Host.Frames(30);
            play.Click("WingPanel.WearPutOffClick");
            Assert.True(play.Host.WaitUntil(() => PlayerData.GetRedHero(4200001).wing == 0));
            Assert.Equal(1, PlayerData.GetCountByCfgID(6600003));

            // Resolve it into its materials.
            Tab(play, "4");
            var resolve = ConfigManager.GetConfig<WingResolveItemConfig>(6600003);
            // Resolving removes the wing and adds ResolveEquit1Count of item ResolveEquit1ID. The
            // name label then shows word cs_49.
            Assert.Equal(resolve.ResolveEquit1Count.ToString(), play.Label("LabelResolvbemat1CountLabel"));
            play.Click("WingPanel.ResolveClick");
            Assert.True(play.Host.WaitUntil(() => PlayerData.GetCountByCfgID(6600003) == 0));
            Assert.Equal(resolve.ResolveEquit1Count, PlayerData.GetCountByCfgID(resolve.ResolveEquit1ID));
            Assert.Equal(Play.Word("WingPanel.cs_49"), play.Label("LabelResolveWingName"));

            // Mix up Guan Yu's wing 1 from refining stones.
            Tab(play, "2");
            // Tab 2 mixes a hero-bound wing: the label shows the owning hero's name and word
            // cs_19.
            Assert.Equal("[00ff00]Guan Yu   [FFD700]" + Play.Word("WingPanel.cs_19"), play.Label("MixWingBelong"));
            play.Click("WingPanel.MixUpClick");
            Assert.True(play.Says(Play.Word("WingPanel.cs_32"), 3000));
            Assert.Equal(1, PlayerData.GetCountByCfgID(6600001));
            // ExceptionCount must still be 0, so none of the clicks above raised an exception in
            // the game code.
            Assert.Equal(0, EngineHost.ExceptionCount);
        }
    }

    [Fact]
    public void TheRecipesRefiningStoneOpensItsStageWhoseSweepsWithoutATicketAreConfirmed()
    {
        // The lord is level 7, the level the sweep below demands. The changes also drop bag entry
        // "0" and set the sweep reply's sweep_b_index to -1.
        string replies = Replies(("Login", j => j["role"]["level"] = 7),
            ("GetBagList", j => j["bag"].AsObject().Remove("0")),
            ("SweepBattlePost", j => j["sweep_b_index"] = -1));
        using (var play = Town(replies))
        {
            LocalStoreData.SLevel.CurLevel = 10110002; // the stages won, as this device saved them
            OpenWings(play);
            Tab(play, "2");
            play.Click("WingViewLst0/ImgSprite");
            // Tapping the first material in the mix tab opens its where-to-get tip, which lists
            // the stage.
            Assert.True(play.Host.WaitUntil(() => play.Label("NameMap0") == "Village Raid"), "the where-to-get tip does not show");
            Assert.Equal("Refining Stone", play.Label("PropName"));
            int ingots = PlayerData.Ingot;
            // Lv is set directly below the required 7 to draw the refusal, whose text puts "7"
            // between its words.
            PlayerData.Lv = 6;
            play.Click("AcessTipsPanel.OnClickSaodang:1");
            Assert.True(play.Says(Play.Word("GetHeroPiece.cs_0") + "7" + Play.Word("GetHeroPiece.cs_1") + "、" + Play.Word("GetHeroPiece.cs_2"))); // as GetHeroPiece refuses
            PlayerData.Lv = 7;
            play.Click("AcessTipsPanel.OnClickSaodang:1");
            // At level 7 the sweep first asks for confirmation, which yesbtn accepts.
            play.Click("yesbtn");
            Assert.True(play.Host.WaitUntil(() => play.Label("LbGold") == "100"), "the sweep's result does not show");
            Assert.Equal(10000, PlayerData.Gold); // the reply's total 10100 less its gold 100, as GetHeroPiece takes it
            // Each sweep costs two ingots: the first leaves ingots - 2, and the sweep again leaves
            // ingots - 4.
            Assert.Equal(ingots - 2, PlayerData.Ingot);
            play.Click("coll"); // sweep again
            play.Click("yesbtn");
            Assert.True(play.Host.WaitUntil(() => PlayerData.Ingot == ingots - 4), "the sweep-again does not sweep");
        }
    }

    /// <summary>A level 50 lord with two rubies and that many gem pieces.</summary>
    static string GemReplies(int pieces)
    {
        // Adds bag entries 15 and 16: two of gem 7000501 and `pieces` of CacheData.GemPieceID.
        // Item ids are written as JSON strings.
        return Replies(("Login", j => j["role"]["level"] = 50),
            ("GetBagList", j =>
            {
                j["bag"]["15"] = JsonNode.Parse("{\"b_index\":15,\"item_id\":\"7000501\",\"item_count\":2}");
                j["bag"]["16"] = JsonNode.Parse("{\"b_index\":16,\"item_id\":\"" + CacheData.GemPieceID + "\",\"item_count\":" + pieces + "}");
            }));
    }

    /// <summary>The hero screen's gem button.</summary>
    static void OpenGems(Play play)
    {
        CacheData.ClearGems(); // the game's static caches outlive a session in this one process
        CacheData.ClearGemsEqp();
        AppRoot.GetInstance<GameUIManager>().ShowHeroViewUi(PlayerData.GetRedHero(4200001));
        play.Host.Frames(30);
        // The 30 frames above let the hero screen show before its gem button is clicked.
        play.Click("HeroPanel.OnGemClick");
    }

    [Fact]
    public void GemsAreWornRemovedUpgradedAndDecomposedAndTheSuitShows()
    {
        using (var play = Town(GemReplies(50)))
        {
            OpenGems(play);
            // mLblCount shows the bag count of the first listed gem.
            Assert.True(play.Host.WaitUntil(() => play.Label("mLblCount") == "2"), "the bag's two rubies are not listed");
            var gem = ConfigManager.GetConfig<GemConfigItem>(7000501);
            // The first suit needing two gems at or below the ruby's level; its GemLevel is what
            // the suit sprite must show.
            var suit = ConfigManager.GetConfigs<GemSuitConfig>().Datas.First(s => s.GemLevel <= gem.GemLevel && s.GemNeedNum == 2);

            // Wear both rubies (weapon and dagger slots): the suit of two shows.
            foreach (string slot in new[] { "GemItem1", "GemItem4" })
            {
                // Each pass selects the first listed gem, chooses equip, then the slot. The 80
                // frames let the equip finish before the next pass.
                play.Click("GoWarcraftElement00");
                play.Click("GemShowInfoUI.OnEqpmentBtnClick");
                play.Click(slot);
                play.Host.Frames(80);
            }
            var shown = play.Shown<GemMainUI>();
            Assert.Equal(suit.GemLevel.ToString(), shown.mGemSypathizeShowItemUi.mSypathizeNum.spriteName);
            Assert.True(play.Says(suit.GemSuitDesc01));
            Assert.Equal(2, CacheData.CurrentWarcraftRedHeroData.BattleData.GemEquipments.Count);

            // Take the dagger's ruby off: back in the bag, the suit is gone.
            play.Click("GemItem4");
            play.Click("GemShowInfoUI.OnUnLoadBtnClick");
            Assert.True(play.Host.WaitUntil(() => play.Label("mLblCount") == "1"));
            // With one gem worn the suit sprite falls back to "0".
            Assert.Equal("0", shown.mGemSypathizeShowItemUi.mSypathizeNum.spriteName);

            // Wear it over the weapon's ruby: that one comes back to the bag, the hero's data holds the new one.
            play.Click("GoWarcraftElement00");
            play.Click("GemShowInfoUI.OnEqpmentBtnClick");
            play.Click("GemItem1");
            play.Host.Frames(80);
            Assert.Equal("1", play.Label("mLblCount"));
            // Assert.Contains on the dictionary returns the value under the weapon slot key, which
            // must be the ruby's id.
            Assert.Equal(gem.GemId, Assert.Contains((int)GemConfigItem.GemPosType.E_GEMPOS_WEAPON, PlayerData.GetRedHero(4200001).BattleData.GemEquipments));

            // Upgrade it with pieces, then decompose it.
            play.Click("GoWarcraftElement00");
            play.Click("GemShowInfoUI.OnUpgradeBtnClick");
            // With 50 pieces the cost shows in m_LblCost. The five-piece test below reads it from
            // m_LblCostRed instead.
            Assert.Equal(gem.GemPieceNum.ToString(), play.Label("m_LblCost"));
            play.Click("GemUpgradeUI.OnClickConfrim");
            play.Host.WaitUntil(() => play.Shown<GemUpgradeUI>() == null);
            var next = ConfigManager.GetConfig<GemConfigItem>(gem.GemNextId);
            // The first element's level label now shows the next config's level.
            Assert.Equal("Lv." + next.GemLevel, GameHost.FindShown("GoWarcraftElement00").GetComponentsInChildren<UILabel>().First(l => l.name == "mLblLv").text);
            play.Click("GoWarcraftElement00");
            // The top ruby is upgraded no further: the refusal, no upgrade screen.
            play.Click("GemShowInfoUI.OnUpgradeBtnClick");
            // A further upgrade of the raised ruby shows this fixed refusal text and opens no
            // upgrade screen.
            Assert.True(play.Says("主君殿、この宝石は既にレベルマックスです。"));
            Assert.Null(play.Shown<GemUpgradeUI>());
            play.Click("GemShowInfoUI.OnDecomposeBtnClick");
            // Decomposing offers "X" plus the upgraded gem's GemDecomposeNum.
            Assert.Equal("X" + next.GemDecomposeNum, play.Label("Lab_get"));
            play.Click("GemOpterationUI.OnClickConfrim");
            play.Host.WaitUntil(() => play.Shown<GemOpterationUI>() == null);
            // With the last gem gone, no count label is found at all.
            Assert.Null(play.Label("mLblCount"));
            Assert.Equal(0, EngineHost.ExceptionCount);
            play.Click("GemMainUI.Close");
        }
    }

    [Fact]
    public void WarcraftBooksAreEquippedUpgradedUnloadedAndTheBagGrows()
    {
        using (var play = Town(Replies(("Login", j => j["role"]["level"] = 50))))
        {
            CacheData.ClearWarcrafts(); // the game's static caches outlive a session in this one process
            CacheData.ClearWarcraftsEqp();
            AppRoot.GetInstance<GameUIManager>().ShowHeroViewUi(PlayerData.GetRedHero(4200001));
            play.Host.Frames(30);
            play.Click("HeroPanel.OnClickBingfa");
            Assert.True(play.Host.WaitUntil(() => play.Label("mLblRoleName") == "Guan Yu"));
            var main = play.Shown<WarcraftMainUI>();
            // Config "1_1" is the book expected first in the bag. Once worn, the hero's Warcraft
            // dictionary holds the value "w1".
            var book = ConfigManager.GetConfig<WarcraftConfigItem>("1_1");

            // Equip the first book of the bag.
            play.Click("mWarcraftBookListRight/1/Warcraftitem1");
            Assert.Equal(book.Name, play.Label("mLblName"));
            play.Click("WarcraftShowInfoUI.OnEqpmentBtnClick");
            Assert.True(play.Host.WaitUntil(() => PlayerData.GetRedHero(4200001).BattleData.Warcraft.ContainsValue("w1")));
            Assert.True(play.Says(book.Desc));

            // Upgrade it, feeding the second book.
            play.Click("mWarcraftBookListLeft/1/Warcraftitem1");
            play.Click("WarcraftShowInfoUI.OnUpgradeBtnClick");
            // mLblNextlv holds the experience the level needs. After feeding, the current label
            // shows the reply's w_exp less that value; for example, w_exp 150 with 100 needed
            // shows "50".
            int levelExp = int.Parse(play.Label("mLblNextlv"));
            play.Click("WarcraftUpgradeUI/mWarcraftBookListRight/2/Warcraftitem2");
            play.Click("WarcraftUpgradeUI.OnUpgradeBtnClick");
            // No assertion is made on this wait; a timeout shows up in the label checks that
            // follow.
            play.Host.WaitUntil(() => play.Label("mLblCurrentLv") != "0");
            // The original reply file is read, since this test changes only Login.
            var reply = JsonNode.Parse(File.ReadAllText(Path.Combine(RepliesDir(), "GetUpgradeWarcraftRequire.json")));
            Assert.Equal("Lv" + (int)reply["w_level"], play.Label("mLblCount"));
            Assert.Equal(((int)reply["w_exp"] - levelExp).ToString(), play.Label("mLblCurrentLv"));
            play.Click("WarcraftUpgradeUI.OnCloseBtnClick");

            // Unload it back into the bag.
            play.Click("mWarcraftBookListLeft/1/Warcraftitem1");
            play.Click("WarcraftShowInfoUI.OnUnLoadBtnClick");
            Assert.True(play.Host.WaitUntil(() => !PlayerData.GetRedHero(4200001).BattleData.Warcraft.ContainsValue("w1")));

            // Buy the first locked cell of the bag (page 2).
            int cells = CacheData.mMaxCount, ingot = PlayerData.Ingot, cost = CacheData.GetCostCoin();
            play.Click("UIPageWarcraftControl.OnPageDown");
            play.Click("mWarcraftBookListRight/" + (cells + 1) + "/Warcraftitem" + (cells + 1));
            Assert.Equal("X" + cost, play.Label("Lab_yuanbao"));
            play.Click("ConfirmTaskPanel.OnConfirmBtnClick");
            Assert.True(play.Host.WaitUntil(() => CacheData.mMaxCount == cells + 1));
            Assert.Equal(ingot - (int)JsonNode.Parse(File.ReadAllText(Path.Combine(RepliesDir(), "GetBuyWarcraftBag.json")))["op_goldb2"], PlayerData.Ingot);
            Assert.Equal(0, EngineHost.ExceptionCount);
            play.Click("WarcraftMainUI.Close");
        }
    }

    [Fact]
    public void ABoundWingIsRefusedToAPlainGeneralAndAGemUpgradeShortOfPiecesSendsNothing()
    {
        using (var play = Town())
        {
            OpenWings(play);
            // Guan Yu's own wing comes first (lowest id); he has no god form, so he may not wear it.
            var bound = ConfigManager.GetConfig<WingItemConfig>(6600001);
            // Wing 6600001 belongs to 4200001 while his God_general_id is 0, so wearing is refused
            // with cs_36 and his wing stays 0.
            Assert.Equal(4200001, bound.BelongingId);
            Assert.Equal(0, PlayerData.GetRedHero(4200001).God_general_id);
            Assert.Equal(bound.Life.ToString(), play.Label("LabLife"));
            play.Click("WingPanel.WearPutOffClick");
            Assert.True(play.Says(Play.Word("WingPanel.cs_36")));
            Assert.Equal(0, PlayerData.GetRedHero(4200001).wing);
            // Resolving it asks first; saying no keeps it.
            Tab(play, "4");
            play.Click("WingPanel.ResolveClick");
            // Resolving asks for confirmation first, and cancelling leaves the count at 1.
            Assert.Contains(Play.Word("WingPanel.cs_46") + "、" + Play.Word("WingPanel.cs_47"), play.Host.Show());
            play.Click("ConfirmPanel.OnCancelBtnClick");
            Assert.Equal(1, PlayerData.GetCountByCfgID(6600001));
        }
        // A second session with only five pieces, fewer than the upgrade costs.
        using (var play = Town(GemReplies(5)))
        {
            OpenGems(play);
            Assert.True(play.Host.WaitUntil(() => play.Label("mLblCount") == "2"));
            var gem = ConfigManager.GetConfig<GemConfigItem>(7000501);
            play.Click("GoWarcraftElement00");
            play.Click("GemShowInfoUI.OnUpgradeBtnClick");
            Assert.Equal(gem.GemPieceNum.ToString(), play.Label("m_LblCostRed"));
            Assert.Equal("5", play.Label("m_LblLeave"));
            play.Click("GemUpgradeUI.OnClickConfrim");
            // Confirming shows the localized error for ServerError_Gem_Upgrade_Piece_Buzu, and the
            // level label below stays unchanged.
            Assert.True(play.Says(AppRoot.GetInstance<LocalizationManager>().ErrorData.Get(ErrorMsg.ServerError_Gem_Upgrade_Piece_Buzu.ToString())));
            Assert.Equal("Lv." + gem.GemLevel, GameHost.FindShown("GoWarcraftElement00").GetComponentsInChildren<UILabel>().First(l => l.name == "mLblLv").text);
            play.Click("GemMainUI.Close");
        }
    }

    /// <summary>A level 23 lord of VIP 2 (ten sweeps open) whose device has won up to stage 10110002; the hero screen's
    /// Jade Necklace tip on its recipe's Refining Stone, which is not compounded: its where-to-get lists stage 10110002.</summary>
    static Play StoneTip(params (string file, System.Action<JsonObject> change)[] changes)
    {
        // The login change is put first, so a caller's own Login change is applied after it.
        var play = Town(Replies(changes.Prepend(("Login", j => { j["role"]["level"] = 23; j["vip_level"] = 2; })).ToArray()));
        LocalStoreData.SLevel.CurLevel = 10110002;
        GameUIManager.Show(EmMainUIBtnFuncType.HeroUI);
        Assert.True(play.Host.WaitUntil(() => play.Label("4200001") != null));
        play.Click("4200001");
        Assert.True(play.Host.WaitUntil(() => play.Label("Lab_exp2") != null));
        // Opens equipment slot 5, the necklace. OnBtn1Click shows its recipe, and Hc_childIcon1
        // the stone's where-to-get tip.
        play.Click("HeroPanel.OnClickEquip:Hv_equip/5");
        Assert.True(play.Host.WaitUntil(() => play.Label("Name") == "Jade Necklace"));
        play.Click("EquipViewPanel.OnBtn1Click");
        play.Click("Hc_childIcon1");
        return play;
    }

    [Fact]
    public void TheTipsTenSweepReadsTheStagesAttacksTodayFromTheReply()
    {
        using (var play = StoneTip())
        {
            // Spr_vipBtn is the tip's ten-sweep button.
            play.Click("Spr_vipBtn");
            Assert.True(play.Host.WaitUntil(() => play.Shown<SweepBattleTenPanel>() != null), "the ten sweeps' result does not show");
            Assert.Equal(0, EngineHost.ExceptionCount);
        }
    }

    [Fact]
    public void TheTipListsTheItemsStagesAndOneTappedOpensTheMapThere()
    {
        using (var play = StoneTip())
        {
            Assert.Equal("Chapter 1", play.Label("Node0/Lab_zhangjie"));
            Assert.Equal("Village Raid", play.Label("Node0/Lab_name"));
            // Node0 lists the stage, and the missing Node1 shows it is the only one.
            Assert.Null(GameHost.FindShown("Node1"));
            play.Click("Node0");
            Assert.True(play.Host.WaitUntil(() => Application.loadedLevelName == "Game_MapS1" && GameHost.FindShown("10110002") != null), "the map does not show the stage");
            // Tapping the stage loads map Game_MapS1 with that stage's button shown and area map 1
            // selected.
            Assert.Equal(1, LocalStoreData.SLevel.CurAreaMap);
        }
    }

    [Fact]
    public void ASweepFromTheTipShowsItsResultAndItsReturnBringsTheTipBack()
    {
        using (var play = StoneTip())
        {
            Assert.Null(play.Shown<MultyAtkRewardPanel>());
            play.Click("Btn_Lab0");
            Assert.True(play.Host.WaitUntil(() => play.Label("LbGold") == "100"), "the sweep's result does not show");
            // The sweep's result replaces the tip's compound panel. BtnReturn closes the result
            // and shows the panel again.
            Assert.Null(play.Shown<PropChildCompound>());
            play.Click("BtnReturn");
            Assert.Null(play.Shown<MultyAtkRewardPanel>());
            Assert.Equal("Jade Necklace", play.Shown<PropChildCompound>().Hc_name.text);
        }
    }

    [Fact]
    public void TheTipsTenSweepPaidInIngotsIsRefusedWithTooFew()
    {
        using (var play = StoneTip(("Login", j => j["role"]["gold_bond"] = 3), ("GetBagList", j => j["bag"].AsObject().Remove("0"))))
        {
            play.Click("Spr_vipBtn");
            // With three ingots, the ten sweeps ask 6 in red. Confirming opens BuyFoodPanel
            // instead of sweeping, and the ingots stay at 3.
            Assert.True(play.Host.WaitUntil(() => play.Host.Show().Contains("[FF0000]6[-]")), "the ingots are not asked");
            play.Click("EquipViewPanel.OnClickTenOk");
            Assert.True(play.Host.WaitUntil(() => play.Shown<BuyFoodPanel>() != null), "the ten sweeps are not refused");
            play.Host.Frames(60);
            Assert.Null(play.Shown<SweepBattleTenPanel>());
            Assert.Equal(3, PlayerData.Ingot);
        }
    }

    [Fact]
    public void TheTipsTenSweepAgainAsksIngotsOnlyForTheStagesSweepsLeftToday()
    {
        using (var play = StoneTip(("GetBagList", j => j["bag"].AsObject().Remove("0")), ("SweepBattlePost", j => j["sweep_b_index"] = -1)))
        {
            play.Click("Spr_vipBtn");
            // The ten sweeps are capped by the stage's three sweeps today, at two ingots each: 3 ×
            // 2 = 6.
            Assert.True(play.Host.WaitUntil(() => play.Host.Show().Contains("[FF0000]6[-]")), "the ingots are not asked");
            play.Click("EquipViewPanel.OnClickTenOk");
            Assert.True(play.Host.WaitUntil(() => play.Shown<SweepBattleTenPanel>() != null), "the ten sweeps' result does not show");
            play.Click("SweepBattleTenPanel.OnClickQueren");
            // Of the stage's three sweeps today the ten sweeps' reply made one, a single sweep one more: one is left.
            play.Click("Btn_Lab0");
            Assert.True(play.Host.WaitUntil(() => play.Label("LbGold") == "100"), "the sweep's result does not show");
            play.Click("BtnReturn");
            play.Click("Hc_childIcon1");
            play.Click("Spr_vipBtn");
            // With one sweep left the same button asks 1 × 2 = 2.
            Assert.True(play.Host.WaitUntil(() => play.Host.Show().Contains("[FF0000]2[-]")), "the ingots are not asked for the one sweep left");
        }
    }
}
