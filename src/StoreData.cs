/*
 * Wraps Unity PlayerPrefs in typed per-feature stores. StoreData turns each short key into a full
 * key through the subclass's MakeGenKey, remembers every full key it produces, and calls
 * PlayerPrefs.Save after every write or delete. PlayerStoreData scopes keys by account, server and
 * Prefix, while SGameData uses one app-wide scope. The concrete classes map properties to fixed
 * keys, some with defaults for missing keys and some with in-memory caches. A store counts as
 * created once MakeData has written its type-name marker, which HaveData tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Subclasses supply Prefix and MakeGenKey, and every read and write goes through MakeKey, so the
/// full key always carries that scope.
/// </summary>
public abstract class StoreData
{
    protected abstract PlayerPrefsKey Prefix { get; }
    protected abstract string MakeGenKey(string key);
    /// <summary>
    /// Full keys produced through MakeKey by this instance since construction or the last ClearAll.
    /// ClearAll deletes only these, so keys stored in an earlier run and not touched since are left
    /// in place.
    /// </summary>
    private List<string> m_keys = new List<string>();

    protected StoreData()
    {
    }

    /// <summary>
    /// Uses the runtime type name, such as SAccountData, as the key, so each subclass has its own
    /// marker within its scope.
    /// </summary>
    public bool HaveData()

    {
        var key = this.GetType().ToString();
        var res = HasKey(key);
        return res;
    }

    /// <summary>
    /// Sets the marker to 1 before running the subclass hook, so HaveData turns true even if the
    /// hook writes nothing.
    /// </summary>
    public void MakeData()
    {
        var key = this.GetType().ToString();
        SetInt(key, 1);
        OnMakeData();
    }

    protected virtual void OnMakeData()
    {
    }

    /// <summary>
    /// Deletes the key and saves at once; later reads see a missing key and fall back to each
    /// property's default.
    /// </summary>
    public void ClearKey(string key)
    {
        var fkey = MakeKey(key);
        PlayerPrefs.DeleteKey(fkey);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Tells a missing key (false, null) apart from a stored empty string (true, ""), which
    /// GetString cannot do.
    /// </summary>
    public bool TryGetString(string key, out string res)
    {
        var fkey = MakeKey(key);

        if (PlayerPrefs.HasKey(fkey))
        {
            res = PlayerPrefs.GetString(fkey);
            return true;
        }
        res = null;
        return false;
    }

    /// <summary>
    /// Returns an empty string for a missing key, as PlayerPrefs.GetString does by default.
    /// </summary>
    public string GetString(string key)
    {
        var fkey = MakeKey(key);
        return PlayerPrefs.GetString(fkey);
    }


    /// <summary>
    /// Returns 0 for a missing key, following PlayerPrefs.GetInt.
    /// </summary>
    public int GetInt(string key)
    {
        var fkey = MakeKey(key);
        return PlayerPrefs.GetInt(fkey);
    }

    /// <summary>
    /// Each write calls PlayerPrefs.Save, so every setter in the subclasses writes to disk
    /// immediately.
    /// </summary>
    public void SetString(string key, string value)
    {
        var fkey = MakeKey(key);
        PlayerPrefs.SetString(fkey, value);
        PlayerPrefs.Save();
    }

    public void SetInt(string key, int value)
    {
        var fkey = MakeKey(key);
        PlayerPrefs.SetInt(fkey, value);
        PlayerPrefs.Save();
    }

    public bool HasKey(string key)
    {
        var fkey = MakeKey(key);
        return PlayerPrefs.HasKey(fkey);
    }

    /// <summary>
    /// The Contains check is a linear scan, so the cost of each access grows with the number of
    /// distinct keys this instance has used.
    /// </summary>
    string MakeKey(string key)
    {
        var fkey = MakeGenKey(key);

        if (!m_keys.Contains(fkey))
        {
            m_keys.Add(fkey);
        }

        return fkey;
    }

    /// <summary>
    /// Deletes only the tracked keys, without PlayerPrefs.Save, then forgets them. The type-name
    /// marker is deleted only if HaveData or MakeData ran on this instance.
    /// </summary>
    public void ClearAll()
    {
        foreach (var key in m_keys)
        {
            PlayerPrefs.DeleteKey(key);
        }
        m_keys = new List<string>();
    }


}


/// <summary>
/// Prefixes every key with the account and server given at construction, which keeps the values of
/// different account and server pairs apart.
/// </summary>
public abstract class PlayerStoreData : StoreData
{
    private readonly string m_account;

    private readonly string m_server;

    protected PlayerStoreData(string account, string server)
    {
        m_account = account;
        m_server = server;
    }

    protected override string MakeGenKey(string key)
    {
        // Example: account "a1", server "s2", key "5" and a Prefix whose text is Building give
        // "a1_s2_Building_5".
        return m_account + "_" + m_server + "_" + Prefix + "_" + key;
    }
}

public class SAccountData : PlayerStoreData
{
    public SAccountData(string account, string server)
        : base(account, server)
    {
    }

    protected override PlayerPrefsKey Prefix
    {
        get
        {
            return PlayerPrefsKey.Account;
        }
    }

    /// <summary>
    /// Reads true until false is assigned once. Assigning true is ignored, and only the key's
    /// presence matters, not the stored "0".
    /// </summary>
    public bool FirstIn
    {
        get
        {
            return !HasKey("firstin");
        }
        set
        {
            if (value == true)
                return;
            SetString("firstin", "0");
        }
    }

    /// <summary>
    /// 新手指引状态 1:指引未完成 2:指引明确结束
    /// </summary>
    public int GuideState
    {
        get
        {
            // A missing key reads as 1, the value the summary gives for an unfinished guide.
            if (!HasKey("GuideState"))
            {
                return 1;
            }
            return GetInt("GuideState");
        }
        set
        {
            SetInt("GuideState", value);
        }
    }

    /// <summary>
    /// 新手指引进行到那个节点了
    /// </summary>
    public string GuideCurIndex
    {
        get
        {
            if (!HasKey("GuideCurIndex"))
            {
                // Starts at node "1001" when nothing is stored.
                return "1001";
            }
            return GetString("GuideCurIndex");
        }
        set
        {
            SetString("GuideCurIndex", value);
        }
    }

    /// <summary>
    /// 新手指引进行到那个节点的子步骤了
    /// </summary>
    public string GuideCurIndexStep
    {
        get
        {
            if (!HasKey("GuideCurIndexStep"))
            {
                // The sub-step also defaults to "1001" when nothing is stored.
                return "1001";
            }
            return GetString("GuideCurIndexStep");
        }
        set
        {
            SetString("GuideCurIndexStep", value);
        }
    }

    public string Token
    {
        get
        {
            string res;
            // Returns null when no token has been stored, or after DeleteToken.
            TryGetString("token", out res);
            return res;
        }
        set
        {
            SetString("token", value);
        }
    }

    public bool HasToken
    {
        get
        {
            return HasKey("token");
        }
    }

    public void DeleteToken()
    {
        ClearKey("token");
    }

    /// <summary>
    /// Held only in memory; it is not written to PlayerPrefs and starts null on each new instance.
    /// </summary>
    public string LastLoginDate { get; set; }
}
public class SBookVipData : PlayerStoreData
{
    public SBookVipData(string uid, string server)
        : base(uid, server)
    {

    }
    /// <summary>
    /// Adds no properties; it gives a Prefix scope and, through LocalStoreData's list, a MakeData
    /// marker.
    /// </summary>
    protected override PlayerPrefsKey Prefix
    {
        get
        {
            return PlayerPrefsKey.BookVip;
        }
    }
}
public class SBuildingData : PlayerStoreData
{
    public SBuildingData(string account, string server)
        : base(account, server)
    {
    }

    /// <summary>
    /// Static, so every instance shares it; it is keyed by the full stored key, which includes
    /// account and server. Entries survive a new Init.
    /// </summary>
    private static readonly Dictionary<string, int> s_buildings = new Dictionary<string, int>();

    protected override PlayerPrefsKey Prefix
    {
        get
        {
            return PlayerPrefsKey.Building;
        }
    }

    public void SetBuildingLevel(string buildingid, int level)
    {
        SetInt(buildingid, level);
        Sync(buildingid, level);
    }

    /// <summary>
    /// Checks the static cache first, then the store. A building with no stored level is written as
    /// 1 and cached, so the first read also saves the default.
    /// </summary>
    public int GetBuildingLevel(string buildingid)
    {
        var ckey = MakeGenKey(buildingid);
        // A cached level takes precedence, so changes made to the key outside SetBuildingLevel,
        // including PlayerPrefs.DeleteAll, are not seen while the entry stays in the cache.
        if (s_buildings.ContainsKey(ckey))
        {
            return s_buildings[ckey];
        }
        var level = 1;
        if (!HasKey(buildingid))
        {
            SetInt(buildingid, 1);
        }
        else
        {
            level = GetInt(buildingid);

        }
        Sync(buildingid, level);
        return level;
    }

    void Sync(string buildingid, int level)
    {
        var ckey = MakeGenKey(buildingid);
        if (!s_buildings.ContainsKey(ckey))
        {
            // The zero placeholder is overwritten on the next line, so Sync always ends with the
            // given level in the cache.
            s_buildings.Add(ckey, 0);
        }
        s_buildings[ckey] = level;
    }

    public void SetCollectTime(int buildType, DateTime now)
    {
        // The key joins the type number and "_time", so 3 becomes "3_time"; the value is
        // DateTime's default string for the current culture.
        SetString(buildType + "_time", now.ToString());
    }

    public DateTime GetCollectTime(int buildType)
    {
        var key = buildType + "_time";

        if (!HasKey(key))
        {
            // On first use the current time is stored and returned, so the first collection period
            // starts now.
            SetCollectTime(buildType, DateTime.Now);
            return DateTime.Now;
        }
        var now = GetString(key);
        // DateTime.Parse reads with the current culture and throws FormatException if the stored
        // text does not parse.
        return DateTime.Parse(now);
    }
}

public class SDateData : PlayerStoreData
{
    public SDateData(string uid, string server)
        : base(uid, server)
    {
    }

    protected override PlayerPrefsKey Prefix
    {
        get
        {
            return PlayerPrefsKey.Date;
        }
    }
}

/// <summary>
/// App-wide store: its keys carry no account or server, so its values outlast a change of player,
/// and ClearAllExceptApp carries some of them across DeleteAll.
/// </summary>
public class SGameData : StoreData
{
    public SGameData()
    {
    }

    protected override PlayerPrefsKey Prefix
    {
        get
        {
            return PlayerPrefsKey.Game;
        }
    }

    protected override string MakeGenKey(string key)
    {
        // Example: key "account" with Prefix text Game gives "app_Game_account".
        return "app_" + Prefix + "_" + key;
    }

    /// <summary>
    /// 当前账户
    /// </summary>
    public string Account
    {
        get
        {
            string res;
            TryGetString("account", out res);
            return res;
        }
        set
        {
            SetString("account", value);
        }
    }

    /// <summary>
    /// 当前服务器
    /// </summary>
    public string Server
    {
        get
        {
            string res;
            TryGetString("server", out res);
            // A missing key stays null; a stored value is unescaped on each read.
            return res == null ? null : WWW.UnEscapeURL(res);
        }
        set
        {
            // The value is unescaped before it is stored.
            var fserver = WWW.UnEscapeURL(value);
            SetString("server", fserver);
        }
    }


    /// <summary>
    /// 添加一个最近的服务器
    /// </summary>
    public void AddRecentServer(string server)
    {
        // Adding a server that is already present returns with no change and keeps its position. A
        // new server goes to the end, and past 6 entries the oldest, at index 0, is dropped.
        // Example: A to F plus G gives B to G.
        var recentservers = GetRecentServers();
        if (recentservers.Contains(server))
            return;
        recentservers.Add(server);
        if (recentservers.Count > 6)
        {
            recentservers.RemoveAt(0);
        }
        SetRecentServers(recentservers);
    }

    public void SetRecentServers(List<string> servers)
    {
        // A null list leaves the stored value unchanged; an empty list stores an empty string.
        if (servers == null)
            return;
        var sstring = string.Empty;
        for (int i = 0; i < servers.Count; i++)
        {
            var sv = servers[i];
            if (i == 0)
            {
                sstring = sv;
            }
            else
            {
                // The names are joined with commas, so a server name that contains a comma splits
                // into two entries when read back.
                sstring = sstring + "," + sv;
            }
        }

        SetString("recentservers", sstring);
    }

    public List<string> GetRecentServers()
    {
        string res;
        if (TryGetString("recentservers", out res))
        {
            // A stored empty string yields a list with one empty entry, not an empty list.
            return res.Split(',').ToList();
        }
        // A missing key gives a new empty list that the caller may modify.
        return new List<string>();
    }

    /// <summary>
    /// 版本Name
    /// </summary>
    public string VersionName
    {
        get
        {
            // Reads an empty string when never set, and VersionCode reads 0;
            // ClearAllExceptApp(true) brings both back to these values.
            return GetString("versionname");
        }
        set
        {
            SetString("versionname", value);
        }
    }

    /// <summary>
    /// 版本Code
    /// </summary>
    public int VersionCode
    {
        get
        {
            return GetInt("versioncode");
        }
        set
        {
            SetInt("versioncode", value);
        }
    }

    /// <summary>
    /// 登录延时
    /// </summary>
    public int LoginDelay
    {
        get
        {
            // Reads 0 when never set.
            return GetInt("logindelay");
        }
        set
        {
            SetInt("logindelay", value);
        }
    }

    /// <summary>
    /// 设置-大招相机关
    /// </summary>
    public bool SettingBigSkillCamOff
    {
        get
        {
            // Holds the settings switch's open state (SettingPanle.SwitchTo): a missing key or 0
            // reads true, the camera on; a stored 1 means off.
            return GetInt("settingbigskillcam") == 0;
        }
        set
        {
            // true writes 0 and false writes 1, so a read returns the last value assigned.
            var key = "settingbigskillcam";
            var val = 0;
            if (value)
            {
                val = 0;
            }
            else
            {
                val = 1;
            }
            SetInt(key, val);
        }
    }

    /// <summary>
    /// 设置-音乐关
    /// </summary>
    public bool SettingMusicOff
    {
        get
        {
            // Holds the settings switch's open state (SettingPanle.SwitchTo): a missing key or 0
            // reads true, the music on; a stored 1 means off.
            return GetInt("settingmusicon") == 0;
        }
        set
        {
            // Same encoding as SettingBigSkillCamOff: true stores 0 and false stores 1.
            var key = "settingmusicon";
            var val = 0;
            if (value)
            {
                val = 0;
            }
            else
            {
                val = 1;
            }
            SetInt(key, val);
        }
    }
}

public class SLBRankingData : PlayerStoreData
{
    public SLBRankingData(string uid, string server)
        : base(uid, server)
    {
        // Inited is a flag kept only in memory. It is false for each new instance, so every
        // LocalStoreData.Init resets it, and no code here writes it to PlayerPrefs.
        Inited = false;
    }

    public bool Inited { get; set; }

    protected override PlayerPrefsKey Prefix
    {
        get
        {
            return PlayerPrefsKey.LBRanking;
        }
    }
}

public class SLeagueData : PlayerStoreData
{
    public SLeagueData(string uid, string server)
        : base(uid, server)
    {
        // Same memory-only Inited flag as SLBRankingData.
        Inited = false;
    }

    public bool Inited { get; set; }

    protected override PlayerPrefsKey Prefix
    {
        get
        {
            return PlayerPrefsKey.League;
        }
    }

}

public class SLevelData : PlayerStoreData
{
    public SLevelData(string account, string server)
        : base(account, server)
    {
    }

    protected override PlayerPrefsKey Prefix
    {
        get
        {
            return PlayerPrefsKey.Level;
        }
    }

    /// <summary>
    /// -2 marks "not yet loaded". The first get reads the store once and caches the result, giving
    /// -1 when no level is stored. Assigning -2 makes the next get read the store again.
    /// </summary>
    int m_curlv = -2;
    public int CurLevel
    {
        get
        {
            if (m_curlv == -2)
            {
                m_curlv = -1;
                if (HasKey("curlv"))
                {
                    m_curlv = GetInt("curlv");
                }
            }
            return m_curlv;
        }
        set
        {
            // Writes through to PlayerPrefs and then updates the cache, so later gets skip the
            // store.
            SetInt("curlv", value);
            Debug.Log("Set Map Node to:" + value);
            m_curlv = value;
        }
    }

    /// <summary>
    /// Same lazy load as CurLevel: -2 means not loaded, and -1 means nothing is stored.
    /// </summary>
    int m_elitelv = -2;
    public int EliteLevel
    {
        get
        {
            if (m_elitelv == -2)
            {
                m_elitelv = -1;
                if (HasKey("elitelv"))
                {
                    m_elitelv = GetInt("elitelv");
                }
            }
            return m_elitelv;
        }
        set
        {
            SetInt("elitelv", value);
            m_elitelv = value;
        }
    }

    /// <summary>
    /// Here -1 marks "not loaded" and the default is map 1, so a stored or assigned -1 makes every
    /// get read the store again.
    /// </summary>
    int m_map = -1;
    public int CurAreaMap
    {
        get
        {
            if (m_map == -1)
            {
                m_map = 1;
                if (HasKey("curareamap"))
                {
                    m_map = GetInt("curareamap");
                }
            }
            return m_map;
        }
        set
        {
            SetInt("curareamap", value);
            m_map = value;
        }
    }
}

public class SLotteryData : PlayerStoreData
{
    public SLotteryData(string uid, string server)
        : base(uid, server)
    {
    }

    protected override PlayerPrefsKey Prefix
    {
        get
        {
            return PlayerPrefsKey.Lottery;
        }
    }
}

public class SOneClickSliderData : PlayerStoreData
{
    public SOneClickSliderData(string uid, string server)
        : base(uid, server)
    {
        // Same memory-only Inited flag as SLBRankingData.
        Inited = false;
    }

    public bool Inited { get; set; }

    protected override PlayerPrefsKey Prefix
    {
        get
        {
            return PlayerPrefsKey.OneClickSlider;
        }
    }
}

public class SOperatorData : PlayerStoreData
{
    public SOperatorData(string uid, string server)
        : base(uid, server)
    {
        // Same memory-only Inited flag as SLBRankingData.
        Inited = false;
    }

    public bool Inited { get; set; }

    protected override PlayerPrefsKey Prefix
    {
        get
        {
            return PlayerPrefsKey.Operator;
        }
    }
}

public class SRedPointData : PlayerStoreData
{
    public SRedPointData(string account, string server)
        : base(account, server)
    {
    }

    /// <summary>
    /// 是否有每日任务完成 有:1 无:0
    /// </summary>
    public int IsAnyDayTaskCompleted
    {
        // Reads 0 when never set, which counts as no completed task.
        get
        {
            return GetInt("IsAnyDayTaskCompleted");
        }
        set
        {
            SetInt("IsAnyDayTaskCompleted", value);
        }
    }
    /// <summary>
    /// 是否有主线任务完成 有:1 无:0
    /// </summary>
    public int IsAnyMainTaskCompleted
    {
        get
        {
            return GetInt("IsAnyMainTaskCompleted");
        }
        set
        {
            SetInt("IsAnyMainTaskCompleted", value);
        }
    }

    /// <summary>
    /// 是否有成就任务完成 有:1 无:0
    /// </summary>
    public int IsAnyAchiveCompleted
    {
        get
        {
            return GetInt("IsAnyAchiveCompleted");
        }
        set
        {
            SetInt("IsAnyAchiveCompleted", value);
        }
    }

    /// <summary>
    /// 是否有任务完成 有:1 无:0
    /// </summary>
    public bool IsAnyTaskCompleted
    {
        get
        {
            // True when any of the three flags is above 0; each read goes to PlayerPrefs.
            return IsAnyAchiveCompleted > 0 || IsAnyDayTaskCompleted > 0 || IsAnyMainTaskCompleted > 0;
        }
    }

    /// <summary>
    /// Clears all three flags when MakeData runs on this store.
    /// </summary>
    protected override void OnMakeData()
    {
        base.OnMakeData();
        IsAnyDayTaskCompleted = 0;
        IsAnyMainTaskCompleted = 0;
        IsAnyAchiveCompleted = 0;
    }

    protected override PlayerPrefsKey Prefix
    {
        get
        {
            // Keys are scoped under the Task prefix.
            return PlayerPrefsKey.Task;
        }
    }
}
