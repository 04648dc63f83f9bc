/*
 * Runs the operator events panel: it builds a left-hand list of event buttons from config and
 * cached JSON, switches the right-hand page when a button is checked, and sends reward, energy,
 * daily-gift and limited-shop requests. SetLeftBtns runs on each show and calls CreatLeftBtn for
 * every event whose date window, weekday and time of day match. OnOperationSelect then sets
 * m_ftype and calls ShowLab_time, which fills the rows once per type through
 * OnGetBussinessDataRes. m_ftype is shared state that later chooses the request type and which
 * local record each response callback updates. Every response callback rewrites the JSON cached
 * under the LocalStoreData.SOperator key "type1_4", changes player data, and calls ShuaxinRedPoint
 * to refresh the badges.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using GameData;
using System;
using LinKingLib;

/// <summary>
/// Pop-up panel whose inspector-bound fields are the grids, prefabs, tab pages and sprites that the
/// methods below fill or toggle.
/// </summary>
public class EventsOperators : PopUIPanel
{
    /// <summary>
    /// Page kinds for the event IDs that carry their own data; the ordinal (0 to 4) indexes
    /// IsClick, and ordinal + 1 is the event ID used in the "BussinessData" key and in the reward
    /// request.
    /// </summary>
    internal enum ItemType
    {
        ItemA,
        ItemB,
        ItemC,
        ItemD,
        ItemE,
    }
    /// <summary>
    /// Both templates have six placeholders, filled in order by WebArg.URL from appid, openid, act,
    /// actType, platform and sid.
    /// </summary>
    private const string WebUrl1 = "http://events.example/cp/a20141223zd/index.htm?appid={0}&openid={1}&access_token={2}&acctype={3}&platid={4}&partition={5}";
    private const string WebUrl2 = "http://events.example/cp/a20150309mjfd/index.htm?appid={0}&openid={1}&access_token={2}&acctype={3}&platid={4}&partition={5}";
    public GameObject Perfab_btn;//活动项
    public UIGrid LeftBrtGrid;
    /// <summary>
    /// Five badge slots: slots 0 to 3 are taken by event IDs 1 to 4 and slot 4 by event ID 28, all
    /// assigned in CreatLeftBtn as the buttons are created.
    /// </summary>
    public UISprite[] Spr_redPoints;
    public GameObject Perfab1;
    public GameObject Perfab2;
    /// <summary>
    /// Indexed by (int)m_ftype, so it needs at least five entries for ItemE; once an entry is true,
    /// ShowLab_time will not rebuild that page's rows again.
    /// </summary>
    public bool[] IsClick;//保证每次打开界面只查询一次信息
    public Transform[] M_LeftBtn;//左侧的每一个按钮
    public UISprite Spr_title;
    public UILabel Lab_time;
    public GameObject Top;
    public GameObject[] Btn_energy;
    public UISprite Spr_energy;
    public UISprite Spr_energy2;
    private NetworkManager m_net;
    /// <summary>
    /// Identity table: index n holds n, so the lookup in SetLeftBtns returns the numeric DayOfWeek
    /// unchanged.
    /// </summary>
    int[] Day = new int[] { 0, 1, 2, 3, 4, 5, 6 };

    private int jisu;
    private int xunhuan;
    /// <summary>
    /// Lowest Paixu seen while the buttons are built; OnUIShow resets it to 9999 so the first
    /// button with a smaller value becomes the default choice.
    /// </summary>
    private int Last_paixu;//存放排序的变量
    /// <summary>
    /// Button with the lowest Paixu found by CreatLeftBtn; SetLeftBtns checks it after the list is
    /// built.
    /// </summary>
    private OperatorBtn Last_OperatorBtn;//记录上一次选中的活动按钮
    /// <summary>
    /// Label that currently has the highlight color; ChangeTextColor moves the highlight from this
    /// label to the newly checked one.
    /// </summary>
    private UILabel Last_lab;

    public UIGrid RowGrid1;
    public UIGrid RowGrid2;
    public UIGrid RowGrid3;
    public UIGrid RowGrid4;

    public GameObject TabBar_item1;
    public GameObject TabBar_item2;
    public GameObject TabBar_item3;
    public GameObject TabBar_item4;
    public GameObject TabBar_item5;
    public GameObject TabBar_item6;
    public GameObject TabBar_item7;
    public GameObject TabBar_item8;
    public GameObject TabBar_item9;
    public GameObject TabBar_item10;

    public EventOperator_28 Event_28;
    public EventOperator_30 Event_30;
    public GameObject[] Top_Child;

    public OperatorDesPage M_OperatorDesPage;

    #region main

    /// <summary>
    /// Fetches the network manager once; every request coroutine below uses m_net, so it must be
    /// set before any button is handled.
    /// </summary>
    internal override void Awake()
    {
        base.Awake();
        m_net = AppRoot.GetInstance<NetworkManager>();
    }

    /// <summary>
    /// Resets the selection to ItemA and the Paixu tracker before the base show, then builds the
    /// button list and refreshes the badges.
    /// </summary>
    public override void OnUIShow(params object[] args)
    {
        m_ftype = ItemType.ItemA;
        Last_paixu = 9999;
        base.OnUIShow(args);
        SetShow();
        SetLeftBtns();//设置左边菜单按钮
        ShuaxinRedPoint();

    }

    /// <summary>
    /// Uses the time from RedPointManager.current_time for the date and hour checks, but takes the
    /// weekday from DateTime.Now, the device clock.
    /// </summary>
    private void SetLeftBtns()//设置左边菜单按钮
    {
        //当天的时间
        RedPointManager heroimages = AppRoot.GetInstance<RedPointManager>();//时间管理器
        DateTime tomDateTime = MathHelp.GetTime(heroimages.current_time.ToString());
        //按钮类型
        OperatorConfig OperatorConfigItem = ConfigManager.GetConfigs<OperatorConfig>();
        // A null config gives an empty list; the default-button check and the grid reposition
        // still run.
        if (OperatorConfigItem != null)
        {
            foreach (var item in OperatorConfigItem.Datas)
            {
                // ShowType 0 never gets a button; 1 is also limited by time of day, and 2 only by
                // date range and weekday.
                if (item.ShowType == 0)
                    continue;
                // Only events whose cached flag "type"+ID equals 1 are considered; their details
                // come from the cached JSON under "BussinessData"+ID.
                if (LocalStoreData.SOperator.GetInt("type" + item.ID) == 1)
                {
                    ConfigBussinessDataRes modelFist = JsonMapper.ToObject<ConfigBussinessDataRes>(LocalStoreData.SOperator.GetString("BussinessData" + item.ID), true);
                    if (modelFist != null)
                    {
                        int data1 = MathHelp.ConvertDateTimeInt(tomDateTime);
                        // Both bounds are compared with the same integer converted from the
                        // current time; a time_end of 0 means the event has no end date.
                        if (data1 >= modelFist.infos.time_start)
                        {
                            if (modelFist.infos.time_end == 0 || data1 <= modelFist.infos.time_end)
                            {
                                // Events with no weekday list are skipped here, so they get no
                                // button.
                                if (modelFist.infos.weekdays == null)//开服+X天开启
                                    continue;
                                // DayOfWeek formatted with "d" gives the number with Sunday as 0,
                                // so on a Saturday the string "6" is looked up in weekdays.
                                int week = Day[Convert.ToInt32(System.DateTime.Now.DayOfWeek.ToString("d"))];//今天是星期几
                                if (modelFist.infos.weekdays.Contains((week % 7).ToString()))
                                {
                                    if (item.ShowType == 1)
                                    {
                                        // With no endTime the button shows all day; otherwise the
                                        // current time of day must fall between beginTime and
                                        // overTime as judged by MathHelp.InTheEffectiveTime.
                                        if (modelFist.infos.endTime == null)
                                        {
                                            CreatLeftBtn(modelFist);
                                        }
                                        else
                                        {
                                            if (MathHelp.InTheEffectiveTime(modelFist.infos.beginTime, tomDateTime.TimeOfDay.ToString(), modelFist.infos.overTime))
                                            {
                                                CreatLeftBtn(modelFist);
                                            }
                                        }
                                    }
                                    else if (item.ShowType == 2)
                                    {
                                        CreatLeftBtn(modelFist);
                                    }
                                }
                            }
                        }
                    }

                }
            }
        }
        // Checking the lowest-Paixu button makes it the starting selection. If no button was
        // created during this show, the button kept from an earlier show is checked instead.
        if (Last_OperatorBtn != null)
        {
            Last_OperatorBtn.GetComponent<UICheckbox>().isChecked = true;
        }
        // The grid is laid out after every button is added, so the new buttons are not left
        // stacked at the zero position set in CreatLeftBtn.
        LeftBrtGrid.Reposition();
    }

    /// <summary>
    /// Creates one button under the left grid, binds it to the event data, records its badge sprite
    /// and picks the label color by Paixu.
    /// </summary>
    private void CreatLeftBtn(ConfigBussinessDataRes obj)//创建一个按钮
    {
        GameObject go_perfab = GameObject.Instantiate(Perfab_btn);
        go_perfab.transform.parent = LeftBrtGrid.transform;
        go_perfab.transform.localScale = Vector3.one;
        go_perfab.transform.localPosition = Vector3.zero;
        go_perfab.SetActive(true);
        UIForwardEvents ufe = go_perfab.GetComponent<UIForwardEvents>();
        // Forwards the button's input events to the grid's parent object so that container
        // receives them as well.
        ufe.target = LeftBrtGrid.transform.parent.gameObject;//父级上上级，有个金色边框的那个
        OperatorBtn Operator_btn = go_perfab.GetComponent<OperatorBtn>();
        Operator_btn.Show(obj);
        if (Operator_btn.M_OperatorConfigItem != null)
        {
            // int.Parse throws if the config ID is not numeric; only IDs 1 to 4 and 28 have a
            // badge slot, and other IDs leave Spr_redPoints unchanged.
            int i = int.Parse(Operator_btn.M_OperatorConfigItem.ID);
            if (i >= 1 && i <= 4)
            {
                Spr_redPoints[i - 1] = Operator_btn.transform.FindChild("spr_redPoint").GetComponent<UISprite>();
            }
            if (i == 28)
            {
                Spr_redPoints[4] = Operator_btn.transform.FindChild("spr_redPoint").GetComponent<UISprite>();
            }
            Last_lab = Operator_btn.transform.FindChild("lab_name").GetComponent<UILabel>();
            // Example: buttons with Paixu 5, 3 and 7 in that order. The first two each beat the
            // current minimum and get the orange highlight, with the last of them becoming
            // Last_OperatorBtn; the third stays yellow.
            if (Operator_btn.M_OperatorConfigItem.Paixu < Last_paixu)
            {
                Last_paixu = Operator_btn.M_OperatorConfigItem.Paixu;
                Last_OperatorBtn = Operator_btn;
                Last_lab.color = new Color(1f, 0.737f, 0.023f, 1f);
            }
            else
            {
                Last_lab.color = new Color(1f, 0.917f, 0.023f, 1f);
            }

        }
    }
    #endregion
    private void SetShow()
    {
    }

    /// <summary>
    /// Recomputes the operator badge flags before closing so the main UI shown next reflects any
    /// rewards claimed here.
    /// </summary>
    protected override void OnClose()
    {
        RedPointManager heroimages = AppRoot.GetInstance<RedPointManager>();
        heroimages.CheckOperatorRed();
        base.OnClose();
        Gui.ShowMainUI();
        Debug.Log(LocalizationManager.Instance.GATData.Get("EventsOperators.cs_0"));
    }

    #region 按钮响应操作
    /// <summary>
    /// Page currently selected; only the cases for IDs 1 to 4 and 29 change it, so the other IDs
    /// keep whatever value was set before.
    /// </summary>
    private ItemType m_ftype;
    /// <summary>
    /// Runs only for the checkbox that became checked; it highlights the label, then shows exactly
    /// one of the ten tab pages and sets the title sprite for that event ID.
    /// </summary>
    internal void OnOperationSelect(UICheckbox sender)
    {
        //选中类型
        if (sender.isChecked == true)
        {
            ChangeTextColor(sender);
            OperatorBtn obtn = sender.GetComponent<OperatorBtn>();
            if (obtn.M_OperatorConfigItem != null)
            {
                string Id = obtn.M_OperatorConfigItem.ID;
                switch (Id)
                {
                    case "1":
                        Debug.Log(LocalizationManager.Instance.GATData.Get("EventsOperators.cs_1"));
                        // ShowLab_time reads m_ftype, so m_ftype must be set before ShowLab_time
                        // is called in each case.
                        m_ftype = ItemType.ItemA;
                        ShowLab_time("1");
                        Top.SetActive(true);
                        Top_Child[0].SetActive(false);
                        Top_Child[1].SetActive(true);
                        Spr_title.transform.parent.gameObject.SetActive(true);
                        Spr_title.enabled = true;
                        Spr_title.spriteName = "biaoti4";
                        TabBar_item1.SetActive(true);
                        TabBar_item2.SetActive(false);
                        TabBar_item3.SetActive(false);
                        TabBar_item4.SetActive(false);
                        TabBar_item5.SetActive(false);
                        TabBar_item6.SetActive(false);
                        TabBar_item7.SetActive(false);
                        TabBar_item8.SetActive(false);
                        TabBar_item9.SetActive(false);
                        TabBar_item10.SetActive(false);
                        break;
                    case "2":
                        Debug.Log(LocalizationManager.Instance.GATData.Get("EventsOperators.cs_2"));
                        m_ftype = ItemType.ItemB;
                        ShowLab_time("2");
                        Top.SetActive(true);
                        Top_Child[0].SetActive(false);
                        Top_Child[1].SetActive(true);
                        Spr_title.transform.parent.gameObject.SetActive(true);
                        Spr_title.enabled = true;
                        Spr_title.spriteName = "biaoti2";
                        TabBar_item1.SetActive(false);
                        TabBar_item2.SetActive(true);
                        TabBar_item3.SetActive(false);
                        TabBar_item4.SetActive(false);
                        TabBar_item5.SetActive(false);
                        TabBar_item6.SetActive(false);
                        TabBar_item7.SetActive(false);
                        TabBar_item8.SetActive(false);
                        TabBar_item9.SetActive(false);
                        TabBar_item10.SetActive(false);
                        break;
                    case "3"://充值元宝优惠
                        Debug.Log(LocalizationManager.Instance.GATData.Get("EventsOperators.cs_3"));
                        m_ftype = ItemType.ItemC;
                        ShowLab_time("3");
                        Top.SetActive(true);
                        Top_Child[0].SetActive(false);
                        Top_Child[1].SetActive(true);
                        Spr_title.transform.parent.gameObject.SetActive(true);
                        Spr_title.enabled = true;
                        Spr_title.spriteName = "biaoti3";
                        TabBar_item1.SetActive(false);
                        TabBar_item2.SetActive(false);
                        TabBar_item3.SetActive(true);
                        TabBar_item4.SetActive(false);
                        TabBar_item5.SetActive(false);
                        TabBar_item6.SetActive(false);
                        TabBar_item7.SetActive(false);
                        TabBar_item8.SetActive(false);
                        TabBar_item9.SetActive(false);
                        TabBar_item10.SetActive(false);
                        break;
                    case "4"://精力恢复
                        m_ftype = ItemType.ItemD;
                        ShowLab_time("4");
                        Top.SetActive(false);
                        Spr_title.transform.parent.gameObject.SetActive(true);
                        Spr_title.enabled = true;
                        Spr_title.spriteName = "biaoti1";
                        TabBar_item1.SetActive(false);
                        TabBar_item2.SetActive(false);
                        TabBar_item3.SetActive(false);
                        TabBar_item4.SetActive(true);
                        TabBar_item5.SetActive(false);
                        TabBar_item6.SetActive(false);
                        TabBar_item7.SetActive(false);
                        TabBar_item8.SetActive(false);
                        TabBar_item9.SetActive(false);
                        TabBar_item10.SetActive(false);
                        break;
                    // ID 22 sets a sprite name but disables the title sprite, so only its parent
                    // frame is visible.
                    case "22"://网页端按钮
                        Top.SetActive(false);
                        Spr_title.transform.parent.gameObject.SetActive(true);
                        Spr_title.enabled = false;
                        Spr_title.spriteName = "z5";
                        TabBar_item1.SetActive(false);
                        TabBar_item2.SetActive(false);
                        TabBar_item3.SetActive(false);
                        TabBar_item4.SetActive(false);
                        TabBar_item5.SetActive(true);
                        TabBar_item6.SetActive(false);
                        TabBar_item7.SetActive(false);
                        TabBar_item8.SetActive(false);
                        TabBar_item9.SetActive(false);
                        TabBar_item10.SetActive(false);
                        break;
                    case "27":
                        Top.SetActive(false);
                        Spr_title.transform.parent.gameObject.SetActive(true);
                        Spr_title.enabled = false;
                        TabBar_item1.SetActive(false);
                        TabBar_item2.SetActive(false);
                        TabBar_item3.SetActive(false);
                        TabBar_item4.SetActive(false);
                        TabBar_item5.SetActive(false);
                        TabBar_item6.SetActive(false);
                        TabBar_item7.SetActive(true);
                        TabBar_item8.SetActive(false);
                        TabBar_item9.SetActive(false);
                        TabBar_item10.SetActive(false);
                        break;
                    case "28":
                        Top.SetActive(false);
                        Spr_title.transform.parent.gameObject.SetActive(true);
                        Spr_title.enabled = true;
                        Spr_title.spriteName = "title28";
                        TabBar_item1.SetActive(false);
                        TabBar_item2.SetActive(false);
                        TabBar_item3.SetActive(false);
                        TabBar_item4.SetActive(false);
                        TabBar_item5.SetActive(false);
                        TabBar_item6.SetActive(false);
                        TabBar_item7.SetActive(false);
                        TabBar_item8.SetActive(true);
                        TabBar_item9.SetActive(false);
                        TabBar_item10.SetActive(false);
                        break;
                    case "29":
                        // ID 29 maps to ItemE, so ShowLab_time looks for the cached data under
                        // "BussinessData5".
                        Debug.Log("CDK" + LocalizationManager.Instance.GATData.Get("EventsOperators.cs_1"));
                        m_ftype = ItemType.ItemE;
                        ShowLab_time("5");
                        Top_Child[1].SetActive(false);
                        Spr_title.transform.parent.gameObject.SetActive(true);
                        Spr_title.enabled = true;
                        Spr_title.spriteName = "biaoti";
                        TabBar_item1.SetActive(false);
                        TabBar_item2.SetActive(false);
                        TabBar_item3.SetActive(false);
                        TabBar_item4.SetActive(false);
                        TabBar_item5.SetActive(false);
                        TabBar_item6.SetActive(false);
                        TabBar_item7.SetActive(false);
                        TabBar_item8.SetActive(false);
                        TabBar_item9.SetActive(true);
                        TabBar_item10.SetActive(false);
                        break;
                    case "30"://限时商店
                        Top.SetActive(false);
                        Spr_title.transform.parent.gameObject.SetActive(true);
                        Spr_title.enabled = true;
                        Spr_title.spriteName = "huodong_7";
                        TabBar_item1.SetActive(false);
                        TabBar_item2.SetActive(false);
                        TabBar_item3.SetActive(false);
                        TabBar_item4.SetActive(false);
                        TabBar_item5.SetActive(false);
                        TabBar_item6.SetActive(false);
                        TabBar_item7.SetActive(false);
                        TabBar_item8.SetActive(false);
                        TabBar_item9.SetActive(false);
                        TabBar_item10.SetActive(true);
                        // Each good of shopids_tag10 shows in the page's row named by its index.
                        BussinessInfoRes shop_infoRes = JsonMapper.ToObject<BussinessInfoRes>(LocalStoreData.SOperator.GetString("type1_4"), true);
                        Event_30.Lab_canBuyYuanbao.text = shop_infoRes.daily_charge_usable_goldb2.ToString();
                        for (int i = 0; i < shop_infoRes.shopids_tag10.Count; i++)
                        {
                            Event_30.transform.FindChild(i.ToString()).GetComponent<Operator_30>().Show(shop_infoRes.shopids_tag10[i]);
                        }
                        break;
                    // Any other event ID uses the generic description page built from the button's
                    // own ConfigBussinessDataRes.
                    default:
                        Top.SetActive(false);
                        Spr_title.transform.parent.gameObject.SetActive(false);
                        Spr_title.enabled = false;
                        TabBar_item1.SetActive(false);
                        TabBar_item2.SetActive(false);
                        TabBar_item3.SetActive(false);
                        TabBar_item4.SetActive(false);
                        TabBar_item5.SetActive(false);
                        TabBar_item6.SetActive(true);
                        TabBar_item7.SetActive(false);
                        TabBar_item8.SetActive(false);
                        TabBar_item9.SetActive(false);
                        TabBar_item10.SetActive(false);
                        if (obtn.M_ConfigBussinessDataRes != null)
                        {
                            M_OperatorDesPage.Show(obtn.M_ConfigBussinessDataRes);
                            //重新排序
                            Transform Tran_table = M_OperatorDesPage.transform.FindChild("table");
                            UITable UIta = Tran_table.GetComponent<UITable>();
                            UIta.Reposition();
                            // The SpringPosition is removed and the table is placed at a fixed
                            // local position, so the table starts at that position and no spring
                            // tween is left on it.
                            SpringPosition spring = Tran_table.GetComponent<SpringPosition>();
                            if (spring != null)
                            {
                                Destroy(spring);
                            }
                            Tran_table.localPosition = new Vector3(-234.62f, 185, 0);
                        }
                        break;
                }
            }

        }
    }

    /// <summary>
    /// Puts the yellow color back on the previous label and gives the orange highlight to the
    /// checked button's "lab_name" child.
    /// </summary>
    private void ChangeTextColor(UICheckbox sender)
    {
        if (Last_lab != null)
        {
            Last_lab.color = new Color(1f, 0.917f, 0.023f, 1f);
        }
        Last_lab = sender.transform.FindChild("lab_name").GetComponent<UILabel>();
        Last_lab.color = new Color(1f, 0.737f, 0.023f, 1f);
    }

    /// <summary>
    /// Works from m_ftype alone: ordinal n reads "BussinessData"+(n+1), so ItemA reads
    /// "BussinessData1". Nothing is built unless both that key and "type1_4" are present and the
    /// page has not been filled before.
    /// </summary>
    private void ShowLab_time(string str)
    {
        int jisu = (int)m_ftype;
        Debug.Log((int)m_ftype);
        if (IsClick[jisu] == false)//保证某个商品不点击重复的网络
        {
            if (LocalStoreData.SOperator.HasKey("BussinessData" + (jisu + 1)))
            {
                ConfigBussinessDataRes modelFist = JsonMapper.ToObject<ConfigBussinessDataRes>(LocalStoreData.SOperator.GetString("BussinessData" + (jisu + 1)), true);
                if (LocalStoreData.SOperator.HasKey("type1_4"))
                {
                    BussinessInfoRes event_infoRes = JsonMapper.ToObject<BussinessInfoRes>(LocalStoreData.SOperator.GetString("type1_4"), true);
                    OnGetBussinessDataRes(modelFist, event_infoRes);
                }
            }
        }
    }


    /// <summary>
    /// Waits one frame before laying out the row grids so the rows instantiated in the same frame
    /// are included.
    /// </summary>
    private IEnumerator Reposition()
    {
        yield return 1;
        RowGrid1.Reposition();
        RowGrid2.Reposition();
        RowGrid3.Reposition();
    }

    #endregion


    /// <summary>
    /// Sets the end-time label, marks the page as loaded in IsClick, and then builds rows or sets
    /// the energy buttons for the current m_ftype.
    /// </summary>
    private void OnGetBussinessDataRes(ConfigBussinessDataRes obj, BussinessInfoRes obj2)//获取运营活动数据
    {
        if (obj.infos != null)
        {
            if (obj.infos.endTime != null)
            {
                // Only the text before the first space of endTime is shown.
                string[] shijian = obj.infos.endTime.Split(' ');
                Lab_time.text = LocalizationManager.Instance.GATData.Get("EventsOperators.cs_5") + ":" + shijian[0];
            }
            else
            {
                Lab_time.text = string.Empty + LocalizationManager.Instance.GATData.Get("EventsOperators.cs_6");
            }

        }
        // Marked before the rows are built, so if building fails partway the page is still not
        // rebuilt on the next selection.
        IsClick[(int)m_ftype] = true;
        int Index = (int)m_ftype;
        // ItemA and ItemB build identical Perfab1 rows; each row is named by bussiness_id, and
        // OnClickBtnLingqu later sends that name as the event key.
        if (Index == 0)//1级 好友回归			
        {
            if (obj.config != null)
            {
                foreach (var item in obj.config)
                {
                    GameObject Table = RowGrid1.transform.parent.gameObject;
                    GameObject go_perfab = GameObject.Instantiate(Perfab1);
                    go_perfab.transform.parent = RowGrid1.transform;
                    go_perfab.transform.localScale = Vector3.one;
                    go_perfab.transform.localPosition = new Vector3(0, 0, 0);
                    go_perfab.name = item.Value.bussiness_id.ToString();
                    OperatorControll1 Op1 = go_perfab.GetComponent<OperatorControll1>();
                    // The reward is found by reward_id converted to a string, so the rewards map
                    // must use string keys that match the reward IDs.
                    Op1.Show(item.Value, obj.rewards[item.Value.reward_id.ToString()], obj2);
                    Op1.M_ufe.target = Table;
                    // Routes the row's claim button to OnClickBtnLingqu on this panel, which finds
                    // the row again through the button's grandparent.
                    UIButtonMessage Message_lingqu = Op1.M_ufe.GetComponent<UIButtonMessage>();
                    Message_lingqu.target = this.gameObject;
                    Message_lingqu.functionName = "OnClickBtnLingqu";
                    // Item cells forward their events to the grid's parent object as well, like
                    // the row itself.
                    foreach (OperatorItem item1 in Op1.M_Items)
                    {
                        item1.transform.GetComponent<UIForwardEvents>().target = Table;
                    }

                }
            }
        }
        else if (Index == 1)//2级活动 周一到周日
        {
            if (obj.config != null)
            {
                foreach (var item in obj.config)
                {
                    GameObject Table = RowGrid2.transform.parent.gameObject;
                    GameObject go_perfab = GameObject.Instantiate(Perfab1);
                    go_perfab.transform.parent = RowGrid2.transform;
                    go_perfab.transform.localScale = Vector3.one;
                    go_perfab.transform.localPosition = new Vector3(0, 0, 0);
                    go_perfab.name = item.Value.bussiness_id.ToString();
                    OperatorControll1 Op1 = go_perfab.GetComponent<OperatorControll1>();
                    Op1.Show(item.Value, obj.rewards[item.Value.reward_id.ToString()], obj2);
                    Op1.M_ufe.target = Table;
                    UIButtonMessage Message_lingqu = Op1.M_ufe.GetComponent<UIButtonMessage>();
                    Message_lingqu.target = this.gameObject;
                    Message_lingqu.functionName = "OnClickBtnLingqu";
                    //直接把Table拖过来就行
                    foreach (OperatorItem item1 in Op1.M_Items)
                    {
                        item1.transform.GetComponent<UIForwardEvents>().target = Table;
                    }
                }
            }
        }
        else if (Index == 2)//周一到周日 后面的
        {
            // ItemC rows use Perfab2 and OperatorControll2, and only the row's claim control
            // forwards events; OnClickBtnLingqu accepts either component type.
            if (obj.config != null)
            {
                foreach (var item in obj.config)
                {
                    GameObject go_perfab = GameObject.Instantiate(Perfab2);
                    go_perfab.transform.parent = RowGrid3.transform;
                    go_perfab.transform.localScale = Vector3.one;
                    go_perfab.transform.localPosition = new Vector3(0, 0, 0);
                    go_perfab.name = item.Value.bussiness_id.ToString();
                    OperatorControll2 Op2 = go_perfab.GetComponent<OperatorControll2>();
                    Op2.Show(item.Value, obj.rewards[item.Value.reward_id.ToString()], obj2);
                    Op2.M_ufe.target = RowGrid3.transform.parent.gameObject;
                    UIButtonMessage Message_lingqu = Op2.M_ufe.GetComponent<UIButtonMessage>();
                    Message_lingqu.target = this.gameObject;
                    Message_lingqu.functionName = "OnClickBtnLingqu";
                }
            }
        }
        else if (Index == 3)//第4种活动 补充精力
        {
            RedPointManager heroimages = AppRoot.GetInstance<RedPointManager>();
            DateTime tomDateTime = MathHelp.GetTime(heroimages.current_time.ToString());
            int hour = tomDateTime.Hour;
            if (hour < 18)
            {
                if (heroimages.Bo_energy1)//已免费领取
                {
                    Spr_energy.spriteName = "Get";
                    Spr_energy.Greyed = false;
                    Spr_energy.GetComponent<BoxCollider>().enabled = false;
                }
                else
                {
                    if (hour >= 12 && hour < 14)//免费领取
                    {
                        Spr_energy.spriteName = "getbutton";
                        Spr_energy.Greyed = false;
                        Spr_energy.GetComponent<BoxCollider>().enabled = true;
                    }
                    else if (hour >= 14 && hour < 18)//可付费领取
                    {
                        Spr_energy.spriteName = "btn_buling";
                        Spr_energy.Greyed = false;
                        Spr_energy.GetComponent<BoxCollider>().enabled = true;
                    }
                    else//不能领取
                    {
                        Spr_energy.spriteName = "getbutton";
                        Spr_energy.Greyed = true;
                        Spr_energy.GetComponent<BoxCollider>().enabled = false;
                    }
                }
                //第三个按钮置灰
                Spr_energy2.spriteName = "getbutton";
                Spr_energy2.Greyed = true;
                Spr_energy2.GetComponent<BoxCollider>().enabled = false;

            }
            else
            {
                // From 18:00 on, an unclaimed first button is greyed, so the first window's paid
                // claim is no longer offered after 18:00.
                if (heroimages.Bo_energy1)//已领取
                {
                    Spr_energy.spriteName = "Get";
                    Spr_energy.Greyed = false;
                    Spr_energy.GetComponent<BoxCollider>().enabled = false;
                }
                else
                {
                    Spr_energy.spriteName = "getbutton";
                    Spr_energy.Greyed = true;
                    Spr_energy.GetComponent<BoxCollider>().enabled = false;
                }
                if (heroimages.Bo_energy2)//已免费领取
                {
                    Spr_energy2.spriteName = "Get";
                    Spr_energy2.Greyed = false;
                    Spr_energy2.GetComponent<BoxCollider>().enabled = false;
                }
                else
                {
                    if (hour >= 18 && hour < 20)//免费领取
                    {
                        Spr_energy2.spriteName = "getbutton";
                        Spr_energy2.Greyed = false;
                        Spr_energy2.GetComponent<BoxCollider>().enabled = true;
                    }
                    else if (hour >= 20 && hour < 24)//可付费领取
                    {
                        Spr_energy2.spriteName = "btn_buling";
                        Spr_energy2.Greyed = false;
                        Spr_energy2.GetComponent<BoxCollider>().enabled = true;
                    }
                    else//不能领取
                    {
                        Spr_energy2.spriteName = "getbutton";
                        Spr_energy2.Greyed = true;
                        Spr_energy2.GetComponent<BoxCollider>().enabled = false;
                    }

                }
            }
            Spr_energy.MakePixelPerfect();
            Spr_energy2.MakePixelPerfect();
        }
        // Runs for every page type, including ItemD and ItemE, which add no rows.
        StartCoroutine(Reposition());
    }

    #region 类

    /// <summary>
    /// Holds the seven values needed for one event web address; URL fills the template's
    /// placeholders {0} to {5} in constructor order.
    /// </summary>
    private class WebArg
    {
        private readonly string m_appid;
        private readonly string m_openid;
        private readonly string m_act;
        private readonly string m_actType;
        private readonly int m_platform;
        private readonly string m_sid;
        private readonly string m_urlFormat;
        public WebArg(string appid, string openid, string act, string actType, int platform,string sid, string urlFormat)
        {

            m_appid = appid;
            m_openid = openid;
            m_act = act;
            m_actType = actType;
            m_platform = platform;
            m_sid = sid;
            m_urlFormat = urlFormat;
        }

        public string URL
        {
            get
            {
                return string.Format(m_urlFormat, m_appid, m_openid, m_act, m_actType, m_platform, m_sid);
            }
        }

    }
    #endregion


    #region 领取奖励
    /// <summary>
    /// Row button and business config of the last claim; OnGetBussinessRewardRes reads both when
    /// the response arrives, so a second click before then replaces them.
    /// </summary>
    private GameObject Last_sender;

    private BussinessInfoConfig Last_BsInfo;

    /// <summary>
    /// The row is the sender's grandparent; its name (the bussiness_id) and m_ftype + 1 form the
    /// request, so for ItemA the event type sent is 1.
    /// </summary>
    public void OnClickBtnLingqu(GameObject sender)
    {
        OperatorControll1 control1 = sender.transform.parent.parent.GetComponent<OperatorControll1>();
        if (control1 != null)
        {
            Last_BsInfo = control1.M_bs_config;
        }
        else
        {
            // If the grandparent has neither row component, control2 is null and this line throws.
            OperatorControll2 control2 = sender.transform.parent.parent.GetComponent<OperatorControll2>();
            Last_BsInfo = control2.M_bs_config;
        }
        Last_sender = sender;

        StartCoroutine(m_net.GetBussinessReward(sender.transform.parent.parent.name, (int)m_ftype + 1, new Action<GetBussinessRewardRes>(OnGetBussinessRewardRes)));
    }

    /// <summary>
    /// Records the claim in the cached "type1_4" JSON so later pages and badges treat it as done,
    /// then applies the reward and updates the row.
    /// </summary>
    private void OnGetBussinessRewardRes(GetBussinessRewardRes obj)
    {
        GameUIManager m_uiMgr = AppRoot.GetInstance<GameUIManager>();
        PlayerCost cost = new PlayerCost();
        //修改本地记录
        int type = (int)m_ftype;
        // Which record is written depends on the page and on the business type: ItemA with type 3
        // writes level_info keyed by row name, and ItemB with type 4 writes server_info keyed by
        // done_value.
        if (type == 0)
        {
            if (Last_BsInfo.type == 3)
            {

                if (LocalStoreData.SOperator.HasKey("type1_4"))
                {
                    string Bar = Last_sender.transform.parent.parent.name;
                    BussinessInfoRes event_infoRes = JsonMapper.ToObject<BussinessInfoRes>(LocalStoreData.SOperator.GetString("type1_4"), true);
                    if (event_infoRes != null)
                    {
                        // The dictionary is created on first use, and an existing key is left as
                        // it is, so claiming the same key twice writes one entry.
                        if (event_infoRes.level_info == null)
                        {
                            event_infoRes.level_info = new Dictionary<string, string>();
                            event_infoRes.level_info.Add(Bar, "time");
                        }
                        else
                        {
                            if (!event_infoRes.level_info.ContainsKey(Bar))
                            {
                                event_infoRes.level_info.Add(Bar, "time");
                            }

                        }
                        string data25 = JsonMapper.ToJson(event_infoRes);
                        LocalStoreData.SOperator.SetString("type1_4", data25);
                    }
                }
            }
        }
        else if (type == 1)
        {
            if (Last_BsInfo.type == 4)
            {
                if (LocalStoreData.SOperator.HasKey("type1_4"))
                {
                    int i = Last_BsInfo.done_value;
                    string Bar = i.ToString();
                    BussinessInfoRes event_infoRes = JsonMapper.ToObject<BussinessInfoRes>(LocalStoreData.SOperator.GetString("type1_4"), true);
                    if (event_infoRes != null)
                    {
                        if (event_infoRes.server_info == null)
                        {
                            event_infoRes.server_info = new Dictionary<string, string>();
                            event_infoRes.server_info.Add(Bar, "time");
                        }
                        else
                        {
                            if (!event_infoRes.server_info.ContainsKey(Bar))
                            {
                                event_infoRes.server_info.Add(Bar, "time");
                            }
                        }
                        string data25 = JsonMapper.ToJson(event_infoRes);
                        LocalStoreData.SOperator.SetString("type1_4", data25);
                    }
                }
            }

        }
        else if (type == 2)
        {
            // For ItemC, type 1 uses the row name and type 2 uses bussiness_id; any other type
            // leaves the key as the empty string.
            string Bar = string.Empty;
            if (Last_BsInfo.type == 1)
            {
                Bar = Last_sender.transform.parent.parent.name;
            }
            else if (Last_BsInfo.type == 2)
            {
                int i = Last_BsInfo.bussiness_id;
                Bar = i.ToString();
            }
            if (LocalStoreData.SOperator.HasKey("type1_4"))
            {
                BussinessInfoRes event_infoRes = JsonMapper.ToObject<BussinessInfoRes>(LocalStoreData.SOperator.GetString("type1_4"), true);
                if (event_infoRes != null)
                {
                    if (event_infoRes.mission_info == null)
                    {
                        event_infoRes.mission_info = new Dictionary<string, string>();
                        event_infoRes.mission_info.Add(Bar, "time");
                    }
                    else
                    {
                        if (!event_infoRes.mission_info.ContainsKey(Bar))
                        {
                            event_infoRes.mission_info.Add(Bar, "time");
                        }

                    }
                    string data25 = JsonMapper.ToJson(event_infoRes);
                    LocalStoreData.SOperator.SetString("type1_4", data25);
                }
            }
        }
        // The reward amounts are negated and passed to PlayerData.Cost, which charges the cost, so
        // the player gains the gold, wine and ingots.
        cost.Gold = -obj.reward.gold;
        cost.Food = -obj.reward.wine;
        cost.Ingot = -obj.reward.gold2;
        PlayerData.Cost(cost);

        if (obj.reward.items != null)
        {
            foreach (var item in obj.reward.items)
            {
                // An owned item's count is set to the returned item_count rather than increased by
                // it; an item not found by its bag index is added as a new entry.
                var prop = PlayerData.GetPropByIndex(item.b_index);
                if (prop != null)
                {
                    PlayerData.PropCountChangeTo(prop, item.item_count);
                }
                else
                {
                    PlayerData.AddProp(new SerData.SerBagPropData[] { item });
                }
            }
        }

        // Claiming a type 4 reward clears RedPointManager.BoolDay.
        if (Last_BsInfo.type == 4)
        {
            RedPointManager heroimages = AppRoot.GetInstance<RedPointManager>();
            heroimages.BoolDay = false;
        }
        //修改面板	
        Last_sender.transform.parent.FindChild("1").gameObject.SetActive(true);
        Last_sender.SetActive(false);
        //奖励展示
        m_uiMgr.ShowManyItem(obj.reward, null);//用队列的形式
        ShuaxinRedPoint();
    }

    #endregion

    #region 补充精力
    /// <summary>
    /// Name of the clicked energy button; "0" means Spr_energy and any other name updates
    /// Spr_energy2 in the response callbacks.
    /// </summary>
    private string Energy_name;

    /// <summary>
    /// Within the free hours (12 to 13 and 18 to 19) the claim is sent at once; at any other hour a
    /// confirmation dialog is shown, and BtnOk sends the paid claim.
    /// </summary>
    public void OnClickBtnEnergy(GameObject sender)
    {
        Energy_name = sender.name;
        RedPointManager heroimages = AppRoot.GetInstance<RedPointManager>();
        DateTime tomDateTime = MathHelp.GetTime(heroimages.current_time.ToString());
        int hour = tomDateTime.Hour;
        if ((hour >= 12 && hour < 14) || (hour >= 18 && hour < 20))
        {
            StartCoroutine(m_net.GetBussinessEnergy(1, new Action<BusinessEnergyRes>(OnGetBussinessEnergyRes)));
        }
        else
        {
            GameUIManager gui = AppRoot.GetInstance<GameUIManager>();
            string msg = LocalizationManager.GetShowWord("BulingEnergy");
            gui.ShowRestartUI("", new Action(BtnOk), new Action(BtnCancel), msg);
        }
    }

    private void BtnCancel()
    {

    }

    private void BtnOk()
    {
        StartCoroutine(m_net.ReplenishReceiveEnergy(1, new System.Action<BulingEnergyRes>(OnReplenishReceiveEnergyRes)));
    }

    /// <summary>
    /// Response to the paid claim; it works like OnGetBussinessEnergyRes and also copies gold_bond
    /// from the response into the player's role data.
    /// </summary>
    void OnReplenishReceiveEnergyRes(BulingEnergyRes obj)
    {
        RedPointManager heroimages = AppRoot.GetInstance<RedPointManager>();

        int type = (int)m_ftype;
        // The claim is stored in energy_info only while the energy page (ItemD) is selected, keyed
        // by the current hour as a string, such as "19" for 19:xx.
        if (type == 3)
        {
            DateTime tomDateTime = MathHelp.GetTime(heroimages.current_time.ToString());
            string hourStr = tomDateTime.Hour.ToString();
            if (LocalStoreData.SOperator.HasKey("type1_4"))
            {
                BussinessInfoRes event_infoRes = JsonMapper.ToObject<BussinessInfoRes>(LocalStoreData.SOperator.GetString("type1_4"), true);
                if (event_infoRes != null)
                {

                    if (event_infoRes.energy_info == null)
                    {
                        event_infoRes.energy_info = new Dictionary<string, string>();
                        event_infoRes.energy_info.Add(hourStr, "1");
                    }
                    else
                    {
                        if (!event_infoRes.energy_info.ContainsKey(hourStr))
                        {
                            event_infoRes.energy_info.Add(hourStr, "1");
                        }
                    }
                    string data25 = JsonMapper.ToJson(event_infoRes);
                    LocalStoreData.SOperator.SetString("type1_4", data25);
                }
            }
        }

        // Increments RedPointManager.IntTili by one for each successful claim, whichever button
        // was used.
        heroimages.IntTili += 1;

        GameUIManager gui = AppRoot.GetInstance<GameUIManager>();
        gui.ShowWord(obj.energy + "体力を獲得しました");
        if (Energy_name == "0")
        {
            Spr_energy.spriteName = "Get";
            Spr_energy.Greyed = false;
            Spr_energy.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            Spr_energy2.spriteName = "Get";
            Spr_energy2.Greyed = false;
            Spr_energy2.GetComponent<BoxCollider>().enabled = false;
        }
        Spr_energy.MakePixelPerfect();
        Spr_energy2.MakePixelPerfect();

        PlayerData.EnergyChange(obj.energy);
        PlayerData.RoleData.gold_bond = obj.gold_bond;
        ShuaxinRedPoint();
    }

    /// <summary>
    /// Response to the free claim: records the hour, adds the energy, marks the clicked button as
    /// claimed and refreshes the badges.
    /// </summary>
    void OnGetBussinessEnergyRes(BusinessEnergyRes obj)
    {
        RedPointManager heroimages = AppRoot.GetInstance<RedPointManager>();

        int type = (int)m_ftype;
        if (type == 3)
        {
            DateTime tomDateTime = MathHelp.GetTime(heroimages.current_time.ToString());
            string hourStr = tomDateTime.Hour.ToString();
            if (LocalStoreData.SOperator.HasKey("type1_4"))
            {
                BussinessInfoRes event_infoRes = JsonMapper.ToObject<BussinessInfoRes>(LocalStoreData.SOperator.GetString("type1_4"), true);
                if (event_infoRes != null)
                {

                    if (event_infoRes.energy_info == null)
                    {
                        event_infoRes.energy_info = new Dictionary<string, string>();
                        event_infoRes.energy_info.Add(hourStr, "1");
                    }
                    else
                    {
                        if (!event_infoRes.energy_info.ContainsKey(hourStr))
                        {
                            event_infoRes.energy_info.Add(hourStr, "1");
                        }
                    }
                    string data25 = JsonMapper.ToJson(event_infoRes);
                    LocalStoreData.SOperator.SetString("type1_4", data25);
                }
            }
        }
        heroimages.IntTili += 1;

        GameUIManager gui = AppRoot.GetInstance<GameUIManager>();
        gui.ShowWord(obj.energy + "体力を獲得しました");
        if (Energy_name == "0")
        {
            Spr_energy.spriteName = "Get";
            Spr_energy.Greyed = false;
            Spr_energy.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            Spr_energy2.spriteName = "Get";
            Spr_energy2.Greyed = false;
            Spr_energy2.GetComponent<BoxCollider>().enabled = false;
        }
        Spr_energy.MakePixelPerfect();
        Spr_energy2.MakePixelPerfect();

        PlayerData.EnergyChange(obj.energy);
        ShuaxinRedPoint();
    }
    #endregion
    /// <summary>
    /// CheckOperatorRed runs first so the four flags are current before they are copied to badge
    /// slots 0 to 3; slot 4 depends on daliy_record in the cached "type1_4" JSON.
    /// </summary>
    public void ShuaxinRedPoint()
    {
        RedPointManager heroimages = AppRoot.GetInstance<RedPointManager>();

        heroimages.CheckOperatorRed();
        if (Spr_redPoints[0] != null)
        {
            Spr_redPoints[0].enabled = heroimages.bool_operator1;
        }
        if (Spr_redPoints[1] != null)
        {
            Spr_redPoints[1].enabled = heroimages.bool_operator2;
        }
        if (Spr_redPoints[2] != null)
        {
            Spr_redPoints[2].enabled = heroimages.bool_operator3;
        }
        if (Spr_redPoints[3] != null)
        {
            Spr_redPoints[3].enabled = heroimages.bool_operator4;
        }
        if (Spr_redPoints[4] != null)
        {
            BussinessInfoRes event_infoRes = JsonMapper.ToObject<BussinessInfoRes>(LocalStoreData.SOperator.GetString("type1_4"), true);
            // Only a value of exactly 1 shows the badge; the daily reward callback sets -1 after a
            // claim, which hides it.
            if (event_infoRes != null && event_infoRes.daliy_record == 1)
            {
                Spr_redPoints[4].enabled = true;
            }
            else
            {
                Spr_redPoints[4].enabled = false;
            }

        }
    }

    /// <summary>
    /// Sends the daily reward request only while the cached daliy_record equals 1, the same
    /// condition that shows badge slot 4.
    /// </summary>
    public void OnClick28(GameObject Sender)
    {
        BussinessInfoRes event_infoRes = JsonMapper.ToObject<BussinessInfoRes>(LocalStoreData.SOperator.GetString("type1_4"), true);
        if (event_infoRes != null && event_infoRes.daliy_record == 1)
        {
            StartCoroutine(GerReward28());
        }
    }

    /// <summary>
    /// True while a daily reward request is running; GerReward28 returns at once if it is set, so
    /// repeated clicks send one request.
    /// </summary>
    private bool isQingqiu;
    private IEnumerator GerReward28()
    {
        if (isQingqiu == true) yield break;
        isQingqiu = true;
        // The flag is cleared only after the network coroutine finishes, so clicks made while the
        // request is running are ignored.
        yield return StartCoroutine(m_net.GetDaliyReward(new Action<Operator28Res>(OnGetDaliyRewardRes)));
        isQingqiu = false;
    }

    public void Update()
    {
    }

    /// <summary>
    /// Marks the daily reward as taken (-1) in the cache before the badge refresh, disables the
    /// button and then shows and applies each part of the reward.
    /// </summary>
    private void OnGetDaliyRewardRes(Operator28Res obj)
    {
        BussinessInfoRes event_infoRes = JsonMapper.ToObject<BussinessInfoRes>(LocalStoreData.SOperator.GetString("type1_4"), true);
        if (event_infoRes != null)
        {
            event_infoRes.daliy_record = -1;
            string data25 = JsonMapper.ToJson(event_infoRes);
            LocalStoreData.SOperator.SetString("type1_4", data25);
            ShuaxinRedPoint();
        }
        Event_28.Spr_btn.GetComponent<BoxCollider>().enabled = false;
        Event_28.Spr_btn.spriteName = "Get";
        if (obj.reward != null)
        {
            // Gold, wine and ingots are shown in a popup with no items; they are added to the
            // player further down through the negated cost.
            if (obj.reward.gold > 0 || obj.reward.wine > 0 || obj.reward.gold_b2 > 0)
            {
                List<SerData.SerBagPropData> items = new List<SerData.SerBagPropData>();
                List<int> itemCounts = new List<int>();
                PackageReward reward = new PackageReward();
                reward.items = null;
                reward.itemCounts = itemCounts;
                reward.gold = obj.reward.gold;
                reward.wine = obj.reward.wine;
                reward.gold2 = obj.reward.gold_b2;
                GameUIManager gUI = AppRoot.GetInstance<GameUIManager>();
                gUI.ShowManyItem(reward, null);
            }

            if (obj.reward.item != null)
            {
                SerData.SerBagPropData data = new SerData.SerBagPropData();
                data.b_index = obj.reward.item.b_index;
                data.item_count = obj.reward.item.item_count;
                data.item_id = obj.reward.item.item_id.ToString();
                SerData.SerBagPropData prop = data;
                List<SerData.SerBagPropData> items = new List<SerData.SerBagPropData>();
                List<int> itemCounts = new List<int>();
                items.Add(prop);
                // The shown amount is the returned count minus the count held before AddProp; for
                // example, holding 3 and receiving a count of 5 shows 2.
                int i_count = PlayerData.GetCountByBindex(prop.b_index);
                itemCounts.Add(prop.item_count - i_count);
                PlayerData.AddProp(new SerData.SerBagPropData[] { prop });
                PackageReward reward = new PackageReward();
                reward.items = items;
                reward.itemCounts = itemCounts;
                reward.gold = 0;
                reward.wine = 0;
                reward.gold2 = 0;
                GameUIManager gUI = AppRoot.GetInstance<GameUIManager>();
                gUI.ShowManyItem(reward, null);
            }
            AppRoot.GetInstance<GameUIManager>().ShowWord(string.Empty + LocalizationManager.Instance.GATData.Get("EventsOperators.cs_11"));
            PlayerCost cost = new PlayerCost();
            cost.Gold = -obj.reward.gold;
            cost.Food = -obj.reward.wine;
            cost.Ingot = -obj.reward.gold_b2;
            PlayerData.Cost(cost);
            if (obj.reward.general != null)
            {
                // A general is added and the get-hero panel shown only if the player does not
                // already own one with that ID; an owned general is ignored here.
                var General = PlayerData.GetRedHero(obj.reward.general.general_id);
                if (General == null)
                {
                    PlayerData.AddHero(new RedHeroBattleData[] { new RedHeroBattleData(obj.reward.general) });
                    var config = ConfigManager.GetConfig<ModelConfigItem>(obj.reward.general.general_id);
                    if (config != null)
                    {
                        GameUIManager m_uiMgr = AppRoot.GetInstance<GameUIManager>();
                        m_uiMgr.ShowGetHeroPanel(config.DefaultModel, null, obj.reward.general.general_id);
                    }
                }
            }
            //发奖
        }
    }
    public void BrtGoToWeb(GameObject sender)
    {
    }

    #region 限时商店
    /// <summary>
    /// Shop row that opened the buy panel; tempList holds [0] item and shop ID, [1] amount bought,
    /// [2] purchase limit and [3] unit price.
    /// </summary>
    private Operator_30 nowOperator30;
    public ShopControl nowSp;
    public YijianViewPanel yijianBuy;
    public void GotoVipShop()
    {
        GameUIManager.Show(EmMainUIBtnFuncType.VipUi);
    }

    /// <summary>
    /// The buyable amount is the limit minus the amount bought; for example, limit 5 with 2 bought
    /// allows 3, and 0 or less returns before the panel opens.
    /// </summary>
    public void OnClickBuy30(GameObject Sender)
    {
        nowOperator30 = Sender.transform.parent.GetComponent<Operator_30>();
        if (nowOperator30 != null && nowOperator30.tempList != null)
        {
            nowSp = new ShopControl();
            nowSp.m_shop_id = nowOperator30.tempList[0].ToString();
            nowSp.m_item_id = nowOperator30.tempList[0].ToString();
            nowSp.m_gold_bond = nowOperator30.tempList[3].ToString();
            nowSp.m_tag_id = "10";
            int nums = nowOperator30.tempList[2] - nowOperator30.tempList[1];
            if (nums <= 0)
                return;
            // The panel is activated before the config lookup, so if neither a prop config nor a
            // warcraft config with the "_1" suffix exists it opens without Show being called.
            yijianBuy.gameObject.SetActive(true);

            var config = ConfigManager.GetConfig<PropConfigItem>(nowSp.m_shop_id);
            if (config != null)
            {
                nowSp.m_name = config.Name;
                yijianBuy.Show(nowSp, config.Overlayable, nums);
            }
            else
            {
                var warc = ConfigManager.GetConfig<WarcraftConfigItem>(nowSp.m_shop_id + "_1");
                if (warc != null)
                {
                    nowSp.m_name = warc.Name;
                    nowSp.m_type = "2";
                    yijianBuy.Show(nowSp, false, nums);
                }
            }
        }
    }

    private void ConfirmBuy()
    {
        StartCoroutine(m_net.GetbuyShopItem(new Action<BuyShopRes>(OnGetbuyShopItemRes), int.Parse(nowSp.m_shop_id), int.Parse(nowSp.m_tag_id), m_nowBuyCount));
    }

    private int m_nowBuyCount;
    /// <summary>
    /// Called with the amount chosen in the buy panel; the count is stored first because
    /// OnGetbuyShopItemRes uses it to work out the cost and the limit.
    /// </summary>
    public void YjTure(Dictionary<string, string> dic, int nowbuycount)
    {
        m_nowBuyCount = nowbuycount;
        ConfirmBuy();
    }

    /// <summary>
    /// Applies a completed purchase: adds the item, charges price times count in ingots, and
    /// updates the row, the remaining-allowance label and the cached shop data.
    /// </summary>
    private void OnGetbuyShopItemRes(BuyShopRes obj)
    {
        GameUIManager gui = AppRoot.GetInstance<GameUIManager>();
        gui.ShowWord(string.Empty + LocalizationManager.Instance.GATData.Get("ShopPanel.cs_1"), new Vector3(0, 140f, 0), new Vector3(0, 200f, 0), Color.green);

        if (obj.bagItem != null)
        {
            PlayerData.AddProp(new SerData.SerBagPropData[] { obj.bagItem });
        }

        PlayerCost cost = new PlayerCost();
        // A positive Ingot cost takes ingots from the player; a unit price of 50 with 3 bought
        // costs 150.
        cost.Ingot = Convert.ToInt32(nowSp.m_gold_bond) * m_nowBuyCount;
        PlayerData.Cost(cost);

        nowOperator30.tempList[1] += m_nowBuyCount;
        nowOperator30.Show(nowOperator30.tempList);

        // The remaining allowance is clamped at zero; a label of 100 after a 150-ingot purchase
        // becomes 0.
        int shengyu = int.Parse(Event_30.Lab_canBuyYuanbao.text) - Convert.ToInt32(nowSp.m_gold_bond) * m_nowBuyCount;
        if (shengyu < 0)
        {
            shengyu = 0;
        }
        Event_30.Lab_canBuyYuanbao.text = shengyu.ToString();
        BussinessInfoRes bussbase_Data = JsonMapper.ToObject<BussinessInfoRes>(LocalStoreData.SOperator.GetString("type1_4"), true);
        bussbase_Data.daily_charge_usable_goldb2 = shengyu;
        // The row object's name is its index in shopids_tag10, as set up in the ID 30 case, so the
        // cached bought count matches what the row now shows.
        bussbase_Data.shopids_tag10[int.Parse(nowOperator30.name)][1] = nowOperator30.tempList[1];
        string data = JsonMapper.ToJson(bussbase_Data);
        LocalStoreData.SOperator.SetString("type1_4", data);
    }
    #endregion
}
