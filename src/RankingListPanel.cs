/*
 * A pop-up with two tabs, a ranking list and a rewards panel. Choosing a tab calls ShowPanel,
 * which toggles the panels and, for the ranking tab, requests the list through NetworkManager
 * unless isClicked[0] marks it as loaded. The reply fills the player's own row, the reward amount
 * label, the highlighted reward button and a grid of RankControlUi rows. A 300-second countdown
 * starts on the first show; once it reaches zero, every later show clears both flags and reloads
 * the current tab. Reward buttons whose sprite is "bt1" request the reward, and that reply passes
 * the negated amount as the Ingot cost.
 */
using UnityEngine;

//排行榜界面类
public class RankingListPanel : PopUIPanel
{
    //关卡分享的容焕等级
    public UILabel m_guanjiLabel;
    //五个领奖按钮
    public UISprite[] awards_btns;
    //信息展示预设
    public GameObject rankControl;
    //排行榜面板,领奖面板
    public GameObject m_rankPanel, m_awardsPanel;
    /// <summary>
    /// Shown and hidden together with the ranking panel.
    /// </summary>
    public GameObject rank_za;
    //排行榜展示grid,领奖展示grid
    public UIGrid m_rankGrid, m_awardsGrid;
    //自己的信息展示的transform
    Transform m_me;
    
    //面板类型
    internal enum PanelType 
    {
        rank,
        awards
    }

    /// <summary>
    /// Index 0 marks the ranking list as loaded and index 1 marks the rewards tab, so the array
    /// needs at least two entries.
    /// </summary>
    public bool[] isClicked;
    NetworkManager m_net;
    /// <summary>
    /// Resolved from AppRoot on first use, then cached in m_net.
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

    /// <summary>
    /// Seconds left before data may be refetched. Awake sets it to 300, daojishi lowers it by one
    /// each second, and nothing shown here resets it.
    /// </summary>
    int Countdown;
    /// <summary>
    /// Last selected tab. Until a tab is chosen it holds the enum default, rank.
    /// </summary>
    PanelType m_ftype;


   
    internal override void Awake()
    {
        base.Awake();
        Countdown = 300;
        m_me = transform.FindChild("obj/anim/Me");
    }
    public override void OnUIShow(object[] args)
    {
        base.OnUIShow(args);
        // Because Countdown stays at zero once reached, this branch runs on every later show and
        // forces a refetch.
        if (Countdown <= 0)
        {
            isClicked[0] = false;
            isClicked[1] = false;
            ShowPanel(m_ftype);
        }

        // The check keeps repeated shows from stacking timers. The first tick runs at once, then
        // one runs every second.
        if (!IsInvoking("daojishi"))
        {
            InvokeRepeating("daojishi", 0, 1);
        }
    }


    protected override void OnClose()
    {
        ShowMainUI();

        base.OnClose();
    }

    private void daojishi() 
    {
        // At zero the repeating call is cancelled and Countdown stays at 0.
        if (Countdown <= 0)
        {
            CancelInvoke("daojishi");
        }
        else 
        {
            Countdown--;
        }
    }
    
    //两个选项卡的按钮触发事件
    internal void OnOperationSelect(UICheckbox sender)
    {
        if (sender.isChecked)
        {
            // A sender with any other name leaves m_ftype unchanged, but the current tab is still
            // shown again.
            switch (sender.name)
            {
                case "btn_1":
                   
                    m_ftype = PanelType.rank;
                    break;
                case "btn_2":
                    m_ftype = PanelType.awards;
                    break;
                default:
                    break;
            }
            ShowPanel(m_ftype);
        }
    }
    /// <summary>
    /// 展示两个选项卡的面板及数据加载
    /// </summary>
    private void ShowPanel(PanelType type)
    {
        switch (type)
        {
            case PanelType.rank:
                m_rankPanel.SetActive(true);
                rank_za.SetActive(true);
                m_awardsPanel.SetActive(false);

                // The request is skipped while the list counts as loaded, which lasts until the
                // countdown clears the flag.
                if (!isClicked[0])
                {

                    StartCoroutine(Network.GetRankingList(OnGetRankingListRes));
                }


                break;
            case PanelType.awards:
                m_rankPanel.SetActive(false);
                rank_za.SetActive(false);
                m_awardsPanel.SetActive(true);

                if (!isClicked[1])
                {

                }

                break;
            default:
                break;
        }
    }

    //排行榜数据请求收到回调后触发事件
    void OnGetRankingListRes(RankingListRes obj)
    {
        // Marks the list as loaded before any UI is filled.
        isClicked[0] = true;
        Debug.Log("ok");
        // -1 shows localized text, while any other value, including 0, is shown as a number.
        m_me.GetChildComponent<UILabel>("me/Lab/lab_paiming").text = (obj.myRank != -1) ? (obj.myRank.ToString()) : (string.Empty+LocalizationManager.Instance.GATData.Get("RankingListPanel.cs_0")+string.Empty);
        m_me.GetChildComponent<UILabel>("me/Lab/lab_name").text = PlayerData.Name;
        m_me.GetChildComponent<UILabel>("me/Lab/lab_level").text = PlayerData.Lv.ToString();
        m_me.GetChildComponent<UILabel>("me/Lab/lab_rongyu").text = PlayerData.Honor.ToString();
        // A rank of zero or below hides the tier sprite, and a positive rank uses the same bands
        // as the rows.
        if (obj.myRank <= 0)
        {
            UISprite sprite = m_me.GetChildComponent<UISprite>("me/Spr/spr_jibie");
            sprite.enabled = false;
        }
        else 
        {
            UISprite sprite = m_me.GetChildComponent<UISprite>("me/Spr/spr_jibie");
            sprite.enabled = true;
            sprite.spriteName = getSpr_jibieNmae(obj.myRank);
        }
        // Ranks 1 to 3 show 10000 and every other rank, unranked included, shows 5000.
        if (obj.myRank > 0 && obj.myRank <= 3)
        {
            m_guanjiLabel.text = "10000";
        }
        else
        {
            m_guanjiLabel.text = "5000";

        }

        //领奖按钮处理
       int tag = 0;
        // tag is the index of the one button set to "bt1". The order runs opposite to the tiers:
        // rank 120 gives tag 3, so awards_btns[3] lights. 10000 matches no index, so an unranked
        // player or a true awardTag leaves all five on "bt2". awards_btns needs at least five
        // entries.
        if (obj.myRank <= 0 || obj.awardTag)
        {
            tag = 10000;
        }
        else if (obj.myRank < 50)
        {
            tag = 4;
        }
        else if (obj.myRank < 500)
        {
            tag = 3;
        }
        else if (obj.myRank < 2500)
        {
            tag = 2;
        }
        else if (obj.myRank < 5000)
        {
            tag = 1;
        }
        else 
        {
            tag = 0;
        }

        for (int i = 0; i < 5; i++)
        {
            if (i == tag)
            {
                awards_btns[i].spriteName = "bt1";
            }
            else 
            {
                awards_btns[i].spriteName = "bt2";
            }
        }

        

        // The row count comes from obj.rank, but the row data is read from obj.realrank, which
        // must have at least as many entries.
        if (obj.rank != null)
        {
            //构造勇者榜
            if (m_rankGrid.transform.childCount == 0)
            {
                for (int i = 0, iend = obj.rank.Count; i < iend; i++)
                {
                    GameObject go = Instantiate(rankControl) as GameObject;

                    go.transform.parent = m_rankGrid.transform;

                    go.transform.localScale = Vector3.one;

                    m_rankGrid.Reposition();



                    RankControlUi rcu = go.GetComponent<RankControlUi>();
                    rcu.SetRankInfo(obj.realrank[i].rongyu, obj.realrank[i].uid, obj.realrank[i].name, obj.realrank[i].level, obj.realrank[i].paiming_fresh, m_rankGrid.transform.childCount);

                }
            }
            //更新勇者榜
            else if (m_rankGrid.transform.childCount > 0)
            {
                // Later replies reuse existing rows, create a row only when the list grew, and
                // update each row with rank i + 1.
                for (int i = 0, iend = obj.rank.Count; i < iend; i++)
                {
                    if (i >= m_rankGrid.transform.childCount)
                    {
                        GameObject go = Instantiate(rankControl) as GameObject;
                        go.transform.parent = m_rankGrid.transform;
                        go.transform.localScale = Vector3.one;
                    }
                    // A row created just above was appended at index i, since i equals the
                    // previous childCount, so GetChild(i) returns it.
                    Transform row = m_rankGrid.transform.GetChild(i);
                    row.gameObject.SetActive(true);
                    RankControlUi rcu = row.GetComponent<RankControlUi>();
                    rcu.SetRankInfo(obj.realrank[i].rongyu, obj.realrank[i].uid, obj.realrank[i].name, obj.realrank[i].level, obj.realrank[i].paiming_fresh, i + 1);
                }
                // Surplus rows from a longer earlier list are hidden, not destroyed, and are
                // reused if the list grows again.
                for (int i = obj.rank.Count; i < m_rankGrid.transform.childCount; i++)
                {
                    m_rankGrid.transform.GetChild(i).gameObject.SetActive(false);
                }
                m_rankGrid.Reposition();

            }
        }
        else 
        {
            Debug.Log("kong");
        }
    }

    //获得等级图片
    string getSpr_jibieNmae(int m_paiming)
    {
        if (m_paiming < 50)
        {
            return "jb1";
        }
        else if (m_paiming < 500)
        {
            return "jb2";
        }
        else if (m_paiming < 2500)
        {
            return "jb3";
        }
        else if (m_paiming < 5000)
        {
            return "jb4";
        }
        else
        {
            return "jb5";
        }
    }


    //关卡奖励的触发选择事件
    public void OnAwardsBtnClick(GameObject sender)
    {

        Debug.Log(sender.name);
        // Only a button whose "bg" child shows "bt1" sends a request, and the sender must have
        // that child.
        if (sender.GetChildComponent<UISprite>("bg").spriteName == "bt1")
        {
            // Stored so the reply can reset this button. A second click before the reply replaces
            // it.
            nowAwardsBtn = sender;
            StartCoroutine(Network.GetRankingAwards(OnGetRankingAwardsRes));
           
        }
    }
   GameObject nowAwardsBtn;
    //关卡奖励信息收到回调后触发事件
    private void OnGetRankingAwardsRes(RankingAwardsRes obj)
    {

        // Switching to "bt2" stops this button from passing the check in OnAwardsBtnClick again.
        nowAwardsBtn.GetChildComponent<UISprite>("bg").spriteName = "bt2";
        // Gold and Food are zero, and Ingot is the negative of goldBond2 from the reply.
        PlayerData.Cost(new PlayerCost()
        {
            Gold = 0,
            Food = 0,
            Ingot = -obj.goldBond2
        });
    }
}
