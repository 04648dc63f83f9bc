/*
 * Runs the draw panel with three buttons. Type 1 is free while the free count is under 5 and the
 * cooldown has run out, and otherwise costs 10000 gold. Type 2 is free when its timer has run out,
 * and otherwise costs 280 Ingot. Type 3 always costs 2500 Ingot and gives ten rewards. Shared
 * state lives in RedPointManager.Lottery_res, which holds the free count, the timers, the
 * first-draw keys and the ratio. OnUIShow starts a one-second refresh of the labels. A click sends
 * one network request, and OnLotteryRes charges the currency locally, updates timers, achievements
 * and first-draw marks, and opens the single or ten-draw panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class LotteryPanel : PopUIPanel {
    //畫面邏輯
    public UISprite[] Spr_redPoint;//紅點圖
    public UILabel[] Lab_gold_gold2;//金錢們
    public LotteryBarwin Lbw;//出英雄
    public LotteryOneFa Lof;//單抽
    public LotteryTenFa Ltf;//十抽

    //其他資料
    public UILabel Lab_cgl;//倍數UI
    public UILabel Lab_des1;//倍數說明
    public UILabel Lab_des2;//倍數說明
    public UISprite Spr_first1;//首抽遮罩
    public UISprite Spr_first2;
    public UISprite Spr_first3;

    public UIGrid Grid_SpecialRatio;//倍數特效
    public UILabel[] Lab_money;//寶箱上方標示

    /// <summary>
    /// Cached in Awake and used to start the draw request coroutine.
    /// </summary>
    private NetworkManager m_net;
    /// <summary>
    /// Collider on this panel's own object, turned on for a moment to block clicks while a request
    /// starts.
    /// </summary>
    private BoxCollider m_mBoxcollider;
    private SerData.LotterInfo m_mLotterInfo;

    /// <summary>
    /// Source of Lottery_res, which every refresh, check and result handler reads and writes.
    /// </summary>
    private RedPointManager m_mRpm;
    /// <summary>
    /// Type of the last draw started (1, 2 or 3). OnLotteryRes, OneFaAgain and CloseGetHeroPanel
    /// branch on it.
    /// </summary>
    int m_lastType;

    /// <summary>
    /// 請求中
    /// </summary>
    private bool isQingqiu = false;

    //进行初始化。
    internal override void Awake()
    {
        // The singletons are looked up before base.Awake runs, so they are ready for anything the
        // base class triggers.
        m_mRpm = AppRoot.GetInstance<RedPointManager>();
        m_mBoxcollider = gameObject.GetComponent<BoxCollider>();
        m_net = AppRoot.GetInstance<NetworkManager>();
        base.Awake();
    }

    private void ShuaxinMoney()
    {
        // Index 0 shows gold and index 1 shows gold_bond, so the array needs at least two labels.
        Lab_gold_gold2[0].text = PlayerData.RoleData.gold.ToString();
        Lab_gold_gold2[1].text = PlayerData.RoleData.gold_bond.ToString();
    }
    //每当打开时会执行的程序
    public override void OnUIShow(object[] args)
    {
        base.OnUIShow(args);
        RedPointManager rpm = AppRoot.GetInstance<RedPointManager>();
        // The timers and ratio are only refreshed once the draw state has arrived. Without it,
        // only the money labels update.
        if (rpm.Lottery_res != null && m_mRpm.Lottery_res != null)
        {
            ShuaxinPanel();
        }
        ShuaxinMoney();       
    }

    private void ShuaxinPanel()
    {
        // CheckTime runs now and then every second. It only reads the timers and counts; it does
        // not change them itself.
        InvokeRepeating("CheckTime", 0f, 1f);
        // A first-draw key that is missing means that draw type has not been used yet, so its
        // first-draw mask is turned on. A null dictionary means neither type 2 nor type 3 has been
        // used. This method only turns masks on; OnLotteryRes turns them off.
        if (m_mRpm.Lottery_res.first == null)
        {
            Spr_first2.enabled = true;
            Spr_first3.enabled = true;
        }
        else
        {
            if (!m_mRpm.Lottery_res.first.ContainsKey("2"))
            {
                Spr_first2.enabled = true;
            }
            if (!m_mRpm.Lottery_res.first.ContainsKey("3"))
            {
                Spr_first3.enabled = true;
            }
        }
        // Integer division turns the raw ratio into a step from 0 to 10. For example, 1500 / 300 =
        // 5, so the label shows 20% and five grid children are active, while 299 gives step 0 and
        // 0%.
        SetSpecialRatio(m_mRpm.Lottery_res.specialRatio / 300);
    }

    protected override void OnClose()
    {
        // Brings the main UI back before the base close logic runs.
        ShowMainUI();
        base.OnClose();
    }

    private void CheckTime()
    {
        CheckTime1(); CheckTime2();
    }

    private void CheckTime1()
    {
        // Three states. With 5 or more free draws used, the red point is off and the price is
        // 10000. With the cooldown at 0 or below, the red point is on and the label shows the free
        // draws left. Otherwise a countdown is shown and the price is 10000.
        if (m_mRpm.Lottery_res.freeCount >= 5)
        {
            Spr_redPoint[0].enabled = false;
            Lab_des1.text = "[f56063]"+LocalizationManager.Instance.GATData.Get("LotteryPanel.cs_0")+"[-]";
            Lab_des1.transform.localPosition = new Vector3(0, -257, -5);
            Lab_money[0].text = "10000";
        }
        else
        {
            if (m_mRpm.Lottery_res.freeLastTime <= 0)
            {
                Spr_redPoint[0].enabled = true;
                // Remaining free draws out of 5. For example, a freeCount of 2 shows 3/5.
                Lab_des1.text = "[97d00e]" + LocalizationManager.Instance.GATData.Get("LotteryPanel.cs_1") + " " + (5 - m_mRpm.Lottery_res.freeCount) + "/5[-]";
                Lab_des1.transform.localPosition = new Vector3(0, -257, -5);
                Lab_money[0].text = " " + LocalizationManager.Instance.GATData.Get("LotteryPanel.cs_2") + " ";
            }
            else
            {
                Spr_redPoint[0].enabled = false;
                Lab_des1.text = "[f56063]" + LocalizationManager.Instance.GATData.Get("LotteryPanel.cs_3") + MathHelp.SecondsToString(m_mRpm.Lottery_res.freeLastTime) + "[-]";
                Lab_des1.transform.localPosition = new Vector3(0, -257, -5);
                Lab_money[0].text = "10000";
            }
        }

    }

    private void CheckTime2()
    {
        // A timer at 0 or below means the type 2 draw is free. The red point turns on, the
        // description label is hidden, and the price label shows the free text instead of 280.
        if (m_mRpm.Lottery_res.goldLastTime <= 0)
        {
            Spr_redPoint[1].enabled = true;
            Lab_des2.text = "[97d00e]" + LocalizationManager.Instance.GATData.Get("LotteryPanel.cs_4") + "[-]";
            Lab_des2.enabled = false;
            Lab_des2.transform.localPosition = new Vector3(0, -257, -5);
            Lab_money[1].text = " "+LocalizationManager.Instance.GATData.Get("LotteryPanel.cs_5")+" ";
        }
        else
        {
            Spr_redPoint[1].enabled = false;
            Lab_des2.text = "[f56063]" + LocalizationManager.Instance.GATData.Get("LotteryPanel.cs_6") + MathHelp.SecondsToString(m_mRpm.Lottery_res.goldLastTime) + "[-]";
            Lab_des2.enabled = true;
            Lab_des2.transform.localPosition = new Vector3(0, -257, -5);
            Lab_money[1].text = "280";
        }
    }
    /// <summary>
    /// 設置倍率狀態
    /// </summary>
    /// <param name="num"></param>
    public void SetSpecialRatio(int num)
    {
        Lab_cgl.text =GetSpecialRatioTest( num) + "%";
        // Always walks ten children, so the grid must have at least ten. Child i is active only
        // when i < num, so num 3 lights children 0 to 2.
        for (int i = 0; i < 10; i++)
        {
            Grid_SpecialRatio.transform.GetChild(i).gameObject.SetActive(i < num);
        }
    }
    /// <summary>
    /// 倍率测试
    /// </summary>
    /// <param name="num"></param>
    /// <returns></returns>
    private string GetSpecialRatioTest(int num)
    {
        // Maps a step index to its percentage text. There are 11 entries, so steps 0 to 10 are
        // valid.
        List<string> rat = new List<string>() { "0", "1", "5", "10", "15", "20","25", "30", "40", "50", "100" };
        // Any step above 10 falls back to the first entry, 0.
        if (num <= rat.Count - 1)
        {
            return "" + rat[num];
        }
        else
        {
            return "" + rat[0];
        }
    }

    public void ShowTenFaHero(int heroId, SerData.SerRedHeroData srhd, bool newHeroPiece, int pieceCount)
    {
        // Opened while the ten-draw reveal is running.
        Lbw.gameObject.SetActive(true);
        Lbw.Show(heroId, srhd, newHeroPiece, pieceCount);
        // Pauses the card reveal. CloseGetHeroPanel resumes it with GoAgain once this hero panel
        // is closed.
        Ltf.StopGo();
    }

    /// <summary>
    /// 按下拜房
    /// </summary>
    /// <param name="sender"></param>
    public void OnClickBf(GameObject sender)
    {
        // Picks the draw type from the clicked button's GameObject name. Any other name does
        // nothing.
        switch (sender.name)//1.btn_bf1 2.btn_bf2 3.btn_bf3
        {
            case "btn_bf1":
                OnClickBaiFang(1);
                break;

            case "btn_bf2":
                OnClickBaiFang(2);
                break;

            case "btn_bf3":
                OnClickBaiFang(3);
                break;

            default:

                break;
        }
    }

    /// <summary>
    /// 拜房按鈕
    /// </summary>
    /// <param name="num"></param>
    private void OnClickBaiFang(int num) {
        // Blocks repeated clicks until the current request's result arrives.
        if (isQingqiu)
        {
            return;
        }
        if (num==1)
        {
            // All 5 free type 1 draws are used up, so the gold price is checked locally before the
            // request is sent.
            if (m_mRpm.Lottery_res.freeCount >= 5)
            {
                if (PlayerData.RoleData.gold >= 10000)
                {
                    // Each accepted branch blocks clicks on the panel briefly, records the type
                    // for OnLotteryRes, sets the in-flight flag and then starts the request. The
                    // ten-draw blocks for 1 second; the others block for 0.5 seconds.
                    OpenZhezhao(0.5f);
                    m_lastType = 1;
                    isQingqiu = true;
                    StartCoroutine(m_net.Lottery(OnLotteryRes, m_lastType));
                }
                else
                {
                    GameUIManager m_mGameUnit = AppRoot.GetInstance<GameUIManager>();
                    m_mGameUnit.ShowWord("10000金貨が必要です。", new Vector3(-300, 140, -100), new Vector3(-300, 160, -100), Color.red);
                }
            }
            else
            {
                // A free draw is still available and its cooldown has run out, so the request is
                // sent with no local cost check.
                if (m_mRpm.Lottery_res.freeLastTime <= 0)
                {
                    OpenZhezhao(0.5f);
                    m_lastType = 1;
                    isQingqiu = true;
                    StartCoroutine(m_net.Lottery(OnLotteryRes, m_lastType));
                }
                else
                {
                    // The free draw is still cooling down, so this draw is treated as a paid one.
                    if (PlayerData.RoleData.gold >= 10000)
                    {
                        OpenZhezhao(0.5f);
                        m_lastType = 1;
                        isQingqiu = true;
                        StartCoroutine(m_net.Lottery(OnLotteryRes, m_lastType));
                    }
                    else
                    {
                        GameUIManager m_mGameUnit = AppRoot.GetInstance<GameUIManager>();
                        m_mGameUnit.ShowWord("10000金貨が必要です。", new Vector3(-300, 140, -100), new Vector3(-300, 160, -100), Color.red);
                    }
                }
            }
        }
        else
        {
            if (num==2)
            {
                // The type 2 timer has run out, so this draw is free.
                if(m_mRpm.Lottery_res.goldLastTime <= 0)
                {
                    OpenZhezhao(0.5f);
                    m_lastType = 2;
                    isQingqiu = true;
                    StartCoroutine(m_net.Lottery(OnLotteryRes, m_lastType));
                }
                else
                {
                    // Otherwise it needs 280 Ingot. A failed check shows a floating red message
                    // above this button's x position.
                    if (PlayerData.Ingot >= 280)
                    {
                        OpenZhezhao(0.5f);
                        m_lastType = 2;
                        isQingqiu = true;
                        StartCoroutine(m_net.Lottery(OnLotteryRes, m_lastType));
                    }
                    else
                    {
                        GameUIManager m_mGameUnit = AppRoot.GetInstance<GameUIManager>();
                        m_mGameUnit.ShowWord("280元宝が必要です。", new Vector3(0, 140, -100), new Vector3(0, 160, -100), Color.red);
                    }
                }
            }
            else
            {
                if (num==3)
                {
                    // The ten-draw has no free path and always needs 2500 Ingot.
                    if (PlayerData.Ingot >= 2500)
                    {
                        OpenZhezhao(1f);
                        m_lastType = 3;
                        isQingqiu = true;
                        StartCoroutine(m_net.Lottery(OnLotteryRes, m_lastType));
                    }
                    else
                    {
                        GameUIManager m_mGameUnit = AppRoot.GetInstance<GameUIManager>();
                        m_mGameUnit.ShowWord("2500元宝が必要です。", new Vector3(300, 140, -100), new Vector3(300, 160, -100), Color.red);
                    }
                }
            }
        }
    }
    /// <summary>
    /// 拜房之后的結果!
    /// </summary>
    /// <param name="obj"></param>
    private void OnLotteryRes(LotteryRes obj)
    {
        // Cleared first, so the panel takes clicks again even while the result panels play.
        isQingqiu = false;
        CacheData cd = AppRoot.GetInstance<CacheData>();
        // Raises CacheData counter 7 by one and the TaskManager draw count by one for every
        // result, whatever its type.
        cd.Num_add(7, 1);
        TaskManager m_mTask = AppRoot.GetInstance<TaskManager>();
        m_mTask.m_baifangCount += 1;
        // The type 3 draw always deducts a fixed 2500 Ingot here, locally and after the server
        // reply. The type 1 and type 2 draws deduct the amount the reply reports.
        if (m_lastType == 3)
        {
            #region 成就
            //成就
            BussinessInfoRes m_mBirb = LitJson.JsonMapper.ToObject<BussinessInfoRes>(LocalStoreData.SOperator.GetString("type1_4"), true);
            if (m_mBirb != null)
            {
                if (LocalStoreData.SOperator.GetInt("type19") == 1)
                {
                    if (m_mBirb.progress == null)
                    {
                        m_mBirb.progress = new Dictionary<int, int>();
                        m_mBirb.progress.Add(3, 1);
                    }
                    else
                    {
                        if (!m_mBirb.progress.ContainsKey(3))
                        {
                            m_mBirb.progress.Add(3, 1);
                        }
                        else
                        {
                            m_mBirb.progress[3] += 1;
                        }
                    }
                    // The entry is written back to local storage, and the achievement red point is
                    // worked out again from the new value.
                    string mjson = LitJson.JsonMapper.ToJson(m_mBirb);
                    LocalStoreData.SOperator.SetString("type1_4", mjson);
                    RedPointManager rpm = AppRoot.GetInstance<RedPointManager>();
                    rpm.Active19RedPoint = rpm.CheckActive19RedPoint();
                }
            }
            #endregion

            Ltf.gameObject.SetActive(true);
            Ltf.Show(obj);
            PlayerCost pc = new PlayerCost();
            pc.Ingot = 2500;
            PlayerData.Cost(pc);
            // Turns off the first-draw mask and records key 3, so that ShuaxinPanel keeps the mask
            // off the next time the panel opens.
            Spr_first3.enabled = false;

            if (m_mRpm.Lottery_res.first == null)
            {
                m_mRpm.Lottery_res.first = new Dictionary<string, LogicFirstData>();
                m_mRpm.Lottery_res.first.Add("3", new LogicFirstData());
            }
            else
            {
                if (!m_mRpm.Lottery_res.first.ContainsKey("3"))
                {
                    m_mRpm.Lottery_res.first.Add("3", new LogicFirstData());
                }
            }
        }
        else
        {
            if (m_lastType == 2)
            {
                #region 成就
                //成就
                BussinessInfoRes m_mBirb = LitJson.JsonMapper.ToObject<BussinessInfoRes>(LocalStoreData.SOperator.GetString("type1_4"), true);
                if (m_mBirb != null)
                {
                    if (LocalStoreData.SOperator.GetInt("type19") == 1)
                    {
                        if (m_mBirb.progress == null)
                        {
                            m_mBirb.progress = new Dictionary<int, int>();
                            m_mBirb.progress.Add(2, 1);
                        }
                        else
                        {
                            if (!m_mBirb.progress.ContainsKey(2))
                            {
                                m_mBirb.progress.Add(2, 1);
                            }
                            else
                            {
                                m_mBirb.progress[2] += 1;
                            }
                        }
                        string mjson = LitJson.JsonMapper.ToJson(m_mBirb);
                        LocalStoreData.SOperator.SetString("type1_4", mjson);
                        RedPointManager rpm = AppRoot.GetInstance<RedPointManager>();
                        rpm.Active19RedPoint = rpm.CheckActive19RedPoint();
                    }
                }
                #endregion
                // Passes true to mark the single-draw panel as the type 2 variant, and false for
                // type 1.
                Lof.gameObject.SetActive(true);
                Lof.Show(obj, true);
                // A positive gold_b2 in the reply means the draw was paid, so that amount of Ingot
                // is deducted. Zero or less means it was the free draw.
                if (obj.gold_b2 > 0)
                {
                    PlayerCost pc = new PlayerCost();
                    pc.Ingot = obj.gold_b2;
                    PlayerData.Cost(pc);
                }
                else
                {
                    // After a free draw the timer restarts at 172800. It is passed on to
                    // RedPointManager and the labels are set straight away, without waiting for
                    // the next CheckTime tick.
                    m_mRpm.Lottery_res.goldLastTime = 172800;
                    RedPointManager rpm2 = AppRoot.GetInstance<RedPointManager>();
                    rpm2.M_goldLastTime(m_mRpm.Lottery_res.goldLastTime, true);
                    Spr_redPoint[1].enabled = false;
                    Lab_des2.text = "[f56063]" + LocalizationManager.Instance.GATData.Get("LotteryPanel.cs_12") + " " + LocalizationManager.Instance.GATData.Get("LotteryPanel.cs_2") + MathHelp.SecondsToString(m_mRpm.Lottery_res.goldLastTime) + "[-]";
                    Lab_des2.enabled = true;
                    Lab_des2.transform.localPosition = new Vector3(-100, -257, -5);
                    Lab_money[1].text = "280";
                }
                // Records key 2 as used, in the same way as key 3 is recorded for the ten-draw.
                Spr_first2.enabled = false;

                if (m_mRpm.Lottery_res.first == null)
                {
                    m_mRpm.Lottery_res.first = new Dictionary<string, LogicFirstData>();
                    m_mRpm.Lottery_res.first.Add("2", new LogicFirstData());
                }
                else
                {
                    if (!m_mRpm.Lottery_res.first.ContainsKey("2"))
                    {
                        m_mRpm.Lottery_res.first.Add("2", new LogicFirstData());
                    }
                }
            }
            else
            {
                if (m_lastType == 1)
                {
                    #region 成就
                    //成就

                    BussinessInfoRes m_mBirb = LitJson.JsonMapper.ToObject<BussinessInfoRes>(LocalStoreData.SOperator.GetString("type1_4"), true);
                    if (m_mBirb != null)
                    {
                        if (LocalStoreData.SOperator.GetInt("type19") == 1)
                        {
                            if (m_mBirb.progress == null)
                            {
                                m_mBirb.progress = new Dictionary<int, int>();
                                m_mBirb.progress.Add(1, 1);
                            }
                            else
                            {
                                if (!m_mBirb.progress.ContainsKey(1))
                                {
                                    m_mBirb.progress.Add(1, 1);
                                }
                                else
                                {
                                    m_mBirb.progress[1] += 1;
                                }
                            }
                            string mjson = LitJson.JsonMapper.ToJson(m_mBirb);
                            LocalStoreData.SOperator.SetString("type1_4", mjson);
                            RedPointManager rpm = AppRoot.GetInstance<RedPointManager>();
                            rpm.Active19RedPoint = rpm.CheckActive19RedPoint();
                        }
                    }
                    #endregion

                    Lof.gameObject.SetActive(true);
                    Lof.Show(obj, false);
                    // A positive gold in the reply is deducted as gold. Zero or less means a free
                    // draw was used.
                    if (obj.gold > 0)
                    {
                        PlayerCost pc = new PlayerCost();
                        pc.Gold = obj.gold;
                        PlayerData.Cost(pc);
                    }
                    else
                    {
                        RedPointManager rpm2 = AppRoot.GetInstance<RedPointManager>();
                        // The free count goes up on the shared RedPointManager state, and
                        // CheckTime1 reads that count.
                        rpm2.Lottery_res.freeCount += 1;
                        // The fifth free draw ends the free draws. The cooldown is set to 999999
                        // with false passed, and the price goes back to 10000.
                        if (rpm2.Lottery_res.freeCount >= 5)
                        {
                            rpm2.M_freeLastTime(999999, false);
                            Spr_redPoint[0].enabled = false;
                            Lab_des1.text = "[f56063]" + LocalizationManager.Instance.GATData.Get("LotteryPanel.cs_13") + "[-]";
                            Lab_des1.transform.localPosition = new Vector3(-70, -257, -5);
                            Lab_money[0].text = "" + 10000;
                        }
                        else
                        {
                            // With free draws left, the next one is available after a 600
                            // cooldown. For example, after the 2nd free draw, 3 remain.
                            m_mRpm.Lottery_res.freeLastTime = 600;
                            rpm2.M_freeLastTime(m_mRpm.Lottery_res.freeLastTime, true);
                            Spr_redPoint[0].enabled = false;
                            Lab_des1.text = "[f56063]" + LocalizationManager.Instance.GATData.Get("LotteryPanel.cs_14") + " " + LocalizationManager.Instance.GATData.Get("LotteryPanel.cs_3") + MathHelp.SecondsToString(m_mRpm.Lottery_res.freeLastTime) + "[-]";
                            Lab_des1.transform.localPosition = new Vector3(-100, -257, -5);
                            Lab_money[0].text = "" + 10000;
                        }
                    }
                }
            }
        }
        // Refreshes the money labels after any deduction above.
        ShuaxinMoney();
    }

    private void OpenZhezhao(float delay)
    {
        // The collider swallows clicks until Openzz runs after the delay.
        m_mBoxcollider.enabled = true;
        // Invoke looks the method up by its name, so Openzz must keep that name.
        Invoke("Openzz", delay);
    }
    private void Openzz()
    {
        m_mBoxcollider.enabled = false;
    }

    public void ShowGetHeroPanel(int heroId, SerData.SerRedHeroData srhd, bool newHeroPiece = false, int pieceCount = 0)
    {
        Lbw.gameObject.SetActive(true);
        Lbw.Show(heroId, srhd, newHeroPiece, pieceCount);
    }

    public void CloseGetHeroPanel()
    {
        Debug.Log("CloseGetHeroPanel");
        Lbw.gameObject.SetActive(false);
        // Only the ten-draw has a paused reveal, so GoAgain continues it from the next card.
        if (m_lastType == 3)
        {
            Ltf.GoAgain();
        }
    }

    public void OneFaAgain()
    {
        Lof.gameObject.SetActive(false);
        // Closes the single-draw result and repeats the same type, with the usual cost and
        // in-flight checks. A type 3 value does nothing here.
        if (m_lastType == 1)
        {
            OnClickBaiFang(1);
        }
        else if (m_lastType == 2)
        {
            OnClickBaiFang(2);
        }
    }

    public void OnCloseOneFa()
    {
        Lof.gameObject.SetActive(false);
    }

    public void TenFaAgain()
    {
        Ltf.gameObject.SetActive(false);
        // The ten-draw panel is hidden first, and a new ten-draw then goes through the same checks
        // as a click.
        OnClickBaiFang(3);
    }

    public void OnCloseTenFa()
    {
        Ltf.gameObject.SetActive(false);
    }
}
