/*
 * Runs the main screen of the alliance city war. Awake requests the battle info, and Init then
 * fills in names, scores, the shared CacheData and the countdowns, or opens the result screen
 * directly when self_info is present. Init also fetches the fight log from offset 0, and from
 * Start a TenSecond poll asks every ten seconds for entries after cache.Index. Show merges each
 * batch into CacheData; once the server reports the battle inactive, it stops polling and fetches
 * the final result. The remaining handlers request data for sub-panels and pass it to
 * GameUIManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 联盟军团夺城战
/// </summary>
public class LegionMain : MonoBehaviour {

    public GameObject LeftDown;
    public GameObject Rank;
    public GameObject Fight;
    public GameObject Bandit;
    /// <summary>
    /// Key for the opponent's score in jfinfo; it stays null until Init sets it, and Show skips the
    /// right-hand score while it is null.
    /// </summary>
    string m_rightLegionName;
    NetworkManager m_net;
    public UISprite AttackTime;

    public UILabel LeftName;
    public UILabel RightName;
    public UILabel LeftNum;
    public UILabel RightNum;
    public UILabel CountdownPlayed;
    public UILabel AttackCool;

    private int m_index = 0;
    private int m_status;

    protected virtual void Start()
    {
        LegionTenSecondRequest();
    }

    protected virtual void Awake()
    {
        var cache = AppRoot.GetInstance<CacheData>();
        StartCoroutine(Network.GetLBInfo(Init));
        // The log offset resets to 0 so the first fetch (once Init has the opponent's name) returns
        // the full log. Later polls ask only for what comes after it.
        cache.Index = 0;
    }




    public void LegionTenSecondRequest()
    {
        // InvokeRepeating and CancelInvoke find TenSecond by its name string, so renaming that
        // method silently stops polling. The first call comes ten seconds in, then every ten
        // seconds.
        InvokeRepeating("TenSecond", 10, 10);
    }

    public void Show(LegionFightLog lhg)
    {
        // Fightlogs

        var network = AppRoot.GetInstance<NetworkManager>();
        var cache = AppRoot.GetInstance<CacheData>();
        // IsUnActive is stored first so that TenSecond sees it on its next tick and stops
        // requesting logs.
        cache.IsUnActive = lhg.isUnActive;
        
        if (!cache.IsUnActive)
        {
            if (lhg.jfinfo != null)
            {
                // Scores are keyed by league name: the player's own league fills the left number
                // and the stored opponent name fills the right one.
                if (m_rightLegionName != null && lhg.jfinfo.ContainsKey(m_rightLegionName))
                {
                    RightNum.text = lhg.jfinfo[m_rightLegionName].ToString();
                }
                if (lhg.jfinfo.ContainsKey(PlayerData.RoleData.league_name))
                {
                    LeftNum.text = lhg.jfinfo[PlayerData.RoleData.league_name].ToString();
                }
            }

            if (lhg.fightlogs != null)
            {
                foreach (var item in lhg.fightlogs)
                {
                    //讨伐士气受损
                    if (item.type == 2 && item.op_name == PlayerData.RoleData.r_name)
                    {
                        // A type 2 entry made by this player lists in hp_info the heroes whose HP
                        // is set to 0 in CacheData.HeroHp; ids missing from that dictionary are
                        // ignored.
                        if (cache.HeroHp != null)
                        {
                            if (item.hp_info != null)
                            {
                                for (int i = 0; i < item.hp_info.Count; i++)
                                {
                                    if (cache.HeroHp.ContainsKey(item.hp_info[i]))
                                        cache.HeroHp[item.hp_info[i]] = 0;
                                }
                            }
                        }
                    }

                    //占领 记录成功league_log 过滤占领遗留数据
                    if (item.result == 1 && !item.is_occupied_late)
                    {

                        // 军营 字典中index 后台保证不变   战报格式直接调用显示
                        if (cache.Oplname.ContainsKey(item.index))
                        {
                            //将成功的信息保存
                            cache.Oplname[item.index] = item;
                            // Each index keeps only its latest successful entry and defense count;
                            // a later success in this batch or a later one overwrites it.
                            cache.Dfcount[item.index] = item.def_suc_count;
                        }
                        else
                        {
                            cache.Oplname.Add(item.index, item);
                            cache.Dfcount.Add(item.index, item.def_suc_count);
                        }
                    }
                    // Every entry, including failed and late-occupation ones, goes into the shared
                    // Fightlogs list.
                    cache.Fightlogs.Add(item);
                    //更新防守信息
                    if (cache.LegionDefnum != null)
                        cache.LegionDefnum[item.index] = item.def_suc_count;
                }
                // The offset advances by the batch size, whether or not entries were filtered
                // above; with 12 entries already read, the next poll asks from 12.
                cache.Index += lhg.fightlogs.Count;
            }
        }
        else
        {
            CancelInvoke("TenSecond");
            StartCoroutine(network.GetLBInfo(ShowResult));
        }
    }




    public void ShowResult(LegionInterFace legionInterFace)
    {
        var cache = AppRoot.GetInstance<CacheData>();
        cache.Selfinfo = legionInterFace.self_info;
        cache.Endinfo = legionInterFace.end_info;
        GetResult(legionInterFace.end_info, legionInterFace.self_info, legionInterFace.target_name);
    }


    //请求数据
    private void TenSecond()
    {
        var network = AppRoot.GetInstance<NetworkManager>();
        var cache = AppRoot.GetInstance<CacheData>();

        if (!cache.IsUnActive)
        {
            StartCoroutine(network.GetFightLog(cache.Index, Show));
        }
    }


    public NetworkManager Network
    {
        get
        {
            return m_net ?? (m_net = AppRoot.GetInstance<NetworkManager>());
        }
    }


    public void OnBtnClose()
    {
        CancelInvoke("TenSecond");
        // Index returns to 0 so that the next visit to this screen reads the log from the
        // beginning.
        GameManager.LoadLevel("Game_Town2", true, false);
        var cache = AppRoot.GetInstance<CacheData>();
        cache.Index = 0;
    }

    public void Init(LegionInterFace leg)
    {
        // This fetch starts at offset 0, and its Show callback adds the whole batch size to
        // cache.Index.
        StartCoroutine(Network.GetFightLog(0, Show));
        // Without self_info the live view is built here; with it, the end statistics are shown
        // directly.
        if (leg.self_info == null)
        {
            m_status = leg.status;
            var cache = AppRoot.GetInstance<CacheData>();

            LeftName.text = PlayerData.RoleData.league_name;
            // The server's cateranCount is stored as 10 minus that value, so 3 becomes 7.
            cache.CateranCount = 10 - leg.cateranCount;


            cache.HeroHp = leg.hpInfo;
            cache.OccupiedData = leg.allOccupied;
            // A null target shows "???" and leaves m_rightLegionName unset, so Show never updates
            // the right score. An empty target uses localized text both as the label and as the
            // jfinfo key.
            if (leg.target_name == null)
            {
                RightName.text = "???";
            }
            else if (leg.target_name == string.Empty)
            {
                m_rightLegionName = string.Empty + LocalizationManager.Instance.GATData.Get("LegionMain.cs_0")+ string.Empty;
                RightName.text = string.Empty + LocalizationManager.Instance.GATData.Get("LegionMain.cs_1")+ string.Empty;
                RightName.color = new Color(255, 0, 0);
            }
            else
            {
                m_rightLegionName = leg.target_name;
                RightName.text = leg.target_name;
            }
            LeftNum.text = cache.LeftNum.ToString();
            RightNum.text = cache.RightNum.ToString();

            // 进攻冷却时间
            if (leg.lastSceonds2End != 0)
            {
                // With battle time remaining, the sprite changes, Bandit's collider and the Rank
                // and Fight objects are enabled, and a countdown starts. It begins at
                // lastSceonds2End + 2 and ticks once per second through StartChange, so a value of
                // 5 runs from 7 down to 0.
                AttackTime.spriteName = "LegiomMain19";
                Bandit.GetComponent<Collider>().enabled = true;
                cache.AtckCD = 0;
                cache.State = leg.status;
                Rank.SetActive(true);
                Fight.SetActive(true);

                var last = leg.lastSceonds2End;
                cache.LastCd = 0;
               
                StartCoroutine(SencondReduce(last + 2, StartChange, null));
            }

            if (leg.atkCD > 0)
            {
                LeftDown.SetActive(true);
                // iTween animates from atkCD to 0 over atkCD seconds and calls NumChange on this
                // object on each update. NumChange shows the remaining time and keeps
                // CacheData.AtckCD current.
                iTween.ValueTo(AttackCool.gameObject, iTween.Hash("from", leg.atkCD, "to", 0, "time", leg.atkCD, "onupdate", "NumChange", "onupdatetarget", gameObject));
            }
            else
            {
                LeftDown.SetActive(false);
            }

        }
        else
        {
            GetResult(leg.end_info, leg.self_info, leg.target_name);
        }
    }


    private void NumChange(int value)
    {
        AttackCool.text = MathHelp.SecondsToString(value);
        var cache = AppRoot.GetInstance<CacheData>();
        cache.AtckCD = value;
        if (value == 0)
        {
            LeftDown.SetActive(false);
        }

    }
    private void StartChange(int value)
    {
        CountdownPlayed.text = MathHelp.SecondsToString(value);
        // When the count reaches 0, the sprite switches back and the end result is requested.
        if (value <= 0)
        {
            AttackTime.spriteName = "LegiomMain01";
            StartCoroutine(Network.GetLBInfo(ShowResult));
        }
    }
    public IEnumerator SencondReduce(int time, System.Action<int> updateCallBack, System.Action endCallback)
    {
        // Calls updateCallBack with time, time - 1, and so on down to 0, one second apart; a start
        // of 3 makes four calls over about four seconds before endCallback.
        while (time >= 0)
        {
            if (updateCallBack != null)
                updateCallBack(time);

            yield return new WaitForSeconds(1);
            time--;

        }
        if (endCallback != null)
            endCallback();

    }

    /// <summary>
    /// 战报
    /// </summary>
    public void ShowFighting()
    {
        StartCoroutine(Network.GetLBLog(GetLbLog));
    }

    /// <summary>
    /// 规则 
    /// </summary>
    public void ShowRule()
    {
        var gameUIManager = AppRoot.GetInstance<GameUIManager>();
        gameUIManager.ShowRule();
    }


    public void GetLbLog(FightInformation fightInformation)
    {
        var gameUIManager = AppRoot.GetInstance<GameUIManager>();
        foreach (var item in fightInformation.infos)
        {
            // One legion-fight panel is opened per entry in infos.
            gameUIManager.ShowLegionFight(item.Key, item.Value);
        }

    }

    public void OnFightLogClick()
    {
        StartCoroutine(Network.GetFightLog(0, ShowFightLog));

    }

    public void ShowFightLog(LegionFightLog legionInterFace)
    {
        var gameUIManager = AppRoot.GetInstance<GameUIManager>();
        gameUIManager.ShowLegionFightLog(legionInterFace.fightlogs);
    }


    /// <summary>
    /// 清除进攻冷却
    /// </summary>
    public void CleanAckCd()
    {
        var gameUIManager = AppRoot.GetInstance<GameUIManager>();
        string str = "50元宝を費やして進攻冷却時間を消去しますか？";
        gameUIManager.ShowConfirm(str, OnYes, OnNo);
    }

    public void OnYes()
    {
        StartCoroutine(Network.ResetLBCooldown(Reset));
    }

    public void OnNo()
    {
        
    }
    private void Reset(GameResponseBase gameResponseBase)
    {
        LeftDown.SetActive(false);
        var cache = AppRoot.GetInstance<CacheData>();
        cache.AtckCD = 0;

        // The 50 ingots quoted in the confirmation text are deducted locally when the reset
        // response arrives.
        PlayerCost cost = new PlayerCost() { Ingot = 50 };
        PlayerData.Cost(cost);
    }


    /// <summary>
    /// 剿匪
    /// </summary>
    public void Cateran()
    {
        StartCoroutine(Network.GetLBLog(GetLog));
    }

    public void GetLog(FightInformation fightInformation)
    {
        var gameUIManager = AppRoot.GetInstance<GameUIManager>();
        // Unlike GetLbLog, this passes the whole infos dictionary to a single panel.
        gameUIManager.ShowFight(fightInformation.infos);
    }


    public void GetResult(Dictionary<string, EndInfo> end_info, Selfinfo self_info, string name)
    {
        var gameUIManager = AppRoot.GetInstance<GameUIManager>();
        gameUIManager.ShowLegionBattleStatics(end_info, self_info, name);
    }

    
}
