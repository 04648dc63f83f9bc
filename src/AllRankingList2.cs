/*
 * Runs a ranking popup with three tabs, zg, pvp and league, numbered 0 to 2 in enum order and
 * stepped through with left and right buttons. Show stores the entry type and calls Init, which
 * resets paging, picks the starting tab and starts InitPrefab. InitPrefab fetches data through
 * NetworkManager, and a per-tab callback passes it to M_RkPanel. Bool_First stops a tab from
 * loading twice, and isQingqiu blocks tab switches while a request is waiting. A separate LB
 * ranking list is cached in PlayerData, with its fetch time kept in LocalStoreData.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AllRankingList2 : PopUIPanel
{
    /// <summary>
    /// The cast to int gives 0, 1 or 2, which indexes Bool_First and is passed to the sub-widgets
    /// and SetBtnShow.
    /// </summary>
    enum EnumRanking
    {
        zg, pvp, league
    }

    /// <summary>
    /// Indexed by tab number and needs at least three elements; a response callback sets its entry,
    /// after which InitPrefab returns at once for that tab.
    /// </summary>
    public bool[] Bool_First;
    public RkPanel M_RkPanel;
    public RkTitle M_RkTitle;
    public RkTop M_RkTop;
    /// <summary>
    /// [0] is the left button and [1] the right; SetBtnShow hides the left one on tab 0 and the
    /// right one on tab 2.
    /// </summary>
    public GameObject[] Btn_leftRight;

    /// <summary>
    /// Holds the page numbers already requested; the value stored is always 0.
    /// </summary>
    public Dictionary<int, int> dict_pvp;
    public int nextPage_PvP;
    public Dictionary<int, int> dict_league;
    public int nextPage_league;

    private NetworkManager m_net;
    /// <summary>
    /// True while InitPrefab waits on a request; OnClickFanye ignores clicks while it is set.
    /// </summary>
    private bool isQingqiu = false;
    private EnumRanking m_Enum;
    /// <summary>
    /// "0" opens on tab 0 and closes to the pvp scene; "jjc" closes back to the jjc main screen;
    /// any other value opens on tab 1.
    /// </summary>
    private string m_type;
    internal override void Awake() {
        base.Awake ();
    }

    public void Show(string type)
    {
        m_type = type;
        Init();
    }
    private void Init()
    {
        dict_league = new Dictionary<int, int>();
        dict_pvp = new Dictionary<int, int>();
        nextPage_PvP = 1;
        nextPage_league = 0;
        m_net = AppRoot.GetInstance<NetworkManager>();
        // Only type "0" sets up the top, title, panel and buttons here; the other branch starts
        // loading tab 1 and calls showReward by name through Invoke after 0.5 s, so renaming that
        // method silently stops the call.
        if (m_type == "0")
        {
            m_Enum = EnumRanking.zg;
            showReward();
            M_RkTop.Init(0);
            M_RkTitle.Init(0);
            M_RkPanel.Init(0);
            M_RkPanel.SetUiDrag(0);
            M_RkPanel.OnCliickfl(gameObject);
            SetBtnShow(0);
            StartCoroutine(InitPrefab(0));
        }
        else
        {
            m_Enum = EnumRanking.pvp;
            Invoke("showReward", 0.5f);
            StartCoroutine(InitPrefab(1));
        }
        // The stored fetch time is compared with now; a gap above 60*15 (stored 1000, now 2000
        // gives 1000 > 900) clears the cache so it is fetched again.
        if (LocalStoreData.SLBRanking.HasKey("LBRanking"))
        {
            int nowtime = MathHelp.ConvertDateTimeInt(System.DateTime.Now);
            int offtime = nowtime - int.Parse(LocalStoreData.SLBRanking.GetString("LBRanking"));
            if (offtime > 60 * 15)
            {
                PlayerData.AppLBRankingData = null;
            }
        }
        // Both paths end in OnGetLBRankingRes, which fills the list.
        if (PlayerData.AppLBRankingData == null)
        {
            StartCoroutine(m_net.GetLBRanking(OnGetLBRankingRes));
        }
        else
        {
            OnGetLBRankingRes(PlayerData.AppLBRankingData);
        }
    }

    public override void OnUIShow(object[] args)
    {
        base.OnUIShow(args);
    }

    protected override void OnClose()
    {
        if(m_type == "jjc")
        {
            GameUIManager uiMgr = AppRoot.GetInstance<GameUIManager>();
            uiMgr.ShowJjcMain();
            base.OnClose();
        }
        else if(m_type == "0")
        {
            GameUIManager.Show(EmMainUIBtnFuncType.ToPvPScene);
        }
        else
        {
            ShowMainUI();
            base.OnClose();
        }
    }
    private void showReward()
    {
        M_RkPanel.InitReward();
    }
    /// <summary>
    /// A sender named "btn_left" steps one tab down and any other sender steps one tab up; at
    /// either end it returns with nothing changed. Example: on pvp, right gives league, so num is
    /// 2.
    /// </summary>
    public void OnClickFanye(GameObject sender)
    {
        if (isQingqiu)
        {
            return;
        }
        if (sender.name == "btn_left")
        {
            if (m_Enum == EnumRanking.zg)
            {
                return;
            }
            else if (m_Enum == EnumRanking.pvp)
            {
                m_Enum = EnumRanking.zg;
            }
            else if (m_Enum == EnumRanking.league)
            {
                m_Enum = EnumRanking.pvp;
            }
            Debug.Log("left");
        }
        else
        {
            if (m_Enum == EnumRanking.league)
            {
                return;
            }
            else if (m_Enum == EnumRanking.pvp)
            {
                m_Enum = EnumRanking.league;
            }
            else if (m_Enum == EnumRanking.zg)
            {
                m_Enum = EnumRanking.pvp;
            }
            Debug.Log("right");
        }
        int num = (int)m_Enum;
        M_RkPanel.Show(num);
        M_RkTitle.Show(num);
        M_RkTop.Show(num);
        SetBtnShow(num);
        StartCoroutine(InitPrefab(num));
    }
    /// <summary>
    /// Tab 0 reads PlayerData.AppRankingZGData first, tab 1 records nextPage_PvP in dict_pvp before
    /// requesting so the same page is not asked for twice, and tab 2 checks dict_league; every exit
    /// after the Bool_First check clears isQingqiu.
    /// </summary>
    public IEnumerator InitPrefab(int num, int yeshu = 0)
    {
        if (Bool_First[num])
        {
            yield break;
        }
        isQingqiu = true;
        if (num == 0)
        {
            if (PlayerData.AppRankingZGData == null)
            {
                // Yielding on the nested coroutine waits for the request to finish, and the
                // callback runs inside it before isQingqiu is cleared.
                yield return StartCoroutine(m_net.GetRankingList(OnGetRankingListRes));
            }
            else
            {
                OnGetRankingListRes(PlayerData.AppRankingZGData);
                isQingqiu = false;
                yield break;
            }
        }
        else if (num == 1)
        {
            if (!dict_pvp.ContainsKey(nextPage_PvP))
            {
                dict_pvp.Add(nextPage_PvP, 0);
                yield return StartCoroutine(m_net.AthleticRank2(OnAthleticRankRes, nextPage_PvP));
            }
            else
            {
                isQingqiu = false;
                yield break;
            }
        }
        else
        {
            if (!dict_league.ContainsKey(nextPage_league))
            {
                yield return StartCoroutine(m_net.GetLeagueRanking(OnGetLeagueRankingRes, nextPage_league));
            }
            else
            {
                isQingqiu = false;
                yield break;
            }
        }
        isQingqiu = false;
    }
    private void OnGetRankingListRes(RankingListRes obj)
    {
        if (PlayerData.AppRankingZGData == null)
        {
            PlayerData.AppRankingZGData = obj;
        }
        Bool_First[0] = true;
        M_RkPanel.AddPrefabRongyu(obj);
    }
    /// <summary>
    /// Incrementing the page makes the next request ask for the following page.
    /// </summary>
    public void OnAthleticRankRes(PvpPm2 obj)
    {
        Bool_First[1] = true;
        nextPage_PvP++;
        M_RkPanel.AddPrefabPvp(obj);
    }
    private void OnGetLeagueRankingRes(RankingLeagueRes obj)
    {
        Bool_First[2] = true;
        nextPage_league++;
        M_RkPanel.AddPrefabLeague(obj);
    }

    private void SetBtnShow(int num)
    {
        if (num == 0)
        {
            Btn_leftRight[0].SetActive(false);
            Btn_leftRight[1].SetActive(true);
        }
        else if (num == 1)
        {
            Btn_leftRight[0].SetActive(true);
            Btn_leftRight[1].SetActive(true);
        }
        else
        {
            Btn_leftRight[0].SetActive(true);
            Btn_leftRight[1].SetActive(false);
        }
    }
    /// <summary>
    /// Pressing F fetches the LB list again and adds it to the panel; the cache and timestamp stay
    /// as they are, because they are already set.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.F))
        {
            StartCoroutine(m_net.GetLBRanking(OnGetLBRankingRes));
        }
    }
    /// <summary>
    /// The timestamp is written only when the cache is filled, so the 15-minute age counts from the
    /// first fetch and not from cached replays.
    /// </summary>
    public void OnGetLBRankingRes(LBRankingRes obj)
    {
        if (PlayerData.AppLBRankingData == null)
        {
            LocalStoreData.SLBRanking.SetString("LBRanking", MathHelp.ConvertDateTimeInt(System.DateTime.Now).ToString());
            PlayerData.AppLBRankingData = obj;
        }
        M_RkPanel.AddPrefabJtz(obj);
    }

}
