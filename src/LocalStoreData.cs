/*
 * Holds one static instance per local store kind and ties each per-player store to an account and
 * server pair. The static constructor creates only the app-wide SGame and an empty list, so Init
 * must run before any other store property is read. Each Init call replaces every per-player store
 * with new instances keyed by the given pair. MakeData walks the registered list so each store
 * writes its created marker, and ClearAllExceptApp wipes PlayerPrefs while carrying login, server
 * history and version values across.
 */
using System.Collections.Generic;
using UnityEngine;

public static class LocalStoreData
{
    private static List<PlayerStoreData> s_datas;

    static LocalStoreData()
    {
        s_datas = new List<PlayerStoreData>();
        SGame = new SGameData();
    }

    public static void Init(string account, string server)
    {
        SAccount = new SAccountData(account, server);
        SLevel = new SLevelData(account, server);
        SBuilding = new SBuildingData(account, server);
        STeam = new STeamData(account, server);
        SSoftBoot = new SSoftBootData(account, server);
        SLottery = new SLotteryData(account, server);
        SSign = new SSignData(account, server);
        SDate = new SDateData(account, server);
        STaskEveryDay = new STaskEveryDayData(account, server);
        SLeague = new SLeagueData(account, server);
        SOneClickSlider = new SOneClickSliderData(account, server);
        SOperator = new SOperatorData(account, server);
        SRole = new SRoleData(account, server);
        SRedPoint = new SRedPointData(account, server);
        SLBRanking = new SLBRankingData(account, server);
        SBookVip = new SBookVipData(account,server);
        // MakeData reaches only the eleven stores in this list; SSign, SDate, STaskEveryDay,
        // SRedPoint and SLBRanking are built above but not listed, so their OnMakeData hooks, such
        // as SRedPoint's flag reset, do not run from here.
        s_datas = new List<PlayerStoreData>
                {
                    SAccount,
                    SLevel,
                    SBuilding,
                    STeam,
                    SSoftBoot,
                    SLottery,
                    SLeague,
                    SOneClickSlider,
                    SOperator,
                    SRole,
                    SBookVip
                };
    }

    public static bool HaveData
    {
        get
        {
            // Reads the marker that MakeData writes for SAccount; before Init, SAccount is null
            // and this throws NullReferenceException.
            return SAccount.HaveData();
        }
    }

    public static void MakeData()
    {
        foreach (var playerStoreData in s_datas)
        {
            playerStoreData.MakeData();
        }
    }

    public static SGameData SGame { get; private set; }
    public static SAccountData SAccount { get; private set; }
    public static SLevelData SLevel { get; private set; }
    public static SBuildingData SBuilding { get; private set; }
    public static STeamData STeam { get; private set; }
    public static SSoftBootData SSoftBoot { get; private set; }
    public static SLotteryData SLottery { get; private set; }
    public static SLeagueData SLeague { get; private set; }
    public static SOneClickSliderData SOneClickSlider { get; private set; }
    public static SOperatorData SOperator { get; private set; }
    public static SSignData SSign { get; private set; }
    public static SDateData SDate { get; private set; }
    public static STaskEveryDayData STaskEveryDay { get; private set; }
    public static SRoleData SRole { get; private set; }
    public static SRedPointData SRedPoint { get; private set; }
    public static SLBRankingData SLBRanking { get; private set; }
    public static SBookVipData SBookVip { get; private set; }

    public static void ClearAll()
    {
        Debug.Log("ClearAll");
        // Deletes every PlayerPrefs key, the app-wide SGame values included, and does not call
        // Save.
        PlayerPrefs.DeleteAll();
    }

    public static void ClearAllExceptApp(bool clearversion = false)
    {
        Debug.Log("ClearAllExceptApp");
        var account = SGame.Account;
        var server = SGame.Server;
        var versioncode = SGame.VersionCode;

        var versionname = SGame.VersionName;

        var recentServers = SGame.GetRecentServers();

        // Everything else in PlayerPrefs, such as settings, login delay, tokens and all per-player
        // stores, is lost here. Only the values read above are written back. With clearversion
        // true the version keys stay absent, so VersionName reads empty and VersionCode reads 0.
        PlayerPrefs.DeleteAll();
        SGame.SetRecentServers(recentServers);
        SGame.Account = account;
        SGame.Server = server;
        if (!clearversion)
        {
            SGame.VersionCode = versioncode;
            SGame.VersionName = versionname;
        }
    }
}
