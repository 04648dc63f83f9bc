/*
 * Drives the world boss screen. ShowInfo requests the boss init data. The callback stores the
 * data, picks the BossLeave or BossCome state from init.leave, and starts a one-second countdown;
 * while the boss is present it also starts a ten-second refresh that repeats the request.
 * ShowState then lays out the widgets. BossStateEffect counts down the server-given second
 * counters inside WBInitData, updates the timers and HP bar, and re-requests data when a countdown
 * runs out. Click handlers throttle by frame count and open sub-views through GameUIManager;
 * inspiring charges 10 ingots only after a successful reply.
 */
using UnityEngine;
using System;
using GameData;
using System.Collections.Generic;

/// <summary>
/// 世界BOSS参加画面制御スクリプト(とりあえず世界BOSS閲覧画面としていかしています)
/// </summary>
public class WroldBossUIPanel : PopUIPanel
{
    /// <summary>
    /// BOSS画像
    /// </summary>
    public UITexture BossPicture;

    /// <summary>
    /// BOSS撤退後のBOSS画像
    /// </summary>
    public UITexture BossPicture_2;

    /// <summary>
    /// ローリング広告オブジェクト
    /// </summary>
    public GameObject RollingObj;

    /// <summary>
    /// BOSS名表示用
    /// </summary>
    public UILabel WorldBossName;

    /// <summary>
    /// 状態変更カウント表示用
    /// </summary>
    public UILabel BossStateCountDonwText;

    /// <summary>
    /// 前回BOSSを倒したプレイヤー表示用
    /// </summary>
    public UILabel LastBossKiller;

    /// <summary>
    /// 「BOSS来るまで」ｵｰr「BOSS去るまで」
    /// </summary>
    public UILabel BossStateDes;

    /// <summary>
    /// 体力ｽﾗｲﾀﾞｰの体力の数値
    /// </summary>
    public UILabel BossBlood;

    /// <summary>
    /// 本日残り戦闘時間表示文字
    /// </summary>
    public UILabel TodayLeftTimes;

    /// <summary>
    /// 本日挑戦クールタイム表示文字
    /// </summary>
    public UILabel ChallengeCoolTimes;

    /// <summary>
    /// 鼓舞効果パーセント表示用
    /// </summary>
    public UILabel InspireEffectText;

    /// <summary>
    /// [F] 鼓舞　＋無＋
    /// </summary>
    public UILabel InspireSprEffect;

    /// <summary>
    /// 「討伐ﾗﾝｸ」の状態スプライト
    /// </summary>
    public UISprite RankBtnSpr;

    /// <summary>
    /// 「BOSSが来る」偃月刀スプライト
    /// </summary>
    public UISprite BossComeSwordSpr;

    /// <summary>
    /// 「BOSS去るまで」体が透明のスプライト
    /// </summary>
    public UISprite BossLeaveTimeSpr;

    /// <summary>
    /// 体力ｽﾗｲﾀﾞｰｾﾝﾀｰのスプライト
    /// </summary>
    public UISprite BossBloodBarFront;

    /// <summary>
    /// 鼓舞のスプライト
    /// </summary>
    public UISprite InspireSpr;

    /// <summary>
    /// 付属字黄色の盾のｽﾌﾟﾗｲﾄ
    /// </summary>
    public UISprite InspireSprEffectFrame;

    /// <summary>
    /// 本日挑戦ｸｰﾙﾀｲﾑをあきらめるﾎﾞﾀﾝ
    /// </summary>
    public GameObject ClearTimeButton;

    /// <summary>
    /// 体力ｽﾗｲﾀﾞｰｾﾝﾀｰの煙エフェクト
    /// </summary>
    public GameObject BossBloodEffect;

    /// <summary>
    /// 鼓舞時のエフェクト
    /// </summary>
    public GameObject BossInspireEffect;

    /// <summary>
    /// 体力減少Slider
    /// </summary>
    public UISlider BloodBar;

    /// <summary>
    /// 戦闘歴ボタン
    /// </summary>
    public UIButtonMessage HistroyRecord;

    /// <summary>
    /// 挑戦する
    /// </summary>
    public GameObject Challenge;

    /// <summary>
    /// 討伐ランキング
    /// </summary>
    public UIButtonMessage HarmRank;

    /// <summary>
    /// ルール見る
    /// </summary>
    public UIButtonMessage ViewRule;

    /// <summary>
    /// ワールドBOSS初期情報
    /// </summary>
    public WorldBossInitRes WBInitData;

    /// <summary>
    /// BOSSﾌﾟﾚﾊﾌﾞ
    /// </summary>
    public GameObject BossObj;

    /// <summary>
    /// 当前界面显示状态
    /// </summary>
    WorldBossUIState CurShowState = WorldBossUIState.Defont;

    /// <summary>
    /// BOSS出現開始タイム
    /// </summary>
    DateTime StartTime;

    /// <summary>
    /// BOSS出現終了タイム
    /// </summary>
    DateTime EndTime;

    /// <summary>
    /// 请求查看到达时间，进而获取到冷却时间
    /// </summary>
    DateTime CoolArrivalTime;

    /// <summary>
    /// 残り存在時間
    /// </summary>
    TimeSpan LeftDelta;

    /// <summary>
    /// ボス来るまでの残り時間
    /// </summary>
    TimeSpan ComeDeleta;

    /// <summary>
    /// ボスクールタイムの大団円時間
    /// </summary>
    TimeSpan ArrivaDelta;

    /// <summary>
    /// BOSS武将データ
    /// </summary>
    GameData.RedHeroData curherodata;

    /// <summary>
    /// 1sec BOSS current delta HP 
    /// </summary>
    int deltablood;

    /// <summary>
    /// current bosstotalblood
    /// </summary>
    int curblood;

    /// <summary>
    /// 上一次ｻｰﾊﾞｰから来たランキング情報
    /// </summary>
    List<WorldBossRankResInfo> prelist;

    /// <summary>
    /// 是否启动刷新
    /// </summary>
    bool ifrefreshstart;

    /// <summary>
    /// If Counting Start
    /// </summary>
    bool ifcounttingstart;

    /// <summary>
    /// 鼓舞特技対応数値
    /// </summary>
    Dictionary<string, int> InspireEffectDic = new Dictionary<string, int>
    {
        {"11064", 20 },
        {"11065", 40 },
        {"11066", 60 },
        {"11067", 80 },
        {"11068", 100 },
    };

    /// <summary>
    /// 挑战时间间隔，防止点击挑战按钮量太快
    /// </summary>
    int challengedelta;

    /// <summary>
    /// 冷却时间间隔
    /// </summary>
    int cooltimedelta;

    /// <summary>
    /// 是否开始鼓舞
    /// </summary>
    bool isinspirecool;

    /// <summary>
    /// 現在時間
    /// </summary>
    private DateTime CurTime
    {
        get
        {
            // Reads the device's local clock on each access.
            return DateTime.Now;
        }
    }

    /// <summary>
    /// monobehavior系の機能初期化
    /// </summary>
    public WroldBossUIPanel()
    {

    }

    /// <summary>
    /// 在相关打开操作处，手动打开这个界面
    /// </summary>
    public void ShowInfo()
    {
        // Only sends the request; the timers and the layout are set up in the response callback.
        GetBossInfo();
    }


    /// <summary>
    /// 获取BOSS信息
    /// </summary>
    private void GetBossInfo()
    {
        var network = AppRoot.GetInstance<NetworkManager>();
        // The request runs as a coroutine on this panel, so Unity stops it if this GameObject is
        // deactivated or destroyed.
        StartCoroutine(network.GetWorldBossInit(OnGetWorldBossInitSuccess));
    }

    /// <summary>
    /// 获取BOSS信息成功，分析数据
    /// </summary>
    /// <param name="obj"></param>
    private void OnGetWorldBossInitSuccess(WorldBossInitRes obj)
    {
        // On a null response nothing is stored, but ShowState still runs with whatever state was
        // current.
        if (obj != null)
        {
            CacheData cache = AppRoot.GetInstance<CacheData>();
            // Shared through CacheData as well as kept on this panel.
            cache.WBInitData = obj;
            WBInitData = obj;

            // init.leave is counted down once per second by BossStateEffect, so it holds the
            // seconds the boss remains. Zero or less means the boss has gone, and only the
            // one-second countdown toward init.time runs.
            if (obj.init.leave <= 0)
            {
                CurShowState = WorldBossUIState.BossLeave;
                BossLeftTimeCounting();
            }
            else
            {
                //開始BOSS表示変更処理プロセス
                BossRefreshCounting();
                // Both starters are guarded by flags, so the repeat responses arriving every ten
                // seconds do not stack extra invokes.
                BossLeftTimeCounting();
                // The state is set after the timers start, but before ShowState reads it below.
                CurShowState = WorldBossUIState.BossCome;
            }
            // deltablood is one hundredth of the HP drop since curblood, using integer division.
            // E.g. curblood 50000 and hp 49000 give 10 per tick, and a drop of 150 gives 1; no
            // drop gives 0.
            if (curblood - obj.init.boss.hp > 0)
            {
                deltablood = (curblood - obj.init.boss.hp) / 100;
            }
            else
            {
                deltablood = 0;
            }
            // Looks up the boss's hero data by the general_id in the response.
            curherodata = PlayerData.GetRedHero(WBInitData.init.boss.general_id);
        }

        ShowState(CurShowState);
    }


    /// <summary>
    /// UIの表示状態片のﾒｿｯﾄﾞ
    /// </summary>
    /// <param name="showstate"></param>
    private void ShowState(WorldBossUIState showstate)
    {
        // Only BossLeave and BossCome change widgets here. The Fighting, PreFight and BossRule
        // cases do nothing; the click handlers pass those states to
        // GameUIManager.ShowWorldBossUpper.
        switch (showstate)
        {
            //缺省的状态
            case WorldBossUIState.Defont:
                break;

            //BOSS撤退後の状態(ｸｰﾙﾀｲﾑ後)
            case WorldBossUIState.BossLeave:
                //BOSSの状態と体力
                BossBlood.text = string.Empty;

                //BOSS倒した人
                if (WBInitData.init.killer == null)
                {
                    // With no killer in the response, a localized fallback name is shown inside an
                    // NGUI colour tag.
                    LastBossKiller.text = "前回BOSSを倒したプレイヤー：[ff0000]" + LocalizationManager.Instance.GATData.Get("WroldBossUIPanel.cs_2") + string.Empty;
                }
                else
                {
                    LastBossKiller.text = "前回BOSSを倒したプレイヤー：" + WBInitData.init.killer;
                }
                BossStateDes.text = "左慈が去るまで後:";

                //BtnSpr
                RankBtnSpr.spriteName = string.Empty + LocalizationManager.Instance.GATData.Get("WroldBossUIPanel.cs_1") + "：" + LocalizationManager.Instance.GATData.Get("WroldBossUIPanel.cs_2") + "1_0007_" + LocalizationManager.Instance.GATData.Get("WroldBossUIPanel.cs_3") + "269_0004_" + LocalizationManager.Instance.GATData.Get("WroldBossUIPanel.cs_4") + "--" + LocalizationManager.Instance.GATData.Get("WroldBossUIPanel.cs_5") + "-" + LocalizationManager.Instance.GATData.Get("WroldBossUIPanel.cs_6") + "：" + LocalizationManager.Instance.GATData.Get("WroldBossUIPanel.cs_7") + "-3";

                WorldBossName.text = string.Empty;
                // Leave layout hides the HP bar, sword sprite, live boss picture, rolling ads and
                // challenge button, and shows the transparent-body sprite and the after-leave
                // picture.
                BloodBar.gameObject.SetActive(false);
                BossComeSwordSpr.gameObject.SetActive(false);
                BossLeaveTimeSpr.gameObject.SetActive(true);
                BossPicture.gameObject.SetActive(false);
                BossPicture_2.gameObject.SetActive(true);
                RollingObj.SetActive(false);
                Challenge.SetActive(false);

                break;

            //BOSS来るまえの状態(クールタイム中も)
            case WorldBossUIState.BossCome:
                // Come layout clears the killer line and shows the localized state text and boss
                // name.
                BossStateDes.text = string.Empty + LocalizationManager.Instance.GATData.Get("WroldBossUIPanel.cs_11");
                LastBossKiller.text = string.Empty;
                WorldBossName.text = string.Empty + LocalizationManager.Instance.GATData.Get("WroldBossUIPanel.cs_12") + " ";
                BloodBar.gameObject.SetActive(true);

                // When a cooldown is running and attempts remain, the attempts label moves left to
                // make room for the clear-cooldown button. Otherwise the label sits further right,
                // the cooldown text is blanked and the button is hidden.
                if (WBInitData.init.coolTime > 0 && WBInitData.init.times > 0)
                {
                    TodayLeftTimes.transform.localPosition = new Vector3(260, -2698, -5);
                    ClearTimeButton.gameObject.SetActive(true);
                }
                else
                {
                    TodayLeftTimes.transform.localPosition = new Vector3(385, -2698, -5);
                    ChallengeCoolTimes.text = string.Empty;
                    ClearTimeButton.gameObject.SetActive(false);
                }

                // Remaining attempts for today, appended after a localized prefix.
                TodayLeftTimes.text = string.Empty + LocalizationManager.Instance.GATData.Get("WroldBossUIPanel.cs_13") + WBInitData.init.times;
                //SprBtn
                RankBtnSpr.spriteName = string.Empty + LocalizationManager.Instance.GATData.Get("WroldBossUIPanel.cs_8") + "：" + LocalizationManager.Instance.GATData.Get("WroldBossUIPanel.cs_9") + "1_0007_" + LocalizationManager.Instance.GATData.Get("WroldBossUIPanel.cs_10") + "269_0004_" + LocalizationManager.Instance.GATData.Get("WroldBossUIPanel.cs_11") + "--" + LocalizationManager.Instance.GATData.Get("WroldBossUIPanel.cs_12") + "-" + LocalizationManager.Instance.GATData.Get("WroldBossUIPanel.cs_13") + "：" + LocalizationManager.Instance.GATData.Get("WroldBossUIPanel.cs_14") + "-4";
                BossComeSwordSpr.gameObject.SetActive(true);
                BossLeaveTimeSpr.gameObject.SetActive(false);
                BossPicture.gameObject.SetActive(true);
                BossPicture_2.gameObject.SetActive(false);

                // Rebuilds the inspire labels from buff_id each time this layout runs, including
                // every ten-second refresh.
                InspireEffect();
                RollingObj.SetActive(true);
                Challenge.SetActive(true);

                break;

            //BOSS挑戦中の状態（戦闘歴ﾎﾞﾀﾝとして）クールタイムではない＆討伐ﾗﾝｷﾝｸBoxを持ってきた時
            case WorldBossUIState.Fighting:
                break;

            //BOSS出現前(出現してからﾗﾝｷﾝｸBoxをクリックした時)
            case WorldBossUIState.PreFight:
                break;

            //ルール見る
            case WorldBossUIState.BossRule:
                break;
        }

    }


    /// <summary>
    /// 偃月刀スプライト等を刷新させるため、リクエストを送る１０秒間に一回
    /// </summary>
    public void BossRefreshCounting()
    {
        if (!ifrefreshstart)
        {
            ifrefreshstart = true;
            // InvokeRepeating calls GetBossInfo by name after 10 seconds and then every 10
            // seconds; Unity finds the method even though it is private.
            InvokeRepeating("GetBossInfo", 10, 10);
        }
    }


    /// <summary>
    /// BOSS状態残り時間カウント開始
    /// </summary>
    public void BossLeftTimeCounting()
    {
        if (!ifcounttingstart)
        {
            ifcounttingstart = true;
            // The first tick runs immediately (delay 0), then once per second until ClearUI
            // cancels it.
            InvokeRepeating("BossStateEffect", 0, 1);
        }
    }

    /// <summary>
    /// BOSS状態演出処理用
    /// </summary>
    public void BossStateEffect()
    {
        // Each tick rebuilds the spans from the counters in WBInitData, which this method
        // decrements at its end; a new response overwrites them with server values. In the leave
        // state only ComeDeleta is rebuilt, and in the come state only the cooldown and leave
        // spans.
        if (CurShowState == WorldBossUIState.BossLeave)
        {
            ComeDeleta = new TimeSpan(0, 0, WBInitData.init.time);
        }
        else
        {
            ArrivaDelta = new TimeSpan(0, 0, WBInitData.init.coolTime);
            LeftDelta = new TimeSpan(0, 0, WBInitData.init.leave);
        }


        //来る演出
        if (ComeDeleta.TotalSeconds > 0)
        {
            // Hours, minutes and seconds until the boss comes, each followed by a localized unit.
            // TimeSpan.Hours drops whole days.
            BossStateCountDonwText.text = ComeDeleta.Hours + LocalizationManager.Instance.GATData.Get("WroldBossUIPanel.cs_19")
                                          + ComeDeleta.Minutes + LocalizationManager.Instance.GATData.Get("WroldBossUIPanel.cs_20")
                                          + ComeDeleta.Seconds + LocalizationManager.Instance.GATData.Get("WroldBossUIPanel.cs_21");
        }
        //来てから撤退する時
        else
        {
            // Once the arrival countdown is at or below zero in the leave state, the data is
            // requested again on every tick until a response switches the state.
            if(CurShowState == WorldBossUIState.BossLeave)
                GetBossInfo();
        }

        //去有
        if (LeftDelta.TotalSeconds > 0)
        {
            // Written after the arrival text, so when both spans are positive this leave countdown
            // is what shows.
            BossStateCountDonwText.text = LeftDelta.Hours + LocalizationManager.Instance.GATData.Get("WroldBossUIPanel.cs_22")
                                          + LeftDelta.Minutes + LocalizationManager.Instance.GATData.Get("WroldBossUIPanel.cs_23")
                                          + LeftDelta.Seconds + LocalizationManager.Instance.GATData.Get("WroldBossUIPanel.cs_24");

            //BOSS血量表示(セカンドに対応する偃月刀が1000というに一つが表示されています)
            WBInitData.init.boss.hp -= deltablood; //減算1s内
            // The bar and label subtract deltablood once more on top of the decrement above. E.g.
            // hp 1000 after the decrement, deltablood 10 and max_hp 2000 give slider 0.495 and
            // label 990/2000. The float casts keep the ratio from truncating to 0.
            BloodBar.sliderValue = (float)(WBInitData.init.boss.hp - deltablood) / (float)WBInitData.init.boss.max_hp;
            // The smoke effect is placed at the front sprite's x scale, used as a local x
            // position, so it sits at the bar's current end.
            BossBloodEffect.transform.localPosition = new Vector3(BossBloodBarFront.transform.localScale.x, 0, -5);
            BossBlood.text = (WBInitData.init.boss.hp - deltablood).ToString() + "/" + WBInitData.init.boss.max_hp.ToString();

            //クールタイム計算時間(冷却中気ではない)
            if (ArrivaDelta.TotalSeconds > 0 && WBInitData.init.times > 0)
            {
                // Cooldown shown as minutes:seconds with no zero padding, e.g. 65 seconds gives
                // 1:5; hours are dropped.
                ChallengeCoolTimes.text = string.Empty + LocalizationManager.Instance.GATData.Get("WroldBossUIPanel.cs_25") + string.Empty + LocalizationManager.Instance.GATData.Get("WroldBossUIPanel.cs_15") + string.Empty + ArrivaDelta.Minutes + ":" + ArrivaDelta.Seconds;
            }

        }
        else
        {
            //去有时更新Boss信息
            if (CurShowState == WorldBossUIState.BossCome)
                GetBossInfo();
        }

        //秒刷新
        WBInitData.init.coolTime--;
        // These counters keep falling below zero between responses; the checks above only test
        // whether a span is positive.
        WBInitData.init.leave--;
        WBInitData.init.time--;
    }


    /// <summary>
    /// 鼓舞効果を適応する
    /// </summary>
    public void InspireEffect()
    {
        // With no buff ID, the no-effect frame and text show. An ID missing from InspireEffectDic
        // shows 0%.
        if (WBInitData != null && WBInitData.init != null && !string.IsNullOrEmpty(WBInitData.init.buff_id))
        {
            InspireSprEffect.text = string.Empty + LocalizationManager.Instance.GATData.Get("WroldBossUIPanel.cs_26") + string.Empty;
            InspireSprEffectFrame.spriteName = "wbosse_ffectframe";

            int inspireeffect = 0;
            if (InspireEffectDic.ContainsKey(WBInitData.init.buff_id))
            {
                // E.g. buff_id 11066 maps to 60, shown as 60%.
                inspireeffect = InspireEffectDic[WBInitData.init.buff_id];
            }

            InspireEffectText.text = inspireeffect + "%";
        }
        else
        {
            InspireSprEffect.text = string.Empty + LocalizationManager.Instance.GATData.Get("WroldBossUIPanel.cs_27") + string.Empty;
            InspireSprEffectFrame.spriteName = "wboss_noeffectframe";
            InspireEffectText.text = string.Empty;
        }
    }

    /// <summary>
    /// 討伐ﾗﾝｷﾝｸの画面の処理プロセス
    /// </summary>
    /// <param name="sender"></param>
    public void ViewRankClick(GameObject sender)
    {
        GameUIManager game = AppRoot.GetInstance<GameUIManager>();

        // Before the boss returns, the ranking opens as PreFight; while the boss is present, it
        // opens as Fighting.
        if (CurShowState == WorldBossUIState.BossLeave)
        {
            game.ShowWorldBossUpper(WorldBossUIState.PreFight, null);
        }
        else
        {
            game.ShowWorldBossUpper(WorldBossUIState.Fighting, null);
        }
    }

    /// <summary>
    /// 規則表示する
    /// </summary>
    /// <param name="sender"></param>
    public void ViewRuleClick(GameObject sender)
    {
        GameUIManager game = AppRoot.GetInstance<GameUIManager>();
        game.ShowWorldBossUpper(WorldBossUIState.BossRule, null);
    }

    /// <summary>
    /// 消除挑战冷却时间Click
    /// </summary>
    /// <param name="sender"></param>
    public void ClearWBCoolTimeClick(GameObject sender)
    {
        // Ignores clicks within 30 frames of the last accepted one.
        if (Time.frameCount - cooltimedelta <= 30)
        {
            return;
        }
        cooltimedelta = Time.frameCount;

        // A cooldown of exactly zero still opens the confirm dialog, here with false;
        // GoToWBChallegeClick opens the same dialog with true.
        if (WBInitData != null && WBInitData.init.coolTime >= 0)
        {
            GameUIManager game = AppRoot.GetInstance<GameUIManager>();
            game.ShowWorldBossUpper(WorldBossUIState.BossComfirm, false);
        }
        else
        {
            GameUIManager game = AppRoot.GetInstance<GameUIManager>();
            // Without init data, a localized message is shown instead.
            game.ShowWord(string.Empty + LocalizationManager.Instance.GATData.Get("WroldBossUIPanel.cs_28"));
        }
    }

    /// <summary>
    /// 計算する時間以外、は真面目に挑戦する(直接割り込むの態勢ではない)
    /// </summary>
    /// <param name="sender"></param>
    public void GoToWBChallegeClick(GameObject sender)
    {
        // Same 30-frame click throttle as the clear-cooldown button, tracked in its own field.
        if (Time.frameCount - challengedelta <= 30)
        {
            return;
        }
        challengedelta = Time.frameCount;
        // With no attempts left, a localized message shows and the cooldown check is skipped.
        if (WBInitData.init.times <= 0)
        {
            GameUIManager game = AppRoot.GetInstance<GameUIManager>();
            game.ShowWord(string.Empty + LocalizationManager.Instance.GATData.Get("WroldBossUIPanel.cs_29"));
            return;
        }
        // During a cooldown the confirm dialog opens instead of the fight.
        if (WBInitData != null && WBInitData.init.coolTime > 0)
        {
            //BOSSｸｰﾙﾀｲﾑ中に挑戦しようととする時に確認する(ｸｰﾙﾀｲﾑ中に速攻買う)
            GameUIManager game = AppRoot.GetInstance<GameUIManager>();
            game.ShowWorldBossUpper(WorldBossUIState.BossComfirm, true);
        }
        else
        {
            //直接挑戦する
            GoToWorldBossChallendge();
        }
    }

    /// <summary>
    ///  世界ボス挑戦する
    /// </summary>
    public void GoToWorldBossChallendge()
    {
        GameUIManager game = AppRoot.GetInstance<GameUIManager>();
        // Opens the plunder screen in Boss mode with no search result and no sender.
        game.ShowPlunder((SerData.PvPSearchRes)null, EmPVPType.Boss, (GameObject)null);
    }

    /// <summary>
    /// Inspireのbtnclick
    /// </summary>
    /// <param name="sender"></param>
    public void InspireClick(GameObject sender)
    {
        // Inspiring needs an attempt left, at least 10 gold_bond and fewer than 5 buffs, checked
        // in that order.
        if (WBInitData.init.times <= 0)
        {
            GameUIManager game = AppRoot.GetInstance<GameUIManager>();
            game.ShowWord(string.Empty + LocalizationManager.Instance.GATData.Get("WroldBossUIPanel.cs_30"));
            return;
        }

        // The 10-ingot check happens before the request, but the 10 ingots are only charged after a
        // successful response.
        if (PlayerData.RoleData.gold_bond < 10)//元宝不足
        {
            // Opens the buy-gold dialog instead of sending the request.
            AppRoot.GetInstance<GameUIManager>().ShowBuyGold2();
            return;
        }
        if (WBInitData != null && WBInitData.init.buffTimes >= 5)
        {
            GameUIManager game = AppRoot.GetInstance<GameUIManager>();
            game.ShowWord("鼓舞の上限に達していますので再度の鼓舞はできません");

            return;
        }

        // isinspirecool blocks a second request for 2 seconds. ResumeInspireCoolTime then clears
        // it and hides the effect, whether or not the reply has arrived.
        if (!isinspirecool)
        {
            isinspirecool = true;
            Invoke("ResumeInspireCoolTime", 2);
            BossInspireEffect.SetActive(true);
            var network = AppRoot.GetInstance<NetworkManager>();
            StartCoroutine(network.GetWorldBossInspire(OnGetWorldBossInspireSuccess));
        }
    }

    /// <summary>
    /// ResumeInspireCoolTime
    /// </summary>
    public void ResumeInspireCoolTime()
    {
        isinspirecool = false;
        // Ends the inspire effect started by InspireClick.
        BossInspireEffect.SetActive(false);
    }

    /// <summary>
    /// BossInspire
    /// </summary>
    /// <param name="obj"></param>
    private void OnGetWorldBossInspireSuccess(WorldBossInspireRes obj)
    {
        if (obj != null && WBInitData != null)
        {
            // Updates the buff count and ID locally instead of re-requesting the init data, then
            // refreshes the labels.
            WBInitData.init.buffTimes += 1;
            WBInitData.init.buff_id = obj.buff_id;
            InspireEffect();
            PlayerCost cost = new PlayerCost();
            cost.Ingot = 10;
            // The 10 ingots are deducted through PlayerData only here, after a non-null reply.
            PlayerData.Cost(cost);
        }
    }

    /// <summary>
    /// ClearUI
    /// </summary>
    private void ClearUI()
    {
        // Resets to Defont and cancels both repeating invokes. Clearing the flags lets
        // BossRefreshCounting and BossLeftTimeCounting schedule again later.
        CurShowState = WorldBossUIState.Defont;

        if (ifrefreshstart)
        {
            ifrefreshstart = false;
            CancelInvoke("GetBossInfo");
        }

        if (ifcounttingstart)
        {
            ifcounttingstart = false;
            CancelInvoke("BossStateEffect");
        }
    }

    /// <summary>
    /// close界面
    /// </summary>
    protected override void OnClose()
    {
        // Shows the main UI before the base close runs.
        ShowMainUI();
        base.OnClose();
    }

}
