/*
 * Drives a three-page ranking popup: page 1 lists leagues, page 2 lists players by rongyu points,
 * and page 3 is reached by paging forward. League rows arrive from NetworkManager one page at a
 * time. OnUIShow requests the first page, and Update requests later pages by scroll position;
 * dict_league records each requested page so none is fetched twice. OnGetLeagueRankingRes appends
 * the rows and advances NextPage_league. The rongyu list is fetched once, on the first move to
 * page 2, or taken from the PlayerData cache. Fanye switches pages by sliding the panels with
 * SpringPosition and moving titles, tops, bottoms, drag and colliders to the new Page_list.
 */
using UnityEngine;
using System.Collections.Generic;

public class AllRankingList : PopUIPanel
{
    /// <summary>
    /// Reward rows filled by showReward from index 0 upward; at most 26 of them are used.
    /// </summary>
    public RankRewardPM[] M_RewardPm;
    public UIGrid Grid_league;
    public UIGrid Grid_rongyu;
    /// <summary>
    /// Page roots indexed by Page_list; Fanye slides them, and the UIDragObject on the parents of
    /// entries 1 and 2 is switched per page.
    /// </summary>
    public GameObject[] M_AllPanel;
    /// <summary>
    /// M_Tops, M_buttoms and M_titles are indexed by Page_list, so each needs entries 1 through 3;
    /// index 0 is not touched by paging.
    /// </summary>
    public GameObject[] M_Tops;
    public GameObject[] M_buttoms;
    public UISprite[] M_titles;
    public GameObject M_Btn;
    public GameObject[] M_Btn_leftRight;
    public GameObject Perfab_league;
    public GameObject Perfab_rongyu;
    /// <summary>
    /// Colliders 0 to 2; after each page move only the one whose index equals Page_list is enabled.
    /// </summary>
    public BoxCollider[] M_boxs;
    UIPanel mypanel_uipanel;
    /// <summary>
    /// Last league response. Update reads its allCount only while NextPage_league is 1 or 2, and
    /// those values are reached only after OnGetLeagueRankingRes has stored a response.
    /// </summary>
    private RankingLeagueRes m_RankingLeagueRes;
    /// <summary>
    /// Current page, kept between 1 and 3 by Fanye.
    /// </summary>
    int Page_list;
    NetworkManager m_net;
    /// <summary>
    /// Next league page to request, starting at 0; -1 means no further pages are requested.
    /// </summary>
    int NextPage_league;
    /// <summary>
    /// League page numbers already requested, used as a set (values are unused); the entry is added
    /// before the request starts so a page is not fetched again while its response is pending.
    /// </summary>
    Dictionary<int, int> dict_league;
    /// <summary>
    /// Set to league in Awake and read in OnUIShow to choose which list to load.
    /// </summary>
    EnumRanking m_type;
    /// <summary>
    /// isClickedzhangong becomes true once the rongyu list has been loaded or its load started from
    /// Fanye; isClickedLeague becomes true once any league page has arrived.
    /// </summary>
    bool isClickedzhangong;
    bool isClickedLeague;
    enum EnumRanking
    {
        pvp,
        league,
        rongyu,
    }
    int int_rongyu;
    internal override void Awake()
    {
        // Paging state is set up before base.Awake, so it exists before any show.
        if (dict_league == null)
        {
            dict_league = new Dictionary<int,int>();
        }
        Page_list = 1;
        NextPage_league = 0;
        m_type = EnumRanking.league;
        m_net = AppRoot.GetInstance<NetworkManager>();
 

        base.Awake();
        // Invoke finds the method by name, so renaming showReward silently drops this call made
        // after 0.5 seconds.
        Invoke("showReward", 0.5f);
    }
    #region 公会排行
    /// <summary>
    /// Copies RankConfig items into M_RewardPm in order. The check after the increment breaks once
    /// index passes 25, so entries 0 to 25 (26 rows) are filled at most; with fewer items, only
    /// that many are filled.
    /// </summary>
    void showReward()
    {
        RankConfig rc = ConfigManager.GetConfigs<RankConfig>();
        int index = 0;
        foreach (RankConfigItem item in rc.Datas)
        {
            M_RewardPm[index].Show(item);
            index++;
            if (index > 25)
            {
                break;
            }
        }
    }
    

    /// <summary>
    /// Loads the list for m_type: rongyu data from the PlayerData cache or the network, or the next
    /// league page if one remains and has not been requested. A single show therefore fetches at
    /// most one league page.
    /// </summary>
    public override void OnUIShow(object[] args)
    {
        base.OnUIShow(args);
        if (m_type == EnumRanking.rongyu)
        {
            if (PlayerData.AppRankingZGData == null)
            {
                StartCoroutine(m_net.GetRankingList(OnGetRankingListRes));
            }
            else
            {
                OnGetRankingListRes(PlayerData.AppRankingZGData);
            }
        }
        else if (m_type == EnumRanking.league)
        {
            if (NextPage_league >= 0 && !dict_league.ContainsKey(NextPage_league))
            {
                dict_league.Add(NextPage_league, 0);
                StartCoroutine(m_net.GetLeagueRanking(OnGetLeagueRankingRes, NextPage_league));
            }
        }
    }
    /// <summary>
    /// Appends the page's rows to Grid_league, capped at 50 rows across all pages, then updates the
    /// player's own entry in bottom bar 1 and the next page number.
    /// </summary>
    void OnGetLeagueRankingRes(RankingLeagueRes obj)
    {
        isClickedLeague = true;
        m_RankingLeagueRes = obj;
        if (obj.list != null)
        {
            foreach (RankingLeague item in obj.list)
            {
                if (Grid_league.transform.childCount >= 50)
                {
                    break;
                }
                GameObject itemObj = GameObject.Instantiate(Perfab_league) as GameObject;
                itemObj.transform.parent = Grid_league.transform;
                itemObj.transform.localScale = Vector3.one;
                itemObj.transform.localPosition = Vector3.zero;
                // Drag events on a row are forwarded to the grid's grandparent, and clicks call
                // OnClickLeague on this panel with the row as Sender.
                UIForwardEvents uiforward = itemObj.GetComponent<UIForwardEvents>();
                uiforward.target = Grid_league.transform.parent.parent.gameObject;
                UIButtonMessage uibtnMsg = itemObj.GetComponent<UIButtonMessage>();
                uibtnMsg.target = gameObject;
                uibtnMsg.functionName = "OnClickLeague";
                // The name is set after parenting, so the first row is "1", the second "2", and so
                // on across pages.
                itemObj.name = Grid_league.transform.childCount.ToString();
                ArlLeagueControll ctr = itemObj.GetComponent<ArlLeagueControll>();
                ctr.Show(item);
            }
            Grid_league.Reposition();
        }
        // obj.mine may be null; ArlButtom.Show then shows placeholder text.
        M_buttoms[1].GetComponent<ArlButtom>().Show(obj.mine);

        // Paging stops when the total is under 17 or the grid is full. For example, page 0 with
        // allCount 40 sets NextPage_league to 1, which Update requests once scrolled far enough;
        // allCount 10 sets it to -1.
        if (obj.allCount < 17 || Grid_league.transform.childCount >= 50  )
            NextPage_league = -1;
        else
            NextPage_league++;

    }
  
    protected override void OnClose()
    {
        // The main UI is restored before the base close runs.
        ShowMainUI();
        base.OnClose();
    }

    
    #endregion

    #region 滚动
    /// <summary>
    /// Requests league pages 1 and 2 by scroll position. Page 1 is requested once the grid's parent
    /// reaches a local y of 1148 or more and the total exceeds 17; page 2 is requested at 2763 when
    /// the total exceeds 34. Page 0 comes from OnUIShow or Fanye, and no page above 2 is requested
    /// here.
    /// </summary>
    public void Update()
    {
        Debug.Log(0);
        if (NextPage_league == 1)
        {
            float y = Grid_league.transform.parent.localPosition.y;
            if (y >= 1148 && !dict_league.ContainsKey(NextPage_league)&& m_RankingLeagueRes.allCount>17)
            {
                dict_league.Add(NextPage_league, 0);
                StartCoroutine(m_net.GetLeagueRanking(OnGetLeagueRankingRes, NextPage_league));
            }
        }
        else if(NextPage_league == 2)
        {
            float y = Grid_league.transform.parent.localPosition.y;
            if (y >= 2763 && !dict_league.ContainsKey(NextPage_league) && m_RankingLeagueRes.allCount > 34)
            {
                dict_league.Add(NextPage_league, 0);
                StartCoroutine(m_net.GetLeagueRanking(OnGetLeagueRankingRes, NextPage_league));
            }
        }
    }

    /// <summary>
    /// Sender is the clicked row; its ArlLeagueControll holds the league data stored by Show, which
    /// fills tip 0.
    /// </summary>
    public void OnClickLeague(GameObject Sender)
    {
        Debug.Log("OnClickLeague");
        ArlLeagueControll controll = Sender.GetComponent<ArlLeagueControll>();
        M_Tip[0].SetActive(true);
        M_Tip[0].GetComponent<RankingTip>().Show(controll.M_RankingLeague);
    }
    /// <summary>
    /// Works the same way for rongyu rows, using the Rank stored by RongyuControll.Show and tip 1.
    /// </summary>
    public void OnClickZhangong(GameObject Sender)
    { 
        Debug.Log("OnClickZhangong");
        RongyuControll controll = Sender.GetComponent<RongyuControll>();
        M_Tip[1].SetActive(true);
        M_Tip[1].GetComponent<RankingTip>().Show2(controll.M_Rank);
    }
    #region 翻页
    /// <summary>
    /// The value "btn_left" moves one page back and any other value moves one page forward; moving
    /// back from page 1 or forward from page 3 does nothing. Each move swaps the top and bottom
    /// objects, resizes and fades the titles, shifts drag control, slides the old panel off by 800
    /// units and the new one to 0, and enables the collider matching the new page.
    /// </summary>
    public void Fanye(string str)
    {
        if (str == "btn_left")
        {
            if (Page_list > 1)
            {
                // Returning to page 1 fetches the current league page if no league response has
                // arrived yet and that page is not already pending.
                if (!isClickedLeague && Page_list == 2 &&!dict_league.ContainsKey(NextPage_league))
                {
                    dict_league.Add(NextPage_league, 0);
                    StartCoroutine(m_net.GetLeagueRanking(OnGetLeagueRankingRes, NextPage_league));
                }
                M_Tops[Page_list].SetActive(false);
                M_Tops[Page_list - 1].SetActive(true);
                M_buttoms[Page_list].SetActive(false);
                M_buttoms[Page_list - 1].SetActive(true);
                if (Page_list == 1)
                {
                    M_Btn_leftRight[0].SetActive(false);
                    M_Btn_leftRight[1].SetActive(true);
                    M_titles[1].spriteName = "12";
      
                }
                else
                {
                    M_Btn_leftRight[0].SetActive(false);
                    M_Btn_leftRight[1].SetActive(true);
                    M_titles[2].spriteName = "13";
                    M_titles[1].spriteName = "15";
                }
                // The title of the page being entered is scaled to 283x64 at full alpha, and the
                // one being left goes to 185x42 at half alpha.
                M_titles[Page_list - 1].transform.localScale = new Vector3(283,64,1);
                M_titles[Page_list].transform.localScale = new Vector3(185, 42, 1);
                M_titles[Page_list - 1].alpha = 1;
                M_titles[Page_list].alpha = 0.5f;
                Page_list--;
                // Back on page 1, only the league panel's parent stays draggable.
                if (Page_list == 1)
                {
                    M_AllPanel[1].transform.parent.GetComponent<UIDragObject>().enabled = true;
                    M_AllPanel[2].transform.parent.GetComponent<UIDragObject>().enabled = false;
                }
                else
                {
                    M_AllPanel[1].transform.parent.GetComponent<UIDragObject>().enabled = false;
                }
                   
                // Going back, the page being left slides to x = -800; the forward branch uses
                // +800.
                SpringPosition.Begin(M_AllPanel[Page_list + 1], new Vector3(-800, 0, 0), 20);
                SpringPosition.Begin(M_AllPanel[Page_list], new Vector3(0, 0, 0), 20);
                 
                for (int i = 0; i < 3; i++)
                {
                    if (i == Page_list)
                    {
                        M_boxs[i].enabled = true;
                    }
                    else
                    {
                        M_boxs[i].enabled = false;
                    }
                }
            }
        }
        else
        {
            if (Page_list < 3)
            {
                // The first forward move from page 1 loads the rongyu list, from the PlayerData
                // cache when present and otherwise from the network. isClickedzhangong is set at
                // once so later moves do not request the list again.
                if (!isClickedzhangong && Page_list == 1)
                {
                    isClickedzhangong = true;
                    if (PlayerData.AppRankingZGData == null)
                        StartCoroutine(m_net.GetRankingList(OnGetRankingListRes));
                    else
                        OnGetRankingListRes(PlayerData.AppRankingZGData);
                }
                M_Tops[Page_list].SetActive(false);
                M_Tops[Page_list + 1].SetActive(true);
                M_buttoms[Page_list].SetActive(false);
                M_buttoms[Page_list + 1].SetActive(true);
                if (Page_list == 1)
                {
                    M_Btn_leftRight[1].SetActive(false);
                    M_Btn_leftRight[0].SetActive(true);
                    M_titles[2].spriteName = "16";
                    M_titles[1].spriteName = "12";
                }
                else
                {
                    M_Btn_leftRight[1].SetActive(true);
                    M_Btn_leftRight[0].SetActive(true);
                    M_titles[1].spriteName = "15";
                }
                M_titles[Page_list + 1].transform.localScale = new Vector3(283,64,1);
                M_titles[Page_list].transform.localScale = new Vector3(185,42,1);
               
                M_titles[Page_list + 1].alpha = 1;
                M_titles[Page_list].alpha = 0.5f;
                Page_list++;
                if (Page_list == 1)
                {
                    M_AllPanel[1].transform.parent.GetComponent<UIDragObject>().enabled = true;
                }
                else
                {
                    // Beyond page 1, league panel drag is off and the rongyu panel's parent can be
                    // dragged.
                    M_AllPanel[1].transform.parent.GetComponent<UIDragObject>().enabled = false;
                    M_AllPanel[2].transform.parent.GetComponent<UIDragObject>().enabled = true;
                }
                

                
                 
                SpringPosition.Begin(M_AllPanel[Page_list - 1], new Vector3(800, 0, 0), 20);
                SpringPosition.Begin(M_AllPanel[Page_list], new Vector3(0, 0, 0), 20);
                for (int i = 0; i < 3; i++)
                {
                   
                    if (i == Page_list)
                    {
                        M_boxs[i].enabled = true;
                    }
                    else
                    {
                        M_boxs[i].enabled = false;
                    }
                }
            }
        }
    }
    
    #endregion
    #endregion

    #region  荣誉排行

    /// <summary>
    /// Caches the first response in PlayerData so later opens reuse it, and shows the player's
    /// summary in bottom bar 2. When obj.rank is set, one row is appended for each entry of
    /// obj.realrank; unlike the league grid, there is no row cap here.
    /// </summary>
    void OnGetRankingListRes(RankingListRes obj)
    {
        if (PlayerData.AppRankingZGData == null)
            PlayerData.AppRankingZGData = obj;
        isClickedzhangong = true;
        M_buttoms[2].GetComponent<rlButtomRy>().Show(obj);
        if (obj.rank != null)
        {
            foreach (Rank item in obj.realrank)
            {

                GameObject itemObj = GameObject.Instantiate(Perfab_rongyu) as GameObject;
                itemObj.transform.parent = Grid_rongyu.transform;
                itemObj.transform.localScale = Vector3.one;
                itemObj.transform.localPosition = Vector3.zero;
                UIForwardEvents uiforward = itemObj.GetComponent<UIForwardEvents>();
                uiforward.target = Grid_rongyu.transform.parent.parent.gameObject;
                UIButtonMessage uibtnMsg = itemObj.GetComponent<UIButtonMessage>();
                uibtnMsg.target = gameObject;
                uibtnMsg.functionName = "OnClickZhangong";
                // RongyuControll.Show parses this name as the displayed rank, so it must be set
                // before ctr.Show and stay numeric; the first row becomes rank 1.
                itemObj.name = Grid_rongyu.transform.childCount.ToString();
                RongyuControll ctr = itemObj.GetComponent<RongyuControll>();
                ctr.Show(item);

            }
            Grid_rongyu.Reposition();
        }
    }
    #endregion
    /// <summary>
    /// Buttons are told apart by their GameObject name; see Fanye.
    /// </summary>
    public void OnClickFanye(GameObject sender)
    {
        Fanye(sender.name); 
    }
    /// <summary>
    /// Switches the page-2 top to its child "0" view, shows the rongyu panel and hides child "1".
    /// It then sets sprite "27" on this button and "30" on its sibling "btn2". If child "0" is
    /// already active, it only logs.
    /// </summary>
    public void OnClickMyRank(GameObject sender)
    {
        Transform child2P = M_Tops[2].transform.FindChild("0");
        if (!child2P.gameObject.activeSelf)
        {
            child2P.gameObject.SetActive(true);
            M_AllPanel[2].gameObject.SetActive(true);
            Transform child1P = M_Tops[2].transform.FindChild("1");
            child1P.gameObject.SetActive(false);
            UISprite spr = sender.GetComponent<UISprite>();
            spr.spriteName = "27";
            spr.MakePixelPerfect();
            UISprite spr1 = ObjectHelp.GetChildComponent<UISprite>(sender.transform.parent, "btn2");
            spr1.spriteName = "30";
            spr1.MakePixelPerfect();
        }
        Debug.Log(""+LocalizationManager.Instance.GATData.Get("AllRankingList.cs_0")+"");
    }
    /// <summary>
    /// The reverse of OnClickMyRank: shows child "1", hides child "0" and the rongyu panel, and
    /// sets sprite "29" on this button and "28" on its sibling "btn1".
    /// </summary>
    public void OnClickRankReward(GameObject sender)
    {
        Debug.Log(""+LocalizationManager.Instance.GATData.Get("AllRankingList.cs_1")+"");
        Transform child1P = M_Tops[2].transform.FindChild("1");
        if (!child1P.gameObject.activeSelf)
        {
            child1P.gameObject.SetActive(true);
            Transform child2P = M_Tops[2].transform.FindChild("0");
            child2P.gameObject.SetActive(false);
            M_AllPanel[2].gameObject.SetActive(false);
            UISprite spr = sender.GetComponent<UISprite>();
            spr.spriteName = "29";
            spr.MakePixelPerfect();
            UISprite spr1 = ObjectHelp.GetChildComponent<UISprite>(sender.transform.parent, "btn1");
            spr1.spriteName = "28";
            spr1.MakePixelPerfect();
        }
    }
    /// <summary>
    /// Tip popups: entry 0 is for leagues and entry 1 for players; the close handlers only
    /// deactivate them.
    /// </summary>
    public GameObject[] M_Tip;
    public void OnCloseTip1(GameObject sender)
    {
        M_Tip[0].SetActive(false);

    }
    public void OnCloseTip2(GameObject sender)
    {
        M_Tip[1].SetActive(false);

    }
}
