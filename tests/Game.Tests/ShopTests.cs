/*
 * Drives the town's shop screens (shop tabs, exchange shop, burning-map shop, lottery,
 * first-recharge event, fast buy, VIP rewards and recharge) through a Play session. Each session
 * enters the town, clicks named UI handlers and reads labels, while Sent, reached through the
 * RequestLog base, lists the requests that were posted. Some facts first build a modified reply
 * directory with Play.Replies and delete it once the session is disposed. Expected values come
 * from the reply files read back by Play.Reply and from the ConfigManager tables, so a change in
 * either moves the expectation with it. Each flow is checked on both sides: the paid path
 * (balances and counts sent) and the refused path (a word is shown, nothing is sent, the balance
 * is unchanged).
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using GameData;
using UnityEngine;
using Xunit;

/// <summary>Shop, exchange shop, lottery, VIP and recharge, played from the town.</summary>
public class ShopTests : RequestLog
{
    /// <summary>
    /// xUnit builds a new instance for every fact, so this runs before each test; PlayerData and
    /// CacheData are reached through their type names, so without this reset a value cached by an
    /// earlier test would carry into the next.
    /// </summary>
    public ShopTests()
    {
        // A fresh start of the app: the shop lists and claimed VIP rewards it caches are empty.
        PlayerData.AppShopData = null;
        CacheData.Fetched_Info = null;
    }

    /// <summary>The town's shop, on the tab of that button.</summary>
    static void OpenTab(Play play, string tab)
    {
        // The panel is given ten frames to build its tabs before the tab button is clicked; the
        // tab argument is the button name that follows the handler name.
        GameUIManager.Show(EmMainUIBtnFuncType.ShopUi);
        play.Host.Frames(10);
        play.Click("ShopPanel.OnOperationSelect:" + tab);
    }

    [Fact]
    public void ATabListsItsGoodsBuyingPaysThePriceAndLackingIngotsOffersRecharge()
    {
        using (var play = new Play())
        {
            play.EnterTown();
            OpenTab(play, "btn_1");
            // Gathers every active ShopControl on every engine object and keeps only rows whose
            // m_shop_id is set. The order of AllObjects decides which row is rows[0].
            ShopControl[] rows = EngineHost.AllObjects.Where(o => o != null && o.activeInHierarchy)
                .SelectMany(o => o.GetComponents<Component>().OfType<ShopControl>()).Where(r => r.m_shop_id != null).ToArray();
            ShopControl stack = rows[0], sword = rows[1]; // a stackable good (sweep tickets), then an equipment
            Assert.Equal("2", stack.m_tag_id); // the props tab asks for shop tag 2
            // Prices arrive as strings on the row. Gold and ingots are recorded before buying so
            // the changes can be measured afterwards.
            int price = int.Parse(stack.m_gold_bond), gold = PlayerData.Gold, ingot = PlayerData.Ingot;

            // three of the stackable good in one purchase
            play.Click("ShopPanel.OnClickBuy:btn_buy", 1);
            // The dialog opens at a count of one, so its price equals the row's own gold_bond
            // string. Each Add raises it by one price: after two Adds a price of 20 reads 60.
            Assert.Equal(stack.m_gold_bond, play.Label("Lab_price"));
            play.Click("Add");
            play.Click("Add");
            Assert.Equal((3 * price).ToString(), play.Label("Lab_price"));
            play.Click("YijianViewPanel.OnConfirmClick");
            // The balance changes only when the purchase reply is handled, so the test polls
            // instead of asserting at once.
            Assert.True(play.Host.WaitUntil(() => PlayerData.Ingot != ingot), "the purchase was not paid");
            // Exactly one GetbuyShopItem request was posted, and it carries the chosen count
            // rather than three separate buys.
            Assert.Equal(3, (int)Sent("GetbuyShopItem").Single()["count"]);
            Assert.Equal(ingot - 3 * price, PlayerData.Ingot);
            Assert.Equal(gold, PlayerData.Gold); // a good has its one price
            // The shop's own balance label is refreshed from PlayerData after the purchase.
            Assert.Equal(PlayerData.Ingot.ToString(), play.Label("Lab_gold"));
            Assert.True(play.Says(Play.Word("ShopPanel.cs_1")));

            // Precondition for the refusal: after the first purchase the remaining ingots cannot
            // pay the second row, so its buy click opens the recharge offer instead of the count
            // dialog.
            Assert.True(PlayerData.Ingot < int.Parse(sword.m_gold_bond));
            play.Click("ShopPanel.OnClickBuy:btn_buy", 2);
            // The recharge offer's text joins two localized words with a newline.
            Assert.Equal(Play.Word("BuyFoodPanel.cs_2") + "\n" + Play.Word("BuyFoodPanel.cs_3"), play.Label("Lab_des"));
            Assert.Equal(ingot - 3 * price, PlayerData.Ingot);

            // back to a tab already shown: its rows, not league rows, check no league level
            play.Click("ShopPanel.OnOperationSelect:btn_0");
            play.Click("ShopPanel.OnOperationSelect:btn_1");
            // Returning to an already built tab must not raise any engine exception;
            // ExceptionCount counts every exception seen during the session.
            Assert.Equal(0, EngineHost.ExceptionCount);
        }
    }

    [Fact]
    public void AGoodAboveThePlayersVipLevelIsRefused()
    {
        // Play.Replies copies the replies, applies the edit to GetShopEquipList.json and returns
        // the directory, so only this session sees a vip_level of "1" on the first good.
        string replies = Play.Replies(("GetShopEquipList.json", j => j["shopItems"]["1"]["vip_level"] = "1"));
        using (var play = new Play(replies))
        {
            play.EnterTown();
            OpenTab(play, "btn_0");
            // Precondition: the shown row asks for a higher VIP level than the player has.
            Assert.True(PlayerData.VipLevel < int.Parse(play.Shown<ShopControl>().m_vip_level));
            play.Click("ShopPanel.OnClickBuy:btn_buy");
            // The refusal word is the localized text prefixed with "VIP".
            Assert.True(play.Says("VIP" + Play.Word("ShopPanel.cs_0")));
            Assert.True(string.IsNullOrEmpty(play.Label("Lab_price"))); // the buying dialog was not filled
        }
        // The reply directory belongs to this test and is removed once the session has ended.
        Directory.Delete(replies, true);
    }

    [Fact]
    public void AVipTabPurchaseCountsDownTheRowsLimitAndASoldOutRowIsNotBought()
    {
        // A limit of one and a price of 100 let one purchase succeed and then exhaust the row.
        string replies = Play.Replies(("GetShopEquipList.json", j => { j["shopItems"]["1"]["buy_limit_count"] = "1"; j["shopItems"]["1"]["gold_bond"] = "100"; }));
        using (var play = new Play(replies))
        {
            play.EnterTown();
            OpenTab(play, "btn_3"); // the VIP tab: local tag 4, server tag 9
            // On the VIP tab the row's M_ShopVip.Lab_count shows how many buys are left.
            UILabel left = play.Shown<ShopControl>().M_ShopVip.Lab_count;
            Assert.Equal("1", left.text);
            play.Click("ShopPanel.OnClickBuy:btn_buy");
            play.Click("YijianViewPanel.OnConfirmClick");
            // The count drops only when the reply arrives; on failure the message carries the last
            // engine exception.
            Assert.True(play.Host.WaitUntil(() => left.text == "0"), "the limit is not counted down " + EngineHost.LastException);
            Assert.Null(EngineHost.LastException);
            // sold out (ingots enough): no buying dialog, nothing sent
            play.Click("ShopPanel.OnClickBuy:btn_buy");
            // A sold-out row opens no count dialog.
            Assert.Null(play.Shown<YijianViewPanel>());
            // Still only the first purchase's request; the second click posted nothing.
            Assert.Single(Sent("GetbuyShopItem"));
            Assert.Equal("0", left.text);
        }
        Directory.Delete(replies, true);
    }

    [Fact]
    public void TheExchangeShopListsItsGoodsAtTheirChargeBuyingOnePaysItAndLackingIngotsOffersRecharge()
    {
        using (var play = new Play())
        {
            play.EnterTown();
            GameUIManager.Show(EmMainUIBtnFuncType.ExchangeShop);
            play.Host.Frames(10);
            // The reply's first good is the affordable one and its last good the dearest; the test
            // relies on this file order, and the precondition assert further down checks it.
            JsonObject goods = Play.Reply("GetShopEquipList")["shopItems"].AsObject();
            JsonNode item = goods.First().Value, dear = goods.Last().Value;
            string id = (string)item["shop_id"];
            // Each good's label is found by its shop_id and reads its name, a space, and its
            // price.
            Assert.Equal(item["name"] + " " + item["gold_bond"], play.Label(id));
            int ingot = PlayerData.Ingot, gold = PlayerData.Gold, honor = PlayerData.Honor;

            // One click buys at once: there is no count dialog and no confirm step.
            play.Click(id);
            Assert.True(play.Says(Play.Word("ExchangeShopPanel.cs_0"), 3000), "no purchase word");
            Assert.Equal(ingot - int.Parse((string)item["gold_bond"]), PlayerData.Ingot);
            // Only ingots are spent; gold and honor are compared together as a tuple.
            Assert.Equal((gold, honor), (PlayerData.Gold, PlayerData.Honor));

            Assert.True(PlayerData.Ingot < int.Parse((string)dear["gold_bond"]));
            play.Click((string)dear["shop_id"]);
            Assert.Equal(Play.Word("BuyFoodPanel.cs_2") + "\n" + Play.Word("BuyFoodPanel.cs_3"), play.Label("Lab_des"));
            // The click on the dear good posted nothing, so there is still a single request.
            Assert.Single(Sent("GetbuyShopItem"));
            Assert.Equal(ingot - int.Parse((string)item["gold_bond"]), PlayerData.Ingot);
        }
    }

    [Fact]
    public void AGoodsIconShowsThatGoodsTip()
    {
        using (var play = new Play())
        {
            play.EnterTown();
            OpenTab(play, "btn_1");
            // The reply's item keys are also the row object names, so Key + "/spr_icon" clicks
            // that row's icon.
            foreach (var good in Play.Reply("GetShopEquipList")["shopItems"].AsObject())
            {
                play.Click(good.Key + "/spr_icon");
                // The null-conditional makes a missing tip fail the equality instead of throwing.
                Assert.Equal(ConfigManager.GetConfig<PropConfigItem>((string)good.Value["item_id"]).Name, play.Shown<PropViewPanel>()?.LbName.text);
            }
        }
    }

    [Fact]
    public void ABurningShopGoodsIconShowsThatGoodsTipAndDecliningItsRefreshLeavesTheIngots()
    {
        using (var play = new Play())
        {
            play.EnterTown();
            GameUIManager.Show(EmMainUIBtnFuncType.SpecialBattle2);
            // The burning map is open once its ResetCount label exists.
            Assert.True(play.Host.WaitUntil(() => play.Label("ResetCount") != null), "the burning map does not open");
            play.Click("BruningUIPanel.StageShow");
            // FindShown with 2 waits for a second icon, so at least two goods are listed.
            Assert.True(play.Host.WaitUntil(() => GameHost.FindShown("obj(Clone)/spr_icon", 2) != null), "the shop lists no goods");
            int ingot = PlayerData.Ingot;
            // Restart asks for a paid refresh; cancelling it must leave the ingots untouched and
            // post no GetBuyBurning request.
            play.Click("StagePanel.Restart");
            play.Click("BcWarUI.OnCancelBtnClick");
            play.Host.Frames(30);
            Assert.Equal(ingot, PlayerData.Ingot);
            Assert.Empty(Sent("GetBuyBurning"));
            Assert.NotNull(play.Shown<StagePanel>());
            for (int row = 1; row <= 2; row++) // the rows in the order of their index
            {
                play.Click("obj(Clone)/spr_icon", row);
                // The reply's shop goods are keyed "1" and "2", which matches the click index row.
                string item = (string)Play.Reply("GetStageList")["shop"][row.ToString()]["item_id"];
                Assert.Equal(ConfigManager.GetConfig<PropConfigItem>(item).Name, play.Shown<PropViewPanel>()?.LbName.text);
            }
        }
    }

    [Fact]
    public void ASingleDrawShowsTheDrawnItemAndATenDrawWithoutIngotsIsRefused()
    {
        using (var play = new Play())
        {
            play.EnterTown();
            GameUIManager.Show(EmMainUIBtnFuncType.Lottery);
            play.Host.Frames(10);
            int gold = PlayerData.RoleData.gold, ingot = PlayerData.Ingot;
            play.Click("LotteryPanel.OnClickBf:btn_bf1");
            // The draw result is shown once Lab_Des holds text.
            Assert.True(play.Host.WaitUntil(() => !string.IsNullOrEmpty(play.Label("Lab_Des"))), "no draw shows");
            JsonNode reply = Play.Reply("Lottery");
            JsonNode drawn = reply["items"][0];
            string name = ConfigManager.GetConfig<PropConfigItem>((string)drawn["item_id"]).Name;
            // The description formats the GeiHeroPiece word with the item's config name and the
            // reply's first itemCounts entry.
            Assert.Equal(string.Format(LocalizationManager.GetCommonWord("GeiHeroPiece"), name, reply["itemCounts"][0]), play.Label("Lab_Des"));
            // The bag slot at the reply's b_index now holds the reply's item_count.
            Assert.Equal((int)drawn["item_count"], PlayerData.GetCountByBindex((int)drawn["b_index"]));
            Assert.Equal(gold, PlayerData.RoleData.gold); // the guest's first single draw is free
            Assert.Equal(PlayerData.RoleData.gold.ToString(), play.Label("Lab_gold_gold20"));

            // Precondition: fewer than 2500 ingots, so the ten-draw on btn_bf3 is refused with a
            // word containing 2500 and nothing is charged.
            Assert.True(ingot < 2500);
            play.Click("LotteryPanel.OnClickBf:btn_bf3");
            Assert.True(play.Says("2500"));
            Assert.Equal(ingot, PlayerData.Ingot);
            // Only the single draw was sent, with type 1.
            Assert.Equal(new[] { 1 }, Sent("Lottery").Select(r => (int)r["type"]));
        }
    }

    [Fact]
    public void ATenDrawSendsTheTenDrawTypeAndShowsTheTenRewardsOfTheReply()
    {
        // The ten-draw answer: ten rewards (the reply file holds one single-draw reward), and ingots for it.
        string replies = Play.Replies(("Login.json", j => j["role"]["gold_bond"] = 3000), ("Lottery.json", j =>
        {
            // Builds ten rewards by cloning the reply's first reward. Even positions keep that
            // reward's item_id and odd positions take the first item's id, parsed from its string.
            // Counts run 1 to 10, so each card shows a distinct count.
            var rewards = new JsonArray();
            for (int i = 0; i < 10; i++)
            {
                JsonNode r = j["rewards"][0].DeepClone();
                r["item_id"] = i % 2 == 0 ? (int)r["item_id"] : int.Parse((string)j["items"][0]["item_id"]);
                r["count"] = i + 1;
                rewards.Add(r);
            }
            j["rewards"] = rewards;
        }));
        using (var play = new Play(replies))
        {
            play.EnterTown();
            GameUIManager.Show(EmMainUIBtnFuncType.Lottery);
            play.Host.Frames(10);
            // Ltf is the ten-card view that belongs to the lottery panel.
            LotteryTenFa ten = play.Shown<LotteryPanel>().Ltf;
            int ingot = PlayerData.Ingot;
            play.Click("LotteryPanel.OnClickBf:btn_bf3");
            // Two_btn becomes active once every card has been shown.
            Assert.True(play.Host.WaitUntil(() => ten.Two_btn.activeInHierarchy), "the ten cards do not all show");
            Assert.Equal(new[] { 3 }, Sent("Lottery").Select(r => (int)r["type"]));
            // The rewards are read back from the modified file in this test's directory, not from
            // the shipped reply.
            JsonArray replied = JsonNode.Parse(File.ReadAllText(Path.Combine(replies, "Lottery.json")))["rewards"].AsArray();
            for (int i = 0; i < 10; i++)
            {
                LotteryTenFaControll card = ten.Ltfc[i];
                var prop = ConfigManager.GetConfig<PropConfigItem>((int)replied[i]["item_id"]);
                Assert.True(card.gameObject.activeInHierarchy);
                Assert.Equal(replied[i]["count"].ToString(), card.Lab_count.text);
                Assert.Equal(prop.Icon, card.Spr_icon.spriteName);
                // Cards whose config ID starts with 4200 use the "framepis" frame; all others use
                // "frame" followed by their grade.
                Assert.Equal(prop.ID.StartsWith("4200") ? "framepis" : "frame" + prop.Grade, card.Spr_frame.spriteName);
            }
            Assert.Equal(ingot - 2500, PlayerData.Ingot);
        }
        Directory.Delete(replies, true);
    }

    [Fact]
    public void APaidIngotDrawChargesTheReplyRaisesTheRatioMeterAndAgainRepeatsIt()
    {
        // goldLastTime and specialRatio are set in the login reply so the paid draw starts from a
        // ratio of 600; the Lottery reply's gold_b2 of 280 is the charge.
        string replies = Play.Replies(("Login.json", j => { j["lottery_info"]["goldLastTime"] = 1000; j["lottery_info"]["specialRatio"] = 600; }),
            ("Lottery.json", j => j["gold_b2"] = 280));
        using (var play = new Play(replies))
        {
            play.EnterTown();
            GameUIManager.Show(EmMainUIBtnFuncType.Lottery);
            play.Host.Frames(10);
            LotteryPanel panel = play.Shown<LotteryPanel>();
            int ingot = PlayerData.Ingot;
            play.Click("LotteryPanel.OnClickBf:btn_bf2");
            // The charge taken is the reply's gold_b2 (280), not a price from the client.
            Assert.True(play.Host.WaitUntil(() => PlayerData.Ingot == ingot - 280), "the draw was not charged");
            Assert.Equal("280", panel.Lof.Lab_jiage.text);
            // After the paid draw the second of the two gold sprites is shown and the first is
            // hidden.
            Assert.True(panel.Lof.Spr_gold_gold2[1].activeSelf && !panel.Lof.Spr_gold_gold2[0].activeSelf);
            // A reward that is no hero raises the ratio by 300: (600 + 300) / 300 = step 3 of the meter.
            Assert.Equal("10%", panel.Lab_cgl.text);

            // Again repeats the same paid draw, so the total charge is 2 × 280 = 560 and the ratio
            // rises to 1200, step 4, shown as 15%.
            play.Click("LotteryPanel.OneFaAgain");
            Assert.True(play.Host.WaitUntil(() => PlayerData.Ingot == ingot - 560), "again did not draw");
            // Both draws are posted with type 2.
            Assert.Equal(new[] { 2, 2 }, Sent("Lottery").Select(r => (int)r["type"]));
            Assert.Equal("15%", panel.Lab_cgl.text);
        }
        Directory.Delete(replies, true);
    }

    [Fact]
    public void ADrawnHeroShowsWithItsStarsAndJoinsTheHeroesOrBecomesPiecesWhenTheReplyHasNoHero()
    {
        const int hero = 4200003;
        // Three cases: a new hero with items in the reply; an already held hero (the generals list
        // is empty) with items; and an already held hero with no items.
        foreach (var (isNew, items) in new[] { (true, true), (false, true), (false, false) })
        {
            string replies = Play.Replies(("Lottery.json", j =>
            {
                // The first reward is turned into a hero with this id, both in rewards and in
                // generals.
                j["rewards"][0]["is_general"] = 1;
                j["rewards"][0]["item_id"] = hero;
                j["generals"][0]["general_id"] = hero;
                if (!isNew) j["generals"] = new JsonArray();
                if (!items) j["items"] = null; // pieces with no item in the reply: none counted
            }));
            using (var play = new Play(replies))
            {
                play.EnterTown();
                GameUIManager.Show(EmMainUIBtnFuncType.Lottery);
                play.Host.Frames(10);
                // Precondition: the player does not have the hero before drawing.
                Assert.Null(PlayerData.GetRedHero(hero));
                LotteryPanel panel = play.Shown<LotteryPanel>();
                play.Click("LotteryPanel.OnClickBf:btn_bf1");
                // Lbw is the hero result view; it replaces the ordinary result view Lof, which
                // stays hidden.
                Assert.True(play.Host.WaitUntil(() => panel.Lbw.gameObject.activeInHierarchy), "the drawn hero does not show");
                ModelConfigItem model = ConfigManager.GetConfig<ModelConfigItem>(hero);
                Assert.Equal(model.Name, panel.Lbw.Name.text);
                // One active star object is shown for each star in the model config.
                Assert.Equal(model.Star, panel.Lbw.Stars.Count(s => s.activeSelf));
                Assert.False(panel.Lof.gameObject.activeSelf);
                // The hero joins the player only when the reply's generals list holds it.
                Assert.Equal(isNew, PlayerData.GetRedHero(hero) != null);
                // The tip label is enabled only when the hero is turned into pieces.
                Assert.Equal(!isNew, panel.Lbw.Lab_tip.enabled);
                // The piece count is 0 for a new hero or a reply without items; otherwise it is
                // the reply's first itemCounts entry. Either way it is followed by the "個" suffix.
                Assert.Contains((isNew || !items ? 0 : (int)Play.Reply("Lottery")["itemCounts"][0]) + "個", panel.Lbw.Lab_tip.text);
            }
            Directory.Delete(replies, true);
        }
    }

    [Fact]
    public void TheFirstRechargeEventShowsItsDatesAndRewardAndClaimingItPaysTheReplyOnceRecharged()
    {
        // not recharged (the shipped event info, first_charge 0): the claim button is greyed and takes no tap
        using (var play = new Play())
        {
            play.EnterTown();
            play.Click("TownMainUIPanel2.OnBrtClickPremierRecharge");
            // While the player has not recharged, the claim button's sprite is greyed and
            // Host.Click reports the tap as not taken.
            Assert.True(play.Shown<PremierRecharge>().Brt[0].GetComponent<UISprite>().Greyed);
            Assert.False(play.Host.Click("PremierRecharge.OnBrtClickGetReward"));
            play.Host.Frames(30);
            // No claim request was posted during those thirty frames.
            Assert.Empty(Sent("GetBussinessReward"));
        }
        using (var play = new Play(Play.Replies(("GetBussinessInfo.json", j => j["first_charge"] = 1))))
        {
            play.EnterTown(); // the sign-in fetches the event (GetConfigBussinessData) and the player's first_charge 1: recharged, not yet claimed
            play.Click("TownMainUIPanel2.OnBrtClickPremierRecharge");
            PremierRecharge panel = play.Shown<PremierRecharge>();
            // w builds the panel's localized word key from its number.
            Func<int, string> w = i => Play.Word("PremierRecharge.cs_" + i);
            // The period label is built from numbers and the cs_4 to cs_9 words, with a dash
            // between start and end.
            Assert.Equal("2025 " + w(4) + " 01 " + w(5) + " 01 " + w(6) + "   -  2033 " + w(7) + " 05 " + w(8) + " 18 " + w(9) + " ", panel.Time.text);
            // The reward count is shown as 2.5 followed by the localized "wan" word.
            Assert.Equal("2.5" + LocalizationManager.GetShowWord("wan"), panel.Enfant.Count[0].text);
            // The effect is active while a claim is waiting.
            Assert.True(panel.Effect.activeSelf);

            int gold = PlayerData.Gold;
            play.Click("PremierRecharge.OnBrtClickGetReward");
            Assert.True(play.Says(w(10), 3000), "the reward was not claimed");
            JsonNode claim = Sent("GetBussinessReward").Single();
            Assert.Equal("1601", (string)claim["bussiness_id"]);
            Assert.Equal(16, (int)claim["type"]);
            // Gold rises by the reply's reward.gold.
            Assert.Equal(gold + (int)Play.Reply("GetBussinessReward")["reward"]["gold"], PlayerData.Gold);
            // After the claim, the claimed button Brt[1] is shown, and the claim button and the
            // effect are hidden.
            Assert.True(panel.Brt[1].activeSelf && !panel.Brt[0].activeSelf && !panel.Effect.activeSelf);
            // The locally stored event info under "type1_4" now records first_charge as 2.
            Assert.Contains("\"first_charge\":2", LocalStoreData.SOperator.GetString("type1_4"));
        }
    }

    [Fact]
    public void FastBuyIsCappedByTheIngotsAndBuysTheConfiguredShopItem()
    {
        using (var play = new Play())
        {
            play.EnterTown();
            FastShopConfigItem item = ConfigManager.GetConfig<FastShopConfigItem>(3200001);
            AppRoot.GetInstance<GameUIManager>().ShowFastBuyShow(3200001, 0, 1);
            play.Host.Frames(10);
            Assert.Equal(ConfigManager.GetConfig<PropConfigItem>(3200001).Name, play.Label("LabName"));
            // The panel opens at a count of one, so the cost equals one SingleIgnot.
            Assert.Equal(item.SingleIgnot.ToString(), play.Label("LabCost"));
            play.Click("ShopFastBuyPanel.OnClickAdd");
            Assert.Equal("2", play.Label("LabNum"));
            Assert.Equal((2 * item.SingleIgnot).ToString(), play.Label("LabCost"));
            // The maximum is the ingots divided by the unit price (integer division), capped at
            // 99: for example 250 ingots at 20 each give 12.
            int most = Math.Min(99, PlayerData.Ingot / item.SingleIgnot);
            play.Click("ShopFastBuyPanel.OnClickMax");
            Assert.Equal(most.ToString(), play.Label("LabNum"));
            Assert.Equal((most * item.SingleIgnot).ToString(), play.Label("LabCost"));

            play.Click("ShopFastBuyPanel.FastBuyTure");
            // Confirming posts one GetbuyShopItem built from the fast-shop config's ShopID and
            // TagsID, with the chosen count.
            JsonNode buy = Sent("GetbuyShopItem").Single();
            Assert.Equal(item.ShopID, (int)buy["shop_id"]);
            Assert.Equal(item.TagsID, (int)buy["tag_id"]);
            Assert.Equal(most, (int)buy["count"]);
        }
    }

    [Fact]
    public void VipRewardsNeedTheLevelBelowClaimedFirst()
    {
        string replies = Play.Replies(("Login.json", j => j["vip_level"] = 2));
        using (var play = new Play(replies))
        {
            play.EnterTown();
            GameUIManager.Show(EmMainUIBtnFuncType.VipUi);
            play.Host.Frames(20);
            // The privilege tab opens on the player's level, 2, so its description is shown.
            play.Click("VipPanel2.ChangeTypeShow:Btn_chongzhi_tq");
            var level2 = ConfigManager.GetConfig<VipDataConfigItem>(2);
            Assert.Equal(level2.VipDes, play.Label("Lab_des"));
            play.Click("VipPanel2.OnClickLingqu:Btn_lq");
            // Claiming level 2 while level 1 is unclaimed is refused with cs_8.
            Assert.True(play.Says(Play.Word("VipPanel2.cs_8")));

            play.Click("VipPanel2.OnClickBtnLeft:Btn_left");
            Assert.Equal(ConfigManager.GetConfig<VipDataConfigItem>(1).VipDes, play.Label("Lab_des"));
            int ingot = PlayerData.Ingot;
            play.Click("VipPanel2.OnClickLingqu:Btn_lq");
            // Success shows cs_9.
            Assert.True(play.Says(Play.Word("VipPanel2.cs_9"), 3000), "the reward was not fetched");
            JsonNode reply = Play.Reply("FetchVipLevelReward");
            // Ingots rise by the reply's goldb2, and the first reply item lands at its b_index.
            Assert.Equal(ingot + (int)reply["goldb2"], PlayerData.Ingot);
            Assert.Equal((int)reply["items"][0]["item_count"], PlayerData.GetCountByBindex((int)reply["items"][0]["b_index"]));
            // The claim button's first sprite switches to Vip2_35 once the level is claimed.
            Assert.Equal("Vip2_35", GameHost.FindShown("Btn_lq").GetComponents<Component>().OfType<UISprite>().First().spriteName);

            play.Click("VipPanel2.OnClickBtnRight:Btn_right");
            play.Click("VipPanel2.OnClickLingqu:Btn_lq");
            // With level 1 claimed, level 2's claim is accepted and 2 appears in
            // Fetched_Info.fetched, which the constructor had cleared.
            Assert.True(play.Host.WaitUntil(() => CacheData.Fetched_Info.fetched.Contains(2)), "level 2 was refused after level 1");
        }
        Directory.Delete(replies, true);
    }

    [Fact]
    public void RechargeListsTheStoreItemsAndAnUnpaidPurchaseLeavesTheIngots()
    {
        using (var play = new Play())
        {
            JsonNode offer = Play.Reply("GetChargeInfo")["info"][0];
            // The platform price for the first offered shop_id is set before entering the town, so
            // the store row shows it.
            Platform.PlatformSdk.ShopPrices[(string)offer["shop_id"]] = "120.00";
            play.EnterTown();
            GameUIManager.Show(EmMainUIBtnFuncType.VipUi);
            // Finds the active VipControll whose shop info matches the offer; the store list fills
            // in later, so the test polls for it.
            Func<VipControll> offered = () => EngineHost.AllObjects.Where(o => o != null && o.activeInHierarchy)
                .SelectMany(o => o.GetComponents<Component>().OfType<VipControll>())
                .FirstOrDefault(v => v.M_shopinfo != null && v.M_shopinfo.shop_id == (string)offer["shop_id"]);
            Assert.True(play.Host.WaitUntil(() => offered() != null), "the store list does not show");
            VipControll row = offered();
            Assert.Equal((string)offer["name"], row.lab_name.text);
            // The platform's "120.00" is shown as "120".
            Assert.Equal("120", row.Lab_cost.text);
            Assert.Equal((string)offer["des_first"], row.Lab_des.text);
            int ingot = PlayerData.Ingot;

            play.Click("VipPanel2.OnClickProp:" + row.name);
            // The tap reaches the platform; each recorded purchase starts with its shop id.
            Assert.True(play.Host.WaitUntil(() => Platform.PlatformSdk.Purchases.Count == 1), "no purchase reached the platform");
            Assert.Equal((string)offer["shop_id"], Platform.PlatformSdk.Purchases[0][0]);
            play.Host.Frames(20);
            // An unpaid purchase leaves the ingots unchanged and shows no success word.
            Assert.Equal(ingot, PlayerData.Ingot);
            Assert.False(play.Says(LocalizationManager.GetShowWord("BugGold2Success")));

            // With purchases now paid, a second tap on the same row shows the success word; if the
            // click is not taken, the message is the host's screen dump.
            Platform.PlatformSdk.PurchasesArePaid = true;
            Assert.True(play.Host.Click("VipPanel2.OnClickProp:" + row.name), play.Host.Show());
            Assert.True(play.Says(LocalizationManager.GetShowWord("BugGold2Success"), 3000), "a paid purchase shows no word");
        }
    }
}
