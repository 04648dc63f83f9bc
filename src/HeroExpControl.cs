/*
 * Shows one hero's portrait, level, stars and experience bar in a list entry, and spends the item
 * selected in HaePanel2 on that hero when the entry is clicked or held. Setting Data resets the
 * per-hero counters and redraws everything through ShowData. A click calls HaePanel2.HeroAddExp
 * for one item and then AddExp. A hold starts on the first OnPress, runs Add every 0.15 s, and
 * only calls AddExp locally while jishu counts the items. The next OnPress, or OnDisable, passes
 * that count to HaePanel2.HeroAddExp at once. AddExp changes BattleData.Exp and the level labels
 * itself and stops at the player's level by setting isMax, which blocks further adds until Data is
 * set again.
 */
using System;
using System.Collections;
using GameData;
using UnityEngine;
/// <summary>
/// HeroExpControl
/// </summary>
public class HeroExpControl : MonoBehaviour
{
    //持续时间
    private const float Totle = 0.5f;
    /// <summary>
    /// 英雄品质背景
    /// </summary>
    public UISprite Spr_frame;

    /// <summary>
    /// 特效
    /// </summary>
    public GameObject M_texiao1, M_texiao2, M_texiao3;

    /// <summary>
    /// Shows the max-level text in place of the level number once the hero is capped; ShowData
    /// clears it for each new hero.
    /// </summary>
    public UILabel Lab_manji;

    public HeroListPanel HaePanel;
    /// <summary>
    /// 英雄表
    /// </summary>
    public HeroListPanel2 HaePanel2;

    /// <summary>
    /// 遮罩
    /// </summary>
    public GameObject M_Mask;

    /// <summary>
    /// 使用多少个物品
    /// </summary>
    public UILabel Lab_useCount;

    /// <summary>
    /// 英雄名称
    /// </summary>
    public UILabel Lab_Name;

    /// <summary>
    /// 英雄等级
    /// </summary>
    public UILabel Lab_Lv, Lab_lv2;

    /// <summary>
    /// 英雄经验
    /// </summary>
    public UISprite Spr_exp;

    /// <summary>
    /// 英雄头像
    /// </summary>
    public UISprite Spr_icon;

    /// <summary>
    /// 星星父节点 需排序
    /// </summary>
    public GameObject M_star;
    /// <summary>
    /// 英雄类型
    /// </summary>
    public UISprite AtrType;

    /// <summary>
    /// 英雄数据
    /// </summary>
    [SerializeField]
    private GameData.RedHeroData m_data;

    //当前最大经验
    private int m_nowMaxExp;

    private GameObject m_nowTxGb;

    //是否按下
    private bool m_isPress = false;

    public GameData.RedHeroData Data
    {
        get { return this.m_data; }
        set
        {
            // Assigning Data is the only way out of the capped state, because ShowData is the only
            // place that sets isMax back to false.
            this.m_data = value;
            ShowData(this.m_data);
        }
    }

    public virtual ModelConfigItem Cfg
    {
        get
        {
            // Null while no hero is assigned; virtual so a subclass can supply its config another
            // way.
            return null == this.m_data ? null : this.m_data.ModelData;
        }
    }

    /// <summary>
    /// 显示数据
    /// </summary>
    /// <param name="data"></param>
    private void ShowData(GameData.RedHeroData data)
    {
        // These counters and isMax belong to the previous hero, since Data can be set again on the
        // same component, so they are cleared first.
        jishu = 0;
        jishuCount = 0;
        jishuTip = 0;
        isMax = false;
        // Re-enables input, which the capped branch at the end of this method turns off.
        gameObject.GetComponent<Collider>().enabled = true;
        M_Mask.SetActive(false);
        Lab_Lv.alpha = 1;
        Lab_manji.text = string.Empty;
        GameData.RedHeroBattleData bdata = data.BattleData;
        ModelConfigItem mciem = data.ModelData;

        this.Spr_icon.spriteName = data.Icon;
        // Both sides are cast to int to match the four EmHeroAtrType values; any other value
        // leaves the AtrType sprite unchanged.
        switch ((int)data.ModelData.AtrType)
        {
            case (int)EmHeroAtrType.Atk:
                AtrType.spriteName = 29.ToString();
                break;
            case (int)EmHeroAtrType.Def:
                AtrType.spriteName = 30.ToString();
                break;
            case (int)EmHeroAtrType.Aid:
                AtrType.spriteName = 32.ToString();
                break;
            case (int)EmHeroAtrType.balanced:
                AtrType.spriteName = 31.ToString();
                break;
        }
        this.Lab_Name.text = mciem.Name;
        this.Lab_Lv.text = bdata.Level.ToString();
        Lab_lv2.text = Lab_Lv.text;
        // The LevelConfigItem keyed by the current level gives the experience needed to leave it,
        // cached in m_nowMaxExp for AddExp. Example: Exp 30 with a cost of 120 fills the bar to
        // 0.25.
        var lciem = ConfigManager.GetConfig<LevelConfigItem>((int)bdata.Level);
        this.m_nowMaxExp = lciem.Exp;
        this.Spr_exp.fillAmount = (float)bdata.Exp / (float)lciem.Exp;
        this.SetStar((int)data.BattleData.StarLevel);
        this.Spr_frame.spriteName = "frame" + bdata.Quality;
        // AddExp holds Exp one short of the level cost when it caps, so a hero at the player's
        // level with Exp of at least cost minus one is shown full, and its collider is disabled so
        // it takes no clicks.
        if (bdata.Level == PlayerData.Lv && bdata.Exp >= m_nowMaxExp - 1)
        {
            gameObject.GetComponent<Collider>().enabled = false;
            Spr_exp.color = Color.green;
            StopCoroutine("Huadongtiao");
            Spr_exp.fillAmount = 1;
            M_Mask.SetActive(true);
            Lab_Lv.text = string.Empty;
            Lab_manji.text = "Maxレベル";
        }
    }

    /// <summary>
    /// 设置星星
    /// </summary>
    /// <param name="num"></param>
    private void SetStar(int num)
    {
        // Shows the first num of the five star children, so num 3 shows children 0 to 2, then
        // re-lays the grid.
        for (int i = 0; i < 5; i++)
        {
            M_star.transform.GetChild(i).gameObject.SetActive(num > i);
        }
        M_star.GetComponent<UIGrid>().Reposition();
    }

    #region 经验添加

    /// <summary>
    /// 按钮点击
    /// </summary>
    public void OnClick()
    {
        // m_isLong stays true until 0.1 s after a hold is released (see CheckLong), so the click
        // that follows releasing a hold spends nothing more.
        if (!m_isLong && !isMax)
        {
            //判断满级
            if (m_data.BattleData.Level == PlayerData.Lv)
            {
                // At the player's level, Exp equal to the cost minus one is the cap, so the click
                // does nothing.
                LevelConfigItem cfg = ConfigManager.GetConfig<LevelConfigItem>((int)m_data.BattleData.Level);
                if (m_data.BattleData.Exp == cfg.Exp - 1)
                {
                    return;
                }
            }
            // A BIndex of -1 is handled without looking up the bag: a message is shown and
            // OnUseNull gets a count of 1.
            if (HaePanel2.BIndex == -1)
            {
                GameUIManager gui = AppRoot.GetInstance<GameUIManager>();
                gui.ShowWord("" + LocalizationManager.Instance.GATData.Get("HeroExpControl.cs_1") + "");
                HaePanel2.OnUseNull(1, m_data.BattleData.GeneralID);
            }
            else
            {
                // A missing entry and an empty stack each show their own message and return before
                // anything is spent.
                GameData.BagPropData data = PlayerData.GetPropByIndex(HaePanel2.BIndex);
                if (data == null)
                {
                    GameUIManager gui = AppRoot.GetInstance<GameUIManager>();
                    gui.ShowWord("" + LocalizationManager.Instance.GATData.Get("HeroExpControl.cs_2") + "");
                    HaePanel2.OnUseNull(0, m_data.BattleData.GeneralID);
                    return;
                }

                // A single use is refused unless the stack holds at least one item.
                if (data.Count < 1)
                {
                    GameUIManager gui = AppRoot.GetInstance<GameUIManager>();
                    gui.ShowWord("" + LocalizationManager.Instance.GATData.Get("HeroExpControl.cs_3") + "");
                    HaePanel2.OnUseNull(1, m_data.BattleData.GeneralID);
                    return;
                }
                // The single item is passed to HaePanel2 first; then AddExp adds HaePanel2.AddExp
                // to the hero locally.
                HaePanel2.HeroAddExp(1, m_data.BattleData.GeneralID);
                AddExp(HaePanel2.AddExp);
            }
        }
    }

    /// <summary>
    /// Vertical position of the grandparent when a hold starts. Add skips each tick while that
    /// position differs, so moving the list during a hold spends nothing.
    /// </summary>
    private float m_offectY;

    /// <summary>
    /// 按下
    /// </summary>
    public void OnPress()
    {
        // OnPress works as a toggle, so it relies on press and release events alternating: the
        // first call starts a hold and the next ends it. OnDisable resets the flag when a release
        // never arrives.
        m_isPress = !m_isPress;
        if (m_isPress && isMax == false)
        {
            m_offectY = transform.parent.parent.localPosition.y;

            jishu = 0;
            // Add first runs 0.5 s after the press and then every 0.15 s. If the press ends
            // sooner, Add never runs and the click is left to OnClick.
            InvokeRepeating("Add", 0.5f, 0.15f);
        }
        else
        {
            // Ends a pending or running repeat. The items AddExp applied during the hold (jishu)
            // are passed to HeroAddExp as one batch; for example, six applied items are reported
            // as 6.
            if (IsInvoking("Add"))
            {
                if (jishu > 0)
                {
                    HaePanel2.HeroAddExp(jishu, m_data.BattleData.GeneralID);
                }
                jishu = 0;
                CancelInvoke("Add");
                // m_isLong is cleared 0.1 s later rather than now, so the click that follows this
                // release is still ignored.
                StartCoroutine(CheckLong(0.1f));
            }
        }
    }

    private IEnumerator CheckLong(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        m_isLong = false;
    }

    /// <summary>
    /// 长按事件
    /// </summary>
    bool m_isLong, isMax = false;
    /// <summary>
    /// Runs on each repeat tick of a hold; the first two checks only redraw the capped state and
    /// leave the repeat running until release.
    /// </summary>
    private void Add()
    {
        if (Lab_lv2.text == PlayerData.maxLevel.ToString())
        {
            Spr_exp.color = Color.green;
            StopCoroutine("Huadongtiao");
            Spr_exp.fillAmount = 1;
            M_Mask.SetActive(true);
            Lab_Lv.text = (PlayerData.Lv + 1).ToString();
            Lab_Lv.alpha = 0;
            Lab_lv2.text = PlayerData.Lv.ToString();
            isMax = true;
            Lab_manji.text = "Maxレベル";
            return;
        }
        if (isMax)
        {
            Spr_exp.color = Color.green;
            StopCoroutine("Huadongtiao");
            Spr_exp.fillAmount = 1;
            M_Mask.SetActive(true);
            Lab_Lv.text = (PlayerData.Lv + 1).ToString();
            Lab_Lv.alpha = 0;
            Lab_lv2.text = PlayerData.Lv.ToString();
            isMax = true;
            Lab_manji.text = "Maxレベル";
            return;
        }

        // A tick is skipped while the list is away from where the press began, so a drag is not
        // read as a hold.
        if (transform.parent.parent.localPosition.y != m_offectY)
        {
            return;
        }

        // Marks the hold as real so OnClick ignores the click that comes with its release.
        m_isLong = true;

        //判断第一个拿到的物品
        if (HaePanel2.BIndex == -1)
        {
            GameUIManager gui = AppRoot.GetInstance<GameUIManager>();
            gui.ShowWord("" + LocalizationManager.Instance.GATData.Get("HeroExpControl.cs_6") + "");
            // OnUseNull gets the number of items already applied during this hold.
            HaePanel2.OnUseNull(jishu, m_data.BattleData.GeneralID);
        }
        else
        {
            GameData.BagPropData data = PlayerData.GetPropByIndex(HaePanel2.BIndex);
            if (data == null)
            {
                GameUIManager gui = AppRoot.GetInstance<GameUIManager>();
                gui.ShowWord("" + LocalizationManager.Instance.GATData.Get("HeroExpControl.cs_7") + "");
                HaePanel2.OnUseNull(0, m_data.BattleData.GeneralID);
                return;
            }

            // Count is compared with jishu because the batch goes to HeroAddExp only at release.
            // Example: with Count 5, ticks one to five apply items, and the sixth finds jishu 5
            // and stops.
            if (data.Count <= jishu)
            {
                GameUIManager gui = AppRoot.GetInstance<GameUIManager>();
                gui.ShowWord("" + LocalizationManager.Instance.GATData.Get("HeroExpControl.cs_8") + "");
                HaePanel2.OnUseNull(jishu, m_data.BattleData.GeneralID);
                return;
            }
            AddExp(HaePanel2.AddExp);
        }
    }

    /// <summary>
    /// 经验添加
    /// </summary>
    /// <param name="exp"></param>
    private void AddExp(int exp)
    {

        // Only a new Data sets isMax back to false, so once capped, every later call only
        // redraws the capped state.
        if (isMax)
        {
            Spr_exp.color = Color.green;
            StopCoroutine("Huadongtiao");
            Spr_exp.fillAmount = 1;
            M_Mask.SetActive(true);
            Lab_Lv.text = (PlayerData.Lv + 1).ToString();
            Lab_Lv.alpha = 0;
            Lab_lv2.text = PlayerData.Lv.ToString();
            isMax = true;
            Lab_manji.text = "Maxレベル";
            return;
        }
        // jishuCount is counted again for each call. In the level-up loop it becomes the
        // whole-number part of the bar's end value, which is how many times the bar wraps.
        jishuCount = 0;
        //判断满级
        if (m_data.BattleData.Level == PlayerData.maxLevel)
        {
            Spr_exp.color = Color.green;
            StopCoroutine("Huadongtiao");
            Spr_exp.fillAmount = 1;
            M_Mask.SetActive(true);
            Lab_Lv.text = PlayerData.maxLevel.ToString();
            Lab_Lv.alpha = 0;
            Lab_lv2.text = PlayerData.maxLevel.ToString();
            Lab_manji.text = "Maxレベル";
            isMax = true;
            return;
        }

        // At the player's level with Exp at the cost minus one, only the tip is shown and isMax is
        // set; the bar is left as it is.
        if (m_data.BattleData.Level == PlayerData.Lv)
        {
            LevelConfigItem cfg = ConfigManager.GetConfig<LevelConfigItem>((int)m_data.BattleData.Level);
            if (m_data.BattleData.Exp == cfg.Exp - 1)
            {
                GameUIManager gui = AppRoot.GetInstance<GameUIManager>();
                gui.ShowWord("" + LocalizationManager.Instance.GATData.Get("HeroExpControl.cs_11") + "", transform.position + new Vector3(0, 0, -100), new Vector3(0, 20, -100) + transform.position, Color.green);
                isMax = true;
                return;
            }
        }

        // BattleData.Level is never raised here. Lab_lv2 carries the level reached by earlier
        // adds, so this catches a hero that has climbed to the player's level during the hold.
        if (int.Parse(Lab_lv2.text) == PlayerData.Lv && m_data.BattleData.Exp >= m_nowMaxExp - 1)
        {
            Spr_exp.color = Color.green;
            StopCoroutine("Huadongtiao");
            Spr_exp.fillAmount = 1;
            M_Mask.SetActive(true);
            Lab_Lv.text = (PlayerData.Lv + 1).ToString();
            Lab_Lv.alpha = 0;
            Lab_lv2.text = PlayerData.Lv.ToString();
            isMax = true;
            Lab_manji.text = "Maxレベル";
            return;
        }
        // jishu counts items applied in the current hold. jishuTip counts every item since Data
        // was set and feeds the +N label.
        jishu++;
        jishuTip++;
        m_data.BattleData.Exp += exp;
        // Exp up to and including the cost stays in this level and only animates the bar. Example:
        // Exp 100, cost 120 and an add of 15 give 115, with the bar moving from 100/120 to
        // 115/120.
        if (m_data.BattleData.Exp <= m_nowMaxExp)  //判断经验是否足够升级
        {
            StartTexiao(1);
            jishuCount++;
            UseCountFun();
            //升级动画
            StartCoroutine(Huadongtiao((float)(m_data.BattleData.Exp - exp) / (float)m_nowMaxExp, (float)m_data.BattleData.Exp / (float)m_nowMaxExp));
        }
        else
        {
            // levelDiff is how many levels the hero may still gain before reaching the player's
            // level. Zero or less drops the surplus and clamps Exp.
            int levelDiff = PlayerData.Lv - (int)m_data.BattleData.Level;
            //已满级
            if (levelDiff <= 0)
            {
                GameUIManager gui = AppRoot.GetInstance<GameUIManager>();
                gui.ShowWord("" + LocalizationManager.Instance.GATData.Get("HeroExpControl.cs_13") + "", transform.position + new Vector3(0, 0, -100), new Vector3(0, 20, -100) + transform.position, new Color(0.9f, 0.3f, 0.86f));

                StartTexiao(1);
                StartTexiao(3);
                //满级动画
                StartCoroutine(Huadongtiao((float)(m_data.BattleData.Exp - exp) / (float)m_nowMaxExp, 1f));
                // Exp is clamped one short of the cost, the value that ShowData, OnClick and
                // AddExp treat as capped.
                m_data.BattleData.Exp = m_nowMaxExp - 1;
                Spr_exp.color = Color.green;
                StopCoroutine("Huadongtiao");
                Spr_exp.fillAmount = 1;
                M_Mask.SetActive(true);
                Lab_Lv.text = (PlayerData.Lv + 1).ToString();
                Lab_Lv.alpha = 0;
                Lab_lv2.text = PlayerData.Lv.ToString();
                isMax = true;
                Lab_manji.text = "Maxレベル";
            }
            else
            {
                StartTexiao(2);
                StartTexiao(3);
                GameUIManager gui = AppRoot.GetInstance<GameUIManager>();
                gui.ShowWord("" + LocalizationManager.Instance.GATData.Get("HeroExpControl.cs_15") + "", transform.position + new Vector3(0, 0, -100), new Vector3(0, 20, -100) + transform.position, new Color(0.9f, 0.3f, 0.86f));

                // Takes at most levelDiff steps, each loading the cost of level Lab_Lv + 1.
                // Example: cost 120, next costs 150 and 200, Exp 300. The first step does not fit
                // 270, so Lab_Lv rises by one and m_nowMaxExp becomes 270. The second fits 470, so
                // Exp becomes 30, Lab_Lv rises again and m_nowMaxExp becomes 200.
                for (int i = 1; i <= levelDiff; i++)
                {
                    jishuCount++;
                    UseCountFun();
                    LevelConfigItem cfg = ConfigManager.GetConfig<LevelConfigItem>(int.Parse(Lab_Lv.text) + 1);
                    if (m_data.BattleData.Exp <= m_nowMaxExp + cfg.Exp)
                    {
                        // Outside the player's level, the bar ends at jishuCount plus the fraction
                        // into the new level. For example, 1 plus 80/150 gives about 1.53, which
                        // Huadongtiao draws wrapped.
                        if (int.Parse(Lab_Lv.text) == PlayerData.Lv)
                        {
                        }
                        else
                        {
                            //升级动画
                            StartCoroutine(Huadongtiao((float)(m_data.BattleData.Exp - exp) / (float)m_nowMaxExp, jishuCount + (float)(m_data.BattleData.Exp - m_nowMaxExp) / cfg.Exp));
                        }
                        // m_nowMaxExp holds the summed costs of every level passed, so this one
                        // subtraction removes them all.
                        m_data.BattleData.Exp = m_data.BattleData.Exp - m_nowMaxExp;
                        if (int.Parse(Lab_Lv.text) == PlayerData.Lv)
                        {
                            Spr_exp.color = Color.green;
                            StopCoroutine("Huadongtiao");
                            Spr_exp.fillAmount = 1;
                            M_Mask.SetActive(true);
                            Lab_Lv.text = (PlayerData.Lv + 1).ToString();
                            Lab_Lv.alpha = 0;
                            Lab_lv2.text = PlayerData.Lv.ToString();
                            isMax = true;
                            Lab_manji.text = "Maxレベル";
                        }
                        else
                        {
                            Lab_Lv.text = (int.Parse(Lab_Lv.text) + 1).ToString();
                            Lab_lv2.text = Lab_Lv.text;
                            m_nowMaxExp = cfg.Exp;
                        }
                        break;
                    }
                    // When the label reaches the player's level without the surplus fitting, Exp
                    // is clamped to this loaded cost minus one and the entry is capped.
                    if (int.Parse(Lab_Lv.text) == PlayerData.Lv)
                    {
                        m_data.BattleData.Exp = cfg.Exp - 1;
                        Spr_exp.color = Color.green;
                        StopCoroutine("Huadongtiao");
                        Spr_exp.fillAmount = 1;
                        M_Mask.SetActive(true);
                        Lab_Lv.text = (PlayerData.Lv + 1).ToString();
                        Lab_Lv.alpha = 0;
                        Lab_lv2.text = PlayerData.Lv.ToString();
                        isMax = true;
                        Lab_manji.text = "Maxレベル";
                        break;
                    }
                    Lab_Lv.text = (int.Parse(Lab_Lv.text) + 1).ToString();
                    // The skipped level's cost is added so that the subtraction in a later step
                    // removes it too.
                    m_nowMaxExp = m_nowMaxExp + cfg.Exp;
                }
            }
        }
    }

    //经验添加计数器
    private int jishu;
    private int jishuCount;
    private int jishuTip;
    /// <summary>
    /// 动画升级过程
    /// </summary>
    /// <param name="st"></param>
    /// <param name="ed"></param>
    private IEnumerator Huadongtiao(float st, float ed)
    {
        // An end below the start means the bar wrapped into a new level, so 1 is added; for
        // example, 0.9 to 0.2 becomes 0.9 to 1.2.
        if (st > ed)
        {
            ed++;
        }
        float time = 0;
        while (true)
        {
            time += Time.deltaTime;
            // Interpolates over Totle (0.5 s) of frame time and stops without writing the end
            // value itself.
            if (time >= Totle)
            {
                yield break;
            }
            var cur = Mathf.Lerp(st, ed, time / Totle);
            // Values of 1 or more are drawn by their fractional part, so 1.53 draws as 0.53 and
            // exactly 1.0 draws empty.
            if (cur >= 1)
            {
                cur -= Mathf.Floor(cur);
            }
            Spr_exp.fillAmount = cur;
            // Yielding any non-null value waits one frame.
            yield return 1;
        }
    }

    /// <summary>
    /// 升级特效开始
    /// </summary>
    private void StartTexiao(int num)
    {
        // Effect 3 is turned off and on so it restarts even while still active. Effects 1 and 2
        // are only ever switched on in this class.
        if (num == 3)
        {
            M_texiao3.SetActive(false);
            M_texiao3.SetActive(true);

        }
        else
        {
            switch (num)
            {
                case 1:
                    M_texiao1.SetActive(true);
                    break;
                case 2:
                    M_texiao2.SetActive(true);
                    break;
            }

        }
    }
    #endregion

    /// <summary>
    /// 英雄使用多少个物品
    /// </summary>
    private void UseCountFun()
    {
        // Shows +jishuTip and restarts a 0.3 s timer to hide it, so quick repeated adds keep the
        // label visible.
        Lab_useCount.gameObject.SetActive(true);
        Lab_useCount.text = "+" + jishuTip.ToString();
        if (IsInvoking("CloseUsecount"))
        {
            CancelInvoke("CloseUsecount");
        }
        Invoke("CloseUsecount", 0.3f);

    }

    /// <summary>
    /// 关闭使用数量显示
    /// </summary>
    private void CloseUsecount()
    {
        Lab_useCount.gameObject.SetActive(false);
    }

    /// <summary>
    /// OnDisable
    /// </summary>
    void OnDisable()
    {
        // Resets press and hold flags so a press interrupted by disabling does not leave the
        // toggle inverted, and ends a hold as its release does.
        m_isPress = false;
        m_isLong = false;
        // Mirrors a release in OnPress: items applied so far are passed to HeroAddExp before the
        // repeat is cancelled.
        if (IsInvoking("Add"))
        {
            if (jishu > 0)
            {
                HaePanel2.HeroAddExp(jishu, m_data.BattleData.GeneralID);
            }
            jishu = 0;
            CancelInvoke("Add");
        }
    }
}
