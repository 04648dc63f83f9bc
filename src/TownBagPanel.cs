/*
 * Shows the player's bag as a paged grid of 16 slots, filtered and sorted by the selected tab, and
 * opens a tip with action buttons when an item is tapped. OnUIShow starts InitData, which waits
 * for the game, hero data and bag data before the first UpdateProps and before taps are accepted.
 * A tap stores the prop in m_dragData (and m_rhd for owned hero fragments). The sell, pack, box
 * and consumable result callbacks read those fields later to update PlayerData, remove the used
 * items and redraw. Tab and page changes also rebuild the grid through UpdateProps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameData;
using System;
using LinKingLib;
using SerData;

/// <summary>
/// Unity adds a PlayerRotate component automatically when this panel is added to a GameObject and
/// will not let it be removed while this component is there.
/// </summary>
[RequireComponent(typeof(PlayerRotate))]
public class TownBagPanel : PopUIPanel
{
    private readonly Dictionary<string, BagPropData> m_lst = new Dictionary<string, BagPropData>();
    internal enum PanelType { All, Daoju, Zhuangbei, Suipian }
    /// <summary>
    /// Current tab filter used by UpdateProps; defaults to All, the first enum member.
    /// </summary>
    private PanelType m_ftype;
    /// <summary>
    /// Label of the previously selected tab, kept so its colour can be reset when another tab is
    /// chosen.
    /// </summary>
    private UILabel m_label = null;
    /// <summary>
    /// Prop last tapped; every tip button callback and server result handler below acts on this
    /// value, so it must still refer to the item whose action is completing.
    /// </summary>
    private IProp m_dragData = null;
    /// <summary>
    /// Owned hero matching the tapped fragment, set in ShowPropPanel and read by OnHeroUpStar.
    /// </summary>
    private RedHeroData m_rhd = null;
    /// <summary>
    /// Set only at the end of InitData; taps are ignored until then.
    /// </summary>
    private bool m_inited = false;
    public UIPageControl BagPage;
    /// <summary>
    /// 操作选择响应
    /// </summary>
    /// <param name="sender"></param>
    internal void OnOperationSelect(UICheckbox sender)
    {
        // Checkbox groups raise this for the unchecked box as well, so only the newly checked one
        // acts. A name outside btn_1..btn_4 keeps the previous filter but still resets the page
        // and redraws.
        if (sender.isChecked)
        {
            switch (sender.name)
            {
                case "btn_1":
                    m_ftype = PanelType.All;
                    break;
                case "btn_2":
                    m_ftype = PanelType.Daoju;
                    break;
                case "btn_3":
                    m_ftype = PanelType.Zhuangbei;
                    break;
                case "btn_4":
                    m_ftype = PanelType.Suipian;
                    break;
            }
            // Back to page 1 because the new filtered list may have fewer pages than the current
            // page number.
            BagPage.Page = 1;
            var cur = sender.GetComponentInChildren<UILabel>();
            if (m_label != null)
            {
                // Resets only the old tab's label colour; the new label is stored but not
                // recoloured here.
                m_label.color = new Color(239f / 255f, 179f / 255f, 83f / 255f);
            }
            m_label = cur;
            UpdateBagItems();
        }
    }
    /// <summary>
    /// 更新背包
    /// </summary>
    public void UpdateBagItems()
    {
        // Redraws only when bag data has been loaded.
        if (PlayerData.GetBagProps() != null)
        {
            UpdateProps();
        }
    } 

   
    /// <summary>
    /// 道具鼠标按下响应
    /// </summary>
    /// <param name="sender"></param>
    internal void OnPropMouseDown(GameObject sender)
    {
        // Taps before InitData finishes are dropped, so m_dragData cannot point at a prop from a
        // half-loaded bag.
        if (!m_inited) { return; }
        var p = sender.GetComponentInChildren<PropUIData>();
        if (p != null)
        {
            m_dragData = p.Prop;
            ShowPropPanel();
        }
}
    private void ShowPropPanel()
    {
        //物品拖动
        if (m_dragData == null) { return; }

        var sell = new ViewBtnSell(OnSellSuccess);
        var cfg = ConfigManager.GetConfig<PropConfigItem>(m_dragData.RealID);
        // Props without a PropConfigItem get no tip at all, and the RealID check after the switch
        // is skipped too.
        if (cfg == null) { return; }
        switch (m_dragData.PropType)
        {
            case EmPropType.None:
                break;
            case EmPropType.Equipment:
                //装备tip
                if (cfg.Sellable)
                {
                    // The sell button is offered only when the config marks the item Sellable; the
                    // same rule is used for Normal, Consume and EquipExp items.
                    Gui.ShowEquipTip(m_dragData, sell, null, 0, 0);
                }
                else
                {
                    Gui.ShowEquipTip(m_dragData);
                }
                break;
            case EmPropType.ZpAccess:
                //宝石
                if (CacheData.Tencent_Logininfo.Server.play_switch.gem != 1)
                {
                    return;
                }
                ViewBtn btn4 = new ViewBtn();
                btn4.BtnName = "裝備";
                btn4.CallBack = OnZhuangbeiBtn;
                ViewBtn btn5 = new ViewBtn();
                btn5.BtnName = "分解";
                btn5.CallBack = OnFenjieBtn;
                Gui.ShowPropTip(m_dragData, btn4, btn5, false);
                break;
            case EmPropType.Normal:
                //万能道具
                if (cfg.Sellable)
                {
                    Gui.ShowPropTip(m_dragData, sell);
                }
                else
                {
                    Gui.ShowPropTip(m_dragData);
                }
                break;
            case EmPropType.Package:
                //礼包
                var use = new ViewBtnUsePack(OnUsePackSuccess);
                Gui.ShowPropTip(m_dragData, use);
                break;
            case EmPropType.Consume:
                //消费品
                var use2 = new ViewBtnUseConsume(OnUseConsumSuccess);
                if (cfg.Sellable)
                {
                    Gui.ShowPropTip(m_dragData, use2, sell);
                }
                else
                {
                    Gui.ShowPropTip(m_dragData, use2);
                }
                break;
            case EmPropType.EquipExp:
                //装备经验
                if (cfg.Sellable)
                {
                    Gui.ShowPropTip(m_dragData, sell);
                }
                else
                {
                    Gui.ShowPropTip(m_dragData);
                }
                break;
            case EmPropType.HeroFragment:
                // Fragment tips show "(current/needed)" with the current count in NGUI yellow
                // markup. The button leads to OnHeroGet or OnHeroUpStar only when current >=
                // needed; otherwise it is bound to OnGuanbiBtn.
                var curCount = m_dragData.Count;
                m_rhd = PlayerData.GetRedHero(m_dragData.RealID);
                if (m_rhd == null) {
                    var cfg1 = ConfigManager.GetConfig<ModelConfigItem>(m_dragData.RealID);
                    // Hero not owned yet: the needed count is the model config's NeedCount for
                    // unlocking it.
                    var count = cfg1.NeedCount;
                    var wor = "([FFFF00]" + curCount + "[-]/" + count + ")" + LocalizationManager.Instance.GATData.Get("TownBagPanel.cs_0") + string.Empty;
                    if (curCount < count) {
                        var btn3 = new ViewBtn();
                        btn3.BtnName = string.Empty + LocalizationManager.Instance.GATData.Get("TownBagPanel.cs_1") + string.Empty;
                        btn3.CallBack = OnGuanbiBtn;
                        Gui.ShowPropTip(m_dragData, btn3, null, false, wor);
                    } else {
                        var btn3 = new ViewBtn();
                        btn3.BtnName = string.Empty + LocalizationManager.Instance.GATData.Get("TownBagPanel.cs_2") + string.Empty;
                        btn3.CallBack = OnHeroGet;
                        Gui.ShowPropTip(m_dragData, btn3, null, false, wor);
                    }
                }
                else {
                    // Hero owned: the needed count is for the next star, e.g. StarLevel 2 asks
                    // GetNextStarPieces(3).
                    var count = Const.GetNextStarPieces(((int)m_rhd.BattleData.StarLevel)+1);
                    var wor = "([FFFF00]" + curCount + "[-]/" + count + ")" + LocalizationManager.Instance.GATData.Get("TownBagPanel.cs_3") + string.Empty;
                    if (curCount < count) {
                        var btn3 = new ViewBtn();
                        btn3.BtnName = string.Empty + LocalizationManager.Instance.GATData.Get("TownBagPanel.cs_4") + string.Empty;
                        btn3.CallBack = OnGuanbiBtn;
                        Gui.ShowPropTip(m_dragData, btn3, null, false, wor);
                    } else {
                        var btn3 = new ViewBtn();
                        btn3.BtnName = string.Empty + LocalizationManager.Instance.GATData.Get("TownBagPanel.cs_5") + string.Empty;
                        btn3.CallBack = OnHeroUpStar;
                        Gui.ShowPropTip(m_dragData, btn3, null, false, wor);
                    }
                }

                
                
                break;
            case EmPropType.Box:
                //宝箱礼包
                var useOpenBxoBtn = new ViewBoxItems(OnBoxItems);
                Gui.ShowPropTip(m_dragData, useOpenBxoBtn);
                break;
            case EmPropType.Key:
            case EmPropType.Wing:
                var s = cfg.Name;
                var btn1 = new ViewBtn();
                btn1.BtnName = string.Empty + LocalizationManager.Instance.GATData.Get("TownBagPanel.cs_6") + string.Empty;
                btn1.CallBack = OnGuanbiBtn;
                Gui.ShowPropTip(m_dragData, btn1, null, false, s);
                break;
            default:
                // Any prop type not listed above throws instead of showing a tip.
                throw new ArgumentOutOfRangeException();
        }

        // For this RealID, a second ShowPropTip call follows whatever tip the switch showed.
        if (m_dragData.RealID == "5500201") {
            string ss = string.Empty + LocalizationManager.Instance.GATData.Get("TownBagPanel.cs_7") + string.Empty;
            ViewBtn btn3 = new ViewBtn();
            btn3.BtnName = string.Empty + LocalizationManager.Instance.GATData.Get("TownBagPanel.cs_8") + string.Empty;
            btn3.CallBack = OnGuanbiBtn;
            Gui.ShowPropTip(m_dragData, btn3, null, false, ss);
        }
    }

    private void OnFenjieBtn(IProp obj)
    {
    }

    private void OnZhuangbeiBtn(IProp obj)
    {
    }

    private void OnGuanbiBtn(IProp obj) {

    }
    
    private void OnHeroGet(IProp obj) {
        GameUIManager q = AppRoot.GetInstance<GameUIManager>();
        q.ShowHeroPieceui(EmMainUIBtnFuncType.BagUI, m_dragData.RealID);
    }

    private void OnHeroUpStar(IProp obj) {
        GameUIManager q = AppRoot.GetInstance<GameUIManager>();
        q.ShowHeroViewUi(m_rhd,EmMainUIBtnFuncType.BagUI);
    }
    /// <summary>
    ///     开宝箱礼包
    /// </summary>
    /// <param name="obj"></param>
    private void OnUsePackSuccess(BagPackUseRes obj) {
        Debug.Log (1111);
        if (obj.bagItems != null)
        {
            //返回了道具
            var nitems = new List<SerBagPropData>();
            var nitemCounts = new List<int>();

            
            foreach (SerBagPropData serBagPropData in obj.bagItems)
                {
                    //add reward items
                    nitems.Add(serBagPropData);
                    //进背包之前的数量
                    var curCount2 = PlayerData.GetCountByBindex(serBagPropData.b_index);
                    nitemCounts.Add(serBagPropData.item_count - curCount2);
                    PlayerData.AddProp(serBagPropData);
                }

                var reward = new PackageReward
                {
                    items = nitems,
                    itemCounts = nitemCounts
                };
                var ig = AppRoot.GetInstance<GameUIManager>();
                ig.ShowManyItem(reward);
        }

        var pdata = m_dragData as BagPropData;
        if (pdata != null)
        {
            // One used pack is removed after rewards are added, then the grid is redrawn.
            PlayerData.DelPropByBindex(pdata.Index, 1);
            UpdateProps();
        }
    }

    /// <summary>
    ///     开宝箱
    /// </summary>
    /// <param name="obj"></param>
    private void OnBoxItems(BoxItemsRes obj) {
        var pb = m_dragData as BagPropData;
        if (pb != null) {
            var p = PlayerData.GetPropByIndex(pb.Index);//宝箱物品
            // The box's OpenKey config ID locates one matching key prop; one box and one key are
            // removed before the rewards are added.
            var p2 = PlayerData.GetOnePropByCfgID(p.Cfg.OpenKey);//引用物品
            PlayerData.DelPropByBindex(pb.Index, 1);//删除宝箱 
            PlayerData.DelPropByBindex(p2.Index, 1);//删除引用物品
            UpdateProps();
        }

        if (obj.bagItems != null)
        {//返回了道具
            var nitems = new List<SerBagPropData>();
            var nitemCounts = new List<int>();
            foreach (SerBagPropData serBagPropData in obj.bagItems)
                {
                    //add reward items
                    nitems.Add(serBagPropData);
                    //进背包之前的数量
                    var curCount2 = PlayerData.GetCountByBindex(serBagPropData.b_index);
                    nitemCounts.Add(serBagPropData.item_count - curCount2);
                    PlayerData.AddProp(serBagPropData);
                }

                var reward = new PackageReward
                {
                    items = nitems,
                    itemCounts = nitemCounts
                };
                var ig = AppRoot.GetInstance<GameUIManager>();
                ig.ShowManyItem(reward);
        }
    }

    /// <summary>
    ///     体力
    /// </summary>
    /// <param name="obj"></param>
    private void OnUseZpSuccess(BagPackUseRes obj) {
        var q = AppRoot.GetInstance<TableManager> ();
        // Picks the TableManager mode from the used prop's RealID: 5500090 clears IsGoldMod and
        // requests with 6, any other sets it and requests with 5.
        if (m_dragData.RealID == "5500090") {
            q.IsGoldMod = false;
            q.GetRefreshPriceZp (6, true);
        } else {
            q.IsGoldMod = true;
            q.GetRefreshPriceZp (5, true);
        }
    }
    
    /// <summary>
    /// Server eft_type values cast directly to this enum, numbered 1 to 8 in declaration order.
    /// GENERAL_EXP (7) has no case in OnUseConsumSuccess, so it reaches the throwing default, as
    /// does any value outside 1..8.
    /// </summary>
    private enum EmRoleAtr {
        ///能量值
        VALUE_ITEM_TYPE_ENERGY = 1,

        ///体力
        VALUE_ITEM_TYPE_FOOD,

        ///绑定元宝
        VALUE_ITEM_TYPE_BOUND2,

        ///金钱
        VALUE_ITEM_TYPE_GOLD,

        ///经验
        VALUE_ITEM_TYPE_EXP,

        ///荣誉
        VALUE_ITEM_TYPE_TOKENS,

        ///武将培养经验
        VALUE_ITEM_TYPE_GENERAL_EXP,

        ///帮派贡献
        VALUE_ITEM_TYPE_CONTRIBUTE,

    }

    /// <summary>
    ///     消费品
    /// </summary>
    /// <param name="obj"></param>
    private void OnUseConsumSuccess(BagConsumUseRes obj) {
        // useCount arrives as a string; Int32.Parse throws if it is not numeric. Each effect is
        // eft_value * count, e.g. 50 * 3 = 150.
        var count = Int32.Parse(obj.useCount);
        var e = (EmRoleAtr) obj.valueItem.eft_type;
        var actionName = "";
        // Resource gains are written as negated PlayerCost fields and applied by PlayerData.Cost,
        // the same way GetSellCost records sale gold. Energy and exp change PlayerData directly
        // and leave this cost empty.
        var p = new PlayerCost();
        switch (e) {
            case EmRoleAtr.VALUE_ITEM_TYPE_ENERGY:
                PlayerData.EnergyChange(obj.valueItem.eft_value*count);
                actionName = "GetEnergy";
                break;
            case EmRoleAtr.VALUE_ITEM_TYPE_FOOD:
                p.Food = -obj.valueItem.eft_value*count;
                actionName = "GetFood";
                break;
            case EmRoleAtr.VALUE_ITEM_TYPE_BOUND2:
                p.Ingot = -obj.valueItem.eft_value*count;
                actionName = "GetIngot";
                break;
            case EmRoleAtr.VALUE_ITEM_TYPE_GOLD:
                p.Gold = -obj.valueItem.eft_value*count;
                actionName = "GetGold";
                break;
            case EmRoleAtr.VALUE_ITEM_TYPE_EXP:
                // When the server sends level-up awards, LevelUp applies them instead of adding
                // raw exp.
                if (obj.roleUpgradeAwards != null)
                {//升级经验
                    PlayerData.LevelUp(obj.roleUpgradeAwards);
                }
                else
                {
                    PlayerData.Exp += obj.valueItem.eft_value * count;
                }
                actionName = "GetExp";
                break;
            case EmRoleAtr.VALUE_ITEM_TYPE_TOKENS:
                p.Honor = -obj.valueItem.eft_value*count;
                actionName = "GetHonor";
                break;
            // Contribution shows its own message, removes the used props and returns, skipping
            // Cost and the generic message below.
            case EmRoleAtr.VALUE_ITEM_TYPE_CONTRIBUTE:
                Gui.ShowWord(string.Format(string.Empty + LocalizationManager.Instance.GATData.Get("TownBagPanel.cs_9") + string.Empty + obj.valueItem.eft_value * count + string.Empty + LocalizationManager.Instance.GATData.Get("TownBagPanel.cs_10") + string.Empty));
                PlayerData.DelPropByBindex(((BagPropData)m_dragData).Index, count);
                UpdateProps();
                return;
            default:
                throw new ArgumentOutOfRangeException();
        }
        PlayerData.Cost(p);
        var ig = AppRoot.GetInstance<GameUIManager>();
        var str = LocalizationManager.GetShowWord(actionName);
        ig.ShowWord(string.Format(str, obj.valueItem.eft_value*count));
        // Removes exactly the number used; m_dragData is cast to BagPropData, which throws if the
        // tapped prop is another IProp type.
        PlayerData.DelPropByBindex(((BagPropData) m_dragData).Index, count);
        UpdateProps();
    }

    /// <summary>
    /// 出售
    /// </summary>
    /// <param name="obj"></param>
    private void OnSellSuccess(SellRes obj) {
        var p = GetSellCost(obj);
        PlayerData.Cost(p);
        var pset = m_dragData as BagPropData;
        if (pset != null)
        {
            // Removes the sold quantity the server reports, which may be more than one.
            PlayerData.DelPropByBindex(pset.Index, obj.count);
            UpdateProps();
        }
    }

    private static PlayerCost GetSellCost(SellRes sellRes)
    {
        var playerCost = new PlayerCost();
        // The sale gold is stored negated as a cost, so passing it to PlayerData.Cost credits the
        // player.
        playerCost.Gold = -sellRes.gold;
        return playerCost;
    }

    /// <summary>
    /// 退出界面：宝石 镇妖武侯界面隐藏
    /// </summary>
    protected override void OnClose()
    {

        // Undoes what Awake set up, releasing the gem lock and the notify handler before returning
        // to the main UI.
        CacheData.IsLockGemModel = false;
        CacheData.mHandleGemDecomposeNotify = null;
        ShowMainUI();
        base.OnClose();
    }

    /// <summary>
    /// 界面打开
    /// </summary>
    /// <param name="args"></param>
    public override void OnUIShow(object[] args)
    {
        // base.OnUIShow runs at once, before InitData has loaded anything, so the panel can be
        // visible with an empty grid for a few frames.
        StartCoroutine(InitData());
        base.OnUIShow(args);
    }

    private IEnumerator InitData() 
    {
        // yield return 1 waits one frame per check until the game reports ready; hero data then
        // bag data are awaited in that order before the first draw.
        while (!GameManager.GameReady)
        {
            yield return 1;
        }
        yield return StartCoroutine(PlayerData.WaitGetHero());
        yield return StartCoroutine(PlayerData.WaitGetBagProps());
        UpdateProps();
        m_inited = true;
    }

    /// <summary>
    /// 背包切页响应
    /// </summary>
    /// <param name="arg"></param>
    internal void OnPageChange(UIPageControl.PageChangeEventArg arg)
    {
        UpdateProps();
    }

    private List<Transform> m_grids = null;
    /// <summary>
    /// 查找背包每个成员控件
    /// </summary>
    /// <returns></returns>
    private List<Transform> GetPropGrids()
    {
        // Slots are looked up once and cached. Each of item1..item16 under ani/center/items must
        // exist, or later slot access fails on a null Transform.
        if (m_grids == null)
        {
            m_grids = new List<Transform>();
            for (int i = 0; i < 16; i++)
            {
                int num = i + 1;
                Transform prop = transform.Find("ani/center/items/item" + num);
                m_grids.Add(prop);
            }
        }
        return m_grids;
    }
    /// <summary>
    /// 获取背包成员格子
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    private PropUIData GetIconGrid(int index)
    {
        var ts = GetPropGrids();
        // index % 16 wraps any index into the 16 slots, so callers may pass list positions from
        // any page.
        return ts[index % 16].GetComponentInChildren<PropUIData>();
    }

    /// <summary>
    /// 更新背包道具
    /// </summary>
    private void UpdateProps()
    {
        // All 16 slots are cleared first, so a short or empty last page leaves no stale icons.
        HideAllPropIcon();
        var list = new List<BagPropData>();
        switch (m_ftype)
        {
            case PanelType.All:
                var lt = PlayerData.GetBagProps();
                // All tab: items are ordered by the position of their PropType value in this list,
                // e.g. type 8 (position 0) before type 1 (position 5). Types not in the list get
                // IndexOf -1 and sort before every listed type. List.Sort is not stable, so order
                // within a type can vary.
                var templist = new List<int>() { 8, 9, 3, 4, 6, 1, 2, 5 };
                lt.Sort((x1, x2) =>
                 {
                     int v1 = (int)x1.PropType;
                     int v2 = (int)x2.PropType;
                     return templist.IndexOf(v1).CompareTo(templist.IndexOf(v2));
                 });
                list = lt;
                break;
            case PanelType.Daoju:
                var lt1 = PlayerData.GetBagDaoju();
                lt1.Sort((x1, x2) =>
                {
                    // The prop with RealID 5500060 always compares greater, so after the Reverse
                    // below it sits first. The rest end up by Grade descending, then numeric
                    // RealID descending. int.Parse throws on a non-numeric RealID.
                    if (x1.RealID == "5500060")
                    {
                        return 1;
                    }
                    if (x2.RealID == "5500060")
                    {
                        return -1;
                    }
                    int value = x1.Grade.CompareTo(x2.Grade);
                    if (value == 0)
                    {
                        return int.Parse(x1.RealID).CompareTo(int.Parse(x2.RealID));
                    }
                    return value;
                });
                lt1.Reverse();
                list = lt1;
                break;
            case PanelType.Zhuangbei:
                List<BagPropData> lt2 = PlayerData.GetBagEquips();
                lt2.Sort((x1, x2) =>
                {
                    // Equipment: higher Grade first, ties by numeric RealID ascending.
                    if (x1.Grade < x2.Grade)
                    {
                        return 1;
                    }
                    if (x2.Grade < x1.Grade)
                    {
                        return -1;
                    }
                    return int.Parse(x1.RealID).CompareTo(int.Parse(x2.RealID));
                });
                list = lt2;
                break;
            case PanelType.Suipian:
                List<BagPropData> lt3 = PlayerData.GetBagPieces();
                lt3.Sort((x1, x2) =>
                {
                    return int.Parse(x1.RealID).CompareTo(int.Parse(x2.RealID));
                });
                list = lt3;
                break;
        }

        // Page count rounds up with a minimum of 1: 0 items gives (-1)/16 + 1 = 1, 16 items gives
        // 1, 17 items gives 2.
        BagPage.PageMax = Mathf.Max((list.Count - 1) / 16 + 1, 1);

        // Items are counted from 1; page 2 shows items 17..32 in slots (i - 1) % 16 = 0..15.
        var min = (BagPage.Page - 1) * 16 + 1;
        var max = min + 16;
        for (int i = 1;i <= list.Count; i++ ) {
            if (i >= min && i < max)
            {
                var index = (i - 1) % 16;
                ShowPropIcon(index, list[i - 1]);
            }
        }
    }
    /// <summary>
    /// 显示背包道具图标
    /// </summary>
    /// <param name="index"></param>
    /// <param name="prop"></param>
    private void ShowPropIcon(int index, BagPropData prop)
    {
        var icon = GetIconGrid(index);
        ShowIcon(icon, prop);
    }
    /// <summary>
    /// 隐藏背包道具图标
    /// </summary>
    private void HideAllPropIcon()
    {
        for (int i = 0; i < 16; i++)
        {
            HidePropIcon(i);
        }
    }
    private void HidePropIcon(int index)
    {
        var icon = GetIconGrid(index);
        // Clearing Prop keeps a tap on an empty slot from reopening the item that was there
        // before.
        icon.Prop = null;
        HideIcon(icon);
    }
    /// <summary>
    /// 显示道具格子图片资源
    /// </summary>
    /// <param name="propgrid"></param>
    /// <param name="prop"></param>
    private void ShowIcon(PropUIData propgrid, IProp prop)
    {
        PropGridHelp.ShowIcon(propgrid, prop);
    }
    /// <summary>
    /// 隐藏道具格子图片资源
    /// </summary>
    /// <param name="propgrid"></param>
    private void HideIcon(PropUIData propgrid)
    {
        var s = propgrid.GetComponent<UISprite>();
        // The icon is hidden by setting alpha to 0, not by deactivating it. The slot frame resets
        // to the bg2 sprite and the count label is emptied, both looked up on the slot's parent.
        s.color = new Color(1, 1, 1, 0);

        var frame = ObjectHelp.GetChildComponent<UISprite>(propgrid.transform.parent, "spframe");
        if (frame != null) { frame.spriteName = "bg2"; }
        var label = propgrid.transform.parent.GetComponentInChildren<UILabel>();
        if (label != null) { label.text = string.Empty; }
    }

    internal override void Awake() {
        base.Awake();
        // Registers the gem result handler as soon as the panel wakes; OnClose clears it again.
        CacheData.mHandleGemDecomposeNotify = HandleGemDecomoposeNotify;
    }

    /// <summary>
    /// 宝石处理提示信息
    /// </summary>
    private void HandleGemDecomoposeNotify()
    {
        var num = CacheData.GemOpterationUiNum;
        var gemdata = m_dragData as BagPropData;
        // Redraws only when the last tapped prop is a bag item, then zeroes the shared gem
        // operation counters so the next notification starts fresh.
        if (gemdata != null)
        {
            UpdateProps();
        }

        CacheData.GemOpterationUiNum = 0;
        CacheData.GemOpterationUiGold = 0;
    }
}
