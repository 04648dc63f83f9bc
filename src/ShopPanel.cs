/*
 * Runs a shop popup with seven item lists, switching among them from left-side checkboxes and
 * filling each list from the server only once. The chosen PanelType decides which list panel is
 * visible, and ShowPanel turns it into a list index i, which is cached under local tag i+1 in the
 * shared PlayerData.AppShopData. Fetched lists become ShopControl rows whose icon and buy clicks
 * come back to this panel. Buying goes through the yijianBuy dialog, whose YjTure callback sends
 * the request; the reply deducts costs locally and updates the per-item purchase counts that the
 * VIP and limited-time rows read.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using GameData;

public class ShopPanel : PopUIPanel
{
    #region fields
    /// <summary>
    /// 红点
    /// </summary>
    public UISprite Spr_redpoint;
    /// <summary>
    /// 请求数据时，BOX判断，不让点
    /// </summary>
    public BoxCollider M_box;

    public UILabel Lab_gold;

    /// <summary>
    /// Index of the list being shown (0–6), used for isClicked and for picking the grid in
    /// InitEquipItems; it differs from the PanelType value, e.g. Libao is panel 2 but list 3.
    /// </summary>
    private int m_nowChooseList;
    /// <summary>
    /// 点击过的
    /// </summary>
    public bool[] isClicked;

    /// <summary>
    /// One badge per tag position in the tag reply; SetShopTagsPic indexes it by that position, so
    /// it needs at least as many entries as the server sends tags.
    /// </summary>
    public UISprite[] LeftBtn_tags;
    public GameObject shopControl;

    //面板集合
    public UIPanel m_listOnePanel;
    public UIPanel m_listTwoPanel;
    public UIPanel m_listThreePanel;
    public UIPanel m_listFourPanel;
    public UIPanel m_listFivePanel;
    public UIPanel m_listSixPanel;
    public UIPanel m_listSevenPanel;
    //面板集合

    public UILabel[] Lab_leftBtns;

    public UIPanel m_szPanel;           // 商店战甲父节点
    public GameObject m_szDescribePanel;// 所选战甲详情节点

    //选项集合
    private UIGrid m_gridOne;
    private UIGrid m_gridTwo;
    private UIGrid m_gridThree;
    private UIGrid m_gridFour;
    private UIGrid m_gridFive;
    private UIGrid m_gridSix;
    private UIGrid m_gridSeven;
    //选项集合

    NetworkManager m_net;

    PanelType m_oldType;
    /// <summary>
    /// Type picked by the last checked button; a button name not listed in OnOperationSelect leaves
    /// the previous value.
    /// </summary>
    PanelType m_ftype;

    /// <summary>
    /// Local tag (1–7) of the most recent list request; replies are cached under it, and replies
    /// for any other tag are dropped.
    /// </summary>
    private int m_oldTagId;

    /// <summary>
    /// Resolves the NetworkManager from AppRoot on first use and reuses it afterward.
    /// </summary>
    public NetworkManager Network
    {
        get
        {
            if (m_net == null)
            {
                m_net = AppRoot.GetInstance<NetworkManager>();
            }
            return m_net;
        }
    }


    public UITexture M_tex;
    /// <summary>
    /// 切换前
    /// </summary>
    public ShopControl oldSp;
    /// <summary>
    /// 现在
    /// </summary>
    public ShopControl nowSp;

    /// <summary>
    /// Purchase dialog; OnClickBuy opens it and it reports the chosen quantity back through YjTure.
    /// </summary>
    public YijianViewPanel yijianBuy;

    /// <summary>
    /// 标记，进入玩家个人中心，如果不买东西，再回来的时候返回玩家个人中心面板
    /// </summary>
    public static bool FromShop = false;
    #endregion

    #region mono
    /// <summary>
    /// Each list panel must have a child named "grid"; the seven grids are cached here so
    /// InitEquipItems can parent rows under them.
    /// </summary>
    internal override void Awake()
    {
        base.Awake();
        M_box = GetComponent<BoxCollider>();
        // The click blocker starts off and is only turned on while a list request is outstanding.
        M_box.enabled = false;
        m_oldType = PanelType.Daoju;

        //选项集合
        m_gridOne = m_listOnePanel.transform.GetChildComponent<UIGrid>("grid");
        m_gridTwo = m_listTwoPanel.transform.GetChildComponent<UIGrid>("grid");
        m_gridThree = m_listThreePanel.transform.GetChildComponent<UIGrid>("grid");
        m_gridFour = m_listFourPanel.transform.GetChildComponent<UIGrid>("grid");
        m_gridFive = m_listFivePanel.transform.GetChildComponent<UIGrid>("grid");
        m_gridSix = m_listSixPanel.transform.GetChildComponent<UIGrid>("grid");
        m_gridSeven = m_listSevenPanel.transform.GetChildComponent<UIGrid>("grid");
        //选项集合

    }
    #endregion

    #region public Functions

    /// <summary>
    /// Refreshes the ingot label and red point on every open, and clears FromShop so it is only set
    /// again by OnClickCz.
    /// </summary>
    public override void OnUIShow(object[] args)
    {
        base.OnUIShow(args);
        Lab_gold.text = PlayerData.Ingot.ToString();
        FromShop = false;
        Spr_redpoint.enabled = PlayerData.shoptag8red;
    }

    #endregion

    #region private Functions

    protected override void OnClose()
    {
        // The main UI is restored before the base close logic runs.
        ShowMainUI();

        base.OnClose();
    }

    /// <summary>
    /// Takes a list index, not a PanelType. The first time a list is chosen it is loaded through
    /// tag i+1, e.g. list 3 uses AppShopData[4]; once isClicked[i] is set its rows already exist,
    /// so nothing is rebuilt.
    /// </summary>
    private void SetNowCheckGetShopList(int i)
    {
        m_nowChooseList = i;
        if (!isClicked[i])
        {
            GetShopListInfo(i + 1);
        }
        else if (PlayerData.AppShopData != null && PlayerData.AppShopData.ContainsKey(i + 1))
        {
            // An already built list only has its empty-list texture toggled from the cached item
            // set.
            if (PlayerData.AppShopData[i + 1].shopItems == null || PlayerData.AppShopData[i + 1].shopItems.Count == 0)
                M_tex.gameObject.SetActive(true);
            else
                M_tex.gameObject.SetActive(false);
        }
        else
        {
            M_tex.gameObject.SetActive(false);
        }

    }
    #region 切换标签

    /// <summary>
    /// Activates only the list panel whose position equals the PanelType value and highlights the
    /// label at that position, so both arrays follow the enum order; Lab_leftBtns needs seven
    /// entries.
    /// </summary>
    void SetVisible(PanelType childType)
    {
        List<UIPanel> this_panel_list = new List<UIPanel>();
        this_panel_list.Add(m_listOnePanel);
        this_panel_list.Add(m_listTwoPanel);
        this_panel_list.Add(m_listThreePanel);
        this_panel_list.Add(m_listFourPanel);
        this_panel_list.Add(m_listFivePanel);
        this_panel_list.Add(m_listSixPanel);
        this_panel_list.Add(m_listSevenPanel);
        for (int i = 0; i < this_panel_list.Count; i++)
        {
            this_panel_list[i].gameObject.SetActive(i == (int)childType);
        }
        for (int i = 0; i < 7; i++)
        {
            // The selected label gets white text with a dark outline; every other label is brown
            // without an outline.
            if (i == (int)childType)
            {
                Lab_leftBtns[i].color = new Color(1, 1, 1);
                Lab_leftBtns[i].EftOutline = true;
                Lab_leftBtns[i].OutLineColor = new Color(0.36f, 0.2f, 0.17f);
            }
            else
            {
                Lab_leftBtns[i].color = new Color(0.55f, 0.33f, 0.18f);
                Lab_leftBtns[i].EftOutline = false;
            }
        }
    }
    /// <summary>
    /// Maps the visible panel type to its list index; the two orders differ, e.g. Libao (panel 2)
    /// loads list 3 and Shizhuang (panel 3) loads list 2, and InitEquipItems maps each list index
    /// back to the grid on that same panel.
    /// </summary>
    void ShowPanel(PanelType type)
    {
        SetVisible(type);
        switch (type)
        {
            //推荐
            case PanelType.Tuijian:
                SetNowCheckGetShopList(0);
                break;
            //道具
            case PanelType.Daoju:
                SetNowCheckGetShopList(1);
                break;
            //礼包
            case PanelType.Libao:
                SetNowCheckGetShopList(3);
                break;
            //时装
            case PanelType.Shizhuang:
                SetNowCheckGetShopList(2);
                break;
            //资源
            case PanelType.Ziyuan:
                SetNowCheckGetShopList(4);
                break;
            // Equip shows panel 5 but loads list 6, whose rows go to the sixth grid.
            case PanelType.Equip:
                SetNowCheckGetShopList(6);

                break;
            //限时抢购
            case PanelType.TimeLimit:
                {
                    SetNowCheckGetShopList(5);
                }

                break;
        }
    }

    /// <summary>
    /// Radio checkboxes call this on both check and uncheck; only the newly checked one acts.
    /// </summary>
    internal void OnOperationSelect(UICheckbox sender)
    {
        if (sender.isChecked)
        {
            switch (sender.name)
            {
                case "btn_0":
                    m_ftype = PanelType.Tuijian;
                    break;
                case "btn_1":
                    m_ftype = PanelType.Daoju;
                    break;
                case "btn_2":
                    m_ftype = PanelType.Shizhuang;
                    break;
                case "btn_3":
                    m_ftype = PanelType.Libao;
                    break;
                case "btn_4":
                    m_ftype = PanelType.Shizhuang;
                    break;
                case "btn_5":
                    m_ftype = PanelType.Ziyuan;
                    break;
                case "btn_6":
                    m_ftype = PanelType.Equip;
                    break;
                case "btn_7":
                    m_ftype = PanelType.TimeLimit;
                    break;
            }
            if (m_oldType != m_ftype)
            {
                m_oldType = m_ftype;
            }
            ShowPanel(m_ftype);
        }
    }
    #endregion

    /// <summary>
    /// 进商店第一步
    /// </summary>
    void InitShopAllList()
    {
        GetShopTag();
    }

    #region 获取标签
    /// <summary>
    /// Requests the per-tag badge states; only a reply with state 0 updates the badges.
    /// </summary>
    private void GetShopTag()
    {
        StartCoroutine(Network.GetShopTag(OnGetShopTagOneRes));
    }
    private void OnGetShopTagOneRes(ShopTagsRes obj)
    {
        if (obj.state == 0)
        {
            SetShopTags(obj);
        }
    }
    void SetShopTags(ShopTagsRes obj)
    {
        if (obj.tags == null) return;
        int num = obj.tags.Count;

        // Badge i follows the i-th tag in reply order.
        for (int i = 0; i < num; i++)
        {
            SetShopTagsPic(i, obj.tags[i].state);
        }
    }
    /// <summary>
    /// State "0" hides the badge and "1" to "4" pick a sprite; any other state leaves it visible
    /// with its previous sprite.
    /// </summary>
    void SetShopTagsPic(int i, string state)
    {
        LeftBtn_tags[i].enabled = true;
        switch (state)
        {
            case "0":
                LeftBtn_tags[i].enabled = false;
                break;
            case "1":
                LeftBtn_tags[i].spriteName = "ts0";
                break;
            case "2":
                LeftBtn_tags[i].spriteName = "ts3";
                break;
            case "3":
                LeftBtn_tags[i].spriteName = "ts1";
                break;
            case "4":
                LeftBtn_tags[i].spriteName = "ts2";
                break;
        }
    }
    #endregion

    /// <summary> 
    /// 切换时先判断有没有拿过该标签下的商品
    /// </summary>
    void GetShopListInfo(int tag_id)
    {
        // Recorded before any request so OnGetShopListReply can discard replies for earlier tags
        // and OnGetShopListOneRes caches under this tag.
        m_oldTagId = tag_id;
        if (PlayerData.AppShopData != null && PlayerData.AppShopData.ContainsKey(tag_id))
        {
            // A cached list is rendered at once through the same handler a server reply uses.
            OnGetShopListOneRes(PlayerData.AppShopData[tag_id]);
        }
        else
        {
            // Local tags go to the server as the same number except 4, sent as 9, and 6, sent as
            // 8, matching the tag_id values "9" and "8" that OnGetbuyShopItemRes checks. Each
            // request blocks clicks with M_box and schedules OpenBox after 3 seconds so the panel
            // unlocks even without a reply; the lambda captures tag_id for the stale-reply check.
            switch (tag_id)
            {
                case 1:
                    M_box.enabled = true;
                    Invoke("OpenBox", 3);
                    StartCoroutine(Network.GetShopEquipList(res => OnGetShopListReply(res, tag_id), 1));
                    break;
                case 2:
                    M_box.enabled = true;
                    Invoke("OpenBox", 3);
                    StartCoroutine(Network.GetShopEquipList(res => OnGetShopListReply(res, tag_id), 2));
                    break;
                case 3:
                    M_box.enabled = true;
                    Invoke("OpenBox", 3);
                    StartCoroutine(Network.GetShopEquipList(res => OnGetShopListReply(res, tag_id), 3));
                    break;
                case 4:
                    M_box.enabled = true;
                    Invoke("OpenBox", 3);
                    StartCoroutine(Network.GetShopEquipList(res => OnGetShopListReply(res, tag_id), 9));
                    break;
                case 5:
                    M_box.enabled = true;
                    Invoke("OpenBox", 3);
                    StartCoroutine(Network.GetShopEquipList(res => OnGetShopListReply(res, tag_id), 5));
                    break;
                case 6:
                    M_box.enabled = true;
                    Invoke("OpenBox", 3);
                    // Opening local tag 6 clears the shop red point on screen and in PlayerData
                    // before the reply arrives.
                    Spr_redpoint.enabled = false;
                    PlayerData.shoptag8red = false;
                    StartCoroutine(Network.GetShopEquipList(res => OnGetShopListReply(res, tag_id), 8));
                    break;
                case 7:
                    M_box.enabled = true;
                    Invoke("OpenBox", 3);
                    StartCoroutine(Network.GetShopEquipList(res => OnGetShopListReply(res, tag_id), 7));
                    break;
            }
        }
    }


    /// <summary>
    /// Timeout for the click blocker; OnGetShopListOneRes cancels it when a list arrives.
    /// </summary>
    void OpenBox()
    {
        M_box.enabled = false;
    }

    /// <summary>
    /// Drops a reply if another tag was requested since or the current list is already built, so
    /// rows are not built twice or filled with another tag's items.
    /// </summary>
    private void OnGetShopListReply(ShopEquipRes obj, int tagId)
    {
        if (tagId != m_oldTagId || isClicked[m_nowChooseList]) return;
        OnGetShopListOneRes(obj);
    }
    /// <summary>
    /// Handles both server replies and cache hits. A successful reply is cached under the most
    /// recently requested local tag, and an existing entry is never replaced.
    /// </summary>
    private void OnGetShopListOneRes(ShopEquipRes obj)
    {
        // A missing or empty item set shows M_tex, even when the reply failed.
        if (obj.shopItems == null || obj.shopItems.Count == 0)
            M_tex.gameObject.SetActive(true);
        else
            M_tex.gameObject.SetActive(false);

        // Creates the shared cache on first use; a reply with nonzero state is not stored, so that
        // tag is requested again next time.
        if (PlayerData.AppShopData == null)
        {
            PlayerData.AppShopData = new Dictionary<int, ShopEquipRes>();
            if (obj.state == 0)
                PlayerData.AppShopData.Add(m_oldTagId, obj);
        }
        else
        {
            if (obj.state == 0 && !PlayerData.AppShopData.ContainsKey(m_oldTagId))
            {
                PlayerData.AppShopData.Add(m_oldTagId, obj);
            }
        }

        // Cancels the pending timeout and unlocks clicks whether the list came from the cache or
        // the server.
        if (IsInvoking("OpenBox"))
        {
            CancelInvoke("OpenBox");
        }
        M_box.enabled = false;
        Debug.Log("OnGetShopListRes");
        // isClicked is set only on success, so a failed list is fetched again when next selected.
        if (obj.state == 0)
        {
            isClicked[m_nowChooseList] = true;
            InitEquipItems(obj);
        }
    }

    /// <summary>
    /// 商城装备列表
    /// </summary>
    /// <param name="obj"></param>
    private void InitEquipItems(ShopEquipRes obj)
    {
        if (obj.shopItems == null) return;
        UIGrid grid = null;
        // Inverse of ShowPanel's mapping: list 2 fills the fourth grid, list 3 the third, list 5
        // the seventh, list 6 the sixth; an index outside 0–6 builds nothing.
        switch (m_nowChooseList)
        {
            case 0:
                grid = m_gridOne;
                break;
            case 1:
                grid = m_gridTwo;
                break;
            case 2:
                grid = m_gridFour;
                break;
            case 3:
                grid = m_gridThree;
                break;
            case 4:
                grid = m_gridFive;
                break;
            case 5:
                grid = m_gridSeven;
                break;
            case 6:
                grid = m_gridSix;
                break;
            default:
                return;
        }
        int num = obj.shopItems.Count;
        foreach (KeyValuePair<string, ShopItems> temp in obj.shopItems)
        {
            // Each row is a copy of the shopControl prefab under the grid, named by the item's
            // key, with the grid as its radio root so one row in the grid is checked at a time.
            GameObject thisGo = Instantiate(shopControl) as GameObject;
            thisGo.transform.parent = grid.transform;
            thisGo.transform.localScale = Vector3.one;
            thisGo.transform.localPosition = Vector3.zero;
            // Rows sit one unit in front of the grid on z.
            thisGo.transform.localPosition += new Vector3(0, 0, -1);
            thisGo.GetComponent<UICheckbox>().radioButtonRoot =
                grid.transform;
            thisGo.name = temp.Key;
            ShopControl sp = thisGo.GetComponent<ShopControl>();
            ShopItems shopItem = temp.Value;

            ShopEquipRes shopEquip = obj;
            // Each row also receives the reply's limitInfo purchase counts.
            sp.SetShopEquipInfo(shopItem.shop_id, shopItem.tag_id,
                shopItem.name, shopItem.info, shopItem.des,
                shopItem.start_year, shopItem.start_month, shopItem.start_day,
                shopItem.start_hour, shopItem.end_year, shopItem.end_month,
                shopItem.end_day, shopItem.end_hour, shopItem.gold_bond,
                shopItem.tokens, shopItem.gold, shopItem.vip_level, shopItem.type,
                shopItem.item_id, shopItem.item_count, shopItem.state,
                shopItem.price, temp.Value, shopEquip.limitInfo
                );


            //按钮点击触发Panel

            UIForwardEvents ufe = thisGo.GetComponent<UIForwardEvents>();
            // Row, buy-button and icon clicks are forwarded to the list panel that owns the grid,
            // while the buy button and icon also send their button messages to this panel.
            ufe.target = grid.transform.parent.gameObject;

            UIForwardEvents ufe4 = thisGo.GetChildComponent<UIForwardEvents>("btn_buy");
            ufe4.target = grid.transform.parent.gameObject;
            UIForwardEvents ufe5 = thisGo.GetChildComponent<UIForwardEvents>("spr_icon");
            ufe5.target = grid.transform.parent.gameObject;

            //以下两个剧本事件按钮监听

            UIButtonMessage bm = thisGo.GetChildComponent<UIButtonMessage>("btn_buy");
            bm.target = this.gameObject;

            UIButtonMessage bm1 = thisGo.GetChildComponent<UIButtonMessage>("spr_icon");
            bm1.target = this.gameObject;
            //按钮点击触发       
            sp.updateUiInfo(false);

        }

        // Lays out the rows once all have been added.
        grid.Reposition();
    }

    #endregion

    #region On按钮响应

    /// <summary>
    /// Records the row last clicked; OnClickBuy overwrites it from the buy button's parent.
    /// </summary>
    public void OnClickItem(ShopControl temp_sp)
    {
        nowSp = temp_sp;
    }

    /// <summary>
    /// icon点击事件
    /// </summary>
    /// <param name="sender"></param>
    public void OnClickIcon(GameObject sender)
    {
        Debug.Log("icon");
        UISprite spr = sender.GetComponent<UISprite>();
        // The icon's parent holds the row's ShopControl. Type "2" items are looked up in the
        // Warcraft config under item_id plus "_1" and rated by Quality; other items use
        // PropConfigItem and Grade.
        ShopControl tem_sCon = sender.transform.parent.GetComponent<ShopControl>();
        if (tem_sCon.m_type == "2")//战甲
        {
            WarcraftConfigItem wI = ConfigManager.GetConfig<WarcraftConfigItem>(tem_sCon.m_item_id + "_1");
            ModelPropData modelPropData = new GameData.ModelPropData(tem_sCon.m_item_id, Convert.ToInt32(tem_sCon.m_item_count), wI.Quality);
            Gui.ShowPropTip(modelPropData, null, null, false, string.Empty);
        }
        else
        {
            PropConfigItem pI = ConfigManager.GetConfig<PropConfigItem>(tem_sCon.m_item_id);
            ModelPropData modelPropData = new GameData.ModelPropData(tem_sCon.m_item_id, Convert.ToInt32(tem_sCon.m_item_count), pI.Grade);
            Gui.ShowPropTip(modelPropData, null, null, false, string.Empty);
        }
        // Clicking the parent checkbox selects the row, as a direct row click would.
        sender.transform.parent.GetComponent<UICheckbox>().OnClick();

    }

    /// <summary>
    /// buy点击    
    /// </summary>
    /// <param name="sender"></param>
    public void OnClickBuy(GameObject sender)
    {
        // Checks VIP level first, then the ingot balance against the row's gold_bond price; either
        // failure shows a message and opens no dialog.
        nowSp = sender.transform.parent.GetComponent<ShopControl>();

        if (PlayerData.VipLevel < int.Parse(nowSp.m_vip_level))
        {
            AppRoot.GetInstance<GameUIManager>().ShowWord("VIP" + LocalizationManager.Instance.GATData.Get("ShopPanel.cs_0"));
            return;
        }
        //判断钻石够不够
        if (PlayerData.Ingot < int.Parse(nowSp.m_gold_bond))
        {

            AppRoot.GetInstance<GameUIManager>().ShowBuyGold2();
            return;
        }

        //道具
        PropConfigItem p = ConfigManager.GetConfig<PropConfigItem>(int.Parse(nowSp.m_item_id));
        yijianBuy.gameObject.SetActive(true);
        // The last argument is the remaining purchase count for limited (tag "8") and VIP (tag
        // "9") items, read from the row's count label; an empty label, as ShopVip leaves it for
        // unlimited items, becomes -1.
        if (nowSp.m_type == "2")//战甲
        {
            yijianBuy.Show(nowSp, false, -1);

        }
        else if (nowSp.m_ShopItems != null && nowSp.m_ShopItems.tag_id == "8")//限时            
        {
            if (nowSp.M_ShopLimitTime.Lab_count.text == string.Empty)
                yijianBuy.Show(nowSp, p.Overlayable, -1);
            else
                yijianBuy.Show(nowSp, p.Overlayable, int.Parse(nowSp.M_ShopLimitTime.Lab_count.text));
        }
        else if (nowSp.m_ShopItems != null && nowSp.m_ShopItems.tag_id == "9")//vip
        {
            if (nowSp.M_ShopVip.Lab_count.text == string.Empty)
                yijianBuy.Show(nowSp, p.Overlayable, -1);
            else
                yijianBuy.Show(nowSp, p.Overlayable, int.Parse(nowSp.M_ShopVip.Lab_count.text));
        }
        else
            yijianBuy.Show(nowSp, p.Overlayable, -1);
        sender.transform.parent.GetComponent<UICheckbox>().OnClick();
    }
    /// <summary>
    /// Sends the row's shop and tag ids with the quantity from YjTure; nowSp must still be that row
    /// when the reply is applied.
    /// </summary>
    private void ConfirmBuy()
    {
        Debug.Log("ConfirmBuy");
        StartCoroutine(Network.GetbuyShopItem(OnGetbuyShopItemRes, 
            int.Parse(nowSp.m_shop_id),int.Parse(nowSp.m_tag_id),m_nowBuyCount));

    }
    /// <summary>
    /// Quantity chosen in the buy dialog; it multiplies each unit price when the reply is applied.
    /// </summary>
    private int m_nowBuyCount = 0;
    /// <summary>
    /// 一健购买返回值
    /// </summary>
    /// <param name="dic"></param>
    public void YjTure(Dictionary<string, string> dic, int nowbuycount)
    {
        // Stored before ConfirmBuy so the request and its reply use the same count.
        m_nowBuyCount = nowbuycount;
        ConfirmBuy();
    }
    /// <summary>
    /// Ignores failed purchases. On success the spent amounts are worked out locally as unit price
    /// × count, e.g. gold_bond "20" bought 3 times passes Ingot = 60 to PlayerData.Cost, and the
    /// label is refreshed from the new balance.
    /// </summary>
    private void OnGetbuyShopItemRes(BuyShopRes obj)
    {
        if (obj.state != 0) return;
        GameUIManager guiM = AppRoot.GetInstance<GameUIManager>();
        guiM.ShowWord("" + LocalizationManager.Instance.GATData.Get("ShopPanel.cs_1") + "", new Vector3(0, 140, 0), new Vector3(0, 200, 0), Color.green);

        if (obj.bagItem != null)
        {
            PlayerData.AddProp(obj.bagItem);
        }
        PlayerCost pCost = default(PlayerCost);
        pCost.Gold = Convert.ToInt32(nowSp.m_gold) * m_nowBuyCount;
        pCost.Ingot = Convert.ToInt32(nowSp.m_gold_bond) * m_nowBuyCount;
        pCost.Honor = Convert.ToInt32(nowSp.m_tokens) * m_nowBuyCount;
        PlayerData.Cost(pCost);
        Lab_gold.text = PlayerData.Ingot.ToString();

        // Purchase counts are keyed by shop_id, the key ShopVip looks up.
        int itemId = int.Parse(nowSp.m_shop_id);

        // Limited-time purchases are added to the cache for local tag 6 and VIP purchases to local
        // tag 4, the lists fetched as server tags 8 and 9; if that tag was never cached nothing is
        // recorded. Counts accumulate, e.g. 2 then 1 gives 3.
        if (nowSp.m_ShopItems != null && nowSp.m_ShopItems.tag_id == "8")//限时
        {
            if (PlayerData.AppShopData != null)
            {
                if (PlayerData.AppShopData.ContainsKey(6))
                {
                    if (PlayerData.AppShopData[6].limitInfo == null)
                    {
                        PlayerData.AppShopData[6].limitInfo = new Dictionary<int, int>();

                        PlayerData.AppShopData[6].limitInfo.Add(itemId, m_nowBuyCount);
                    }
                    else
                    {
                        if (PlayerData.AppShopData[6].limitInfo.ContainsKey(itemId))
                        {
                            PlayerData.AppShopData[6].limitInfo[itemId] = PlayerData.AppShopData[6].limitInfo[itemId] + m_nowBuyCount;
                        }
                        else
                        {
                            PlayerData.AppShopData[6].limitInfo.Add(itemId, m_nowBuyCount);
                        }
                    }
                    // Calling the limit component's OnEnable redraws its remaining count from the
                    // updated dictionary.
                    nowSp.M_ShopLimitTime.OnEnable();
                }
            }
        }
        else if (nowSp.m_ShopItems != null && nowSp.m_ShopItems.tag_id == "9")//vip
        {
            if (PlayerData.AppShopData != null)
            {
                if (PlayerData.AppShopData.ContainsKey(4))
                {
                    if (PlayerData.AppShopData[4].limitInfo == null)
                    {
                        PlayerData.AppShopData[4].limitInfo = new Dictionary<int, int>();

                        PlayerData.AppShopData[4].limitInfo.Add(itemId, m_nowBuyCount);
                    }
                    else
                    {
                        if (PlayerData.AppShopData[4].limitInfo.ContainsKey(itemId))
                        {
                            PlayerData.AppShopData[4].limitInfo[itemId] = PlayerData.AppShopData[4].limitInfo[itemId] + m_nowBuyCount;
                        }
                        else
                        {
                            PlayerData.AppShopData[4].limitInfo.Add(itemId, m_nowBuyCount);
                        }
                    }
                    nowSp.M_ShopVip.OnEnable();
                }
            }

        }
    }


    #endregion


    /// <summary>
    /// Sets FromShop before opening the VIP screen; OnUIShow clears it when the shop opens again.
    /// </summary>
    public void OnClickCz()
    {
        Debug.Log("OnClickCz");
        FromShop = true;
        GameUIManager.Show(EmMainUIBtnFuncType.VipUi);
    }

    /// <summary>
    /// Values index the list panels and left labels in SetVisible. Cailiao shares 3 with Shizhuang,
    /// so either selects the fourth panel; Kong (7) matches no panel.
    /// </summary>
    private enum PanelType
    {
        Tuijian = 0,
        Daoju = 1,
        Libao = 2,
        Shizhuang = 3,
        Ziyuan = 4,
        Cailiao = 3,
        Equip = 5,
        TimeLimit = 6,
        Kong = 7,
    }
}
