using System;
using System.Collections.Generic;
using System.Linq;
using GameData;
using LitJson;
using SerData;
using UnityEngine;

/// <summary>
/// The red dots of the town's buttons, on the boot object. The Check* methods compute a dot from
/// PlayerData, the configs and the activity data cached in LocalStoreData.SOperator ("type{N}" =
/// 1 while activity N is open, "BussinessData{N}" its rows, "type1_4" the player's progress);
/// Update recomputes the dots once a second and runs the server clock and the timers (online
/// reward, lottery). Screens clear a dot by setting its field once they handled it.
/// </summary>
public class RedPointManager : MonoBehaviour
{
    /// <summary>Mails whose attachments were taken.</summary>
    private static readonly HashSet<string> s_shouquEmails = new HashSet<string>();

    public bool BoolChatRed;
    public bool BoolEmailRed;
    public bool BoolFriendRed;
    public bool BoolHeroPieceRed;
    public bool BoolCanWear;
    public bool BoolLotteryRed;
    public bool BoolSignRed;
    public bool BoolLeagueRed;
    public bool BoolZhangongRed;
    public bool BoolOperatorRed;
    public bool BoolHaveOperator;
    public bool BoolLineReward;
    public bool BoolHaveLineReward;
    public bool BoolDay;
    public bool bool_operator1;
    public bool bool_operator2;
    public bool bool_operator3;
    public bool bool_operator4;
    public bool Bo_energy1;
    public bool Bo_energy2;
    /// <summary>Energy slots claimed today.</summary>
    public int IntTili;
    /// <summary>Today's accumulated sign-in is still open.</summary>
    public bool IsCanSign;
    /// <summary>1 once today's sign-in is done.</summary>
    public int SignRes;
    /// <summary>Seconds until the next online reward, and that time as text.</summary>
    public int SecondLineReward;
    public string StrLineReward = string.Empty;
    public LotterInfo Lottery_res;
    public bool UpLvRedPoint;
    public bool PlunderRedPoint;
    public bool PremierRechargeReward;
    public bool PremierRechargeRewardRedPoint;
    public bool LegionWarRedPoint;
    public bool LegionWarStarRedPoint;
    public bool Active15RedPoint;
    public bool Active17RedPoint;
    public bool Active18RedPoint;
    public bool Active19RedPoint;
    public bool Active20RedPoint;

    /// <summary>A hero whose pieces are enough to compound it (0 when none).</summary>
    public int CanCompouneHeroId;

    private int m_serverTime;
    private float m_elapsed;
    private float m_tick;
    private bool m_freeRun;
    private bool m_goldRun;
    /// <summary>Set by the first role reply; before it the configs and stores are not loaded.</summary>
    private bool m_ready;

    /// <summary>Server time (Unix seconds) as text: the last role reply's time plus the time since.</summary>
    public string current_time
    {
        get
        {
            int baseTime = m_serverTime > 0 ? m_serverTime : MathHelp.ConvertDateTimeInt(DateTime.Now) - (int)m_elapsed;
            return (baseTime + (int)m_elapsed).ToString();
        }
    }

    public bool Active15 { get { return IsOpen(15); } }
    public bool Active17 { get { return IsOpen(17); } }
    public bool Active18 { get { return IsOpen(18); } }
    public bool Active19 { get { return IsOpen(19); } }
    public bool Active20 { get { return IsOpen(20); } }
    public bool Active21 { get { return IsOpen(21); } }
    public bool Active24 { get { return IsOpen(24); } }

    /// <summary>Takes the role reply: server time, today's sign-in, the lottery timers.</summary>
    public void OnRoleData(RoleRes res)
    {
        m_serverTime = res.current_time;
        m_elapsed = 0f;
        SignRes = res.isSign;
        BoolSignRed = res.isSign == 0;
        IsCanSign = res.isSign == 0;
        if (res.lottery_info != null)
        {
            Lottery_res = res.lottery_info;
            m_freeRun = Lottery_res.freeCount < 5;
            m_goldRun = true;
        }
        m_ready = true;
        LoadLineReward();
        CheckHeroCanCompound();
        CheckHeroRed();
        Refresh();
    }

    #region activity store

    private static bool IsOpen(int type)
    {
        return LocalStoreData.SOperator != null && LocalStoreData.SOperator.GetInt("type" + type) == 1;
    }

    private static BussinessInfoRes LoadInfo()
    {
        if (LocalStoreData.SOperator == null || !LocalStoreData.SOperator.HasKey("type1_4"))
        {
            return null;
        }
        return JsonMapper.ToObject<BussinessInfoRes>(LocalStoreData.SOperator.GetString("type1_4"), true);
    }

    private static List<BussinessInfoConfig> LoadRows(int type)
    {
        if (LocalStoreData.SOperator == null || !LocalStoreData.SOperator.HasKey("BussinessData" + type))
        {
            return new List<BussinessInfoConfig>();
        }
        var data = JsonMapper.ToObject<ConfigBussinessDataRes>(LocalStoreData.SOperator.GetString("BussinessData" + type), true);
        return data != null && data.config != null ? data.config.Values.ToList() : new List<BussinessInfoConfig>();
    }

    /// <summary>Activity type is open and one of its rows is claimable.</summary>
    private static bool AnyClaimable(int type, Func<BussinessInfoRes, BussinessInfoConfig, bool> claimable)
    {
        if (!IsOpen(type))
        {
            return false;
        }
        var info = LoadInfo();
        return info != null && LoadRows(type).Any(row => claimable(info, row));
    }

    private static bool Has<T>(Dictionary<int, T> dict, int key)
    {
        return dict != null && dict.ContainsKey(key);
    }

    /// <summary>Accumulated recharge: c_recharge reached a row not yet fetched.</summary>
    public bool CheckActive15RedPoint()
    {
        return AnyClaimable(15, (i, r) => !Has(i.c_fetched, r.bussiness_id) && i.c_recharge >= r.done_value);
    }

    /// <summary>Accumulated ingot spending: cc_gb2 reached a row not yet fetched.</summary>
    public bool CheckActive17RedPoint()
    {
        return AnyClaimable(17, (i, r) => !Has(i.cc_gb2_fetched, r.bussiness_id) && i.cc_gb2 >= r.done_value);
    }

    /// <summary>Single recharge: a row reached (in scharge_info) and not fetched.</summary>
    public bool CheckActive18RedPoint()
    {
        return AnyClaimable(18, (i, r) => !Has(i.scharge_fetched, r.bussiness_id) && Has(i.scharge_info, r.bussiness_id));
    }

    /// <summary>Progress goals: progress[target_id] reached a row not yet in reward_19.</summary>
    public bool CheckActive19RedPoint()
    {
        return AnyClaimable(19, (i, r) => !Has(i.reward_19, r.bussiness_id) &&
                                          i.progress != null && i.progress.ContainsKey(r.target_id) &&
                                          i.progress[r.target_id] >= r.done_value);
    }

    /// <summary>Food packs: some tier still has packs to take.</summary>
    public bool CheckActive20RedPoint()
    {
        if (!IsOpen(20))
        {
            return false;
        }
        var info = LoadInfo();
        return info != null && info.food != null && info.food.Values.Any(n => n > 0);
    }

    /// <summary>Raid-count rewards (activity 12): pvp_count reached a row not yet fetched.</summary>
    public bool CheckPlunderRewardRedPoint()
    {
        return AnyClaimable(12, (i, r) => !Has(i.pvpc_fetched, r.bussiness_id) && i.pvp_count >= r.done_value);
    }

    /// <summary>
    /// The operator events: 1-3 are the reward lists (level rows, login-day rows, task rows), 4
    /// the energy slots (free 12-14 and 18-20 o'clock, once each a day).
    /// </summary>
    public void CheckOperatorRed()
    {
        var info = LoadInfo();
        bool_operator1 = OperatorClaimable(1, info);
        bool_operator2 = OperatorClaimable(2, info);
        bool_operator3 = OperatorClaimable(3, info);
        int hour = MathHelp.GetTime(current_time).Hour;
        Bo_energy1 = info != null && info.energy_info != null && info.energy_info.Keys.Any(k => HourIn(k, 12, 18));
        Bo_energy2 = info != null && info.energy_info != null && info.energy_info.Keys.Any(k => HourIn(k, 18, 24));
        bool_operator4 = IsOpen(4) && ((hour >= 12 && hour < 14 && !Bo_energy1) || (hour >= 18 && hour < 20 && !Bo_energy2));
        BoolOperatorRed = bool_operator1 || bool_operator2 || bool_operator3 || bool_operator4 || BoolDay;
    }

    private static bool HourIn(string key, int from, int to)
    {
        int h;
        return int.TryParse(key, out h) && h >= from && h < to;
    }

    private static bool OperatorClaimable(int type, BussinessInfoRes info)
    {
        if (!IsOpen(type) || info == null)
        {
            return false;
        }
        foreach (var row in LoadRows(type))
        {
            string name = row.bussiness_id.ToString();
            switch (row.type)
            {
                case 1:
                    if ((info.mission_info == null || !info.mission_info.ContainsKey(name)) && info.mission_done != null &&
                        info.mission_done.ContainsKey("-1") && int.Parse(info.mission_done["-1"]) >= row.done_value)
                        return true;
                    break;
                case 3:
                    if ((info.level_info == null || !info.level_info.ContainsKey(name)) && PlayerData.Lv >= row.done_value)
                        return true;
                    break;
                case 4:
                    if ((info.server_info == null || !info.server_info.ContainsKey(row.done_value.ToString())) && info.day == row.done_value)
                        return true;
                    break;
            }
        }
        return false;
    }

    /// <summary>Level-up rewards (activity 13): a level reached whose vip reward is not had yet.</summary>
    private static bool CheckUpLvReward()
    {
        if (!IsOpen(13))
        {
            return false;
        }
        return LoadRows(13).Any(r => r.done_value <= PlayerData.Lv && PlayerData.VipLevel < r.target_id);
    }

    /// <summary>The online reward (activity 9): seconds to wait for the next one.</summary>
    private void LoadLineReward()
    {
        var info = LoadInfo();
        BoolHaveLineReward = false;
        if (LocalStoreData.SOperator == null || !LocalStoreData.SOperator.HasKey("type9") || info == null)
        {
            return;
        }
        BoolHaveLineReward = LoadRows(9).Any(r => r.bussiness_id == info.next_id);
        SecondLineReward = info.seconds;
        BoolLineReward = BoolHaveLineReward && SecondLineReward <= 0;
        StrLineReward = MathHelp.SecondsToString(SecondLineReward);
    }

    #endregion

    #region player data dots

    public static void AddEmailId(string id)
    {
        s_shouquEmails.Add(id);
    }

    public static bool CheckIsShouqu(string id)
    {
        return s_shouquEmails.Contains(id);
    }

    /// <summary>After a one-click collect (the collected mails were recorded by AddEmailId).</summary>
    public void ShouquEmailList()
    {
        CheckEmailRed();
    }

    public void CheckChatRed()
    {
        BoolChatRed = PlayerData.ChatList.Count > 0;
    }

    /// <summary>A dot while a mail not collected yet is unread or has an attachment to take.</summary>
    public void CheckEmailRed()
    {
        BoolEmailRed = PlayerData.Mails.Any(m => !CheckIsShouqu(m.mail_id) &&
            (m.is_read == 0 || (m.attachment != null && m.is_fetch == 0)));
    }

    public void CheckFriendRed()
    {
        BoolFriendRed = PlayerData.FriendEnergy.Count > 0;
    }

    /// <summary>A dot when the pieces of a hero not yet owned reach its NeedCount.</summary>
    public void CheckHeroCanCompound()
    {
        CanCompouneHeroId = 0;
        foreach (var piece in PlayerData.GetBagPieces())
        {
            if (PlayerData.GetRedHero(piece.RealID) != null)
            {
                continue;
            }
            var cfg = ConfigManager.GetConfig<ModelConfigItem>(piece.RealID);
            if (cfg != null && cfg.NeedCount > 0 && PlayerData.GetOneHeroPiece(piece.RealID) >= cfg.NeedCount)
            {
                int.TryParse(piece.RealID, out CanCompouneHeroId);
                break;
            }
        }
        BoolHeroPieceRed = CanCompouneHeroId != 0;
    }

    /// <summary>A dot on the hero button when any hero can be improved.</summary>
    public void CheckHeroRed()
    {
        BoolCanWear = PlayerData.GetAllRedHeros().Any(h =>
            CheckHeroCanWear(h) || CheckHeroCanUpSkill(h) || CheckHeroCanJinjie(h) || CheckHeroCanUpStar(h));
    }

    /// <summary>A part the hero's quality asks for is empty and the bag holds that equipment.</summary>
    public bool CheckHeroCanWear(RedHeroData hero)
    {
        if (hero.ModelData == null)
        {
            return false;
        }
        var list = ConfigManager.GetConfig<HeroListConfigItem>(hero.ModelData.ID + "_" + hero.BattleData.Quality);
        if (list == null)
        {
            return false;
        }
        var worn = hero.BattleData.Equipments;
        for (int part = 1; part <= 6; part++)
        {
            if (worn != null && worn.ContainsKey(part) && worn[part] != 0)
            {
                continue;
            }
            string id = HeroListEquip(list, part);
            var cfg = ConfigManager.GetConfig<EquipmentConfigItem>(id);
            if (cfg != null && cfg.Level <= hero.BattleData.Level && PlayerData.GetCountByCfgID(id) > 0)
            {
                return true;
            }
        }
        return false;
    }

    private static string HeroListEquip(HeroListConfigItem list, int part)
    {
        return HeroListEquipId(list, part).ToString();
    }

    private static int HeroListEquipId(HeroListConfigItem list, int part)
    {
        switch (part)
        {
            case 1: return list.Equip1;
            case 2: return list.Equip2;
            case 3: return list.Equip3;
            case 4: return list.Equip4;
            case 5: return list.Equip5;
            default: return list.Equip6;
        }
    }

    /// <summary>A skill below the hero's level whose next level the gold pays.</summary>
    public bool CheckHeroCanUpSkill(RedHeroData hero)
    {
        var d = hero.BattleData;
        int lowest = Mathf.Min(d.BigSkillLvl, d.SmallSkillLvl);
        return lowest > 0 && lowest < d.Level && PlayerData.Gold >= Const.GetSkillUpgradeCost(lowest).Gold;
    }

    /// <summary>All six parts worn and the hero's quality row allows evolving.</summary>
    public bool CheckHeroCanJinjie(RedHeroData hero)
    {
        var worn = hero.BattleData.Equipments;
        if (worn == null || Enumerable.Range(1, 6).Any(p => !worn.ContainsKey(p) || worn[p] == 0) || hero.ModelData == null)
        {
            return false;
        }
        var list = ConfigManager.GetConfig<HeroListConfigItem>(hero.ModelData.ID + "_" + hero.BattleData.Quality);
        return list != null && list.CanEvolve == 1;
    }

    /// <summary>Below five stars and enough pieces for the next star.</summary>
    public bool CheckHeroCanUpStar(RedHeroData hero)
    {
        if (hero.BattleData.StarLevel >= 5)
        {
            return false;
        }
        return PlayerData.GetCountByCfgID(hero.BattleData.GeneralID) >= Const.GetNextStarPieces(hero.BattleData.StarLevel + 1);
    }

    /// <summary>The camp can take two more soldiers (room 20 + 2 per camp level).</summary>
    public bool CampRed { get; private set; }

    public void CheckBuildCampRed(int campLv)
    {
        int used = PlayerData.BlackHeros.Sum(h => BuildCampPanel.shibing_renkou(h.BattleData.HeroType) * h.BattleData.Count);
        CampRed = 20 + 2 * campLv - used >= 2;
    }

    /// <summary>
    /// Energy was spent (delta below 0): it adds to today's stamina use, the progress of the
    /// operator task rows (mission_done["-1"] in the stored activity progress).
    /// </summary>
    public void OnEnergyChange(int delta)
    {
        var info = LoadInfo();
        if (delta >= 0 || info == null)
        {
            return;
        }
        if (info.mission_done == null)
        {
            info.mission_done = new Dictionary<string, string>();
        }
        string old;
        int used;
        if (!info.mission_done.TryGetValue("-1", out old) || !int.TryParse(old, out used))
        {
            used = 0;
        }
        info.mission_done["-1"] = (used - delta).ToString();
        LocalStoreData.SOperator.SetString("type1_4", JsonMapper.ToJson(info));
        CheckOperatorRed();
    }

    /// <summary>Sweeps done today per stage id.</summary>
    private readonly Dictionary<string, int> m_saodang = new Dictionary<string, int>();

    /// <summary>
    /// Counts one sweep of the stage; the last call of a batch (refresh true) rechecks the dots
    /// the sweep's rewards may change (hero pieces, equipment).
    /// </summary>
    public void OnMapNodeSaodang(string stageId, bool refresh)
    {
        int n;
        m_saodang.TryGetValue(stageId, out n);
        m_saodang[stageId] = n + 1;
        if (refresh)
        {
            CheckHeroCanCompound();
            CheckHeroRed();
        }
    }

    #endregion

    #region timers

    /// <summary>Sets the seconds to the next free draw and starts (or stops) its countdown.</summary>
    public void M_freeLastTime(int seconds, bool run)
    {
        if (Lottery_res == null) Lottery_res = new LotterInfo();
        Lottery_res.freeLastTime = seconds;
        m_freeRun = run;
    }

    public void M_goldLastTime(int seconds, bool run)
    {
        if (Lottery_res == null) Lottery_res = new LotterInfo();
        Lottery_res.goldLastTime = seconds;
        m_goldRun = run;
    }

    internal void Update()
    {
        m_elapsed += Time.deltaTime;
        m_tick += Time.deltaTime;
        if (m_tick < 1f)
        {
            return;
        }
        int seconds = (int)m_tick;
        m_tick -= seconds;
        if (Lottery_res != null)
        {
            if (m_freeRun && Lottery_res.freeLastTime > 0) Lottery_res.freeLastTime -= seconds;
            if (m_goldRun && Lottery_res.goldLastTime > 0) Lottery_res.goldLastTime -= seconds;
        }
        if (BoolHaveLineReward && !BoolLineReward)
        {
            SecondLineReward -= seconds;
            StrLineReward = MathHelp.SecondsToString(SecondLineReward);
            BoolLineReward = SecondLineReward <= 0;
        }
        if (m_ready)
        {
            Refresh();
        }
    }

    /// <summary>
    /// Recomputes the dots that follow from the data (the hero dots are computed when the role
    /// arrives and when screens ask, as they look up configs for every hero).
    /// </summary>
    private void Refresh()
    {
        CheckChatRed();
        CheckEmailRed();
        CheckFriendRed();
        if (Lottery_res != null)
        {
            BoolLotteryRed = (Lottery_res.freeCount < 5 && Lottery_res.freeLastTime <= 0) || Lottery_res.goldLastTime <= 0;
        }
        if (LocalStoreData.SOperator == null)
        {
            return;
        }
        Active15RedPoint = CheckActive15RedPoint();
        Active17RedPoint = CheckActive17RedPoint();
        Active18RedPoint = CheckActive18RedPoint();
        Active19RedPoint = CheckActive19RedPoint();
        Active20RedPoint = CheckActive20RedPoint();
        PlunderRedPoint = CheckPlunderRewardRedPoint();
        PremierRechargeReward = IsOpen(14);
        PremierRechargeRewardRedPoint = PlunderRedPoint;
        UpLvRedPoint = CheckUpLvReward();
        var ops = ConfigManager.GetConfigs<OperatorConfig>();
        BoolHaveOperator = ops != null && ops.Datas.Any(o => o.ShowType != 0 && LocalStoreData.SOperator.GetInt("type" + o.ID) == 1);
        CheckOperatorRed();
    }

    #endregion
}
