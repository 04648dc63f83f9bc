/*
 * VIP popup that switches between a shop view (MyPanels[0]) and a level-description view
 * (MyPanels[1]), sells shop items and claims level rewards. Awake subscribes to three
 * PlusinUnitySend events, which OnDestroy removes, and draws the level and experience header. Each
 * time the panel is shown, InitInfo fetches charge info from the server, and that result asks the
 * SDK for prices. The SDK answers through OnQueryShopListInfo or OnNullShopListInfo, and either
 * one rebuilds the grid of VipControll entries. Buying and claiming run as coroutines sharing the
 * isQingqiu flag. Their callbacks rely on Last_vipControll, Last_sender and Last_lv, saved before
 * each request.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using GameData;
using JetBrains.Annotations;

public class VipPanel2 : PopUIPanel 
{
    enum VipType
    {
        shop,
        des
    }

    /// <summary>
    /// 充值按钮（切换界面）
    /// </summary>
    public UISprite Btn_chongzhi_tq;
    /// <summary>
    /// Label_exp
    /// </summary>
    public UILabel Lab_exp;
    /// <summary>
    /// //进度条
    /// </summary>
    public UISprite Spr_exp;
    /// <summary>
    /// 距离下一级所需经验
    /// </summary>
    public UILabel Lab_nextNeed;

    /// <summary>
    /// VIP等级
    /// </summary>
    public UILabel lab_VipLv;
    /// <summary>
    /// Vip等级
    /// </summary>
    public VipLv Vip_top;
    /// <summary>
    /// 下一级Vip等级
    /// </summary>
    public VipLv Vip_top2;
    /// <summary>
    /// VIP描述界面的VIP等级
    /// </summary>
    public VipLv VipDesTitle;
    /// <summary>
    /// 预制——商品
    /// </summary>
    public GameObject Prefab_Shop;
    /// <summary>
    /// 存放商品（3个商品为一行）
    /// </summary>
    public UIGrid Grid_panel1;

    /// <summary>
    /// 存储两个界面，0商城界面,1VIP描述界面
    /// </summary>
    public GameObject[] MyPanels;

    /// <summary>
    ///VIP领取信息
    /// </summary>
    public FetchedInfo M_FetchedInfo;

    private PlusinUnitySend m_sender;
    private NetworkManager m_net;

    /// <summary>
    /// InitInfo flips the view away from whatever value is stored here. Init sets des, so the panel
    /// normally opens on the shop view. Calling Show() after Awake sets shop, which makes it open
    /// on the description view.
    /// </summary>
    private VipType MyType = VipType.shop;

    /// <summary>
    /// Set by OnGetChargeInfoRes and read by both SDK callbacks. If either callback runs while this
    /// is null, no entries are built.
    /// </summary>
    private VipRes m_VipRes;//获取到的vip商品信息

    /// <summary>
    /// Holds every entry the SDK callbacks create. ClearShopItems empties it and GetVipControll
    /// searches it.
    /// </summary>
    List<VipControll> List_VipControll;// 记录当前的商品方便通知刷新界面

    /// <summary>
    /// Saved in CheckIsCanBuy so that OnCheckIsCanBuyRes, which only receives the server reply,
    /// knows which item to buy.
    /// </summary>
    public VipControll Last_vipControll;//购买的时候记录的商品信息

    /// <summary>
    /// Shared by purchases and reward claims, so only one such request runs at a time. A click
    /// while one is running is ignored, not queued.
    /// </summary>
    private bool isQingqiu = false;//是否正在请求接口

    /// <summary>
    /// The claim button that started LingquFun. The reward callback switches it to the claimed
    /// sprite and disables its collider.
    /// </summary>
    private GameObject Last_sender;

    /// <summary>
    /// The level being claimed. The reward callback adds it to the fetched list.
    /// </summary>
    private int Last_lv;

    /// <summary>
    /// Only changes MyType; the view itself switches on the next InitInfo run.
    /// </summary>
    public void Show()
    {
        MyType = VipType.shop;
    }

    internal override void OnDestroy()
    {
        // Removes the handlers added in Awake. A new delegate instance still unsubscribes, because
        // C# matches delegates by target and method.
        m_sender.OnQueryShopListInfo -= new GatMSDKCallBack.QueryShopListCallback(OnQueryShopListInfo);
        m_sender.OnMelvofenDidPayInfo -= new GatMSDKCallBack.MelvofenDidPayCallback(OnMelvofenDidPayInfo);
        m_sender.OnNullShopListInfo -= new GatMSDKCallBack.NullShopListCallback(OnNullShopListInfo);
    }

    /// <summary>
    /// Only shows a message. Card expiry and the header are updated separately in NetPaySuccess.
    /// </summary>
    void OnMelvofenDidPayInfo(string info)
    {
        var m_UI = AppRoot.GetInstance<GameUIManager>();
        m_UI.ShowWord(LocalizationManager.GetShowWord("BugGold2Success"));
    }

    internal override void Awake()
    {
        // The list is created before the SDK events are hooked, so a callback can always add to
        // it.
        List_VipControll = new List<VipControll>();
        m_net = AppRoot.GetInstance<NetworkManager>();
        m_sender = AppRoot.GetInstance<PlusinUnitySend>();
        m_sender.OnQueryShopListInfo += new GatMSDKCallBack.QueryShopListCallback(OnQueryShopListInfo);
        m_sender.OnMelvofenDidPayInfo += new GatMSDKCallBack.MelvofenDidPayCallback(OnMelvofenDidPayInfo);
        m_sender.OnNullShopListInfo += new GatMSDKCallBack.NullShopListCallback(OnNullShopListInfo);
        Init();
        base.Awake();
    }

    /// <summary>
    /// Draws the header with the current level and progress toward the next level. It also sets
    /// MyType to des, which decides the first view InitInfo opens.
    /// </summary>
    private void Init()
    {
        lab_VipLv.text = PlayerData.VipLevel.ToString();
        MyType = VipType.des;
        Vip_top.Show(PlayerData.VipLevel.ToString());
        // Config for the next level. A null result means there is no higher level, so the
        // next-level badge is hidden and the bar is filled.
        VipDataConfigItem curVip = ConfigManager.GetConfig<VipDataConfigItem>((PlayerData.VipLevel+1));
        if (curVip == null)
        {
            Vip_top2.gameObject.SetActive(false);
            Lab_exp.text = string.Empty;
            Spr_exp.fillAmount = 1;
            Lab_nextNeed.text = string.Empty;
        }
        else
        {
            Vip_top2.Show((PlayerData.VipLevel+1).ToString());
            Lab_exp.text = PlayerData.VipExp + "/" + curVip.CumulativePay;
            // Multiplying by 1.0f avoids integer division. For example, VipExp 300 with
            // CumulativePay 500 gives fill 0.6, label "300/500" and next need "200".
            Spr_exp.fillAmount = PlayerData.VipExp * 1.0f / curVip.CumulativePay;
            Lab_nextNeed.text = (curVip.CumulativePay - PlayerData.VipExp).ToString();
        }
    }

    public override void OnUIShow(object[] args)
    {
        // Runs on every show, so prices, bag data and the view are reloaded each time.
        StartCoroutine(InitInfo());
        base.OnUIShow(args);
    }

    IEnumerator InitInfo()
    {
        // Each step waits for the one before. The grid is not built here but later, in whichever
        // SDK callback the query in OnGetChargeInfoRes triggers.
        yield return StartCoroutine(m_net.GetChargeInfo(OnGetChargeInfoRes));

        //获取道具信息
        yield return StartCoroutine(PlayerData.WaitGetBagProps());

        // Cached claim data is reused, and the network is asked only when nothing is cached.
        if (CacheData.Fetched_Info == null)
        {
            yield return StartCoroutine(m_net.GetVipFetchedInfo(OnGetVipFetchedInfoRes));
        }
        else
        {
            OnGetVipFetchedInfoRes(CacheData.Fetched_Info);
        }

        // Toggles the view, with the same steps as ChangeTypeShow, but sets the sprite on
        // Btn_chongzhi_tq instead of a clicked sender.
        if (MyType == VipType.shop)//切换回描述界面
        {
            MyType = VipType.des;
            MyPanels[0].GetComponent<UIDragObject>().enabled = false;
            MyPanels[0].SetActive(false);
            MyPanels[1].SetActive(true);
            MyPanels[1].GetComponent<VipChildControll>().Show(PlayerData.VipLevel);
            Btn_chongzhi_tq.spriteName = "Vip2_15";
        }
        else//切换回商店界面
        {
            MyType = VipType.shop;
            MyPanels[0].GetComponent<UIDragObject>().enabled = true;
            MyPanels[0].SetActive(true);
            MyPanels[1].SetActive(false);
            Btn_chongzhi_tq.spriteName = "Vip2_16";
            Grid_panel1.Reposition();
        }
    }

    protected override void OnClose()
    {
        // The main UI is shown before the base close logic runs.
        ShowMainUI();
        base.OnClose();
    }

    /// <summary>
    /// 获取VIP商品信息
    /// </summary>
    /// <param name="obj">VIP商品的信息</param>
    private void OnGetChargeInfoRes(VipRes obj)
    {
        // Caches the reply even when info is null.
        CacheData.Cache_VipRes = obj;
        Debug.Log(obj.info != null ? obj.info.Count : 0);
        m_VipRes = obj;
        // The SDK is asked for prices only when there are items and login info. Without that no
        // SDK callback follows and no entries are built.
        if (obj.info != null && CacheData.Tencent_Logininfo != null)
        {
            // Joins all shop ids with commas: ids a, b, c give "a,b,c".
            string temp = string.Empty;
            foreach (ShopInfo item in obj.info)
            {
                if (temp != string.Empty)
                {
                    temp = temp + "," + item.shop_id;
                }
                else
                {
                    temp += item.shop_id;
                }
            }
            Debug.Log("Test:" + CacheData.Tencent_Logininfo.ServerID + temp);
            //从腾讯SDK里面拿数据
            m_sender.GatQueryShopList(CacheData.Tencent_Logininfo.ServerID, temp, string.Empty);
        }
    }

    /// <summary>
    /// 获取到商品信息后 展示商店界面
    /// </summary>
    private void OnQueryShopListInfo(GatQueryShopListInfo ret)
    {
        Debug.Log("OnQueryShopListInfo");
        Debug.Log(ret);
        // Maps SDK productId to price string. A duplicate productId would make Dictionary.Add
        // throw.
        Dictionary<string, string> cell = new Dictionary<string, string>();
        if (ret != null && ret.ShopList != null)
        {
            foreach (SkuDetails iven in ret.ShopList)
            {
                cell.Add(iven.productId, iven.price);
                Debug.Log(iven.productId + iven.price);
            }
        }
        // The grid is rebuilt only when at least one price came back; otherwise the existing
        // entries stay.
        if (cell.Count > 0 && m_VipRes != null && m_VipRes.info != null)
        {
            ClearShopItems();
            foreach (ShopInfo shopi in m_VipRes.info)
            {
                // Items the SDK returned no price for are left out of the grid.
                if (cell.ContainsKey(shopi.shop_id))//是否拿到这个商品的信息
                {
                    GameObject go_btn = GameObject.Instantiate(Prefab_Shop) as GameObject;
                    go_btn.transform.parent = Grid_panel1.transform;
                    go_btn.transform.localScale = Vector3.one;
                    go_btn.transform.localPosition = Vector3.zero;
                    VipControll vipcontroll = go_btn.GetComponent<VipControll>();
                    List_VipControll.Add(vipcontroll);
                    // Items whose id is missing from melvofen_first, or every item when it is null,
                    // get shouchong true and show des_first.
                    if (m_VipRes.melvofen_first == null || !m_VipRes.melvofen_first.ContainsKey(shopi.shop_id))
                    {
                        vipcontroll.Show(shopi, cell[shopi.shop_id],true);
                    }
                    else
                    {
                        vipcontroll.Show(shopi, cell[shopi.shop_id]);
                    }
                    go_btn.SetActive(true);
                }
            }
            Grid_panel1.Reposition();
        }
    }

    /// <summary>
    /// Builds every item with an empty price, so each entry keeps the prefab's price text.
    /// </summary>
    private void OnNullShopListInfo(string str)
    {
        Debug.Log("OnNullShopListInfo");
        if (m_VipRes != null && m_VipRes.info != null)
        {
            ClearShopItems();
            foreach (ShopInfo shopi in m_VipRes.info)
            {
                GameObject go_btn = GameObject.Instantiate(Prefab_Shop) as GameObject;
                go_btn.transform.parent = Grid_panel1.transform;
                go_btn.transform.localScale = Vector3.one;
                go_btn.transform.localPosition = Vector3.zero;
                VipControll vipcontroll = go_btn.GetComponent<VipControll>();
                List_VipControll.Add(vipcontroll);
                if (m_VipRes.melvofen_first == null || !m_VipRes.melvofen_first.ContainsKey(shopi.shop_id))
                {
                    vipcontroll.Show(shopi, string.Empty, true);
                }
                else
                {
                    vipcontroll.Show(shopi, string.Empty);
                }
                go_btn.SetActive(true);
            }
            Grid_panel1.Reposition();
        }
    }

    /// <summary>
    /// Destroys all current entries before a rebuild.
    /// </summary>
    private void ClearShopItems()
    {
        foreach (VipControll item in List_VipControll)
        {
            if (item != null)
            {
                // Detaching first matters because Unity defers Destroy to the end of the frame.
                // Without it, the Grid_panel1.Reposition that follows would still lay out the old
                // children.
                item.transform.parent = null;
                GameObject.Destroy(item.gameObject);
            }
        }
        List_VipControll.Clear();
    }

    /// <summary>
    /// 获取VIP（已领取列表）信息
    /// </summary>
    public void OnGetVipFetchedInfoRes(FetchedInfo obj)
    {
        // Stored in two places. VipReward reads M_FetchedInfo, while OnClickLingqu and InitInfo
        // read the cache.
        M_FetchedInfo = obj;
        CacheData.Fetched_Info = obj;
    }

    /// <summary>
    /// 购买
    /// </summary>
    public void OnClickProp(GameObject sender)
    {
        StartCoroutine(CheckIsCanBuy(sender));

    }

    IEnumerator CheckIsCanBuy(GameObject sender)
    {
        // Drops the click if any purchase or claim request is still running.
        if (isQingqiu)
        {
            yield break;
        }
        isQingqiu = true;

        VipControll vc = sender.GetComponent<VipControll>();
        Last_vipControll = vc;
        // The flag is cleared only after this request, and with it OnCheckIsCanBuyRes, has
        // finished.
        yield return StartCoroutine(m_net.IsCanBuy(OnCheckIsCanBuyRes, vc.M_shopinfo.shop_id));
        isQingqiu = false;
    }

    private void OnCheckIsCanBuyRes(IsCanBuy obj)
    {
        // Any value other than 1 ends the purchase silently. Without Tencent login info nothing
        // happens either.
        if (obj.isCanBuy == 1)
        {
            LoginInfo info = CacheData.Tencent_Logininfo;
            if (info != null)
            {
                m_sender.GatBuyShop(Last_vipControll.M_shopinfo.shop_id, info.ServerID, string.Empty, PlayerData.RoleData.level);
            }
        }
    }

    private void OnPayError(string msg)
    {
        GameUIManager m_UI = AppRoot.GetInstance<GameUIManager>();
        // Hides the loading indicator first. A msg of "1" shows a confirm dialog offering relogin,
        // and any other msg text is shown as is. A further relogin confirm then follows in every
        // case.
        m_UI.HideNetLoading();
        if (msg == "1")
        {
            m_UI.ShowConfirm(string.Empty +
                LocalizationManager.Instance.GATData.Get("VipPanel2.cs_0") + string.Empty +
                LocalizationManager.Instance.GATData.Get("VipPanel2.cs_0") +
                LocalizationManager.Instance.GATData.Get("VipPanel2.cs_1"), OnRelogin, OnCancel);
        }
        else
        {
            m_UI.ShowWord(msg);
        }
        m_UI.ShowConfirm(string.Empty + LocalizationManager.Instance.GATData.Get("VipPanel2.cs_2") + string.Empty + LocalizationManager.Instance.GATData.Get("VipPanel2.cs_1") + LocalizationManager.Instance.GATData.Get("VipPanel2.cs_3"), OnRelogin, OnCancel);
    }

    /// <summary>
    /// Dismissing the dialog does nothing more.
    /// </summary>
    internal void OnCancel()
    {
    }

    internal void OnRelogin()
    {
        GameManager gameManager = AppRoot.GetInstance<GameManager>();
        // Returns to the login flow, passing true to GotoLogin.
        gameManager.GotoLogin(true);
    }

    /// <summary>
    /// 获取VipController
    /// </summary>
    [CanBeNull]
    private VipControll GetVipControll(string shopId)
    {
        // Linear search that returns the first entry with this shop id, or null when none matches.
        if (List_VipControll != null)
        {
            foreach (VipControll item in List_VipControll)
            {
                if(item.M_shopinfo.shop_id == shopId)
                    return item;
            }
        }
        return null;
    }

    /// <summary>
    /// 支付成功
    /// </summary>
    /// <param name="shopId">商品ID</param>
    public void NetPaySuccess(string shopId)
    {
        // The current time is read in the same way as in VipControll, so expiry values share one
        // scale.
        RedPointManager manager = AppRoot.GetInstance<RedPointManager>();
        DateTime current_time = MathHelp.GetTime(manager.current_time.ToString());
        int current_time_int = MathHelp.ConvertDateTimeInt(current_time);

        VipControll vipcontroll = GetVipControll(shopId);
        if (vipcontroll != null)
        {
            string shop_type = vipcontroll.M_shopinfo.shop_type.ToString();
            // Seconds to add: 7 × 24 × 3600 = 604800 for type 2, and 2592000 (30 days) for types 3
            // and 4. Any other type adds 0 but still writes an entry under its own key.
            int time = 0;
            //time 表示要增加的时间
            if (shop_type == "2")
            {
                //周基金
                time = 7 *24 *3600;
            }
            else if (shop_type == "3")
            {
                //月基金
                time = 30 * 24 * 3600;
            }
            else if (shop_type == "4")
            {
                //月卡
                time = 30 * 24 * 3600;
            }
            // A missing record or one already expired is set to now + time. An active record is
            // extended from its expiry; for example, expiry now + 86400 plus a week becomes now +
            // 86400 + 604800.
            if (PlayerData.vip_monthCard == null)
            {
                PlayerData.vip_monthCard = new Dictionary<string, int>();
                PlayerData.vip_monthCard.Add(shop_type, current_time_int + time);
            }
            else if (!PlayerData.vip_monthCard.ContainsKey(shop_type))
            {
                PlayerData.vip_monthCard.Add(shop_type, current_time_int + time);
            }
            else if (current_time_int > PlayerData.vip_monthCard[shop_type])
            {
                PlayerData.vip_monthCard[shop_type] = current_time_int + time;
            }
            else
            {
                PlayerData.vip_monthCard[shop_type] = PlayerData.vip_monthCard[shop_type] + time;
            }

            // An empty cost keeps the shown price, and false selects des. Afterwards Init redraws
            // the header for any level or experience change.
            vipcontroll.Show(vipcontroll.M_shopinfo, string.Empty,false);
        }
        Init();
    }

    /// <summary>
    /// VIP描述界面左键
    /// </summary>
    public void OnClickBtnLeft(GameObject sender)
    {
        VipChildControll vipChildC = MyPanels[1].GetComponent<VipChildControll>();
        // No range check is made here; NowVipLv - 1 is passed as is.
        vipChildC.Show(vipChildC.NowVipLv - 1);
    }

    /// <summary>
    /// VIP描述界面右键
    /// </summary>
    public void OnClickBtnRight(GameObject sender)
    {
        VipChildControll vipChildC = MyPanels[1].GetComponent<VipChildControll>();
        vipChildC.Show(vipChildC.NowVipLv + 1);
    }

    /// <summary>
    /// 切换VIP界面（充值  特权）
    /// </summary>
    public void ChangeTypeShow(GameObject sender)
    {
        // Switches the view and sets the clicked sender's sprite. In the shop view,
        // Grid_panel1.Reposition lays the entries out again.
        if (MyType == VipType.shop)//切换回描述界面
        {
            MyType = VipType.des;
            MyPanels[0].GetComponent<UIDragObject>().enabled = false;
            MyPanels[0].SetActive(false);
            MyPanels[1].SetActive(true);
            MyPanels[1].GetComponent<VipChildControll>().Show(PlayerData.VipLevel);
            sender.GetComponent<UISprite>().spriteName = "Vip2_15";
        }
        else//切换回商店界面
        {
            MyType = VipType.shop;
            MyPanels[0].GetComponent<UIDragObject>().enabled = true;
            MyPanels[0].SetActive(true);
            MyPanels[1].SetActive(false);
            sender.GetComponent<UISprite>().spriteName = "Vip2_16";
            Grid_panel1.Reposition();
        }
    }

    /// <summary>
    /// VIP倍率领取
    /// </summary>
    public void OnClickLingqu(GameObject sender)
    {
        VipChildControll vipChildC = MyPanels[1].GetComponent<VipChildControll>();
        // Level 1 can be claimed right away. Any other level needs the level below it in the
        // fetched list: viewing level 5 needs 4 in fetched.
        if (vipChildC.NowVipLv == 1)
        {
            StartCoroutine(LingquFun(sender));
            return;
        }
        bool isok = false;
        // Without claim data only a message is shown and no request is made.
        if (CacheData.Fetched_Info == null || CacheData.Fetched_Info.fetched == null)//拿到已经领取的信息
        {
            AppRoot.GetInstance<GameUIManager>().ShowWord(string.Empty + LocalizationManager.Instance.GATData.Get("VipPanel2.cs_7") + string.Empty);
            
        }
        else
        {
            int cell = CacheData.Fetched_Info.fetched.Count;
            for (int i = 0; i < cell; i++)
            {
                if (CacheData.Fetched_Info.fetched[i] == vipChildC.NowVipLv - 1)
                {
                    isok = true;
                    break;
                }
            }
            if (isok)
            {
                StartCoroutine(LingquFun(sender));
            }
            else
            {
                AppRoot.GetInstance<GameUIManager>().ShowWord(string.Empty + LocalizationManager.Instance.GATData.Get("VipPanel2.cs_8") + string.Empty);
            }
        }
        
    }

    IEnumerator LingquFun(GameObject sender)
    {
        if (isQingqiu)
        {
            yield break;
        }
        isQingqiu = true;
        // Sender and level are saved before the request because the callback only receives the
        // server object.
        Last_sender = sender;
        VipChildControll vipChildC = MyPanels[1].GetComponent<VipChildControll>();
        Last_lv = vipChildC.NowVipLv;
        yield return StartCoroutine(m_net.FetchVipLevelReward(OnFetchVipLevelRewardRes, vipChildC.NowVipLv));
        isQingqiu = false;
    }

    void OnFetchVipLevelRewardRes(FetchVipLevelReward obj)
    {
        if (obj.items != null)
        {
            List<SerData.SerBagPropData> cell = new List<SerData.SerBagPropData>();
            List<int> cell2 = new List<int>();
            foreach (SerData.SerBagPropData item in obj.items)
            {
                cell.Add(item);
                int str = PlayerData.GetCountByBindex(item.b_index);
                // The popup shows item_count minus the count held before AddProp: holding 3 with
                // item_count 5 shows 2.
                cell2.Add(item.item_count - str);
                PlayerData.AddProp(item);//加道具
            }
            PackageReward m_reward = new PackageReward();
            m_reward.items = cell;
            m_reward.itemCounts = cell2;
            m_reward.gold = obj.gold;
            m_reward.wine = obj.wine;
            m_reward.gold2 = obj.goldb2;
            GameUIManager m_UI = AppRoot.GetInstance<GameUIManager>();
            m_UI.ShowManyItem(m_reward,obj.general);
        }
        AppRoot.GetInstance<GameUIManager>().ShowWord(string.Empty + LocalizationManager.Instance.GATData.Get("VipPanel2.cs_9") + string.Empty);
        if (M_FetchedInfo.fetched == null)
        {
            M_FetchedInfo.fetched = new List<int>();
        }
        // Each level is added at most once, and the cache is then pointed at the updated object.
        if (!M_FetchedInfo.fetched.Contains(Last_lv))//有可能
        {
            M_FetchedInfo.fetched.Add(Last_lv);
            CacheData.Fetched_Info = M_FetchedInfo;
        }
        
        Last_sender.GetComponent<UISprite>().spriteName = "Vip2_35";
        Last_sender.GetComponent<BoxCollider>().enabled = false;
        // The reward amounts are passed to PlayerData.Cost as negative values.
        PlayerCost cost = new PlayerCost();
        cost.Gold = -obj.gold;
        cost.Food = -obj.wine;
        cost.Ingot = -obj.goldb2;
        PlayerData.Cost(cost);
        if (obj.items != null)
        {
            foreach (SerData.SerBagPropData item in obj.items)
            {
                // An existing bag entry has its count set to item_count; otherwise the prop is
                // added.
                BagPropData cell = PlayerData.GetPropByIndex(item.b_index);
                if (cell != null)
                {
                    PlayerData.PropCountChangeTo(cell, item.item_count);
                }
                else
                {
                    PlayerData.AddProp(item);
                }
            }
        }
        // The general is added and UpdateAchievement(1) is called only when the player does not
        // already own it.
        if (obj.general != null)
        {
            RedHeroData hero = PlayerData.GetRedHero(obj.general.general_id);
            if (hero == null)
            {
                PlayerData.AddHero(new RedHeroBattleData(obj.general));
                PlayerData.UpdateAchievement(1);
            }
        }
    }
}
