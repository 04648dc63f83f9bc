/*
 * Drives the hero detail pop-up. Assigning Data starts ShowData, which first loads the hero's
 * warcraft buff ids and equipped gems, then draws the model, quality effect, background, name and
 * level, the six equipment slots, the split base-plus-bonus attribute labels, the red points and
 * the feature locks, and finally starts a 0.2 s poll for automatic skill upgrades. Three tabs
 * (attributes, skills, divine weapon) switch through OnOperationSelect, and a partner sub-view
 * switches through OnOperationSelect2. Wearing equipment, raising stars, evolving, upgrading
 * skills and resetting the weapon go out as NetworkManager coroutines whose callbacks write the
 * server's returned stats into PlayerData and redraw what changed. m_data is the hero every method
 * reads, flags such as isQingqiu, m_submitting and m_creating stop a second request or model build
 * while one is pending, and m_net must be set by Awake before any request runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameData;
using SerData;
using UnityEngine;
using SelleTra.Gem;
using LitJson;
/// <summary>
/// Pop-up panel built on PopUIPanel; the Awake and OnClose overrides near the end extend the base
/// lifecycle, while OnClose2 closes through the base class without the extra red point and
/// return-to-hero-list steps.
/// </summary>
public class HeroPanel : PopUIPanel
{

    /// <summary>
    /// Effect object whose layer Update switches every frame between "Water" and "MUI" according to
    /// its world y position, while it is active.
    /// </summary>
    public GameObject Texiao;
    public HeroSkillSet M_heroSkillSet;
    public Transform[] Skill2_3;
    /// <summary>
    /// Indexed by the hero's current StarLevel in OnClickUpStar, which runs only while StarLevel is
    /// below 5, so the array needs entries 0 to 4.
    /// </summary>
    public GameObject[] Shengxing;

    //-------------------U技能升级的时候-----------
    private bool m_soft2;
    private bool m_soft3;
    /// <summary>
    /// Lit by CheckRedPoint1 when evolving is possible, a star upgrade is affordable, or
    /// RedPointManager reports wearable equipment for this hero.
    /// </summary>
    public UISprite Spr_redPoint1;
    /// <summary>
    /// Lit by CheckRedPoint2 from RedPointManager's skill upgrade check; refreshed after each skill
    /// upgrade response and after evolving.
    /// </summary>
    public UISprite Spr_redPoint2;
    public GameObject Tx_equip;
    /// <summary>
    /// Indexed by equipment slot 0 to 5 in the one-key wear response, so it must hold six entries
    /// lined up with Hv_equip.
    /// </summary>
    public GameObject[] Tx_equips;//装备上去的时候的特效tx_itemup
    /// <summary>
    /// Index 0 marks that the hero can evolve and its parent also hosts the quality effect clone
    /// from SetTx_pinjie; index 1 marks that a star upgrade is affordable.
    /// </summary>
    public GameObject[] Tx_jinjie_upStar;
    /// <summary>
    /// ShowInfo marks uck[nowPage] as starting checked, so nowPage must be a valid index into this
    /// array.
    /// </summary>
    public UICheckbox[] uck;
    /// <summary>
    /// Start is the star upgrade button: SetShuxingInfo hides it at 5 stars, and the star upgrade
    /// response re-enables its collider after OnClickUpStar disabled the clicked one.
    /// </summary>
    public GameObject Start;
    public GameObject Starupgrey;

    /// <summary>
    /// Cached in Awake; every request method (wear, star up, skill up, evolve, weapon reset) starts
    /// its coroutine through this reference.
    /// </summary>
    private NetworkManager m_net;


    #region 技能界面
    public UISprite Spr_heroType;

    public UISprite m_spskillicon1;
    public UISprite m_spskillUp1;
    public UILabel m_lbskillname1;
    public UILabel m_lbskilldes1;
    public UILabel m_lbskilllv1;
    public UILabel m_lbskillgold1;

    //---------
    public UISprite m_spskillicon2;
    public UISprite m_spskillUp2;
    public UILabel m_lbskillname2;
    public UILabel m_lbskilldes2;
    public UILabel m_lbskilllv2;
    public UILabel m_lbskillgold2;

    //---------
    public UISprite m_spskillicon3;
    public UILabel m_lbskillname3;
    public UILabel m_lbskilldes3;
    public UILabel m_lbskilllv3;
    public UILabel m_lbskillgold3;
    public UISprite m_spskillUp3;

    //神将新添技能--------------------------
    public UISprite m_spskillicon4;
    public UILabel m_lbskillname4;
    public UILabel m_lbskilldes4;
    public UILabel m_lbskilllv4;
    public UILabel m_lbskillgold4;
    public UISprite m_spskillUp4;
    public UISprite m_spskillicon5;
    public UILabel m_lbskillname5;
    public UILabel m_lbskilldes5;
    public UILabel m_lbskilllv5;
    public UILabel m_lbskillgold5;
    public UISprite m_spskillUp5;
    //新技能---------------------


    #endregion

    #region 装备界面
    public UISprite PartnerBg;
    public UISprite PartnerBgInner;

    public UITable Table;
    public UIGrid YuanGrid;
    /// <summary>
    /// Six equipment slot views; many loops here hard-code six iterations over this array, and
    /// Spr_equip.enabled on each slot is read as "slot is equipped".
    /// </summary>
    public HeroViewEquip[] Hv_equip;
    /// <summary>
    /// Six overlay views that EvolveEffect fills with the equipped sprites before the equipment is
    /// cleared on evolve.
    /// </summary>
    public HeroViewTexiao[] Hv_Texiao;

    /// <summary>
    /// Built lazily by ShuaXinYuan the first time it runs with an empty array; later refreshes
    /// reuse the same slot objects.
    /// </summary>
    public RoleViewYuan[] Hv_Yuan;
    public GameObject M_star;
    /// <summary>
    /// Fill is owned pieces divided by pieces needed for the next star, e.g. 30 owned of 50 needed
    /// gives 0.6; set to 1 at 5 stars.
    /// </summary>
    public UISprite Spr_starBar;
    #endregion

    #region 右边属性
    public UILabel YuanLevLimited;
    public UILabel Lab_name;
    public UILabel Lab_pinjie;
    public UILabel Lab_lv;
    public UILabel Lab_power;

    public UILabel Lab_exp1;
    public UILabel Lab_exp2;
    public UILabel Lab_piece1;
    public UILabel Lab_piece2;
    public UILabel Lab_piece3;

    public UILabel Lab_atk1;
    public UILabel Lab_atk2;
    public UILabel Lab_hp1;
    public UILabel Lab_hp2;
    public UILabel Lab_def1;
    public UILabel Lab_def2;
    public UILabel Lab_dge1;
    public UILabel Lab_dge2;
    public UILabel Lab_crt1;
    public UILabel Lab_crt2;
    public UILabel Lab_hit1;
    public UILabel Lab_hit2;
    public UIPanel List0_Panl;
    public GameObject HeroYuanPrefab;
    /// <summary>
    /// Static, so it is shared by every HeroPanel instance; SetTx_pinjie writes 0, 1 or 2 here for
    /// quality 1 to 12 and leaves it unchanged for any other quality.
    /// </summary>
    public static int m_color = 0;


    #endregion

    //-----------------------------
    private int w_ark, w_def, w_hp, w_crt, w_hit, w_dge;
    //-----------------遗忘星坐----
    public UILabel Lab_zizhi;
    public GameObject GemGameObject;
    public Transform M_list;
    /// <summary>
    /// Number of partner rows built by ShuaxinYuanfen; SetParnerBg(60 + 61 * geshu) sizes the
    /// background from it, e.g. 3 rows give 243.
    /// </summary>
    int geshu = 0;

    [SerializeField]
    private RedHeroData m_data;

    /// <summary>
    /// Assigning Data is how the panel gets filled: the setter stores the hero and starts ShowData,
    /// so the model and labels change only after ShowData's network waits finish.
    /// </summary>
    public RedHeroData Data
    {
        get { return m_data; }
        set
        {
            m_data = value;
            StartCoroutine(ShowData(m_data));
        }
    }



    public GameObject GodBtn;
    public GameObject GodImg;
    public GameObject DarkGodImg;
    public GameObject PieceLabsObj;
    public GameObject CanGodImg;
    public GameObject IsGodImg;
    public BoxCollider Box_shenqi;

    /// <summary>
    /// Waits for CacheData to load this hero's gem data; the caller resumes only after that nested
    /// coroutine completes.
    /// </summary>
    private IEnumerator GetGemDatas(RedHeroData rhd)
    {
        var cData = AppRoot.GetInstance<CacheData>();
        yield return StartCoroutine(cData.GetHeroGemData(rhd));
    }

    /// <summary>
    /// Buff ids from the hero's warcraft config; ShuaxinShuxing applies those whose BuffType is 1
    /// to attack, defence and HP.
    /// </summary>
    private List<int> WarcraftBuffLst = new List<int>();
    private IEnumerator GetWarcraftDatas(RedHeroData rhd)
    {
        // Cleared before loading so the list reflects only the hero passed in, not a hero shown
        // earlier on this panel.
        WarcraftBuffLst.Clear();
        var cData = AppRoot.GetInstance<CacheData>();
        yield return StartCoroutine(cData.GetHeroWarcraftData(rhd));
        // Lookup is by the hero's GeneralID; a null result leaves the list empty, so no warcraft
        // bonus is applied.
        var warcraftData = cData.GetHeroWarcraftConfig(rhd.BattleData.GeneralID);
        if (warcraftData != null)
        {
            foreach (var warcraftConfigItem in warcraftData)
            {
                WarcraftBuffLst.Add(warcraftConfigItem.Value.BuffId);
            }
        }
    }

    /// <summary>
    /// Acts only when the response carries an item: the gem equipment is replaced in the cache and
    /// its config registered under the current hero's GeneralID, which ShuaxinShuxing later reads
    /// back by that id.
    /// </summary>
    private void OnEqptGemCallBack(GemEquipmentResponse r)
    {
        if (r.item != null)
        {
            CacheData.ReplaceGemsEqp(r);
            CacheData.AddGemConfig(Data.Data.GeneralID, r);
        }
    }

    /// <summary>
    /// Order matters here: warcraft buffs and gem data are loaded before SetShuxingInfo runs,
    /// because ShuaxinShuxing reads WarcraftBuffLst and the cached gem configs while splitting the
    /// attribute labels.
    /// </summary>
    private IEnumerator ShowData(RedHeroData rhd)
    {
        yield return StartCoroutine(GetWarcraftDatas(rhd));

        NetworkManager net = AppRoot.GetInstance<NetworkManager>();
        // The callback registers gem data under the hero's GeneralID before the attribute pass
        // below, which reads gem configs by that same id.
        yield return StartCoroutine(net.GetEquipmentGemRequire(rhd.Data.GeneralID, OnEqptGemCallBack));
        // Reasserts the hero this coroutine was started for before anything is drawn.
        m_data = rhd;
        // Builds the model with an empty wing name and the hero's god id; ShowAvatar waits if
        // another model build is still running.
        StartCoroutine(ShowAvatar(rhd.ModelName, "", m_data.God_general_id));

        // Quality drives both the effect prefab above the slots and the background shown by
        // HeroBc.
        SetTx_pinjie((int)rhd.BattleData.Quality);
        Setbg_pinjie((int)rhd.BattleData.Quality);
        SetLeftInfo(rhd);
        SetShuxingInfo();
        CheckRedPoint1();
        CheckRedPoint2();
        // Below hero level 30 the collider over the divine weapon tab is enabled and its sprite
        // greyed.
        if (m_data.BattleData.Level < 30)
        {
            Box_shenqi.enabled = true;
            ObjectHelp.GetChildComponent<UISprite>(Box_shenqi.transform.parent, "Sprite").Greyed = true;
        }

        // When the login info, its server and play_switch all exist and book is not 1, the bingfa
        // button and its Lock child are hidden; otherwise, including when any of those are null,
        // Lock shows until the role reaches level 25.
        if (CacheData.Tencent_Logininfo != null &&
            CacheData.Tencent_Logininfo.Server != null &&
            CacheData.Tencent_Logininfo.Server.play_switch != null &&
            CacheData.Tencent_Logininfo.Server.play_switch.book != 1)
        {
            if (Btn_bingfa != null)
            {
                Btn_bingfa.transform.parent.FindChild("Lock").gameObject.SetActive(false);
                Btn_bingfa.gameObject.SetActive(false);
            }
        }
        else
        {
            if (Btn_bingfa != null)
            {
                Btn_bingfa.transform.parent.FindChild("Lock").gameObject.SetActive(!CheckBingfaBtn());
            }
        }

        // Same pattern for the wing entry: hidden when the wing switch is present and not 1,
        // otherwise Lock_wing shows until the hero itself reaches level 30.
        if (CacheData.Tencent_Logininfo != null &&
            CacheData.Tencent_Logininfo.Server != null &&
            CacheData.Tencent_Logininfo.Server.play_switch != null &&
            CacheData.Tencent_Logininfo.Server.play_switch.wing != 1)
        {
            if (Btn_wing != null)
            {
                Btn_wing.transform.parent.FindChild("Lock_wing").gameObject.SetActive(false);
                Btn_wing.gameObject.SetActive(false);
            }
        }
        else
        {
            if (Btn_wing != null)
            {
                Btn_wing.transform.parent.FindChild("Lock_wing").gameObject.SetActive(!IsWingOpen());
            }
        }

        // Starts the poll that drives automatic skill upgrades: every 0.2 s CheckUpSkill reads the
        // bo_skill toggles and requests one upgrade for the first toggle set.
        InvokeRepeating("CheckUpSkill", 0.2f, 0.2f);
    }

    /// <summary>
    /// Gate for the bingfa feature, checked against the role's level rather than the hero's: true
    /// from role level 25 upward.
    /// </summary>
    bool CheckBingfaBtn()
    {
        var bo = false;
        if (PlayerData.RoleData.level >= 25)
        {
            bo = true;
        }
        return bo;
    }

    /// <summary>
    /// The three checks short-circuit left to right, so RedPointManager is asked about wearable
    /// equipment only when neither evolving nor a star upgrade is ready.
    /// </summary>
    private void CheckRedPoint1()
    {
        RedPointManager redPointer = AppRoot.GetInstance<RedPointManager>();
        if (SetTx_jinjie() || CheckCanUpStar() || redPointer.CheckHeroCanWear(m_data))
        {
            Spr_redPoint1.enabled = true;
        }
        else
        {
            Spr_redPoint1.enabled = false;
        }
    }

    /// <summary>
    /// Returns false at 5 stars; otherwise compares owned pieces, counted by the hero's GeneralID,
    /// with the amount for the next star, e.g. star 2 uses GetNextStarPieces(3).
    /// </summary>
    bool CheckCanUpStar()
    {
        if (m_data.BattleData.StarLevel >= 5)
        {
            return false;
        }
        int piece = PlayerData.GetCountByCfgID(m_data.BattleData.GeneralID);
        var total = Const.GetNextStarPieces(m_data.BattleData.StarLevel + 1);

        if (piece >= total)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Delegates entirely to RedPointManager, which decides from the hero data whether any skill
    /// can be upgraded.
    /// </summary>
    private void CheckRedPoint2()
    {
        RedPointManager redPointer = AppRoot.GetInstance<RedPointManager>();
        Spr_redPoint2.enabled = redPointer.CheckHeroCanUpSkill(m_data);
    }

    /// <summary>
    /// Holds the current quality effect clone so the next call can destroy it before placing a new
    /// one.
    /// </summary>
    private GameObject m_txPinjie;
    /// <summary>
    /// Maps quality 1 to 12 to an effect prefab and an m_color value, e.g. quality 6 loads
    /// UIEft/UI_jiemian_eff_0015 and sets m_color to 2, while quality 7 loads the same prefab with
    /// m_color 0.
    /// </summary>
    private void SetTx_pinjie(int num)
    {
        if (m_txPinjie != null)
        {
            // Destroyed first so changing quality never leaves two effects on screen; for
            // qualities outside 1 to 12 the old effect is removed and none replaces it.
            Destroy(m_txPinjie.gameObject);
        }
        GameObject efoldobj = null;
        switch (num)
        {
            case 1:
                {
                    efoldobj = Resources.Load("UIEft/UI_jiemian_eff_0014") as GameObject;
                    m_color = 0;
                }
                break;
            case 2:
                {
                    efoldobj = Resources.Load("UIEft/UI_jiemian_eff_0017") as GameObject;
                    m_color = 1;
                }
                break;
            case 3:
                {
                    efoldobj = Resources.Load("UIEft/UI_jiemian_eff_0013") as GameObject;
                    m_color = 0;
                }
                break;
            case 4:
                {
                    efoldobj = Resources.Load("UIEft/UI_jiemian_eff_0012") as GameObject;
                    m_color = 0;
                }
                break;
            case 5:
                {
                    efoldobj = Resources.Load("UIEft/UI_jiemian_eff_0012") as GameObject;
                    m_color = 0;
                }
                break;
            case 6:
                {
                    efoldobj = Resources.Load("UIEft/UI_jiemian_eff_0015") as GameObject;
                    m_color = 2;
                }
                break;
            case 7:
                {
                    efoldobj = Resources.Load("UIEft/UI_jiemian_eff_0015") as GameObject;
                    m_color = 0;
                }
                break;
            case 8:
                {
                    efoldobj = Resources.Load("UIEft/UI_jiemian_eff_0015") as GameObject;
                    m_color = 0;
                }
                break;
            case 9:
                {
                    efoldobj = Resources.Load("UIEft/UI_jiemian_eff_0016") as GameObject;
                    m_color = 0;
                }
                break;
            case 10:
                {
                    efoldobj = Resources.Load("UIEft/UI_jiemian_eff_0016") as GameObject;
                    m_color = 0;
                }
                break;
            case 11:
                {
                    efoldobj = Resources.Load("UIEft/UI_jiemian_eff_0016") as GameObject;
                    m_color = 0;
                }
                break;
            case 12:
                {
                    efoldobj = Resources.Load("UIEft/UI_jiemian_eff_0016") as GameObject;
                    m_color = 0;
                }
                break;
            default:
                break;
        }

        // Null when quality falls to the default case or when Resources.Load finds no GameObject
        // at that path, so no clone is made.
        if (efoldobj != null)
        {
            GameObject clone = GameObject.Instantiate(efoldobj) as GameObject;
            // Parented beside the evolve-ready effect and placed at a fixed local offset, so it
            // moves with that part of the panel.
            clone.transform.parent = Tx_jinjie_upStar[0].transform.parent;
            clone.transform.localPosition = new Vector3(-225f, -115f, 0f);
            m_txPinjie = clone;
        }
    }

    public HeroBgControl HeroBc;

    /// <summary>
    /// HeroBc.Show receives the raw quality number and chooses the background itself.
    /// </summary>
    private void Setbg_pinjie(int num)
    {
        HeroBc.Show(num);

    }

    /// <summary>
    /// Which screen opened the panel; Awake sets HeroUI, ShowInfo overrides it, and OnClose
    /// rechecks hero red points only when this is MainUI.
    /// </summary>
    private EmMainUIBtnFuncType m_functype;
    /// <summary>
    /// Passed back to ShowHeroUIAgain when the panel closes.
    /// </summary>
    private int m_save;

    //附带信息 直接赋值 另一个站位参数
    public void ShowInfo(EmMainUIBtnFuncType ft, int nowPage = 0, int save = 0)
    {
        // Reads the login info chain without null checks, unlike ShowData, so that info must
        // already be populated when ShowInfo runs; the gem entry shows only when the gem switch is
        // 1.
        if (CacheData.Tencent_Logininfo.Server.play_switch.gem == 1)
        {
            GemGameObject.SetActive(true);
        }
        else
        {
            GemGameObject.SetActive(false);
        }
        m_functype = ft;
        // nowPage selects which tab checkbox starts checked; the default 0 opens the attribute
        // tab.
        uck[nowPage].startsChecked = true;
        m_save = save;
    }

    /// <summary>
    /// 刷新
    /// </summary>
    private void ShuaXinYuan()
    {
        // Below player level 23 the lock view Partner[3] replaces the slot grid Partner[2] and the
        // method returns without building or fetching anything.
        if (PlayerData.Lv < 23)
        {
            Partner[2].SetActive(false);
            Partner[3].SetActive(true);
            YuanLevLimited.text = "lv23～で主人公の縁故が開放";
            return;
        }
        Partner[2].SetActive(true);
        Partner[3].SetActive(false);
        // Maps each YuanfenCount to the ID string of the first config row with that count; later
        // duplicates are skipped, and max ends as the largest count seen.
        Dictionary<int, string> PropDic = new Dictionary<int, string>();
        var fenCfg = ConfigManager.GetConfigs<VipDataConfig>();
        int max = 0;
        if (fenCfg != null)
        {
            foreach (var item in fenCfg.Datas)
            {
                if (PropDic.ContainsKey(item.YuanfenCount) == false)
                {
                    if (max < item.YuanfenCount)
                    {
                        max = item.YuanfenCount;
                    }
                    PropDic.Add(item.YuanfenCount, item.ID);
                }
            }
        }
        // Background height from the slot count: odd max uses 80 per row of two rounded up, even
        // max uses 90 per row, e.g. max 5 gives 80 * 3 = 240 and max 6 gives 90 * 3 = 270;
        // SetParnerBg then raises anything under 182 to 182.
        int num = 80;
        Vector3 bglocalscle = PartnerBg.transform.localScale;
        if (max % 2 != 0)
        {
            num = 80 * (max / 2 + 1);
        }
        else
        {
            num = 90 * (max / 2);
        }
        SetParnerBg(num);
        // Not reset inside the loop, so a slot whose count has no PropDic entry keeps the VIP
        // level from the previous slot; a failed TryParse sets it to 0.
        int result = 0;

        // Slots are instantiated once, sized by max at that time, and reused on every later
        // refresh.
        if (Hv_Yuan == null || Hv_Yuan.Length < 1)
        {
            Hv_Yuan = new RoleViewYuan[max];
            for (int i = 0; i < max; i++)
            {
                GameObject obj = GameObject.Instantiate(HeroYuanPrefab) as GameObject;
                obj.transform.parent = YuanGrid.transform;
                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = new Vector3(0f, 0f, -2f);
                // Clicks reach this panel through UIButtonMessage, while drag events are forwarded
                // to List0_Panl's object.
                obj.GetComponent<UIButtonMessage>().target = this.gameObject;
                obj.GetComponent<UIForwardEvents>().target = List0_Panl.gameObject;
                Hv_Yuan[i] = obj.GetComponent<RoleViewYuan>();
            }
        }
        ClearYuanFenUI();//找出隐藏
        for (int i = 0; i < max; i++)
        {
            if (PropDic.ContainsKey(i + 1))
            {
                int.TryParse(PropDic[i + 1], out result);
            }
            // A slot whose VIP requirement exceeds the player's VIP level gets a mask and the
            // level shown, and its click target is removed so OnJieYuanClick cannot fire for it.
            if (PlayerData.VipLevel < result)
            {
                Hv_Yuan[i].SetMask();
                Hv_Yuan[i].SetVip(result);
                Hv_Yuan[i].GetComponent<UIButtonMessage>().target = null;
            }
        }
        // Repositioned after Partner[2] is activated above, so the grid lays out its children
        // while visible.
        Partner[2].GetComponent<UIGrid>().Reposition();
        GetYuanfenInfo();
    }

    private void ClearYuanFenUI()
    {
        for (int i = 0; i < Hv_Yuan.Length; ++i)
        {
            Hv_Yuan[i].ClearYuanUI();
        }
    }

    /// <summary>
    /// Uses PlayerData.RoleYuanInfo when cached; otherwise it is requested from the server and
    /// OnGetYuanSuccess caches the reply, so later calls skip the request.
    /// </summary>
    public void GetYuanfenInfo()
    {
        if (PlayerData.RoleYuanInfo == null)
        {
            var sockMgr = AppRoot.GetInstance<NetworkManager>();
            StartCoroutine(sockMgr.GetYuanInfo(OnGetYuanSuccess));
        }
        else
        {
            OnGetYuanSuccess(PlayerData.RoleYuanInfo);
        }
    }

    /// <summary>
    /// Caches the reply, leaves only the slot view Partner[2] active among the first three partner
    /// views, and fills the slots.
    /// </summary>
    private void OnGetYuanSuccess(YuanInfoRes obj)
    {
        PlayerData.RoleYuanInfo = obj;
        Partner[0].SetActive(false);
        Partner[1].SetActive(false);
        Partner[2].SetActive(true);
        SetShowInfo(obj);
    }

    YuanInfoRes y_info;

    /// <summary>
    /// y_info is stored even when empty or null, so OnJieYuanClick always forwards the latest
    /// result it was given.
    /// </summary>
    private void SetShowInfo(YuanInfoRes obj)
    {
        y_info = obj;
        int index = 0;
        if (obj == null || obj.loves == null || obj.loves.Count == 0)
        {
            return;
        }
        // Slots are filled in the dictionary's enumeration order, and entries beyond the number of
        // slots are dropped by the break.
        foreach (KeyValuePair<string, YuanInfo> item in obj.loves)
        {
            if (index >= Hv_Yuan.Length)
                break;
            Hv_Yuan[index].Show(item.Value);
            index++;
        }
    }

    /// <summary>
    /// 成功跳转界面后刷新数据
    /// </summary>
    /// <param name="obj"></param>
    public void SetInfoAndRefresh(YuanInfoRes obj)
    {
        // Clears and rebuilds the slots, which may draw the cached yuan info, then draws obj last
        // so the given result is what stays on screen.
        ClearYuanFenUI();
        ShuaXinYuan();
        SetShowInfo(obj);
    }

    /// <summary>
    /// Frame number of the last accepted OnJieYuanClick, used to ignore repeated clicks.
    /// </summary>
    private int yuanrefreshdelta;
    //-----------------缘故------------edn
    //遗忘星坐-------------
    public void OnJieYuanClick(GameObject sender)
    {
        // Clicks within 10 frames of the last accepted one are ignored, e.g. accepted at frame
        // 100, a click at frame 108 is dropped and one at frame 111 goes through.
        if (Time.frameCount - yuanrefreshdelta <= 10)
            return;
        yuanrefreshdelta = Time.frameCount;

        var gameuiManager = AppRoot.GetInstance<GameUIManager>();
        StartCoroutine(gameuiManager.OpenHeroYuanUI(y_info));
    }
    //-----------------遗忘星坐-----edn
    private void SetLeftInfo(RedHeroData data)
    {
        // For these two GeneralIDs the player's own name is shown instead of the model name; the
        // aptitude text comes from ModelData in both branches.
        if (data.BattleData.GeneralID == 4999001 || data.BattleData.GeneralID == 4999000)
        {
            var modelConfig = data.ModelData;
            Lab_name.text = PlayerData.Name;
            Lab_zizhi.text = modelConfig.Aptitude;
        }
        else
        {
            var modelConfig = data.ModelData;
            Lab_name.text = modelConfig.Name;
            Lab_zizhi.text = modelConfig.Aptitude;
        }
        // Quality is shown as a plus number, e.g. quality 4 reads "+4".
        Lab_pinjie.text = "+" + data.BattleData.Quality;
        Lab_lv.text = "LV." + data.BattleData.Level;
        Lab_power.text = data.FightPower.ToString();

        ModelConfigItem config = ConfigManager.GetConfig<ModelConfigItem>(data.BattleData.GeneralID);
        Spr_heroType.spriteName = GetHeroType(config.AtrType);
        // ShuaxinEquip runs first because CheckOnejian_jinjie and SetTx_jinjie read each slot's
        // Spr_equip state, which Show sets.
        ShuaxinEquip();
        CheckOnejian_jinjie();
        Tx_jinjie_upStar[0].SetActive(SetTx_jinjie());


        SetHeroStar();
    }

    public UISprite Btn_onejian_jinjie;

    /// <summary>
    /// Sets the combined button's sprite to "9" when all six slots are equipped and "50" otherwise;
    /// OnClickJinjie reads that sprite name to choose between evolving and one-key wearing.
    /// </summary>
    private void CheckOnejian_jinjie()
    {
        for (int i = 0; i < 6; i++)
        {
            if (Hv_equip[i].Spr_equip.enabled == false)
            {
                Btn_onejian_jinjie.spriteName = "50";
                return;
            }
        }
        Btn_onejian_jinjie.spriteName = "9";
    }

    /// <summary>
    /// Maps the hero's attribute type to a sprite name; any unlisted value falls back to the attack
    /// sprite.
    /// </summary>
    private string GetHeroType(EmHeroAtrType heroType)
    {
        //攻击=atk,防御=def,辅助=aid,平衡=balanced
        switch (heroType)
        {
            case EmHeroAtrType.Atk:
                return "type_atk";
            case EmHeroAtrType.Def:
                return "type_def";
            case EmHeroAtrType.Aid:
                return "type_fuzhu";
            case EmHeroAtrType.balanced:
                return "type_pingheng";
            default:
                return "type_atk";
        }
    }

    /// <summary>
    /// Each slot gets a back-reference to this panel and redraws itself from the current hero data.
    /// </summary>
    public void ShuaxinEquip()
    {
        for (int i = 0; i < 6; i++)
        {
            Hv_equip[i].Hvp = this;
            Hv_equip[i].Show(m_data);
        }
    }

    /// <summary>
    /// Returns a flag without changing any effect, so callers apply it themselves: true only when
    /// all six slots are equipped and a HeroListConfigItem keyed "ModelID_Quality" exists with
    /// CanEvolve equal to 1, e.g. model 1001 at quality 3 looks up "1001_3".
    /// </summary>
    private bool SetTx_jinjie()
    {
        //确定装备
        for (int i = 0; i < 6; ++i)
        {
            if (Hv_equip[i].Spr_equip.enabled == false)
            {
                return false;
            }
        }

        //确定武将是否可以变成下一个品质
        HeroListConfigItem wujiang = ConfigManager.GetConfig<HeroListConfigItem>(m_data.ModelData.ID + "_" + m_data.BattleData.Quality);
        // A missing config row for this model and quality counts the same as CanEvolve not being
        // 1.
        if (wujiang != null)
        {
            if (wujiang.CanEvolve != 1)
            {
                return false;
            }
        }
        else
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Activates the first StarLevel of M_star's five children, e.g. star level 3 shows children 0
    /// to 2 and hides 3 and 4.
    /// </summary>
    private void SetHeroStar()
    {
        for (int i = 0; i < 5; i++)
        {
            M_star.transform.GetChild(i).gameObject.SetActive(i < m_data.BattleData.StarLevel);
        }
    }










    //根据格子获取装备的配置ID
    private int GetEquipId(HeroListConfigItem cfg, string senderName)
    {
        // Slot GameObject names "0" to "4" select Equip1 to Equip5 from the hero config; any other
        // name, including "5", selects Equip6.
        switch (senderName)
        {
            case "0":
                return cfg.Equip1;

            case "1":
                return cfg.Equip2;

            case "2":
                return cfg.Equip3;

            case "3":
                return cfg.Equip4;

            case "4":
                return cfg.Equip5;

            default:
                return cfg.Equip6;
        }
    }
    //根据格子获取装备ID
    private int GetPartId(string senderName)//获取部位名（11写）
    {
        // Maps a slot name to the key under which the worn item is stored in
        // m_data.EquipmentDatas; any name other than "0" to "4" maps to 8.
        switch (senderName)
        {
            case "0": return 9;
            case "1": return 1;
            case "2": return 2;
            case "3": return 5;
            case "4": return 7;
            default: return 8;

        }
    }

    public void OnClickEquip(GameObject sender) //sender/
    {
        // Remembered until the wear response arrives, which places the equip effect at this slot's
        // position.
        m_curhve = sender.GetComponent<HeroViewEquip>();//装备格子
        // Neither an item sprite nor a state sprite shown: the slot is empty, so a preview of the
        // configured item is built from its config rather than from the bag.
        if (m_curhve.Spr_equip.enabled == false && m_curhve.Spr_state.enabled == false)
        {
            // Relies on a HeroListConfigItem existing for this model and quality, since GetEquipId
            // reads its fields directly.
            HeroListConfigItem hid = ConfigManager.GetConfig<HeroListConfigItem>(m_data.ModelData.ID + "_" + m_data.BattleData.Quality);

            var equipCfg = ConfigManager.GetConfig<EquipmentConfigItem>(GetEquipId(hid, sender.name));
            // Mode 999 is passed when the configured item's level exceeds the hero's level, 888
            // when the hero meets it; both tips offer the wear button routed to Onleft.
            if (equipCfg.Level > m_data.BattleData.Level)
            {
                var equipdata = new EquipmentData(equipCfg);

                ViewBtn obj = new ViewBtn();
                obj.BtnName = "[FFFF00]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_1") + "[-]";
                obj.CallBack = new Action<IProp>(Onleft);

                ViewBtn obj2 = obj;
                Gui.ShowEquipTip(equipdata, obj2, null, 999, (int)m_data.Data.Level);
            }
            else
            {
                var equipdata = new EquipmentData(equipCfg);

                ViewBtn obj = new ViewBtn();
                obj.BtnName = "[FFFF00]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_2") + "[-]";
                obj.CallBack = new Action<IProp>(Onleft);

                ViewBtn obj2 = obj;
                Gui.ShowEquipTip(equipdata, obj2, null, 888, (int)m_data.Data.Level);
            }
        }
        else if (m_curhve.Spr_equip.enabled == true)
        {
            // An equipped slot shows the worn item from EquipmentDatas with mode 0 and a button
            // routed to Onright.
            ViewBtn obj = new ViewBtn();
            obj.BtnName = "[FFFF00]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_3") + "[-]";
            obj.CallBack = new Action<IProp>(Onright);

            ViewBtn r = obj;
            // GetPartId turns the slot name into the dictionary key, so the worn item must be
            // present under that key.
            Gui.ShowEquipTip(m_data.EquipmentDatas[GetPartId(sender.name)], r, null, 0, (int)m_data.Data.Level);
        }
        else
        {
            var config = ConfigManager.GetConfig<HeroListConfigItem>(m_data.ModelData.ID + "_" + m_data.BattleData.Quality);
            // For slots showing a state sprite, the State value picks the tip: 144 and 14 show the
            // bag item found by config id, 155 and the remaining case show an item built from
            // config, and each passes its State number as the mode.
            if (m_curhve.State == 144)
            {
                var p = PlayerData.GetOnePropByCfgID(GetEquipId(config, sender.name));

                ViewBtn obj = new ViewBtn();
                obj.BtnName = "[FFFF00]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_4") + "[-]";
                obj.CallBack = new Action<IProp>(Onleft);

                ViewBtn l = obj;
                Gui.ShowEquipTip(p, l, null, 144, (int)m_data.Data.Level);
            }
            else if (m_curhve.State == 155)
            {
                var equipCfg = ConfigManager.GetConfig<EquipmentConfigItem>(GetEquipId(config, sender.name));
                var equipdata = new EquipmentData(equipCfg);

                ViewBtn obj = new ViewBtn();
                obj.BtnName = "[FFFF00]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_5") + "[-]";
                obj.CallBack = new Action<IProp>(Onleft);

                ViewBtn l = obj;
                Gui.ShowEquipTip(equipdata, l, null, 155, (int)m_data.Data.Level);
            }
            else if (m_curhve.State == 14)
            {
                Debug.Log(14);
                var p = PlayerData.GetOnePropByCfgID(GetEquipId(config, sender.name));

                ViewBtn obj = new ViewBtn();
                obj.BtnName = "[FFFF00]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_6") + "[-]";
                obj.CallBack = new Action<IProp>(Onleft);
                ViewBtn l = obj;

                ViewBtn obj2 = new ViewBtn();
                obj2.BtnName = "[FFFF00]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_7") + "[-]";
                obj2.CallBack = new Action<IProp>(Onright);
                ViewBtn r = obj2;

                Gui.ShowEquipTip(p, l, r, 14, (int)m_data.Data.Level);
            }
            else
            {
                Debug.Log(15);
                var equipCfg = ConfigManager.GetConfig<EquipmentConfigItem>(GetEquipId(config, sender.name));
                var equipdata = new EquipmentData(equipCfg);

                ViewBtn obj = new ViewBtn();
                obj.BtnName = "[FFFF00]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_8") + "[-]";
                obj.CallBack = new Action<IProp>(Onleft);
                ViewBtn l = obj;

                Gui.ShowEquipTip(equipdata, l, null, 15, (int)m_data.Data.Level);
            }
        }
    }

    //穿戴装备
    private void Onleft(IProp obj)
    {
        // RealID is the config id; the first matching bag item is the one worn, and nothing
        // happens when the bag holds none.
        var cfgId = obj.RealID;//配置文件里装备的ID
        var data = PlayerData.GetOnePropByCfgID(cfgId);
        if (data != null)
        {
            PropConfigItem equipCfg = ConfigManager.GetConfig<PropConfigItem>(cfgId);
            // The level requirement is read from PropConfigItem for the same config id; when the
            // hero is below it a message is shown and no request is sent.
            if (m_data.BattleData.Level >= equipCfg.Level)
            {
                // Stored so the response can remove exactly this bag index after the server
                // confirms the wear.
                m_curindex = data.Index;
                StartCoroutine(m_net.HeroWearEquipment(OnHeroWearEquipmentRes, m_curindex, m_data.BattleData.GeneralID.ToString()));//wuJiangID
            }
            else
            {
                var gameUI = AppRoot.GetInstance<GameUIManager>();
                gameUI.ShowWord("[FFFFFF]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_9") + "[-]");
            }
        }
    }

    private void Onright(IProp obj)
    {
    }


    /// <summary>
    /// Slot last clicked in OnClickEquip; the wear response moves Tx_equip to its position.
    /// </summary>
    private HeroViewEquip m_curhve;
    /// <summary>
    /// Bag index of the item sent to be worn; OnHeroWearEquipmentRes removes one item from this
    /// index.
    /// </summary>
    private int m_curindex;

    //ec 完成时得到的数据
    private void OnHeroWearEquipmentRes(HeroRes obj)
    {
        // The old battle data is captured before ChangeHero below replaces it, because each
        // floating gain is new server value minus old value, e.g. HP 1000 rising to 1120 gives
        // 120.
        RedHeroBattleData oldBattleData = m_data.BattleData;

        AttributeStruct deltaAttribute;
        deltaAttribute = new AttributeStruct();
        AttributeStruct tempAttribute = deltaAttribute;
        tempAttribute.HpMax = obj.general.hp_max - oldBattleData.HpMax;
        tempAttribute.Atk = obj.general.attack_max - oldBattleData.Atk;
        tempAttribute.Def = obj.general.defense - oldBattleData.Def;
        tempAttribute.Hit = (float)(obj.general.agile - oldBattleData.Hit);
        tempAttribute.Dge = (float)(obj.general.dodge - oldBattleData.Dge);
        tempAttribute.Crit = (float)(obj.general.crit - oldBattleData.Crit);
        deltaAttribute = tempAttribute;

        // Each positive gain adds 0.5 s, so with HP and defence both up their Fuzi calls wait 0.5
        // s and 1.0 s.
        float waittime = 0f;

        if (deltaAttribute.HpMax > 0)
        {
            waittime += 0.5f;
            //一个飘icon 数字
            StartCoroutine(Fuzi(waittime, "[FFFF00]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_10") + "[-]" + "[00FF00]" + "+" + "[-]", deltaAttribute.HpMax.ToString()));
        }
        if (deltaAttribute.Atk > 0)
        {
            waittime += 0.5f;
            StartCoroutine(Fuzi(waittime, "[FFFF00]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_11") + "[-]" + "[00FF00]" + "+" + "[-]", deltaAttribute.Atk.ToString()));
        }
        if (deltaAttribute.Def > 0)
        {
            waittime += 0.5f;
            StartCoroutine(Fuzi(waittime, "[FFFF00]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_12") + "[-]" + "[00FF00]" + "+" + "[-]", deltaAttribute.Def.ToString()));
        }
        // Dodge, crit and hit are floats compared after truncation to int, so a gain under 1, such
        // as 0.6 dodge, is not passed on.
        if ((int)deltaAttribute.Dge > 0)
        {
            waittime += 0.5f;
            StartCoroutine(Fuzi(waittime, "[FFFF00]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_13") + "[-]" + "[00FF00]" + "+" + "[-]", ((int)deltaAttribute.Dge).ToString()));
        }
        if ((int)deltaAttribute.Crit > 0)
        {
            waittime += 0.5f;
            StartCoroutine(Fuzi(waittime, "[FFFF00]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_14") + "[-]" + "[00FF00]" + "+" + "[-]", ((int)deltaAttribute.Crit).ToString()));
        }
        if ((int)deltaAttribute.Hit > 0)
        {
            waittime += 0.5f;
            StartCoroutine(Fuzi(waittime, "[FFFF00]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_15") + "[-]" + "[00FF00]" + "+" + "[-]", ((int)deltaAttribute.Hit).ToString()));
        }
        // The hero's battle data is replaced by the server's returned general, so the labels below
        // are drawn from server values.
        if (m_data != null)
        {
            PlayerData.ChangeHero(m_data, new RedHeroBattleData(obj.general));//属性等于返回的obj
        }

        // Removes one item from the bag index recorded in Onleft.
        PlayerData.DelPropByBindex(m_curindex, 1);//删除道具
        // Switching the effect off and on restarts it even if it was already active from a
        // previous wear.
        Tx_equip.SetActive(false);
        Tx_equip.SetActive(true);
        Tx_equip.transform.localPosition = m_curhve.transform.localPosition;

        // Redraws attributes, slots, the combined button, power and the evolve marker, since
        // wearing may complete the six slots and make evolving possible.
        ShuaxinShuxing();
        ShuaxinEquip();
        CheckOnejian_jinjie();
        Lab_power.text = m_data.FightPower.ToString();
        Tx_jinjie_upStar[0].SetActive(SetTx_jinjie());
        StartCoroutine(PlayWinAnim());

        CheckRedPoint1();
    }


    //调用方法
    //1

    public void SetShuxingInfo()
    {
        // Exp shows the hero's current exp over the requirement from LevelConfigItem for the
        // hero's level.
        LevelConfigItem config = ConfigManager.GetConfig<LevelConfigItem>((int)m_data.Data.Level);
        Lab_exp1.text = m_data.BattleData.Exp.ToString();
        Lab_exp2.text = config.Exp.ToString();
        var num = PlayerData.GetCountByCfgID(m_data.BattleData.GeneralID);
        var nextPiece = Const.GetNextStarPieces(m_data.BattleData.StarLevel + 1);

        // Below 5 stars the bar and labels show owned pieces over the next star's requirement, and
        // both god images stay in their default dark state.
        if (m_data.BattleData.StarLevel < 5)
        {
            Spr_starBar.fillAmount = (float)num / (float)nextPiece;
            Lab_piece1.text = num.ToString();
            Lab_piece2.text = nextPiece.ToString();
            Lab_piece3.text = "/";

            if (num >= nextPiece)
            {
                Start.SetActive(true);
                Starupgrey.SetActive(false);
            }
            else
            {
                Start.SetActive(true);
                Starupgrey.SetActive(false);
            }
            GodImg.SetActive(false);
            DarkGodImg.SetActive(true);
        }
        else
        {
            // At 5 stars the bar is full, the piece labels are replaced by a single localized text
            // and the star button gives way to its grey version.
            Spr_starBar.fillAmount = 1f;
            Lab_piece1.text = string.Empty;
            Lab_piece2.text = string.Empty;
            Lab_piece3.text = "[FFFFFF]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_16") + "[-]";
            Start.SetActive(false);
            Starupgrey.SetActive(true);
            GodImg.SetActive(false);
            DarkGodImg.SetActive(true);

            // The god path opens only when the model allows it and quality is 9 or more: with no
            // god id yet, an owned count of at least 100 shows IsGodImg and hides the piece
            // labels, otherwise the count and next requirement are shown again, and the god button
            // appears.
            if (m_data.ModelData.IsGodOpen)
            {
                if (m_data.BattleData.Quality >= 9)
                {
                    if (m_data.God_general_id == 0)
                    {
                        if (num >= 100)
                        {
                            IsGodImg.SetActive(true);
                            PieceLabsObj.SetActive(false);
                        }
                        else
                        {
                            Lab_piece1.text = num.ToString();
                            Lab_piece2.text = nextPiece.ToString();
                            Lab_piece3.text = "/";
                        }
                        GodBtn.SetActive(true);
                        Starupgrey.SetActive(false);
                        GodImg.SetActive(false);
                    }
                    else
                    {
                        // With a god id already set, the lit god image and CanGodImg replace the
                        // dark one and the piece labels are hidden.
                        PieceLabsObj.SetActive(false);
                        GodImg.SetActive(true);
                        DarkGodImg.SetActive(false);
                        CanGodImg.SetActive(true);
                        Starupgrey.SetActive(false);
                        GodBtn.SetActive(true);
                    }
                }
            }
        }
        CheckTexiao_Up();
        ShuaxinShuxing();

        // A player hero draws both the partner list and the yuan slots; other heroes hide the lock
        // view and draw only the partner list.
        if (m_data.IsPlayer)
        {
            ShuaxinYuanfen();
            ShuaXinYuan();
        }
        else
        {
            Partner[3].SetActive(false);
            ShuaxinYuanfen();
        }
    }

    /// <summary>
    /// Shows the star-up effect on the same condition CheckCanUpStar uses: below 5 stars with owned
    /// pieces at least the next star's requirement.
    /// </summary>
    private void CheckTexiao_Up()
    {
        var num = PlayerData.GetCountByCfgID(m_data.BattleData.GeneralID);
        var nextPiece = Const.GetNextStarPieces(m_data.BattleData.StarLevel + 1);
        if (m_data.BattleData.StarLevel >= 5)
        {
            Tx_jinjie_upStar[1].SetActive(false);
        }
        else if (num >= nextPiece)
        {
            Tx_jinjie_upStar[1].SetActive(true);
        }
        else
        {
            Tx_jinjie_upStar[1].SetActive(false);
        }
    }


    public HeroPartner Heropartner;
    /// <summary>
    /// Set after the first ShuaxinYuanfen call; later calls only resize the background from geshu,
    /// so partner rows are built once per panel instance.
    /// </summary>
    private bool isFirstYuanfen;

    //调用方法 
    //2
    private void ShuaxinYuanfen()
    {
        // Repeat calls resize using the row count from the first build, e.g. 2 rows give 60 + 122
        // = 182.
        if (isFirstYuanfen == true)
        {
            SetParnerBg(60 + 61 * geshu);
            return;
        }
        isFirstYuanfen = true;
        // The partner labels are refreshed even for a player hero, before the early return skips
        // the rows.
        Heropartner.ShuaxinLab(m_data);
        if (m_data.IsPlayer)
        {
            return;
        }
        // Partner holds PairsConfigItem ids for this model; zero entries and ids without a config
        // are skipped.
        List<int> cfgIds = m_data.ModelData.Partner;
        int count = cfgIds.Count;
        // A hidden template child named "clone" under Partner[0] is copied for each row; the
        // copies are renamed by their row index.
        GameObject objsp = Partner[0].transform.FindChild("clone").gameObject;
        geshu = 0;

        for (int i = 0; i < count; i++)
        {
            if (cfgIds[i] == 0)
            {
                continue;
            }
            PairsConfigItem pcfg = ConfigManager.GetConfig<PairsConfigItem>(cfgIds[i]);
            if (pcfg == null) continue;

            GameObject clone = GameObject.Instantiate(objsp) as GameObject;
            clone.transform.parent = Partner[0].transform;
            clone.transform.localPosition = new Vector3(0f, 0f, 0f);
            HeroYuanfenshuxing obj = clone.GetComponent<HeroYuanfenshuxing>();
            clone.SetActive(true);
            clone.name = geshu.ToString();
            geshu++;
            // A partnership counts as met when every non-zero hero id in it is owned by the
            // player.
            bool isok = HasWujiangYuanOk(pcfg.Heros);

            // Met partnerships use one colour code and sprite "58", unmet ones another colour and
            // sprite "59", applied to both name and attribute text.
            string namestr = !isok ? "[363636]" + pcfg.Name : "[8f2f00]" + pcfg.Name;
            // Describe is split on '_': the first part is shown as the partner text and the
            // second, coloured, as the attribute text.
            string[] strs = pcfg.Describe.Split('_');
            if (strs.Length < 2) continue;
            string yuanfenstr = strs[0];
            string shuxingstr = !isok ? "[363636]" + strs[1] : "[8f2f00]" + strs[1];
            string color = !isok ? "59" : "58";

            obj.Show(namestr, yuanfenstr, shuxingstr, color);
        }
        SetParnerBg(60 + 61 * geshu);
        // Repositioned only when Partner[0] is visible, because the table lays out active
        // children.
        if (Partner[0].activeSelf == true)
        {
            Table.Reposition();
        }
    }

    /// <summary>
    /// Zero entries are ignored, so an array of only zeros, or an empty one, counts as met.
    /// </summary>
    private bool HasWujiangYuanOk(int[] heros)
    {
        for (int i = 0; i < heros.Length; i++)
        {
            if (heros[i] != 0)
            {
                RedHeroData rhd = PlayerData.GetRedHero(heros[i]);
                if (rhd == null)
                {
                    return false;
                }
            }
        }
        return true;
    }

    //2.
    //调用方法 
    //3
    private void SetParnerBg(int num)
    {
        // Heights below 182 are raised to 182, so an empty list still gets the minimum background.
        if (num < 182)
        {
            num = 182;
        }
        // The inner background follows the outer one, 30 narrower and 60 shorter, e.g. outer
        // height 243 gives inner height 183.
        Vector3 bglocalscle = PartnerBg.transform.localScale;
        bglocalscle.y = num;
        PartnerBg.transform.localScale = bglocalscle;
        bglocalscle.x = bglocalscle.x - 30;
        bglocalscle.y = bglocalscle.y - 60f;
        PartnerBgInner.transform.localScale = bglocalscle;
    }

    internal void Update()
    {
        // Runs every frame while the effect is active: above y 150 or below y -250 it moves to the
        // "Water" layer, otherwise to "MUI".
        if (Texiao.activeSelf)
        {
            Vector3 T_pos = Texiao.transform.position;
            if (T_pos.y > 150 || Texiao.transform.position.y < -250)
            {
                ObjectHelp.SetLayer(Texiao, "Water");
            }
            else
            {
                ObjectHelp.SetLayer(Texiao, "MUI");
            }
        }
    }

    //---wing-----
    public UITexture Spr_wuqi;

    public UILabel Lab_wuqiName_lv;
    public UILabel Lab_wuqiAtk;
    public UILabel Lab_wuqiDef;
    public UILabel Lab_wuqiHp;
    public UILabel Lab_wuqiCrt;
    public UILabel Lab_wuqiHit;
    public UILabel Lab_wuqiDge;
    public UISprite Spr_wuqiExpBar;
    public UILabel Lab_wuqiExp;

    public Transform Trs_wuqiStar;

    /// <summary>
    /// Applies only when the hero has a wing above 0 and is level 30 or more; otherwise, or when no
    /// config is found, the w_ fields keep their previous values.
    /// </summary>
    private void GetWingAdd()
    {
        if (Data.wing > 0 && Data.Data.Level >= 30)
        {
            WingItemConfig cfg = ConfigManager.GetConfig<WingItemConfig>(Data.wing.ToString());
            if (cfg != null)
            {
                w_ark = cfg.Attack;
                w_crt = cfg.Crit;
                w_def = cfg.Defence;
                w_dge = cfg.Dodge;
                w_hit = cfg.Hit;
                w_hp = cfg.Life;
            }
        }
    }

    private void ShuaxinShuxing()
    {
        // Model config by GeneralID supplies the He* factors that scale the weapon level config
        // into weapon stats.
        ModelConfigItem mIdModel = ConfigManager.GetConfig<ModelConfigItem>(m_data.BattleData.GeneralID);//originself

        // A weapon level with no config row shows zero for every weapon stat.
        HeroEquipLevelConfigItem weaponModel = ConfigManager.GetConfig<HeroEquipLevelConfigItem>(m_data.BattleData.WeaponLevel);
        if (weaponModel != null)
        {
            Lab_wuqiAtk.text = ((int)(mIdModel.HeAtk * weaponModel.Atk)).ToString();
            Lab_wuqiDef.text = ((int)(mIdModel.HeDef * weaponModel.Def)).ToString();
            Lab_wuqiHp.text = ((int)(mIdModel.HeHp * weaponModel.HP)).ToString();
            Lab_wuqiCrt.text = ((int)(mIdModel.HeCrit * weaponModel.Crit)).ToString();
            Lab_wuqiHit.text = ((int)(mIdModel.HeHit * weaponModel.Hit)).ToString();
            Lab_wuqiDge.text = ((int)(mIdModel.HeDge * weaponModel.Dge)).ToString();
        }
        else
        {
            Lab_wuqiAtk.text = "0";
            Lab_wuqiDef.text = "0";
            Lab_wuqiHp.text = "0";
            Lab_wuqiCrt.text = "0";
            Lab_wuqiHit.text = "0";
            Lab_wuqiDge.text = "0";
        }

        // Snapshot of the hero's total battle stats; hp_max takes Atk and atk takes HpMax, and the
        // buff code below pairs ApdAtk with hp_max and ApdHp with atk, so each percentage bonus is
        // taken of the matching stat.
        float hp_max = (int)m_data.BattleData.Atk;//总的数值1
        float def = (int)m_data.BattleData.Def;//2
        float hit = m_data.BattleData.Hit;//3
        float dge = m_data.BattleData.Dge;//4
        float atk = (int)m_data.BattleData.HpMax;//5
        float crit = m_data.BattleData.Crit;//6

        float addhp_max = 0f;
        float adddef = 0f;
        float addhit = 0f;
        float adddge = 0f;
        float addatk = 0f;
        float addcrit = 0f;


        float part1 = 0f;//防止后去的物品或其他物品弄乱比例大小的数据，确保它不参与也不受总的数值的影响
        float part2 = 0;
        float part3 = 0f;


        // Warcraft buffs of BuffType 1 scale with the player's level: c1 squared times level plus
        // c2 times level plus c3, e.g. c1 2, c2 3, c3 10 at level 20 gives 80 + 60 + 10 = 150.
        for (int i = 0; i < WarcraftBuffLst.Count; i++)
        {
            int id = WarcraftBuffLst[i];
            var buffConfig = ConfigManager.GetConfig<BuffConfigItem>(id);
            if (buffConfig.BuffType != 1) continue;
            float value = (Mathf.Pow(buffConfig.Coefficient1, 2) * PlayerData.Lv) + buffConfig.Coefficient2 * PlayerData.Lv + buffConfig.Coefficient3;
            if (buffConfig.ApdAtk)
            {
                part1 += GetTemp(hp_max, value, buffConfig.Percentage);
            }
            if (buffConfig.ApdDef)
            {
                part2 += GetTemp(def, value, buffConfig.Percentage);
            }
            if (buffConfig.ApdHp)
            {
                part3 += GetTemp(atk, value, buffConfig.Percentage);
            }
        }

        // Warcraft buffs contribute only to attack, defence and HP; the other three stats start
        // with no addition.
        addatk += part1;
        addhp_max += part3;
        adddef += part2;




        //装备------------------
        AttributeData eqpData = GetAllEquipAttribute(m_data);
        // The weapon branch needs player level 30 or more and a non-zero weapon level; it splits
        // each stat into base (battle total minus equipment minus weapon) and bonus (equipment
        // plus weapon).
        if (PlayerData.Lv >= 30 && m_data.BattleData.WeaponLevel != 0)
        {

            int weaponAtk = (int)(mIdModel.HeAtk * weaponModel.Atk);
            int weaponHp = (int)(mIdModel.HeHp * weaponModel.HP);
            int weaponCrit = (int)(mIdModel.HeCrit * weaponModel.Crit);
            int weaponDef = (int)(mIdModel.HeDef * weaponModel.Def);
            int weaponDge = (int)(mIdModel.HeDge * weaponModel.Dge);
            int weaponHit = (int)(mIdModel.HeHit * weaponModel.Hit);

            // e.g. battle attack 500, equipment 120 and weapon 30 give a base label of 350 and a
            // bonus label of 150.
            AttributeStruct hpData = m_data.BattleData.Attributes - eqpData.Attributes;

            Lab_atk1.text = ((int)hpData.Atk - weaponAtk).ToString();
            Lab_hp1.text = ((int)hpData.HpMax - weaponHp).ToString();
            Lab_def1.text = ((int)hpData.Def - weaponDef).ToString();
            Lab_dge1.text = ((int)(hpData.Dge - weaponDge)).ToString();
            Lab_crt1.text = ((int)(hpData.Crit - weaponCrit)).ToString();
            Lab_hit1.text = ((int)(hpData.Hit - weaponHit)).ToString();

            int sb_atk = eqpData.Attributes.Atk + weaponAtk;
            int sb_hp = eqpData.Attributes.HpMax + weaponHp;
            int sb_crit = (int)(eqpData.Attributes.Crit + weaponCrit);
            int sb_def = eqpData.Attributes.Def + weaponDef;
            int sb_dge = (int)(eqpData.Attributes.Dge + weaponDge);
            int sb_hit = (int)(eqpData.Attributes.Hit + weaponHit);

            // A bonus of zero or less leaves the bonus label empty rather than showing 0.
            Lab_atk2.text = sb_atk <= 0 ? string.Empty : sb_atk.ToString();
            Lab_hp2.text = sb_hp <= 0 ? string.Empty : sb_hp.ToString();
            Lab_crt2.text = sb_crit <= 0 ? string.Empty : sb_crit.ToString();
            Lab_def2.text = sb_def <= 0 ? string.Empty : sb_def.ToString();
            Lab_dge2.text = sb_dge <= 0 ? string.Empty : sb_dge.ToString();
            Lab_hit2.text = sb_hit <= 0 ? string.Empty : sb_hit.ToString();
        }
        else
        {
            // Without the weapon branch the base is battle total minus equipment and the bonus is
            // equipment alone, plus w_def on defence.
            AttributeStruct atrdata = m_data.BattleData.Attributes - eqpData.Attributes;
            Lab_atk1.text = atrdata.Atk.ToString();
            Lab_hp1.text = atrdata.HpMax.ToString();
            Lab_def1.text = atrdata.Def.ToString();
            Lab_dge1.text = ((int)atrdata.Dge).ToString();
            Lab_crt1.text = ((int)atrdata.Crit).ToString();
            Lab_hit1.text = ((int)atrdata.Hit).ToString();

            int i_atk = eqpData.Attributes.Atk;
            int i_hp = eqpData.Attributes.HpMax;
            int i_crit = (int)eqpData.Attributes.Crit;
            int i_def = eqpData.Attributes.Def + w_def;
            int i_dge = (int)eqpData.Attributes.Dge;
            int i_hit = (int)eqpData.Attributes.Hit;

            Lab_atk2.text = i_atk <= 0 ? string.Empty : i_atk.ToString();
            Lab_hp2.text = i_hp <= 0 ? string.Empty : i_hp.ToString();
            Lab_crt2.text = i_crit <= 0 ? string.Empty : i_crit.ToString();
            Lab_def2.text = i_def <= 0 ? string.Empty : i_def.ToString();
            Lab_dge2.text = i_dge <= 0 ? string.Empty : i_dge.ToString();
            Lab_hit2.text = i_hit <= 0 ? string.Empty : i_hit.ToString();
        }
        // From quality 6 the second small skill adds passive bonuses when its type is "2": each
        // non-zero buff id gives level squared times c1 plus c2 times level plus c3, e.g. level 4
        // with c1 0.5, c2 2, c3 5 gives 8 + 8 + 5 = 21.
        if (m_data.BattleData.Quality >= 6)
        {
            SkillConfigItem s2Config = ConfigManager.GetConfig<SkillConfigItem>(mIdModel.LitSkillID2);
            if (s2Config.SkillType == "2")
            {
                int heroSkill2Lv = (int)m_data.BattleData.SmallSkillLv2;
                if (s2Config.BufferID != 0)
                {
                    BuffConfigItem buff1 = ConfigManager.GetConfig<BuffConfigItem>(s2Config.BufferID);
                    float value1 = Mathf.Pow(heroSkill2Lv, 2) * buff1.Coefficient1 + buff1.Coefficient2 * heroSkill2Lv + buff1.Coefficient3;
                    if (buff1.ApdAtk)
                    {
                        addatk += GetTemp(hp_max, value1, buff1.Percentage);
                    }
                    if (buff1.ApdDef)
                    {
                        adddef += GetTemp(def, value1, buff1.Percentage);
                    }
                    if (buff1.ApdHp)
                    {
                        addhp_max += GetTemp(atk, value1, buff1.Percentage);
                    }
                    if (buff1.ApdCrit)
                    {
                        addcrit += GetTemp(crit, value1, buff1.Percentage);
                    }
                    if (buff1.ApdHit)
                    {
                        addhit += GetTemp(hit, value1, buff1.Percentage);
                    }
                    if (buff1.ApdDge)
                    {
                        adddge += GetTemp(dge, value1, buff1.Percentage);
                    }
                }
                if (s2Config.BufferID2 != 0)
                {
                    BuffConfigItem buff2 = ConfigManager.GetConfig<BuffConfigItem>(s2Config.BufferID2);
                    float value2 = Mathf.Pow(heroSkill2Lv, 2) * buff2.Coefficient1 + buff2.Coefficient2 * heroSkill2Lv + buff2.Coefficient3;
                    if (buff2.ApdAtk)
                    {
                        addatk += GetTemp(hp_max, value2, buff2.Percentage);
                    }
                    if (buff2.ApdDef)
                    {
                        adddef += GetTemp(def, value2, buff2.Percentage);
                    }
                    if (buff2.ApdHp)
                    {
                        addhp_max += GetTemp(atk, value2, buff2.Percentage);
                    }
                    if (buff2.ApdCrit)
                    {
                        addcrit += GetTemp(crit, value2, buff2.Percentage);
                    }
                    if (buff2.ApdHit)
                    {
                        addhit += GetTemp(hit, value2, buff2.Percentage);
                    }
                    if (buff2.ApdDge)
                    {
                        adddge += GetTemp(dge, value2, buff2.Percentage);
                    }
                }
                if (s2Config.BufferID3 != 0)
                {
                    BuffConfigItem buff3 = ConfigManager.GetConfig<BuffConfigItem>(s2Config.BufferID3);
                    float value3 = Mathf.Pow(heroSkill2Lv, 2) * buff3.Coefficient1 + buff3.Coefficient2 * heroSkill2Lv + buff3.Coefficient3;
                    if (buff3.ApdAtk)
                    {
                        addatk += GetTemp(hp_max, value3, buff3.Percentage);
                    }
                    if (buff3.ApdDef)
                    {
                        adddef += GetTemp(def, value3, buff3.Percentage);
                    }
                    if (buff3.ApdHp)
                    {
                        addhp_max += GetTemp(atk, value3, buff3.Percentage);
                    }
                    if (buff3.ApdCrit)
                    {
                        addcrit += GetTemp(crit, value3, buff3.Percentage);
                    }
                    if (buff3.ApdHit)
                    {
                        addhit += GetTemp(hit, value3, buff3.Percentage);
                    }
                    if (buff3.ApdDge)
                    {
                        adddge += GetTemp(dge, value3, buff3.Percentage);
                    }
                }
            }
        }
        // From quality 2 the first small skill is applied the same way, using SmallSkillLvl as its
        // level.
        if (m_data.BattleData.Quality >= 2)
        {
            SkillConfigItem s3Config = ConfigManager.GetConfig<SkillConfigItem>(mIdModel.LitSkillID);
            if (s3Config.SkillType == "2")
            {
                int heroSkill3Lv = (int)m_data.BattleData.SmallSkillLvl;
                if (s3Config.BufferID != 0)
                {
                    BuffConfigItem buff1 = ConfigManager.GetConfig<BuffConfigItem>(s3Config.BufferID);
                    float value1 = Mathf.Pow(heroSkill3Lv, 2) * buff1.Coefficient1 + buff1.Coefficient2 * heroSkill3Lv + buff1.Coefficient3;
                    if (buff1.ApdAtk)
                    {
                        addatk += GetTemp(hp_max, value1, buff1.Percentage);
                    }
                    if (buff1.ApdDef)
                    {
                        adddef += GetTemp(def, value1, buff1.Percentage);
                    }
                    if (buff1.ApdHp)
                    {
                        addhp_max += GetTemp(atk, value1, buff1.Percentage);
                    }
                    if (buff1.ApdCrit)
                    {
                        addcrit += GetTemp(crit, value1, buff1.Percentage);
                    }
                    if (buff1.ApdHit)
                    {
                        addhit += GetTemp(hit, value1, buff1.Percentage);
                    }
                    if (buff1.ApdDge)
                    {
                        adddge += GetTemp(dge, value1, buff1.Percentage);
                    }
                }
                if (s3Config.BufferID2 != 0)
                {
                    BuffConfigItem buff2 = ConfigManager.GetConfig<BuffConfigItem>(s3Config.BufferID2);
                    float value2 = Mathf.Pow(heroSkill3Lv, 2) * buff2.Coefficient1 + buff2.Coefficient2 * heroSkill3Lv + buff2.Coefficient3;
                    if (buff2.ApdAtk)
                    {
                        addatk += GetTemp(hp_max, value2, buff2.Percentage);
                    }
                    if (buff2.ApdDef)
                    {
                        adddef += GetTemp(def, value2, buff2.Percentage);
                    }
                    if (buff2.ApdHp)
                    {
                        addhp_max += GetTemp(atk, value2, buff2.Percentage);
                    }
                    if (buff2.ApdCrit)
                    {
                        addcrit += GetTemp(crit, value2, buff2.Percentage);
                    }
                    if (buff2.ApdHit)
                    {
                        addhit += GetTemp(hit, value2, buff2.Percentage);
                    }
                    if (buff2.ApdDge)
                    {
                        adddge += GetTemp(dge, value2, buff2.Percentage);
                    }
                }
                if (s3Config.BufferID3 != 0)
                {
                    BuffConfigItem buff3 = ConfigManager.GetConfig<BuffConfigItem>(s3Config.BufferID3);
                    float value3 = Mathf.Pow(buff3.Coefficient1, 2) * heroSkill3Lv + buff3.Coefficient2 * heroSkill3Lv + buff3.Coefficient3;
                    if (buff3.ApdAtk)
                    {
                        addatk += GetTemp(hp_max, value3, buff3.Percentage);
                    }
                    if (buff3.ApdDef)
                    {
                        adddef += GetTemp(def, value3, buff3.Percentage);
                    }
                    if (buff3.ApdHp)
                    {
                        addhp_max += GetTemp(atk, value3, buff3.Percentage);
                    }
                    if (buff3.ApdCrit)
                    {
                        addcrit += GetTemp(crit, value3, buff3.Percentage);
                    }
                    if (buff3.ApdHit)
                    {
                        addhit += GetTemp(hit, value3, buff3.Percentage);
                    }
                    if (buff3.ApdDge)
                    {
                        adddge += GetTemp(dge, value3, buff3.Percentage);
                    }
                }
            }
        }//神
        // Heroes with a god id also apply the third and fourth small skills, with null-checked
        // configs; their buffs use c1 squared times level plus c2 times level plus c3, e.g. c1 2,
        // c2 3, c3 1 at level 5 gives 20 + 15 + 1 = 36.
        if (m_data.BattleData.God_general_id > 0)
        {
            SkillConfigItem s4Config = ConfigManager.GetConfig<SkillConfigItem>(mIdModel.LitSkillID3);
            if (s4Config != null && s4Config.SkillType == "2")
            {
                int heroSkill2Lv = (int)m_data.BattleData.SmallSkillLv3;
                if (s4Config.BufferID != 0)
                {
                    BuffConfigItem buff1 = ConfigManager.GetConfig<BuffConfigItem>(s4Config.BufferID);
                    float value1 = Mathf.Pow(buff1.Coefficient1, 2) * heroSkill2Lv + buff1.Coefficient2 * heroSkill2Lv + buff1.Coefficient3;
                    if (buff1.ApdAtk)
                    {
                        addatk += GetTemp(hp_max, value1, buff1.Percentage);
                    }
                    if (buff1.ApdDef)
                    {
                        adddef += GetTemp(def, value1, buff1.Percentage);
                    }
                    if (buff1.ApdHp)
                    {
                        addhp_max += GetTemp(atk, value1, buff1.Percentage);
                    }
                    if (buff1.ApdCrit)
                    {
                        addcrit += GetTemp(crit, value1, buff1.Percentage);
                    }
                    if (buff1.ApdHit)
                    {
                        addhit += GetTemp(hit, value1, buff1.Percentage);
                    }
                    if (buff1.ApdDge)
                    {
                        adddge += GetTemp(dge, value1, buff1.Percentage);
                    }
                }
                if (s4Config.BufferID2 != 0)
                {
                    BuffConfigItem buff2 = ConfigManager.GetConfig<BuffConfigItem>(s4Config.BufferID2);
                    float value2 = Mathf.Pow(buff2.Coefficient1, 2) * heroSkill2Lv + buff2.Coefficient2 * heroSkill2Lv + buff2.Coefficient3;
                    if (buff2.ApdAtk)
                    {
                        addatk += GetTemp(hp_max, value2, buff2.Percentage);
                    }
                    if (buff2.ApdDef)
                    {
                        adddef += GetTemp(def, value2, buff2.Percentage);
                    }
                    if (buff2.ApdHp)
                    {
                        addhp_max += GetTemp(atk, value2, buff2.Percentage);
                    }
                    if (buff2.ApdCrit)
                    {
                        addcrit += GetTemp(crit, value2, buff2.Percentage);
                    }
                    if (buff2.ApdHit)
                    {
                        addhit += GetTemp(hit, value2, buff2.Percentage);
                    }
                    if (buff2.ApdDge)
                    {
                        adddge += GetTemp(dge, value2, buff2.Percentage);
                    }
                }
                if (s4Config.BufferID3 != 0)
                {
                    BuffConfigItem buff3 = ConfigManager.GetConfig<BuffConfigItem>(s4Config.BufferID3);
                    float value3 = Mathf.Pow(buff3.Coefficient1, 2) * heroSkill2Lv + buff3.Coefficient2 * heroSkill2Lv + buff3.Coefficient3;
                    if (buff3.ApdAtk)
                    {
                        addatk += GetTemp(hp_max, value3, buff3.Percentage);
                    }
                    if (buff3.ApdDef)
                    {
                        adddef += GetTemp(def, value3, buff3.Percentage);
                    }
                    if (buff3.ApdHp)
                    {
                        addhp_max += GetTemp(atk, value3, buff3.Percentage);
                    }
                    if (buff3.ApdCrit)
                    {
                        addcrit += GetTemp(crit, value3, buff3.Percentage);
                    }
                    if (buff3.ApdHit)
                    {
                        addhit += GetTemp(hit, value3, buff3.Percentage);
                    }
                    if (buff3.ApdDge)
                    {
                        adddge += GetTemp(dge, value3, buff3.Percentage);
                    }
                }
            }
            // The same variable is reused for the fourth small skill, whose level is
            // SmallSkillLv4.
            s4Config = ConfigManager.GetConfig<SkillConfigItem>(mIdModel.LitSkillID4);
            if (s4Config != null && s4Config.SkillType == "2")
            {
                int heroSkill2Lv = (int)m_data.BattleData.SmallSkillLv4;
                if (s4Config.BufferID != 0)
                {
                    BuffConfigItem buff1 = ConfigManager.GetConfig<BuffConfigItem>(s4Config.BufferID);
                    float value1 = Mathf.Pow(buff1.Coefficient1, 2) * heroSkill2Lv + buff1.Coefficient2 * heroSkill2Lv + buff1.Coefficient3;
                    if (buff1.ApdAtk)
                    {
                        addatk += GetTemp(hp_max, value1, buff1.Percentage);
                    }
                    if (buff1.ApdDef)
                    {
                        adddef += GetTemp(def, value1, buff1.Percentage);
                    }
                    if (buff1.ApdHp)
                    {
                        addhp_max += GetTemp(atk, value1, buff1.Percentage);
                    }
                    if (buff1.ApdCrit)
                    {
                        addcrit += GetTemp(crit, value1, buff1.Percentage);
                    }
                    if (buff1.ApdHit)
                    {
                        addhit += GetTemp(hit, value1, buff1.Percentage);
                    }
                    if (buff1.ApdDge)
                    {
                        adddge += GetTemp(dge, value1, buff1.Percentage);
                    }
                }
                if (s4Config.BufferID2 != 0)
                {
                    BuffConfigItem buff2 = ConfigManager.GetConfig<BuffConfigItem>(s4Config.BufferID2);
                    float value2 = Mathf.Pow(buff2.Coefficient1, 2) * heroSkill2Lv + buff2.Coefficient2 * heroSkill2Lv + buff2.Coefficient3;
                    if (buff2.ApdAtk)
                    {
                        addatk += GetTemp(hp_max, value2, buff2.Percentage);
                    }
                    if (buff2.ApdDef)
                    {
                        adddef += GetTemp(def, value2, buff2.Percentage);
                    }
                    if (buff2.ApdHp)
                    {
                        addhp_max += GetTemp(atk, value2, buff2.Percentage);
                    }
                    if (buff2.ApdCrit)
                    {
                        addcrit += GetTemp(crit, value2, buff2.Percentage);
                    }
                    if (buff2.ApdHit)
                    {
                        addhit += GetTemp(hit, value2, buff2.Percentage);
                    }
                    if (buff2.ApdDge)
                    {
                        adddge += GetTemp(dge, value2, buff2.Percentage);
                    }
                }
                if (s4Config.BufferID3 != 0)
                {
                    BuffConfigItem buff3 = ConfigManager.GetConfig<BuffConfigItem>(s4Config.BufferID3);
                    float value3 = Mathf.Pow(buff3.Coefficient1, 2) * heroSkill2Lv + buff3.Coefficient2 * heroSkill2Lv + buff3.Coefficient3;
                    if (buff3.ApdAtk)
                    {
                        addatk += GetTemp(hp_max, value3, buff3.Percentage);
                    }
                    if (buff3.ApdDef)
                    {
                        adddef += GetTemp(def, value3, buff3.Percentage);
                    }
                    if (buff3.ApdHp)
                    {
                        addhp_max += GetTemp(atk, value3, buff3.Percentage);
                    }
                    if (buff3.ApdCrit)
                    {
                        addcrit += GetTemp(crit, value3, buff3.Percentage);
                    }
                    if (buff3.ApdHit)
                    {
                        addhit += GetTemp(hit, value3, buff3.Percentage);
                    }
                    if (buff3.ApdDge)
                    {
                        adddge += GetTemp(dge, value3, buff3.Percentage);
                    }
                }
            }
        }

        //gempart

        var cache = AppRoot.GetInstance<CacheData>();
        // Gems are looked up by GeneralID in the cache filled by ShowData; each positive gem stat
        // is subtracted from the base label by parsing its text, which holds a plain integer at
        // this point.
        var data = cache.GetHeroGemConfig(m_data.BattleData.GeneralID);
        if (data != null)
        {
            foreach (var keyValuePair in data)
            {
                var gemCfg = keyValuePair.Value;
                if (gemCfg != null)
                {
                    if (gemCfg.GemAttack > 0)
                    {
                        Lab_atk1.text = (int.Parse(Lab_atk1.text) - gemCfg.GemAttack).ToString();
                    }
                    if (gemCfg.GemDefense > 0)
                    {
                        Lab_def1.text = (int.Parse(Lab_def1.text) - gemCfg.GemDefense).ToString();
                    }
                    if (gemCfg.GemDodge > 0)
                    {
                        Lab_dge1.text = (int.Parse(Lab_dge1.text) - gemCfg.GemDodge).ToString();
                    }
                    if (gemCfg.GemLife > 0)
                    {
                        Lab_hp1.text = (int.Parse(Lab_hp1.text) - gemCfg.GemLife).ToString();
                    }
                    if (gemCfg.GemCrit > 0)
                    {
                        Lab_crt1.text = (int.Parse(Lab_crt1.text) - gemCfg.GemCrit).ToString();
                    }
                    if (gemCfg.GemHit > 0)
                    {
                        Lab_hit1.text = (int.Parse(Lab_hit1.text) - gemCfg.GemHit).ToString();
                    }
                }
            }
        }

        // The gap between snapshot plus passive additions and what the two labels already show is
        // folded into the bonus, e.g. attack 500 plus 20, base 330 after a 20 gem, bonus 150 gives
        // 520 - 480 = 40.
        var preatk = GetMinus(hp_max, addatk, Lab_atk1.text, Lab_atk2.text);
        var predef = GetMinus(def, adddef, Lab_def1.text, Lab_def2.text);
        var prehp = GetMinus(atk, addhp_max, Lab_hp1.text, Lab_hp2.text);
        var prehit = GetMinus(hit, addhit, Lab_hit1.text, Lab_hit2.text);
        var predge = GetMinus(dge, adddge, Lab_dge1.text, Lab_dge2.text);
        var precrit = GetMinus(crit, addcrit, Lab_crt1.text, Lab_crt2.text);
        // After this step the bonus labels hold colour markup and are no longer plain integers,
        // while the base labels stay numeric for Jiesuan.
        SetLab2(Lab_atk2, preatk);
        SetLab2(Lab_def2, predef);
        SetLab2(Lab_hp2, prehp);
        SetLab2(Lab_hit2, prehit);
        SetLab2(Lab_dge2, predge);
        SetLab2(Lab_crt2, precrit);
    }

    /// <summary>
    /// An empty bonus label counts as zero, so only the base is subtracted.
    /// </summary>
    private float GetMinus(float aa, float bb, string str1, string str2)
    {
        if (string.IsNullOrEmpty(str2))
        {
            return aa + bb - int.Parse(str1);
        }
        return (aa + bb - (int.Parse(str1) + int.Parse(str2)));
    }
    /// <summary>
    /// Adds the gap to the bonus label's number, or uses the gap alone when the label is empty; a
    /// result of zero or less clears the label, otherwise it reads as a green "+N", e.g. 150 plus
    /// 40 shows "+190".
    /// </summary>
    private void SetLab2(UILabel lab, float minus)
    {
        lab.text = !string.IsNullOrEmpty(lab.text) ? ((int)(float.Parse(lab.text) + minus)).ToString() : ((int)minus).ToString();
        lab.text = (int.Parse(lab.text) <= 0) ? string.Empty : "[00FF00]+" + lab.text + "[-]";
    }
    /// <summary>
    /// With the percentage flag the value is a percent of the base, otherwise a flat amount, e.g.
    /// base 400 and value 15 give 60 as a percentage or 15 flat.
    /// </summary>
    private float GetTemp(float jichu, float xishu, bool prefect)
    {
        float result = !prefect ? xishu : (jichu * xishu) / 100;
        return result;
    }

    /// <summary>
    /// Sums the attributes of every item in the hero's equipment dictionary; a null dictionary
    /// gives an empty total.
    /// </summary>
    private AttributeData GetAllEquipAttribute(RedHeroData container) //物品面板里面的其他装备
    {
        AttributeData eqpData = new AttributeData();
        if (container.EquipmentDatas != null)
        {
            foreach (KeyValuePair<int, EquipmentData> item in container.EquipmentDatas)
            {
                EquipmentData data = item.Value;
                eqpData.AddValue(data.GetAtr());
            }
        }
        return eqpData;
    }
    #region 升星
    public GameObject UpPrefab;

    /// <summary>
    /// At 5 stars only a message is shown; with enough pieces the upgrade animation starts and the
    /// request follows 2 s later in Showeff; otherwise the piece source screen opens.
    /// </summary>
    public void OnClickUpStar(GameObject sender)
    {
        if (m_data.BattleData.StarLevel >= 5)
        {
            var gameui = AppRoot.GetInstance<GameUIManager>();
            gameui.ShowWord("[FFFF00]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_21") + "[-]", new Vector3(0, 140, 0), new Vector3(0, 200, 0), Color.green);
            return;
        }
        Debug.Log("[FFFF00]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_22") + "[-]");
        int num = PlayerData.GetCountByCfgID(m_data.BattleData.GeneralID);
        var nextPiece = Const.GetNextStarPieces(m_data.BattleData.StarLevel + 1);
        if (num >= nextPiece)
        {
            // The effect is parented under the avatar object at zero scale and a fixed local
            // position.
            GameObject obj = Instantiate(UpPrefab) as GameObject;
            obj.transform.parent = avatar.transform;
            obj.transform.localScale = Vector3.zero;
            obj.transform.localPosition = new Vector3(-230f, -11, 0);
            // The response re-enables Start's collider, not the sender's, so this handler is
            // expected to be wired to Start.
            sender.GetComponent<Collider>().enabled = false;
            // StarLevel is below 5 here, so it indexes one of the first five Shengxing entries,
            // e.g. star 2 lights Shengxing[2].
            Shengxing[m_data.BattleData.StarLevel].SetActive(true);//突破时候的光柱特
            Invoke("Showeff", 2f);
        }
        else
        {

            GameUIManager ui = AppRoot.GetInstance<GameUIManager>();
            ui.ShowGetHeroPieceui(m_data.BattleData.GeneralID.ToString());
            ui.ShowWord("[FFFF00]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_23") + "[-]");
        }
    }

    void Showeff()
    {

        // Sent after the 2 s delay so the request starts once the light column effect has begun.
        StartCoroutine(m_net.HeroStarUpgrade(OnHeroStarUpgradeRes, m_data.BattleData.GeneralID.ToString()));

    }

    /// <summary>
    /// The hero is fetched by the returned general id and its old battle data kept before
    /// ChangeHero replaces it, so the gains below compare new against old.
    /// </summary>
    private void OnHeroStarUpgradeRes(HeroRes obj)
    {
        SerRedHeroData newHeroData = obj.general;
        //1、更新数据
        var data = PlayerData.GetRedHero(obj.general.general_id);
        RedHeroBattleData battle = data.BattleData;
        PlayerData.ChangeHero(data, new RedHeroBattleData(newHeroData));

        StartCoroutine(PlayWinAnim());

        //2、扣除碎片
        int num = Const.GetNextStarPieces(obj.general.star_level);
        // Pieces deducted equal the requirement of the star just reached, e.g. going from 2 to 3
        // stars removes GetNextStarPieces(3), the same amount OnClickUpStar checked.
        PlayerData.SubtractHeroSomePiece(obj.general.general_id, num);
        // The panel switches to the PlayerData hero object before SetShuxingInfo redraws bars and
        // labels.
        m_data = data;
        SetShuxingInfo();
        var gameui = AppRoot.GetInstance<GameUIManager>();
        gameui.ShowWord("[FFFF00]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_24") + "[-]", new Vector3(0, 140, 0), new Vector3(0, 200, 0), Color.green);
        gameui.ShowEft("UI_jiemian_eff_0005", new Vector3(-210f, 0, -450f));//way hero panel eff
        //3、显示属性变更；
        int delthp = newHeroData.hp_max - (int)battle.HpMax;
        // Gains are new minus old for each stat; the floating texts below round them up with
        // CeilToInt and are queued 0.5 s apart.
        int deltatk = newHeroData.attack_max - (int)battle.Atk;
        int deltdef = newHeroData.defense - (int)battle.Def;
        double deltdge = newHeroData.dodge - (float)battle.Dge;
        double deltcrit = newHeroData.crit - (float)battle.Crit;
        double deltahit = newHeroData.agile - (float)battle.Hit;
        // Re-enables the star button whose collider OnClickUpStar disabled.
        Start.GetComponent<Collider>().enabled = true;
        float waittime = 0.5f;
        StartCoroutine(Fuzi(waittime, "[FFFF00]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_25") + "[-]" + "[00FF00]" + "+" + "[-]", (Mathf.CeilToInt(delthp)).ToString()));
        waittime += 0.5f;
        StartCoroutine(Fuzi(waittime, "[FFFF00]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_26") + "[-]" + "[00FF00]" + "+" + "[-]", (Mathf.CeilToInt(deltatk)).ToString()));
        waittime += 0.5f;
        StartCoroutine(Fuzi(waittime, "[FFFF00]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_27") + "[-]" + "[00FF00]" + "+" + "[-]", (Mathf.CeilToInt(deltdef)).ToString()));
        waittime += 0.5f;
        StartCoroutine(Fuzi(waittime, "[FFFF00]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_28") + "[-]" + "[00FF00]" + "+" + "[-]", Mathf.CeilToInt((float)deltdge).ToString()));
        waittime += 0.5f;
        StartCoroutine(Fuzi(waittime, "[FFFF00]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_29") + "[-]" + "[00FF00]" + "+" + "[-]", Mathf.CeilToInt((float)deltcrit).ToString()));
        waittime += 0.5f;
        StartCoroutine(Fuzi(waittime, "[FFFF00]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_30") + "[-]" + "[00FF00]" + "+" + "[-]", Mathf.CeilToInt((float)deltahit).ToString()));
        //数据的刷新
        Lab_power.text = m_data.FightPower.ToString();
        CheckRedPoint1();
        gameui.ShowHeroUpStarDesTip(obj);//升星界面属性展示
    }

    private IEnumerator Fuzi(float waitTime, string str1, string num)
    {
        yield return new WaitForSeconds(waitTime);
    }

    private void ShowHeroUpStarDesTip(HeroRes obj)
    {

        var gameUI = AppRoot.GetInstance<GameUIManager>();
        gameUI.ShowHeroUpStarDesTip(obj);
    }
    #endregion



    //技能升级的展示
    private void ShowHeroSkill()
    {
        // Skills 1 to 3 always draw; skills 4 and 5 draw only when the model has god skills open,
        // otherwise their parent rows are hidden.
        var modelCfg = m_data.ModelData;
        ShowBigSkillData(modelCfg.BigSkillID, m_spskillicon1, m_lbskillname1, m_lbskilldes1);
        ShowLitSkillData(modelCfg.LitSkillID, m_spskillicon2, m_lbskillname2, m_lbskilldes2);
        ShowLit2SkillData(modelCfg.LitSkillID2, m_spskillicon3, m_lbskillname3, m_lbskilldes3);
        if (modelCfg.IsGodOpen)
        {
            ShowLit3SkillData(modelCfg.LitSkillID3, m_spskillicon4, m_lbskillname4, m_lbskilldes4);
            ShowLit4SkillData(modelCfg.LitSkillID4, m_spskillicon5, m_lbskillname5, m_lbskilldes5);
        }
        else
        {
            m_spskillicon4.transform.parent.gameObject.SetActive(false);
            m_spskillicon5.transform.parent.gameObject.SetActive(false);
        }
        var battleData = m_data.BattleData;
        m_lbskilllv1.text = "Lv" + battleData.BigSkillLvl;
        m_lbskilllv2.text = "Lv" + battleData.SmallSkillLvl;
        m_lbskilllv3.text = "Lv" + battleData.SmallSkillLv2;
        m_lbskilllv4.text = "Lv" + battleData.SmallSkillLv3;
        m_lbskilllv5.text = "Lv" + battleData.SmallSkillLv4;

        // Upgrade cost for each skill comes from its current level; skills 4 and 5 pass true as
        // the second argument and the first three pass false.
        int cost1, cost2, cost3, cost4, cost5;

        PlayerCost costCfg = Const.GetSkillUpgradeCost(battleData.BigSkillLvl, false);
        cost1 = costCfg.Gold;

        costCfg = Const.GetSkillUpgradeCost(battleData.SmallSkillLvl, false);
        cost2 = costCfg.Gold;

        costCfg = Const.GetSkillUpgradeCost(battleData.SmallSkillLv2, false);
        cost3 = costCfg.Gold;

        costCfg = Const.GetSkillUpgradeCost(battleData.SmallSkillLv3, true);
        cost4 = costCfg.Gold;

        cost5 = Const.GetSkillUpgradeCost(battleData.SmallSkillLv4, true).Gold;

        // Each cost shows in red when the role's gold is below it and in green otherwise.
        m_lbskillgold1.text = PlayerData.RoleData.gold < cost1 ? "[FF0000]" + cost1 + "[-]" : "[00FF00]" + cost1 + "[-]";
        m_lbskillgold2.text = PlayerData.RoleData.gold < cost2 ? "[FF0000]" + cost2 + "[-]" : "[00FF00]" + cost2 + "[-]";
        m_lbskillgold3.text = PlayerData.RoleData.gold < cost3 ? "[FF0000]" + cost3 + "[-]" : "[00FF00]" + cost3 + "[-]";
        m_lbskillgold4.text = PlayerData.RoleData.gold < cost4 ? "[FF0000]" + cost4 + "[-]" : "[00FF00]" + cost4 + "[-]";
        m_lbskillgold5.text = PlayerData.RoleData.gold < cost5 ? "[FF0000]" + cost5 + "[-]" : "[00FF00]" + cost5 + "[-]";

        // The upgrade button sprite for the first three skills is "23" once the skill level has
        // reached the hero's level and "22" while it can still rise.
        m_spskillUp1.spriteName = battleData.BigSkillLvl >= battleData.Level ? "23" : "22";
        m_spskillUp2.spriteName = battleData.SmallSkillLvl >= battleData.Level ? "23" : "22";
        m_spskillUp3.spriteName = battleData.SmallSkillLv2 >= battleData.Level ? "23" : "22";

        // M_heroSkillSet decides from quality which skill rows are unlocked.
        M_heroSkillSet.SetSkillShow(m_data.BattleData.Quality, m_data);//添加技能
    }

    private void ShowBigSkillData(int skillid, UISprite icon, UILabel skillname, UILabel skilldes)
    {
        // Fills the big skill row; the icon sprite is named after the skill id and made fully
        // opaque.
        var level = m_data.BattleData.BigSkillLvl;
        var color = icon.color;
        color.a = 1;
        icon.color = color;
        icon.spriteName = skillid.ToString();
        var skillCfg = ConfigManager.GetConfig<SkillConfigItem>(skillid);
        // A missing skill config stops here, after the icon is set but before name and
        // description.
        if (skillCfg == null) return;
        skilldes.text = skillCfg.Des;
        // "#" in the description becomes the first buff's value: level squared times c1 plus c2
        // times level plus c3, truncated and made positive, e.g. level 3 with c1 1, c2 -20, c3 10
        // gives 9 - 60 + 10 = -41, shown as 41; with no buff id "#" is left as written.
        if (skillCfg.BufferID != 0)
        {
            var costCfg = ConfigManager.GetConfig<BuffConfigItem>(skillCfg.BufferID);
            var fuzhu = Mathf.Pow((int)level, 2) * costCfg.Coefficient1 + costCfg.Coefficient2 * (int)level + costCfg.Coefficient3;
            fuzhu = Mathf.Abs((int)fuzhu);
            skilldes.text = skilldes.text.Replace("#", fuzhu.ToString());
        }

        if (skillCfg.BufferID2 != 0)
        {
            var costCfg = ConfigManager.GetConfig<BuffConfigItem>(skillCfg.BufferID2);
            var fuzhu = Mathf.Pow((int)level, 2) * costCfg.Coefficient1 + costCfg.Coefficient2 * (int)level + costCfg.Coefficient3;
            fuzhu = Mathf.Abs((int)fuzhu);

            skilldes.text = skilldes.text.Replace("&", fuzhu.ToString());
        }
        // "@" becomes the hurt value from the three hurt coefficients, computed the same way.
        var skillhurt = Mathf.Pow((int)level, 2) * skillCfg.HurtCoefficient1 + skillCfg.HurtCoefficient2 * (int)level + skillCfg.HurtCoefficient3;
        skillhurt = Mathf.Abs((int)skillhurt);
        skilldes.text = skilldes.text.Replace("@", skillhurt.ToString());
        skillname.text = skillCfg.SkillName;
    }

    private void ShowLitSkillData(int skillid, UISprite icon, UILabel skillname, UILabel skilldes)
    {
        // Fills the first small skill row from SmallSkillLvl; unlike the big skill, "#" and "&"
        // are replaced with 0 when the skill has no matching buff id.
        var level = m_data.BattleData.SmallSkillLvl;
        var color = icon.color;
        color.a = 1;
        icon.color = color;
        icon.spriteName = skillid.ToString();
        float fuzhu = 0f;
        float fuzhu2 = 0f;
        var skillCfg = ConfigManager.GetConfig<SkillConfigItem>(skillid);
        if (skillCfg == null) return;

        if (skillCfg.BufferID != 0)
        {
            var funItemCfg = ConfigManager.GetConfig<BuffConfigItem>(skillCfg.BufferID);
            fuzhu = Mathf.Pow((int)level, 2) * funItemCfg.Coefficient1 + funItemCfg.Coefficient2 * (int)level + funItemCfg.Coefficient3;
            fuzhu = (int)fuzhu;
            fuzhu = Mathf.Abs(fuzhu);
        }

        if (skillCfg.BufferID2 != 0)
        {
            var funItemCfg = ConfigManager.GetConfig<BuffConfigItem>(skillCfg.BufferID2);
            fuzhu2 = Mathf.Pow((int)level, 2) * funItemCfg.Coefficient1 + funItemCfg.Coefficient2 * (int)level + funItemCfg.Coefficient3;
            fuzhu2 = (int)fuzhu2;
            fuzhu2 = Mathf.Abs(fuzhu2);
        }

        var skillhurt = Mathf.Pow((int)level, 2) * skillCfg.HurtCoefficient1 + skillCfg.HurtCoefficient2 * (int)level + skillCfg.HurtCoefficient3;
        skillhurt = (int)skillhurt;
        skillhurt = Mathf.Abs(skillhurt);
        skillname.text = skillCfg.SkillName;
        skilldes.text = skillCfg.Des;
        skilldes.text = skilldes.text.Replace("@", skillhurt.ToString());
        skilldes.text = skilldes.text.Replace("#", fuzhu.ToString());
        skilldes.text = skilldes.text.Replace("&", fuzhu2.ToString());
    }

    private void ShowLit2SkillData(int skillid, UISprite icon, UILabel skillname, UILabel skilldes)
    {
        // Same filling as the first small skill, using SmallSkillLv2 as the level.
        var level = m_data.BattleData.SmallSkillLv2;
        var color = icon.color;
        color.a = 1;
        icon.color = color;
        icon.spriteName = skillid.ToString();
        float fuzhu = 0f;
        float fuzhu2 = 0f;
        var skillCfg = ConfigManager.GetConfig<SkillConfigItem>(skillid);
        if (skillCfg == null) return;

        if (skillCfg.BufferID != 0)
        {
            var funItemCfg = ConfigManager.GetConfig<BuffConfigItem>(skillCfg.BufferID);
            fuzhu = Mathf.Pow((int)level, 2) * funItemCfg.Coefficient1 + funItemCfg.Coefficient2 * (int)level + funItemCfg.Coefficient3;
            fuzhu = (int)fuzhu;
            fuzhu = Mathf.Abs(fuzhu);
        }

        if (skillCfg.BufferID2 != 0)
        {
            var funItemCfg = ConfigManager.GetConfig<BuffConfigItem>(skillCfg.BufferID2);
            fuzhu2 = Mathf.Pow((int)level, 2) * funItemCfg.Coefficient1 + funItemCfg.Coefficient2 * (int)level + funItemCfg.Coefficient3;
            fuzhu2 = (int)fuzhu2;
            fuzhu2 = Mathf.Abs(fuzhu2);
        }

        var skillhurt = Mathf.Pow((int)level, 2) * skillCfg.HurtCoefficient1 + skillCfg.HurtCoefficient2 * (int)level + skillCfg.HurtCoefficient3;
        skillhurt = (int)skillhurt;
        skillhurt = Mathf.Abs(skillhurt);
        skillname.text = skillCfg.SkillName;
        skilldes.text = skillCfg.Des;
        skilldes.text = skilldes.text.Replace("@", skillhurt.ToString());
        skilldes.text = skilldes.text.Replace("#", fuzhu.ToString());
        skilldes.text = skilldes.text.Replace("&", fuzhu2.ToString());

    }

    private void ShowLit3SkillData(int skillid, UISprite icon, UILabel skillname, UILabel skilldes)
    {
        // Same filling as the first small skill, using SmallSkillLv3 for the god skill in row
        // four.
        var level = m_data.BattleData.SmallSkillLv3;
        var color = icon.color;
        color.a = 1;
        icon.color = color;
        icon.spriteName = skillid.ToString();
        float fuzhu = 0f;
        float fuzhu2 = 0f;
        var skillCfg = ConfigManager.GetConfig<SkillConfigItem>(skillid);
        if (skillCfg == null) return;

        if (skillCfg.BufferID != 0)
        {
            var funItemCfg = ConfigManager.GetConfig<BuffConfigItem>(skillCfg.BufferID);
            fuzhu = Mathf.Pow((int)level, 2) * funItemCfg.Coefficient1 + funItemCfg.Coefficient2 * (int)level + funItemCfg.Coefficient3;
            fuzhu = (int)fuzhu;
            fuzhu = Mathf.Abs(fuzhu);
        }

        if (skillCfg.BufferID2 != 0)
        {
            var funItemCfg = ConfigManager.GetConfig<BuffConfigItem>(skillCfg.BufferID2);
            fuzhu2 = Mathf.Pow((int)level, 2) * funItemCfg.Coefficient1 + funItemCfg.Coefficient2 * (int)level + funItemCfg.Coefficient3;
            fuzhu2 = (int)fuzhu2;
            fuzhu2 = Mathf.Abs(fuzhu2);
        }

        var skillhurt = Mathf.Pow((int)level, 2) * skillCfg.HurtCoefficient1 + skillCfg.HurtCoefficient2 * (int)level + skillCfg.HurtCoefficient3;
        skillhurt = (int)skillhurt;
        skillhurt = Mathf.Abs(skillhurt);
        skillname.text = skillCfg.SkillName;
        skilldes.text = skillCfg.Des;
        skilldes.text = skilldes.text.Replace("@", skillhurt.ToString());
        skilldes.text = skilldes.text.Replace("#", fuzhu.ToString());
        skilldes.text = skilldes.text.Replace("&", fuzhu2.ToString());
    }

    private void ShowLit4SkillData(int skillid, UISprite icon, UILabel skillname, UILabel skilldes)
    {
        // Same filling as the first small skill, using SmallSkillLv4 for the god skill in row
        // five.
        var level = m_data.BattleData.SmallSkillLv4;
        var color = icon.color;
        color.a = 1;
        icon.color = color;
        icon.spriteName = skillid.ToString();
        float fuzhu = 0f;
        float fuzhu2 = 0f;
        var skillCfg = ConfigManager.GetConfig<SkillConfigItem>(skillid);
        if (skillCfg == null) return;

        if (skillCfg.BufferID != 0)
        {
            var funItemCfg = ConfigManager.GetConfig<BuffConfigItem>(skillCfg.BufferID);
            fuzhu = Mathf.Pow((int)level, 2) * funItemCfg.Coefficient1 + funItemCfg.Coefficient2 * (int)level + funItemCfg.Coefficient3;
            fuzhu = (int)fuzhu;
            fuzhu = Mathf.Abs(fuzhu);
        }

        if (skillCfg.BufferID2 != 0)
        {
            var funItemCfg = ConfigManager.GetConfig<BuffConfigItem>(skillCfg.BufferID2);
            fuzhu2 = Mathf.Pow((int)level, 2) * funItemCfg.Coefficient1 + funItemCfg.Coefficient2 * (int)level + funItemCfg.Coefficient3;
            fuzhu2 = (int)fuzhu2;
            fuzhu2 = Mathf.Abs(fuzhu2);
        }

        var skillhurt = Mathf.Pow((int)level, 2) * skillCfg.HurtCoefficient1 + skillCfg.HurtCoefficient2 * (int)level + skillCfg.HurtCoefficient3;
        skillhurt = (int)skillhurt;
        skillhurt = Mathf.Abs(skillhurt);
        skillname.text = skillCfg.SkillName;
        skilldes.text = skillCfg.Des;
        skilldes.text = skilldes.text.Replace("@", skillhurt.ToString());
        skilldes.text = skilldes.text.Replace("#", fuzhu.ToString());
        skilldes.text = skilldes.text.Replace("&", fuzhu2.ToString());
    }

    public void OnClickSkillIcon(GameObject sender)
    {//sender/child0
        // The icon's parent name "skill1" to "skill5" selects which skill tip opens; any other
        // name does nothing.
        switch (sender.transform.parent.name)
        {
            case "skill1":
                var gameui = AppRoot.GetInstance<GameUIManager>();
                gameui.ShowSkillTip(m_data, 1);
                break;
            case "skill2":
                var gameui2 = AppRoot.GetInstance<GameUIManager>();
                gameui2.ShowSkillTip(m_data, 2);
                break;
            case "skill3":
                var gameui3 = AppRoot.GetInstance<GameUIManager>();
                gameui3.ShowSkillTip(m_data, 3);
                break;
            case "skill4":
                var gameui4 = AppRoot.GetInstance<GameUIManager>();
                gameui4.ShowSkillTip(m_data, 4);
                break;
            case "skill5":
                var gameui5 = AppRoot.GetInstance<GameUIManager>();
                gameui5.ShowSkillTip(m_data, 5);
                break;
        }
    }

    /// <summary>
    /// True while PlayWinAnim runs; skill upgrade responses check it so a new victory animation
    /// does not start on top of one already playing.
    /// </summary>
    private bool m_isVictory11Ing;

    public void OnClickSkillUpBtn(GameObject sender)
    {
        // The big skill's button sits directly under "skill1", while the other buttons sit one
        // level deeper, so their grandparent name is checked instead.
        if (sender.transform.parent.name == "skill1")
        {
            Debug.Log("Test");
            bo_skill1 = !bo_skill1;
        }
        else if (sender.transform.parent.parent.name == "skill2")
        {
            bo_skill2 = !bo_skill2;
        }
        else if (sender.transform.parent.parent.name == "skill3")
        {
            bo_skill3 = !bo_skill3;
        }
        else if (sender.transform.parent.parent.name == "skill4")
        {
            bo_skill4 = !bo_skill4;
        }
        else if (sender.transform.parent.parent.name == "skill5")
        {
            bo_skill5 = !bo_skill5;
        }
    }

    //自动升级技能
    private void CheckUpSkill()
    {
        // Only the lowest-numbered toggle that is on is used, so with skill 1 and skill 3 both on,
        // skill 1 keeps being upgraded until it is turned off.
        int choose = 0;
        if (bo_skill1)
        {
            choose = 1;
        }
        else if (bo_skill2)
        {
            choose = 2;
        }
        else if (bo_skill3)
        {
            choose = 3;
        }
        else if (bo_skill4)
        {
            choose = 4;
        }
        else if (bo_skill5)
        {
            choose = 5;
        }
        if (choose != 0)
        {
            UpSkillFun(choose);
            Debug.Log("[FFFF00]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_0") + "[-]");
        }
    }


    /// <summary>
    /// Auto-upgrade toggles flipped by OnClickSkillUpBtn and read every 0.2 s by CheckUpSkill.
    /// </summary>
    private bool bo_skill1, bo_skill2, bo_skill3, bo_skill4, bo_skill5;
    //执行
    private void UpSkillFun(int choose)
    {
        // Skipped while a skill upgrade request is in flight, so the 0.2 s poll never stacks
        // requests.
        if (isQingqiu == true)
            return;
        if (choose == 1)
        {
            {

                // A skill cannot exceed the hero's level, e.g. a level 40 hero with the big skill
                // at 40 gets a message instead of a request.
                if (m_data.BattleData.BigSkillLvl < m_data.BattleData.Level)
                {
                    StartCoroutine(UpSkill(OnHeroSkill1UpgradeRes, m_data.BattleData.GeneralID.ToString(), m_data.ModelData.BigSkillID.ToString()));
                }
                else
                {
                    var gameui = AppRoot.GetInstance<GameUIManager>();
                    gameui.ShowWord("[FFFF00]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_34") + "[-]", new Vector3(0, 140, 0), new Vector3(0, 200, 0), Color.green);
                }
            }
        }
        else if (choose == 2)
        {
            {
                if (m_data.BattleData.SmallSkillLvl < m_data.BattleData.Level)
                {
                    StartCoroutine(UpSkill(OnHeroSkill2UpgradeRes, m_data.BattleData.GeneralID.ToString(), m_data.ModelData.LitSkillID.ToString()));
                }
                else
                {
                    var gameui = AppRoot.GetInstance<GameUIManager>();
                    gameui.ShowWord("[FFFF00]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_35") + "[-]", new Vector3(0, 140, 0), new Vector3(0, 200, 0), Color.green);
                }
            }
        }
        else if (choose == 3)
        {
            {
                if (m_data.BattleData.SmallSkillLv2 < m_data.BattleData.Level)
                {
                    StartCoroutine(UpSkill(OnHeroSkill3UpgradeRes, m_data.BattleData.GeneralID.ToString(), m_data.ModelData.LitSkillID2.ToString()));
                }
                else
                {
                    var gameui = AppRoot.GetInstance<GameUIManager>();
                    gameui.ShowWord("[FFFF00]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_36") + "[-]", new Vector3(0, 140, 0), new Vector3(0, 200, 0), Color.green);
                }
            }
        }

        else if (choose == 4)
        {
            if (m_data.BattleData.SmallSkillLv3 < m_data.BattleData.Level)
            {
                StartCoroutine(UpSkill(OnHeroSkill4UpgradeRes, m_data.BattleData.GeneralID.ToString(), m_data.ModelData.LitSkillID3.ToString()));
            }
            else
            {
                var gameui = AppRoot.GetInstance<GameUIManager>();
                gameui.ShowWord("[FFFF00]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_36") + "[-]", new Vector3(0, 140, 0), new Vector3(0, 200, 0), Color.green);
            }

        }

        else if (choose == 5)
        {

            if (m_data.BattleData.SmallSkillLv4 < m_data.BattleData.Level)
            {
                StartCoroutine(UpSkill(OnHeroSkill5UpgradeRes, m_data.BattleData.GeneralID.ToString(), m_data.ModelData.LitSkillID4.ToString()));
            }
            else
            {
                var gameui = AppRoot.GetInstance<GameUIManager>();
                gameui.ShowWord("[FFFF00]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_36") + "[-]", new Vector3(0, 140, 0), new Vector3(0, 200, 0), Color.green);
            }

        }
    }


    /// <summary>
    /// True between sending a skill upgrade request and its coroutine finishing.
    /// </summary>
    bool isQingqiu = false;
    public GameObject SkillUpEff;
    public IEnumerator UpSkill(Action<SkillUpRes> act, string str1, string str2)
    {
        // A second call while one is pending returns at once; the flag clears only after the
        // network coroutine completes.
        if (isQingqiu)
            yield break;
        isQingqiu = true;
        yield return StartCoroutine(m_net.HeroSkillUpgrade(act, str1, str2));
        isQingqiu = false;
    }
    private void OnHeroSkill1UpgradeRes(SkillUpRes obj)
    {
        // A level-up effect is cloned into the skill icon's parent at the icon's position, 200
        // nearer on z.
        var clone = GameObject.Instantiate(SkillUpEff) as GameObject;
        clone.transform.parent = m_spskillicon1.transform.parent;
        clone.transform.localScale = Vector3.one;
        clone.transform.localPosition = m_spskillicon1.transform.localPosition + new Vector3(0, 0, -200);
        // The first upgrade removes the skill guide and records it as seen.
        DestroySoftBoot_2();
        if (!m_isVictory11Ing)
        {
            StartCoroutine(PlayWinAnim());
        }
        //1、更新数据
        PlayerData.RoleData.gold = obj.gold;
        // The new level is applied locally by adding one, while gold comes from the server's
        // reply.
        m_data.BattleData.BigSkillLvl += 1;
        PlayerData.ChangeHero(); //基于上面参数已经设置的参数
        // Unlike the small skill responses, this one does not rerun ShuaxinShuxing, which reads
        // only the small skills' passive buffs.
        ShowHeroSkill();
        var gameui = AppRoot.GetInstance<GameUIManager>();
        gameui.ShowWord("[FFFF00]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_37") + "[-]", new Vector3(210, 140, 0), new Vector3(210, 200, 0), Color.green);
        CheckRedPoint2();
    }

    private void OnHeroSkill2UpgradeRes(SkillUpRes obj)
    {
        var clone = GameObject.Instantiate(SkillUpEff) as GameObject;
        clone.transform.parent = m_spskillicon2.transform.parent;
        clone.transform.localScale = Vector3.one;
        clone.transform.localPosition = m_spskillicon2.transform.localPosition + new Vector3(0, 0, -200);
        DestroySoftBoot_2();
        if (!m_isVictory11Ing)
        {
            StartCoroutine(PlayWinAnim());
        }
        //1、更新数据
        PlayerData.RoleData.gold = obj.gold;
        m_data.BattleData.SmallSkillLvl += 1;
        PlayerData.ChangeHero(); //基于上面参数已经设置的参数
        ShowHeroSkill();
        var gameui = AppRoot.GetInstance<GameUIManager>();
        gameui.ShowWord("[FFFF00]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_38") + "[-]", new Vector3(210, 140, 0), new Vector3(210, 200, 0), Color.green);
        CheckRedPoint2();
        // A small skill may carry passive stat buffs, so the attribute labels are recalculated
        // after its level rises.
        ShuaxinShuxing();

    }

    /// <summary>
    /// Same steps as the second skill's response, raising SmallSkillLv2 beside the third icon.
    /// </summary>
    private void OnHeroSkill3UpgradeRes(SkillUpRes obj)
    {
        var clone = GameObject.Instantiate(SkillUpEff) as GameObject;
        clone.transform.parent = m_spskillicon3.transform.parent;
        clone.transform.localScale = Vector3.one;
        clone.transform.localPosition = m_spskillicon3.transform.localPosition + new Vector3(0, 0, -200);
        DestroySoftBoot_2();
        if (!m_isVictory11Ing)
        {
            StartCoroutine(PlayWinAnim());
        }
        //1、更新数据
        PlayerData.RoleData.gold = obj.gold;
        m_data.BattleData.SmallSkillLv2 += 1;
        PlayerData.ChangeHero(); //基于上面参数已经设置的参数
        ShowHeroSkill();
        var gameui = AppRoot.GetInstance<GameUIManager>();
        gameui.ShowWord("[FFFF00]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_39") + "[-]", new Vector3(210, 140, 0), new Vector3(210, 200, 0), Color.green);
        CheckRedPoint2();
        ShuaxinShuxing();
    }

    /// <summary>
    /// Same steps, raising SmallSkillLv3 beside the fourth icon.
    /// </summary>
    private void OnHeroSkill4UpgradeRes(SkillUpRes obj)
    {
        var clone = GameObject.Instantiate(SkillUpEff) as GameObject;
        clone.transform.parent = m_spskillicon4.transform.parent;
        clone.transform.localScale = Vector3.one;
        clone.transform.localPosition = m_spskillicon4.transform.localPosition + new Vector3(0, 0, -200);
        DestroySoftBoot_2();
        if (!m_isVictory11Ing)
        {
            StartCoroutine(PlayWinAnim());
        }
        //1、更新数据
        PlayerData.RoleData.gold = obj.gold;
        m_data.BattleData.SmallSkillLv3 += 1;
        PlayerData.ChangeHero(); //基于上面参数已经设置的参数
        ShowHeroSkill();
        var gameui = AppRoot.GetInstance <GameUIManager>();
        gameui.ShowWord("[FFFF00]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_67") + "[-]", new Vector3(210, 140, 0), new Vector3(210, 200, 0), Color.green);
        CheckRedPoint2();
        ShuaxinShuxing();
    }

    /// <summary>
    /// Same steps, raising SmallSkillLv4 beside the fifth icon.
    /// </summary>
    private void OnHeroSkill5UpgradeRes(SkillUpRes obj)
    {
        var clone = GameObject.Instantiate(SkillUpEff) as GameObject;
        clone.transform.parent = m_spskillicon5.transform.parent;
        clone.transform.localScale = Vector3.one;
        clone.transform.localPosition = m_spskillicon5.transform.localPosition + new Vector3(0, 0, -200);
        DestroySoftBoot_2();
        if (!m_isVictory11Ing)
        {
            StartCoroutine(PlayWinAnim());
        }
        //1、更新数据
        PlayerData.RoleData.gold = obj.gold;
        m_data.BattleData.SmallSkillLv4 += 1;
        PlayerData.ChangeHero(); //基于上面参数已经设置的参数
        ShowHeroSkill();
        var gameui = AppRoot.GetInstance<GameUIManager>();
        gameui.ShowWord("[FFFF00]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_68") + "[-]", new Vector3(210, 140, 0), new Vector3(210, 200, 0), Color.green);
        CheckRedPoint2();
        ShuaxinShuxing();
    }


    private void UpdateShenqiInfo()
    {
        // The weapon image is loaded from Resources under "WeaponImage/" followed by the hero's
        // GeneralID.
        UnityEngine.Object weaponSp = Resources.Load("WeaponImage/" + m_data.BattleData.GeneralID);
        Spr_wuqi.enabled = true;

        Spr_wuqi.mainTexture = weaponSp as Texture2D;

        ModelConfigItem modelConfig = ConfigManager.GetConfig<ModelConfigItem>(m_data.BattleData.GeneralID);

        // Weapon stats are the model's He* factors times the weapon level config, truncated to
        // int; a missing level row shows zeros.
        HeroEquipLevelConfigItem levelConfig = ConfigManager.GetConfig<HeroEquipLevelConfigItem>(m_data.BattleData.WeaponLevel);
        if (levelConfig == null)
        {
            Lab_wuqiAtk.text = "0";
            Lab_wuqiDef.text = "0";
            Lab_wuqiHp.text = "0";
            Lab_wuqiCrt.text = "0";
            Lab_wuqiHit.text = "0";
            Lab_wuqiDge.text = "0";
        }
        else
        {
            Lab_wuqiAtk.text = ((int)(modelConfig.HeAtk * levelConfig.Atk)).ToString();
            Lab_wuqiDef.text = ((int)(modelConfig.HeDef * levelConfig.Def)).ToString();
            Lab_wuqiHp.text = ((int)(modelConfig.HeHp * levelConfig.HP)).ToString();
            Lab_wuqiCrt.text = ((int)(modelConfig.HeCrit * levelConfig.Crit)).ToString();
            Lab_wuqiHit.text = ((int)(modelConfig.HeHit * levelConfig.Hit)).ToString();
            Lab_wuqiDge.text = ((int)(modelConfig.HeDge * levelConfig.Dge)).ToString();
        }
        Lab_wuqiName_lv.text = modelConfig.HeName + "  " + "LV." + "  " + m_data.BattleData.WeaponLevel;
        UpdateWuqiStar(m_data.BattleData.WeaponLevel);

        int wuqiExp = m_data.BattleData.WeaponExp;
        // Exp needed at weapon level L is 3L² + 30L + 96, e.g. level 4 needs 48 + 120 + 96 = 264,
        // so 132 exp fills half the bar.
        float totalExp = (3 * Mathf.Pow(m_data.BattleData.WeaponLevel, 2) + 30 * m_data.BattleData.WeaponLevel + 96);

        Spr_wuqiExpBar.fillAmount = (int)wuqiExp / totalExp;
        Lab_wuqiExp.text = wuqiExp + "/" + ((int)totalExp).ToString();
    }

    private void UpdateWuqiStar(int wuqiLevel)
    {
        // Two weapon levels make one star: even level L lights L/2 full stars, odd level L lights
        // (L+1)/2 stars with the last as a half sprite.
        for (int i = 0; i < 5; i++)
        {
            if (wuqiLevel % 2 == 0) //整星
            {
                UISprite sprstar = Trs_wuqiStar.GetChild(i).GetComponent<UISprite>();
                if (wuqiLevel / 2 > i)
                {
                    sprstar.enabled = true;
                    sprstar.spriteName = "27";
                }
                else
                {
                    sprstar.enabled = false;
                }
            }
            else
            {
                UISprite sprstar = Trs_wuqiStar.GetChild(i).GetComponent<UISprite>();
                if (Mathf.CeilToInt((float)wuqiLevel / 2) > i)
                {
                    sprstar.enabled = true;
                    // e.g. level 5 gives three stars, the first two "27" and the third "28"; level
                    // 4 gives two "27" stars.
                    sprstar.spriteName = Mathf.CeilToInt((float)wuqiLevel / 2) > i + 1 ? "27" : "28";
                }
                else
                {
                    sprstar.enabled = false;
                }
            }
        }
    }

    //熔炼
    public void OnSmeltBtnClick()
    {
        var gui = AppRoot.GetInstance<GameUIManager>();
        // Smelting is allowed only while the weapon level is below the hero's level.
        if (m_data.BattleData.WeaponLevel < m_data.BattleData.Level)
        {
            gui.ShowSmeltUi(m_data);
        }
        else
        {
            gui.ShowWord("[FFFF00]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_42"), new Vector3(100f, 140f, 0f), new Vector3(100f, 160f, 0f), Color.red);
        }
    }
    public void OnInitWeaponBtnClick()
    {
        GameUIManager gui = AppRoot.GetInstance<GameUIManager>();
        // Resetting requires weapon level 10 or more.
        if (m_data.BattleData.WeaponLevel < 10)
        {
            gui.ShowWord(LocalizationManager.GetShowWord("InitWeaponLimitLv"), Color.red);
            return;
        }
        int weaponlevel = m_data.BattleData.WeaponLevel;
        int weaponExp = m_data.BattleData.WeaponExp;
        // The sum is the total exp spent across levels 0 to L-1 under the 3k² + 30k + 96 rule plus
        // current exp, divided by 2000 in integer arithmetic and times 9, e.g. level 10 with 0 exp
        // gives 855 + 1350 + 960 = 3165, so 1 * 9 = 9.
        int need = Mathf.FloorToInt((float)(((3 * weaponlevel * (weaponlevel - 1) * ((2 * weaponlevel) - 1)) / 6 + (30 * weaponlevel * (weaponlevel - 1)) / 2 + 96 * weaponlevel + weaponExp) / 2000)) * 9;
        // The cost is capped at 400.
        if (need > 400)
            need = 400;
        string warn = string.Format(LocalizationManager.GetShowWord("InitWeaponSure"), need.ToString());
        // Confirming calls BtnOk, and cancelling calls BtnCancel, which does nothing.
        gui.ShowRestartUI(string.Empty, new Action(BtnOk), new Action(BtnCancel), warn);
    }

    void BtnCancel()
    {

    }

    void BtnOk()
    {
        // The cost is computed again at confirm time from the current weapon data, the same way as
        // for the dialog.
        int weaponlevel = m_data.BattleData.WeaponLevel;
        int weaponExp = m_data.BattleData.WeaponExp;
        int need = Mathf.FloorToInt((float)(((3 * weaponlevel * (weaponlevel - 1) * ((2 * weaponlevel) - 1)) / 6 + (30 * weaponlevel * (weaponlevel - 1)) / 2 + 96 * weaponlevel + weaponExp)/2000))*9;
        if (need > 400)
            need = 400;
        // Not enough gold_bond shows a message and sends nothing.
        if (PlayerData.RoleData.gold_bond < need)
        {
            GameUIManager gui = AppRoot.GetInstance<GameUIManager>();
            gui.ShowWord(LocalizationManager.GetShowWord("InitWeaponLimitGold"), Color.red);
            return;
        }
        StartCoroutine(m_net.InitWeapon(InitWeaponFunRes, m_data.BattleData.GeneralID.ToString()));
    }

    void InitWeaponFunRes(InitWeaponRes obj)
    {
        // The reward count is the new stack size minus what the bag held at that index before,
        // e.g. 5 held and 14 returned shows 9; with nothing held the full count is shown.
        int resultCount = 0;
        GameData.BagPropData orginStone = PlayerData.GetPropByIndex(obj.furnace_stone.b_index);
        if (orginStone == null)
        {
            resultCount = obj.furnace_stone.item_count;
        }
        else
        {
            resultCount = obj.furnace_stone.item_count - orginStone.Count;
        }
        List<SerBagPropData> prop = new List<SerBagPropData>();
        prop.Add(obj.furnace_stone);
        List<int> num = new List<int>();
        num.Add(resultCount);

        PackageReward result = new PackageReward();
        result.items = prop;
        result.itemCounts = num;
        var gui = AppRoot.GetInstance<GameUIManager>();
        gui.ShowManyItem(result);
        //更新
        PlayerData.RoleData.gold_bond = obj.gold_bond;
        // AddProp runs after the reward count was taken, so the difference above still used the
        // old stack.
        if (obj.furnace_stone != null)
        {
            PlayerData.AddProp(obj.furnace_stone);
        }
        // Weapon level and exp are zeroed locally and the weapon view redrawn from them.
        m_data.BattleData.WeaponLevel = 0;
        m_data.BattleData.WeaponExp = 0;
        UpdateShenqiInfo();
    }


    //立绘
    public GameObject avatar;
    public AvatarCreator Avatar;
    /// <summary>
    /// True while a model is being built; ShowAvatar waits on it so two builds never run at once.
    /// </summary>
    private bool m_creating;

    IEnumerator ShowAvatar(string mname, string wing = null, int godid = 0)
    {
        // Yields one frame at a time until the previous build finishes, then claims the flag.
        while (m_creating)
            yield return 1;
        m_creating = true;
        // After the build the model plays Idle12 and the flag is released.
        yield return StartCoroutine(Avatar.CreateModel(mname, true, wing, godid));
        Avatar.PlayAni(EmAnimation.Idle12);
        m_creating = false;
    }

    IEnumerator PlayWinAnim()
    {
        // The flag stays true for the clip's returned length, then the model goes back to Idle12.
        m_isVictory11Ing = true;
        var delay = Avatar.PlayAni(EmAnimation.Victory11.ToString().ToLower());
        yield return new WaitForSeconds(delay);
        m_isVictory11Ing = false;
        Avatar.PlayAni(EmAnimation.Idle12);
    }

    #region override
    internal override void Awake()
    {
        base.Awake();
        // Every request method uses m_net, so this must run before any of them; the default entry
        // type is HeroUI until ShowInfo changes it.
        m_net = AppRoot.GetInstance<NetworkManager>();
        m_functype = EmMainUIBtnFuncType.HeroUI;
    }

    protected override void OnClose()
    {
        // Hero red points are rechecked only when the panel was opened from the main screen.
        if (m_functype == EmMainUIBtnFuncType.MainUI)
        {
            var rpm = AppRoot.GetInstance<RedPointManager>();
            rpm.CheckHeroRed();
        }
        var gameUIManager = AppRoot.GetInstance<GameUIManager>();
        // The hero list is shown again with the value ShowInfo stored before the base close runs.
        gameUIManager.ShowHeroUIAgain(m_save);
        base.OnClose();
    }

    public void OnClose2()
    {
        // Closes through the base class without the red point check or returning to the hero list.
        base.OnClose();
    }
    #endregion

    #region operation

    /// <summary>
    /// The order must match M_list's children and the tab checkbox names "0" to "2", since
    /// SetVisible casts the value to a child index.
    /// </summary>
    private enum PanelType
    {
        Shuxing,
        Jineng,
        Shenqi
    }

    private PanelType m_ftype;
    public  GameObject[] Partner;//属性 技能 神器
    public BoxCollider Box_Skill;
    /// <summary>
    /// Two sprites per tab: index i*2 shows when tab i is selected and i*2+1 when it is not, so six
    /// entries are needed.
    /// </summary>
    public UISprite[] Spr_topLab;//1,3,5
    /// <summary>
    /// Comma-separated bag indices sent in a one-key wear; the response splits it to remove those
    /// items from the bag.
    /// </summary>
    private string m_oneKeyIndex;
    /// <summary>
    /// True while a one-key wear request is in flight; a second submit returns at once.
    /// </summary>
    private bool m_submitting;
    public GameObject Gb_jjTexiao;//阶级特效
    public GameObject Texiao_jinjie;

    internal void OnOperationSelect(UICheckbox sender)
    {
        // Checkbox events arrive for unchecking too; only the newly checked tab is acted on.
        if (!sender.isChecked)
        {
            return;
        }
        switch (sender.name)
        {
            case "0":
                m_ftype = PanelType.Shuxing;
                break;
            case "1":
                m_ftype = PanelType.Jineng;
                break;
            case "2":
                m_ftype = PanelType.Shenqi;
                break;
        }
        ShowPanel();
    }

    internal void OnOperationSelect2(UICheckbox sender)
    {
        if (!sender.isChecked)
        {
            return;
        }
        switch (sender.name)
        {
            case "0":
                // Partner sub-tab "0" shows the yuan slots for a player hero and the partner list
                // for others; sub-tab "1" clears the slots and shows the second view at the
                // minimum background height.
                if (m_data.IsPlayer)
                {
                    Partner[0].SetActive(false);
                    Partner[1].SetActive(false);
                    Partner[2].SetActive(true);
                    Partner[3].SetActive(false);
                    ShuaXinYuan();
                }
                else
                {
                    Partner[0].SetActive(true);
                    Partner[1].SetActive(false);
                    Partner[2].SetActive(false);
                    Partner[3].SetActive(false);
                    ShuaxinYuanfen();
                }
                break;
            case "1":
                ClearYuanFenUI();
                Partner[0].SetActive(false);
                Partner[1].SetActive(true);
                Partner[2].SetActive(false);
                Partner[3].SetActive(false);
                SetParnerBg(182);
                break;
        }
    }

    private void ShowPanel()
    {
        // The selected tab's child is activated before it is filled, so the skill guide below
        // finds its parent active.
        SetVisible(m_ftype);
        switch (m_ftype)
        {
            case PanelType.Shuxing:
                CheckTexiao_Up();
                break;
            case PanelType.Jineng:
                // The star-up effect is hidden on the skill and weapon tabs and restored by
                // CheckTexiao_Up on the attribute tab.
                Tx_jinjie_upStar[1].SetActive(false);
                ShowHeroSkill();
                //引导开始
                if (!LocalStoreData.SSoftBoot.HasKey("SoftBoot_skill"))
                {
                    // The skill guide shows once, until DestroySoftBoot_2 records its key: the
                    // hero must be level 2 or more with the big skill below the hero's level, and
                    // the tab's collider is disabled while it shows.
                    if (m_data.BattleData.Level >= 2 && m_data.BattleData.BigSkillLvl < m_data.BattleData.Level)
                    {
                        Box_Skill.enabled = false;
                        var s1 = M_list.GetChild(1);
                        var s2 = s1.FindChild("SoftBoot_skill");
                        // A guide already present under the skill tab is not created again.
                        if (s2 == null)
                        {
                            List<float> num = new List<float>();
                            num.Add(0);
                            num.Add(0);
                            num.Add(200);
                            num.Add(155);
                            num.Add(110);
                            num.Add(200);
                            var gameUI = AppRoot.GetInstance<GameUIManager>();
                            gameUI.ShowSoftBootPanel2("SoftBoot_skill", LocalizationManager.Instance.GATData.Get("HeroPanel.cs_43"), s1,
                            num, "Guide", 1, false, "up", 0);
                        }
                    }
                }
                break;
            case PanelType.Shenqi:
                Tx_jinjie_upStar[1].SetActive(false);
                UpdateShenqiInfo();
                break;
            default:
                // PanelType has three values and each is handled above, so reaching here means
                // m_ftype held a value cast from outside the enum.
                throw new ArgumentOutOfRangeException();
        }
    }

    private void DestroySoftBoot_2()
    {
        // Called from each skill upgrade response; when the guide exists it is destroyed, the tab
        // collider restored and the key stored so the guide does not return.
        var s = ObjectHelp.GetChildComponent<SoftBootPanel>(M_list.GetChild(1), "SoftBoot_skill");
        if (s != null)
        {
            Box_Skill.enabled = true;
            Destroy(s.gameObject);
            if (!LocalStoreData.SSoftBoot.HasKey("SoftBoot_skill"))
            {
                LocalStoreData.SSoftBoot.SetInt("SoftBoot_skill", 1);
            }
        }
    }

    private void SetVisible(PanelType childType)
    {
        // Loops over the three tab children, activating only the one matching the selected type.
        for (int i = 0; i < 3; i++)
        {
            Transform s = M_list.GetChild(i);
            if ((int)childType == i)
            {
                s.gameObject.SetActive(true);
                Spr_topLab[i * 2].enabled = true;
                Spr_topLab[i * 2 + 1].enabled = false;
            }
            else
            {
                s.gameObject.SetActive(false);
                Spr_topLab[i * 2].enabled = false;
                Spr_topLab[i * 2 + 1].enabled = true;
            }
        }
    }

    private void OneClickWear()
    {
        // Reset per call so indices from an earlier one-key wear are not resent.
        m_oneKeyIndex = string.Empty;

        for (int i = 0; i < 6; ++i)
        {
            if (Hv_equip[i].Spr_state.enabled)
            {
                // Only slots showing state sprite "14" are filled by one-key wear.
                if (Hv_equip[i].Spr_state.spriteName != "14")
                {
                    continue;
                }

                HeroListConfigItem wujiang = ConfigManager.GetConfig<HeroListConfigItem>(m_data.ModelData.ID + "_" + m_data.BattleData.Quality);
                // The first bag item with the slot's configured id is chosen; slots with no such
                // item are skipped.
                BagPropData equip = PlayerData.GetOnePropByCfgID(GetEquipString(wujiang, i));
                if (equip == null)
                {
                    continue;
                }
                if (m_oneKeyIndex == string.Empty)
                {
                    m_oneKeyIndex = equip.Index.ToString();
                }
                else
                {
                    m_oneKeyIndex = m_oneKeyIndex + "," + equip.Index;
                }
            }
        }

        // With nothing to wear a message is shown and no request goes out.
        if (m_oneKeyIndex == string.Empty)
        {
            var gameUI = AppRoot.GetInstance<GameUIManager>();
            gameUI.ShowWord("[FFFFFF]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_45") + "[-]");
            return;
        }
        StartCoroutine(WaitSubmitOneWear(m_oneKeyIndex));
    }

    private IEnumerator WaitSubmitOneWear(string m_oneKeyIndex)
    {
        // The parameter has the same name and value as the field; the guard drops a second submit
        // while one is pending.
        if (m_submitting)
            yield break;
        m_submitting = true;
        yield return StartCoroutine(m_net.WearGeneralWeaponOneKey(OnWearGeneralWeaponOneKeyRes, m_oneKeyIndex, m_data.BattleData.GeneralID.ToString()));
        m_submitting = false;
    }

    private void OnWearGeneralWeaponOneKeyRes(HeroRes obj)
    {
        // Gains are computed from the old battle data before ChangeHero replaces it, as in the
        // single wear response.
        RedHeroBattleData oldBattleData = m_data.BattleData;

        AttributeStruct deltaAttribute;
        deltaAttribute = new AttributeStruct();
        AttributeStruct tempAttribute = deltaAttribute;
        tempAttribute.HpMax = obj.general.hp_max - oldBattleData.HpMax;
        tempAttribute.Atk = obj.general.attack_max - oldBattleData.Atk;
        tempAttribute.Def = obj.general.defense - oldBattleData.Def;
        tempAttribute.Hit = (float)(obj.general.agile - oldBattleData.Hit);
        tempAttribute.Dge = (float)(obj.general.dodge - oldBattleData.Dge);
        tempAttribute.Crit = (float)(obj.general.crit - oldBattleData.Crit);
        deltaAttribute = tempAttribute;

        float waittime = 0f;

        if (deltaAttribute.HpMax > 0)
        {
            waittime += 0.5f;
            //一个飘icon 数字
            StartCoroutine(Fuzi(waittime, "[FFFF00]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_46") + "[-]" + "[00FF00]" + "+" + "[-]", deltaAttribute.HpMax.ToString()));
        }
        if (deltaAttribute.Atk > 0)
        {
            waittime += 0.5f;
            StartCoroutine(Fuzi(waittime, "[FFFF00]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_47") + "[-]" + "[00FF00]" + "+" + "[-]", deltaAttribute.Atk.ToString()));
        }
        if (deltaAttribute.Def > 0)
        {
            waittime += 0.5f;
            StartCoroutine(Fuzi(waittime, "[FFFF00]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_48") + "[-]" + "[00FF00]" + "+" + "[-]", deltaAttribute.Def.ToString()));
        }
        if ((int)deltaAttribute.Dge > 0)
        {
            waittime += 0.5f;
            StartCoroutine(Fuzi(waittime, "[FFFF00]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_49") + "[-]" + "[00FF00]" + "+" + "[-]", ((int)deltaAttribute.Dge).ToString()));
        }
        if ((int)deltaAttribute.Crit > 0)
        {
            waittime += 0.5f;
            StartCoroutine(Fuzi(waittime, "[FFFF00]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_50") + "[-]" + "[00FF00]" + "+" + "[-]", ((int)deltaAttribute.Crit).ToString()));
        }
        if ((int)deltaAttribute.Hit > 0)
        {
            waittime += 0.5f;
            StartCoroutine(Fuzi(waittime, "[FFFF00]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_51") + "[-]" + "[00FF00]" + "+" + "[-]", ((int)deltaAttribute.Hit).ToString()));
        }
        if (m_data != null)
        {
            PlayerData.ChangeHero(m_data, new RedHeroBattleData(obj.general));
        }

        // Removes one item from each bag index that was sent.
        var oneKeyIndexs = m_oneKeyIndex.Split(',');
        foreach (var item in oneKeyIndexs)
        {
            PlayerData.DelPropByBindex(int.Parse(item), 1);
        }

        ShuaxinShuxing();
        ShuaxinEquip();
        CheckOnejian_jinjie();
        Lab_power.text = m_data.FightPower.ToString();
        Tx_jinjie_upStar[0].SetActive(SetTx_jinjie());
        StartCoroutine(PlayWinAnim());

        CheckRedPoint1();
        // The wear effect restarts at every equipped slot, including slots that were already
        // equipped before this request.
        for (int i = 0; i < 6; i++)
        {
            if (Hv_equip[i].Spr_equip.enabled == false)
            {
                continue;
            }

            Tx_equips[i].SetActive(false);
            Tx_equips[i].SetActive(true);
            Tx_equips[i].transform.localPosition = Hv_equip[i].transform.localPosition;
        }
    }

    private int GetEquipString(HeroListConfigItem cfg, int num)
    {
        // Index 0 to 5 maps to Equip1 to Equip6, and any other index falls back to Equip1.
        int tempNum = num;
        switch (tempNum)
        {
            case 0:
                return cfg.Equip1;
            case 1:
                return cfg.Equip2;
            case 2:
                return cfg.Equip3;
            case 3:
                return cfg.Equip4;
            case 4:
                return cfg.Equip5;
            case 5:
                return cfg.Equip6;
            default:
                return cfg.Equip1;
        }
    }

    public void OnClickJinjie(GameObject sender)
    {
        // Sprite "9" is set by CheckOnejian_jinjie when all six slots are equipped; any other
        // sprite makes this button a one-key wear.
        if (sender.GetComponent<UISprite>().spriteName == "9")
        {
            Debug.Log("[FFFF00]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_52") + "[-]");
            // All six slots are checked again before evolving; a missing one only logs and
            // returns.
            for (int i = 0; i < 6; i++)
            {
                if (!Hv_equip[i].Spr_equip.enabled)
                {
                    Debug.Log("[FFFF00]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_53") + "[-]");
                    return;
                }
            }
            //现阶段id + 品质

            HeroListConfigItem wujiang = ConfigManager.GetConfig<HeroListConfigItem>(m_data.BattleData.GeneralID + "_" +
             m_data.BattleData.Quality);
            // The config key here is built from GeneralID and quality; only CanEvolve equal to 1
            // sends the request.
            if (wujiang != null && wujiang.CanEvolve == 1)
            {
                // The button is locked during the request; OpenJinjieBox unlocks it after 2 s, or
                // 1 s after the response arrives.
                Btn_onejian_jinjie.GetComponent<BoxCollider>().enabled = false;
                Invoke("OpenJinjieBox", 2f);
                StartCoroutine(m_net.HeroEvolve(OnHeroEvolveRes, m_data.BattleData.GeneralID.ToString()));
            }
            else
            {
                AppRoot.GetInstance<GameUIManager>().ShowWord("[FFFF00]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_54") + "[-]", Color.red);
            }
            // Runs right away, before the evolve response returns.
            SetShuxingInfo();
        }
        else
        {
            OneClickWear();
        }
    }

    private void OpenJinjieBox()
    {
        // Restores the collider that OnClickJinjie disabled.
        Btn_onejian_jinjie.GetComponent<BoxCollider>().enabled = true;
    }

    private void GuanbiTexiao()
    {
        Texiao_jinjie.SetActive(false);
    }

    /// <summary>
    /// The evolve response and the base attribute texts from before evolving, kept for the upgrade
    /// panel that opens 1 s later.
    /// </summary>
    private HeroRes m_heroRes;
    private List<string> m_tempString;
    private void OpenUpgrandPanel()
    {
        // Nothing opens unless an evolve response has filled both fields.
        if (m_heroRes == null || m_tempString == null)
        {
            return;
        }
        var gameUI = AppRoot.GetInstance<GameUIManager>();
        gameUI.ShowHeroUpgrandDesTip(m_heroRes, m_tempString[0], m_tempString[1], m_tempString[2], m_tempString[3], m_tempString[4], m_tempString[5]);
    }

    private void OnHeroEvolveRes(HeroRes obj)
    {
        // The background switches to the new quality before the other redraws.
        Setbg_pinjie(obj.general.quality);

        // A pending button unlock is moved to 1 s after the response arrives.
        if (this.IsInvoking("OpenJinjieBox"))
        {
            CancelInvoke("OpenJinjieBox");
            Invoke("OpenJinjieBox", 1f);
        }
        if (this.IsInvoking("GuanbiTexiao"))
        {
            CancelInvoke("GuanbiTexiao");
        }
        // Switching the evolve effect off and on restarts it; it is turned off again 2 s later.
        Texiao_jinjie.SetActive(false);
        Texiao_jinjie.SetActive(true);
        Invoke("GuanbiTexiao", 2f);

        #region Shuxing

        // The six base attribute texts are saved before ShuaxinShuxing overwrites them, so the
        // upgrade panel can show before-and-after values.
        if (m_tempString == null)
        {
            m_tempString = new List<string>();
        }
        else
        {
            m_tempString.Clear();
        }
        m_tempString.Add(Lab_atk1.text);
        m_tempString.Add(Lab_def1.text);
        m_tempString.Add(Lab_hp1.text);
        m_tempString.Add(Lab_hit1.text);
        m_tempString.Add(Lab_dge1.text);
        m_tempString.Add(Lab_crt1.text);
        m_heroRes = obj;
        Invoke("OpenUpgrandPanel", 1f);
        Debug.Log("OnHeroEvolveRes");
        // Jiesuan reads the base labels before they are recalculated, so its gains are new server
        // values minus the old base figures.
        Jiesuan(obj);
        Gb_jjTexiao.SetActive(true);




        // Copies the equipped sprites to the overlays before the equipment dictionary is cleared
        // below.
        EvolveEffect();
        PlayerData.ChangeHero(m_data, new RedHeroBattleData(obj.general));
        // The local equipment dictionary is emptied after the server's stats are applied, so the
        // slots redraw empty.
        m_data.EquipmentDatas.Clear();
        ShuaxinEquip();
        CheckOnejian_jinjie();
        Tx_jinjie_upStar[0].SetActive(false);
        ShuaxinShuxing();

        // The model is rebuilt with the wing, then plays the victory animation.
        StartCoroutine(Bofangdonghua());

        GameUIManager gameUI = AppRoot.GetInstance<GameUIManager>();
        gameUI.ShowEft("UI_jiemian_eff_0007", new Vector3(-210f, 0, -450f));

        SetTx_pinjie(obj.general.quality);
        CheckRedPoint1();
        CheckRedPoint2();
        Lab_pinjie.text = "+" + obj.general.quality;
        M_heroSkillSet.SetSkillShow(obj.general.quality, m_data);//突破增加技能
        // GameUIManager's ShowHeroUpgrand is invoked by name 2 s later.
        gameUI.Invoke("ShowHeroUpgrand", 2f);
        //新增技能
        ShowHeroSkill();
        #endregion

        // For these two GeneralIDs RedPointManager also receives the response through SendMessage,
        // which does not require a receiver.
        if (obj.general.general_id == 4999000 || obj.general.general_id == 4999001)
        {
            RedPointManager redPoint = AppRoot.GetInstance<RedPointManager>();
            redPoint.SendMessage("OnHeroEvolveRes", obj, SendMessageOptions.DontRequireReceiver);
        }
    }

    IEnumerator Bofangdonghua()
    {
        var wing = m_data.wing;
        // With a wing config the model uses the config's wing model name; otherwise the wing
        // number itself is passed as text.
        WingItemConfig pcfg = ConfigManager.GetConfig<WingItemConfig>(wing.ToString());
        if (pcfg != null)
        {
            yield return StartCoroutine(ShowAvatar(m_data.ModelName, pcfg.Model, m_data.God_general_id));
        }
        else
        {
            yield return StartCoroutine(ShowAvatar(m_data.ModelName, m_data.wing.ToString(), m_data.God_general_id));
        }
        StartCoroutine(PlayWinAnim());
    }

    private void Jiesuan(HeroRes obj)
    {
        // Gains are the server's new values minus the base labels, which still hold plain
        // integers; a gain of 1 or less is passed on as "0", e.g. base HP 800 and new 950 gives
        // 150.
        int hp = obj.general.hp_max - int.Parse(Lab_hp1.text);
        int atk = obj.general.attack_max - int.Parse(Lab_atk1.text);
        int def = obj.general.defense - int.Parse(Lab_def1.text);
        double dge = obj.general.dodge - int.Parse(Lab_dge1.text);
        double crit = obj.general.crit - int.Parse(Lab_crt1.text);
        double hit = obj.general.agile - int.Parse(Lab_hit1.text);

        float waittime = 0;
        // Each stat gets a Fuzi call either way, 0.5 s after the previous one, so all six are
        // queued from 0.5 s to 3.0 s.
        if (hp > 1)
        {
            waittime += 0.5f;
            StartCoroutine(Fuzi(waittime, "[FFFF00]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_55") + "[-]" + "[00FF00]" + "+" + "[-]", hp.ToString()));
        }
        else
        {
            waittime += 0.5f;
            StartCoroutine(Fuzi(waittime, "[FFFF00]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_56") + "[-]" + "[00FF00]" + "+" + "[-]", "0"));
        }
        if (atk > 1)
        {
            waittime += 0.5f;
            StartCoroutine(Fuzi(waittime, "[FFFF00]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_57") + "[-]" + "[00FF00]" + "+" + "[-]", atk.ToString()));
        }
        else
        {
            waittime += 0.5f;
            StartCoroutine(Fuzi(waittime, "[FFFF00]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_58") + "[-]" + "[00FF00]" + "+" + "[-]", "0"));
        }
        if (def > 1)
        {
            waittime += 0.5f;
            StartCoroutine(Fuzi(waittime, "[FFFF00]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_59") + "[-]" + "[00FF00]" + "+" + "[-]", def.ToString()));
        }
        else
        {
            waittime += 0.5f;
            StartCoroutine(Fuzi(waittime, "[FFFF00]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_60") + "[-]" + "[00FF00]" + "+" + "[-]", "0"));
        }
        if ((int)dge > 1)
        {
            waittime += 0.5f;
            StartCoroutine(Fuzi(waittime, "[FFFF00]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_61") + "[-]" + "[00FF00]" + "+" + "[-]", ((int)dge).ToString()));
        }
        else
        {
            waittime += 0.5f;
            StartCoroutine(Fuzi(waittime, "[FFFF00]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_62") + "[-]" + "[00FF00]" + "+" + "[-]", "0"));
        }
        if ((int)crit > 1)
        {
            waittime += 0.5f;
            StartCoroutine(Fuzi(waittime, "[FFFF00]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_63") + "[-]" + "[00FF00]" + "+" + "[-]", ((int)crit).ToString()));
        }
        else
        {
            waittime += 0.5f;
            StartCoroutine(Fuzi(waittime, "[FFFF00]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_64") + "[-]" + "[00FF00]" + "+" + "[-]", "0"));
        }
        if ((int)hit > 1)
        {
            waittime += 0.5f;
            StartCoroutine(Fuzi(waittime, "[FFFF00]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_65") + "[-]" + "[00FF00]" + "+" + "[-]", ((int)hit).ToString()));
        }
        else
        {
            waittime += 0.5f;
            StartCoroutine(Fuzi(waittime, "[FFFF00]" + LocalizationManager.Instance.GATData.Get("HeroPanel.cs_66") + "[-]" + "[00FF00]" + "+" + "[-]", "0"));
        }
    }

    private void EvolveEffect()
    {
        for (int i = 0; i < 6; i++)
        {
            Hv_Texiao[i].gameObject.SetActive(true);
            // Each overlay takes the sprite of the slot at the same index.
            Hv_Texiao[i].GetComponent<UISprite>().spriteName = Hv_equip[i].Spr_equip.spriteName;
        }
    }

    #region 战法

    public UISprite Btn_bingfa;
    public void OnClickBingfa(GameObject sender)
    {
        // Opens only at role level 25 or more, matching the bingfa lock in ShowData.
        if (CheckBingfaBtn())
        {
            // The hero is stored before the warcraft screen opens so that screen can read it.
            CacheData.CurrentWarcraftRedHeroData = m_data;
            var gameUI = AppRoot.GetInstance<GameUIManager>();
            gameUI.ShowWarcraftMain();
        }
    }
    #endregion

    #region 翅膀
    public UISprite Btn_wing;
    public void OnWingClick(GameObject sender)
    {
        EnterWingSystem();
    }

    /// <summary>
    /// The wing screen opens with this hero only when IsWingOpen allows it.
    /// </summary>
    private void EnterWingSystem()
    {
        if (IsWingOpen())
        {
            var gameUI = AppRoot.GetInstance<GameUIManager>();
            gameUI.ShowWingMain(Data, false);
        }
    }

    private bool IsWingOpen()
    {
        // Wings unlock at hero level 30, the same level that gates the divine weapon tab and wing
        // stat bonuses.
        return Data.Data.Level >= 30;
    }

    #endregion
    #region 宝石

    public void OnGemClick(GameObject sender)
    {
        // Set before the screen shows: with the bag already loaded it reads the hero at once.
        CacheData.CurrentWarcraftRedHeroData = m_data;
        var gameUI = AppRoot.GetInstance<GameUIManager>();
        gameUI.ShowGemMainUI();
    }

    #endregion
    #endregion

    public void ControlModel(bool bo)//关闭模型，保已有模型
    {
        Avatar.gameObject.SetActive(bo);
        // Re-enabling the model restarts its idle animation.
        if (bo)
        {
            Avatar.PlayAni(EmAnimation.Idle12);
        }
    }

    public void OnReactive()
    {

    }


    internal void OnRotatePlayerClick(GameObject sender)
    {
        // Nothing plays when there is no hero or its sound config is missing.
        if (m_data == null)
        {
            return;
        }
        SoundConfigItem sfgItem = ConfigManager.GetConfig<SoundConfigItem>(m_data.Sound);
        if (sfgItem == null)
        {
            return;
        }
        // The sound's Prepare entry names the clip to load.
        StartCoroutine(LoadSound(sfgItem.Prepare));
    }

    /// <summary>
    /// The first loaded clip is kept and played on later clicks without loading again.
    /// </summary>
    AudioClip m_curclip = null;
    IEnumerator LoadSound(string prepare)
    {
         // Without an AudioSource on this object the coroutine ends before loading or animating.
         var source = GetComponent<AudioSource>();
        if(source == null)
        {
            yield break;
        }
        if (m_curclip == null)
        {
            // The clip is loaded through Loader with ConfigManager.ResKey; when loading yields no
            // clip the sound is skipped but the animation still plays.
            var loader = new Loader(prepare, EmResType.Sound, 9999f, ConfigManager.ResKey);
            yield return StartCoroutine(loader.Load());
            m_curclip = loader.GetContent<AudioClip>();
        }
        if (m_curclip != null)
        {
            GetComponent<AudioSource>().clip = m_curclip;
            GetComponent<AudioSource>().Play();
        }
        // The victory animation plays after the sound starts.
        yield return StartCoroutine(PlayWinAnim());
    }

    private void OnClickGodBtn()
    {
        // Opens the god screen for the hero currently held in Data.
        var gameUI = AppRoot.GetInstance<GameUIManager>();
        gameUI.ShowGodUI(Data);
    }
}
