/*
 * Drives the main-town screen: it shows the player's level, experience bar, currencies, energy and
 * a row of red-point badges, all refreshed every frame in Update from PlayerData and
 * RedPointManager. OnUIShow asks the scene's TownControl to refresh its buildings. It then counts
 * completed main-line tasks, first waiting for hero data if that is not loaded, and schedules a
 * soft-guide check. OnWaitStart waits for GameReady, fetches the managers, then starts the
 * repeating marquee check and the one-shot online-reward check; the online-reward code reads
 * m_redPointManager and so depends on that order. The marquee code merges pending system, trumpet
 * and normal messages into PlayerData's play queues and shows at most one message per check, in
 * that priority. Building taps reach the panel through the static SetMenu, which swaps in a single
 * menu and animates its children.
 */
#region Using Namespace
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GameData;
using LinKingLib;
using UnityEngine;
#endregion
/// <summary>
/// 主城
/// </summary>
public sealed class TownMainUIPanel2 : GamePanel
{
    public UIImageLabel VipLv;//vip等级
    public UISprite Spr_leijiSign;//累计签到图标
    /// <summary>
    /// Both entries share one parent object, which is shown only while RedPointManager reports that
    /// an online reward exists; CheckLinereward and LineReward then show exactly one of the two
    /// children.
    /// </summary>
    public GameObject[] Spr_LineReward;//在线奖励图标 0九宫格1已领取
    public UILabel Lab_LineReward;//在线奖励倒计时
    public Paomadeng Pmd;//跑马灯
    public UISprite Spr_shop_RedPoint;//商店红点
    public UISprite Spr_lottery_RedPoint;//抽卡红点
    public UISprite Spr_task_RedPoint;//任务红点
    public UISprite Spr_sign_RedPoint;//签到红点
    public UISprite Spr_chat_RedPoint;//聊天红点
    public GameObject[] Gb_Chat;    //聊天动画
    public UISprite Spr_operator_RedPoint;//运营活动红点
    public UISprite Spr_hero_RedPoint;//英雄红点
    public UISprite Spr_friend_RedPoint;//好友红点

    public UIImageLabel LbiLv;
    public UISprite SpPic;
    public UILabel LbName;
    public UILabel LbVip;
    public UILabel LbIngot;
    public UILabel LbEnergy;
    public UILabel LbFood;             //军粮
    public UILabel LbGold;
    public GameObject Res;
    public GameObject MenuDefault;
    public GameObject MenuZhucheng;
    public GameObject MenuBar;
    public GameObject MenuCamp;
    public GameObject MenuTiejiangPu;
    public GameObject MenuJingjiChang;
    public GameObject MenuMail;
    public GameObject MenuGold;
    public GameObject MenuDrink;
    public GameObject MenuWall;
    public GameObject MenuShop;

    public GameObject Icon_operator;//运营活动图标

    public GameObject FightGo;      //指引战斗按钮

    public GameObject UpLv;//升级
    public GameObject Plunder;//掠夺清除
    public GameObject Recharge;//充值奖励
    public GameObject ActiveCenter;//活动中心
    public GameObject PremierRechargeReward;//初件充值
    /// <summary>
    /// Fetched in OnWaitStart once GameManager.GameReady is true; nothing in this class reads it.
    /// </summary>
    private NetworkManager m_net;
    /// <summary>
    /// Assigned in OnWaitStart; CheckLinereward and LineReward read it, and both run only after
    /// that assignment.
    /// </summary>
    private RedPointManager m_redPointManager;
    /// <summary>
    /// Assigned in OnUIShow. CheckZhuxianIsComplete reads it for the friend and bounty task types.
    /// </summary>
    private CacheData m_cacheData;
    public UILabel ZeroState;//0点禁言
    /// <summary>
    /// Seconds since 1970-01-01 on the local clock, recomputed at the start of every CheckMarquee
    /// and compared with the marquee play-time stamps.
    /// </summary>
    private int m_nowTimeTick;
    /// <summary>
    /// The building menu now on screen, or null. OpenBuildingMenu compares it by reference so it
    /// does not reopen the same menu, and PlayMenuItem animates whatever it holds.
    /// </summary>
    private GameObject m_cur;
    /// <summary>
    /// Lazily filled cache that maps a player level to the experience needed for the next level. It
    /// is built by GetMaxLv and never cleared.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, int> m_maxexp;
    public GameObject Down;//底部十个按钮
    public UISprite SpExp;
    /// <summary>
    /// Stays 0 until UpdateRedPoint has started the activity-center revolve animation, then becomes
    /// 1. The coroutine therefore starts once per panel instance, even though UpdateRedPoint runs
    /// every frame.
    /// </summary>
    private int m_i;

    public UISprite RedPointUpLv;
    public UISprite RedPointPlunder;
    public UISprite RedPointActiveCenter;
    public UISprite PremierRechargeRewardRedPoint;//初充红点

    public GameObject TaskCon;
    public UISprite Taskshowtype;

    public UISprite SprUnlock;
    public GameObject ObjUnlock;
    /// <summary>
    /// Set by CheckSpr and passed to ShowTownInfo by LookInfo. While it is still 0, ObjUnlock is
    /// hidden.
    /// </summary>
    int m_unlocklv;//下一级解锁的最低等级

    public GameObject MBrtQQState;
    /// <summary>
    /// Read every frame by UpdateRedPoint to set MBrtQQState's visibility.
    /// </summary>
    bool IsQQState = false;  //平台状态

    /// <summary>
    /// 关闭面板时执行
    /// </summary>
    protected override void OnClose()
    {
        //关闭引导
        SoftBootPanel[] SoftBootPanelList = transform.parent.GetComponentsInChildren<SoftBootPanel>();
        if (SoftBootPanelList != null)
        {
            // Only soft-guide panels active under the parent are found, because
            // GetComponentsInChildren skips inactive objects by default. Each one is deactivated,
            // not destroyed.
            foreach (SoftBootPanel softpanel in SoftBootPanelList)
            {
                softpanel.gameObject.SetActive(false);
            }
        }
        // The base close runs only after the guides are hidden.
        base.OnClose();
    }



    /// <summary>
    /// 打开界面
    /// </summary>
    /// <param name="args">参数</param>
    public override void OnUIShow(object[] args)
    {
        // The TownControl comes from the root scene object named "home". Its build checks run
        // before this panel refreshes its own state.
        TownControl town = GameObject.Find("/home").GetComponent<TownControl>();
        if (town != null)
        {
            town.SetYindaoInit();
            town.CheckUpdate();         //检测是否升级建筑
            town.CheckBuildOpen();      //检测是否解锁新建筑
            town.CheckBuildCanUp();     //检测是否可以操作建筑
        }
        // Must come before ShuaxinZhuxianNum, because CheckZhuxianIsComplete reads m_cacheData for
        // task types 5 and 6.
        m_cacheData = AppRoot.GetInstance<CacheData>();

        // With no hero list yet, the task count is deferred to WaitHero, which counts after the
        // heroes arrive. Otherwise the count runs immediately.
        if (PlayerData.RedHeros == null)
        {
            StartCoroutine(WaitHero());
        }
        else
        {
            ShuaxinZhuxianNum();
        }
        CheckSpr();

        // Invoked by name with a 0.1 second delay, so the guide check runs on a later frame, after
        // this method and base.OnUIShow have finished.
        Invoke("CheckRuanyindao",0.1f);

        //零点禁言
        if (PlayerData.Ban != null && PlayerData.Ban.ContainsKey("5"))
        {
            this.ZeroState.gameObject.SetActive(true);
            // ts is the current time as an int from MathHelp. The remaining time is deadline minus
            // ts; for example, deadline 1000 and ts 400 give 600 seconds, which SecondsToString
            // formats.
            int ts = MathHelp.ConvertDateTimeInt(System.DateTime.Now);
            int sp = PlayerData.Ban["5"].deadline - ts;
            this.ZeroState.text = "0" + LocalizationManager.Instance.GATData.Get("TownMainUIPanel2.cs_0") + " " + MathHelp.SecondsToString(sp);
        }
        else
        {
            this.ZeroState.gameObject.SetActive(false);
        }
        // Base show logic runs last, after every widget above has been set.
        base.OnUIShow(args);
    }

    /// <summary>
    /// 等待武将
    /// </summary>
    /// <returns></returns>
    public IEnumerator WaitHero()
    {
        // Blocks this coroutine until the hero request coroutine completes, so PlayerData.RedHeros
        // is filled before the count that follows.
        yield return StartCoroutine(PlayerData.WaitGetHero());
        ShuaxinZhuxianNum();
        // The bag comes with the heroes: the hero screen counts each hero's pieces in it.
        yield return StartCoroutine(PlayerData.WaitGetBagProps());
    }

    /// <summary>
    /// 刷新主线任务完成数量
    /// </summary>
    public void ShuaxinZhuxianNum()
    {
        Debug.Log(12345);
        // If the main-line task data is missing, nothing is written, and the previous
        // IsAnyMainTaskCompleted value remains.
        if (CacheData.Task_zhuxianRes!=null&& CacheData.Task_zhuxianRes.tasks!=null)
        {
            int numm = 0;
            // The loop stops at the first completed task, so numm ends as 1 if any main-line task
            // is complete and 0 otherwise; the stored value works as a flag, not a count.
            foreach (var item in CacheData.Task_zhuxianRes.tasks)
            {
                TaskBasicConfigItem2 cfg = ConfigManager.GetConfig<TaskBasicConfigItem2>(item.Value.task_id);
                bool TaskIsComplete = CheckZhuxianIsComplete(cfg.CompleteType, cfg.Com_type1, cfg.Com_type2);
                if (TaskIsComplete)
                {
                    numm ++;
                    break;
                }
            }
            // Stored in the shared local red-point store, where other screens read it.
            LocalStoreData.SRedPoint.IsAnyMainTaskCompleted = numm;
        }
    }

    /// <summary>
    /// Maps a task's completion type and its two parameters to a bool, checked against live player
    /// state. Any type not listed, such as 4, counts as not complete.
    /// </summary>
    private bool CheckZhuxianIsComplete(int type, int tj1, int tj2)
    {
        switch (type)
        {
            case 1://主角等级达到tj1级
                if (PlayerData.Lv >= tj1)
                {
                    return true;
                }
                return false;

            case 2://升级建筑（建筑类型1,等级tj2）
                // The building level is looked up by tj1 turned into a string key. For example,
                // tj1 3 and tj2 5 need building 3 at level 5 or higher.
                if (LocalStoreData.SBuilding.GetBuildingLevel(tj1.ToString()) >= tj2)
                {
                    return true;
                }
                return false;

            case 3://通关副本
                // Complete once the current level id is at least tj1, so this depends on level ids
                // growing numerically as the player advances.
                if (tj1 <= LocalStoreData.SLevel.CurLevel)
                {
                    return true;
                }
                return false;

            case 5://拥有好友
                // A missing friend list counts as not complete, not as zero friends meeting a zero
                // target.
                if (m_cacheData.FriendUidDatas.list != null)
                {
                    if (tj1 <= m_cacheData.FriendUidDatas.list.Count)
                        return true;
                }
                return false;

            case 6://完成悬赏（数量tj1）
                if (m_cacheData.EmployDatas.employs != null)
                {
                    if (tj1 <= m_cacheData.EmployDatas.employs.Count)
                        return true;
                }
                return false;

            // Counts heroes at or above level tj1 and needs at least tj2 of them. For example, tj1
            // 20 and tj2 3 with hero levels 25, 20 and 10 give 2, so the task is not complete.
            case 7://拥有x数量Lv大于n的英雄
                if (PlayerData.RedHeros != null)
                {
                    int jd = 0;
                    GameData.RedHeroData[] herolist = PlayerData.RedHeros;
                    foreach (var hero in herolist)
                    {
                        if (hero.BattleData.Level >= tj1)
                        {
                            jd++;
                        }
                    }
                    if (jd >= tj2)
                        return true;
                    return false;
                }
                return false;

            // Same counting pattern as case 7, but it compares Quality with tj1.
            case 8://拥有x数量大于n品质的英雄
                if (PlayerData.RedHeros != null)
                {
                    int jd = 0;
                    GameData.RedHeroData[] herolist = PlayerData.RedHeros;
                    foreach (var hero in herolist)
                    {
                        if (hero.BattleData.Quality >= tj1)
                        {
                            jd ++;
                        }
                    }
                    if (jd >= tj2)
                        return true;
                    return false;
                }
                return false;

            // Same counting pattern as case 7, but it compares StarLevel with tj1.
            case 9://拥有x数量大于n阶的英雄
                if (PlayerData.RedHeros != null)
                {
                    int jd = 0;
                    GameData.RedHeroData[] herolist = PlayerData.RedHeros;
                    foreach (var hero in herolist)
                    {
                        if (hero.BattleData.StarLevel >= tj1)
                        {
                            jd ++;
                        }
                    }
                    if (jd >= tj2)
                        return true;
                    return false;
                }
                return false;

            // Only the hero count matters here; tj2 is ignored.
            case 10://拥有x数量英雄
                if (PlayerData.RedHeros != null)
                {
                    GameData.RedHeroData[] herolist = PlayerData.RedHeros;
                    if (herolist.Length >= tj1)
                    {
                        return true;
                    }
                    return false;
                }
                return false;

            // Because of the else-if chain, each hero counts at most once when any of its big
            // skill, small skill or second small skill reaches tj1.
            case 11://拥有x数量技能等于y级的英雄
                if (PlayerData.RedHeros != null)
                {
                    int jd = 0;
                    GameData.RedHeroData[] herolist = PlayerData.RedHeros;
                    foreach (var hero in herolist)
                    {
                        if (hero.BattleData.BigSkillLvl >= tj1)
                        {
                            if (hero.BattleData.GeneralID == 4999001)
                            {
                                Debug.Log(hero.BattleData.BigSkillLvl);
                            }
                            jd++;
                        }
                        else if (hero.BattleData.SmallSkillLvl >= tj1)
                        {
                            jd++;
                        }
                        else if (hero.BattleData.SmallSkillLv2 >= tj1)
                        {
                            jd++;
                        }
                    }
                    if (jd >= tj2)
                        return true;
                    return false;
                }
                return false;

            case 12://加入军团
                // Any league name other than the empty string counts as having joined.
                if (PlayerData.RoleData.league_name != string.Empty)
                {
                    return true;
                }
                return false;

            default:
                return false;
        }
    }

    /// <summary>
    /// 检测软引导
    /// </summary>
    private void CheckRuanyindao()
    {
        // If the guide UI exists and its "obj" child is active, another guide is on screen, so no
        // soft guide is added.
        Transform Yindaoui = transform.parent.FindChild("guideui");
        if (Yindaoui != null)
        {
            Transform obj = Yindaoui.FindChild("obj");
            if(obj.gameObject.activeSelf)
                return;
        }
        // An active soft-guide panel under the same parent also stops the check, so two soft
        // guides are not stacked.
        SoftBootPanel CanShowSoft = transform.parent.GetComponentInChildren<SoftBootPanel>();
        if (CanShowSoft != null)
        {
            return;
        }
        // isShow starts false, so the block below always runs.
        bool isShow = false;
        if (!isShow)
        {
            int level = LocalStoreData.SLevel.CurLevel;
            Transform GateUi = transform.parent;
            // Within this current-level range the named soft guide is created, or reactivated if
            // it already exists. Outside the range any existing copy is destroyed.
            if (level < 10110008 && level >= 10110003)
            {
                Transform SoftBoot_10110003 = GateUi.FindChild("SoftBoot_10110003");
                if (SoftBoot_10110003 == null)
                {
                    // Six floats are passed to ShowSoftBootPanel2. Entries 3 and 4 are the fight
                    // button's world x and y, so the guide points at FightGo wherever it sits on
                    // screen.
                    List<float> ls = new List<float>();
                    ls.Add(0);
                    ls.Add(0);
                    ls.Add(200);
                    ls.Add(FightGo.transform.position.x);
                    ls.Add(FightGo.transform.position.y);
                    ls.Add(200);
                    GameUIManager ui = AppRoot.GetInstance<GameUIManager>();
                    ui.ShowSoftBootPanel2("SoftBoot_10110003", string.Empty, GateUi, ls, "Guide",1, false,"down");
                }
                else
                {
                    SoftBoot_10110003.gameObject.SetActive(true);
                }
            }
            else
            {
                Transform SoftBoot_10110003 = GateUi.FindChild("SoftBoot_10110003");
                if (SoftBoot_10110003 != null)
                {
                    Destroy(SoftBoot_10110003.gameObject);
                }
            }
        }
    }

    /// <summary>
    /// 检测在线领取
    /// </summary>
    private void CheckLinereward()
    {
        // The whole online-reward icon group is hidden when RedPointManager reports no online
        // reward.
        Spr_LineReward[0].transform.parent.gameObject.SetActive(m_redPointManager.BoolHaveLineReward);
        // When BoolLineReward is true, the second child is shown and the countdown label is
        // cleared. Otherwise the first child shows with StrLineReward as its text.
        if (m_redPointManager.BoolLineReward)
        {
            Spr_LineReward[0].gameObject.SetActive(false);
            Spr_LineReward[1].gameObject.SetActive(true);
            Lab_LineReward.text = string.Empty;
            // Both branches start the same polling loop by name. CheckLinereward is invoked once
            // from OnWaitStart, so a single loop runs.
            StartCoroutine("LineReward");
        }
        else
        {
            Spr_LineReward[0].gameObject.SetActive(true);
            Spr_LineReward[1].gameObject.SetActive(false);
            Lab_LineReward.text = m_redPointManager.StrLineReward;
            StartCoroutine("LineReward");
        }
    }

    /// <summary>
    /// Polls once a second for as long as the coroutine lives, reapplying one of three layouts: no
    /// reward (all hidden), reward ready, or counting down. Unity stops it when the GameObject is
    /// deactivated or destroyed.
    /// </summary>
    private IEnumerator LineReward()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            if (m_redPointManager.BoolHaveLineReward)
            {
                if (m_redPointManager.BoolLineReward)
                {
                    Spr_LineReward[0].transform.parent.gameObject.SetActive(true);
                    Spr_LineReward[0].gameObject.SetActive(false);
                    Spr_LineReward[1].gameObject.SetActive(true);
                    Lab_LineReward.text = string.Empty;
                }
                else
                {
                    Spr_LineReward[0].transform.parent.gameObject.SetActive(true);
                    Spr_LineReward[0].gameObject.SetActive(true);
                    Spr_LineReward[1].gameObject.SetActive(false);
                    Lab_LineReward.text = m_redPointManager.StrLineReward;
                }
            }
            else
            {
                Spr_LineReward[0].transform.parent.gameObject.SetActive(false);
                Spr_LineReward[0].gameObject.SetActive(false);
                Spr_LineReward[1].gameObject.SetActive(false);
                Lab_LineReward.text = string.Empty;
            }
        }
    }

    /// <summary>
    /// 检测跑马灯
    /// </summary>
    private void CheckMarquee()
    {
        bool IsShow = false;
        // Ticks are 100-nanosecond units, so dividing the tick difference by 10,000,000 gives
        // whole seconds. For example, one day after the epoch gives 86400.
        m_nowTimeTick = (int)((DateTime.Now.Ticks - DateTime.Parse("1970-01-01 00:00:00").Ticks) / 10000000);
        //添加到播放集合字典
        if (PlayerData.Dict_System!=null)
        {
            if (PlayerData.Bofang_system == null)
            {
                PlayerData.Bofang_system = new Dictionary<string, int>();
            }
            
            foreach (var item in PlayerData.Dict_System)
            {
                if (!PlayerData.Bofang_system.ContainsKey(item.Key))
                {
                    // A new system message is stamped as last played one interval ago. The check
                    // "last + interval <= now" then already holds, so the message is due at the
                    // first check.
                    PlayerData.Bofang_system.Add(item.Key, m_nowTimeTick - item.Value.interval);
                }
            }
        }

        if (PlayerData.Dict_Trumpet != null)
        {
            if (PlayerData.Bofang_trumpet == null)
            {
                PlayerData.Bofang_trumpet = new Dictionary<string, Marquee_Normal>();
            }
            // Trumpet messages are copied into the play queue once per key. A key that is already
            // queued keeps its earlier value.
            foreach (var item in PlayerData.Dict_Trumpet)
            {
                string key = item.Key;
                Marquee_Normal value = item.Value;
                if (!PlayerData.Bofang_trumpet.ContainsKey(key))
                {
                    PlayerData.Bofang_trumpet.Add(key, value);
                }
            }
        }

        if (PlayerData.Dict_Normal != null)
        {
            if (PlayerData.Bofang_normal == null)
            {
                PlayerData.Bofang_normal = new Dictionary<string, Marquee_Normal>();
            }
            // Normal messages are queued the same way as trumpet messages.
            foreach (var item in PlayerData.Dict_Normal)
            {
                string key = item.Key;
                Marquee_Normal value = item.Value;
                if (!PlayerData.Bofang_normal.ContainsKey(key))
                {
                    PlayerData.Bofang_normal.Add(key, value);
                }
            }
        }

        //播放优先级：系统，喇叭，普通。

        //优先播放系统
        if (PlayerData.Bofang_system != null && PlayerData.Bofang_system.Count > 0)
        {
            // Keys to drop are gathered here and removed after the loop, because a Dictionary
            // cannot be changed while it is being enumerated.
            Dictionary<string, int> remotedic = new Dictionary<string, int>();
            foreach (var item in PlayerData.Bofang_system)
            {
                if (PlayerData.Dict_System != null && PlayerData.Dict_System.ContainsKey(item.Key))
                {
                    // A message with repeats left plays only once its interval has passed since
                    // its stamp. For example, interval 60 and stamp 1000 play at now 1060, which
                    // restamps it to 1060 and lowers repeat_count from 2 to 1.
                    if (PlayerData.Dict_System[item.Key].repeat_count > 0)
                    {
                        if (item.Value + PlayerData.Dict_System[item.Key].interval <= m_nowTimeTick)
                        {
                            IsShow = true;
                            PlayerData.Bofang_system[item.Key] = m_nowTimeTick;
                            Pmd.Show(PlayerData.Dict_System[item.Key].content, false);
                            PlayerData.Dict_System[item.Key].repeat_count -= 1;
                            Debug.Log(PlayerData.Dict_System.Count);
                            // When the last repeat is used, the message is removed from the source
                            // dictionary. On the next check it is no longer found there, so the
                            // else branch drops it from the play queue.
                            if (PlayerData.Dict_System[item.Key].repeat_count <= 0)
                                PlayerData.RemoveSystemInDict(item.Key);
                            // Stops after one system message, so at most one message is shown per
                            // check.
                            break;
                        }
                    }
                    else
                    {
                        // A message with no repeats left is dropped from both the source and the
                        // play queue.
                        remotedic.Add(item.Key, 0);
                        PlayerData.RemoveSystemInDict(item.Key);
                    }
                }
                else
                {
                    remotedic.Add(item.Key, 0);
                    PlayerData.RemoveSystemInDict(item.Key);
                }
            }

            foreach (var item in remotedic)
            {
                if (PlayerData.Bofang_system.ContainsKey(item.Key))
                {
                    PlayerData.Bofang_system.Remove(item.Key);
                }
            }
        }

        //其次 喇叭
        if (!IsShow && PlayerData.Bofang_trumpet != null && PlayerData.Bofang_trumpet.Count > 0)
        {
            Dictionary<string, int> remotedic = new Dictionary<string, int>();
            foreach (var item in PlayerData.Bofang_trumpet)
            {
                string key = item.Key;
                Marquee_Normal value = item.Value;
                if (PlayerData.Dict_Trumpet != null && PlayerData.Dict_Trumpet.ContainsKey(key))
                {
                    IsShow = true;
                    ShowMarqueeNormal(value);
                    remotedic.Add(key, 0);
                    PlayerData.Dict_Trumpet.Remove(key);
                    break;
                }
                else
                {
                    // A key that is gone from Dict_Trumpet is dropped from the play queue while
                    // the scan continues to the next one.
                    remotedic.Add(key, 0);
                }
            }
            foreach (var item in remotedic)
            {
                if (PlayerData.Bofang_trumpet.ContainsKey(item.Key))
                {
                    PlayerData.Bofang_trumpet.Remove(item.Key);
                }
            }
        }

        //播放普通
        if (!IsShow && PlayerData.Bofang_normal != null && PlayerData.Bofang_normal.Count > 0)
        {
            Dictionary<string, int> remotedic = new Dictionary<string, int>();
            foreach (var item in PlayerData.Bofang_normal)
            {
                string key = item.Key;
                Marquee_Normal value = item.Value;
                if (PlayerData.Dict_Normal != null && PlayerData.Dict_Normal.ContainsKey(key))
                {
                    ShowMarqueeNormal(value);
                    remotedic.Add(key, 0);
                    PlayerData.Dict_Normal.Remove(key);
                    break;
                }
                else
                {
                    remotedic.Add(key, 0);
                }
            }
            foreach (var item in remotedic)
            {
                if (PlayerData.Bofang_normal.ContainsKey(item.Key))
                {
                    PlayerData.Bofang_normal.Remove(item.Key);
                }
            }
        }
    }

    /// <summary>
    /// Builds one marquee line in NGUI colour-tag markup, choosing the text by marNormal.type. A
    /// type not listed here shows nothing.
    /// </summary>
    private void ShowMarqueeNormal(Marquee_Normal marNormal)
    {
        string r_name = "[FF0000]" + marNormal.r_name + "[-]";
        if (marNormal.type == 1)//刷新厅 获得英雄
        {
            // The (int) cast unboxes, so target_value[0] must hold a boxed int. If no model config
            // exists for that id, nothing is shown.
            ModelConfigItem modelcfg = ConfigManager.GetConfig<ModelConfigItem>((int)marNormal.target_value[0]);
            if (modelcfg != null)
            {
                string hero_name = "[00FFFF]" + modelcfg.Name + "[-]";
                Pmd.Show(r_name + "さんは最高に運がいい、なんと" + hero_name + "を引きました！天下を統一するのも時間の問題であろう！", false);
            }
        }
        else if (marNormal.type == 2)//刷新厅 获得道具
        {
            PropConfigItem itemcfg = ConfigManager.GetConfig<PropConfigItem>((int)marNormal.target_value[0]);
            if (itemcfg != null)
            {
                string prop_name = itemcfg.Name;
                int prop_grade = itemcfg.Grade;
                //道具颜色
                string prop_color = "[FFFFFF]";
                // Maps item grade to a colour tag. Grades outside 1 to 6 keep the white default.
                if (prop_grade == 1)
                {
                    prop_color = "[FFFFFF]";
                }
                else if (prop_grade == 2)
                {
                    prop_color = "[FFFF00]";
                }
                else if (prop_grade == 3)
                {
                    prop_color = "[0000FF]";
                }
                else if (prop_grade == 4)
                {
                    prop_color = "[40E0D0]";
                }
                else if (prop_grade == 5)
                {
                    prop_color = "[800080]";
                }
                else if (prop_grade == 6)
                {
                    prop_color = "[FF6100]";
                }

                Pmd.Show(r_name + "さんは最高に運がいい、なんとitemColor" + prop_color + prop_name + "を引きました！かっけえ！", false);
            }
        }
        else if (marNormal.type == 3)//掠夺 获得英雄
        {
            ModelConfigItem modelcfg = ConfigManager.GetConfig<ModelConfigItem>((int)marNormal.target_value[0]);
            if (modelcfg != null)
            {
                //英雄名字
                string hero_name = modelcfg.Name;
                int hero_quality = modelcfg.Grade;
                //前后英雄颜色
                string front_color = string.Empty;
                string later_color = string.Empty;

                // Picks one colour for the hero name and one for the second value. Qualities
                // outside 1 to 11 leave both empty, so that text carries no colour tag.
                if (hero_quality == 1)
                {
                    front_color = "[FFFFFF]";
                    later_color = "[FFFF00]";
                }
                else if (hero_quality == 2)
                {
                    front_color = "[FFFF00]";
                    later_color = "[0000FF]";
                }
                else if (hero_quality == 3)
                {
                    front_color = "[0000FF]";
                    later_color = "[40E0D0]";
                }
                else if (hero_quality == 4)
                {
                    front_color = "[40E0D0]";
                    later_color = "[40E0D0]";
                }
                else if (hero_quality == 5)
                {
                    front_color = "[40E0D0]";
                    later_color = "[800080]";
                }
                else if (hero_quality == 6 || hero_quality == 7)
                {
                    front_color = "[800080]";
                    later_color = "[800080]";
                }
                else if (hero_quality == 8)
                {
                    front_color = "[800080]";
                    later_color = "[FF6100]";
                }
                else if (hero_quality == 9 || hero_quality == 10 || hero_quality == 11)
                {
                    front_color = "[FF6100]";
                    later_color = "[FF6100]";
                }

                // The second target value is shown as text in the later_color colour.
                string sec = marNormal.target_value[1].ToString();
                Pmd.Show(r_name + LocalizationManager.Instance.GATData.Get("TownMainUIPanel2.cs_23") + front_color + hero_name + "[-]" + LocalizationManager.Instance.GATData.Get("TownMainUIPanel2.cs_24") + later_color + sec + LocalizationManager.Instance.GATData.Get("TownMainUIPanel2.cs_25") + "、" + LocalizationManager.Instance.GATData.Get("TownMainUIPanel2.cs_26"), false);
            }
        }
        else if (marNormal.type == 4) //月度单笔充值
        {
            string value = marNormal.target_value[0].ToString();
            Pmd.Show(r_name + LocalizationManager.Instance.GATData.Get("TownMainUIPanel2.cs_27") + "、" + LocalizationManager.Instance.GATData.Get("TownMainUIPanel2.cs_28") + value + LocalizationManager.Instance.GATData.Get("TownMainUIPanel2.cs_29"), false);
        }
        else if (marNormal.type == 5) //愿望星
        {
            string target = string.Empty;
            // Every value is checked, and the last one that is "1" to "4" decides the text; for
            // example, values 1 and 3 give the cs_32 text. With none of these, target stays empty.
            foreach (object t in marNormal.target_value)
            {
                if (t.ToString() == "1")
                {
                    target = LocalizationManager.Instance.GATData.Get("TownMainUIPanel2.cs_30");
                }
                else if (t.ToString() == "2")
                {
                    target = LocalizationManager.Instance.GATData.Get("TownMainUIPanel2.cs_31");
                }
                else if (t.ToString() == "3")
                {
                    target = LocalizationManager.Instance.GATData.Get("TownMainUIPanel2.cs_32");
                }
                else if (t.ToString() == "4")
                {
                    target = LocalizationManager.Instance.GATData.Get("TownMainUIPanel2.cs_33");
                }
            }
            Pmd.Show(r_name + LocalizationManager.Instance.GATData.Get("TownMainUIPanel2.cs_34") + "、" + LocalizationManager.Instance.GATData.Get("TownMainUIPanel2.cs_35") + target, false);
        }
        else if (marNormal.type == 6)//全服累计充值
        {
            string value = marNormal.target_value[0].ToString();
            Pmd.Show(r_name + LocalizationManager.Instance.GATData.Get("TownMainUIPanel2.cs_36") + value + "、" + LocalizationManager.Instance.GATData.Get("TownMainUIPanel2.cs_37") + "!", false);
        }
        else if (marNormal.type == 7) //月度单笔充值
        {
            Pmd.Show(r_name + LocalizationManager.Instance.GATData.Get("TownMainUIPanel2.cs_38") + "、" + LocalizationManager.Instance.GATData.Get("TownMainUIPanel2.cs_39") + "！", false);
        }
        else if (marNormal.type == 8) //刷新厅中随机 武将升星 愿望星
        {
            // Parses the id from its string form rather than unboxing it, so a value of any
            // numeric type works here.
            ModelConfigItem modelcfg = ConfigManager.GetConfig<ModelConfigItem>(int.Parse(marNormal.target_value[0].ToString()));
            if (modelcfg != null)
            {
                string value = modelcfg.Name;
                string target = marNormal.target_value[1].ToString();
                Pmd.Show(r_name + "さんは[00FFFF]" + value + "[-]を" + target + "★にランクアップしました。すごいですね！", false);
            }
        }
        else if (marNormal.type == 10) //刷新厅 获得武将
        {
            ModelConfigItem modelcfg = ConfigManager.GetConfig<ModelConfigItem>((int)marNormal.target_value[0]);
            if (modelcfg != null)
            {
                string value = modelcfg.Name;
                Pmd.Show(r_name + "さんは酒場で[00FFFF]" + value + "[-]を募集して、またひとりの猛将を獲得しました！", false);
            }
        }
        else if (marNormal.type == 11) //乱局通关 副本
        {
            string value = marNormal.target_value[0].ToString();
            // Uses the second and third characters of the value as a number. For example, "30712"
            // gives "07", shown as 7. Values shorter than three characters show nothing.
            if (value.Length >= 3)
            {
                string value2 = value.Substring(1, 2);
                Pmd.Show(r_name + LocalizationManager.Instance.GATData.Get("TownMainUIPanel2.cs_46") + "、" + LocalizationManager.Instance.GATData.Get("TownMainUIPanel2.cs_47") + int.Parse(value2) + LocalizationManager.Instance.GATData.Get("TownMainUIPanel2.cs_48"), false);
            }
        }
        else if (marNormal.type == 12) //乱局通关 Boss
        {
            PropConfigItem modelcfg = ConfigManager.GetConfig<PropConfigItem>((int)marNormal.target_value[0]);
            if (modelcfg != null)
            {
                string value = modelcfg.Name;
                Pmd.Show(r_name + LocalizationManager.Instance.GATData.Get("TownMainUIPanel2.cs_49") + value + "、" + LocalizationManager.Instance.GATData.Get("TownMainUIPanel2.cs_50") + "！", false);
            }
        }
        else if (marNormal.type == 13) //武将战斗力达标
        {
            ModelConfigItem modelcfg = ConfigManager.GetConfig<ModelConfigItem>((int)marNormal.target_value[0]);
            if (modelcfg != null)
            {
                string value = modelcfg.Name;
                string target = marNormal.target_value[1].ToString();
                Pmd.Show(r_name + "さんの[00FFFF]" + value + "[-]の戦闘力が" + target + "を突破した、すごいですね！", false);
            }
        }
        else if (marNormal.type == 14) //武将好感度达标
        {
            ModelConfigItem modelcfg = ConfigManager.GetConfig<ModelConfigItem>((int)marNormal.target_value[0]);
            if (modelcfg != null)
            {
                string value = modelcfg.Name;
                string target = marNormal.target_value[1].ToString();
                Pmd.Show(r_name + LocalizationManager.Instance.GATData.Get("TownMainUIPanel2.cs_54") + "[00FFFF]" + value + "[-]" + LocalizationManager.Instance.GATData.Get("TownMainUIPanel2.cs_55") + target + "、" + LocalizationManager.Instance.GATData.Get("TownMainUIPanel2.cs_56") + "！", false);
            }
        }
        else if (marNormal.type == 100)//测试
        {
            // Shows the raw name and first target value without any localization.
            Pmd.Show("[FF0000][ " + marNormal.r_name + " ][-]:" + marNormal.target_value[0], false);
        }
    }

    /// <summary>
    /// 打开对应界面
    /// </summary>
    /// <param name="type"></param>
    public static void SetMenu(int type)
    {
        // Finds an active instance of this panel in the scene. With none, the call does nothing.
        var ui = FindObjectOfType<TownMainUIPanel2>();
        if (ui != null)
        {
            ui.OpenBuildingMenu(type);
        }
    }

    /// <summary>
    /// 根据建筑类型显示不同按钮
    /// </summary>
    /// <param name="menutype"></param>
    private void OpenBuildingMenu(int menutype)
    {
        GameObject needopen = null;
        // 0 selects the default menu. Any other value is cast to EmBuildType, and a value with no
        // case leaves needopen null.
        if (menutype == 0)
        {
            needopen = MenuDefault;
        }
        else
        {
            var type = (EmBuildType)menutype;

            switch (type)
            {
                case EmBuildType.Bar:
                    needopen = MenuBar;
                    break;
                case EmBuildType.Camp:
                    needopen = MenuCamp;
                    break;
                case EmBuildType.FoodMaker:
                    needopen = MenuDrink;
                    break;
                case EmBuildType.GoldMaker:
                    needopen = MenuGold;
                    break;
                case EmBuildType.Mail:
                    needopen = MenuMail;
                    break;
                case EmBuildType.PvP:
                    needopen = MenuJingjiChang;
                    break;
                case EmBuildType.Strenth:
                    needopen = MenuTiejiangPu;
                    break;
                case EmBuildType.Wall:
                    needopen = MenuWall;
                    break;
                case EmBuildType.Castle:
                    needopen = MenuZhucheng;
                    break;
                case EmBuildType.Shop:
                    needopen = MenuShop;
                    break;
                default:
                    break;
            }
        }

        // Reopening the menu already on screen is a no-op, so its pop-in animation does not
        // restart. A null needopen falls through, hiding the current menu and leaving none open.
        if (needopen != null && m_cur == needopen)
        {
            return;
        }

        if (m_cur != null)
        {
            m_cur.SetActive(false);
        }
        m_cur = needopen;
        // Each opened menu gets the pop-in animation. Menus are just hidden when
        // switched away from.
        if (m_cur != null)
        {
            StartCoroutine(PlayMenuItem());
        }
    }

    /// <summary>
    /// Resets the current menu, then animates each child in over 0.2 seconds.
    /// </summary>
    private IEnumerator PlayMenuItem()
    {
        // Waits one frame before touching the menu. m_cur is checked again because it may have
        // been cleared in between.
        yield return 1;
        if (m_cur != null)
        {
            // Deactivates the whole menu tree, then reactivates only the root, so the children
            // stay hidden until the loop below turns each one on.
            m_cur.SetActiveRecursively(false);
            m_cur.SetActive(true);
        }
        yield return 1;

        if (m_cur != null)
        {
            var count = m_cur.transform.childCount;

            // The default menu's children grow to full scale. Every other menu's children stop at
            // 0.8.
            float scaleBili = m_cur == MenuDefault ? 1 : 0.8f;
            for (var i = count - 1; i >= 0; i--)
            {
                var child = m_cur.transform.GetChild(i);
                child.gameObject.SetActiveRecursively(true);
                // Each child starts at zero scale and spins 720 degrees, which is two full turns,
                // while growing to its target scale.
                child.localScale = Vector3.zero;
                TweenScale.Begin(child.gameObject, 0.2f, new Vector3(scaleBili, scaleBili, 1));
                TweenRotation.Begin(child.gameObject, 0.2f, new Vector3(0, 0, 720), Tweener.Method.Linear);
            }
        }
    }

    protected override IEnumerator OnWaitStart()
    {
        // Polls once per frame until the game is ready. Everything below, including the manager
        // lookups, waits for that.
        while (!GameManager.GameReady)
        {
            yield return 1;
        }

        this.m_redPointManager = AppRoot.GetInstance<RedPointManager>();
        this.m_net = AppRoot.GetInstance<NetworkManager>();

        // The first marquee check runs 5 seconds after this point, then one every 3 seconds.
        this.InvokeRepeating("CheckMarquee", 5, 3);//检测显示跑马灯
        this.Invoke("CheckLinereward", 1);//检测在线领取
        ShowInTown();

        LbName.text = PlayerData.Name;
        SpPic.spriteName = "role_" + PlayerData.Sex;
        // m_cur is null at this point unless a menu was opened earlier, so the default menu is
        // shown and animated in.
        OpenBuildingMenu(0);
        BuildingNode.SetSelect(null);
    }

    void ShowInTown()
    {
        Res.gameObject.SetActive(true);
    }

    internal void Update()
    {
        // Nothing on the top bar is refreshed until the role data has arrived.
        if (PlayerData.RoleData == null)
        {
            return;
        }
        this.VipLv.Text = PlayerData.VipLevel.ToString();
        LbGold.text = PlayerData.Gold.ToString();
        LbFood.text = PlayerData.Food.ToString();

        // A negative energy value is shown as 0. The maximum is shown unchanged.
        int energy = PlayerData.RoleData.energy;
        if (energy < 0)
        {
            energy = 0;
        }
        LbEnergy.text = energy + "/" + PlayerData.RoleData.energy_max;

        LbVip.text = "0";
        LbIngot.text = PlayerData.Ingot.ToString();
        LbiLv.Text = PlayerData.Lv.ToString();
        // Fill is current experience over the experience for the next level. For example, 150 of
        // 600 fills the bar to 0.25.
        SpExp.fillAmount = (float)PlayerData.Exp / (float)GetMaxLv(PlayerData.Lv);
        // Task and red-point badges are re-evaluated every frame as well.
        UpdateTaskTip();
        UpdateRedPoint();
    }

    /// <summary>
    /// Returns the Exp from the level config for lv + 1 and caches it under lv. If that config is
    /// missing, 0 is cached, so a missing level is looked up only once.
    /// </summary>
    int GetMaxLv(int lv)
    {
        if (m_maxexp == null)
            m_maxexp = new Dictionary<int, int>();
        if (!m_maxexp.ContainsKey(lv))
        {
            LevelConfigItem c = ConfigManager.GetConfig<LevelConfigItem>(lv + 1);
            if (c != null)
                m_maxexp.Add(lv, c.Exp);
            else
                m_maxexp.Add(lv, 0);
        }
        // The key is always present after the block above, so this returns the cached value.
        return !m_maxexp.ContainsKey(lv) ? 0 : m_maxexp[lv];
    }

    /// <summary>
    /// 返回地图
    /// </summary>
    /// <param name="sender"></param>
    internal void OnBackBtnClick(GameObject sender)
    {
        // Loads the town scene by name, leaving this panel.
        GameManager.LoadLevel("Game_Town2", false, false);
    }

    /// <summary>
    /// Slides tar along x or y: to min when ischeck is true, to max otherwise, over 0.4 seconds
    /// with an ease-in-out-back curve. A null or inactive target is left alone.
    /// </summary>
    private void Ani(GameObject tar, bool ischeck, float min, float max, bool isx)
    {
        if (tar == null || !tar.activeInHierarchy)
        {
            return;
        }
        Vector3 tarPos = tar.transform.localPosition;
        if (ischeck)
        {
            if (isx)
            {
                tarPos.x = min;
            }
            else
            {
                tarPos.y = min;
            }
        }
        else
        {
            if (isx)
            {
                tarPos.x = max;
            }
            else
            {
                tarPos.y = max;
            }
        }

        TweenPosition.Begin(tar, 0.4f, tarPos).method = Tweener.Method.EaseInOutBack;
    }

    internal void OnMainBtnCheck(UICheckbox box)
    {
        // A checked box shows its arrow at 0 degrees; an unchecked box turns it to -90.
        box.transform.localEulerAngles = !box.isChecked ? new Vector3(0, 0, -90) : new Vector3(0, 0, 0);
        // Checked slides the bottom bar to x 375; unchecked slides it to x 1230.
        Ani(Down, box.isChecked, 375, 1230, true);
    }

    void UpdateTaskTip()
    {
        this.Spr_task_RedPoint.enabled = LocalStoreData.SRedPoint.IsAnyTaskCompleted;
    }

    void UpdateRedPoint()
    {
        MBrtQQState.SetActive(IsQQState);
        RedPointManager manager = AppRoot.GetInstance<RedPointManager>();
        Spr_sign_RedPoint.enabled = manager.BoolSignRed;
        // While the chat red point is on, Play is called on the chat icon every frame. Otherwise
        // the animation is stopped.
        if (manager.BoolChatRed)
        {
            Gb_Chat[0].GetComponent<Animation>().Play("chaticon");
        }
        else
        {
            Gb_Chat[0].GetComponent<Animation>().Stop();
        }
        Spr_chat_RedPoint.enabled = manager.BoolChatRed;
        Spr_hero_RedPoint.enabled = manager.BoolCanWear;
        Spr_shop_RedPoint.enabled = PlayerData.shoptag8red;
        Spr_friend_RedPoint.enabled = manager.BoolFriendRed;
        Spr_operator_RedPoint.enabled = manager.BoolOperatorRed;
        // The lottery badge also needs player level 6 or higher.
        Spr_lottery_RedPoint.enabled = manager.BoolLotteryRed && PlayerData.Lv >= 6;
        // The plunder and recharge entries and the plunder badge are forced off every frame,
        // whatever the manager reports.
        Plunder.SetActive(false);
        RedPointPlunder.enabled = false;
        Recharge.SetActive(false);
        Icon_operator.SetActive(manager.BoolHaveOperator);
        this.PremierRechargeReward.SetActive(manager.PremierRechargeReward);//初充与以后通知
        this.PremierRechargeRewardRedPoint.enabled = manager.PremierRechargeRewardRedPoint;//初充个数红点
        this.ActiveCenter.SetActive(CheckActiveCenter(manager));
        this.RedPointActiveCenter.enabled = ClickActiveCenterRedPoint(manager);//活动个数红点
        // ClickActiveCenterRedPoint is evaluated again here. m_i makes the revolve coroutine start
        // only the first time the badge is on.
        if (ClickActiveCenterRedPoint(manager) && m_i == 0)
        {
            StartCoroutine(this.RedPointActiveCenter.gameObject.GetComponent<Revolve>().ShowRevolve());
            m_i = 1;
        }
    }

    bool CheckActiveCenter(RedPointManager cfg)
    {
        // Active24 can show the activity-center button, but it is not part of the badge check in
        // ClickActiveCenterRedPoint.
        bool IsShow = cfg.Active17 || cfg.Active21 || cfg.Active20 || cfg.Active19 || cfg.Active15 || cfg.Active18 || cfg.Active24;
        return IsShow;
    }

    bool ClickActiveCenterRedPoint(RedPointManager cfg)
    {
        bool IsShow = cfg.Active17RedPoint || cfg.Active20RedPoint || cfg.Active19RedPoint || cfg.Active15RedPoint || cfg.Active18RedPoint;
        return IsShow;
    }

    /// <summary>
    /// 点击了任务按钮
    /// </summary>
    /// <param name="sender"></param>
    internal void OnTaskBtnClick2(GameObject sender)
    {
        // Opens the task panel with the value 100 and an empty argument list.
        Gui.ShowInsUI<TaskPanel2>("taskui2", 100, new object[0]);
    }

    /// <summary>
    /// 点击了在线奖励
    /// </summary>
    /// <param name="sender">Sender.</param>
    public void OnClickLineReward(GameObject sender)
    {
        Debug.Log("OnClickLineReward11");
        GameUIManager ui = AppRoot.GetInstance<GameUIManager>();
        ui.ShowLineRewardui();
    }

    private void OnGetBussinessInfoRes(BussinessInfoRes obj)
    {

    }


    public void OnBrtClickRecharge()
    {
        GameUIManager.Show(EmMainUIBtnFuncType.VipUi);
    }

    public void OnClickLeijiSign(GameObject sender)
    {
        Debug.Log(LocalizationManager.Instance.GATData.Get("TownMainUIPanel2.cs_58"));
        // Without sign-in data, the click does nothing.
        if (PlayerData.LeijiSignInfo != null)
        {
            GameUIManager ui = AppRoot.GetInstance<GameUIManager>();
            ui.ShowLeijisign(PlayerData.LeijiSignInfo);
        }
    }

    public void OnBrtClickUpLvReward()
    {
        GameUIManager ui = AppRoot.GetInstance<GameUIManager>();
        ui.ShowUpLvReward();
    }

    public void OnBrtClickPlunderReward()
    {
        GameUIManager ui = AppRoot.GetInstance<GameUIManager>();
        ui.ShowPlunderReward();
    }

    public void OnBrtClickRechargeReward()
    {
        GameUIManager ui = AppRoot.GetInstance<GameUIManager>();
        ui.ShowRechargeReward();
    }

    public void OnBrtClickPremierRecharge()
    {
        GameUIManager ui = AppRoot.GetInstance<GameUIManager>();
        ui.ShowPremierRecharge();
    }

    public void OnBrtClickActiveCenter()
    {
        // The activity center is a separate scene, loaded the same way as the town in
        // OnBackBtnClick.
        GameManager.LoadLevel("Game_Activity", false, false);
    }

    public void OnBrtClickActive24()
    {
    }

    public void LookInfo()
    {
        GameUIManager ui = AppRoot.GetInstance<GameUIManager>();
        // Passes the unlock level that CheckSpr last found.
        ui.ShowTownInfo(m_unlocklv);
    }

    public void CheckSpr()
    {
        int nowlevel = PlayerData.Lv;
        UnlockSystemConfig us = ConfigManager.GetConfigs<UnlockSystemConfig>();
        if (us != null)
        {
            // Takes the first config entry whose level is above the player's, so the entries must
            // be in ascending level order. For example, player level 12 with entries 10, 15 and 20
            // gives 15. m_unlocklv is not reset first, so if no entry is higher it keeps any
            // earlier value.
            foreach (UnlockSystemConfigItem item in us.Datas)
            {
                if (nowlevel < item.Lv)
                {
                    m_unlocklv = item.Lv;
                    break;
                }
            }
            //获取明细
            UnlockSystemConfigItem MXinxi= ConfigManager.GetConfig<UnlockSystemConfigItem>(m_unlocklv.ToString());
            if (MXinxi != null)
            {
                SprUnlock.spriteName = MXinxi.SprName;
            }
            // While m_unlocklv is still 0, ObjUnlock is hidden.
            if (m_unlocklv == 0)
            {
                ObjUnlock.SetActive(false);
            }
        }
    }

    #region 战报
    public void OnLinkWebClick()
    {
        GameManager Game = AppRoot.GetInstance<GameManager>();
        PlusinUnitySend st = AppRoot.GetInstance<PlusinUnitySend>();
        // The report is sent with the login server ID, the role name and the game's
        // DevelopVersion.
        st.GatBugReport(CacheData.Tencent_Logininfo.ServerID, PlayerData.RoleData.r_name, Game.DevelopVersion);
    }
    #endregion

    public void OnCloseBtnClick()
    {
        Close();
    }
    public void BrtClickShowVipInfo()
    {
        Gui.ShowVipLvPanel();
    }
    /// <summary>
    /// Copies the VIP value and the record from the state response into the shared CacheData.
    /// </summary>
    void GetStateRes(QQStateRes obj)
    {
        m_cacheData.MyVip = obj.vip;
        m_cacheData.Record = obj.record;
    }
}
