/*
 * Runs a tabbed friends screen: a friend list, random suggestions, search by name, a hire (employ)
 * tab and a QQ tab, plus a list of energy received from friends. Tab checkboxes call
 * OnOperationSelect, which sets m_ftype, starts that tab's fetch and then calls ShowPanel to
 * switch the visible sub-panels. Each fetch runs as a NetworkManager coroutine or reuses results
 * held in the shared CacheData; the callback stores the result in CacheData and clones a row
 * prefab into a grid for each entry. The suggestion and search callbacks check candidates against
 * CacheData.FriendUidDatas.list, which OnGetFriendRes fills. FriendSendMsg is a small message type
 * that returns fixed cmd and code values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Row prefabs (FindControl, ListControl, EmployControl, EnergyControl, QQControl) are set in the
/// inspector and cloned into the grids, so each list shows one live copy per entry.
/// </summary>
public class FriendFindPanel : PopUIPanel {
    public GameObject FindControl;
    public GameObject ListControl;
    public GameObject EmployControl;
    public GameObject EnergyControl;
    public GameObject QQControl;
    public UIGrid QQFriendGrid;

    public GameObject QQFr;
    public FriendUIGrid m_friendGrid;
    private UIGrid m_randFriendGrid;
    public UIGrid m_employGrid;
    private UIGrid m_energyGrid;
    public GameObject QqFoodControl;
    public GameObject QqFoodList;

    private GameObject m_friend;
    private GameObject m_randfriend;
    private GameObject m_searchpanel;
    public GameObject m_employpanel;
    private GameObject m_energypanel;
    public GameObject Myinfo;

    private UILabel m_iptname;
    private RandFriendUI m_searchres;
    /// <summary>
    /// Number of employ rows created so far; CreateEmployUi stops at four, and only that method
    /// changes this field.
    /// </summary>
    private int m_i;
    /// <summary>
    /// Uids from the last send-energy response; AddFriendControl passes false for the energy button
    /// of any friend listed here.
    /// </summary>
    private List<string> m_sendEnergyList;
    public UILabel GetEngryTip;
    private CacheData m_cacheData;
    public UILabel Name;
    private bool m_dejagetqq;
    private int m_times;
    private bool socialKey = false;

    public GameObject Info;
    public UISprite[] BrtSpr;
    private bool m_bool;
    private GetTenCentFriendsInfoRes m_tenCentFriendsInfoRes;
    private QQVipRes m_data;
    public UISprite Title;
    public UISprite[] MyInfoBrt;
    /// <summary>
    /// The current tab; OnFrushLstBtnClick does nothing unless this is Rand.
    /// </summary>
    private PanelType m_ftype;
    private bool friend;
    private bool search;
    private bool employ;
    private bool QQ;
    public GameObject[] BrtS;
    public GameObject Mask;
    public GameObject Employ;

    /// <summary>
    /// Resolves sub-panels by hierarchy path, so these paths must match the prefab: Transform.Find
    /// returns null for a wrong path and the .gameObject access then throws.
    /// </summary>
    internal override void Awake() {
        base.Awake();
        m_cacheData = AppRoot.GetInstance<CacheData>();
        m_randFriendGrid = ObjectHelp.GetChildComponent<UIGrid>(gameObject, "obj/anim/Panel/randfriendlist/panel/grid");
        m_energyGrid = ObjectHelp.GetChildComponent<UIGrid>(gameObject, "obj/anim/friendlist2/panel/grid");
        m_friend = gameObject.transform.FindChild("obj/anim/friendlist").gameObject;
        m_randfriend = gameObject.transform.FindChild("obj/anim/Panel/randfriendlist").gameObject;
        m_searchpanel = transform.Find("obj/anim/friendsearch").gameObject;
        m_energypanel = transform.Find("obj/anim/friendlist2").gameObject;
        m_iptname = ObjectHelp.GetChildComponent<UILabel>(m_searchpanel, "iptname");
        m_searchres = ObjectHelp.GetChildComponent<RandFriendUI>(m_searchpanel, "con");
        Name.text = PlayerData.Name;
    }

    protected override System.Collections.IEnumerator OnWaitStart() {
        // Waits for the hero data before asking for the energy list, so OnGetEnergy can add energy
        // to PlayerData once it has loaded.
        yield return StartCoroutine(PlayerData.WaitGetHero());

        FrushGetEnergyList();
    }

    /// <summary>
    /// Stores the response and pads to four slots with empty rows; for example one employ leaves
    /// nullCount at 3, giving one filled row and three empty ones.
    /// </summary>
    private void InitEmployGrid(EmployRes eRes) {
        m_cacheData.EmployDatas = eRes;
        int nullCount = 4;
        foreach (EmployData employData in eRes.employs) {
            nullCount -= 1;
            CreateEmployUi(employData);
        }
        for (int i = 0; i != nullCount; ++i) {
            CreateEmployUi(null);
        }
    }

    [SerializeField]
    private List<FriendUI> friendUILst = new List<FriendUI>();
    [SerializeField]
    private List<EmployUI> employUILst = new List<EmployUI>();
    private readonly ChatMessage m_panle = new ChatMessage();
    private readonly Dictionary<string, string> m_qqfood = new Dictionary<string, string>();
    private bool rand = true;

    /// <summary>
    /// Guards on m_i, so this panel instance creates at most four employ rows in total across all
    /// calls.
    /// </summary>
    private void CreateEmployUi(EmployData edata) {
        if (m_i > 3) {
            return;
        }

        GameObject data = Instantiate(EmployControl);
        data.transform.parent = m_employGrid.transform;
        data.transform.localPosition = new Vector3(0, 0, -2);
        data.transform.localScale = Vector3.one;
        m_employGrid.Reposition();
        EmployUI ui = data.GetComponent<EmployUI>();
        ui.SetEmployUI(gameObject);
        employUILst.Add(ui);
        if (edata != null) {
            // Finds the player's hero whose general id matches the employ entry; if none matches,
            // the row stays in employUILst but shows no data.
            var pd = PlayerData.RedHeros.FirstOrDefault(playerdata => playerdata.BattleData.GeneralID == edata.general_id);
            if (pd != null) {
                ui.SetData(pd.ModelData.ID, edata.money, edata.count, pd);
                ui.SetImgActive(true);
            }
        }
        m_i++;
    }

    /// <summary>
    /// Always removes child 0, because DestroyImmediate detaches at once and the rest shift down;
    /// the count is read before the loop so each original child is removed once.
    /// </summary>
    public void ClearLstData(FriendUIGrid grid) {
        int count = grid.transform.childCount;
        for (int i = 0; i < count; i++) {
            Transform t = grid.transform.GetChild(0);
            DestroyImmediate(t.gameObject);
        }
    }

    /// <summary>
    /// Same removal as the FriendUIGrid overload, for plain UIGrids such as the random-friend grid.
    /// </summary>
    private void ClearLstData(UIGrid grid) {
        int count = grid.transform.childCount;
        for (int i = 0; i < count; i++) {
            Transform t = grid.transform.GetChild(0);
            DestroyImmediate(t.gameObject);
        }
    }
    public NetworkManager Network {
        // Looks up the NetworkManager on first use and reuses it afterwards.
        get { return m_net ?? (m_net = AppRoot.GetInstance<NetworkManager>()); }
    }
    /// <summary>
    /// Always adds a row, but fills it only when the uid is not already a friend;
    /// OnGetRandFriendRes already filters out friends before calling this.
    /// </summary>
    private void AddRandFriendControl(FriendBaseData rfd)

    {
        var data = Instantiate(FindControl);
        data.transform.parent = m_randFriendGrid.transform;
        data.transform.localPosition = new Vector3(0, 0, -2);
        data.transform.localScale = Vector3.one;
        RandFriendUI ui = data.GetComponent<RandFriendUI>();
        if (!m_cacheData.FriendUidDatas.list.Contains(rfd.uid)) {
            ui.SetRandFriend(rfd.r_name, rfd.level, rfd.fight_power, rfd.uid, rfd.sex, rfd.god_general_id);
        }

        m_randFriendGrid.Reposition();
    }

    private void AddFriendControl(FriendBaseData rfd) {
        // Caches the friend's data by uid, so a later refresh can build this row from FriendDatas
        // without asking the server again.
        if (!m_cacheData.FriendDatas.ContainsKey(rfd.uid)) {
            m_cacheData.FriendDatas.Add(rfd.uid, rfd);
        }

        var data = Instantiate(ListControl);
        data.transform.parent = m_friendGrid.transform;
        data.transform.localPosition = new Vector3(0, 0, -2);
        data.transform.localScale = Vector3.one;
        m_friendGrid.Reposition();
        FriendUI ui = data.GetComponent<FriendUI>();
        EmployUI m_eui = data.GetComponent<EmployUI>();
        bool enerybtnball = true;
        // A friend who already got energy (their uid is in m_sendEnergyList) gets enerybtnball
        // false, so the row's energy button is off.
        if ((m_sendEnergyList != null) && (m_sendEnergyList.Count > 0)) {
            foreach (string uid in m_sendEnergyList) {
                if (uid == rfd.uid) {
                    enerybtnball = false;
                }
            }
        }
        ui.SetFriendUI(rfd.r_name, rfd.level, rfd.uid, rfd.sex, enerybtnball, gameObject, rfd.maxCpid, rfd.cp_star, rfd.league_name, rfd.god_general_id);
        
        // m_panle is overwritten on each call, so it ends up holding the uid and sex of the last
        // row added.
        m_panle.uid = rfd.uid;
        m_panle.sex = rfd.sex;
        friendUILst.Add(ui);
        
    }
    private void OnGetEnergy(EnergyList obj) {
        // With a null list it returns at once, so neither PlayerData nor the red point is updated.
        if (obj.list == null) {
            return;
        }
        PlayerData.AddFriendEnergy(obj);
        RedPointManager redPointManager = AppRoot.GetInstance<RedPointManager>();
        redPointManager.CheckFriendRed();
        // Shows the tip container and one row per entry only when there are entries; an empty list
        // leaves the tip container as it was.
        if (obj.list.Count > 0) {
        ((GetEngryTip).transform.parent).gameObject.SetActive(true);
            foreach (var item in obj.list) {
                GameObject data = Instantiate(EnergyControl);
                data.transform.parent = m_energyGrid.transform;
                data.transform.localPosition = new Vector3(0, 0, 0);
                data.transform.localScale = Vector3.one;
                m_energyGrid.Reposition();
                EnergyListUI ui = data.GetComponent<EnergyListUI>();
                // Hands the row its grid and this panel so the row can later remove itself through
                // CheckFood.
                ui.SetEnergyData(item.Value.name, item.Key, m_energyGrid, this, item.Value.sex);
            }
            return;
        }
    }
    private void FrushGetEnergyList() {
        StartCoroutine(Network.GetEnergyList(OnGetEnergy));
    }

    //  发送json请求部分--开始
    private void FrushSendEnergyList() {
        m_bool = false;
        StartCoroutine(Network.GetSendEnergyList(OnGetSendEnergy));
    }

    /// <summary>
    /// A null response is ignored, and the friend list is not rebuilt.
    /// </summary>
    private void OnGetSendEnergy(FriendRes obj) {
        if (obj != null) {
            m_cacheData.FriendSendEngrys = obj;
            if (obj.logs != null) {
                List<string> t_lt = obj.logs.Keys.ToList();
                // SendFoodTime is set to the number of keys in the log.
                m_cacheData.SendFoodTime = t_lt.Count;
            }
            m_sendEnergyList = obj.list;
            FrushFriendLst();
        }
    }

    /// <summary>
    /// Clears the grid, then reuses the cached uid list if there is one; the server is asked only
    /// while that list is null.
    /// </summary>
    public void FrushFriendLst() {
        ClearLstData(m_friendGrid);
        if (m_cacheData.FriendUidDatas.list == null) {
            StartCoroutine(Network.GetFriendList(OnGetFriendRes));
        } else {
            OnGetFriendRes(m_cacheData.FriendUidDatas);
        }
    }

    /// <summary>
    /// Rows for uids already in FriendDatas are added at once and the rest are fetched; for
    /// example, with list [a,b,c] and only b cached, b appears now and a and c appear when their
    /// data arrives.
    /// </summary>
    private void OnGetFriendRes(FriendRes obj) {
        m_cacheData.FriendUidDatas = obj;
        ObjectHelp.GetChildComponent<UIPanel>(m_friend, "panel").alpha = 1f;
        friendUILst.Clear();
        if (m_cacheData.FriendDatas.Count > 0) {
            var uidLst = new List<string>();
            foreach (string uid in obj.list) {
                if (m_cacheData.FriendDatas.ContainsKey(uid)) {
                    AddFriendControl(m_cacheData.FriendDatas[uid]);
                } else {
                    uidLst.Add(uid);
                }
            }
            GetFriendData(uidLst);
        } else {
            GetFriendData(obj.list);
        }
    }

    /// <summary>
    /// Joins uids into comma-separated batches for GetFriendMsg. i is counted up before the check,
    /// so for twelve uids the requests carry uids 1–5, then 6–11, then 12. An empty sequence sends
    /// nothing.
    /// </summary>
    private void GetFriendData(IEnumerable<string> uidLst) {
        var t_s = string.Empty;
        int i = 0;

        foreach (var uid in uidLst) {
            i++;
            if (i >= 6) {
                StartCoroutine(Network.GetFriendMsg(t_s, OnGetFriendInfo));
                i = 0;
                t_s = string.Empty;
            }
            if (!string.IsNullOrEmpty(t_s)) {
                t_s += ",";
            }
            t_s += uid;
        }
        if (!string.IsNullOrEmpty(t_s) && i < 6) {
            StartCoroutine(Network.GetFriendMsg(t_s, OnGetFriendInfo));
        }
    }

    /// <summary>
    /// Each returned role becomes a row through AddFriendControl, which also caches it.
    /// </summary>
    private void OnGetFriendInfo(FriendMsg obj) {
        foreach (KeyValuePair<string, FriendInfo> item in obj.msgs) {
            AddFriendControl(item.Value.role);
        }
    }

    //  发送json请求部分--完毕
    internal void OnFrushLstBtnClick() {
        if (m_ftype == PanelType.Rand) {
            ClearLstData(m_randFriendGrid);
            StartCoroutine(Network.GetRandFriend(OnGetRandFriendRes));
        }
    }

    /// <summary>
    /// Reuses cached suggestions when users is non-null; otherwise asks the server.
    /// </summary>
    private void FrushRandFriendlst() {
        ClearLstData(m_randFriendGrid);
        if (m_cacheData.RandFriendDatas.users == null) {
            StartCoroutine(Network.GetRandFriend(OnGetRandFriendRes));
        } else {
            OnGetRandFriendRes(m_cacheData.RandFriendDatas);
        }
    }

    /// <summary>
    /// Stores the whole response, then adds rows only for users not already in the friend uid list.
    /// </summary>
    private void OnGetRandFriendRes(RandFriendRes obj) {
        m_cacheData.RandFriendDatas = obj;        
        foreach (FriendBaseData frienddate in obj.users) {
            if (!m_cacheData.FriendUidDatas.list.Contains(frienddate.uid)) {
                AddRandFriendControl(frienddate);
            }
        }
    }

    private void TestFriendInfo() {
    }

    /// <summary>
    /// Fills m_data with a fixed QQVipRes holding a set dictionary of entries; no server call is
    /// made.
    /// </summary>
    private void Data() {
        m_data = new QQVipRes();
        m_data.vip = new Dictionary<string, int>();
        m_data.vip.Add("21", 2);
        m_data.vip.Add("2", 2);
        m_data.vip.Add("8", 0);
        m_data.vip.Add("1", 1);
        m_data.vip.Add("43", 1);
        m_data.vip.Add("53", 2);
    }
    //
    public GameObject[] Gb_qqBtn_shareBtn;

    /// <summary>
    /// socialKey is true only when every link in the login-info chain is non-null and social equals
    /// 1; otherwise both share buttons are hidden.
    /// </summary>
    public override void OnUIShow(object[] args) {
        socialKey = false;
        if (CacheData.Tencent_Logininfo != null && CacheData.Tencent_Logininfo.Server != null && CacheData.Tencent_Logininfo.Server.play_switch != null && CacheData.Tencent_Logininfo.Server.play_switch.social == 1) {
            socialKey = true;
        }

        if (!socialKey) {
            Gb_qqBtn_shareBtn[0].SetActive(false);
            Gb_qqBtn_shareBtn[1].SetActive(false);
        }
        RedPointManager redPointManager = AppRoot.GetInstance<RedPointManager>();

        base.OnUIShow(args);
    }

    /// <summary>
    /// Sets employs to null so the next FrushEmploylst reloads hire data from the server instead of
    /// the cache.
    /// </summary>
    protected override void OnClose() {
        ShowMainUI();
        RedPointManager redPointManager = AppRoot.GetInstance<RedPointManager>();
        redPointManager.CheckFriendRed();
        if (m_cacheData.EmployDatas.employs != null) {
            m_cacheData.EmployDatas.employs.Clear();
            m_cacheData.EmployDatas.employs = null;
        }
        base.OnClose();
    }
    private NetworkManager m_net;

    /// <summary>
    /// Asks the server when employs is null (first open or after OnClose); otherwise rebuilds from
    /// the cache.
    /// </summary>
    private void FrushEmploylst()

    {
        if (m_cacheData.EmployDatas.employs == null) {
            StartCoroutine(Network.GetRegisterEmploy(InitEmployGrid));
        } else {
            InitEmployGrid(m_cacheData.EmployDatas);
        }
    }

    /// <summary>
    /// Opens the role-select overlay behind the mask, bound to the clicked employ row, and marks
    /// that row as selected.
    /// </summary>
    public void ShowEmploy(EmployUI eui, GameObject o) {
        EmployRoleUI selrole = Employ.GetComponent<EmployRoleUI>();
        Mask.SetActive(true);
        Employ.gameObject.SetActive(true);
        selrole.SetEui(eui);
        OnEmployClick(o);
    }

    /// <summary>
    /// Clears every row's selection, then selects the one whose GameObject is obj; if none matches,
    /// nothing stays selected.
    /// </summary>
    private void OnEmployClick(GameObject obj) {
        int i = 0;
        foreach (var ui in employUILst) {
            i++;
            ui.SetSelect(false);
            if (ui.gameObject == obj) {
                ui.SetSelect(true);
            }
        }
        m_employGrid.Reposition();
    }
    #region 友情物品栏自动清除
    /// <summary>
    /// Removes one received-energy row if given, then hides the tip container once the grid has no
    /// children left.
    /// </summary>
    public void CheckFood(GameObject obj = null) {
        if (obj != null) {
            Destroy(obj);

            m_energyGrid.Reposition();
        }
        int count = m_energyGrid.transform.childCount;
        if (count < 1) {
            GetEngryTip.transform.parent.gameObject.SetActive(false);//没有可接收的啦啦啦
        } 
    }
    /// <summary>
    /// 检测 传过来的标记该显示还是不显示
    /// </summary>
    public void Check_sprRedPoint() {
        // Shows the tip container while at least one energy row remains and hides it otherwise.
        GetEngryTip.transform.parent.gameObject.SetActive((m_energyGrid.transform.childCount >= 1));
    }

    #endregion
    #region public

    /// <summary>
    /// Search only opens its overlay and mask on top of the current tab; every other case switches
    /// the whole set of sub-panels. The friend selection index is reset and the search result card
    /// is hidden each time.
    /// </summary>
    private void ShowPanel(PanelType type) {
        m_friendGrid.index = 0;
        switch (type) {
        case PanelType.Friend:
            m_searchpanel.gameObject.SetActive(false);
            m_friend.gameObject.SetActive(true);
            m_randfriend.gameObject.SetActive(false);
            m_employpanel.gameObject.SetActive(false);
            m_energypanel.gameObject.SetActive(false);
            QQFr.SetActive(false);
            Myinfo.SetActive(true);
            MyInfoBrt [1].gameObject.SetActive(false);
            MyInfoBrt[0].gameObject.SetActive(true);
            Title.spriteName = "q26";
            break;
        case PanelType.Rand:
            m_searchpanel.gameObject.SetActive(false);
            m_friend.gameObject.SetActive(false);
            m_randfriend.gameObject.SetActive(true);
            m_employpanel.gameObject.SetActive(false);
            m_energypanel.gameObject.SetActive(false);
            Myinfo.SetActive(false);
            QQFr.SetActive(false);
            Title.spriteName = "2";
            break;
        case PanelType.Search:
            m_searchpanel.gameObject.SetActive(true);
            Mask.SetActive(true);
            break;
        case PanelType.Employ:
            m_searchpanel.gameObject.SetActive(false);
            m_friend.gameObject.SetActive(false);
            m_randfriend.gameObject.SetActive(false);
            m_employpanel.gameObject.SetActive(true);
            m_energypanel.gameObject.SetActive(false);
            QQFr.SetActive(false);
            Myinfo.SetActive(false);
            Title.spriteName = "111q";
            break;
        case PanelType.QQ:
            m_searchpanel.gameObject.SetActive(false);
            m_friend.gameObject.SetActive(false);
            m_randfriend.gameObject.SetActive(false);
            m_employpanel.gameObject.SetActive(false);
            m_energypanel.gameObject.SetActive(false);
            Myinfo.SetActive(false);
            QQFr.SetActive(true);
            break;
        default:
            // Any value outside the five PanelType members throws.
            throw new ArgumentOutOfRangeException("type");
        }
        m_searchres.gameObject.SetActive(false);
    }

    /// <summary>
    /// Reacts only to a checkbox becoming checked. The Friend, Rand and Employ tabs start loading;
    /// Search and QQ only switch views. An unknown checkbox name leaves m_ftype as it was, and
    /// ShowPanel shows that tab again.
    /// </summary>
    internal void OnOperationSelect(UICheckbox sender) {
        if (sender.isChecked) {
            switch (sender.name) {
            case "btn_1":
                QQ = false;
                m_ftype = PanelType.Friend;
                friend = true;
                rand = false;
                search = false;
                employ = false;
                FrushSendEnergyList();
                break;
            case "btn_2":
                QQ = false;
                m_ftype = PanelType.Rand;
                rand = true;
                friend = false;
                search = false;
                employ = false;
                FrushRandFriendlst();
                break;
            case "btn_3":
                QQ = false;
                m_ftype = PanelType.Search;
                search = true;
                rand = false;
                friend = false;
                employ = false;
                break;
            case "btn_4":
                QQ = false;
                employ = true;
                search = false;
                rand = false;
                friend = false;
                m_ftype = PanelType.Employ;
                FrushEmploylst();
                break;
            case "btn_qq":
                QQ = true;
                employ = false;
                search = false;
                rand = false;
                friend = false;
                m_ftype = PanelType.QQ;
                break;
            }
            ShowPanel(m_ftype);
        }
    }

    internal enum PanelType {
        Friend, Rand, Search, Employ, QQ,
    }
    #region 搜索

    /// <summary>
    /// Opens the search overlay without using the tab checkboxes.
    /// </summary>
    public void Search() {
        search = true;
        m_ftype = PanelType.Search;
        ShowPanel(m_ftype);
    }

    internal void OnSearchClick(GameObject sender) {
        string playername = m_iptname.text;
        // Sends the text typed in the name field; the reply goes to OnGetSearchInfo.
        StartCoroutine(Network.GetSearchFriendInfo(playername, OnGetSearchInfo));
    }

    /// <summary>
    /// A player who is not yet a friend is shown in the result card with BrtS[0]; an existing
    /// friend gets a localized message and BrtS[1] instead.
    /// </summary>
    private void OnGetSearchInfo(FriendSearchRes obj) {
        FriendBaseData t_fdate = obj.role;
        if (!m_cacheData.FriendUidDatas.list.Contains(t_fdate.uid)) {
            m_searchres.gameObject.SetActive(true);
            BrtS[0].SetActive(true);
            BrtS[1].SetActive(false);
            m_searchres.SetRandFriend(t_fdate.r_name, t_fdate.level, t_fdate.fight_power, t_fdate.uid, t_fdate.sex, t_fdate.god_general_id);
        }
        else  {
            AppRoot.GetInstance<GameUIManager>().ShowWord(string.Empty + LocalizationManager.Instance.GATData.Get("FriendFindPanel.cs_0"));
            BrtS[0].SetActive(false);
            BrtS[1].SetActive(true);

        }
    }

    /// <summary>
    /// Closes whichever overlays are open. Closing the search overlay also rebuilds the friend
    /// list, and CheckFood then updates the energy tip.
    /// </summary>
    public void OnBackClick() {
        Mask.SetActive(false);

        if (m_energypanel.gameObject.activeSelf) {
            m_energypanel.gameObject.SetActive(false);
        }


        if (m_searchpanel.gameObject.activeSelf) {
            FrushFriendLst();
            m_searchpanel.gameObject.SetActive(false);
        }

        if (Employ.gameObject.activeSelf) {
            Employ.gameObject.SetActive(false);
        }
        if (this.Info.activeSelf) {
            this.Info.SetActive(false);

        }

        if (QqFoodList.activeSelf) {
            QqFoodList.SetActive(false);
        }

        CheckFood();
    }

    #endregion 搜索

    #region 友情赠送

    /// <summary>
    /// Opens the received-energy list above the mask.
    /// </summary>
    private void OnEnergyClick() {
        Mask.SetActive(true);
        m_energypanel.gameObject.SetActive(true);
    }

    #endregion 友情赠送

    #region 好友列表点击

    /// <summary>
    /// index is the 1-based position of the selected row; for example, clicking the second row sets
    /// it to 2. Zero, as set by ShowPanel and deletion, means no row is selected.
    /// </summary>
    private void OnFriendClick(GameObject obj) {
        int i = 0;
        foreach (var ui in friendUILst) {
            i++;
            ui.SetSelect(false);
            if (ui.gameObject == obj) {
                m_friendGrid.index = i;
                ui.SetSelect(true);
            }
        }
        m_friendGrid.Reposition();
    }

    private void OnChatClick(GameObject obj) {
        // Closes this panel and returns to the main UI before opening the chat UI.
        OnClose();
        AppRoot.GetInstance<GameUIManager>().ShowInsUI<ChatPanel>("chatui", 100);
    }

    #endregion 好友列表点击

    /// <summary>
    /// Fills the detail view with the friend's data and this panel's GameObject, then shows it
    /// above the mask.
    /// </summary>
    public void ShowInfo(string name, int lv, int sex, string uid, GameObject obj, int maxCpid, int cpStar, string leagueName, int god_id) {
        FriendChildInfo fri = Info.GetComponent<FriendChildInfo>();
        fri.Show(name, lv, sex, gameObject, uid, obj, maxCpid, cpStar, leagueName, god_id);
        Mask.SetActive(true);
        Info.SetActive(true);
    }

    /// <summary>
    /// Removes the uid from the cached list at once, so the refresh in OnDeleteFrinendRes, which
    /// reads that cache, no longer shows the deleted friend.
    /// </summary>
    internal void OnDelFriendBtnClick(GameObject sender) {
        FriendUIControl fui = sender.GetComponent<FriendUIControl>();
        StartCoroutine(Network.DeleteFriend(fui.Uid, OnDeleteFrinendRes));
        for (int i = 0; i < this.m_cacheData.FriendUidDatas.list.Count; i++) {
            var t_s = m_cacheData.FriendUidDatas.list[i];
            if (t_s == fui.Uid) {
                this.m_cacheData.FriendUidDatas.list.Remove(t_s);
            }
        }

        m_friendGrid.index = 0;
        OnBackClick();
    }
    /// <summary>
    /// Rebuilds the friend list after the server answers the delete request.
    /// </summary>
    private void OnDeleteFrinendRes(GameResponseBase obj) {

        FrushFriendLst();
    }
    #endregion public

    /// <summary>
    /// QQ平台的人脉列表是此代码
    /// </summary>
    public void Test() {
        // Adds one QQControl row to the friend grid without giving it any data.
        GameObject data = Instantiate(QQControl);
        data.transform.parent = m_friendGrid.transform;

        data.transform.localPosition = new Vector3(0, 0, -2);
        data.transform.localScale = Vector3.one;
        m_friendGrid.Reposition();
    }
}

/// <summary>
/// Message with a fixed command id of 4; code always returns 0.
/// </summary>
public class FriendSendMsg : NetSendMsg {
    public override int cmd {
        get {
            return 4;
        }
    }

    public int code {
        get {
            return 0;
        }
    }
}
