/*
 * Drives an equipment-compound panel and two sweep flows for a stage. OnClickTop rebuilds the
 * breadcrumb row under Grid_top, then either fills the three ingredient slots through
 * SetCompountIcon or shows an Access route list. OnClickBtnHc checks the ingredient labels and
 * sends a compound request; its callback deducts gold and items, adds the result and steps back
 * one breadcrumb level. Single sweeps run OnClickSaodang, then CheckSweep or DoSweep,
 * AttackLevelRequire and the BattleRewardRes callback; ten-sweeps run OnClickVipBtn (fetching
 * attack counts into m_atkInfos first when missing), Ten_saodang and OnSweepBattleTenRes.
 * LastSaodangId, m_atkInfos and the isQingqiu flags are shared across these paths, and Awake must
 * run before any request that reads m_net.
 */
using LinKingLib;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 道具子界面
/// </summary>
public class PropChildCompound : MonoBehaviour, INetReciver
{
    /// <summary>
    /// 上一级按钮
    /// </summary>
    public GameObject M_parentLeft = null;
    /// <summary>
    /// Reward panel shown in place of M_parentLeft after a single sweep; OnClickReturn swaps them
    /// back.
    /// </summary>
    public MultyAtkRewardPanel Mardp = null;
    /// <summary>
    /// Owner of the confirm dialogs (Confirm_sweep, Confirm_chuzhan), the side panels and the
    /// equipment refresh that the compound and sweep callbacks call into.
    /// </summary>
    public EquipViewPanel Evp = null;
    #region 装备合成

    public GameObject[] Hc_Lj = null;//显示属性界面和获得相应的界面
    public UIGrid Grid_top = null;//顶部栏
    public UILabel Hc_name = null;
    public UILabel Hc_gold = null;
    public UISprite Hc_icon = null;
    public UISprite Hc_iconFrame = null;
    /// <summary>
    /// Ingredient slots 0..2 match Equip1..Equip3 of the compound config; OnClickBtnHc and
    /// CompoundEffect loop over exactly three, so this and the two arrays below need at least three
    /// entries.
    /// </summary>
    public CompoundChild[] Hc_childIcon = null;
    /// <summary>
    /// Each entry holds the child labels "lab_num1" (owned), "lab_num2" (needed) and "lab" written
    /// by SetCompountIcon and read back as integers by OnClickBtnHc.
    /// </summary>
    public Transform[] Hc_childLab = null;
    /// <summary>
    /// Per-slot effect sprites that CompoundEffect activates with the matching ingredient's icon.
    /// </summary>
    public HeroViewTexiao[] Hc_texiao = null;
    /// <summary>
    /// Root equipment of the breadcrumb; the compound callback and Show2 return to it at level 0.
    /// </summary>
    public string M_EquipId;
    #endregion
    private NetworkManager m_net;
    public GameObject Btn_Shop;//商城跳转按钮
    //这个界面的新按钮
    public GameObject Tx_hecheng = null;
    /// <summary>
    /// Shortfall of the 5600099 item recorded when the ten-sweep confirm dialog is raised.
    /// </summary>
    public int Last_tenCount = 0;
    /// <summary>
    /// Set while a Ten_saodang request is in flight so repeated clicks return at once.
    /// </summary>
    bool isQingqiu = false;
    /// <summary>
    /// Same guard for the GetGuankaInfo request.
    /// </summary>
    bool isQingqiu2 = false;
    /// <summary>
    /// Index 0 is hidden and index 1 shown when OnClickTop selects an earlier breadcrumb level;
    /// OnClickTop also indexes both entries directly.
    /// </summary>
    public GameObject[] Scene = null;
    public GameObject Des = null;
    /// <summary>
    /// Prop id last passed to OnClickTop; the compound request sends this id, not M_EquipId.
    /// </summary>
    private string m_id;
    /// <summary>
    /// Written only by OnGetBuyEnergyCountSuccess.
    /// </summary>
    private int m_count;
    #region 一键扫荡


    /// <summary>
    /// Reverses the panel swap made at the end of the single-sweep callback.
    /// </summary>
    public void OnClickReturn(GameObject sender)
    {
        base.gameObject.SetActive(true);
        M_parentLeft.SetActive(true);
        Mardp.gameObject.SetActive(false);
    }

    /// <summary>
    /// Passing the child count as numTop makes the first loop step in OnClickTop hit the i &lt;
    /// numTop branch. With crumbs 0..2, numTop is 3, i starts at 2, so Scene is toggled and
    /// IconShow shows propId without touching any crumb; with no crumbs the loop does not run.
    /// </summary>
    public void OnClickPf(string propId,bool isEquip) {
        Debug.Log("OnClickPf");
        OnClickTop(Grid_top.transform.childCount, propId, isEquip);
    }

    /// <summary>
    /// Any visible slot whose owned count is below its needed count blocks the request with a red
    /// message. With labels "3" and "5" the check 3 &lt; 5 fails and nothing is sent; hidden slots
    /// are skipped.
    /// </summary>
    public void OnClickBtnHc(GameObject sender)
    {
        for (int i = 0; i < 3; i++)
        {
            if (Hc_childLab[i].gameObject.activeSelf)
            {
                if (int.Parse(ObjectHelp.GetChildComponent<UILabel>(Hc_childLab[i], "lab_num1").text) < int.Parse(ObjectHelp.GetChildComponent<UILabel>(Hc_childLab[i], "lab_num2").text))
                {
                    Debug.Log("" + LocalizationManager.Instance.GATData.Get("PropChildCompound.cs_0") + "");
                    GameUIManager mgr = AppRoot.GetInstance<GameUIManager>();
                    mgr.ShowWord("" + LocalizationManager.Instance.GATData.Get("PropChildCompound.cs_1") + "", new Vector3(0, 0, -400), new Vector3(0, 200, -400), Color.red);
                    return;
                }
            }
        }
        PropChildTop pc = ObjectHelp.GetChildComponent<PropChildTop>(Grid_top.transform, (Grid_top.transform.childCount - 1).ToString());
        // The response is handled by OnComposeEquipmentRes; no guard flag is set, so repeated
        // clicks can start several requests.
        StartCoroutine(m_net.ComposeEquipment(OnComposeEquipmentRes, m_id));
    }

    /// <summary>
    /// Applies a compound result locally: effects, gold, consumed stacks and the new item, then
    /// moves the breadcrumb back one level.
    /// </summary>
    void OnComposeEquipmentRes(EquipCompoundRes obj)
    {
        Debug.Log("OnComposeEquipmentRes");
        //开合成时的动画
        Tx_hecheng.SetActive(false);
        Tx_hecheng.SetActive(true);
        CompoundEffect();
        PlayerCost c = new PlayerCost();
        c.Gold = obj.consumeGold;
        PlayerData.Cost(c);
        // Keys are bag indexes as strings. A null value removes the whole local stack; otherwise
        // the difference to the server's item_count is removed, so 8 held with item_count 3
        // deletes 5.
        if (obj.consumeItems != null)
        {
            foreach (KeyValuePair<string, SerData.SerBagPropData> item in obj.consumeItems)
            {
                SerData.SerBagPropData sprop = item.Value;
                if (sprop == null) {
                    GameData.BagPropData tprop = PlayerData.GetPropByIndex(int.Parse(item.Key));
                    if (tprop != null)
                    {
                        PlayerData.DelProp(tprop, tprop.Count);
                    }
                }
                else
                {
                    GameData.BagPropData tprop = PlayerData.GetPropByIndex(sprop.b_index);
                    if (tprop != null)
                    {
                        PlayerData.DelProp(tprop, tprop.Count - sprop.item_count);
                    }
                }
            }
        }
        if (obj.composeItem != null)
        {
            SerData.SerBagPropData[] items = new SerData.SerBagPropData[1] { obj.composeItem };
            PlayerData.AddProp(items);
        }
        // With crumbs 0..2 this calls OnClickTop(1, crumb "1".PropID), which destroys crumb 2 and
        // shows the parent. With a single crumb it reshows the root and refreshes Evp's compound
        // view and equipment.
        int childCount = Grid_top.transform.childCount;
        if (childCount > 1)
        {
            OnClickTop(childCount - 2, ObjectHelp.GetChildComponent<PropChildTop>(Grid_top.transform, (childCount - 2).ToString()).PropID, true);
        }
        else
        {
            OnClickTop(0, M_EquipId);
            Evp.ChangeCompound();
            Evp.ShuaxinHeroEquips();
        }

    }

    /// <summary>
    /// 合成的动画
    /// </summary>
    private void CompoundEffect()
    {
        // Only slots whose icon is active get an effect; effects of hidden slots are left as they
        // were.
        for (int i = 0; i < 3; i++)
        {
            if (Hc_childIcon[i].gameObject.activeSelf)
            {
                Hc_texiao[i].gameObject.SetActive(true);
                Hc_texiao[i].GetComponent<UISprite>().spriteName = Hc_childIcon[i].Spr_icon.spriteName;
            }
        }
    }


    /// <summary>
    /// Stage id string to attack count from the server. It is created lazily in the BattleLevelData
    /// callback and raised after each sweep, so the remaining-count math stays current without
    /// refetching.
    /// </summary>
    private Dictionary<string, int> m_atkInfos { get; set; }
    /// <summary>
    /// 一键扫荡按钮
    /// </summary>
    /// <param name="sender"></param>
    public void OnClickVipBtn(GameObject sender)
    {
        // Players below level 23 only see a message and nothing else happens.
        if (PlayerData.Lv < 23)
        {
            AppRoot.GetInstance<GameUIManager>().ShowWord("掃討１０回機能はレベル23になると開放");
            return;
        }
        // The stage id comes from an AccessNode on the button's parent; without one the click does
        // nothing.
        AccessNode node = sender.transform.parent.GetComponent<AccessNode>();
        if (node != null)
        {
            string id = node.M_guankaId.ToString();
            LastSaodangId = int.Parse(id);
            // With no cached count for this stage the count is fetched first; the fetch callback
            // repeats the checks below itself, so one click is enough.
            if (m_atkInfos == null || !m_atkInfos.ContainsKey(id))
            {
                StartCoroutine(GetGuankaInfo());
            }
            else
            {
                MapHardConfigItem item = ConfigManager.GetConfig<MapHardConfigItem>(LastSaodangId);
                if (item != null)
                {
                    VipDataConfigItem vitem = ConfigManager.GetConfig<VipDataConfigItem>(PlayerData.VipLevel);
                    if (PlayerData.RoleData.energy < item.Energy) {
                        AppRoot.GetInstance<GameUIManager>().ShowWord("" + LocalizationManager.Instance.GATData.Get("PropChildCompound.cs_5") + "");
                        return;
                    }
                    // Without a VIP row whose TenSaodang_oneClick is 1, the first VIP level in
                    // config that has it is named in a message and the click stops; if no row has
                    // it, nothing is shown.
                    if (vitem == null || vitem.TenSaodang_oneClick != 1) 
                    {
                        VipDataConfig cfg = ConfigManager.GetConfigs<VipDataConfig>();
                        if (cfg != null)
                        {
                            foreach (VipDataConfigItem item2 in cfg.Datas)
                            {
                                if (item2.TenSaodang_oneClick == 1)
                                {
                                    AppRoot.GetInstance<GameUIManager>().ShowWord("VIP" + item2.ID + "" + LocalizationManager.Instance.GATData.Get("PropChildCompound.cs_9") + "10" + LocalizationManager.Instance.GATData.Get("PropChildCompound.cs_10") + "");
                                    break;
                                }
                            }
                        }
                        return;
                    }

                    // Runs are capped by energy, by 10 and by remaining passes. Energy 55 at 6 per
                    // run gives floor(9.16) = 9; PassCount 10 with 4 attacks leaves 6, so count is
                    // 6.
                    int count = Mathf.FloorToInt((float)PlayerData.RoleData.energy / item.Energy);
                    count = count > 10 ? 10 : count;
                    // item.ID is the stage id string, and it must match the key cached for the
                    // clicked node.
                    int last_count = item.PassCount - m_atkInfos[item.ID];
                    count = count > last_count ? last_count : count;
                    GameData.BagPropData pd = PlayerData.GetOnePropByCfgID("5600099");
                    int propTen = 0;
                    // With 2 of item 5600099 held and count 6, propTen is 4; holding 6 or more
                    // leaves it 0 and the sweep starts directly.
                    if (pd == null)
                        propTen = count;
                    else
                        if (count > pd.Count)
                            propTen = count - pd.Count;
                    if (propTen > 0)
                    {
                        Last_tenCount = propTen;
                        LastSaodangId = int.Parse(item.ID);
                        // Asks for confirmation and shows the price 2 × propTen (8 in the example)
                        // inside NGUI red color tags, hiding Evp's left and right panels.
                        Evp.Left.gameObject.SetActive(false);
                        Evp.Confirm_chuzhan.SetActive(true);
                        Evp.Confirm_chuzhan.transform.FindChild("Label").GetComponent<UILabel>().text =
                            "" +
                            LocalizationManager.Instance.GATData.Get("PropChildCompound.cs_6") +
                            "、" +
                            LocalizationManager.Instance.GATData.Get("PropChildCompound.cs_7") + "[FF0000]" +
                            2 * propTen +
                            "[-]" +
                            LocalizationManager.Instance.GATData.Get("PropChildCompound.cs_8") + "?";
                        Evp.Right.gameObject.SetActive(false);
                        return;
                    }
                    else
                    {
                        StartCoroutine(Ten_saodang(LastSaodangId));

                    }
                } 
            }
        }
    }

    /// <summary>
    /// Starts the ten-sweep for the last chosen stage; it does nothing while LastSaodangId is 0.
    /// </summary>
    public void OneKey()
    {
        if (LastSaodangId != 0)
        {
            StartCoroutine(Ten_saodang(LastSaodangId));
        }
    }

    void Cancel2()
    {

    }

    /// <summary>
    /// Sends one ten-sweep request for stage cid and clears the in-flight flag only after the
    /// nested request coroutine finishes.
    /// </summary>
    IEnumerator Ten_saodang(int cid)
    {
        if (isQingqiu)
        {
            yield break;
        }
        isQingqiu = true;
        NetworkManager net = AppRoot.GetInstance<NetworkManager>();

        BattleConsume cude = new BattleConsume();
        cude.result = 1;
        cude.heros = new List<int>();
        cude.heros.Add(4999000);//货币替身伪武将，该武将只会在协议中出现，不会在平台出现
        LastSaodangId = cid;
        // -1 is sent when no stack of item 5600099 is held; otherwise that stack's bag index.
        int bIndex = -1;
        GameData.BagPropData saodangquan = PlayerData.GetOnePropByCfgID(5600099);
        if (saodangquan != null)
        {
            bIndex = saodangquan.Index;
        }
        yield return StartCoroutine(net.SweepBattleTen(OnSweepBattleTenRes, cid, 1, cude, bIndex, 1));
        isQingqiu = false;
    }

    /// <summary>
    /// Applies a ten-sweep result. Nothing is updated when rwd_data or item_infos is null, and the
    /// number of item_infos entries is treated as the number of runs.
    /// </summary>
    void OnSweepBattleTenRes(SweepBattleTenRes obj)
    {
        if (obj.rwd_data != null)
        {
            if (obj.rwd_data.item_infos != null)
            {
                int count = obj.rwd_data.item_infos.Count;
                for (int i = 0; i < count; i++)
                {
                    int count1 = obj.rwd_data.item_infos[i].items.Count;
                    for (int j = 0; j < count1; j++)
                    {

                        PlayerData.AddProp(new SerData.SerBagPropData[1] {
                            obj.rwd_data.item_infos[i].items[j]
                        });
                    }
                }
                if (Evp != null)
                {
                    Evp.ShuaxinHeroEquips();
                }
                MapHardConfigItem cfg = ConfigManager.GetConfig<MapHardConfigItem>(LastSaodangId);
                if (cfg != null)
                {
                    RedPointManager red = AppRoot.GetInstance<RedPointManager>();
                    // Energy is reported to the red-point manager as a negative total, e.g. 6 per
                    // run over 4 runs gives -24.
                    red.OnEnergyChange(cfg.Energy * -count);
                }
                // Summary entry passed to ShowSweepBattleTen, built for general 4999000 at the
                // player's level.
                GameData.RedHeroBattleData exitems = new GameData.RedHeroBattleData(new SerData.SerRedHeroData
                {
                    general_id = 4999000,
                    level = PlayerData.RoleData.level
                });
                if (obj.generals != null)
                {
                    foreach (SerData.SerRedHeroData item in obj.generals)
                    {
                        GameData.RedHeroData herodata = PlayerData.GetRedHero(item.general_id);
                        if (herodata != null)
                        {
                            PlayerData.ChangeHero(herodata, new GameData.RedHeroBattleData(item));
                        }
                    }
                }
                int cr = obj.rwd_data.item_infos.Count;
                if (m_atkInfos != null && m_atkInfos.ContainsKey(LastSaodangId.ToString()))
                {
                    m_atkInfos[LastSaodangId.ToString()] += cr;
                }
                // The server's j_count of item 5600099 is removed from the held stack.
                if (obj.j_count > 0)
                {
                    GameData.BagPropData jtem = PlayerData.GetOnePropByCfgID("5600099");
                    if (jtem != null)
                    {
                        PlayerData.DelPropByBindex(jtem.Index, obj.j_count);
                    }
                }
                CacheData cache = AppRoot.GetInstance<CacheData>();
                RedPointManager redPointMgr = AppRoot.GetInstance<RedPointManager>();
                // For each run a cache counter is raised by one and the map node is notified; only
                // the last call passes true.
                for (int j = 1; j <= cr; j++)
                {
                    cache.Num_add(10, 1);
                    if (j == cr)
                    {
                        redPointMgr.OnMapNodeSaodang(LastSaodangId.ToString(), true);
                    }
                    else
                    {
                        redPointMgr.OnMapNodeSaodang(LastSaodangId.ToString(), false);
                    }
                }
                PlayerData.SweepCount += cr;

                if (obj.roleUpgradeAwards != null)
                {
                    PlayerData.LevelUp(obj.roleUpgradeAwards);
                }
                // Bond gold and energy are overwritten with the server's totals rather than
                // adjusted.
                PlayerData.RoleData.gold_bond = obj.goldb2;
                PlayerData.RoleData.energy = obj.energy;
                PlayerCost c = new PlayerCost();
                 // Cost receives minus the per-run gold times the runs: 100 gold over 4 runs
                 // passes -400.
                 c.Gold =  -(obj.rwd_data.gold * cr);
                PlayerData.Cost(c);  
            
                GameUIManager myGameUIManager = AppRoot.GetInstance<GameUIManager>();
                myGameUIManager.ShowSweepBattleTen(obj,exitems);
            }
        }
        
    }

    /// <summary>
    /// Fetches attack counts for LastSaodangId; while a fetch is running, further calls return at
    /// once.
    /// </summary>
    IEnumerator GetGuankaInfo()
    {
        if (isQingqiu2)
        {
            yield break;
        }
        isQingqiu2 = true;
        yield return StartCoroutine(m_net.GetAttackInfo(LastSaodangId.ToString(), OnBattleRewardRes));

        isQingqiu2 = false;
    }

    /// <summary>
    /// Caches the fetched count for the stage, then repeats OnClickVipBtn's energy, VIP and ticket
    /// checks with its own message keys. Add throws if the key is already present.
    /// </summary>
    void OnBattleRewardRes(BattleLevelData obj)
    {
        if (m_atkInfos == null)
        {
            m_atkInfos = new Dictionary<string, int>();
        }
        m_atkInfos.Add(LastSaodangId.ToString(), obj.atkInfos[LastSaodangId.ToString()]);
        if (m_atkInfos == null || !m_atkInfos.ContainsKey(LastSaodangId.ToString()))
        {
            StartCoroutine(GetGuankaInfo());
        }
        else
        {
            MapHardConfigItem item = ConfigManager.GetConfig<MapHardConfigItem>(LastSaodangId);
            if (item != null)
            {
                VipDataConfigItem vitem = ConfigManager.GetConfig<VipDataConfigItem>(PlayerData.VipLevel);
                if (PlayerData.RoleData.energy < item.Energy)
                {
                    AppRoot.GetInstance<GameUIManager>().ShowWord("" + LocalizationManager.Instance.GATData.Get("PropChildCompound.cs_11") + "");
                    return;
                }
                if (vitem == null || vitem.TenSaodang_oneClick != 1)
                {
                    VipDataConfig cfg = ConfigManager.GetConfigs<VipDataConfig>();
                    if (cfg != null)
                    {
                        foreach (VipDataConfigItem item2 in cfg.Datas)
                        {
                            if (item2.TenSaodang_oneClick == 1)
                            {
                                AppRoot.GetInstance<GameUIManager>().ShowWord("VIP" + item2.ID + "" + LocalizationManager.Instance.GATData.Get("PropChildCompound.cs_18") + "10" + LocalizationManager.Instance.GATData.Get("PropChildCompound.cs_19") + "");
                                break;
                            }
                        }
                    }
                    return;
                }

                int count = Mathf.FloorToInt((float)PlayerData.RoleData.energy / item.Energy);
                count = count > 10 ? 10 : count;
                int last_count = item.PassCount - m_atkInfos[item.ID];
                count = count > last_count ? last_count : count;
                GameData.BagPropData pd = PlayerData.GetOnePropByCfgID("5600099");
                int propTen = 0;
                if (pd == null)
                    propTen = count;
                else
                    if (count > pd.Count)
                    propTen = count - pd.Count;
                if (propTen > 0)
                {
                    Last_tenCount = propTen;
                    LastSaodangId = int.Parse(item.ID);
                    Evp.Left.gameObject.SetActive(false);
                    Evp.Confirm_chuzhan.SetActive(true);
                    Evp.Confirm_chuzhan.transform.FindChild("Label").GetComponent<UILabel>().text =
                        "" +
                        LocalizationManager.Instance.GATData.Get("PropChildCompound.cs_12") +
                        "、" +
                        LocalizationManager.Instance.GATData.Get("PropChildCompound.cs_13") + "[FF0000]" +
                        2 * propTen +
                        "[-]" +
                        LocalizationManager.Instance.GATData.Get("PropChildCompound.cs_14") + "?";
                    Evp.Right.gameObject.SetActive(false);
                    return;
                }
                else
                {
                    StartCoroutine(Ten_saodang(LastSaodangId));

                }
            }
        }
    }
    /// <summary>
    /// Replays the single sweep with the sender stored by the last OnClickSaodang.
    /// </summary>
    public void OnSaodangClick(){
        OnClickSaodang(Now_gb);
    }
    public GameObject Now_gb = null;
    public int Now_saodangId;
    /// <summary>
    /// Players below level 7 get a message. Holding none of item 5600099 needs confirmation: the
    /// first click wires "yesbtn" to CheckSweep on this object and "nobtn" to Cancel on Evp, and a
    /// click while the dialog is open calls CheckSweep directly. With any held, DoSweep runs
    /// without asking.
    /// </summary>
    public void OnClickSaodang(GameObject sender)
    {
        if (PlayerData.Lv < 7)
        {
            AppRoot.GetInstance<GameUIManager>().ShowWord("" + LocalizationManager.Instance.GATData.Get("PropChildCompound.cs_20") + "7" + LocalizationManager.Instance.GATData.Get("PropChildCompound.cs_21") + "、" + LocalizationManager.Instance.GATData.Get("PropChildCompound.cs_22") + "", new Vector3(0, 120, -400), new Vector3(0, 140, -400), Color.green);
            return;
        }
        Now_gb = sender;
        if (GetVipSweepCount() == 0)
        {
            if (!Evp.Confirm_sweep.activeSelf)
            {
                Evp.Confirm_sweep.SetActive(true);
                UIButtonMessage btn = Evp.Confirm_sweep.transform.FindChild("yesbtn").GetComponent<UIButtonMessage>();
                btn.target = base.gameObject;
                btn.functionName = "CheckSweep";
                UIButtonMessage btn1 = Evp.Confirm_sweep.transform.FindChild("nobtn").GetComponent<UIButtonMessage>();
                btn1.target = Evp.gameObject;
                btn1.functionName = "Cancel";
            }
            else
            {
                CheckSweep();
            }

        }
        else
        {
            DoSweep();
        }
    }

    private int LastSaodangId = 0;
    /// <summary>
    /// Held count of item 5600099; zero sends OnClickSaodang to the paid confirmation.
    /// </summary>
    int GetVipSweepCount()
    {
        int count = PlayerData.GetCountByCfgID("5600099");

        return count;
    }

    void Cancel()
    {
        Evp.Confirm_sweep.SetActive(false);
    }

    /// <summary>
    /// Needs at least 2 Ingot, the amount the callback charges when no item was used; otherwise the
    /// buy screen opens.
    /// </summary>
    public void CheckSweep()
    {
        if (PlayerData.Ingot >= 2)
        {
            DoSweep();
        }
        else
        {
            GameUIManager mgr = AppRoot.GetInstance<GameUIManager>();
            mgr.ShowBuyGold2();
        }
    }

    /// <summary>
    /// Only stages with an id not above SLevel.CurLevel are swept. The digit at index 3 becomes the
    /// difficulty sent, and the first four digits are replaced by the first three plus "1": 12345
    /// gives 4 and 12315. Ids with fewer than four digits throw.
    /// </summary>
    private void DoSweep()
    {
        AccessNode node = Now_gb.transform.parent.GetComponent<AccessNode>();
        if (node.M_guankaId <= LocalStoreData.SLevel.CurLevel)
        {
            int id = node.M_guankaId;
            Now_saodangId = id;
            Debug.Log(id);
            int vip = System.Convert.ToInt32(id.ToString()[3].ToString());
            string idstring = id.ToString();
            string str11 = idstring.Substring(0, 4);
            idstring = idstring.Replace(str11, (idstring.Substring(0, 3) + 1));
            id = System.Convert.ToInt32(idstring);
            StartCoroutine(AttackLevelRequire(id, vip));
        }
        else
        {
            Debug.Log("" + LocalizationManager.Instance.GATData.Get("PropChildCompound.cs_28") + "");
        }
        Debug.Log(node.M_guankaId);
    }

    /// <summary>
    /// LastSaodangId takes the rewritten id here, while Now_saodangId keeps the clicked one; the
    /// callback uses each for different updates.
    /// </summary>
    private IEnumerator AttackLevelRequire(int cid, int nandu)
    {
        NetworkManager net = AppRoot.GetInstance<NetworkManager>();
        BattleConsume battle = new BattleConsume();
        battle.result = 1;
        battle.heros = new List<int>();
        battle.heros.Add(4999000);//货币替身伪武将，该武将只会在协议中出现，不会在平台出现
        LastSaodangId = cid;

        yield return StartCoroutine(net.SweepBattlePost(cid, nandu, battle, OnBattleRewardRes));
    }


    /// <summary>
    /// 一般扫荡（非-1）
    /// </summary>
    /// <param name="obj"></param>
    void OnBattleRewardRes(SerData.BattleRewardRes obj)
    {
        if (obj.sweep_b_index == -1)
        {
            PlayerCost c = new PlayerCost();
            c.Ingot = 2;
            PlayerData.Cost(c);
        }
        else
        {
            int b_index = PlayerData.GetCountByBindex(obj.sweep_b_index);
            string word2 = string.Format(LocalizationManager.GetCommonWord("SweepSuccess"), b_index - 1);
            AppRoot.GetInstance<GameUIManager>().ShowWord(word2);
            PlayerData.DelPropByBindex(obj.sweep_b_index, 1);
        }
        CacheData cache = AppRoot.GetInstance<CacheData>();
        cache.Num_add((byte)10, 1);
        PlayerData.SweepCount++;
        // Keyed by the clicked id, whereas the red point below uses the rewritten LastSaodangId.
        if (m_atkInfos != null && m_atkInfos.ContainsKey(Now_saodangId.ToString()))
        {
            m_atkInfos[Now_saodangId.ToString()]++;
        }
        if (Evp.Confirm_sweep.activeSelf)
        {
            Evp.Confirm_sweep.SetActive(false);
        }
        RedPointManager redPointMgr = AppRoot.GetInstance<RedPointManager>();
        redPointMgr.OnMapNodeSaodang(LastSaodangId.ToString(), true);
        UnityEngine.Debug.Log(PlayerData.Exp);
        MapHardConfigItem cfg = ConfigManager.GetConfig<MapHardConfigItem>(Now_saodangId);
        BattleManager battleMgr = AppRoot.GetInstance<BattleManager>();
        // The stage must have a MapHardConfigItem, because its Energy is read without a null
        // check.
        RewardOldData rData = battleMgr.DealResultValueInPVE(obj, true, cfg.Energy, true);
        UnityEngine.Debug.Log(PlayerData.Exp);
        M_parentLeft.SetActive(false);
        Mardp.gameObject.SetActive(true);
        Mardp.Show(obj, rData, obj.exp, null);
        base.gameObject.SetActive(false);
        UnityEngine.Debug.Log(PlayerData.Exp);
        GameUIManager wordMgr = AppRoot.GetInstance<GameUIManager>();
        wordMgr.ShowWord("" + LocalizationManager.Instance.GATData.Get("PropChildCompound.cs_29") + "", new Vector3(0, 0, -400), new Vector3(0, 200, -400), Color.green);
        PlayerCost cd = new PlayerCost();
        cd.Gold = obj.gold;
        PlayerData.Cost(cd);
        if (obj.items != null)
        {
            int i = 0;
            foreach (SerData.SerBagPropData item2 in obj.items)
            {
                PlayerData.AddProp(new SerData.SerBagPropData[1]
                {
                    item2
                });
                i++;
            }
        }
        if (obj.roleUpgradeAwards != null)
        {
            GameUIManager uiMgr = AppRoot.GetInstance<GameUIManager>();
            uiMgr.ShowLevelUpUI(PlayerData.RoleData, obj.roleUpgradeAwards,null,true);
            // Scaled to zero so the panel stays out of view while the level-up screen is shown.
            base.gameObject.transform.localScale = Vector3.zero;
        }
        //只刷新装备而不是全刷新
        Evp.ShuaxinHeroEquips();
        //map界面的扫荡后进度增加
        int mapId = int.Parse(Now_saodangId.ToString().Substring(1, 2));
        // Digits 1–2 of the clicked id pick the cached map, e.g. 12345 gives "Map_23(Clone)". The
        // rewritten id, 12315 in this example, must already be a key in that map's atkInfos, or
        // the increment throws.
        string str1 = "Map_" + mapId + "(Clone)";
        if (cache.MapData.ContainsKey(str1))
        {
            string idstring = Now_saodangId.ToString();
            string str11 = idstring.Substring(0, 4);
            idstring = idstring.Replace(str11, (idstring.Substring(0, 3) + 1));
            cache.MapData[str1].atkInfos[idstring]++;
        }
    }
    #endregion
    /// <summary>
    /// Sets m_net before OnClickBtnHc or GetGuankaInfo can use it.
    /// </summary>
    public void Awake()
    {
        m_net = AppRoot.GetInstance<NetworkManager>();
    }

    #region 装备合成
    /// <summary>
    /// 显示界面时
    /// </summary>
    public void Show(string equipId)
    {
        // Sets the root equipment and shows it as breadcrumb level 0.
        M_EquipId = equipId;
        OnClickTop(0, M_EquipId);
    }
    public void Show2()
    {
        // Reshows the stored root when one has been set by Show.
        if (M_EquipId  != string.Empty)
        {
            OnClickTop(0, M_EquipId);
        }
    }
    /// <summary>
    /// 显示刷列表
    /// </summary>
    /// <param name="numTop">顶部列表层级</param>
    /// <param name="propId">点击按钮ID</param>
    /// <param name="isEquip">是否为装备</param>
    public void OnClickTop(int numTop, string propId, bool isEquip = true)
    {
        // Breadcrumb children must be named "0", "1", … by level. Walking from the last child
        // down, deeper levels are destroyed and the level equal to numTop is refreshed. If a lower
        // level is reached first, the right-hand view is switched on instead.
        PropConfigItem propCfg =  ConfigManager.GetConfig<PropConfigItem>(propId);

        if (propCfg != null)
        {
            //禁止载入中后的购买装备按钮
            Showbtnshop(propCfg.PropType);
        }
        m_id = propId;
        int childCount = Grid_top.transform.childCount;
        for (int i = childCount - 1; i >= 0; i--)
        {
            if (i > numTop)
            {
                Destroy(Grid_top.transform.FindChild(i.ToString()).gameObject);
            }
            else if (i == numTop)
            {
                //顶部列表上的显示
                PropChildTop topItem = Grid_top.transform.FindChild(i.ToString()).GetComponent<PropChildTop>();
                topItem.Show(propId, isEquip);
                break;
            }
            else if (i < numTop)
            {
                Scene[0].SetActive(false);
                Scene[1].SetActive(true);
                Des.SetActive(false);
                IconShow buy = base.GetComponentInChildren<IconShow>();
                buy.Show(propId, isEquip);
                break;
            }
        }
        // Also runs after the i < numTop branch, so IconShow can be shown twice in one call.
        if (Scene[1].activeSelf)
        {        //右侧主界面显示
            IconShow buy = base.GetComponentInChildren<IconShow>();
            buy.Show(propId, isEquip);
        }

        // Equipment with a nonzero CompoundId shows the ingredient view; other equipment and all
        // non-equipment show the route list from Access.
        if (isEquip)
        {
            EquipmentConfigItem cfg = ConfigManager.GetConfig<EquipmentConfigItem>(propId);
            if (cfg.CompoundId != 0)
            {
                Hc_Lj[0].SetActive(true);
                Hc_Lj[1].SetActive(false);
                SetCompountIcon(propId, cfg.CompoundId);
            }
            else
            {
                Hc_Lj[0].SetActive(false);
                Hc_Lj[1].SetActive(true);
                Hc_Lj[1].GetComponent<Access>().SetLujingShow(propId);
            }
        }
        else
        {
            Hc_Lj[0].SetActive(false);
            Hc_Lj[1].SetActive(true);
            Hc_Lj[1].GetComponent<Access>().SetLujingShow(propId);
        }
    }

    public void BrtRetrun()
    {
    }

    /// <summary>
    /// Fills the target's name, icon, grade frame and gold cost (red when gold falls short, pale
    /// yellow otherwise), then each ingredient slot. Slots whose Equip id is 0 are hidden, which
    /// also makes OnClickBtnHc skip them.
    /// </summary>
    private void SetCompountIcon(string propId, int compoundId)
    {
        PropConfigItem item = ConfigManager.GetConfig<PropConfigItem>(propId);
        Hc_name.text = item.Name;
        Hc_icon.spriteName = item.Icon;
        Hc_iconFrame.spriteName = "frame" + item.Grade;
        EquipCompoundConfigItem cItem = ConfigManager.GetConfig<EquipCompoundConfigItem>(compoundId);
        Hc_gold.text = cItem.UseGold.ToString();
        if (PlayerData.RoleData.gold < cItem.UseGold)
        {
            Hc_gold.color = Color.red;
        }
        else
        {
            Hc_gold.color = new Color(0.9f, 0.9f, 0.5f, 1);
        }
        // Owned and needed counts go to lab_num1 and lab_num2; a need of 5 with 3 held shows "3"
        // and "5" in red, and an absent stack shows "0" in red.
        if (cItem.Equip1 != 0)
        {
            Hc_childIcon[0].gameObject.SetActive(true);
            Hc_childIcon[0].Spr_frame.enabled = true;
            Hc_childIcon[0].Show(cItem.Equip1.ToString(), true);
            Hc_childLab[0].gameObject.SetActive(true);
            GameData.BagPropData pData = PlayerData.GetOnePropByCfgID(cItem.Equip1);
            UILabel lab1 = ObjectHelp.GetChildComponent<UILabel>(Hc_childLab[0], "lab_num1");
            UILabel lab2 = ObjectHelp.GetChildComponent<UILabel>(Hc_childLab[0], "lab_num2");
            UILabel lab3 = ObjectHelp.GetChildComponent<UILabel>(Hc_childLab[0], "lab");
            int need1Count = cItem.Equip1_count;
            if (pData != null)
            {
                int currCount = pData.Count;
                lab1.text = currCount.ToString();
                if (currCount < need1Count)
                {
                    lab1.color = Color.red;
                    lab2.color = Color.red;
                }
                else
                {
                    lab1.color = Color.yellow;
                    lab2.color = Color.yellow;
                }
                lab3.color = lab1.color;
            }
            else
            {
                lab1.text = "0";
                lab1.color = Color.red;
                lab2.color = Color.red;
                lab3.color = lab1.color;
            }
            ObjectHelp.GetChildComponent<UILabel>(Hc_childLab[0], "lab_num2").text = need1Count.ToString();
        }
        else
        {
            Hc_childIcon[0].gameObject.SetActive(false);
            Hc_childIcon[0].Spr_frame.enabled = false;
            Hc_childLab[0].gameObject.SetActive(false);
        }

        if (cItem.Equip2 != 0)
        {
            Hc_childIcon[1].gameObject.SetActive(true);
            Hc_childIcon[1].Spr_frame.enabled = true;
            Hc_childIcon[1].Show(cItem.Equip2.ToString(), false);
            Hc_childLab[1].gameObject.SetActive(true);
            GameData.BagPropData pData = PlayerData.GetOnePropByCfgID(cItem.Equip2);
            UILabel lab1 = ObjectHelp.GetChildComponent<UILabel>(Hc_childLab[1], "lab_num1");
            UILabel lab2 = ObjectHelp.GetChildComponent<UILabel>(Hc_childLab[1], "lab_num2");
            UILabel lab3 = ObjectHelp.GetChildComponent<UILabel>(Hc_childLab[1], "lab");
            int need2Count = cItem.Equip2_count;
            if (pData != null)
            {
                int currCount = pData.Count;
                lab1.text = currCount.ToString();
                if (currCount < need2Count)
                {
                    lab1.color = Color.red;
                    lab2.color = Color.red;
                }
                else
                {
                    lab1.color = Color.yellow;
                    lab2.color = Color.yellow;
                }
                lab3.color = lab1.color;
            }
            else
            {
                lab1.text = "0";
                lab1.color = Color.red;
                lab2.color = Color.red;
                lab3.color = lab1.color;
            }
            ObjectHelp.GetChildComponent<UILabel>(Hc_childLab[1], "lab_num2").text = need2Count.ToString();
        }
        else
        {
            Hc_childIcon[1].gameObject.SetActive(false);
            Hc_childIcon[1].Spr_frame.enabled = false;
            Hc_childLab[1].gameObject.SetActive(false);
        }

        if (cItem.Equip3 != 0)
        {
            Hc_childIcon[2].gameObject.SetActive(true);
            Hc_childIcon[2].Spr_frame.enabled = true;
            Hc_childIcon[2].Show(cItem.Equip3.ToString(), false);
            Hc_childLab[2].gameObject.SetActive(true);
            GameData.BagPropData pData = PlayerData.GetOnePropByCfgID(cItem.Equip3);
            UILabel lab1 = ObjectHelp.GetChildComponent<UILabel>(Hc_childLab[2], "lab_num1");
            UILabel lab2 = ObjectHelp.GetChildComponent<UILabel>(Hc_childLab[2], "lab_num2");
            UILabel lab3 = ObjectHelp.GetChildComponent<UILabel>(Hc_childLab[2], "lab");
            int need3Count = cItem.Equip3_count;
            if (pData != null)
            {
                int currCount = pData.Count;
                lab1.text = currCount.ToString();
                if (currCount < need3Count)
                {
                    lab1.color = Color.red;
                    lab2.color = Color.red;
                    lab3.color = Color.red;
                }
                else
                {
                    lab1.color = Color.yellow;
                    lab2.color = Color.yellow;
                    lab3.color = Color.yellow;
                }
            }
            else
            {
                lab1.text = "0";
                lab1.color = Color.red;
                lab2.color = Color.red;
                lab3.color = Color.red;
            }
            ObjectHelp.GetChildComponent<UILabel>(Hc_childLab[2], "lab_num2").text = need3Count.ToString();
        }
        else
        {
            Hc_childIcon[2].gameObject.SetActive(false);
            Hc_childIcon[2].Spr_frame.enabled = false;
            Hc_childLab[2].gameObject.SetActive(false);
        }
    }
    #endregion
    #region INetReciver 成员

    /// <summary>
    /// Only response state -60 is handled, by starting the energy purchase UI coroutine; other
    /// errors are ignored here.
    /// </summary>
    public void OnNetRevierError(GameResponseBase response)
    {
        if (response.state == -60)
        {
            ShowBuyFood();
        }
    }

    private void ShowBuyFood()
    {
        GameUIManager uiMgr = AppRoot.GetInstance<GameUIManager>();
        StartCoroutine(uiMgr.TryShowBuyEnergyUI());
    }

    private void OnGetBuyEnergyCountSuccess(BuyEnergyCountRes obj)
    {
        // Stores one more than the reported count.
        m_count = obj.count + 1;
    }
    #endregion

    /// <summary>
    /// The shop button is visible only for PropType 2 and is skipped entirely when it is not
    /// assigned.
    /// </summary>
    public void Showbtnshop(int data)
    {
        if (Btn_Shop == null)//防止场景有无
        {
            return;
        }
        if (data == 2)//钻石购买可显示
        {
            Btn_Shop.SetActive(true);
        }
        else
        {
            Btn_Shop.SetActive(false);
        }
    }
}
