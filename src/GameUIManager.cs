/*
 * Opens game screens and dialogs, shows floating text and UI effects, and turns error reports into
 * dialogs. Almost every public Show method starts a coroutine that builds an SUIContainer for a UI
 * name and layer, waits for the base ShowUI or ShowInsTipDialog coroutine to finish, and only then
 * fetches the panel and hands it the caller's data. The static Show dispatcher maps a main-menu
 * button type to one of these openers or to a scene load. The legion flow runs OnLegionClick, then
 * a network request whose reply reaches Init, which writes CacheData and the m_isApply and m_label
 * fields and picks a scene, a sign-up panel or a red message. ShowError sorts messages by their
 * first segment, logs serious ones to a file and can send the player back to login through
 * BadError.
 */
using UnityEngine;
using System;
using System.Text;
using NetFrame.Scripts;
using System.IO;
using System.Collections;
using GameData;
using LitJson;
using System.Collections.Generic;
using System.Linq;
using  Assets.Scripts.Game.Gem.UI.MainUI;
using Assets.Scripts.Game.Gem.UI.ShowInfoUI;


/// <summary>
/// Static helpers such as Show, ShowTipWord, ShowUIEft and AddGuidePanel reach the component
/// through AppRoot.GetInstance&lt;GameUIManager&gt;(), so an instance must be registered there
/// before any of them is called.
/// </summary>
public class GameUIManager : SUIManager
{
    /// <summary>
    /// Prefab cloned once per floating text. The clone must carry a RiseWord component, or it is
    /// destroyed and nothing is shown; while the field is unassigned, every ShowWord overload
    /// returns at once.
    /// </summary>
    public GameObject WordPrefab;
    public int Save = 0;
    /// <summary>
    /// Assigned once in Awake; OnLegionClick and Init start coroutines on it, so the legion flow
    /// depends on Awake having run first.
    /// </summary>
    private NetworkManager m_network;
    /// <summary>
    /// Written by Init from the latest legion reply just before being passed to ShowSignUp, so it
    /// keeps the last reply's value between clicks.
    /// </summary>
    private bool m_isApply = false;
    /// <summary>
    /// True only when the legion's cmd_uid equals the player's uid, as Init decides on each sign-up
    /// reply.
    /// </summary>
    private bool m_label = false;
    private int i = 0;
    /// <summary>
    /// A single container created with the manager and reused by every ShowMainUI call, unlike the
    /// other openers, which build a fresh container on each call.
    /// </summary>
    public SUIContainer MainUic = new SUIContainer<TownMainUIPanel2>("HomeUI", 100);
    //飄字
    public void ShowWord(string msg)
    {
        // Default path shared with the color overload: the text rises from y 140 to y 160 at z
        // -400; Color.green converts implicitly to the Color32 parameter.
        ShowWord(msg, new Vector3(0f, 140f, -400f), new Vector3(0f, 160f, -400f),Color.green);
    }
    public void ShowWord(string msg,Color32 color)
    {
        // Same fixed path as the one-argument overload, only the color comes from the caller;
        // ShowError uses it for red error text.
        ShowWord(msg, new Vector3(0f, 140f, -400f), new Vector3(0f, 160f, -400f),color);
    }

    /// <summary>
    /// Clones WordPrefab and hands message, color and path to its RiseWord; whatever happens to the
    /// clone afterwards is left to RiseWord.PlayMsg.
    /// </summary>
    public void ShowWord(string msg, Vector3 from, Vector3 to,Color32 tempColor)
    {
        if (WordPrefab == null)
        {
            return;
        }

        // Instantiate without a parent puts the clone at the scene root, and its scale is reset to
        // one before playback starts.
        var go = Instantiate(WordPrefab) as GameObject;
        go.transform.localScale = Vector3.one;
        var rw = go.GetComponent<RiseWord>();
        if (rw == null)
        {
            // A clone without RiseWord is removed at once, so a misconfigured prefab leaves no
            // stray object behind.
            UnityEngine.Object.Destroy(go);
            return;
        }

        rw.PlayMsg(msg,tempColor, from, to);
    }
    /// <summary>
    /// Same steps as the four-argument overload, with an extra duration forwarded to
    /// RiseWord.PlayMsg.
    /// </summary>
    public void ShowWord(string msg, Vector3 from, Vector3 to, Color32 tempColor, float time)
    {
        if (WordPrefab == null)
        {
            return;
        }

        var go = Instantiate(WordPrefab) as GameObject;
        go.transform.localScale = Vector3.one;
        var rw = go.GetComponent<RiseWord>();
        if (rw == null)
        {
            UnityEngine.Object.Destroy(go);
            return;
        }

        rw.PlayMsg(msg, tempColor, from, to,time);
    }

    /// <summary>
    /// Returns at once; the story dialog and the follow-up Show(func) both run inside the started
    /// coroutine.
    /// </summary>
    public void StoryShow(DialogStory story, EmMainUIBtnFuncType func)
    {
        StartCoroutine(WaitStoryShow(story, func));
    }
    /// <summary>
    /// Plays an optional story dialog, then dispatches func. With a null story it goes straight to
    /// Show(func); otherwise it opens dialogui at layer 100, starts the story and holds until
    /// playback ends.
    /// </summary>
    public IEnumerator WaitStoryShow(DialogStory story, EmMainUIBtnFuncType func)
    {
        if (story != null)
        {
            var uic = new SUIContainer<StoryDialogPanel>("dialogui", layer: 100);
            yield return StartCoroutine(ShowUI(uic));
            var panel = uic.GetPanel<StoryDialogPanel>();
            panel.Show(story);
            // Yielding 1 makes Unity resume on the next frame, so Playing is polled once per frame
            // and Show(func) runs only after the panel reports it has stopped.
            while (panel.Playing)
            {
                yield return 1;
            }
        }

        // Reached both with and without a story, so a null story still opens the requested
        // feature.
        Show(func);
    }

    //国战大厅显示
    public void ShowMainUI()
    {
        StartCoroutine(WaitShowMainUI());
    }

    /// <summary>
    /// Shows the shared MainUic container; no data is passed to its panel here.
    /// </summary>
    public IEnumerator WaitShowMainUI()
    {
        yield return StartCoroutine(ShowUI(MainUic));
    }
    //返回英雄界面
    public void ShowHeroViewUi(RedHeroData rhd, EmMainUIBtnFuncType ft = EmMainUIBtnFuncType.HeroUI, int nowPage = 0, int save = 0)
    {
        // Defaults open the hero panel on the HeroUI function at page 0 with save 0; the HeroPanel
        // case of Show relies on these defaults.
        StartCoroutine(WaitShowHeroViewUi(rhd, ft, nowPage, save));
    }

    /// <summary>
    /// Data is assigned before ShowInfo, so the panel already holds the hero when ShowInfo reads
    /// the function type, page and save value.
    /// </summary>
    IEnumerator WaitShowHeroViewUi(RedHeroData rhd, EmMainUIBtnFuncType ft, int nowPage = 0,int Save=0)
    {
        var uic = new SUIContainer<HeroPanel>("heroui", layer: 100);
        yield return StartCoroutine(ShowInsTipDialog(uic));
        var propui = uic.GetPanel();
        propui.Data = rhd;
        propui.ShowInfo(ft, nowPage, Save);
    }

    //熔炉界面
    public void ShowSmeltUi( RedHeroData rhd=null)
    {
        StartCoroutine(WaitShowSmeltUi(rhd));
    }

    /// <summary>
    /// rhd may be null and is passed unchanged to SmeltPanel2.Show; the StrenthUI case of Show
    /// passes a hero looked up from PlayerData.
    /// </summary>
    IEnumerator WaitShowSmeltUi(RedHeroData rhd=null)
    {
        var uic = new SUIContainer<SmeltPanel2>("smeltui2", layer: 100);
        yield return StartCoroutine(ShowInsTipDialog(uic));
        var propui = uic.GetPanel();
        propui.Show(rhd);
    }

    //更改主角名字界面
    public void ShowChangeName()
    {
        StartCoroutine(WaitShowChangeName());
    }

    IEnumerator WaitShowChangeName()
    {
        // Uses layer 300, the value the tip and confirm dialogs in this file share, rather than
        // the 100 used by screens such as bagui and heroui.
        var uic = new SUIContainer<ChangeNamePanel>("CardChangeName", layer: 300);
        yield return StartCoroutine(ShowInsTipDialog(uic));
        var propui = uic.GetPanel();
        propui.Show();
    }

    //打开日常驻地物品提示界面
    public void ShowDailymask(IProp data, int index, SUIPanel parent)
    {
        StartCoroutine(WaitShowDailymask(data, index));
    }

    IEnumerator WaitShowDailymask(IProp data, int index)
    {
        var uic = new SUIContainer<DialyMaskPanel>("dailymask", layer: 300);
        yield return StartCoroutine(ShowInsTipDialog(uic));
        var propui = uic.GetPanel();
        // The null check lets a failed panel lookup end the coroutine quietly instead of throwing
        // on ShowInfo.
        if (propui != null)
        {
            propui.ShowInfo(data, index);
        }
    }

    //打开道具提示界面
    public void ShowPropTip(IProp data, ViewBtn btn1 = null, ViewBtn btn2 = null, bool btn3 = false, string lbPiece = "")
    {
        // Optional buttons default to null, btn3 to false and lbPiece to empty; all five values
        // reach PropViewPanel.ShowInfo unchanged.
        StartCoroutine(WaitShowPropTip(data, btn1, btn2, btn3, lbPiece));
    }
    IEnumerator WaitShowPropTip(IProp data, ViewBtn btn1 = null, ViewBtn btn2 = null, bool btn3 = false,  string lbPiece = "")
    {
        var uic = new SUIContainer<PropViewPanel>("propviewui", layer: 300);
        yield return StartCoroutine(ShowInsTipDialog(uic));
        var propui = uic.GetPanel();
        if (propui != null)
        {
            propui.ShowInfo(data, btn1,btn2,btn3,lbPiece);
        }
    }
        //打开装备提示界面
        public void ShowEquipTip(IProp data, ViewBtn btn1 = null, ViewBtn btn2 = null, int compound = 0, int heroLv = 0)
    {
        StartCoroutine(WaitShowEquipTip(data, btn1,btn2,compound, heroLv));
    }
    /// <summary>
    /// Opens the equipment dialog at layer 300 and forwards compound and heroLv untouched to
    /// EquipViewPanel.ShowInfo; compound and heroLv default to 0.
    /// </summary>
    IEnumerator WaitShowEquipTip(IProp data, ViewBtn btn1, ViewBtn  btn2,int compound=0,int heroLv=0)
    {
		if(compound == 15 ||compound==155 || compound == 888 || compound == 999)
		{
			var uic = new SUIContainer<EquipViewPanel>("equipviewui", layer: 300);
			yield return StartCoroutine(ShowInsTipDialog(uic));
			// One more frame passes after the dialog coroutine before the panel is fetched and
			// filled.
			yield return 1;
			var propui = uic.GetPanel<EquipViewPanel>();
			propui.ShowInfo(data, btn1, btn2, compound, heroLv);
		}
		else
		{
			var uic = new SUIContainer<EquipViewPanel>("equipviewui", layer: 300);
            yield return StartCoroutine(ShowInsTipDialog(uic));
            yield return 1;
            var propui = uic.GetPanel<EquipViewPanel>();
            propui.ShowInfo(data, btn1,btn2,compound, heroLv);
		}
    }

    /// <summary>
    /// Generic opener for screens that need no data after showing: it forwards args to ShowUI and
    /// returns without waiting. The Show dispatcher uses it for most of its menu buttons.
    /// </summary>
    public void ShowInsUI<T>(string uiname, int layer, params object[] args) where T : SUIPanel
    {
        var uic = new SUIContainer<T>(uiname, layer: layer);
        StartCoroutine(ShowUI(uic, args));
    }
    /// <summary>
    /// Returns the result of GetPanel&lt;ChatTip&gt;() taken before the ShowUI coroutine is
    /// started; the Daobaozei case of Show calls it and does not use the returned value.
    /// </summary>
    public ChatTip ShowIns<T>(string uiname, int layer, params object[] args) where T : SUIPanel
    {
        var uic = new SUIContainer<T>(uiname, layer: layer);
        var ret = uic.GetPanel<ChatTip>();
        StartCoroutine(ShowUI(uic, args));
        return ret;
    }

    /// <summary>
    /// Used by Show for every building info and level-up button; all of them pass the buildinfoui
    /// name and differ only by building type and the isupgrade flag.
    /// </summary>
    private void OpenBuildUI(string uiname, EmBuildType type, bool isupgrade)
    {
        StartCoroutine(WaitOpenBuildUI(uiname, type, isupgrade));
    }

    IEnumerator WaitOpenBuildUI(string uiname, EmBuildType type, bool isupgrade)
    {
        var uic = new SUIContainer<BuildPanel>(uiname, layer: 100);
        yield return StartCoroutine(ShowUI(uic));
        var panel = uic.GetPanel();
        // InitBuild runs only when a BuildPanel is found after ShowUI has finished.
        if (panel != null)
        {
            panel.InitBuild(type, isupgrade);
        }
    }

    /// <summary>
    /// Static dispatcher from a main-menu button type to a scene load or a UI opener on the
    /// registered instance. Each handled enum value needs its own case: any value not listed throws
    /// ArgumentOutOfRangeException, while None and the empty SpecialBattle case do nothing.
    /// </summary>
    public static void Show(EmMainUIBtnFuncType funcType)
    {
        var ui = AppRoot.GetInstance<GameUIManager>();
        switch (funcType)
        {
            case EmMainUIBtnFuncType.Precious:
                // The two LoadLevel flags vary by case: true,false here and for Jjc, the map and
                // Warcraft; false,false for Def, the town-map switch, Burning and the legion
                // scene.
                GameManager.LoadLevel("Game_Precious", true, false);
                break;
            case EmMainUIBtnFuncType.Jjc:
                GameManager.LoadLevel("Game_Jjc", true, false);
                break;
            case EmMainUIBtnFuncType.None:
                break;
            case EmMainUIBtnFuncType.BagUI:
            // BagUI and BagUIApd fall through to the same bag screen.
            case EmMainUIBtnFuncType.BagUIApd:
                ui.ShowInsUI<TownBagPanel>("bagui", 100);
                break;
            case EmMainUIBtnFuncType.HeroUI:
                ui.ShowInsUI<HeroListPanel>("HeroListui2", 100);
                break;
            case EmMainUIBtnFuncType.ZalrolixUI:
                ui.ShowInsUI<ZalrolixPanel>("jiyingsheui", 100);
                break;
            case EmMainUIBtnFuncType.RevengeUI:
                ui.ShowInsUI<RevengePanel>("revengeui", 100);
                break;
            case EmMainUIBtnFuncType.ToDefSecen:
                GameManager.LoadLevel("Game_Def", false, false);
                break;
            case EmMainUIBtnFuncType.StrenthUI:
                // StrenthUI and HeroPanel look up the same fixed hero id; rhd is declared in this
                // case and assigned again in the HeroPanel case, which is legal because all switch
                // sections share one scope.
                var  rhd = PlayerData.GetRedHero(4999000);
                ui.ShowSmeltUi(rhd);
                break;
            case EmMainUIBtnFuncType.FriendUI:
                ui.ShowInsUI<FriendFindPanel>("friendui", 100);
                break;
            case EmMainUIBtnFuncType.Daily:
                ui.ShowInsUI<NetFrame.Scripts.DailyMaster>("dailyui", 100);
                break;
            case EmMainUIBtnFuncType.MainUI:
                ui.ShowMainUI();
                break;
            case EmMainUIBtnFuncType.EmailUI:
                ui.ShowInsUI<EmailPanel>("emailui", 100);
                break;
            case EmMainUIBtnFuncType.SettingUI:
                ui.ShowInsUI<SettingPanle>("settings", 100);
                break;
            case EmMainUIBtnFuncType.BuyEngryUI://购买体力
                ui.ShowInsUI<BuyEngryUI>("BuyEngryUI", 100);
                break;
            case EmMainUIBtnFuncType.EventsOperators:
                ui.ShowInsUI<EventsOperators>("EventsOperatorsReward", 100);
                break;
            case EmMainUIBtnFuncType.SwitchTownAndMap:
                SwitchSceneAndMap();
                break;
            case EmMainUIBtnFuncType.ToPvPScene:
                // Level gate: at Lv 11 or higher the war rule dialog opens with the PvP search
                // cost; at Lv 10 the NeedPlayerLevel text is formatted with 11 and shown as green
                // floating text.
                if (PlayerData.Lv >= 11)
                {
                    var gui = AppRoot.GetInstance<GameUIManager>();
                    var cost = Const.GetPvPSearchCost();
                    gui.ShowWarRule(cost);
                }
                else
                {
                    var ss = string.Format(LocalizationManager.GetShowWord("NeedPlayerLevel"), 11);
                    ui.ShowWord(ss);
                }
                break;
            case EmMainUIBtnFuncType.BuildBarUI:
                ui.ShowInsUI<BarPanel>("barui", 100);
                break;
            case EmMainUIBtnFuncType.BuildCampUI:
                ui.ShowInsUI<BuildCampPanel>("buildcampui", 100);
                break;
            case EmMainUIBtnFuncType.BuildFoodMakerInfoUI:
                ui.OpenBuildUI("buildinfoui", EmBuildType.FoodMaker, false);
                break;
            case EmMainUIBtnFuncType.BuildCampInfoUI:
                ui.OpenBuildUI("buildinfoui", EmBuildType.Camp, false);
                break;
            case EmMainUIBtnFuncType.BuildCastalInfoUI:
                ui.OpenBuildUI("buildinfoui", EmBuildType.Castle, false);
                break;
            case EmMainUIBtnFuncType.BuildGoldMakerInfoUI:
                ui.OpenBuildUI("buildinfoui", EmBuildType.GoldMaker, false);
                break;
            case EmMainUIBtnFuncType.BuildWallInfoUI:
                ui.OpenBuildUI("buildinfoui", EmBuildType.Wall, false);
                break;
            case EmMainUIBtnFuncType.EmailInfoUi:
                ui.OpenBuildUI("buildinfoui", EmBuildType.Mail, false);
                break;
            case EmMainUIBtnFuncType.BarInfoUi:
                ui.OpenBuildUI("buildinfoui", EmBuildType.Bar, false);
                break;
                // 军团建筑处理
            case EmMainUIBtnFuncType.LeagueInfoUi:
                ui.OpenBuildUI("buildinfoui", EmBuildType.League, false);
                break;
            case EmMainUIBtnFuncType.HuodongInfoUi:
                ui.OpenBuildUI("buildinfoui", EmBuildType.Huodong, false);
                break;
            case EmMainUIBtnFuncType.ToMapScene:
                ToMapScene();
                break;
            case EmMainUIBtnFuncType.ShopUi:
                ui.ShowInsUI<ShopPanel>("shopui", 100);
                break;
            //特戰
            case EmMainUIBtnFuncType.SpecialBattle:
                
                break;
            case EmMainUIBtnFuncType.SpecialBattle2:
                GameManager.LoadLevel("Game_Burning", false, false);
                break;
            case EmMainUIBtnFuncType.SmeltUi:
                ui.ShowInsUI<SmeltPanel>("smeltui", 100);
                break;
            case EmMainUIBtnFuncType.RankingListUi:
                ui.ShowRank(string.Empty);
                break;
            case EmMainUIBtnFuncType.VipUi:
                ui.ShowInsUI<VipPanel2>("VipUi2", 100);
                break;
            case EmMainUIBtnFuncType.LeagueUi:
                ui.ShowInsUI<LeaguePanel>("LeagueUi",100);
                break;
            case EmMainUIBtnFuncType.DialyBattle:
                ui.ShowInsUI<DayBattlePanel>("daybattleui", 100);
                break;
            case EmMainUIBtnFuncType.ChatUi:
                ui.ShowInsUI<ChatPanel>("chatui", 100);
                break;
            case EmMainUIBtnFuncType.HeroPieceUi:
                // The red-point check runs first so BoolHeroPieceRed and CanCompouneHeroId reflect
                // current data; when it is set, the piece screen opens on that hero with MainUI as
                // the function, otherwise the plain piece screen opens.
                var red = AppRoot.GetInstance<RedPointManager>();
                red.CheckHeroCanCompound();
                if(red.BoolHeroPieceRed)
                {
                    ui.ShowHeroPieceui(EmMainUIBtnFuncType.MainUI, red.CanCompouneHeroId.ToString());
                }
                else
                {
                    ui.ShowInsUI<HeroPiecePanel>("HeroPieceui", 100);
                }
                
                break;
            case EmMainUIBtnFuncType.BuildCampLevelUpUI:
                ui.OpenBuildUI("buildinfoui", EmBuildType.Camp, true);
                break;
            case EmMainUIBtnFuncType.BuildCastalLevelUpUI:
                ui.OpenBuildUI("buildinfoui", EmBuildType.Castle, true);
                break;
            case EmMainUIBtnFuncType.BuildFoodMakerLevelUpUI:
                ui.OpenBuildUI("buildinfoui", EmBuildType.FoodMaker, true);
                break;
            case EmMainUIBtnFuncType.BuildGoldMakerLevelUpUI:
                ui.OpenBuildUI("buildinfoui", EmBuildType.GoldMaker, true);
                break;
            case EmMainUIBtnFuncType.BuildWallLevelUpUI:
                ui.OpenBuildUI("buildinfoui", EmBuildType.Wall, true);
                break;
       
            case EmMainUIBtnFuncType.ToTableGoldScene:
                // The gold and ingot table cases differ only in IsGoldMod and the number passed to
                // GetRefreshPriceZp; the flag is set before both requests are made.
                var title = AppRoot.GetInstance<TableManager>();
                title.IsGoldMod = true;  //金币改变时请求最新奖池
                title.GetRefreshPriceZp(5, true);
                title.GetZPData();
                break;
            case EmMainUIBtnFuncType.ToTableIngotScene:
                var title1 = AppRoot.GetInstance<TableManager>();
                title1.IsGoldMod = false;
                title1.GetRefreshPriceZp(6, true);
                title1.GetZPData();
                break;
            case EmMainUIBtnFuncType.Lottery:  //抽奖
                ui.ShowInsUI<LotteryPanel>("Lotteryui", 100);
                break;
            case EmMainUIBtnFuncType.Notice:   //公告界面
                ui.ShowInsUI<NoticePanel>("Noticeui", 100);
                break;
            case EmMainUIBtnFuncType.Piece:   //碎片界面
                ui.ShowInsUI<BattlePiece>("wujaingsuipian", 100);
                break;
            case EmMainUIBtnFuncType.Daobaozei:   //盗宝贼界面
                // Opened through ShowIns rather than ShowInsUI, and the returned value is not
                // kept.
                ui.ShowIns<StolenTreasureMain>("StolenTreasure", 100);
                break;
            case EmMainUIBtnFuncType.HeroPanel:   //英雄界面
                 rhd = PlayerData.GetRedHero(4999000);
                ui.ShowHeroViewUi(rhd);
                break;
            case EmMainUIBtnFuncType.XiaoMiShu:   //小秘书界面
                ui.ShowXiaoMiShu();
                break;
            case EmMainUIBtnFuncType.Legion:
                ui.OnLegionClick();
                break;
            case EmMainUIBtnFuncType.WarcraftMainUI:
                ui.ShowWarcraftMain();
                break;
            case EmMainUIBtnFuncType.WarcraftHeroUI:
                ui.ShowWarcraftHero();
                break;
            case EmMainUIBtnFuncType.WarcraftAdventureUI:
                ui.ShowWarcraftAdventure();
                break;
            // Calls the no-argument ShowWarcraftShowInfo, so this path binds no sell or fetch
            // callbacks.
            case EmMainUIBtnFuncType.WarcraftShowInfoUI:
                ui.ShowWarcraftShowInfo();
                break;
            case EmMainUIBtnFuncType.WarcraftUpgradeUI:
                ui.ShowWarcraftUpgrade();
                break;
            case EmMainUIBtnFuncType.WorldBoss:   //世界BOSS
                ui.ShowWorldBoss();
                break;

            case EmMainUIBtnFuncType.BuywineUI://购买酒（万能药）
                ui.ShowInsUI<BuywineUI>("BuywineUI", 100);
                break;

            case EmMainUIBtnFuncType.Gem://宝石
                ui.ShowGemMainUI();
                break;
            case EmMainUIBtnFuncType.ExchangeShop://宝石兑换商店
                ui.ShowExchangeShop();
                break;
            default:
                throw new ArgumentOutOfRangeException("funcType");
        }
    }

    /// <summary>
    /// The accessid argument reaches AcessTipsPanel.Show as its heroId, together with the optional
    /// object, after the layer 300 dialog has been shown.
    /// </summary>
    public void ShowAcessTips(string accessid, GameObject o = null)    //打开羁绊提示界面
    {
        StartCoroutine(WaitShowAcessTips(accessid, o));
    }

    IEnumerator WaitShowAcessTips(string heroId, GameObject o = null)
    {
        var uic = new SUIContainer<AcessTipsPanel>("AcessTipsPanel", layer: 300);
        yield return StartCoroutine(ShowInsTipDialog(uic));
        var msgpanel = uic.GetPanel<AcessTipsPanel>();
        msgpanel.Show(heroId, o);
    }


	public void ShowWarcraftUpgrade()
	{
		StartCoroutine (WaitWarcraftUpgrade ());
	}
	public IEnumerator WaitWarcraftUpgrade()
	{
		var uic = new SUIContainer<WarcraftUpgradeUI> ("WarcraftUpgradeUI", 300);
		yield return StartCoroutine(ShowInsTipDialog(uic));
  	}

    /// <summary>
    /// Binds the sell and fetch callbacks only after the dialog coroutine has finished, so the
    /// panel exists when SetShowWarcraftShowInfo runs.
    /// </summary>
    IEnumerator WaitWarcraftShowInfo(System.Action OnShowWarcraftSellCallBack, System.Action OnShowWarwcraftFetchCallBack)
    {
        var uic = new SUIContainer<WarcraftShowInfoUI>("WarcraftShowInfoUI", layer: 300);
        yield return StartCoroutine(ShowInsTipDialog(uic));
        WarcraftShowInfoUI msgpanel = uic.GetPanel<WarcraftShowInfoUI>();
        msgpanel.SetShowWarcraftShowInfo(OnShowWarcraftSellCallBack, OnShowWarwcraftFetchCallBack);
    }

    public void ShowWarcraftShowInfo(System.Action OnShowWarcraftSellCallBack, System.Action OnShowWarwcraftFetchCallBack)
    {
        StartCoroutine(WaitWarcraftShowInfo(OnShowWarcraftSellCallBack, OnShowWarwcraftFetchCallBack));
    }

    /// <summary>
    /// Variant used by the Show dispatcher; it shows the same WarcraftShowInfoUI name without
    /// calling SetShowWarcraftShowInfo.
    /// </summary>
    public void ShowWarcraftShowInfo()
    {
        StartCoroutine(WaitWarcraftShowInfo());
    }
    
    public IEnumerator WaitWarcraftShowInfo()
    {
        var uic = new SUIContainer<WarcraftShowInfoUI>("WarcraftShowInfoUI", layer: 300);
        yield return StartCoroutine(ShowInsTipDialog(uic));
    }

    public void ShowWarcraftAdventure()
    {
        StartCoroutine(WaitWarcraftAdventure());
    }

    /// <summary>
    /// Uses the WarcraftHerosUI type with the WarcraftAdventureUI name at layer 100, whereas
    /// WaitWarcraftHero uses the same type with its own name at layer 300.
    /// </summary>
    public IEnumerator WaitWarcraftAdventure()
    {
        var uic = new SUIContainer<WarcraftHerosUI>("WarcraftAdventureUI", 100);
   
        yield return StartCoroutine(ShowInsTipDialog(uic));
    }

    public void ShowWarcraftHero()
    {
        StartCoroutine(WaitWarcraftHero());
    }

    public IEnumerator WaitWarcraftHero()
    {
        var uic = new SUIContainer<WarcraftHerosUI>("WarcraftHerosUI", layer: 300);
        yield return StartCoroutine(ShowInsTipDialog(uic));
    }

    public void ShowWarcraftMain()
    {
        StartCoroutine(WaitWarcraftMain());
    }

    public IEnumerator WaitWarcraftMain()
    {
        // Fully qualified because WarcraftMainUI lives in a namespace that the using directives at
        // the top do not import.
        var uic = new SUIContainer<Assets.Scripts.Game.Warcraft.MainUI.WarcraftMainUI>("WarcraftMainUI", layer: 100);
        yield return StartCoroutine(ShowInsTipDialog(uic));
    }

    /// <summary>
    /// Loads the world map scene. A stored area of 0 or below is replaced by 1 first, as in
    /// SwitchSceneAndMap and ToWarcrafScene, so the scene starts with a positive area value.
    /// </summary>
    private static void ToMapScene()
    {
        if (LocalStoreData.SLevel.CurAreaMap <= 0)      //没有保存当前区域时点击世界地图按钮默认跳转到0-1
        {
            LocalStoreData.SLevel.CurAreaMap = 1;
        }
        GameManager.LoadLevel("Game_MapS1", true, false);
    }

    /// <summary>
    /// Toggles between town and map: in town it loads the map with the first LoadLevel flag false,
    /// unlike ToMapScene; anywhere else it returns home through GameManager.EnterHome.
    /// </summary>
    private static void SwitchSceneAndMap()
    {
        if (GameManager.InTown)
        {
            if (LocalStoreData.SLevel.CurAreaMap <= 0)      //没有保存当前区域时点击世界地图按钮默认跳转到0-1
            {
                LocalStoreData.SLevel.CurAreaMap = 1;
            }
            GameManager.LoadLevel("Game_MapS1", false, false);
        }
        else
        {
            GameManager.EnterHome();
        }
    }

    /// <summary>
    /// Caches the NetworkManager once when Unity wakes the component; OnLegionClick and Init use
    /// it.
    /// </summary>
    internal void Awake()
    {
        m_network = AppRoot.GetInstance<NetworkManager>();
    }

    /// <summary>
    /// Entry point of the legion flow. Without a league name the player gets green floating text
    /// and the town selection is reset; otherwise GetLBInfo runs with Init as its callback. A null
    /// league_name is not equal to string.Empty, so it takes the network path.
    /// </summary>
    public void OnLegionClick()
    {

        if (PlayerData.RoleData.league_name == string.Empty)
        {
            var gui = AppRoot.GetInstance<GameUIManager>();
            gui.ShowWord("" + LocalizationManager.Instance.GATData.Get("GameUIManager.cs_1") + "",
                   new Vector3(0f, 140f, 0f), new Vector3(0f, 200f, 0f), Color.green);
            // Clearing the selected building and setting the town menu to 0 follows every refusal
            // message in the legion flow, here and in Init.
            BuildingNode.SetSelect(null);
            TownMainUIPanel2.SetMenu(0);
        }
        else
        {
            StartCoroutine(m_network.GetLBInfo(Init));
        }
    }

    public void BattleTarGetInfo(BattleTarGetInfo battleTarGetInfo)
    {
    }

    //军团成员信息
    public void LeagueInfoRes(LeagueInfoRes leagueInfoRes)
    {
        // Callback for the GetLeagueInfo request started in Init; it copies the member list and
        // member infos into the shared CacheData instance.
        var cacuData = AppRoot.GetInstance<CacheData>();
        cacuData.Members = leagueInfoRes.members;
        cacuData.MemberInfos = leagueInfoRes.memberInfos;
    }

    /// <summary>
    /// Turns the legion reply into one outcome: a Game_Legion scene load, the sign-up panel, or a
    /// red floating message followed by a menu reset. It branches first on lastSceonds2End &gt; 0,
    /// then on league_level &gt; 1, and does nothing when legion is null.
    /// </summary>
    public void Init(LegionInterFace legion)
    {
        var cacuData = AppRoot.GetInstance<CacheData>();
        if (legion != null)
        {
            // Positive lastSceonds2End: a reply with end_info goes straight to the legion scene;
            // otherwise entry needs applyCount above 1, so an applyCount of 1 or 0 gets the
            // refusal message at the end of this branch.
            if (legion.lastSceonds2End > 0)
            {
                if (legion.end_info != null)       //结束生成军团
                {
                    GameManager.LoadLevel("Game_Legion", false, false);
                }
                else
                {
                    if (legion.applyCount > 1)
                    {
                        // Applied and carrying occupation data: member info is requested,
                        // occupation stored and the scene loaded. When allOccupied is null nothing
                        // happens at all, not even a message.
                        if (legion.isApply)    //已经报名
                        {
                            if (legion.allOccupied != null)    //军团战占领数据返回
                            {
                                //请求成员信息
                                StartCoroutine(m_network.GetLeagueInfo(LeagueInfoRes));
                                // The GetLeagueInfo request just above is started without waiting,
                                // so LoadLevel below is requested before LeagueInfoRes has
                                // necessarily filled CacheData.
                                cacuData.OccupiedData = legion.allOccupied;

                                foreach (var item in legion.allOccupied)
                                {
                                    // Keys and def_suc_count must be numeric strings, or int.Parse
                                    // throws FormatException. For key 12 with def_suc_count 3,
                                    // LegionDefnum[12] becomes 3; the null check skips only the
                                    // write, the parsing still runs.
                                    int city_id = int.Parse(item.Key);                       //军团城ID
                                    int city_times = int.Parse(item.Value.def_suc_count);
                                    if (cacuData.LegionDefnum != null)
                                    {
                                        cacuData.LegionDefnum[city_id] = city_times;
                                    }
                                }
                                GameManager.LoadLevel("Game_Legion", false, false);
                            }
                        }
                        else
                        {
                            var gui = AppRoot.GetInstance<GameUIManager>();
                            // Fixed, non-localized text shown in red when isApply is false during
                            // this phase, followed by the usual selection and menu reset.
                            gui.ShowWord("軍団戦のエントリーは終了しました。次回の戦いに備えてください。",
                                 new Vector3(0f, 140f, 0f), new Vector3(0f, 200f, 0f), Color.red);
                            BuildingNode.SetSelect(null);
                            TownMainUIPanel2.SetMenu(0);
                        }
                    }
                    else
                    {
                        var gui = AppRoot.GetInstance<GameUIManager>();
                        gui.ShowWord("" + LocalizationManager.Instance.GATData.Get("GameUIManager.cs_4") + "" + LocalizationManager.Instance.GATData.Get("GameUIManager.cs_1") + LocalizationManager.Instance.GATData.Get("GameUIManager.cs_5") + "",
                              new Vector3(0f, 140f, 0f), new Vector3(0f, 200f, 0f), Color.red);
                        BuildingNode.SetSelect(null);
                        TownMainUIPanel2.SetMenu(0);
                    }
                }
            }
            else if (legion.league_level > 1)
            {
                // Reached when lastSceonds2End is 0 or below and league_level is above 1; a league
                // at level 1 or below falls to the final else and gets the cs_10 message.
                if (legion.end_info != null)       //结束生成军团
                {
                    GameManager.LoadLevel("Game_Legion", false, false);
                }
                else
                {
                    // lastscend stays 0 unless the reply has a non-zero lastSceonds2Apply; the if
                    // only copies, so a negative value is passed through as it is.
                    int lastscend = 0;    //报名倒计时
                    if (legion.lastSceonds2Apply != 0)
                    {
                        lastscend = legion.lastSceonds2Apply;
                    }

                    if (legion.cmd_uid == PlayerData.RoleData.uid)
                    {
                        m_label = true;
                    }
                    else
                    {
                        m_label = false;
                    }

                    m_isApply = legion.isApply;

                    // LastCd keeps its previous value when lastSceonds2Strat is 0 or less.
                    if (legion.lastSceonds2Strat > 0)  //报名完成点进去倒计时
                    {
                        cacuData.LastCd = legion.lastSceonds2Strat;
                    }
  
                    var gui = AppRoot.GetInstance<GameUIManager>();
                    // Applied leagues see the sign-up panel unless status is 3, which shows a
                    // message instead; leagues that have not applied see it only while
                    // lastSceonds2Apply is positive. Example: isApply false with lastSceonds2Apply
                    // 0 shows the cs_8, cs_3, cs_9 message.
                    if (legion.isApply)
                    {
                        if (legion.status != 3) //未解散
                        {
                            gui.ShowSignUp(m_isApply, m_label, lastscend);
                        }
                        else
                        {

                            gui.ShowWord("" + LocalizationManager.Instance.GATData.Get("GameUIManager.cs_6") + "" + LocalizationManager.Instance.GATData.Get("GameUIManager.cs_2") + LocalizationManager.Instance.GATData.Get("GameUIManager.cs_7") + "",
                        new Vector3(0f, 140f, 0f), new Vector3(0f, 200f, 0f), Color.red);
                            BuildingNode.SetSelect(null);
                            TownMainUIPanel2.SetMenu(0);
                        }
                    }
                    else
                    {
                        if (legion.lastSceonds2Apply > 0)
                        {
                            gui.ShowSignUp(m_isApply, m_label, lastscend);
                        }
                        else
                        {

                            gui.ShowWord("" + LocalizationManager.Instance.GATData.Get("GameUIManager.cs_8") + "" + LocalizationManager.Instance.GATData.Get("GameUIManager.cs_3") + LocalizationManager.Instance.GATData.Get("GameUIManager.cs_9") + "",
                                    new Vector3(0f, 140f, 0f), new Vector3(0f, 200f, 0f), Color.red);
                            BuildingNode.SetSelect(null);
                            TownMainUIPanel2.SetMenu(0);
                        }
                    }
                }
            }
            else
            {
                var gui = AppRoot.GetInstance<GameUIManager>();
                gui.ShowWord("" + LocalizationManager.Instance.GATData.Get("GameUIManager.cs_10") + "",
                     new Vector3(0f, 140f, 0f), new Vector3(0f, 200f, 0f), Color.red);
                BuildingNode.SetSelect(null);
                TownMainUIPanel2.SetMenu(0);
            }
        }
    }


    /// <summary>
    /// Loads a UI effect prefab, places it under Root at the given local position and angles, then
    /// waits for its playback time. A load that yields no GameObject ends the coroutine with
    /// nothing created.
    /// </summary>
    private IEnumerator WaitShowEft(string eftname, Vector3 pos, Vector3 angle, float mintime = 0)
    {
        Loader loader = new Loader(eftname, EmResType.UIEft, 9999f, string.Empty, false);
        yield return StartCoroutine(loader.Load());
        GameObject prefab = loader.GetContent<GameObject>();
        if (prefab == null)
        {
            yield break;
        }
        var go = Instantiate(prefab) as GameObject;

        float time = mintime;
        var ani = go.GetComponentInChildren<UISpriteAnimation>();
        if (ani != null)
        {
            // Playback time from the sprite animation: frames divided by framesPerSecond, plus
            // Delay. Example: 12 frames at 24 fps with Delay 0.5 gives 1.0 second.
            time = ani.frames / (float)ani.framesPerSecond + ani.Delay;
        }
        // The parent is set first, so the scale, position and angles set next are all relative to
        // Root.
        go.transform.parent = Root.transform;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = pos;
        go.transform.localEulerAngles = angle;

        // mintime acts as a floor: with mintime 2 and a 1.0 second animation the wait is 2
        // seconds; without a UISpriteAnimation the wait is simply mintime.
        time = Mathf.Max(mintime,time);
        yield return new WaitForSeconds(time);
    }

    /// <summary>
    /// Shortcut with zero rotation; ShowUIEft reaches the effect through this overload.
    /// </summary>
    public void ShowEft(string eftname, Vector3 pos)
    {
        ShowEft(eftname, pos, Vector3.zero);
    }

    public void ShowEft(string eftname, Vector3 pos, Vector3 angle)
    {
        StartCoroutine(WaitShowEft(eftname, pos, angle));
    }

    /// <summary>
    /// Static entry for callers that hold no manager reference; it uses the registered instance.
    /// </summary>
    public static void ShowUIEft(string eftname, Vector3 pos)
    {
        var ui = AppRoot.GetInstance<GameUIManager>();
        ui.ShowEft(eftname, pos);
    }

    /// <summary>
    /// The current loading overlay clone; ShowNetLoading replaces it and HideNetLoading destroys
    /// it.
    /// </summary>
    private GameObject m_netload;
    public void ShowNetLoading(float delay = 1f)
    {
        // Any earlier overlay is destroyed before a new one is created, so repeated calls do not
        // stack overlays.
        HideNetLoading();
        // m_netloading, declared below, is the prefab; its clone must carry NetLoadingUI, whose
        // Show receives the delay, 1 second by default.
        m_netload = GameObject.Instantiate(m_netloading) as GameObject; 
        NetLoadingUI asd = m_netload.GetComponent<NetLoadingUI>();
        asd.Show(delay);
    }
    public GameObject m_netloading;


    public void HideNetLoading()
    {
        if (m_netload != null)
        {
            // Destroy takes effect at the end of the frame; after that Unity's overloaded null
            // check treats the field as null.
            GameObject.Destroy(m_netload);
        }
    }

    /// <summary>
    /// The text starts with Exception: so ShowError takes its Exception branch; any colons or line
    /// breaks inside the localized parts or in state are dropped by that branch's split and join.
    /// </summary>
    public void ShowException(string state)
    {
        ShowError("Exception:"+"" + LocalizationManager.Instance.GATData.Get("GameUIManager.cs_11") + "" + "" + LocalizationManager.Instance.GATData.Get("GameUIManager.cs_4") + "" + LocalizationManager.Instance.GATData.Get("GameUIManager.cs_12") + "(" + state + ")", LogType.Exception, state, string.Empty);
    }


    
    /// <summary>
    /// Sorts a reported message by the part before its first ':' or newline. NetError messages are
    /// translated and either end the session or become red floating text; messages whose first part
    /// contains Exception are logged, shown in a confirm leading to BadError and flag a kick. Only
    /// the Exception branch returns true.
    /// </summary>
    public override bool ShowError(string str, LogType type, string realmsg, string trace,string extra="")
    {
        bool isBad = false;
        // Caps the text at 1000 characters before splitting; a 1500-character message keeps only
        // its first 1000.
        if(str.Length>1000)
        {
            str = str.Substring(0, 1000);
        }
        // Splits on both ':' and newline, so for NetError:ServerError_Token msg[0] is NetError and
        // msg[1] is the code; a NetError message has to carry its code after the separator.
        string[] msg = str.Split(':', '\n');
        NetworkManager network = AppRoot.GetInstance<NetworkManager>();
        if (msg[0] == "NetError")
        {
            Debug.Log("NetError is " + msg[1]);
            LocalizationManager loc = AppRoot.GetInstance<LocalizationManager>();
            // The code is looked up in the localized error table and also parsed as an ErrorMsg
            // name; Enum.Parse throws ArgumentException when the name matches no member.
            str = loc.ErrorData.Get(msg[1]);
            ErrorMsg er = ((ErrorMsg)Enum.Parse(typeof(ErrorMsg), msg[1]));
            if(IsBad(er))
            {
                isBad = true;
            }
            // Serious codes set the kick flag, write realmsg and trace to the log file, append
            // extra in parentheses and show a confirm whose yes action is BadError; other codes
            // show red floating text, using extra instead of the translation when extra is not
            // empty.
            if (isBad)
            {
                network.SetErrorKick(true);
                SavaErrorToFile(realmsg + "\n" + trace);
                if(!string.IsNullOrEmpty (extra))
                {
                    str = str + "(" + extra + ")" ;
                }
                ShowConfirm(str, BadError);
            }
            else
            {
                if(!string.IsNullOrEmpty(extra))
                {
                    ShowWord(extra, Color.red);
                }
                else
                {
                    ShowWord(str, Color.red);
                }
            }
        }
        else if (msg[0].Contains("Exception"))
        {
            str = string.Empty;
            // Joins the remaining pieces without separators, so Exception:a:b becomes ab; this
            // local i hides the field of the same name.
            for (int i = 1; i < msg.Length; i++)
            {
                str += msg[i];
            }

            SavaErrorToFile(realmsg + "\n" + trace);
            ShowConfirm(str, BadError);
            network.SetErrorKick(true);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Writes msg as UTF-8 to outLog.txt under Application.persistentDataPath.
    /// </summary>
    public void SavaErrorToFile(string msg)
    {
        string fileName = Application.persistentDataPath + "/outLog.txt";
        // Deleting first and then opening in Append mode means the file holds only the latest
        // message rather than a growing history.
        if (File.Exists(fileName))
        {
            File.Delete(fileName);
        }
        using (var fm = File.Open(fileName, FileMode.Append))
        {
            var bts = Encoding.UTF8.GetBytes(msg);
            fm.Write(bts, 0, bts.Length);
        }
    }

    /// <summary>
    /// These eleven codes count as serious and lead to the logout confirm in ShowError; every other
    /// ErrorMsg value only produces floating text.
    /// </summary>
    private bool IsBad(ErrorMsg error)
    {
        switch (error)
        {
            case ErrorMsg.ServerError_NoUser:
            case ErrorMsg.ServerError_Token:
            case ErrorMsg.ServerError_UnLogin:
            case ErrorMsg.ServerError_ArgsInvalid:
            case ErrorMsg.ServerError_ArgsNotEnough:
            case ErrorMsg.ServerError_NoCFunc:
            case ErrorMsg.ServerError_NoApi:
            case ErrorMsg.ServerError_AccountLock:
            case ErrorMsg.ServerError_BattleSecurityKeyError:
            case ErrorMsg.ServerError_BattleSecurityTimeError:
            case ErrorMsg.ServerError_ApiToMany:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Yes action of the serious-error confirm: it clears stored data through ClearAllExceptApp and
    /// then calls GotoLogin, so the clearing is done before the return to login starts.
    /// </summary>
    public void BadError()
    {
        LocalStoreData.ClearAllExceptApp();
        var gmanager = AppRoot.GetInstance<GameManager>();
        gmanager.GotoLogin();
    }

    /// <summary>
    /// bo defaults to false and reaches BuyEngryUI.Show unchanged once the layer 100 dialog is
    /// shown.
    /// </summary>
    public void ShowBuyEnergyui(bool bo=false)
    {
        StartCoroutine(WaitShowBuyEnergyui(bo));
    }

    IEnumerator WaitShowBuyEnergyui(bool bo=false)
    {
        var uic = new SUIContainer<BuyEngryUI>("BuyEngryUI", layer: 100);
        yield return StartCoroutine(ShowInsTipDialog(uic));
        var msgpanel = uic.GetPanel();
        msgpanel.Show(bo);
    }

    public void ShowLineRewardui()
    {
        StartCoroutine(WaitShowLineRewardui());
    }

    IEnumerator WaitShowLineRewardui()
    {
        // Shown through ShowInsTipDialog with no data; LineReward receives nothing from this call.
        var uic = new SUIContainer<LineReward>("LineRewardui", layer: 100);
        yield return StartCoroutine(ShowInsTipDialog(uic));
    }

    public void ShowSevenSignui(SevenSignRes obj)
    {
        StartCoroutine(WaitShowSevenSignui(obj));
    }

    IEnumerator WaitShowSevenSignui(SevenSignRes obj)
    {
        // The SevenSignRes reply is passed to SignForAWeek.Show only after the dialog coroutine
        // has finished.
        var uic = new SUIContainer<SignForAWeek>("SignForSevenDays", layer: 100);
        yield return StartCoroutine(ShowInsTipDialog(uic));
        var msgpanel = uic.GetPanel();
        msgpanel.Show(obj);
    }

    public void ShowLeijisign(BussinessInfoRes obj)
    {
        StartCoroutine(WaitShowLeijisignui(obj));
    }

    IEnumerator WaitShowLeijisignui(BussinessInfoRes obj)
    {
        // Same pattern for the accumulated sign-in reply, which is handed to
        // SignAccumulateManager.Show.
        var uic = new SUIContainer<SignAccumulateManager>("SignAccumulate", layer: 100);
        yield return StartCoroutine(ShowInsTipDialog(uic));
        var msgpanel = uic.GetPanel();
        msgpanel.Show(obj);
    }

    public void ShowNoticeui(NoticeRes obj)
    {
        StartCoroutine(WaitShowNoticeui(obj));
    }

    IEnumerator WaitShowNoticeui(NoticeRes obj)
    {
        // Same Noticeui name and NoticePanel type as the Notice case of Show, but this path also
        // feeds the server reply through OnGetNoticeRes.
        var uic = new SUIContainer<NoticePanel>("Noticeui", layer: 100);
        yield return StartCoroutine(ShowInsTipDialog(uic));
        var msgpanel = uic.GetPanel();
        msgpanel.OnGetNoticeRes(obj);
    }

    public void ShowHeroPieceui( EmMainUIBtnFuncType ft,string heroId)
    {
        StartCoroutine(WaitShowHeroPieceui(ft, heroId));
    }

    IEnumerator WaitShowHeroPieceui( EmMainUIBtnFuncType ft, string heroId)
    {
        // Opens the piece screen on a given hero; the HeroPieceUi case of Show uses it when a hero
        // can be compounded.
        var uic = new SUIContainer<HeroPiecePanel>("HeroPieceui", layer: 100);
        yield return StartCoroutine(ShowInsTipDialog(uic));
        var msgpanel = uic.GetPanel();
        msgpanel.ShowInfo(ft, heroId);
    }

    public void ShowGetHeroPieceui(string heroId, GameObject o = null)
    {
        StartCoroutine(WaitShowGetHeroPieceui(heroId, o));
    }

    IEnumerator WaitShowGetHeroPieceui(string heroId, GameObject o = null)
    {
        var uic = new SUIContainer<HeroPiecePanel>("ShowGetHeroPiece", layer: 300);
        yield return StartCoroutine(ShowInsTipDialog(uic));
        var msgpanel = uic.GetPanel<GetHeroPiece>();
        msgpanel.Show(heroId, o);
    }

    public void ShowLegionBattleStatics(Dictionary<string, EndInfo> end_info, Selfinfo self_info, string name)
    {
        StartCoroutine(WaitShowLegionBattleStatics(end_info, self_info, name));
    }

    /// <summary>
    /// Like the other legion panels in this group, it is opened through ShowUI at layer 100 and
    /// filled once that coroutine has finished.
    /// </summary>
    public IEnumerator WaitShowLegionBattleStatics(Dictionary<string, EndInfo> end_info, Selfinfo self_info, string name)
    {
        var uic = new SUIContainer<LegionBattleStatics>("LegionBattleStatistics", 100);
        yield return StartCoroutine(ShowUI(uic));
        var gui = uic.GetPanel<LegionBattleStatics>();
        gui.Show(end_info, self_info, name);
    }

    public void ShowFight(Dictionary<string, Infos> infos)
    {
        StartCoroutine(WaitShowFight(infos));
    }

    public IEnumerator WaitShowFight(Dictionary<string, Infos> infos)
    {
        // The dictionary of fight infos is passed whole to LegionFightingInformation.Show.
        var uic = new SUIContainer<LegionFightingInformation>("Fighting", 100);
        yield return StartCoroutine(ShowUI(uic));
        var gui = uic.GetPanel<LegionFightingInformation>();
        gui.Show(infos);
    }

    public void ShowRule()
    {
        StartCoroutine(WaitShowRule());
    }

    public IEnumerator WaitShowRule()
    {
        // Rule screen shown with no data; the panel is not fetched.
        var uic = new SUIContainer<LgeionRule>("LegionRule", 100);
        yield return StartCoroutine(ShowUI(uic));
    }

    public void ShowShanZei(int num)
    {
        StartCoroutine(WaitShowShanZei(num));
    }

    public IEnumerator WaitShowShanZei(int num)
    {
        // num is passed unchanged to LegionBandit.Show after the panel is shown.
        var uic = new SUIContainer<LegionBandit>("Bandit", 100);
        yield return StartCoroutine(ShowUI(uic));
        var gui = uic.GetPanel<LegionBandit>();
        gui.Show(num);
    }

    public void ShowLegionFightLog(List<FightLogs> fightlogs)
    {
        StartCoroutine(WaitShowFightLog(fightlogs));
    }

    /// <summary>
    /// Fight logs and precious logs share the LegionCompeteForRecord panel; each opener fills one
    /// argument of Show and passes null for the other.
    /// </summary>
    public IEnumerator WaitShowFightLog(List<FightLogs> fightlogs)
    {
        var uic = new SUIContainer<LegionCompeteForRecord>("LegionCompeteForRecord", 100);
        yield return StartCoroutine(ShowUI(uic));
        var gui = uic.GetPanel<LegionCompeteForRecord>();
        gui.Show(fightlogs, null);
    }

    public void ShowPreciousLog(List<OnLog> log)
    {
        StartCoroutine(WaitShowPreciousLog(log));
    }

    public IEnumerator WaitShowPreciousLog(List<OnLog> log)
    {
        var uic = new SUIContainer<LegionCompeteForRecord>("LegionCompeteForRecord", 100);
        yield return StartCoroutine(ShowUI(uic));
        var gui = uic.GetPanel<LegionCompeteForRecord>();
        gui.Show(null, log);
    }

    public void ShowLegionFight(string uid, Infos infos)
    {
        StartCoroutine(WaitShowLegionFight(uid, infos));
    }

    public IEnumerator WaitShowLegionFight(string uid, Infos infos)
    {
        var uic = new SUIContainer<LegipnFightingInformationContrl>("FightingInformation", 100);
        yield return StartCoroutine(ShowUI(uic));
        var gui = uic.GetPanel<LegipnFightingInformationContrl>();
        gui.Show(uid, infos);
    }

    /// <summary>
    /// Called by Init with the values it has just stored in m_isApply and m_label and with the
    /// sign-up countdown it computed.
    /// </summary>
    public void ShowSignUp(bool isApple,bool lable,int lastscend)
    {
        StartCoroutine(WaitShowSignUp(isApple, lable, lastscend));
    }

    public IEnumerator WaitShowSignUp(bool isApple, bool lable, int lastscend)
    {
        var uic = new SUIContainer<LegionSignUp>("SignUp", 100);
        yield return StartCoroutine(ShowUI(uic));
        var gui = uic.GetPanel<LegionSignUp>();
        gui.Show(isApple, lable, lastscend);
    }

    public void ShowCityInformation(Dictionary<string, SerData.SerRedHeroData> form, Dictionary<string, int> general_info, OccupiedData occupiedData, string name, Role role, int index)
    {
        StartCoroutine(WaitShowCityInformation(form, general_info, occupiedData, name, role, index));
    }

    public IEnumerator WaitShowCityInformation(Dictionary<string, SerData.SerRedHeroData> form, Dictionary<string, int> general_info, OccupiedData occupiedData, string name, Role role, int index)
    {
        var uic = new SUIContainer<LegionCity>("CheckOut", 100);
        yield return StartCoroutine(ShowUI(uic));
        var gui = uic.GetPanel<LegionCity>();
        gui.Show(form, general_info, occupiedData, name, role, index);
    }

    /// <summary>
    /// Three openers share the JjcForm panel and differ only in the JjcForm method that fills it:
    /// own defence, enemy view or own attack.
    /// </summary>
    public void ShowMyDefForm(Jjc jjc)
    {
        StartCoroutine(WaitShowMyDefForm(jjc));
    }

    IEnumerator WaitShowMyDefForm(Jjc jjc)
    {
        var uic = new SUIContainer<JjcForm>("JjcForm", 100);
        yield return StartCoroutine(ShowUI(uic));
        var gui = uic.GetPanel<JjcForm>();
        gui.ShowMyDefForm(jjc);
    }

    public void ShowEnemyForm(JjcView viewInfo = null, Dictionary<string, int[]> m_form = null)
    {
        StartCoroutine(WaitShowEnemyForm(viewInfo, m_form));
    }

    IEnumerator WaitShowEnemyForm(JjcView viewInfo = null, Dictionary<string, int[]> form = null)
    {
        var uic = new SUIContainer<JjcForm>("JjcForm", 100);
        yield return StartCoroutine(ShowUI(uic));
        var gui = uic.GetPanel<JjcForm>();
        gui.ShowEnemyForm(viewInfo, form);
    }

    public void ShowMyAttackForm(string uid)
    {
        StartCoroutine(WaitShowMyForm(uid));
    }

    IEnumerator WaitShowMyForm(string uid)
    {
        var uic = new SUIContainer<JjcForm>("JjcForm", 100);
        yield return StartCoroutine(ShowUI(uic));
        var gui = uic.GetPanel<JjcForm>();
        gui.ShowMyAttackForm(uid);
    }

    public void ShowJjcMain()
    {
        StartCoroutine(WaitShowJjcMain());
    }

    public IEnumerator WaitShowJjcMain()
    {
        // Jjc main screen shown with no data at layer 100.
        var uic = new SUIContainer<JjCmain>("Jjc", 100);
        yield return StartCoroutine(ShowUI(uic));
    }

    public void ShowRank(string type)
    {
        StartCoroutine(WaitShowRank(type));
    }
    public IEnumerator WaitShowRank(string type)
    {
        // The RankingListUi case of Show passes an empty type string here.
        var uic = new SUIContainer<AllRankingList2>("AllRankingListui2", 100);
        yield return StartCoroutine(ShowUI(uic));
        var gui = uic.GetPanel<AllRankingList2>();
        gui.Show(type);
    }

    public void ShowJjcteamui()
    {
        StartCoroutine(WaitShowJjcteamui());
    }

    IEnumerator WaitShowJjcteamui()
    {
        var uic = new SUIContainer<Jjctemaui>("Jjcteamui", layer: 100);
        yield return StartCoroutine(ShowInsTipDialog(uic));
        var gui = uic.GetPanel<Jjctemaui>();
        gui.Show();
    }

    public void ShowJjcResults(int fightResult,string mycpm,string money,string gold, string max_rank)
    {
        StartCoroutine(WaitShowJjcResult(fightResult, mycpm, money, gold, max_rank));
    }

    IEnumerator WaitShowJjcResult(int fightResult,string mycpm,string money,string gold, string max_rank)
    {
        // Result dialog at layer 300; all five values go to JjcResults.Show once the dialog is up.
        var uic = new SUIContainer<JjcResults>("jjcresults", 300);
        yield return StartCoroutine(ShowInsTipDialog(uic));
        var gui = uic.GetPanel<JjcResults>();
        gui.Show(fightResult,mycpm,money,gold, max_rank);
    }

    public void ShowHeroList_Expui(int bindex, int addExp)
    {
        StartCoroutine(WaitShowHeroList_Expui(bindex, addExp));
    }

    IEnumerator WaitShowHeroList_Expui(int bindex, int addExp)
    {
        // Reuses the HeroListui2 name with the HeroListPanel2 type, as the ShowHeroUIAgain
        // coroutines do, while the HeroUI case of Show opens the same name as HeroListPanel.
        var uic = new SUIContainer<HeroListPanel2>("HeroListui2", 100);
        yield return StartCoroutine(ShowInsTipDialog(uic));
        var msgpanel = uic.GetPanel();
        msgpanel.ShowInfo(bindex, addExp);
    }

    public void ShowHeroListSmithy(SmeltPanel2 data)
    {
        StartCoroutine(WaitShowHeroListSmithy(data));
    }

    IEnumerator WaitShowHeroListSmithy(SmeltPanel2 data)
    {
        // The calling SmeltPanel2 itself is passed to SmithyHeroPanel.Show.
        var uic = new SUIContainer<SmithyHeroPanel>("smithyherolist", layer: 300);
        yield return StartCoroutine(ShowInsTipDialog(uic));
        var msgpanel = uic.GetPanel();
        msgpanel.Show(data);
    }

    public void ShowHeroUpStarDesTip(SerData.HeroRes obj)
    {
        StartCoroutine(WaitShowHeroUpStarDesTip(obj));
    }

    IEnumerator WaitShowHeroUpStarDesTip(SerData.HeroRes obj)
    {
        // Star-up description dialog; the hero reply goes to HeroUpStarPanel.Show after the dialog
        // is up.
        var uic = new SUIContainer<HeroUpStarPanel>("UpStarDesUi", layer: 300);
        yield return StartCoroutine(ShowInsTipDialog(uic));
        var propui = uic.GetPanel();
        propui.Show(obj);
    }

    public void ShowHeroUpgrandDesTip(SerData.HeroRes obj, string atk, string def, string hp, string hit, string dge, string crt)
    {
        StartCoroutine(WaitShowHeroUpgrandDesTip(obj, atk, def, hp,hit,dge,crt));
    }

    IEnumerator WaitShowHeroUpgrandDesTip(SerData.HeroRes obj, string atk, string def, string hp, string hit, string dge, string crt)
    {
        // The six stat strings are passed in the same order as received, after the hero reply.
        var uic = new SUIContainer<HeroUpgrandUI>("UpGrade", layer: 300);
        yield return StartCoroutine(ShowInsTipDialog(uic));
        var propui = uic.GetPanel();
        propui.Show(obj, atk, def, hp,hit,dge,crt);
    }

    public void ShowHeroUpgrandDesTip2(GameData.RedHeroData obj)
    {
        StartCoroutine(WaitShowHeroUpgrandDesTip2(obj));
    }

    IEnumerator WaitShowHeroUpgrandDesTip2(GameData.RedHeroData obj)
    {
        // Variant of the upgrade dialog on the UpGodGrade name that takes local hero data instead
        // of a server reply.
        var uic = new SUIContainer<HeroUpgrandUI2>("UpGodGrade", layer: 300);
        yield return StartCoroutine(ShowInsTipDialog(uic));
        var propui = uic.GetPanel();
        propui.Show(obj);
    }

    public void ShowManyItem(IItemGetable obj, SerData.SerRedHeroData srhd = null)
    {
        StartCoroutine(WaitShowManyItem(obj, srhd));
    }

    IEnumerator WaitShowManyItem(IItemGetable obj, SerData.SerRedHeroData srhd = null)
    {
        // srhd is optional and reaches GetManyItem.Show as null when not given.
        var uic = new SUIContainer<GetManyItem>("GetManyItem", layer: 300);
        yield return StartCoroutine(ShowInsTipDialog(uic));
        var propui = uic.GetPanel();
        propui.Show(obj, srhd);
    }

    public void ShowHeroUIAgain(int num)
    {
        StartCoroutine(WaitShowHeroUIAgain(num));
    }

    public void ShowHeroUIAgain(int num, Action action)
    {
        StartCoroutine(WaitShowHeroUIAgain(num, action));
    }

    /// <summary>
    /// The callback runs after the list dialog is shown but before propui.Show(num), so anything it
    /// changes is in place before the list is filled.
    /// </summary>
    IEnumerator WaitShowHeroUIAgain(int num, Action action)
    {
        var uic = new SUIContainer<HeroListPanel2>("HeroListui2", 100);
        yield return StartCoroutine(ShowInsTipDialog(uic));
        if (action != null)
        {
            action();
        }
        var propui = uic.GetPanel();
        propui.Show(num);
    }

    IEnumerator WaitShowHeroUIAgain(int num)
    {
        var uic = new SUIContainer<HeroListPanel2>("HeroListui2", 100);
        yield return StartCoroutine(ShowInsTipDialog(uic));
        var propui = uic.GetPanel();
        propui.Show(num);
    }

    public void ShowSkillTip(GameData.RedHeroData heroData, int skillNum, Action onYes = null, Action onNo = null)
    {
        StartCoroutine(WaitShowSkillTip(heroData, skillNum, onYes, onNo));
    }

    IEnumerator WaitShowSkillTip(GameData.RedHeroData heroData, int skillNum, Action onYes, Action onNo)
    {
        // The two ShowSkillTip overloads share the skillTipui dialog; this one describes a hero's
        // skill slot by number.
        var uic = new SUIContainer<SkillTipPanel>("skillTipui", layer: 300);
        yield return StartCoroutine(ShowInsTipDialog(uic));
        var msgpanel = uic.GetPanel();
        msgpanel.Show(heroData, skillNum, onYes, onNo);
    }

    public void ShowSkillTip(SkillConfigItem cfg, int skilllv, Action onYes = null, Action onNo = null)
    {
        StartCoroutine(WaitShowSkillTip(cfg, skilllv, onYes, onNo));
    }

    IEnumerator WaitShowSkillTip(SkillConfigItem cfg, int skilllv, Action onYes, Action onNo)
    {
        // This one describes a skill by its config entry and level; both forward the optional yes
        // and no callbacks unchanged.
        var uic = new SUIContainer<SkillTipPanel>("skillTipui", layer: 300);
        yield return StartCoroutine(ShowInsTipDialog(uic));
        var msgpanel = uic.GetPanel();
        msgpanel.Show(cfg, skilllv, onYes, onNo);
    }

    public void ShowPiece(int type, Dictionary<string, int> pool)
    {
        StartCoroutine(WaitShowPiece(type, pool));
    }

    public IEnumerator WaitShowPiece(int type, Dictionary<string, int> pool)
    {
        // Opened through ShowUI at layer 300; the type and pool dictionary go to
        // PicesCheckOut.Show.
        var uic = new SUIContainer<PicesCheckOut>("PiceCheckOut", 300);
        yield return StartCoroutine(ShowUI(uic));
        var panel = uic.GetPanel<PicesCheckOut>();
        panel.Show(type, pool);
    }

    public void ShowTeamUI(MapHardConfigItem mhci, string blevel, bool isdaily = false, Func<RedHeroData, bool> action = null,int gkId=0)
    {
        StartCoroutine(WaitShowTeamUI(mhci, blevel, isdaily, action,gkId));
    }

    /// <summary>
    /// Waits for PlayerData.WaitGetHero to complete before the team panel is shown and filled.
    /// </summary>
    IEnumerator WaitShowTeamUI(MapHardConfigItem mhci, string blevel, bool isdaily, Func<RedHeroData, bool> action,int gkId=0)
    {
        yield return StartCoroutine(PlayerData.WaitGetHero());
        var uic = new SUIContainer<HeroIntoBattlePanel>("teamui", layer: 100);
        yield return StartCoroutine(ShowUI(uic));
        var panel = uic.GetPanel();
        panel.Show(mhci, blevel, isdaily, action,gkId);
    }

    public void ShowChatTip(string lv, string uname, string juntuan, string imgName, string uid, GameObject sendObj)
    {
        StartCoroutine(WaitShowChatTip(lv, uname, juntuan, imgName, uid, sendObj));
    }

    IEnumerator WaitShowChatTip(string lv, string uname, string juntuan, string imgName, string uid, GameObject sendObj)
    {
        var uic = new SUIContainer<ChatTip>("chatTip", layer: 300);
        yield return StartCoroutine(ShowInsTipDialog(uic));
        var chatTip = uic.GetPanel<ChatTip>();
        chatTip.Show(lv, uname, juntuan, imgName, uid, sendObj);
    }

    public void ShowOneClickSoldierui()
    {
        StartCoroutine(WaitShowOneClickSoldierui());
    }

    IEnumerator WaitShowOneClickSoldierui()
    {
        var uic = new SUIContainer<OneClickPanel>("OneClickSoldierui", layer: 300);
        yield return StartCoroutine(ShowInsTipDialog(uic));
        var msgpanel = uic.GetPanel();
        // Always shows OneClickPanel with false.
        msgpanel.Show(false);
    }

    public void ShowMapPriceUI(MapStarConfigItem msci
                                     , bool isCanGet, MapUI map, int st)
    {
        StartCoroutine(WaitShowMapPriceUI(msci, isCanGet, map, st));
    }

    IEnumerator WaitShowMapPriceUI(MapStarConfigItem msci
                                     , bool isCanGet, MapUI map, int st)
    {
        // Map reward box dialog opened through ShowInsTipDialog at layer 100; all four values
        // reach MapPricePanel.Show.
        var uic = new SUIContainer<MapPricePanel>("mapBoxGetUI", layer: 100);
        yield return StartCoroutine(ShowInsTipDialog(uic));
        var mppanel = uic.GetPanel();
        mppanel.Show(msci, isCanGet, map, st);

    }
    //确认获得道具界面
    public void ShowGetPropPanel(IProp prop, Action onYes = null, Action onNo = null, string icon = "", string des = "",int count=0)
    {
        StartCoroutine(WaitShowGetPropPanel(prop, onYes, onNo,icon, des, count));
    }

    /// <summary>
    /// A null onYes is replaced by DoNothing before reaching the panel; onNo is passed as given,
    /// null included.
    /// </summary>
    IEnumerator WaitShowGetPropPanel(IProp prop, Action onYes, Action onNo,string icon="", string des = "",int count=0)
    {
        var uic = new SUIContainer<CfmGetPropPanel>("cfmgetpropui", layer: 300);
        yield return StartCoroutine(ShowInsTipDialog(uic));
        var msgpanel = uic.GetPanel();
        if (onYes == null)
        {
            onYes = DoNothing;
        }
        msgpanel.Show(prop, onYes, onNo, icon, des, count);
    }
    /// <summary>
    /// An empty des is replaced by the localized cs_16 text, and yuanbao defaults to X20.
    /// </summary>
    public void ShowConfirmTask(Action onYes = null, Action onNo = null, string des = "", string yuanbao = "X20")
    {
        if (des == "")
        {
            des = "" + LocalizationManager.Instance.GATData.Get("GameUIManager.cs_16") + "";
        }
        StartCoroutine(WaitShowConfirmTask(onYes, onNo, des, yuanbao));
    }

    IEnumerator WaitShowConfirmTask(Action onYes, Action onNo, string des, string yuanbao)
    {
        var uic = new SUIContainer<ConfirmTaskPanel>("Confirm_Task", layer: 300);
        yield return StartCoroutine(ShowInsTipDialog(uic));
        var msgpanel = uic.GetPanel();
        msgpanel.Show(onYes, onNo, des, yuanbao);
	}

	public void ShowConfirm(string msg, Action onYes = null, Action onNo = null)
    {
        StartCoroutine(WaitShowConfirm(msg, onYes, onNo));
    }

    /// <summary>
    /// Unlike most coroutines here, this one does not end until the panel's Showing turns false,
    /// polled each frame, so a caller that yields on it resumes after the dialog closes;
    /// ShowConfirm itself does not wait.
    /// </summary>
    public IEnumerator WaitShowConfirm(string msg, Action onYes = null, Action onNo = null)
    {
        var uic = new SUIContainer<ConfirmPanel>("confirmui", layer: 300);
        yield return StartCoroutine(ShowInsTipDialog(uic));
        var msgpanel = uic.GetPanel<ConfirmPanel>();
        msgpanel.Show(msg, onYes, onNo);
        while (msgpanel.Showing)
        {
            yield return 1;
        }
    }

    public void ShowInputConfirm<T>(string uiname, Action<string> onYes, Action onNo)
        where T  : InputPanelBase
    {
        StartCoroutine(WaitShowInputConfirm<T>(uiname, onYes, onNo));
    }

    /// <summary>
    /// T must derive from InputPanelBase; Bind gets the callbacks after the dialog coroutine
    /// finishes, and onYes receives a string.
    /// </summary>
    public IEnumerator WaitShowInputConfirm<T>(string uiname, Action<string> onYes, Action onNo)
        where  T : InputPanelBase
    {
        var uic = new SUIContainer<T>(uiname, layer: 300);
        yield return StartCoroutine(ShowInsTipDialog(uic));
        var msgpanel = uic.GetPanel();
        msgpanel.Bind(onYes, onNo);
    }

    // 兑换道具二级确认

    public void ShowConfirmOneClickBuy(Dictionary<string, string> dic, Action onYes = null, Action onNo = null)
    {
        StartCoroutine(WaitShowConfirmOneClickBuy(dic, onYes, onNo));
    }

    private IEnumerator WaitShowConfirmOneClickBuy(Dictionary<string, string> dic, Action onYes, Action onNo)
    {
        // The string dictionary and both callbacks go unchanged to ConfirmOneClickBuy.Show.
        var uic = new SUIContainer<ConfirmOneClickBuy>("confirmui_OneClickBuy", layer: 300);
        yield return StartCoroutine(ShowInsTipDialog(uic));
        var msgpanel = uic.GetPanel<ConfirmOneClickBuy>();
        msgpanel.Show(dic, onYes, onNo);
    }


    public void ShowGetHeroPanel(string genID, GameObject obj = null, int heroId = 0, GameObject sendObj = null, bool zhuanhuan = false)
    {
        StartCoroutine(WaitShowGetHeroConfirm(genID, obj, heroId, sendObj,zhuanhuan));
    }

    IEnumerator WaitShowGetHeroConfirm(string genID, GameObject obj, int heroId = 0, GameObject sendObj = null, bool zhuanhuan=false)
    {
        var uic = new SUIContainer<ConfirmPanel>("barwin", layer: 300);
        yield return StartCoroutine(ShowInsTipDialog(uic));
        var barPanel = uic.GetPanel<BarWinUIPanel>();
        barPanel.SetImg(genID, obj, heroId, sendObj, zhuanhuan);
    }
	
	//连斩界面
    public void ShowMultyAtkRewardPanel(SerData.BattleRewardRes res, RewardOldData olddata, int addexp, MapPassUI mUI)
    {
        StartCoroutine(WaitShowMultyAtkRewardPanel(res, olddata, addexp, mUI));
    }

    IEnumerator WaitShowMultyAtkRewardPanel(SerData.BattleRewardRes res, RewardOldData olddata, int addexp, MapPassUI mUI)
    {
        // The battle reward reply, the old data, the added experience and the map UI reach
        // MultyAtkRewardPanel.Show together.
        var uic = new SUIContainer<MultyAtkRewardPanel>("multyatkui", layer: 300);
        yield return StartCoroutine(ShowInsTipDialog(uic));
        var msgpanel = uic.GetPanel();
        msgpanel.Show(res, olddata, addexp, mUI);
    }
	
	//横扫十次结果界面
    public void ShowSweepBattleTen(SweepBattleTenRes obj, RedHeroBattleData oldData)
    {
        StartCoroutine(WaitShowSweepBattleTen(obj, oldData));
    }

    IEnumerator WaitShowSweepBattleTen(SweepBattleTenRes obj, RedHeroBattleData oldData)
    {
        // Ten-sweep result dialog; the reply and the hero data from before the sweep go to
        // SweepBattleTenPanel.Show.
        var uic = new SUIContainer<SweepBattleTenPanel>("SweepBattleTenUi", layer: 300);
        yield return StartCoroutine(ShowInsTipDialog(uic));
        var msgpanel = uic.GetPanel();
        msgpanel.Show(obj, oldData);
    }
	
	/// <summary>
	/// Empty callback; WaitShowGetPropPanel substitutes it for a missing yes action.
	/// </summary>
	public static void DoNothing()
    {
    }

    //招募酒馆武将
    public void ShowHeroList(EmployUI eui)
    {
        StartCoroutine(WaitShowHeroList(eui));
    }

    IEnumerator WaitShowHeroList(EmployUI eui)
    {
        var uic = new SUIContainer<ConfirmPanel>("employroleui", layer: 300);
        yield return StartCoroutine(ShowInsTipDialog(uic));
        var erui = uic.GetPanel<EmployRoleUI>();
        erui.SetEui(eui);
    }

    //购买食物
    void ShowBuyFood()
    {
        // Reached from TryShowBuyEnergyUI; it opens BuyFood with 0, while ShowBuyGold2 opens the
        // same panel with 1.
        StartCoroutine(WaitShowBuyFood());
    }

    IEnumerator WaitShowBuyFood()
    {
        var uic = new SUIContainer<BuyFoodPanel>("BuyFood", layer: 300);
        yield return StartCoroutine(ShowInsTipDialog(uic));
        var propui = uic.GetPanel();
        propui.Show(0);
    }

    /// <summary>
    /// Replaces a stored area of 0 or below with 1, as ToMapScene does, then loads the Warcraft
    /// scene.
    /// </summary>
    private static void ToWarcrafScene()
    {
        if (LocalStoreData.SLevel.CurAreaMap <= 0)      //没有保存当前区域时点击世界地图按钮默认跳转到0-1
        {
            LocalStoreData.SLevel.CurAreaMap = 1;
        }
        GameManager.LoadLevel("Game_Warcraft", true, false);
    }

    //购买金币
    public void ShowBuyGold2()
    {
        StartCoroutine(WaitShowBuyGold2());
    }

    IEnumerator WaitShowBuyGold2()
    {
        var uic = new SUIContainer<BuyFoodPanel>("BuyFood", layer: 300);
        yield return StartCoroutine(ShowInsTipDialog(uic));
        var propui = uic.GetPanel();
        propui.Show(1);
    }

    public void ShowBattleChange(string money, List<RedHeroData> heros)
    {
        StartCoroutine(WaiteShowBattleChange(money, heros));
    }

    public IEnumerator WaiteShowBattleChange(string money, List<RedHeroData> heros)
    {
        var uic = new SUIContainer<BattleUIChange>("Change", 300);
        yield return StartCoroutine(ShowUI(uic));
        var panel = uic.GetPanel<BattleUIChange>();
        panel.Show(money, heros);
        // The trailing yield only resumes one frame after the panel has been filled.
        yield return 1;
    }


    private IEnumerator WaitShowLevelUpUI(RoleData role, LevelUpData data, GameObject obj, bool isDef = true)
    {
        var uic = new SUIContainer<LevelUpPanel>("levelupui", layer: 300);
        yield return StartCoroutine(ShowUI(uic));
        var panel = uic.GetPanel<LevelUpPanel>();
        if (panel != null)
        {
            panel.Show(role,data,obj);
        }
    }
    /// <summary>
    /// The optional SUIPanel is turned into its GameObject, with null staying null, before the
    /// coroutine starts; isDef defaults to true.
    /// </summary>
    public void ShowLevelUpUI(RoleData role, LevelUpData curlv,SUIPanel obj = null, bool isDef=true)
    {
        GameObject backgo = (obj == null) ? null : obj.gameObject; 
        StartCoroutine(WaitShowLevelUpUI(role,curlv, backgo, isDef));
    }

    //燃炉战界面——————————————————————————————————————————————————我方布防
    public void ShowBCNodeUI(string nodeID, List<RedHeroData> redHeros, string bname, string juntuan, string power, int role,string uid, GameObject sendObj)
    {
        StartCoroutine(WaitShowBCNodeUI(nodeID, redHeros, bname, juntuan, power, role, uid, sendObj));
    }

    IEnumerator WaitShowBCNodeUI(string nodeID, List<RedHeroData> redHeros, string bname, string juntuan, string power, int role ,string uid, GameObject sendObj)
    {
        var uic = new SUIContainer<BcNodeUI>("bcinfoui", layer: 300);
        yield return StartCoroutine(ShowUI(uic));
        var panel = uic.GetPanel();
        // Show runs before SetHeros, so the node header values are set before the hero list.
        panel.Show(nodeID, bname, juntuan, power, role ,uid, sendObj);
        panel.SetHeros(redHeros);
    }

    
    /// <summary>
    /// Opens the team map with no battle info by passing two nulls to BcTeamMapPanel.Show; the
    /// overload below passes real data.
    /// </summary>
    public void ShowBCTeamUI()
    {
        StartCoroutine(WaitShowBCNodeUI());
    }

    public IEnumerator WaitShowBCNodeUI()
    {
        var uic = new SUIContainer<BcTeamMapPanel>("bcteammapui", layer: 100);
        yield return StartCoroutine(ShowUI(uic));
        var panel = uic.GetPanel();
        panel.Show(null,null);
    }

    public void ShowBCTeamUI(SerData.BurningBattleInfo bbi, GameObject obj)
    {
        StartCoroutine(WaitShowBCNodeUI(bbi, obj));
    }

    IEnumerator WaitShowBCNodeUI(SerData.BurningBattleInfo bbi, GameObject obj)
    {
        var uic = new SUIContainer<BcTeamMapPanel>("bcteammapui", layer: 100);
        yield return StartCoroutine(ShowUI(uic));
        var panel = uic.GetPanel();
        panel.Show(bbi, obj);
    }


   //规则界面RUle--燃舱争夺战规则界面
    IEnumerator WaitShowBruningRule()
    {
        var uic = new SUIContainer<Rulecontrl>("rule", layer: 300);
        yield return StartCoroutine(ShowUI(uic));
        var panel = uic.GetPanel();
        // The panel's BG object is switched on after ShowUI has finished.
        panel.BG.SetActive(true);
    }
    public void ShowBruningRule()
    {
        StartCoroutine(WaitShowBruningRule());
    }

    //盗宝贼
    public void ShowStolenTreasureMain()
    {
        StartCoroutine(WaitShowStolenTreasureMain());
    }

    public IEnumerator WaitShowStolenTreasureMain()
    {
        // The Daobaozei case of Show uses the same StolenTreasure name, but through ShowIns and
        // without calling Show().
        var uic = new SUIContainer<StolenTreasureMain>("StolenTreasure", 100);
        yield return StartCoroutine(ShowUI(uic));
        var panel = uic.GetPanel();
        panel.Show();
    }

    public void ShowStolenWar(string lablename, string imgid, int Id, int pos, List<string> objid)
    {
        StartCoroutine(WaitShowStolenWar(lablename, imgid, Id, pos, objid));
    }

    public IEnumerator WaitShowStolenWar(string lablename,string imgid,int Id,int pos, List<string> objid)
    {
        // All five values go to StolenTreasureWar.Show at layer 300.
        var uic = new SUIContainer<StolenTreasureWar>("Stolen", 300);
        yield return StartCoroutine(ShowUI(uic));
        var panel = uic.GetPanel();
        panel.Show(lablename, imgid, Id, pos, objid);
    }

    public void ShowPreciousGet(GetIncome get)
    {
        StartCoroutine(WaiteShowPreciousGet(get));
    }

    IEnumerator WaiteShowPreciousGet(GetIncome get)
    {
        var uic = new SUIContainer<PreciousRewards>("PreciousRewards", 100);
        yield return StartCoroutine(ShowUI(uic));
        var panel = uic.GetPanel();
        // Unpacks gold, wine and gold_b2 from GetIncome, so get must not be null.
        panel.Show(get.gold, get.wine, get.gold_b2);
    }

    public void ShowPreciousPlunder(string[] generals, InFight rival, int id)
    {
        StartCoroutine(WaitShowPlunder(generals, rival, id));
    }

    /// <summary>
    /// PlunderControl is shared by seven openers, all on the plunder name at layer 100, which
    /// differ only in the ShowData overload that receives their data.
    /// </summary>
    public IEnumerator WaitShowPlunder(string[] generals, InFight rival, int id)
    {
        var uic = new SUIContainer<PlunderControl>("plunder", 100);
        yield return StartCoroutine(ShowUI(uic));
        var panel = uic.GetPanel();
        panel.ShowData(generals, rival, id);
    }

    public void ShowPlunder(string rank, string rivalUid, string riavlform)
    {
        StartCoroutine(WaitShowPlunder(rank, rivalUid, riavlform));
    }

    public IEnumerator WaitShowPlunder(string rank, string rivalUid, string riavlform)
    {
        var uic = new SUIContainer<PlunderControl>("plunder", 100);
        yield return StartCoroutine(ShowUI(uic));
        var panel = uic.GetPanel();
        panel.ShowData(rank, rivalUid, riavlform);
    }

    public void ShowPreciousRule()
    {
        StartCoroutine(WaiteShowPreciousRule());
    }

    IEnumerator WaiteShowPreciousRule()
    {
        var uic = new SUIContainer<PreciousRule>("PreciousRule", 100);

        yield return StartCoroutine(ShowUI(uic));
        var panel = uic.GetPanel();
        panel.Show();
    }

    public void ShowPreciousBuildingInformation(PreciousBuilding pre, Dictionary<string, Resoure> resource, int[] myBuilding, string[] generals, string num, GameObject obj, int attAckTime, GameObject go)
    {
        StartCoroutine(WaitShowPreciousBuildingInformation(pre, resource, myBuilding, generals, num, obj, attAckTime, go));
    }

    public IEnumerator WaitShowPreciousBuildingInformation(PreciousBuilding pre, Dictionary<string, Resoure> resource, int[] myBuilding, string[] generals, string num, GameObject obj, int attAckTime, GameObject go)
    {
        // The Fight panel is filled only when found after ShowUI.
        var uic = new SUIContainer<PreciousFight>("Fight", 100);
        yield return StartCoroutine(ShowUI(uic));
        var panel = uic.GetPanel();
        if (panel != null)
        {
            panel.Show(pre, resource, myBuilding, generals, num, obj, attAckTime, go);
        }
    }

    public void ShowPlunder(int id, int pos)
    {
        StartCoroutine(WaitShowPlunder(id, pos));
    }

    public IEnumerator WaitShowPlunder(int id, int pos)
    {
        var uic = new SUIContainer<PlunderControl>("plunder", 100);

        yield return StartCoroutine(ShowUI(uic));
        var panel = uic.GetPanel();
        // Arguments are passed as pos then id, the reverse of this method's own order.
        panel.ShowData(pos, id);
    }

    public void ShowPlunder(string id, string star, string bgName, int energy, string mapid, int besttime, bool dialybattle=false)
    {
        StartCoroutine(WaitShowPlunder(id, star, bgName, energy, mapid, besttime, dialybattle));
    }
    IEnumerator WaitShowPlunder(string id, string star, string bgName, int energy, string mapid, int besttime, bool dialybattle = false)
    {
        var uic = new SUIContainer<PlunderControl>("plunder", 100);
        yield return StartCoroutine(ShowUI(uic));
        var panel = uic.GetPanel();
        panel.ShowData(id, star, bgName, energy, mapid, besttime, dialybattle);
    }

    public void ShowPlunder(int index)
    {
        StartCoroutine(WaiteShowPlunder(index));
    }

    public IEnumerator WaiteShowPlunder(int index)
    {
        var uic = new SUIContainer<PlunderControl>("plunder", 100);
        yield return StartCoroutine(ShowUI(uic));
        var panel = uic.GetPanel();
        panel.ShowData(index);
    }

    public void ShowPlunder(LogRevenge hateData)
    {
        StartCoroutine(WaitShowPlunder(hateData));
    }

    public void ShowPlunder(SerData.PvPSearchRes res, EmPVPType pvpType, GameObject backgo = null)
    {
        StartCoroutine(WaitShowPlunder(res, pvpType, backgo));
    }

    IEnumerator WaitShowPlunder(LogRevenge hateData)
    {
        var uic = new SUIContainer<PlunderControl>("plunder", 100);
        yield return StartCoroutine(ShowUI(uic));
        var panel = uic.GetPanel();
        panel.ShowData(hateData);
    }

    IEnumerator WaitShowPlunder(SerData.PvPSearchRes res, EmPVPType pvpType, GameObject backgo = null)
    {
        var uic = new SUIContainer<PlunderControl>("plunder", 100);
        yield return StartCoroutine(ShowUI(uic));
        var panel = uic.GetPanel();
        panel.ShowData(res, pvpType, backgo);
    }

    public void ShowWarRule(PlayerCost cost, Action onYes = null)
    {
        StartCoroutine(WaitShowWarRule(cost, onYes));
    }

    public IEnumerator WaitShowWarRule(PlayerCost cost, Action onYes = null)
    {
        var uic = new SUIContainer<CfmCostPanel>("war", 100);
        yield return StartCoroutine(ShowUI(uic));
        var panel = uic.GetPanel();
        panel.Show(cost);
        // Unity treats a float yield like any plain value and resumes on the next frame, after
        // panel.Show has already run.
        yield return 0.5f;
    }

    public void ShowRestartUI(string count, Action onYes, Action onNo, string des = "")
    {

        StartCoroutine(WaitShowRestartUI(count, onYes, onNo, des));

    }

    /// <summary>
    /// The three ChuZhan coroutines share BcWarUI at layer 300 and differ in which Show or ShowData
    /// overload fills it.
    /// </summary>
    public IEnumerator WaitShowRestartUI(string count, Action onYes, Action onNo, string des = "")
    {

        var uic = new SUIContainer<BcWarUI>("ChuZhan", 300);
        yield return StartCoroutine(ShowUI(uic));
        var panel = uic.GetPanel();
        panel.Show(count, onYes, onNo, des);
        yield return 0.5f;

    }

    /// <summary>
    /// The public name differs from the coroutine it starts, which is the ShowData variant of
    /// WaitShowRestartUI.
    /// </summary>
    public void ShowResUI(Action onYes, Action onNo, string type, string num=null)
    {
        StartCoroutine(WaitShowRestartUI(onYes, onNo,type, num));
    }

    public IEnumerator WaitShowRestartUI(Action onYes, Action onNo, string type, string num=null)
    {

        var uic = new SUIContainer<BcWarUI>("ChuZhan", 300);
        yield return StartCoroutine(ShowUI(uic));
        var panel = uic.GetPanel();
        panel.ShowData(onYes, onNo, type, num);
        yield return 0.5f;

    }

    public void ShowRestartUI(int num, Action onYes, Action onNo)
    {
        StartCoroutine(WaitShowRestartUI(num, onYes, onNo));
    }

    public IEnumerator WaitShowRestartUI(int num, Action onYes, Action onNo)
    {
        var uic = new SUIContainer<BcWarUI>("ChuZhan", 300);
        yield return StartCoroutine(ShowUI(uic));
        var panel = uic.GetPanel();
        panel.Show(num, onYes, onNo);
        yield return 0.5f;
    }

    //------------------------------------燃炉战战地地图时间状态界面，需要跳转
    public void ShowBCMap()
    {
        StartCoroutine(WaitShowBCMap());
    }




    public IEnumerator WaitShowBCMap()
    {
        

        // Burning map screen at layer 100; Show() runs once the panel is up.
        var gui = new SUIContainer<BruningUIPanel>("burning", layer: 100);
        yield return StartCoroutine(ShowUI(gui));
        var panel = gui.GetPanel();
        panel.Show();
    }

    //--------------------------國戰-晋级界面----------------------------------------------------
    public void ShowtLueduo( int honoer,  int newmoney,  int  money,  string  name,  string  newguanjie, string guanjieImg, string newguanjieImg)
    {
        StartCoroutine(WaitShowLueduo(honoer, newmoney, money, name, newguanjie, guanjieImg, newguanjieImg));
    }

    private IEnumerator WaitShowLueduo(int honoer, int newmoney, int money, string name, string newguanjie, string guanjieImg, string newguanjieImg)
    {
        // All seven values go to shengjie.Show in the order received.
        var uic = new SUIContainer<shengjie>("lueduoshengjie", 300);
        yield return StartCoroutine(ShowUI(uic));
        var panel = uic.GetPanel();
        panel.Show(honoer, newmoney, money, name, newguanjie, guanjieImg, newguanjieImg);
    }

    /// <summary>
    /// Plain coroutine; ShowStageWait starts it, and it switches on the panel's bg object after
    /// ShowUI.
    /// </summary>
    public  IEnumerator ShowStage()
    {
        var uic = new SUIContainer<Stagecontrl>("stage", 100);
        yield return StartCoroutine(ShowUI(uic));
        var panel = uic.GetPanel();
        panel.bg.SetActive(true);
    }

    public void ShowStageWait()
    {
        StartCoroutine(ShowStage());
    }
    public void ShowBattleMask(string type)
    {
        StartCoroutine(WaitShowBattleMask(type));
    }
    /// <summary>
    /// Battle mask with a type string; the overload below shows the same mask without filling it.
    /// </summary>
    IEnumerator WaitShowBattleMask(string type)
    {
        var uic = new SUIContainer<BattleMaskUIPanel>("battlemaskui", layer: 300);
        yield return StartCoroutine(ShowUI(uic));
        var gui = uic.GetPanel();
        gui.Show(type);
    }
    public void ShowBattleMask()
    {
        StartCoroutine(WaitShowBattleMask());
    }
    IEnumerator WaitShowBattleMask()
    {
        var uic = new SUIContainer<BattleMaskUIPanel>("battlemaskui", layer: 300);
        yield return StartCoroutine(ShowUI(uic));
    }



    //--------------------飘字
    public static void ShowTipWord(string msg)
    {
        var ui = AppRoot.GetInstance<GameUIManager>();
        ui.ShowWord(msg); 
    }

    public void ShowBattleYulan(string name)
    {
        StartCoroutine(WaitShowBattleYulan(name));
    }

    public IEnumerator WaitShowBattleYulan(string name)
    {
        // The name is passed to BattleYulan.Show at layer 300.
        var uic = new SUIContainer<BattleYulan>("yulan", 300);
        yield return StartCoroutine(ShowUI(uic));
        var gui = uic.GetPanel();
        gui.Show(name);
    }

    public void ShowBcBox(GameObject obj, string index)
    {
        StartCoroutine(WaitShowBcBox(obj, index));
    }

    public IEnumerator WaitShowBcBox(GameObject obj, string index)
    {
        var uic = new SUIContainer<BoxContrl>("bcboxui", 300);
        yield return StartCoroutine(ShowUI(uic));
        var panel = uic.GetPanel();
        // Convert.ToInt32 turns a null index into 0 and throws FormatException for non-numeric
        // text; 7 passed as a string becomes 7.
        int id = System.Convert.ToInt32(index);
        panel.Show(obj, id);
    }

    /// <summary>
    /// This and the report coroutines below fetch the registered GameUIManager and run its ShowUI
    /// from this component; they are plain IEnumerators, so callers must start them with
    /// StartCoroutine.
    /// </summary>
    public IEnumerator ShowPreciousRepot(GetIncome res)
    {
        var ui = AppRoot.GetInstance<GameUIManager>();
        var uic = new SUIContainer<PreciousResult>("PreciousResult", 100);
        yield return StartCoroutine(ui.ShowUI(uic));
        var panel = uic.GetPanel();
        panel.Show(res);
    }

    public IEnumerator ShowLegionReport( string money, string food, string name, bool type)
    {
        var ui = AppRoot.GetInstance<GameUIManager>();
        var uic = new SUIContainer<LegionReward>("LegionReward", 100);
        yield return StartCoroutine(ui.ShowUI(uic));
        var panel = uic.GetPanel();
        panel.Show(money, food, name, type);
    }

    public IEnumerator ShowLegionReport( string money, string food, int cityName, string legionContribution, bool type, string uid, bool is_occupied_late)
    {
        var ui = AppRoot.GetInstance<GameUIManager>();
        var uic = new SUIContainer<LegionReward>("LegionReward", 100);
        yield return StartCoroutine(ui.ShowUI(uic));
        var panel = uic.GetPanel();
        panel.Show(money, food, cityName, legionContribution, type, uid, is_occupied_late);
    }

    /// <summary>
    /// Chooses rewardwinui or rewardlostui from battle.IsWin; both bind BattleRewardPanel at layer
    /// 100, and the panel receives the same win flag.
    /// </summary>
    public IEnumerator ShowReport(BattleField battle, SerData.BattleRewardRes res, RewardOldData oldrole,int last_cid)
    {
        
        var iswin = battle.IsWin;
        var ui = AppRoot.GetInstance<GameUIManager>();

        string uiRes = iswin ? "rewardwinui" : "rewardlostui";
        var uic = new SUIContainer<BattleRewardPanel>(uiRes, 100);
        yield return StartCoroutine(ui.ShowUI(uic));
        var panel = uic.GetPanel();
        panel.Show(iswin, res, battle, oldrole, last_cid);
        
    }

    public IEnumerator ShowSpecialReport(BattleField battle,SerData.SpecialRewardRes data)
    {
        var iswin = battle.IsWin;
        var ui = AppRoot.GetInstance<GameUIManager>();

        string uiRes = iswin ? "rewardwinui" : "rewardlostui";
        var uic = new SUIContainer<BattleRewardPanel>(uiRes, 100);
        yield return StartCoroutine(ui.ShowUI(uic));
        var panel = uic.GetPanel();
        panel.PlayBurningWinAnim(battle);

    }

    /// <summary>
    /// Unlike the other reports, the prefab name is fixed to lueduo at layer 300 whatever the
    /// outcome; the outcome reaches the panel through iswin.
    /// </summary>
    public IEnumerator ShowPvPReport(BattleField battle, SerData.BattleRewardRes data, RewardOldData oldrole)
    {
        
            var iswin = battle.IsWin;
            var ui = AppRoot.GetInstance<GameUIManager>();

            string uiRes = "lueduo";
            var uic = new SUIContainer<BattlePvPPanel>(uiRes, 300);
            yield return StartCoroutine(ui.ShowUI(uic));
            var panel = uic.GetPanel();
            panel.Show(iswin, data, battle, oldrole);
       
    }
    
    public IEnumerator ShowBossReport(string money, string food, string dmg, bool isWin, bool isSelf)
    {
        var ui = AppRoot.GetInstance<GameUIManager>();

        // The five values, including both flags, go to BossReward.Show once the panel is up.
        var uic = new SUIContainer<BossReward>("BossReward", 100);
        yield return StartCoroutine(ui.ShowUI(uic));
        var panel = uic.GetPanel();
        panel.Show(money, food, dmg, isWin, isSelf);
    }
	
	/// <summary>
	/// Static entry that reaches the private guide opener through the registered instance.
	/// </summary>
	public static void AddGuidePanel()
    {
        AppRoot.GetInstance<GameUIManager>().ShowGuidePanel();
    }

    private void ShowGuidePanel()
    {
        StartCoroutine(WaitShowGuidePanel());
    }

    private IEnumerator WaitShowGuidePanel()
    {
        // Layer 400 is the highest layer value passed anywhere in this manager.
        var uic = new SUIContainer<GuidePanel>("guideui", 400);
        yield return StartCoroutine(ShowUI(uic));
    }





    /// <summary>
    /// The coroutine takes isworld last, after fangxiang and maodian, so this call reorders the
    /// arguments; keep the two orders matched when changing either signature.
    /// </summary>
    public void ShowSoftBootPanel2(string mname, string str, Transform parent, List<float> localPos, string layer, int num, bool isworld = false, string fangxiang = "up", int maodian = 0)
    {
        StartCoroutine(WaitShowSoftBootPanel2(mname,str, parent, localPos, layer, num, fangxiang, maodian, isworld));
    }

    private IEnumerator WaitShowSoftBootPanel2(string mname, string str, Transform parent, List<float> localPos, string layer, int num, string fangxiang = "up", int maodian = 0, bool isworld = false)
    {
        var uic = new SUIContainer<SoftBootPanel>("softBootui2", layer: 390);
        yield return StartCoroutine(ShowUI(uic));
        var panel = uic.GetPanel();
        panel.Show2(mname,str, parent, localPos, layer, num, fangxiang, maodian, isworld);
    }

    //购买体力界面
    public IEnumerator TryShowBuyEnergyUI()
    {
        // Refreshes the buy count through CacheData first. A null count after the refresh ends
        // silently; otherwise the limit is VipLevel plus 2, so at VIP 3 a count of 5 shows the red
        // limit message while 4 opens the buy panel.
        var cache = AppRoot.GetInstance<CacheData>();
        yield return StartCoroutine(cache.WaitGetBuyEnergyCount());
        var count = CacheData.BuyFoodCount;
        if (count == null)
        {
            yield break;
        }

        if (count != null && count.Value >= PlayerData.VipLevel + 2)
        {
            ShowWord("" + LocalizationManager.Instance.GATData.Get("GameUIManager.cs_14") + "" + LocalizationManager.Instance.GATData.Get("GameUIManager.cs_5") + LocalizationManager.Instance.GATData.Get("GameUIManager.cs_15") + "",
                    new Vector3(0f, 120f, -100f), new Vector3(0f, 140f, -100f), Color.red);
        }
        else
        {
            ShowBuyFood();
        }
    }

    //--------------------------（提升奖项）升级奖励界面----------------------------------------------------
    public void ShowUpLvReward()
    {
        StartCoroutine(WaitShowUpLvReward());
    }

    IEnumerator WaitShowUpLvReward()
    {
        // Upgrade reward screen at layer 100, filled by Show() with no data.
        var uic = new SUIContainer<UpLvReward>("UpLvReward", layer: 100);
        yield return StartCoroutine(ShowInsTipDialog(uic));
        var msgpanel = uic.GetPanel();
        msgpanel.Show();
    }

    public void ShowVipLvPanel()
    {
        StartCoroutine(WaitShowVipLvPanel());
    }

    IEnumerator WaitShowVipLvPanel()
    {
        // Same VipUi2 name and VipPanel2 type as the VipUi case of Show, but opened through
        // ShowInsTipDialog and followed by Show().
        var uic = new SUIContainer<VipPanel2>("VipUi2", layer: 100);
        yield return StartCoroutine(ShowInsTipDialog(uic));
        var msgpanel = uic.GetPanel();
        msgpanel.Show();
    }

    //--------------------------（提升奖项）升级奖励界面 还有二级确认界面----------------------------------------------------
    public void ShowGoUpLvReward()
    {
        StartCoroutine(WaitShowGoUpLvReward());
    }

    IEnumerator WaitShowGoUpLvReward()
    {
        // Confirm step for the level reward, shown at layer 300 without filling the panel.
        var uic = new SUIContainer<UpLvRewardComfirm>("UpLvRewardConfirm", layer: 300);
        yield return StartCoroutine(ShowInsTipDialog(uic));
    }
    //---------------------------------------------国战-免责----------------------------------------
    public void ShowMianzePanel()
    {
        StartCoroutine(WaitShowMianzePanel());
    }
    public IEnumerator WaitShowMianzePanel()
    {
        var uic = new SUIContainer<MianzePanel>("mianzeUi", 300);
        yield return StartCoroutine(ShowUI(uic));
        var gui = uic.GetPanel<MianzePanel>();
    }

    public void ShowPlunderReward()
    {
        StartCoroutine(WaitShowPlunderReward());
    }

    IEnumerator WaitShowPlunderReward()
    {
        // The plunder reward panel is filled by Show() with no arguments.
        var uic = new SUIContainer<PlunderReward>("PlunderRewardUI", layer: 100);
        yield return StartCoroutine(ShowInsTipDialog(uic));
        var msgpanel = uic.GetPanel();
        msgpanel.Show();
    }

    //-----------------------(提升奖励）充值福利界面------------------------------------
    public void ShowRechargeReward()
    {
        StartCoroutine(WaitShowRechargeReward());
    }

    IEnumerator WaitShowRechargeReward()
    {
        var uic = new SUIContainer<RechargeReward>("RechargeReward", layer: 100);
        yield return StartCoroutine(ShowInsTipDialog(uic));
        var msgpanel = uic.GetPanel();
        msgpanel.Show();
    }

    public void ShowNot(NoticeData data)
    {
        StartCoroutine(WaitShowNot(data));
    }

    IEnumerator WaitShowNot(NoticeData data)
    {
        // Notice data goes to NotPanel.Show after the layer 300 dialog is up.
        var uic = new SUIContainer<NotPanel>("Not", layer: 300);
        yield return StartCoroutine(ShowInsTipDialog(uic));
        var msgpanel = uic.GetPanel();
        msgpanel.Show(data);
    }

    public void ShowPremierRecharge()
    {
        StartCoroutine(WaitShowPremierRecharge());
    }

    IEnumerator WaitShowPremierRecharge()
    {
        var uic = new SUIContainer<PremierRecharge>("PremierRecharge", layer: 100);
        yield return StartCoroutine(ShowInsTipDialog(uic));
        var msgpanel = uic.GetPanel();
        msgpanel.Show();
    }

    public void ShowRewardInfo(int type,int bussid, Dictionary<string, BussinessReward> rewards, int rewardid, int donevalue, bool cantget, GameObject obj)
    {
        StartCoroutine(WaitShowRewardInfo(type, bussid, rewards, rewardid, donevalue, cantget, obj));
    }

    IEnumerator WaitShowRewardInfo(int type, int bussid, Dictionary<string, BussinessReward> rewards, int rewardid, int donevalue, bool cantget, GameObject obj)
    {
        // All seven reward values, including the calling object, go to RewardInfo.Show.
        var uic = new SUIContainer<RewardInfo>("Info", layer: 300);
        yield return StartCoroutine(ShowInsTipDialog(uic));
        var msgpanel = uic.GetPanel();
        msgpanel.Show(type, bussid, rewards, rewardid, donevalue, cantget, obj);
    }

    public void ShowActiveCenter()
    {
        StartCoroutine(WaitShowActiveCenter());
    }
    IEnumerator WaitShowActiveCenter()
    {
        // Layer -10 is the only negative layer in this manager; InitData is started as a separate
        // coroutine, so this coroutine finishes without waiting for it.
        var uic = new SUIContainer<ActivityCenter>("activitycenterui", layer: -10);
        yield return StartCoroutine(ShowUI(uic));
        var msgpanel = uic.GetPanel();
        StartCoroutine (msgpanel.InitData());
    }

    public IEnumerator ShowActivePage(Type type,string activetype)
    {
        // Builds a non-generic container from a runtime Type, so one method can open any activity
        // page whose UI name is activetype.
        var uic = new SUIContainer(activetype, layer: 100,type: type);
        yield return StartCoroutine(ShowUI(uic));
        var msgpanel = uic.GetPanel<ActivityPagePanel>();
    }



    public void ShowRule(string msg)
    {
        StartCoroutine(WaitShowRule(msg));
    }

    IEnumerator WaitShowRule(string msg)
    {
        // The rule text goes straight to the Rule panel's Show.
        var uic = new SUIContainer<Rule>("ShowRule", layer: 300);
        yield return StartCoroutine(ShowInsTipDialog(uic));
        var msgpanel = uic.GetPanel();
        msgpanel.Show(msg);
    }

    public void ShowTownInfo(int lv)
    {
        StartCoroutine(WaitShowTownInfo(lv));
    }

    IEnumerator WaitShowTownInfo(int lv)
    {
        // lv goes to NextUnLockInfo.Show once the dialog is up.
        var uic = new SUIContainer<NextUnLockInfo>("NextUnLockInfo", layer: 300);
        yield return StartCoroutine(ShowInsTipDialog(uic));
        var msgpanel = uic.GetPanel();
        msgpanel.Show(lv);
    }

    public IEnumerator OpenJieyuanUI(YuanInfo info, RedHeroData heroid, bool hasyuan)
    {
        // The info, the flag and the hero are passed to ShowInfo in a different order than
        // received: info, hasyuan, then heroid.
        var uic = new SUIContainer<JieyuanUIPanel>("jieyuanui", 300);
        yield return StartCoroutine(ShowInsTipDialog(uic));
        var propui = uic.GetPanel();
        propui.ShowInfo(info, hasyuan, heroid);
    }

    public IEnumerator OpenHeroYuanUI(YuanInfoRes info)
    {
        var uic = new SUIContainer<HeroYuanUIPanel>("heroyuanui", 300);
        yield return StartCoroutine(ShowInsTipDialog(uic));
        var propui = uic.GetPanel();
        propui.ShowInfo(info);
    }

    // 刷新英雄缘数据
    public IEnumerator BackHeroYuanUI()
    {
        var uic = new SUIContainer<HeroYuanUIPanel>("heroyuanui", 300);
        yield return StartCoroutine(ShowInsTipDialog(uic));
        var propui = uic.GetPanel();
        // Reopens the same heroyuanui name and calls ShowInfo with no argument.
        propui.ShowInfo();
        yield break;
    }

    //黑龙-请求准备阶段-----------------------------------
    public void ShowSuona()
    {
        StartCoroutine(WaitShowSuona());
    }

    IEnumerator WaitShowSuona()
    {
        // Suona panel at layer 300 filled by Show() with no data.
        var uic = new SUIContainer<Suona>("Suona", layer: 300);
        yield return StartCoroutine(ShowInsTipDialog(uic));
        var msgpanel = uic.GetPanel();
        msgpanel.Show();
    }
    
    //小秘书
    public void ShowXiaoMiShu()
    {
		StartCoroutine (WaitShowXiaoMiShu ());
    }
    public IEnumerator WaitShowXiaoMiShu()
    {
    	// The XiaoMiShu case of Show reaches this panel; ShowInfo runs after the dialog coroutine.
    	var uic = new SUIContainer<SecretaryPanel>("secretartyui", layer: 100);
      	yield return StartCoroutine(ShowInsTipDialog(uic));
      	var ui = uic.GetPanel ();
		ui.ShowInfo ();
    }
    
    
    public void ShowBoxBuyKey(string itemName)
    {
    	StartCoroutine(WaitShowBoxBuyKey(itemName));
    }
    
    IEnumerator WaitShowBoxBuyKey(string itemName)
    {
      	// ShowInfo on BoxBuyKey runs only if the panel is found, with the item name passed
      	// through.
      	var uic = new SUIContainer<BoxBuyKey>("BoxBuyKey", layer: 300);
      	yield return StartCoroutine(ShowInsTipDialog(uic));
      	var ui = uic.GetPanel ();
        if (ui != null)
        {
            ui.Show(itemName);
        }
    }
    
    public void ShowWorldBoss()
    {
        // Unity's string overload finds WaitShowWorldBoss on this component at run time, so
        // renaming that method breaks this call without a compile error.
        StartCoroutine("WaitShowWorldBoss");
    }

    /// <summary>
    /// info is optional and reaches WroldBossPartUI.ShowInfo as an object together with the state.
    /// </summary>
    public void ShowWorldBossUpper(WorldBossUIState state, object info=null)
    {
        StartCoroutine(OpenWordBossPartUI(state, info));
    }

    public IEnumerator WaitShowWorldBoss()
    {
        var uic = new SUIContainer<WroldBossUIPanel>("worldbossui", layer: 100);
        yield return StartCoroutine(ShowUI(uic));
        var propui = uic.GetPanel();
        propui.ShowInfo();
    }


    public IEnumerator OpenWordBossPartUI(WorldBossUIState state,object info)
    {
        var uic = new SUIContainer<WroldBossPartUI>("worldbosspartpal", 300);
        yield return StartCoroutine(ShowInsTipDialog(uic));
        var propui = uic.GetPanel();
        propui.ShowInfo(state, info);
    }
    
    //展示翅膀
    public void ShowWingMain(RedHeroData Data,bool ischangehero=false)
    {
      	StartCoroutine(WaitWingMain( Data,ischangehero));
    }
    public IEnumerator WaitWingMain( RedHeroData Data, bool ischangehero=false)
    {
    	// The bag fetch and the dialog run one after the other, and the panel is filled only after
    	// both have finished.
    	var uic = new SUIContainer<WingPanel>("wingui", layer: 100);
      	yield return StartCoroutine(PlayerData.WaitGetBagProps()); // the wing screen lists the bag's wings and materials
      	yield return StartCoroutine(ShowInsTipDialog(uic));
      	var ui = uic.GetPanel ();
		ui.ShowInfo (Data, ischangehero);
    }
    
    public void ShowHeroListWing()
    {
      	StartCoroutine(WaitShowHeroListWing());
    }
    
    IEnumerator WaitShowHeroListWing()
    {
      	// Wing hero list at layer 300, filled by Show() with no data.
      	var uic = new SUIContainer<WingHeroList>("wingherolist", layer: 300);
      	yield return StartCoroutine(ShowInsTipDialog(uic));
      	var msgpanel = uic.GetPanel ();
		msgpanel.Show ();
    }
	
	/// <summary>
	/// canpiliang defaults to true and maxNum to -1; both go to ShopFastBuyPanel.Show unchanged,
	/// and action receives the BuyShopRes.
	/// </summary>
	public void ShowFastBuyShow(int id, int  sigelGold, int num, bool canpiliang=true, int maxNum=-1,System.Action<BuyShopRes> action=null)
    {
      	StartCoroutine(WaitShowFastBuyShow(id,sigelGold,num,canpiliang,maxNum,action));
    }
    
    public IEnumerator WaitShowFastBuyShow(int id, int  sigelGold, int num, bool canpiliang=true, int maxNum=-1,System.Action<BuyShopRes> action=null)
    {
      	var uic = new SUIContainer<ShopFastBuyPanel>("fastbuyui", layer: 300);
      	yield return StartCoroutine(ShowInsTipDialog(uic));
      	var msgpanel = uic.GetPanel<ShopFastBuyPanel>();
		msgpanel.Show (id,sigelGold, num, canpiliang, maxNum, action);
    }
    
    //以下宝石
    internal void ShowGemMainUI()
    {
        StartCoroutine(WaitGemMain());
    }

    public IEnumerator WaitGemMain()
    {
        // Players below Lv 50 get green floating text with 50 formatted in and nothing opens; at
        // Lv 49 the coroutine stops here, at Lv 50 GemMainUI opens.
        if (PlayerData.Lv < 50)
        {
            GameUIManager ui = AppRoot.GetInstance<GameUIManager>();
            ui.ShowWord(string.Format("宝石機能はLv{0}に達したら開放します",50));
            yield break;
        }

        var uic = new SUIContainer<GemMainUI>("GemMainUI", layer: 100);
        yield return StartCoroutine(ShowInsTipDialog(uic));
    }
    //宝石总展示
    public void ShowGemShowInfo()
    {
        StartCoroutine(WaitGemShowInfo());
    }

    public IEnumerator WaitGemShowInfo()
    {
        // Gem overview dialog at layer 300, shown without data like the gem operation, upgrade,
        // load and sypathize dialogs below.
        var uic = new SUIContainer<GemShowInfoUI>("GemShowInfoUI", layer: 300);
        yield return StartCoroutine(ShowInsTipDialog(uic));
    }
    //选择武将
    public void ShowGemHero(Action action)
    {
        StartCoroutine(WaitGemHero(action));
    }

    public IEnumerator WaitGemHero(Action action)
    {
        var uic = new SUIContainer<GemHerosUI>("GemHerosUI", layer: 300);
        yield return StartCoroutine(ShowInsTipDialog(uic));
        // The callback runs only after the hero selection dialog has been shown; a null callback
        // is skipped.
        if (action != null)
        {
            action();
        }
    }
    //宝石操作页面
    public void ShowGemOpteration()
    {
        StartCoroutine(WaitGemOpteration());
    }

    public IEnumerator WaitGemOpteration()
    {
        var uic = new SUIContainer<GemOpterationUI>("GemOpterationUI", layer: 300);
        yield return StartCoroutine(ShowInsTipDialog(uic));
    }
    //宝石升级界面
    public void ShowGemUpgrade()
    {
        StartCoroutine(WaitGemUpgrade());
    }

    public IEnumerator WaitGemUpgrade()
    {
        var uic = new SUIContainer<GemUpgradeUI>("GemUpgradeUI", layer: 300);
        yield return StartCoroutine(ShowInsTipDialog(uic));
    }

    public void ShowGemLoadUI()
    {
        StartCoroutine(WaitGemLoadUI());
    }

    public IEnumerator WaitGemLoadUI()
    {
        var uic = new SUIContainer<GemLoadUI>("GemLoadUI", layer: 300);
        yield return StartCoroutine(ShowInsTipDialog(uic));
    }

    internal void ShowGemSypathize()
    {
        StartCoroutine(WaitGemSypathizeUI());
    }

    public IEnumerator WaitGemSypathizeUI()
    {
        var uic = new SUIContainer<GemSypathizeUI>("GemSypathizeUI", layer: 300);
        yield return StartCoroutine(ShowInsTipDialog(uic));
    }
    //宝石兑换商店
    public void ShowExchangeShop()
    {
        StartCoroutine(WaitExchangeShop());
    }

    public IEnumerator WaitExchangeShop()
    {
        // Exchange shop at layer 100; the panel is fetched after the dialog but given no data.
        var uic = new SUIContainer<ExchangeShopPanel>("ExchangeShop", layer: 100);
        yield return StartCoroutine(ShowInsTipDialog(uic));
        var  ui = uic.GetPanel<ExchangeShopPanel>();

    }


    //神将界面
    public void ShowGodUI(RedHeroData Data)
    {

        StartCoroutine(WaitShowGodUI( Data));
    }

    public IEnumerator WaitShowGodUI(RedHeroData Data)
    {
        // The hero data goes to GodHeroPanel.ShowUI once the dialog coroutine has finished.
        var uic = new SUIContainer<GodHeroPanel>("GodHeroUI", layer: 100);
        yield return StartCoroutine(ShowInsTipDialog(uic));
        var  ui = uic.GetPanel<GodHeroPanel>();
        ui.ShowUI(Data);
    }

    //列出神将武将
    public void ShowHeroListGod()
    {
        StartCoroutine(WaitShowHeroListGod());
    }

    IEnumerator WaitShowHeroListGod()
    {
        // God hero list at layer 300; Show() is called with no data after the dialog is up.
        var uic = new SUIContainer<GodHeroList>("godherolist", layer: 300);
        yield return StartCoroutine(ShowInsTipDialog(uic));
        var msgpanel = uic.GetPanel<GodHeroList>();
        msgpanel.Show();
    }
}
