using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GameData;
using SelleTra.Gem;
using SelleTra.Warcraft;
using SerData;
using Assets.Scripts.Game.Gem.Data.GemCacheData;
using Assets.UGUI.Component.Control;
using UnityEngine;

/// <summary>
/// Replies kept between screens (arena, legion, friends, maps, vip...) on the boot object, and,
/// static, the login info and the heroes' gem and warcraft data with the screens' listeners.
/// </summary>
public class CacheData : MonoBehaviour
{
    /// <summary>One hero of a shown arena formation.</summary>
    public class RoleInformation
    {
        /// <summary>God general of the hero (0: none).</summary>
        public int GodID;
        /// <summary>Grid position: column, row.</summary>
        public int[] Point;
    }

    #region arena

    public Jjc Arena = new Jjc { fightLog = new ArenaFightLog() };
    public int AtckCD;
    public string JjcDRank;
    public string JjcDname;
    public int JjcHonor;
    public bool JjcType;
    public int MaxRank;
    public int NowRank;
    public int Record;
    public string Level;
    public string Name;
    public string RightName;
    public int Sex;
    /// <summary>Wing each hero wears (hero id -> wing id), the player's and the rival's.</summary>
    public Dictionary<int, string> MyWing;
    public Dictionary<int, string> RivalWing;
    public Dictionary<string, string> Model = new Dictionary<string, string>();
    public Dictionary<string, RoleInformation> MyForm = new Dictionary<string, RoleInformation>();
    public Dictionary<string, RoleInformation> OpponentForm = new Dictionary<string, RoleInformation>();
    public Dictionary<string, RedHeroData> FormHero = new Dictionary<string, RedHeroData>();
    public Dictionary<string, GeneralInfo> GeneralInfos;
    public Dictionary<string, Dictionary<int, int>> HeroBlood;

    #endregion

    #region battle targets, legion

    public Role Role;
    public string TargetFormation;
    public Dictionary<string, SerRedHeroData> TargetGenerals;
    public Dictionary<string, int> Generalinfo;
    public int BubuildLevels;
    public PvPData PvpData;
    public Dictionary<int, int> DHero = new Dictionary<int, int>();
    public Dictionary<string, int> HeroHp;
    public Dictionary<string, OccupiedData> OccupiedData;
    public Dictionary<string, EndInfo> Endinfo;
    public Selfinfo Selfinfo;
    public Dictionary<int, int> Dfcount = new Dictionary<int, int>();
    public Dictionary<int, int> LegionDefnum = new Dictionary<int, int>();
    public Dictionary<int, FightLogs> Oplname = new Dictionary<int, FightLogs>();
    public List<FightLogs> Fightlogs = new List<FightLogs>();
    public int Index;
    public bool IsUnActive;
    public int LastCd;
    public int LeftNum;
    public int RightNum;
    public int State;
    public int CateranCount;
    public Dictionary<string, MemberInfos> MemberInfos;
    public Dictionary<string, Member> Members;

    #endregion

    #region friends, maps, misc

    public FriendRes FriendUidDatas = new FriendRes();
    public FriendRes FriendSendEngrys;
    public RandFriendRes RandFriendDatas = new RandFriendRes();
    public Dictionary<string, FriendBaseData> FriendDatas = new Dictionary<string, FriendBaseData>();
    public EmployRes EmployDatas = new EmployRes();
    public int SendFoodTime;
    public Dictionary<string, MapClientData> MapData = new Dictionary<string, MapClientData>();
    public Dictionary<int, MapStarInfoRes> MapStarData = new Dictionary<int, MapStarInfoRes>();
    public string SelectMapName;
    public string WantOpenLevel;
    public int MyVip;
    public int Cantget1;
    public int Cantget2;
    public WorldBossInitRes WBInitData;
    public bool isLoadOK;
    /// <summary>Seconds of the current battle played on auto (AutoSkillUI adds them).</summary>
    public float autoTime;
    /// <summary>Seconds spent in the current battle level.</summary>
    public float curTime;

    internal void Update()
    {
        if (Application.loadedLevelName == Const.BATTLELEVEL)
        {
            curTime += Time.deltaTime;
        }
        else
        {
            curTime = 0f;
        }
    }

    #endregion

    #region login, counters

    public static GatLoginInfo M_GatLoginInfo;
    public static LoginInfo Tencent_Logininfo;
    public static List<ServerInfoItem> server_list;
    public static ModulesSwitch Switch;
    public static VipRes Cache_VipRes;
    public static FetchedInfo Fetched_Info;
    public static RecivedTasksRes Task_zhuxianRes;
    public static int? BuyWineCount;
    public static int? BuyFoodCount;

    /// <summary>Today's uses of each counted action (ConsumeNum_Enum value -> uses).</summary>
    private readonly Dictionary<int, int> m_consumeNums = new Dictionary<int, int>();

    public void Num_add(int type, int add = 1)
    {
        int n;
        m_consumeNums.TryGetValue(type, out n);
        m_consumeNums[type] = n + add;
        if (type == (int)ConsumeNum_Enum.buyEnergy && BuyFoodCount != null)
        {
            BuyFoodCount += add;
        }
    }

    /// <summary>Energy bought today, asked from the server the first time.</summary>
    public IEnumerator WaitGetBuyEnergyCount()
    {
        if (BuyFoodCount != null)
        {
            yield break;
        }
        var net = AppRoot.GetInstance<NetworkManager>();
        yield return StartCoroutine(net.Post<BuyEnergyCountRes>("GetBuyEnergyCount", r => BuyFoodCount = r.count));
    }

    /// <summary>Wine bought today, asked from the server each time (each purchase raises it).</summary>
    public IEnumerator WaiBuyWineCount()
    {
        var net = AppRoot.GetInstance<NetworkManager>();
        yield return StartCoroutine(net.Post<BuyEnergyCountRes>("GetBuyWineCount", r => BuyWineCount = r.count));
    }

    #endregion

    #region hero gems and warcraft

    /// <summary>Gem slots of a hero: one per GemPosType 1..6.</summary>
    public const int GemSlotCount = 6;
    /// <summary>Warcraft slots of a hero; one more opens every 10 player levels.</summary>
    public const int WarcraftSlotCount = 6;
    /// <summary>Warcraft bag: pages of 8 cells; the first 16 cells are open, the rest are bought.</summary>
    public const int WarcraftPageCells = 8;
    public const int WarcraftBagCells = 40;
    public const int WarcraftFreeCells = 16;
    /// <summary>The gem piece prop spent on gem upgrades.</summary>
    public const string GemPieceID = "7010101";

    /// <summary>general id -> gem position -> gem worn.</summary>
    private static readonly Dictionary<int, Dictionary<int, GemConfigItem>> s_heroGems = new Dictionary<int, Dictionary<int, GemConfigItem>>();
    /// <summary>general id -> slot -> warcraft book worn.</summary>
    private static readonly Dictionary<int, Dictionary<string, WarcraftConfigItem>> s_heroWarcrafts = new Dictionary<int, Dictionary<string, WarcraftConfigItem>>();

    private static bool s_warcraftLock;
    private static bool s_syncGemEqp;
    private static bool s_syncWarcraftEqp;

    public static RedHeroData CurrentWarcraftRedHeroData;
    public static GemConfigItem.GemPosType GemPosType = GemConfigItem.GemPosType.E_GEMPOS_NONE;
    public static int GemOpterationUiGold;
    public static int GemOpterationUiNum;
    public static bool IsLockGemModel;
    public static GemUIItemData ShowGemInfoUIItemData;
    public static GemShowInfo_Type ShowGemShowInfoType;
    public static WarcraftUIItemData ShowInfoUIItemData;
    public static int ShowInfoUIItemDataIndex;
    public static WarcraftShowInfoUI.WarcraftShowInfo_Type ShowWarcraftShowInfoType;

    /// <summary>Gems in the bag, one entry per kind (GemNum of them).</summary>
    public static List<GemUIItemData> GemUIItemDatas;
    /// <summary>The shown hero's gem slots (index = position - 1).</summary>
    public static GemUIItemData[] GemUIItemDatasEqp;
    /// <summary>Warcraft bag cells (open or not, empty or holding a book).</summary>
    public static WarcraftUIItemData[] WarcraftUIItemDatas;
    /// <summary>The shown hero's warcraft slots.</summary>
    public static WarcraftUIItemData[] WarcraftUIItemDatasEqp;
    /// <summary>Open warcraft bag cells.</summary>
    public static int mMaxCount = WarcraftFreeCells;

    public static Action mFinshRedHeroInfo;
    public static Action<RedHeroData> mHandleChangeRedHeroData;
    public static Action<GemConfigItem.GemPosType> mHandleEquipmentGemNotify;
    public static Action<GemConfigItem.GemPosType> mHandleUnLoadGemNotify;
    public static Action mHandleGemDecomposeNotify;
    public static Action mHandleGemUpgradeNotify;
    public static Action<EquipmentWarcraftResponse> mHandleEquipmentWarcraftNotify;
    public static Action<EquipmentWarcraftResponse> mHandleUnLoadWarcraftNotify;
    public static Action mHandleUpgradeWarcraftNotify;

    /// <summary>Gem pieces held (the prop spent on upgrades).</summary>
    public static int CurrentGemPieceNum
    {
        get { return PlayerData.GetCountByCfgID(GemPieceID); }
    }

    public static void FinshRedHeroInfo()
    {
        if (mFinshRedHeroInfo != null) mFinshRedHeroInfo();
    }

    public static void ChangeRedHeroData(RedHeroData data)
    {
        if (mHandleChangeRedHeroData != null) mHandleChangeRedHeroData(data);
    }

    public static void UpgradeWarcraftNotity()
    {
        if (mHandleUpgradeWarcraftNotify != null) mHandleUpgradeWarcraftNotify();
    }

    public static bool GetWarcraftLock()
    {
        return s_warcraftLock;
    }

    public static void SetWarcraftLock(bool locked)
    {
        s_warcraftLock = locked;
    }

    /// <summary>Whether the gem slots were filled from the server for the shown hero.</summary>
    public static void SetSyncGemEqp(bool sync)
    {
        s_syncGemEqp = sync;
    }

    public static void SetSyncWarcraftEqp(bool sync)
    {
        s_syncWarcraftEqp = sync;
    }

    private static Dictionary<int, GemConfigItem> HeroGems(int generalId)
    {
        Dictionary<int, GemConfigItem> gems;
        if (!s_heroGems.TryGetValue(generalId, out gems))
        {
            gems = new Dictionary<int, GemConfigItem>();
            s_heroGems[generalId] = gems;
        }
        var hero = PlayerData.GetRedHero(generalId);
        if (hero != null) hero.GemEquipments = gems;
        return gems;
    }

    private static Dictionary<string, WarcraftConfigItem> HeroWarcrafts(int generalId)
    {
        Dictionary<string, WarcraftConfigItem> books;
        if (!s_heroWarcrafts.TryGetValue(generalId, out books))
        {
            books = new Dictionary<string, WarcraftConfigItem>();
            s_heroWarcrafts[generalId] = books;
        }
        var hero = PlayerData.GetRedHero(generalId);
        if (hero != null) hero.Warcraft = books;
        return books;
    }

    /// <summary>Takes a hero's gems from a reply (position -> gem id).</summary>
    public static void AddGemConfig(int generalId, GemEquipmentResponse r)
    {
        var gems = HeroGems(generalId);
        gems.Clear();
        if (r != null && r.item != null)
        {
            foreach (var kv in r.item)
            {
                var cfg = ConfigManager.GetConfig<GemConfigItem>(kv.Value);
                if (cfg != null) gems[kv.Key] = cfg;
            }
        }
    }

    public static void ReplaceGemConfigAdd(int generalId, GemConfigItem cfg, int pos)
    {
        if (cfg != null) HeroGems(generalId)[pos] = cfg;
    }

    public static void ReplaceGemConfigSub(int generalId, GemConfigItem cfg, int pos)
    {
        HeroGems(generalId).Remove(pos);
    }

    /// <summary>The gem at pos became gemId (an upgrade).</summary>
    public static void ReplaceGemConfigReflush(int generalId, int gemId, int pos)
    {
        var cfg = ConfigManager.GetConfig<GemConfigItem>(gemId);
        if (cfg != null) HeroGems(generalId)[pos] = cfg;
    }

    /// <summary>
    /// Takes a hero's warcraft books from a reply. The hero's Warcraft (slot -> book id) gives
    /// each book its slot; each book's config is "warcraft_id_level".
    /// </summary>
    public static void AddWarcraftConfig(int generalId, GetEqptWarcraftResponse r)
    {
        var books = HeroWarcrafts(generalId);
        books.Clear();
        var hero = PlayerData.GetRedHero(generalId);
        if (r == null || r.infos == null) return;
        foreach (var kv in r.infos)
        {
            var cfg = ConfigManager.GetConfig<WarcraftConfigItem>(kv.Value.warcraft_id + "_" + kv.Value.level);
            if (cfg == null) continue;
            string slot = null;
            if (hero != null && hero.BattleData.Warcraft != null)
            {
                foreach (var w in hero.BattleData.Warcraft)
                {
                    if (w.Value == kv.Value.id) slot = w.Key;
                }
            }
            books[slot ?? FreeKey(books)] = cfg;
        }
    }

    private static string FreeKey(Dictionary<string, WarcraftConfigItem> books)
    {
        int i = 1;
        while (books.ContainsKey(i.ToString())) i++;
        return i.ToString();
    }

    public static void ReplaceWarcraftConfigAdd(int generalId, WarcraftConfigItem cfg)
    {
        if (cfg == null) return;
        var books = HeroWarcrafts(generalId);
        books[FreeKey(books)] = cfg;
    }

    public static void ReplaceWarcraftConfigSub(int generalId, WarcraftConfigItem cfg)
    {
        if (cfg == null) return;
        var books = HeroWarcrafts(generalId);
        var key = books.Where(kv => kv.Value.ID == cfg.ID).Select(kv => kv.Key).FirstOrDefault();
        if (key != null) books.Remove(key);
    }

    /// <summary>A worn book rose from oldLevel to cfg's level.</summary>
    public static void ReplaceWarcraftConfigReflush(int generalId, WarcraftConfigItem cfg, int oldLevel)
    {
        if (cfg == null) return;
        var books = HeroWarcrafts(generalId);
        var key = books.Where(kv => kv.Value.warcraf_id == cfg.warcraf_id && kv.Value.Level == oldLevel)
            .Select(kv => kv.Key).FirstOrDefault();
        if (key != null) books[key] = cfg;
    }

    public Dictionary<int, GemConfigItem> GetHeroGemConfig(int generalId)
    {
        Dictionary<int, GemConfigItem> res;
        return s_heroGems.TryGetValue(generalId, out res) ? res : null;
    }

    public Dictionary<string, WarcraftConfigItem> GetHeroWarcraftConfig(int generalId)
    {
        Dictionary<string, WarcraftConfigItem> res;
        return s_heroWarcrafts.TryGetValue(generalId, out res) ? res : null;
    }

    /// <summary>Asks the server for the hero's gems the first time (none worn: nothing to ask).</summary>
    public IEnumerator GetHeroGemData(RedHeroData hero)
    {
        int id = hero.BattleData.GeneralID;
        if (s_heroGems.ContainsKey(id)) yield break;
        if (hero.BattleData.GemEquipments == null || hero.BattleData.GemEquipments.Count == 0)
        {
            HeroGems(id);
            yield break;
        }
        var net = AppRoot.GetInstance<NetworkManager>();
        yield return StartCoroutine(net.GetEquipmentGemRequire(id, r => AddGemConfig(id, r)));
    }

    /// <summary>Asks the server for the hero's warcraft books the first time.</summary>
    public IEnumerator GetHeroWarcraftData(RedHeroData hero)
    {
        int id = hero.BattleData.GeneralID;
        if (s_heroWarcrafts.ContainsKey(id)) yield break;
        var worn = hero.BattleData.Warcraft;
        var ids = worn == null ? new string[0] : worn.Values.Where(v => !string.IsNullOrEmpty(v)).ToArray();
        if (ids.Length == 0)
        {
            HeroWarcrafts(id);
            yield break;
        }
        var net = AppRoot.GetInstance<NetworkManager>();
        yield return StartCoroutine(net.GetEqptWarcraftRequire(string.Join(",", ids), r => AddWarcraftConfig(id, r)));
    }

    /// <summary>Gem suits the hero's worn gems complete.</summary>
    public List<GemSuitConfigItem> GetGemSuitConfig(int generalId)
    {
        var gems = GetHeroGemConfig(generalId);
        return gems == null ? null : GetGemSuitConfig2(generalId, gems.Values.ToList());
    }

    /// <summary>
    /// Suits completed by these gems: a suit row counts when at least GemNeedNum of the gems are
    /// of its GemLevel or higher.
    /// </summary>
    public List<GemSuitConfigItem> GetGemSuitConfig2(int generalId, List<GemConfigItem> gems)
    {
        return GemSuits().Where(s => s.GemNeedNum > 0 && CountGemsOfLevel(gems, s.GemLevel) >= s.GemNeedNum).ToList();
    }

    private static List<GemSuitConfigItem> GemSuits()
    {
        var cfg = ConfigManager.GetConfigs<GemSuitConfig>();
        return cfg != null ? cfg.Datas : new List<GemSuitConfigItem>();
    }

    private static int CountGemsOfLevel(IEnumerable<GemConfigItem> gems, int level)
    {
        return gems.Count(g => g != null && g.GemLevel >= level);
    }

    /// <summary>For each suit row: how many worn gems reach its level and whether that completes it.</summary>
    public static List<GemSuitResult> IsGemEqpSymPathizes(List<GemSuitConfigItem> suits)
    {
        var worn = GemUIItemDatasEqp == null
            ? new List<GemConfigItem>()
            : GemUIItemDatasEqp.Where(d => d != null && d.ConfigItem != null).Select(d => d.ConfigItem).ToList();
        var res = new List<GemSuitResult>();
        foreach (var suit in suits)
        {
            int had = CountGemsOfLevel(worn, suit.GemLevel);
            res.Add(new GemSuitResult(had, suit.GemNeedNum > 0 && had >= suit.GemNeedNum, suit.GemLevel, suit));
        }
        return res;
    }

    public static List<GemSuitResult> IsGemEqpSymPathizes()
    {
        return IsGemEqpSymPathizes(GemSuits());
    }

    /// <summary>Fills the gem bag from the player's bag: every prop that is a gem.</summary>
    public static IEnumerator WaitGem()
    {
        var cache = AppRoot.GetInstance<CacheData>();
        if (cache != null)
        {
            yield return cache.StartCoroutine(PlayerData.WaitGetBagProps());
        }
        var list = new List<GemUIItemData>();
        foreach (var prop in PlayerData.GetBagProps())
        {
            // Gems are the "7000..." props that have a gem row.
            if (!prop.RealID.StartsWith("7000") || ConfigManager.GetConfig<GemConfigItem>(prop.RealID) == null) continue;
            var old = list.FirstOrDefault(g => g.ConfigItem.ID == prop.RealID);
            if (old != null)
            {
                old.GemNum += prop.Count;
                continue;
            }
            var gem = new GemUIItemData(prop.RealID, prop.Count);
            gem.mId = prop.Index.ToString();
            list.Add(gem);
        }
        GemUIItemDatas = list;
    }

    public static void ClearGems()
    {
        GemUIItemDatas = null;
    }

    public static List<ControlDataBase> GetGemControlDataBase()
    {
        return GemUIItemDatas == null ? new List<ControlDataBase>() : GemUIItemDatas.Cast<ControlDataBase>().ToList();
    }

    /// <summary>
    /// Puts one gem back into the bag: onto its kind's entry (returns that entry's index) or as
    /// a new entry (returns -1, the list must be redrawn).
    /// </summary>
    public static int AddGemBag(GemUIItemData gem)
    {
        if (GemUIItemDatas == null) GemUIItemDatas = new List<GemUIItemData>();
        if (gem == null || gem.ConfigItem == null) return -1;
        int index = GemUIItemDatas.FindIndex(g => g.ConfigItem != null && g.ConfigItem.GemId == gem.ConfigItem.GemId);
        if (index >= 0)
        {
            GemUIItemDatas[index].GemNum++;
            return index;
        }
        var item = new GemUIItemData(gem.ConfigItem.ID, 1);
        item.mIsNew = gem.mIsNew;
        GemUIItemDatas.Add(item);
        return -1;
    }

    public static void DelGemUIItemData(GemUIItemData gem)
    {
        if (GemUIItemDatas != null) GemUIItemDatas.Remove(gem);
    }

    /// <summary>One gem of a bag entry was upgraded: it leaves the entry and joins the next level's.</summary>
    public static void ReFlushGemBag(GemUIItemData gem)
    {
        if (gem == null || gem.ConfigItem == null) return;
        var next = ConfigManager.GetConfig<GemConfigItem>(gem.ConfigItem.GemNextId);
        gem.GemNum--;
        if (gem.GemNum <= 0) DelGemUIItemData(gem);
        if (next != null)
        {
            AddGemBag(new GemUIItemData(next.GemId) { mIsNew = true });
        }
    }

    /// <summary>Slots the gem may go into: the positions its config allows.</summary>
    public static List<GemConfigItem.GemPosType> GetCanLoadPosList(List<GemConfigItem.GemPosType> posList)
    {
        var res = new List<GemConfigItem.GemPosType>();
        if (posList == null) return res;
        foreach (var pos in posList)
        {
            if ((int)pos >= 1 && (int)pos <= GemSlotCount && !res.Contains(pos)) res.Add(pos);
        }
        return res;
    }

    public static void InitGemsEqp()
    {
        GemUIItemDatasEqp = new GemUIItemData[GemSlotCount];
        for (int i = 0; i < GemSlotCount; i++)
        {
            GemUIItemDatasEqp[i] = new GemUIItemData((GemConfigItem.GemPosType)(i + 1));
        }
        s_syncGemEqp = false;
    }

    /// <summary>Empties the slots (another hero is shown).</summary>
    public static void ReSetGemsEqp()
    {
        if (GemUIItemDatasEqp == null)
        {
            InitGemsEqp();
            return;
        }
        foreach (var slot in GemUIItemDatasEqp) slot.ReSetData();
        s_syncGemEqp = false;
    }

    public static void ClearGemsEqp()
    {
        GemUIItemDatasEqp = null;
        s_syncGemEqp = false;
    }

    /// <summary>Fills the slots from the server's reply (position -> gem id).</summary>
    public static void ReplaceGemsEqp(GemEquipmentResponse r)
    {
        if (GemUIItemDatasEqp == null) InitGemsEqp();
        if (r == null || r.item == null) return;
        foreach (var kv in r.item)
        {
            if (kv.Key < 1 || kv.Key > GemSlotCount) continue;
            var slot = GemUIItemDatasEqp[kv.Key - 1];
            slot.ReplaceGemUIItemData(kv.Key, kv.Value);
            slot.mIsEqpment = slot.ConfigItem != null;
        }
        s_syncGemEqp = true;
    }

    /// <summary>Puts a gem into slot index; returns what the slot held before (ConfigItem null: empty).</summary>
    public static GemUIItemData ReplaceGemEqp(int index, GemUIItemData gem)
    {
        if (GemUIItemDatasEqp == null) InitGemsEqp();
        var pos = (GemConfigItem.GemPosType)(index + 1);
        var old = GemUIItemDatasEqp[index];
        // The slot holds the shown gem itself: unloading it (GemBookEqpList.ReflushData) empties the slot.
        gem.mGemPosType = pos;
        gem.GemNum = 1;
        GemUIItemDatasEqp[index] = gem;
        if (ReferenceEquals(old, gem))
        {
            return new GemUIItemData(pos);
        }
        return old;
    }

    /// <summary>Fills the warcraft bag: the player's unworn books, then empty open and locked cells.</summary>
    public static IEnumerator WaitWarcraft()
    {
        var cells = new WarcraftUIItemData[WarcraftBagCells];
        for (int i = 0; i < cells.Length; i++)
        {
            cells[i] = i < mMaxCount ? new WarcraftUIItemData() : new WarcraftUIItemData(false, false);
        }
        var net = AppRoot.GetInstance<NetworkManager>();
        GetUneqptWarcraftResponse res = null;
        if (net != null)
        {
            yield return net.StartCoroutine(net.Post<GetUneqptWarcraftResponse>("GetUneqptWarcraftRequire", r => res = r));
        }
        if (res != null && res.infos != null)
        {
            int i = 0;
            foreach (var fetch in res.infos.Values.Where(f => f.is_equipment == 0))
            {
                if (i >= mMaxCount) break;
                cells[i++] = new WarcraftUIItemData(fetch);
            }
        }
        WarcraftUIItemDatas = cells;
    }

    public static void ClearWarcrafts()
    {
        WarcraftUIItemDatas = null;
    }

    /// <summary>Pages of the warcraft bag.</summary>
    public static int GetTotalNum()
    {
        int cells = WarcraftUIItemDatas != null ? WarcraftUIItemDatas.Length : WarcraftBagCells;
        return Mathf.Max(1, (cells + WarcraftPageCells - 1) / WarcraftPageCells);
    }

    /// <summary>Books in the bag.</summary>
    public static int WarcraftBagNum()
    {
        return WarcraftUIItemDatas == null ? 0 : WarcraftUIItemDatas.Count(c => c != null && c.ConfigItem != null);
    }

    /// <summary>First open empty bag cell, or -1.</summary>
    public static int GetWarcraftBagNum()
    {
        if (WarcraftUIItemDatas == null) return -1;
        for (int i = 0; i < WarcraftUIItemDatas.Length && i < mMaxCount; i++)
        {
            if (WarcraftUIItemDatas[i].ConfigItem == null) return i;
        }
        return -1;
    }

    public static bool IsWarcraftBagFull()
    {
        return GetWarcraftBagNum() < 0;
    }

    /// <summary>Only the first locked cell can be bought.</summary>
    public static bool IsCellCanOpen(int id)
    {
        return id == mMaxCount && id < WarcraftBagCells;
    }

    /// <summary>Ingots for the next bag cell: 20, then 10 more for each cell bought before.</summary>
    public static int GetCostCoin()
    {
        return 20 + 10 * Mathf.Max(0, mMaxCount - WarcraftFreeCells);
    }

    public static void ReplaceWarcraftBag(int index, WarcraftUIItemData data)
    {
        if (WarcraftUIItemDatas != null && index >= 0 && index < WarcraftUIItemDatas.Length)
        {
            WarcraftUIItemDatas[index] = data;
        }
    }

    /// <summary>Warcraft slots for a player level: one open, and one more each 10 levels.</summary>
    public static void InitWarcraftsEqp(int lv)
    {
        int open = Mathf.Clamp(1 + lv / 10, 1, WarcraftSlotCount);
        WarcraftUIItemDatasEqp = new WarcraftUIItemData[WarcraftSlotCount];
        for (int i = 0; i < WarcraftSlotCount; i++)
        {
            WarcraftUIItemDatasEqp[i] = new WarcraftUIItemData(i < open);
        }
        s_syncWarcraftEqp = false;
    }

    public static void ReSetWarcraftsEqp()
    {
        if (WarcraftUIItemDatasEqp == null)
        {
            InitWarcraftsEqp(PlayerData.Lv);
            return;
        }
        foreach (var slot in WarcraftUIItemDatasEqp) slot.ReSetData();
        s_syncWarcraftEqp = false;
    }

    public static void ClearWarcraftsEqp()
    {
        WarcraftUIItemDatasEqp = null;
        s_syncWarcraftEqp = false;
    }

    /// <summary>Fills the slots from the server's books; index[i] is datas[i]'s slot (-1: unknown).</summary>
    public static void ReplaceWarcraftsEqp(WarCraftFetch[] datas, int[] index)
    {
        if (WarcraftUIItemDatasEqp == null) InitWarcraftsEqp(PlayerData.Lv);
        for (int i = 0; i < datas.Length && i < index.Length; i++)
        {
            int slot = index[i];
            if (slot < 0 || slot >= WarcraftUIItemDatasEqp.Length) continue;
            WarcraftUIItemDatasEqp[slot].ReplaceWarcraftUIItemData(datas[i]);
        }
        s_syncWarcraftEqp = true;
    }

    public static void ReplaceWarcraftEqp(int index, WarcraftUIItemData data)
    {
        if (WarcraftUIItemDatasEqp != null && index >= 0 && index < WarcraftUIItemDatasEqp.Length)
        {
            WarcraftUIItemDatasEqp[index] = data;
        }
    }

    /// <summary>First open empty warcraft slot, or -1 when all are taken.</summary>
    public static int IsWarcraftEqpFull()
    {
        if (WarcraftUIItemDatasEqp == null) return -1;
        for (int i = 0; i < WarcraftUIItemDatasEqp.Length; i++)
        {
            var slot = WarcraftUIItemDatasEqp[i];
            if (slot.mIsOpenEqpCell && slot.ConfigItem == null) return i;
        }
        return -1;
    }

    /// <summary>The hero already wears a book of this kind.</summary>
    public static bool IsRepeat(WarcraftConfigItem cfg)
    {
        return cfg != null && WarcraftUIItemDatasEqp != null &&
               WarcraftUIItemDatasEqp.Any(s => s.ConfigItem != null && s.ConfigItem.warcraf_id == cfg.warcraf_id);
    }

    #endregion
}
