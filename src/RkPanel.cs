/*
 * Drives a tabbed ranking screen: four list panels in MyPanels plus a reward panel slide between
 * three x positions, and detail popups sit in M_tips. Show(num) picks the visible column, calling
 * SetUiDrag to decide which scroll area takes drags and SetPos to tween the panels. The click
 * handlers swap the two views that share slot 0 (MyPanels[0] or PanelReward) and the two that
 * share slot 2 (MyPanels[2] or MyPanels[3]), and SetBtnShow restyles the tab sprites to match. The
 * AddPrefab methods turn server responses into grid rows, and Update fetches further PvP and
 * league pages as a grid scrolls, using page counters and request markers held in M_ranklist2.
 * Awake must run before Show, because Awake builds the position table that SetPos reads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RkPanel : MonoBehaviour
{
    public RkTop0 M_Rtop0;

    /// <summary>
    /// Index 0 holds the RkTipRy popup, 1 RkTipPvp, 2 RkTipLeague and 3 RkTipWenhao.
    /// </summary>
    public GameObject[] M_tips;

    public AllRankingList2 M_ranklist2;

    public GameObject Prefab_rongyu;

    public GameObject Prefab_pvp;

    public GameObject Prefab_league;

    public GameObject Prefab_jtz;

    /// <summary>
    /// Entries 0 and 1 are the lists in columns 0 and 1, and entries 2 and 3 share column 2 with
    /// only one parent active at a time. Each panel itself is moved, while its parent carries the
    /// UIDragObject and BoxCollider that get toggled.
    /// </summary>
    public GameObject[] MyPanels;

    public GameObject PanelReward;

    public RKReward[] RankRewards;

    /// <summary>
    /// Entries 0 and 1 style the slot-0 pair and entries 2 and 3 the slot-2 pair; Awake greys entry
    /// 3 when key_jtz is false.
    /// </summary>
    public UISprite[] Spr_btns;

    public GameObject Btn_wenhao;

    public UILabel Lab_jt_tip;

    private NetworkManager m_net;

    /// <summary>
    /// Current column, 0 to 2; Update reads it to decide which list may page in more rows.
    /// </summary>
    private int cur_num;

    /// <summary>
    /// Tween targets filled in Awake.
    /// </summary>
    private List<Vector3> PanelPos;

    /// <summary>
    /// True while a RankGeneral request is running, so that further PvP row clicks start no new
    /// request until it ends.
    /// </summary>
    private bool isQingqiu;

    /// <summary>
    /// Set only by CheckKey and never cleared; OnClickJtz does nothing while it is false.
    /// </summary>
    private bool key_jtz;

    /// <summary>
    /// Row clicked last; OnRankGeneralRes reads its RkPvp data when the reply arrives.
    /// </summary>
    private GameObject cur_sender;

    private void CheckKey()
    {
        // key_jtz becomes true only when every link from the login info down to play_switch is
        // present and leagueBattle equals 1; any null link leaves it false.
        if (CacheData.Tencent_Logininfo != null
            && CacheData.Tencent_Logininfo.Server != null
            && CacheData.Tencent_Logininfo.Server.play_switch != null
            && CacheData.Tencent_Logininfo.Server.play_switch.leagueBattle == 1)
        {
            key_jtz = true;
        }
    }

    private void Awake()
    {
        CheckKey();
        if (!key_jtz)
        {
            // Greys the fourth tab, matching the early return in OnClickJtz.
            Spr_btns[3].Greyed = true;
        }
        m_net = AppRoot.GetInstance<NetworkManager>();
        cur_num = 1;
        PanelPos = new List<Vector3>();
        for (int i = 0; i < 3; i++)
        {
            // 800 * i - 800 gives x = -800, 0 and 800 for i = 0, 1 and 2, so PanelPos[1] is the
            // centre slot.
            PanelPos.Add(new Vector3((800 * i - 800), 0, 0));
        }
    }

    /// <summary>
    /// Sets the column without moving any panel, so a later Show with the same number returns
    /// early.
    /// </summary>
    public void Init(int num)
    {
        cur_num = num;
    }

    public void InitReward()
    {
        // Fills reward rows in config order and stops after 26 entries, because num reaches 26
        // before the break fires. RankRewards needs at least 26 slots, or as many slots as there
        // are configs if there are fewer.
        RankConfig configs = ConfigManager.GetConfigs<RankConfig>();
        int num = 0;
        foreach (RankConfigItem config in configs.Datas)
        {
            RankRewards[num].Show(config);
            num++;
            if (num > 25)
            {
                break;
            }
        }
    }

    public void Show(int num)
    {
        // A request for the column already shown does nothing; Awake starts cur_num at 1.
        if (cur_num == num)
        {
            return;
        }
        cur_num = num;
        SetUiDrag(num);
        SetPos(num);
        // Column 2 resets the slot-2 tab sprites and the tip label to the league view, because
        // SetUiDrag(2) has just reactivated MyPanels[2]'s parent.
        if (num == 2)
        {
            Spr_btns[2].spriteName = "AllRankingList2_119";
            Spr_btns[3].spriteName = "AllRankingList2_122";
            Spr_btns[2].MakePixelPerfect();
            Spr_btns[3].MakePixelPerfect();
            Btn_wenhao.SetActive(false);
            Lab_jt_tip.text = "Tip:"+LocalizationManager.Instance.GATData.Get("RkPanel.cs_0")+"21:00"+LocalizationManager.Instance.GATData.Get("RkPanel.cs_1")+string.Empty;
        }
    }

    /// <summary>
    /// Lets only the chosen column's scroll area accept drags. Column 0 forces the slot-0 list back
    /// in place of the reward panel, and column 2 forces the league list in place of MyPanels[3].
    /// Leaving either column disables dragging on the alternate view if that view is showing. The
    /// loop then enables drag and collider on MyPanels[num]'s parent alone; MyPanels[3] lies
    /// outside the loop and is handled only by the branches above.
    /// </summary>
    public void SetUiDrag(int num)
    {
        if (num == 0)
        {
            MyPanels[0].transform.parent.gameObject.SetActive(true);
            PanelReward.transform.parent.gameObject.SetActive(false);
            PanelReward.transform.parent.GetComponent<UIDragObject>().enabled = true;
            PanelReward.transform.parent.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            if (PanelReward.activeSelf)
            {
                PanelReward.transform.parent.GetComponent<UIDragObject>().enabled = false;
                PanelReward.transform.parent.GetComponent<BoxCollider>().enabled = false;
            }
        }

        if (num == 2)
        {
            MyPanels[2].transform.parent.gameObject.SetActive(true);
            MyPanels[3].transform.parent.gameObject.SetActive(false);
            MyPanels[3].transform.parent.GetComponent<UIDragObject>().enabled = true;
            MyPanels[3].transform.parent.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            if (MyPanels[3].activeSelf)
            {
                MyPanels[3].transform.parent.GetComponent<UIDragObject>().enabled = false;
                MyPanels[3].transform.parent.GetComponent<BoxCollider>().enabled = false;
            }
        }
        for (int i = 0; i < 3; i++)
        {
            if (i == num)
            {
                MyPanels[i].transform.parent.GetComponent<UIDragObject>().enabled = true;
                MyPanels[i].transform.parent.GetComponent<BoxCollider>().enabled = true;
            }
            else
            {
                MyPanels[i].transform.parent.GetComponent<UIDragObject>().enabled = false;
                MyPanels[i].transform.parent.GetComponent<BoxCollider>().enabled = false;
            }
        }
    }

    /// <summary>
    /// Tweens over 0.2 s so the chosen column lands on PanelPos[1] and the others slide to
    /// PanelPos[0] or PanelPos[2]. With num 0, MyPanels[0] is centred and the rest go right. With
    /// 1, slot 0 goes left, MyPanels[1] is centred and slot 2 goes right. Any other value moves
    /// slot 0 and MyPanels[1] left and centres MyPanels[2].
    /// </summary>
    private void SetPos(int num)
    {
        if (num == 0)
        {
            TweenPosition.Begin(MyPanels[0].gameObject, 0.2f, PanelPos[1]);
            TweenPosition.Begin(MyPanels[1].gameObject, 0.2f, PanelPos[2]);

            if (MyPanels[2].transform.parent.gameObject.activeSelf)
            {
                TweenPosition.Begin(MyPanels[2].gameObject, 0.2f, PanelPos[2]);
            }
            else
            {
                TweenPosition.Begin(MyPanels[3].gameObject, 0.2f, PanelPos[2]);
            }
        }
        else if (num == 1)
        {
            if (MyPanels[0].transform.parent.gameObject.activeSelf)
            {
                TweenPosition.Begin(MyPanels[0].gameObject, 0.2f, PanelPos[0]);
            }
            else
            {
                // With the reward panel showing, the hidden list is snapped left without a tween
                // and the reward panel is tweened in its place.
                MyPanels[0].transform.localPosition = PanelPos[0];
                TweenPosition.Begin(PanelReward.gameObject, 0.2f, PanelPos[0]);
            }
            TweenPosition.Begin(MyPanels[1].gameObject, 0.2f, PanelPos[1]);
            if (MyPanels[2].transform.parent.gameObject.activeSelf)
            {
                TweenPosition.Begin(MyPanels[2].gameObject, 0.2f, PanelPos[2]);
            }
            else
            {
                MyPanels[2].transform.localPosition = PanelPos[2];
                TweenPosition.Begin(MyPanels[3].gameObject, 0.2f, PanelPos[2]);
            }
        }
        else
        {
            if (MyPanels[0].transform.parent.gameObject.activeSelf)
            {
                TweenPosition.Begin(MyPanels[0].gameObject, 0.2f, PanelPos[0]);
            }
            else
            {
                TweenPosition.Begin(PanelReward.gameObject, 0.2f, PanelPos[0]);
            }
            TweenPosition.Begin(MyPanels[1].gameObject, 0.2f, PanelPos[0]);
            TweenPosition.Begin(MyPanels[2].gameObject, 0.2f, PanelPos[1]);
        }
    }

    /// <summary>
    /// Swaps slot 0 from the reward panel back to the list. The list is placed at local zero, the
    /// centre slot, and its parent is made to accept drags.
    /// </summary>
    public void OnCliickph(GameObject sender)
    {
        if (MyPanels[0].transform.parent.gameObject.activeSelf)
        {
            return;
        }
        MyPanels[0].transform.localPosition = new Vector3(0, 0, 0);
        MyPanels[0].transform.parent.gameObject.SetActive(true);
        MyPanels[0].transform.parent.GetComponent<UIDragObject>().enabled = true;
        MyPanels[0].transform.parent.GetComponent<BoxCollider>().enabled = true;
        PanelReward.transform.parent.gameObject.SetActive(false);
        SetBtnShow(0);
        M_Rtop0.SetTitle(0);
    }

    /// <summary>
    /// Swaps slot 0 to the reward panel, placing it at the centre slot and hiding the list's
    /// parent.
    /// </summary>
    public void OnCliickfl(GameObject sender)
    {
        if (PanelReward.transform.parent.gameObject.activeSelf)
        {
            return;
        }
        PanelReward.transform.parent.gameObject.SetActive(true);
        PanelReward.transform.parent.GetComponent<UIDragObject>().enabled = true;
        PanelReward.transform.parent.GetComponent<BoxCollider>().enabled = true;
        PanelReward.transform.localPosition = Vector3.zero;
        MyPanels[0].transform.parent.gameObject.SetActive(false);
        SetBtnShow(1);
        M_Rtop0.SetTitle(1);
    }

    /// <summary>
    /// Shows the league list in slot 2 and refreshes the top area from the league response stored
    /// on M_RkTop.Top2.
    /// </summary>
    public void OnClickHyd(GameObject sender)
    {
        if (MyPanels[2].transform.parent.gameObject.activeSelf)
        {
            return;
        }
        Btn_wenhao.SetActive(false);
        Lab_jt_tip.text = "Tip:" + LocalizationManager.Instance.GATData.Get("RkPanel.cs_2") + "21:00" + LocalizationManager.Instance.GATData.Get("RkPanel.cs_3") + string.Empty;
        MyPanels[2].transform.localPosition = new Vector3(0, 0, 0);
        MyPanels[2].transform.parent.gameObject.SetActive(true);
        MyPanels[2].transform.parent.GetComponent<UIDragObject>().enabled = true;
        MyPanels[2].transform.parent.GetComponent<BoxCollider>().enabled = true;
        MyPanels[3].transform.parent.gameObject.SetActive(false);
        SetBtnShow(2);
        M_ranklist2.M_RkTop.SetInfo(M_ranklist2.M_RkTop.Top2.m_RankingLeagueRes);
    }

    public void OnClickJtz(GameObject sender)
    {
        if (!key_jtz)
        {
            return;
        }
        // The help button and tip text are set before the active check, so clicking a tab that is
        // already showing still refreshes them.
        Btn_wenhao.SetActive(true);
        Lab_jt_tip.text = "軍団ランキングは毎日22:00時に更新します";
        if (MyPanels[3].transform.parent.gameObject.activeSelf)
        {
            return;
        }
        MyPanels[3].transform.parent.gameObject.SetActive(true);
        MyPanels[3].transform.parent.GetComponent<UIDragObject>().enabled = true;
        MyPanels[3].transform.parent.GetComponent<BoxCollider>().enabled = true;
        MyPanels[3].transform.localPosition = Vector3.zero;
        MyPanels[2].transform.parent.gameObject.SetActive(false);
        SetBtnShow(3);
        M_ranklist2.M_RkTop.SetInfo(PlayerData.AppLBRankingData);
    }

    /// <summary>
    /// Does nothing until ranking data has arrived. A null txt_time is passed as an empty string,
    /// which RkTipWenhao shows as a fixed message.
    /// </summary>
    public void OnClickWenhao(GameObject sender)
    {
        if (PlayerData.AppLBRankingData == null)
        {
            return;
        }
        M_tips[3].transform.gameObject.SetActive(true);
        if (PlayerData.AppLBRankingData.txt_time == null)
        {
            M_tips[3].GetComponent<RkTipWenhao>().Show(string.Empty);
            return;
        }
        M_tips[3].GetComponent<RkTipWenhao>().Show(PlayerData.AppLBRankingData.txt_time);
    }

    /// <summary>
    /// Values 0 and 1 restyle the slot-0 pair, and 2 or any other value restyles the slot-2 pair;
    /// all four sprites are then resized to their new images.
    /// </summary>
    private void SetBtnShow(int num)
    {
        if (num == 0)
        {
            Spr_btns[0].spriteName = "AllRankingList2_102";
            Spr_btns[1].spriteName = "AllRankingList2_105";
        }
        else if (num == 1)
        {
            Spr_btns[0].spriteName = "AllRankingList2_103";
            Spr_btns[1].spriteName = "AllRankingList2_104";
        }
        else if (num == 2)
        {
            Spr_btns[2].spriteName = "AllRankingList2_119";
            Spr_btns[3].spriteName = "AllRankingList2_122";
        }
        else
        {
            Spr_btns[2].spriteName = "AllRankingList2_121";
            Spr_btns[3].spriteName = "AllRankingList2_120";
        }
        Spr_btns[0].MakePixelPerfect();
        Spr_btns[1].MakePixelPerfect();
        Spr_btns[2].MakePixelPerfect();
        Spr_btns[3].MakePixelPerfect();
    }

    public void AddPrefabRongyu(RankingListRes obj)
    {
        M_ranklist2.M_RkTop.SetInfo(obj);
        // Rows are added only when rank is non-null, but the loop reads realrank.
        if (obj.rank != null)
        {
            UIGrid childComponent = ObjectHelp.GetChildComponent<UIGrid>(MyPanels[0], "grid");
            foreach (Rank rank in obj.realrank)
            {
                GameObject gameObject = Instantiate(Prefab_rongyu);
                gameObject.transform.parent = childComponent.transform;
                gameObject.transform.localScale = Vector3.one;
                gameObject.transform.localPosition = Vector3.zero;
                // The row is named after the grid's child count once it has been parented, so rows
                // are numbered from 1 when the grid starts empty; RkRongyu.Show reads this name as
                // the row's position.
                gameObject.name = childComponent.transform.childCount.ToString();
                gameObject.SetActive(true);
                RkRongyu component = gameObject.GetComponent<RkRongyu>();
                component.Show(rank);
            }
            // Rows are only ever appended here, so Reposition lays out the new rows together with
            // the earlier ones.
            childComponent.Reposition();
        }
    }

    /// <summary>
    /// Later pages arrive through OnAthleticRankRes and are appended to the same grid.
    /// </summary>
    public void AddPrefabPvp(PvpPm2 obj)
    {
        if (obj.athleticRank != null)
        {
            M_ranklist2.M_RkTop.SetInfo(obj);
            if (obj.athleticRank.list != null)
            {
                UIGrid childComponent = ObjectHelp.GetChildComponent<UIGrid>(MyPanels[1], "grid");
                foreach (RankList rank in obj.athleticRank.list)
                {
                    GameObject gameObject = Instantiate(Prefab_pvp);
                    gameObject.transform.parent = childComponent.transform;
                    gameObject.transform.localScale = Vector3.one;
                    gameObject.transform.localPosition = Vector3.zero;
                    gameObject.name = childComponent.transform.childCount.ToString();
                    gameObject.SetActive(true);
                    RkPvp component = gameObject.GetComponent<RkPvp>();
                    component.Show(rank);
                }
                childComponent.Reposition();
            }
        }
    }

    public void AddPrefabLeague(RankingLeagueRes obj)
    {
        M_ranklist2.M_RkTop.SetInfo(obj);
        if (obj.list != null)
        {
            UIGrid childComponent = ObjectHelp.GetChildComponent<UIGrid>(MyPanels[2], "grid");
            foreach (RankingLeague list in obj.list)
            {
                GameObject gameObject = Instantiate(Prefab_league);
                gameObject.transform.parent = childComponent.transform;
                gameObject.transform.localScale = Vector3.one;
                gameObject.transform.localPosition = Vector3.zero;
                gameObject.name = childComponent.transform.childCount.ToString();
                gameObject.SetActive(true);
                RkLeague component = gameObject.GetComponent<RkLeague>();
                component.Show(list);
            }
            childComponent.Reposition();
        }
    }

    public void AddPrefabJtz(LBRankingRes obj)
    {
        M_ranklist2.M_RkTop.SetInfo(obj);
        if (obj.ranks != null)
        {
            UIGrid childComponent = ObjectHelp.GetChildComponent<UIGrid>(MyPanels[3], "grid");
            foreach (LBRankData rank in obj.ranks)
            {
                GameObject gameObject = Instantiate(Prefab_jtz);
                gameObject.transform.parent = childComponent.transform;
                gameObject.transform.localScale = Vector3.one;
                gameObject.transform.localPosition = Vector3.zero;
                gameObject.name = childComponent.transform.childCount.ToString();
                gameObject.SetActive(true);
                // Clan rows reuse RkLeague and are filled through Show2.
                RkLeague component = gameObject.GetComponent<RkLeague>();
                component.Show2(rank);
            }
            childComponent.Reposition();
        }
    }

    public void OnClickRongyu(GameObject sender)
    {
        M_tips[0].SetActive(true);
        RkTipRy component = M_tips[0].GetComponent<RkTipRy>();
        RkRongyu component2 = sender.GetComponent<RkRongyu>();
        component.Show(component2.M_rank);
    }

    /// <summary>
    /// cur_sender is set before the coroutine's isQingqiu check runs.
    /// </summary>
    public void OnClickPvp(GameObject sender)
    {
        cur_sender = sender;
        StartCoroutine(WaitPvpInfo(sender));
    }

    private IEnumerator WaitPvpInfo(GameObject sender)
    {
        if (isQingqiu)
        {
            yield break;
        }
        isQingqiu = true;
        // The flag is cleared only after RankGeneral finishes; the reply is handed to
        // OnRankGeneralRes.
        yield return StartCoroutine(m_net.RankGeneral(OnRankGeneralRes, sender.GetComponent<RkPvp>().M_AthleticRank.uid));
        isQingqiu = false;
    }

    private void OnRankGeneralRes(PvpInfo obj)
    {
        M_tips[1].SetActive(true);
        M_tips[1].GetComponent<RkTipPvp>().Show(obj, cur_sender.GetComponent<RkPvp>().M_AthleticRank);
    }

    public void OnClickLeague(GameObject sender)
    {
        RkLeague component = sender.GetComponent<RkLeague>();
        // A row with no league data opens no popup.
        if (component.M_RankingLeague == null)
        {
            return;
        }
        M_tips[2].SetActive(true);
        RkTipLeague component2 = M_tips[2].GetComponent<RkTipLeague>();
        component2.Show(component.M_RankingLeague);
    }

    public void OnCloseTip(GameObject sender)
    {
        // Close buttons sit directly under the popup root, so hiding their parent closes the
        // popup.
        sender.transform.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// Pages in more rows while a list is scrolled. A page is requested once the grid's y reaches
    /// 180 plus 90 per row already loaded. PvP page 2 triggers at 180 + 12*90 = 1260 and page 3 at
    /// 180 + 32*90 = 3060. League page 1 triggers at 180 + 10*90 = 1080 and page 2 at 180 + 27*90 =
    /// 2610. The dictionary entry marks a page as requested so later frames skip it, and the page
    /// counter moves on only when the reply arrives.
    /// </summary>
    public void Update()
    {
        if (cur_num == 1)
        {
            int nextPagePvP = M_ranklist2.nextPage_PvP;
            if (nextPagePvP <= 3 && nextPagePvP >= 2)
            {
                Vector3 localPosition = MyPanels[1].transform.FindChild("grid").transform.localPosition;
                float y = localPosition.y;
                if (y >= 180 + ((nextPagePvP - 2) * 20 + 12) * 90
                    && !M_ranklist2.dict_pvp.ContainsKey(nextPagePvP))
                {
                    M_ranklist2.dict_pvp.Add(nextPagePvP, 0);
                    StartCoroutine(m_net.AthleticRank2(OnAthleticRankRes, nextPagePvP));
                }
            }
        }
        else if (cur_num == 2)
        {
            int nextPageLeague = M_ranklist2.nextPage_league;
            if (nextPageLeague <= 2 && nextPageLeague >= 1)
            {
                float y = MyPanels[2].transform.FindChild("grid").transform.localPosition.y;
                if (y >= 180 + ((nextPageLeague - 1) * 17 + 10) * 90
                    && !M_ranklist2.dict_league.ContainsKey(nextPageLeague))
                {
                    M_ranklist2.dict_league.Add(nextPageLeague, 0);
                    StartCoroutine(m_net.GetLeagueRanking(OnGetLeagueRankingRes, nextPageLeague));
                }
            }
        }
    }

    public void OnAthleticRankRes(PvpPm2 obj)
    {
        // Advancing the counter lets Update watch for the next page; once nextPage_PvP passes 3,
        // no more PvP pages are requested.
        M_ranklist2.nextPage_PvP++;
        AddPrefabPvp(obj);
    }

    private void OnGetLeagueRankingRes(RankingLeagueRes obj)
    {
        // Once nextPage_league passes 2, no more league pages are requested.
        M_ranklist2.nextPage_league++;
        AddPrefabLeague(obj);
    }
}
