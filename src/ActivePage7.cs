/*
 * Runs a ranking activity page with two parts: a reward tier list built from the cached activity
 * config, and a ranking list fetched from the server in pages of 20 rows, up to page 25.
 * InitActive keeps the cached config and state, then WaitAllDataCompleted loads rank page 1 before
 * it builds the tiers, because the tier rows use the first name, rank and score that OnRankListRes
 * records. Paging clears Grid2 and fetches the new page, then probes the neighbouring pages so
 * that Brt[0] and Brt[1] appear only when that side has rows. ChangeToRank switches between the
 * two Sence views.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using System.Collections.Generic;

public class ActivePage7 : ActivityPagePanel {
    public GameObject Control1;
    public GameObject Control2;

    public UIGrid Grid;
    public UIGrid Grid2;

    public UILabel EndTime7;
    public UILabel MyRank;
    public UILabel MyScore;

    /// <summary>
    /// Brt[0] is shown only when the previous rank page has rows (see OnRankListLeft), and Brt[1]
    /// only when the next page does (see OnRankListRight).
    /// </summary>
    public GameObject[] Brt;


    private ConfigBussinessDataRes m_obj1;
    private BussinessInfoRes m_obj2;

    /// <summary>
    /// Current rank page, kept between 1 and 25 by the paging methods.
    /// </summary>
    private int m_page = 1;

    public AvatarCreator Avatar;
    /// <summary>
    /// Rank number given to the last row shown. Rows are numbered by position across pages, so page
    /// 3 starts from 40 and its first row shows 41.
    /// </summary>
    private int m_num = 0;
    private string m_fristname;
    private int m_myRank;
    private int m_myScore;

    /// <summary>
    /// ChangeToRank shows Sence[i] together with Brts[i] and hides the other pair.
    /// </summary>
    public GameObject[] Sence;

    public GameObject[] Brts;

    string m_heroid;


    protected override void InitActive() {
        // Nothing is loaded unless the flag is 1 and type1_4 is cached; in any other case the page
        // stays empty.
        if (LocalStoreData.SOperator.GetInt("type24") == 1) {//活动是否开启
            ConfigBussinessDataRes configObj = LitJson.JsonMapper.ToObject<ConfigBussinessDataRes>(LocalStoreData.SOperator.GetString("BussinessData24"));
            if (LocalStoreData.SOperator.HasKey("type1_4")) {
                BussinessInfoRes obj2 = LitJson.JsonMapper.ToObject<BussinessInfoRes>(LocalStoreData.SOperator.GetString("type1_4"));

                m_obj1 = configObj;
                m_obj2 = obj2;
                StartCoroutine(WaitAllDataCompleted());
            }
        }
    }

    private IEnumerator WaitAllDataCompleted() {
        var net = AppRoot.GetInstance<NetworkManager>();
        // Yielding on the inner coroutine waits for the page 1 request to finish before
        // OnGetBussinessInfo24 runs, so the tier rows read values that OnRankListRes has already
        // set.
        yield return StartCoroutine(net.GetActive24RankList(1, (obj) => { OnRankListRes(obj); }));
        OnGetBussinessInfo24(m_obj1, m_obj2);
    }

    private void OnRankListRes(CostRankListRes obj) {
        if (obj != null && obj.rank != null) {
            m_myRank = obj.info.rank;
            m_myScore = obj.info.integral;
            foreach (var item in obj.rank) {
                // The first row's r_name becomes m_fristname, which every tier row receives.
                m_num++;
                if (m_num == 1) {
                    m_fristname = item.r_name;
                }
                GameObject active7Control2 = (GameObject)GameObject.Instantiate(Control2);
                active7Control2.transform.parent = Grid2.transform;
                active7Control2.transform.localScale = Vector3.one;
                active7Control2.transform.localPosition = new Vector3(0, 0, -1);
                var activeControl2 = active7Control2.GetComponent<Active7Control2>();
                activeControl2.Show(m_num, item);

                Debug.Log(m_num);
            }
            // With fewer than 20 rows, both Brt entries are hidden and no other page is requested.
            // With 20 or more, Brt[0] is hidden and page m_page + 1 is probed, and OnRankListRight
            // then decides whether Brt[1] shows.
            if (m_num < 20) {
                Brt[0].SetActive(false);
                Brt[1].SetActive(false);
            }
            else {
                Brt[0].SetActive(false);
                var net = AppRoot.GetInstance<NetworkManager>();
                StartCoroutine(net.GetActive24RankList(m_page + 1, (obj1) => { OnRankListRight(obj1); }));
            }
            Grid2.Reposition();
        }

    }

    private void ClearChild() {
        int curChildCount = Grid2.transform.childCount;
        // The count is taken first and child 0 is removed each time, because DestroyImmediate
        // takes the child out at once and shifts the rest down.
        for (int i = 0; i < curChildCount; ++i) {
            Transform childTrans = Grid2.transform.GetChild(0);
            DestroyImmediate(childTrans.gameObject);
        }
    }

    public void BrtRightChangrPage() {
        ClearChild();
        // Grid2 is cleared before the request. The page is capped at 25, so a click at page 25
        // fetches page 25 again.
        m_page++;
        if (m_page > 25) {
            m_page = 25;
        }
        var net = AppRoot.GetInstance<NetworkManager>();
        StartCoroutine(net.GetActive24RankList(m_page, (obj) => { OnRankListDataRight(obj); }));
    }

    public void BrtLeftChangrPage() {
        ClearChild();
        // Held at 1, so a click at page 1 fetches page 1 again.
        m_page--;
        if (m_page < 1) {
            m_page = 1;
        }
        var net = AppRoot.GetInstance<NetworkManager>();
        StartCoroutine(net.GetActive24RankList(m_page, (obj) => { OnRankListDataLeft(obj); }));
    }

    public void ChangeToRank() {
        if (Sence[0].activeSelf) {
            Brts[0].SetActive(false);
            Brts[1].SetActive(true);

            Sence[0].SetActive(false);
            Sence[1].SetActive(true);
        }
        else {
            Brts[1].SetActive(false);
            Brts[0].SetActive(true);
            Sence[1].SetActive(false);
            Sence[0].SetActive(true);
     
        }
    }
    private void OnRankListDataRight(CostRankListRes obj) {
        // Numbering restarts from the page offset. Page 2 sets m_num to 20, so its rows are
        // numbered 21 to 40.
        m_num = (m_page - 1) * 20;
        if (obj != null && obj.rank != null) {
            foreach (var item in obj.rank) {
                m_num++;
                GameObject control2 = (GameObject)GameObject.Instantiate(Control2);
                control2.transform.parent = Grid2.transform;
                control2.transform.localScale = Vector3.one;
                control2.transform.localPosition = new Vector3(0, 0, -1);
                var active7Control2 = control2.GetComponent<Active7Control2>();
                active7Control2.Show(m_num, item);
            }
        }


        Grid2.Reposition();

        var net = AppRoot.GetInstance<NetworkManager>();
        // At page 25, Brt[1] is hidden without a request; otherwise page m_page + 1 is probed. The
        // left probe always runs, with m_page - 1 held at 1 or more.
        if (m_page == 25) {
            Brt[1].SetActive(false);
        }
        else {
            int itemp = m_page + 1;
            if (itemp > 25) {
                itemp = 25;
            }
            StartCoroutine(net.GetActive24RankList(itemp, (obj1) => { OnRankListRight(obj1); }));
        }

        int tempVale = m_page - 1;
        if (tempVale < 1) {
            tempVale = 1;
        }
        StartCoroutine(net.GetActive24RankList(tempVale, (obj1) => { OnRankListLeft(obj1); }));
    }

    private void OnRankListDataLeft(CostRankListRes obj) {
        m_num = (m_page - 1) * 20;
        if (obj != null && obj.rank != null) {
            foreach (var item in obj.rank) {
                m_num++;
                GameObject control2 = (GameObject)GameObject.Instantiate(Control2);
                control2.transform.parent = Grid2.transform;
                control2.transform.localScale = Vector3.one;
                control2.transform.localPosition = new Vector3(0, 0, -1);
                var active7Control2 = control2.GetComponent<Active7Control2>();
                active7Control2.Show(m_num, item);
            }
        }


        Grid2.Reposition();

        var net = AppRoot.GetInstance<NetworkManager>();
        // Mirrors OnRankListDataRight. At page 1, Brt[0] is hidden without a request, and the
        // right probe always runs with m_page + 1 capped at 25.
        if (m_page == 1) {
            Brt[0].SetActive(false);
        }
        else {
            int itemp = m_page - 1;
            if (itemp < 1) {
                itemp = 1;
            }
            StartCoroutine(net.GetActive24RankList(itemp, (obj1) => { OnRankListLeft(obj1); }));
        }
        int itemp1 = m_page + 1;
        if (itemp1 > 25) {
            itemp1 = 25;
        }
        StartCoroutine(net.GetActive24RankList(itemp1, (obj1) => { OnRankListRight(obj1); }));
    }

    void OnRankListRight(CostRankListRes obj) {

        // Brt[1] shows only when the probed page returned at least one row. A null response, or a
        // null or empty rank list, hides it.
        if (obj == null || obj.rank == null || obj.rank.Count == 0) {
            Brt[1].SetActive(false);
        }
        else {
            Brt[1].SetActive(true);
        }

    }

    void OnRankListLeft(CostRankListRes obj) {

        // Applies the same rule to Brt[0] and the previous page.
        if (obj == null || obj.rank == null || obj.rank.Count == 0) {
            Brt[0].SetActive(false);
        } else {
            Brt[0].SetActive(true);
        }

    }

    void OnGetBussinessInfo24(ConfigBussinessDataRes obj, BussinessInfoRes obj2) {
        if (obj != null) {

            string heroId = string.Empty;
            if (obj.config != null) {
                EndTime7.text = string.Empty + LocalizationManager.Instance.GATData.Get("ActivePage7.cs_0") + "：  " + obj.infos.endTime.Substring(0, 10);
                
                // Tiers are sorted by reward_id. That order sets the row order in Grid and decides
                // which tier counts as first.
                List<BussinessInfoConfig> infolist = obj.config.Values.ToList();
                infolist.Sort((x1, x2) => {
                    return x1.reward_id.CompareTo(x2.reward_id);
                });
                // A rank of -1 shows localized text instead of a number.
                MyRank.text = m_myRank != -1 ? m_myRank.ToString() : string.Empty + LocalizationManager.Instance.GATData.Get("ActivePage7.cs_1") + string.Empty;
                MyScore.text = m_myScore.ToString();

                // on is true only for the first tier, and that tier's reward general_id becomes
                // the hero whose model is shown.
                bool on = true;
                for (int i = 0; i < infolist.Count; i++) {
                    string value;
                    // The first tier gets one localized string, and the last gets two strings plus
                    // >=1000. Each middle tier gets a range from Num of the previous tier's
                    // done_value up to its own, so 10 after 1 gives 2-10.
                    if (i == 0) {
                        value = string.Empty + LocalizationManager.Instance.GATData.Get("ActivePage7.cs_2") + string.Empty;
                    }
                    else if (i == infolist.Count - 1) {
                        value = string.Empty + LocalizationManager.Instance.GATData.Get("ActivePage7.cs_3") + "\n" + LocalizationManager.Instance.GATData.Get("ActivePage7.cs_4") + ">=1000";
                    }
                    else {
                        value = string.Format(string.Empty + LocalizationManager.Instance.GATData.Get("ActivePage7.cs_5") + "{0}-{1}" + LocalizationManager.Instance.GATData.Get("ActivePage7.cs_6") + string.Empty
                                                    , Num(infolist[i - 1].done_value)
                                                    , infolist[i].done_value);
                    }
                    GameObject control1 = (GameObject)GameObject.Instantiate(Control1);
                    control1.transform.parent = Grid.transform;
                    control1.transform.localScale = Vector3.one;
                    control1.transform.localPosition = new Vector3(0, 0, -1);
                    var active7Control1 = control1.GetComponent<Active7Control1>();
                    string rewardId = infolist[i].reward_id.ToString();
                    // obj.rewards is looked up by the tier's reward_id converted to a string.
                    active7Control1.Show(infolist[i], obj.rewards[rewardId], obj2, on, value, m_fristname);
                    if (on) {
                        heroId = obj.rewards[rewardId].general_id;
                    }
                    on = false;
                }
                Grid.Reposition();
                m_heroid = heroId;
            }

            // No model loads when config is null, when there are no tiers, when the first reward
            // has an empty general_id, or when no ModelConfigItem is found.
            if (heroId != string.Empty) {
                var model = ConfigManager.GetConfig<ModelConfigItem>(heroId);
                if (model != null) {
                    StartCoroutine(ShowAvatar(model.DefaultModel));
                }
            }

            
        }
    }

    /// <summary>
    /// Adds one to 1, 10, 50 and 100 and returns every other value unchanged. So Num(10) is 11 and
    /// Num(20) is 20.
    /// </summary>
    int Num(int i) {
        if (i == 1) {
            return 2;
        }
        else if (i == 10) {
            return i + 1;
        }
        else if(i == 50) {
            return i + 1;
        }
        else if (i == 100) {
            return i + 1;
        }

        return i;
    }

    private IEnumerator ShowAvatar(string heroId) {
        // Waits for the CreateModel coroutine to finish before touching Avatar.Model, then resets
        // its scale and plays Idle12.
        yield return StartCoroutine(Avatar.CreateModel(heroId));
        Avatar.Model.transform.localScale = new Vector3(1, 1, 1);
        Avatar.PlayAni(EmAnimation.Idle12);
    }

    public void BrtClickRule() {
        var uiMgr = AppRoot.GetInstance<GameUIManager>();
        uiMgr.ShowRule("0");
    }
}
