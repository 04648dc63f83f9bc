/*
 * Fills one row of the arena fight-history list and, on request, prepares and opens that fight's
 * arena scene. SetFight sets the row's labels, chooses which of the two panels to show and picks
 * the player portrait. It also stores the log key, rival uid and side type that OnFightLog and
 * FightLog read later, so SetFight must run first. OnFightLog requests the log through
 * NetworkManager. Its FightLog callback writes wings, HP, models, names and both formations into
 * the shared CacheData, then loads the Game_Arena scene.
 */
using UnityEngine;
using System.Collections.Generic;
using GameData;


public class JjcFightListContrl : MonoBehaviour
{
    //左边对方
    public GameObject List1;
    //右边自己
    public GameObject List2;
    public UILabel Time;
    public UILabel List1Name;
    public UILabel List2Name;
    public UILabel Rank;
    public UISprite Img;
    public UILabel Lv;

    private NetworkManager m_net;
    private Jjc m_jjc;
    private string m_logkey;
    private string m_rivaluid;
    private string m_name;
    private int m_type;
    /// <summary>
    /// Set only when SetFight receives a nonzero diif; otherwise it keeps its earlier value. It is
    /// read only by the debug log in FightLog.
    /// </summary>
    private int m_diff;
    /// <summary>
    /// Grade of hero 4999000 on side B of the latest fight log. If a log lacks that hero, the value
    /// from the previous log, or 0, stays.
    /// </summary>
    private int m_grade;
    private int[] m_num;
    private ArenaAttckData m_arenaAttckData = new ArenaAttckData();

    // Use this for initialization
    void Start()
    {

    }

    public NetworkManager Network
    {
        // Resolved from AppRoot on first use, then cached in m_net.
        get { return m_net ?? (m_net = AppRoot.GetInstance<NetworkManager>()); }
    }

    public void SetFight(string mname, string rank, int type, int diif, string logkey, Jjc jjc, string rivaluid, string level, string time, int nowtime)
    {
        m_type = type;
       
        // int.Parse throws unless time is an integer string. ShowTime treats nowtime minus this
        // value as elapsed seconds.
        int mtime = int.Parse(time);     
        Time.text = ShowTime(mtime, nowtime);
        m_jjc = jjc;
        m_name = mname;
        m_rivaluid = rivaluid;
        int sex = PlayerData.Sex;
        Lv.text = PlayerData.Lv.ToString();
        m_logkey = logkey;
        this.Rank.text = rank;
        // Both branches switch panels the same way: type 1 shows List1, any other type shows
        // List2. diif only decides whether m_diff is updated.
        if (diif == 0)
        {
            if (type == 1)
            {
                List1.SetActive(true);
                List2.SetActive(false);
            }
            else
            {

                List1.SetActive(false);
                List2.SetActive(true);
            }
        }
        else
        {
            if (type == 1)
            {
                List1.SetActive(true);
                List2.SetActive(false);
                m_diff = 1;
            }
            else
            {

                List1.SetActive(false);
                List2.SetActive(true);
                m_diff = 0;
            }
        }

        // Hero 4999000 is checked for both sexes. A trailing underscore selects the god variant of
        // the portrait sprite.
        bool isGodHero = IsGodHero(4999000);
        if (sex == 0)
        {
            Img.spriteName = isGodHero ? "4999000_" : "4999000";
        }
           
        else
        {
            Img.spriteName = isGodHero ? "4999001_" : "4999001";
        }
            
        // Both labels get mname, so whichever panel is active shows the same name.
        List1Name.text = mname;
        List2Name.text = mname;
    }

    static bool IsGodHero(int id)
    {
        GameData.RedHeroData heroData = PlayerData.GetRedHero(id);
        if (heroData != null && heroData.God_general_id > 0) return true;
        return false;
    }

    //获取战报日志
    public void OnFightLog()
    {
        // FightLog is the callback for this coroutine. m_logkey and m_rivaluid are empty until
        // SetFight has run.
        StartCoroutine(Network.FightLog(m_logkey, m_rivaluid, FightLog));
    }

    //收到战报日志
    public void FightLog(FightLog ft)
    {
        CacheData cache = AppRoot.GetInstance<CacheData>();

        cache.MyWing = ft.fightLog.fightLog.wing;
        cache.RivalWing = ft.fightLog.fightLog.rival_wing;
        cache.JjcType = false;
        // All three collections are cleared first so that the Add calls below never meet keys left
        // over from an earlier fight.
        cache.Model.Clear();
        cache.OpponentForm.Clear();
        cache.MyForm.Clear();

        // The "B" indexer throws if the log has no grade list for side B.
        var dict = ft.fightLog.fightLog.gradeList["B"];
        if (dict.ContainsKey(4999000))
        {
            m_grade = dict[4999000];
        }
        string mb = PlayerData.GetPlayerModel(ft.fightLog.fightLog.rival_sex, m_grade);
        string ma = PlayerData.GetPlayerModel();
       
        cache.HeroBlood = ft.fightLog.fightLog.hpList;
        cache.Model.Add("A", ma);
        cache.Model.Add("B", mb);

        // With type 1 the rival's name goes in RightName and the player's in Name; any other type
        // swaps them.
        if (m_type == 1)
        {
            cache.RightName = ft.fightLog.fightLog.rival_r_name;
            cache.Name = PlayerData.Name;
        }
        else
        {
            cache.RightName = PlayerData.Name;
            cache.Name = ft.fightLog.fightLog.rival_r_name;
        }
        cache.Level = ft.fightLog.fightLog.rival_level.ToString();
        // formInfo fills MyForm and rivalFormInfo fills OpponentForm. Every cache write happens
        // before LoadLevel, so the new scene reads complete data.
        SetForm(ft.fightLog.fightLog.formInfo, 1);
        SetForm(ft.fightLog.fightLog.rivalFormInfo, 0);
        cache.Arena.fightResult = ft.fightLog.fightLog.fightResult;
        Debug.Log(string.Empty + LocalizationManager.Instance.GATData.Get("JjcFightListContrl.cs_0") + ":" + m_diff);
        cache.Arena.fightLog.Log = ft.fightLog.fightLog.Log;
        GameManager.LoadLevel("Game_Arena", true, false);
    }

    //积分赛阵型
    private void SetForm(Dictionary<string, int[]> role2, int type)
    {
        CacheData cache = AppRoot.GetInstance<CacheData>();
        var opForm = type == 1 ? cache.MyForm : cache.OpponentForm;
        // Cleared again so Add cannot throw on a key already present in the target form.
        opForm.Clear();
        foreach (var v in role2)
        {
            // A fresh array for each entry gives every RoleInformation its own Point. Reusing one
            // array would leave all roles holding the last pair. Each value needs at least two
            // elements.
            m_num = new int[2];
            m_num[0] = v.Value[0];
            m_num[1] = v.Value[1];
            var build = new CacheData.RoleInformation();
            build.Point = m_num;
            opForm.Add(v.Key, build);
        }
    }

    //显示时间
    string ShowTime(int mtime, int time)
    {
        int now = time;
        string cat = string.Empty;
        // Zero or negative elapsed time, for example from a timestamp later than nowtime, is shown
        // as one second instead.
        if (now - mtime > 0)
        {
            cat = MathHelp.SecondsToString(now - mtime);
        }
        else
        {
            cat = "00:00:01";
        }
        // cat is read as HH:MM:SS: hours up to the first colon, minutes at 3-4, seconds at 6-7.
        // For 3725 seconds elapsed, "01:02:05" gives "1" plus the cs_5 label.
        if (cat.Substring(0, 2) == "00")
        {
            if (cat.Substring(3, 2) == "00")
            {
                if (cat.Substring(6, 1) == "0")
                {
                    return cat.Substring(7, 1) + string.Empty + LocalizationManager.Instance.GATData.Get("JjcFightListContrl.cs_1") + string.Empty;
                }
                else
                {
                    return cat.Substring(6, 2) + string.Empty + LocalizationManager.Instance.GATData.Get("JjcFightListContrl.cs_2") + string.Empty;
                }
            }
            else
            {
                if (cat.Substring(3, 1) == "0")
                {
                    return cat.Substring(4, 1) + string.Empty + LocalizationManager.Instance.GATData.Get("JjcFightListContrl.cs_3") + string.Empty;
                }
                else
                {
                    return cat.Substring(3, 2) + string.Empty + LocalizationManager.Instance.GATData.Get("JjcFightListContrl.cs_4") + string.Empty;
                }
            }
        }
        else
        {
            // Hours are parsed up to the first colon, so counts of more than two digits still
            // work. For example, 50 hours falls into the 48–72 band.
            int hours = int.Parse(cat.Substring(0, cat.IndexOf(':')));
            if (hours < 24)
            {
                // Under 24 hours only the first two characters are used, and a leading zero is
                // dropped.
                if (cat.Substring(0, 1) == "0")
                {
                    return cat.Substring(1, 1) + string.Empty + LocalizationManager.Instance.GATData.Get("JjcFightListContrl.cs_5") + string.Empty;
                }
                else
                {
                    return cat.Substring(0, 2) + string.Empty + LocalizationManager.Instance.GATData.Get("JjcFightListContrl.cs_6") + string.Empty;
                }

            }
            else if (hours >= 24 && hours < 48)
            {
                return string.Empty + LocalizationManager.Instance.GATData.Get("JjcFightListContrl.cs_7") + string.Empty;
            }
            else if (hours >= 48 && hours < 72)
            {
                return string.Empty + LocalizationManager.Instance.GATData.Get("JjcFightListContrl.cs_8") + string.Empty;
            }
            else if (hours >= 72 && hours < 96)
            {
                return string.Empty + LocalizationManager.Instance.GATData.Get("JjcFightListContrl.cs_9") + string.Empty;

            }
            else if (hours >= 96 && hours < 120)
            {
                return string.Empty + LocalizationManager.Instance.GATData.Get("JjcFightListContrl.cs_10") + string.Empty;

            }
            else if (hours >= 120 && hours < 144)
            {
                return string.Empty + LocalizationManager.Instance.GATData.Get("JjcFightListContrl.cs_11") + string.Empty;

            }
            else if (hours >= 144 && hours < 168)
            {
                return string.Empty + LocalizationManager.Instance.GATData.Get("JjcFightListContrl.cs_12") + string.Empty;

            }
            else if (hours >= 168 && hours < 192)
            {
                return string.Empty + LocalizationManager.Instance.GATData.Get("JjcFightListContrl.cs_13") + string.Empty;

            }
            else
            {
                return string.Empty + LocalizationManager.Instance.GATData.Get("JjcFightListContrl.cs_14") + string.Empty;

            }
        }
    }

}
