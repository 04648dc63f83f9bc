/*
 * Profile and settings popup. On show it hides the ranking and achievement buttons, then fills the
 * player labels from PlayerData and the level config. Panel1 holds the profile view and Panel2
 * holds the switch list. Opening Panel2 sets each SettingSwitchControl's look from the stored
 * values, and those controls call SwitchTo by SendMessage to save music and skill-camera choices.
 * Closing clears two cache counters and returns to the main UI; other buttons lead to login, the
 * notice window, or the ranking and achievement plugin calls.
 */
using System;
using UnityEngine;

public class SettingPanle : PopUIPanel
{
    #region 公共区域
    /// <summary>
    /// 头像
    /// </summary>
    public UISprite Head_icon;
    /// <summary>
    /// VIP 等级
    /// </summary>
    public UIImageLabel Lab_vip;
    /// <summary>
    /// 玩家名称
    /// </summary>
    public UILabel LbPlayerName;
    /// <summary>
    /// 玩家荣誉
    /// </summary>
    public UILabel LbHonor;
    /// <summary>
    /// 信息标签
    /// Index   Info
    /// 0       玩家等级
    /// 1       玩家经验需求
    /// 2       玩家拥有武将数量
    /// 3       永久月卡剩余天数
    /// 4       玩家工会
    /// </summary>
    public UILabel[] Lab_info;
    
    /// <summary>
    /// QQ黄绿钻
    /// </summary>
    public GameObject MBrtQQState;
    /// <summary>
    /// QQ黄绿钻状态
    /// </summary>
    public UISprite QQState;
    /// <summary>
    /// 游戏排行榜按钮
    /// </summary>
    public GameObject Btn_ranking;
    /// <summary>
    /// 游戏成就按钮
    /// </summary>
    public GameObject Btn_achievement;
    /// <summary>
    /// 是否为IOS版本
    /// </summary>
    private bool m_isIos=false;
    /// <summary>
    /// 玩家VIP等级
    /// </summary>
    private int m_vip;
    /// <summary>
    /// 是否绿钻用户
    /// </summary>
    private int m_record=0;
    #endregion

    #region  界面显示

    public override void OnUIShow(object[] args)
    {
        // Both steps run before base.OnUIShow, so the buttons and labels are set before the base
        // class's show step.
        CheckIsIos();
        InitInfo();
        base.OnUIShow(args);
    }

    /// <summary>
    /// 检查是否为IOS
    /// </summary>
    private void CheckIsIos()
    {
        // Both buttons are hidden on every show; no platform value is read here.
        Btn_ranking.SetActive(false);
        Btn_achievement.SetActive(false);
    }

    /// <summary>
    /// 初始信息状态
    /// </summary>
    private void InitInfo()
    {
        LbPlayerName.text = PlayerData.RoleData.r_name;
        int level = PlayerData.RoleData.level;
        LevelConfigItem lci = ConfigManager.GetConfig<LevelConfigItem>(level);
        Lab_info[0].text = level.ToString();
        // Current exp over the level's requirement from its config entry, e.g. 120 exp at a level
        // needing 300 shows "120/300".
        Lab_info[1].text = PlayerData.Exp + "/" + lci.Exp;
        Lab_info[2].text = PlayerData.GetAllRedHeros().Count.ToString();
        // Index 3 always shows the fixed text "99".
        Lab_info[3].text = "99";
        Lab_info[4].text = PlayerData.RoleData.league_name;
        // The sprite name is built in two steps: a base chosen by whether sex is non-zero, then a
        // suffix from CheckShenjiang appended, so the second line must follow the first.
        Head_icon.spriteName = PlayerData.RoleData.sex != 0 ? "roleinfo_14" : "roleinfo_15";
        Head_icon.spriteName += PlayerData.CheckShenjiang(4999000);
        Lab_vip.Text =PlayerData.VipLevel.ToString();
        LbHonor.text =PlayerData.Honor.ToString();
    }

    /// <summary>
    /// 接收Qq状态结果
    /// </summary>
    /// <param name="obj"></param>
    private void GetStateRes(QQStateRes obj)
    {
        CacheData cacheData = AppRoot.GetInstance<CacheData>();

        m_vip = obj.vip;
        // The shared cache takes the new values only while its MyVip still equals 5; otherwise
        // only this panel's fields change.
        if (cacheData.MyVip == 5)
        {
            cacheData.MyVip = m_vip;
            cacheData.Record = obj.record;
        }

        m_record = obj.record;

        // Only values 1 and 2 show the state sprite, each with its own sprite name; any other
        // value leaves QQState as it was and does not hide it.
        switch (m_vip)
        {
            case 1:
                QQState.gameObject.SetActive(true);
                QQState.spriteName = "QQState_11";
                break;
            case 2:
                QQState.gameObject.SetActive(true);
                QQState.spriteName = "QQState_10";
                break;
        }
    }


    protected override void OnClose()
    {
        CacheData cacheData = AppRoot.GetInstance<CacheData>();
        // Both counters are cleared before the base close, and the main UI is shown last.
        cacheData.Cantget1 = 0;
        cacheData.Cantget2 = 0;
        base.OnClose();
        ShowMainUI();
    }

    /// <summary>
    /// 注销按钮
    /// </summary>
    public void OnLogoutBtnClick(GameObject sender)
    {
        GameManager mgr = AppRoot.GetInstance<GameManager>();
        // Login is requested first, then local data is cleared except app-level entries.
        mgr.GotoLogin(true);
        LocalStoreData.ClearAllExceptApp(false);
    }

    #endregion


    internal void SwitchTo(SettingSwitchControl control)
    {
        Debug.Log(control.name);
        // Dispatch goes by GameObject name; names other than switch1 and switch2 do nothing here.
        switch (control.name)
        {
            case "switch1":
                LocalStoreData.SGame.SettingMusicOff = control.Open;
                // Open true sets the global listener to full volume and false mutes all audio.
                AudioListener.volume = control.Open ? 1 : 0;
                break;
            case "switch2":
                LocalStoreData.SGame.SettingBigSkillCamOff = control.Open;
                break;
        }
    }

    internal void OnOpenSettingBtnClick(GameObject sender)
    {
        // Panel2 is shown first, so GetComponentsInChildren finds the switches while they are
        // active.
        Panel2.gameObject.SetActive(true);
        Panel1.gameObject.SetActive(false);
        SettingSwitchControl[] controls = Panel2.GetComponentsInChildren<SettingSwitchControl>();

        foreach (var control in controls)
        {
            switch (control.name)
            {
                case "switch1":
                    control.SetEnable(LocalStoreData.SGame.SettingMusicOff);
                    break;
                case "switch2":
                    // switch2's look comes from PlayerData.IsActiveBigSkillCam, not from the field
                    // SwitchTo writes.
                    control.SetEnable(PlayerData.IsActiveBigSkillCam);
                    break;
                case "switch3":
                case "switch4":
                case "switch5":
                    // The link switches switch3 to switch5 are hidden in this panel.
                    control.gameObject.SetActive(false);
                    break;
            }
        }
    }

    internal void OnSettingBackBtnClick(GameObject sender)
    {
        Panel1.gameObject.SetActive(true);
        Panel2.gameObject.SetActive(false);
    }


    public GameObject Panel1;
    public GameObject Panel2;

    /// <summary>
    /// 点击公告
    /// </summary>
    /// <param name="sender"></param>
    internal void OnNoticeBtnClick(GameObject sender)
    {

        NetworkManager netMgr = AppRoot.GetInstance<NetworkManager>();
        // The request runs as a coroutine on this panel, so Unity stops it if the panel's
        // GameObject is deactivated; the result goes to OnGetNoticeRes.
        StartCoroutine(netMgr.GetNotice(OnGetNoticeRes));

    }
    /// <summary>
    /// 接收公告结果
    /// </summary>
    /// <param name="obj"></param>
    void OnGetNoticeRes(NoticeRes obj)
    {
        Gui.ShowNoticeui(obj);
    }

    void ClearDownloadData()
    {
        GameUIManager uiMgr = AppRoot.GetInstance<GameUIManager>();
        // The confirm gets null for both trailing arguments, and the clearing below follows the
        // call directly in this method.
        uiMgr.ShowConfirm("" +LocalizationManager.Instance.GATData.Get("SettingPanle.cs_0") + ""+ LocalizationManager.Instance.GATData.Get("SettingPanle.cs_0") +LocalizationManager.Instance.GATData.Get("SettingPanle.cs_1") +""  , null, null);
        // All local store data and local files are cleared before going back to login.
        LocalStoreData.ClearAll();
        IOHelp.ClearLocal();
        GameManager gameMgr = AppRoot.GetInstance<GameManager>();
        gameMgr.GotoLogin(true);
    }

    public void OnClickShowRanking()
    {
        // The ranking is shown only from level 10 up; lower levels get the "NotOnTheList" message
        // instead.
        if (PlayerData.Lv >= 10)
        {
            PlusinUnitySend send = AppRoot.GetInstance<PlusinUnitySend>();
            send.GatShowRanking(1, "YOUR_LEADERBOARD_ID");
        }
        else
        {
            GameUIManager uiMgr = AppRoot.GetInstance<GameUIManager>();
            uiMgr.ShowWord(LocalizationManager.GetShowWord("NotOnTheList"));
        }
    }

    public void OnClickShowAchievement()
    {
        PlusinUnitySend send = AppRoot.GetInstance<PlusinUnitySend>();
        send.GatShowAchievement(1);
    }

    public void OnClickShowBound()
    {
        // This button only writes a log line.
        Debug.Log("looklook");
    }
}
