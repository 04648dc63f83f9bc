using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SerData;
using UnityEngine;

namespace GameData
{
    /// <summary>
    /// The signed-in player's state as the server's replies fill it: the role (level, resources,
    /// energy), vip, heroes, soldiers, bag, mails, chats and the caches some screens keep between
    /// openings. Resources are read from RoleData, so a reply that writes RoleData is seen here.
    /// Heroes and the bag are fetched once on first need (WaitGetHero, WaitGetBagProps).
    /// </summary>
    public static class PlayerData
    {
        public const int PlayerHeroID = 4999000;

        private static readonly List<RedHeroData> s_redHeros = new List<RedHeroData>();
        private static readonly List<BlackHeroData> s_blackHeros = new List<BlackHeroData>();
        private static readonly List<BagPropData> s_bag = new List<BagPropData>();
        private static readonly List<Mail> s_mails = new List<Mail>();
        private static readonly Dictionary<string, EnergyInfo> s_friendEnergy = new Dictionary<string, EnergyInfo>();
        private static bool s_heroLoaded;
        private static bool s_bagLoaded;

        static PlayerData()
        {
            RoleData = new RoleData();
            ChatList = new Dictionary<string, int>();
        }

        #region role

        public static RoleData RoleData { get; set; }

        public static int Lv
        {
            get { return RoleData.level; }
            set { RoleData.level = value; }
        }

        public static string Name
        {
            get { return RoleData.r_name; }
            set { RoleData.r_name = value; }
        }

        /// <summary>1 male, 0 female.</summary>
        public static int Sex
        {
            get { return RoleData.sex; }
            set { RoleData.sex = value; }
        }

        public static int Exp { get; set; }

        public static int Gold
        {
            get { return RoleData.gold; }
            set { RoleData.gold = value; }
        }

        public static int Food
        {
            get { return RoleData.food; }
            set { RoleData.food = value; }
        }

        public static int Ingot
        {
            get { return RoleData.gold_bond; }
            set { RoleData.gold_bond = value; }
        }

        public static int Honor
        {
            get { return RoleData.tokens; }
            set { RoleData.tokens = value; }
        }

        public static int VipLevel { get; set; }
        public static int VipExp { get; set; }
        public static int maxLevel { get; set; }
        public static int SweepCount { get; set; }
        public static int? PVPCount { get; set; }
        public static bool shoptag8red { get; set; }
        /// <summary>The town's entry pop-ups are done (the guide waits for them); none is started here, SignForAWeek's close sets it again.</summary>
        public static bool PopCompleted { get; set; } = true;
        public static bool IsActiveBigSkillCam { get { return LocalStoreData.SGame.SettingBigSkillCamOff; } }

        /// <summary>shop type -> month card end time.</summary>
        public static Dictionary<string, int> vip_monthCard { get; set; }

        /// <summary>Bans by kind ("5": chat ban).</summary>
        public static Dictionary<string, BanInfo> Ban { get; set; }

        public static League M_league { get; set; }
        public static PvPDefData DefData { get; set; }
        public static RedHeroData Employ { get; set; }
        public static YuanInfoRes RoleYuanInfo { get; set; }
        public static BussinessInfoRes LeijiSignInfo { get; set; }
        public static AppDaySignData AppDaySignData { get; set; }
        public static Dictionary<int, ShopEquipRes> AppShopData { get; set; }
        public static LBRankingRes AppLBRankingData { get; set; }
        public static RankingListRes AppRankingZGData { get; set; }

        /// <summary>
        /// Takes a role reply (sign-in or role creation): the role, vip, counters and the player's
        /// own hero.
        /// </summary>
        public static void SetData(RoleRes res)
        {
            if (res == null)
            {
                return;
            }
            if (res.role != null)
            {
                RoleData = res.role;
            }
            // A new sign-in fetches its own heroes, soldiers, bag and today's energy purchases again.
            s_heroLoaded = false;
            s_redHeros.Clear();
            s_blackHeros.Clear();
            s_bagLoaded = false;
            s_bag.Clear();
            CacheData.BuyFoodCount = null;
            VipLevel = res.vip_level;
            VipExp = res.vip_exp;
            maxLevel = res.maxLevel;
            SweepCount = res.sweep_count;
            shoptag8red = res.shoptag8red;
            vip_monthCard = res.vip_monthCard ?? new Dictionary<string, int>();
            Ban = res.banInfo;
            if (res.general != null)
            {
                Exp = res.general.exp;
                var battleData = new RedHeroBattleData(res.general);
                var old = GetRedHero(battleData.GeneralID);
                if (old != null)
                {
                    ChangeHero(old, battleData);
                }
                else
                {
                    AddHero(battleData);
                }
            }
            var red = AppRoot.GetInstance<RedPointManager>();
            if (red != null)
            {
                red.OnRoleData(res);
            }
        }

        /// <summary>
        /// Pays a cost: each field is taken from the resource (a negative field is a gain).
        /// </summary>
        public static void Cost(PlayerCost cost)
        {
            Gold -= cost.Gold;
            Food -= cost.Food;
            Ingot -= cost.Ingot;
            Honor -= cost.Honor;
        }

        public static void EnergyChange(int delta)
        {
            RoleData.energy += delta;
            if (RoleData.energy < 0)
            {
                RoleData.energy = 0;
            }
        }

        /// <summary>
        /// A level-up award: the new level and energy from its role, the awarded resources and items.
        /// </summary>
        public static void LevelUp(LevelUpData data)
        {
            if (data == null)
            {
                return;
            }
            if (data.role != null)
            {
                // A new copy: a role taken before (BattleManager's OldRole) keeps the old level for the level-up screen.
                RoleData = LitJson.JsonMapper.ToObject<RoleData>(LitJson.JsonMapper.ToJson(RoleData));
                Lv = data.role.level;
                RoleData.energy = data.role.energy;
                if (data.role.energy_max > 0)
                {
                    RoleData.energy_max = data.role.energy_max;
                }
            }
            Cost(new PlayerCost { Gold = -data.gold, Food = -data.food, Ingot = -data.gold_bond2 });
            if (data.bagItems != null)
            {
                AddProp(data.bagItems.ToArray());
            }
        }

        public static void UpgradeBuilding(BuildUpgradeRes res)
        {
            if (res != null && res.build != null && LocalStoreData.SBuilding != null)
            {
                string id = res.build.build_id.ToString();
                Cost(Const.GetUpgradeBuildingCost(ConfigManager.GetConfig<BuildingConfigItem>(id + "_" + LocalStoreData.SBuilding.GetBuildingLevel(id))));
                LocalStoreData.SBuilding.SetBuildingLevel(id, res.build.build_level);
            }
        }

        /// <summary>Tells the platform an achievement moved on.</summary>
        public static void UpdateAchievement(int id)
        {
            var send = AppRoot.GetInstance<PlusinUnitySend>();
            if (send != null)
            {
                send.GatUpdateAchievement(id.ToString());
            }
        }

        #endregion

        #region heroes

        public static RedHeroData[] RedHeros
        {
            // null until the hero list is fetched (TownMainUIPanel2 and others test it).
            get { return s_heroLoaded ? s_redHeros.ToArray() : null; }
        }

        public static List<BlackHeroData> BlackHeros
        {
            get { return s_blackHeros; }
        }

        /// <summary>The player's own hero (general 4999000), or null before the role is known.</summary>
        public static RedHeroData PlayerHero
        {
            get { return GetRedHero(PlayerHeroID); }
        }

        public static List<RedHeroData> GetAllRedHeros()
        {
            return new List<RedHeroData>(s_redHeros);
        }

        public static List<BlackHeroData> GetAllBlackHeros()
        {
            return new List<BlackHeroData>(s_blackHeros);
        }

        public static RedHeroData GetRedHero(int generalId)
        {
            return s_redHeros.FirstOrDefault(h => h.BattleData.GeneralID == generalId);
        }

        public static RedHeroData GetRedHero(string generalId)
        {
            int id;
            return int.TryParse(generalId, out id) ? GetRedHero(id) : null;
        }

        public static BlackHeroData GetBlackHero(int generalId)
        {
            return s_blackHeros.FirstOrDefault(h => h.BattleData.GeneralID == generalId);
        }

        public static BlackHeroData GetBlackHero(string generalId)
        {
            int id;
            return int.TryParse(generalId, out id) ? GetBlackHero(id) : null;
        }

        /// <summary>Adds heroes; one already owned takes the new numbers instead.</summary>
        public static void AddHero(params RedHeroBattleData[] datas)
        {
            foreach (var data in datas)
            {
                if (data == null)
                {
                    continue;
                }
                var old = GetRedHero(data.GeneralID);
                if (old != null)
                {
                    ChangeHero(old, data);
                }
                else
                {
                    s_redHeros.Add(new RedHeroData(data, data.GeneralID == PlayerHeroID ? (int?)Sex : null));
                }
            }
        }

        /// <summary>Gives the hero new numbers (and re-reads what depends on them).</summary>
        public static void ChangeHero(RedHeroData hero, RedHeroBattleData data)
        {
            if (hero == null || data == null)
            {
                return;
            }
            hero.BattleData = data;
            if (!s_redHeros.Contains(hero))
            {
                var old = GetRedHero(data.GeneralID);
                if (old != null)
                {
                    s_redHeros[s_redHeros.IndexOf(old)] = hero;
                }
                else
                {
                    s_redHeros.Add(hero);
                }
            }
        }

        /// <summary>Re-reads every hero after callers changed their numbers in place.</summary>
        public static void ChangeHero()
        {
            foreach (var hero in s_redHeros)
            {
                hero.BattleData = hero.BattleData;
            }
        }

        /// <summary>A newly opened soldier type; an owned one takes the new numbers.</summary>
        public static void AddUnit(BlackHeroBattleData data)
        {
            var old = GetBlackHero(data.GeneralID);
            if (old != null)
            {
                old.BattleData = data;
            }
            else
            {
                s_blackHeros.Add(new BlackHeroData(data));
            }
            SaveUnits();
        }

        /// <summary>One more soldier of this type recruited.</summary>
        public static void AddUnit(BlackHeroData data)
        {
            if (!s_blackHeros.Contains(data))
            {
                s_blackHeros.Add(data);
            }
            data.BattleData.Count++;
            SaveUnits();
        }

        private static void SaveUnits()
        {
            if (LocalStoreData.SRole != null)
            {
                LocalStoreData.SRole.SetUnitData(s_blackHeros);
            }
        }

        /// <summary>Icon suffix of a general: "_" (the god-general icon) when it has a god general.</summary>
        public static string CheckShenjiang(int generalId)
        {
            var hero = GetRedHero(generalId);
            return hero != null && hero.God_general_id > 0 ? "_" : string.Empty;
        }

        /// <summary>
        /// Model of the player's hero for a sex and grade: the lord model row "499900" + sex (as
        /// the lord's icons are named), with "_grade" for grades above 0.
        /// </summary>
        public static string GetPlayerModel(int sex, int grade)
        {
            int id = PlayerHeroID + (sex == 1 ? 1 : 0);
            var cfg = ConfigManager.GetConfig<ModelConfigItem>(id);
            string name = cfg != null ? cfg.DefaultModel : id.ToString();
            return grade > 0 ? name + "_" + grade : name;
        }

        public static string GetPlayerModel()
        {
            var hero = PlayerHero;
            return GetPlayerModel(Sex, hero != null ? hero.BattleData.Grade : 0);
        }

        /// <summary>Wing the player shows in town: the "wing" skin, else the wing the lord wears.</summary>
        public static string GetSkinsWingID(Dictionary<string, int> skinsInfo)
        {
            int wing;
            if (skinsInfo != null && skinsInfo.TryGetValue("wing", out wing) && wing > 0)
            {
                return wing.ToString();
            }
            var hero = PlayerHero;
            return hero != null && hero.wing > 0 ? hero.wing.ToString() : string.Empty;
        }

        /// <summary>Fetches the heroes and soldiers from the server the first time.</summary>
        public static IEnumerator WaitGetHero()
        {
            if (s_heroLoaded)
            {
                yield break;
            }
            var net = AppRoot.GetInstance<NetworkManager>();
            if (net == null)
            {
                yield break;
            }
            yield return net.StartCoroutine(net.Post<HeroListRes>("GetGeneralList", OnHeroList));
        }

        private static void OnHeroList(HeroListRes res)
        {
            s_heroLoaded = true;
            if (res.generals != null)
            {
                foreach (var ser in res.generals.Values)
                {
                    AddHero(new RedHeroBattleData(ser));
                }
            }
            if (res.units != null)
            {
                foreach (var ser in res.units.Values)
                {
                    AddUnit(new BlackHeroBattleData(ser));
                }
            }
        }

        #endregion

        #region bag

        /// <summary>Fetches the bag from the server the first time.</summary>
        public static IEnumerator WaitGetBagProps()
        {
            if (s_bagLoaded)
            {
                yield break;
            }
            var net = AppRoot.GetInstance<NetworkManager>();
            if (net == null)
            {
                yield break;
            }
            yield return net.StartCoroutine(net.Post<BagRes>("GetBagList", OnBagList));
        }

        private static void OnBagList(BagRes res)
        {
            s_bagLoaded = true;
            s_bag.Clear();
            if (res.bag != null)
            {
                AddProp(res.bag.Values.ToArray());
            }
        }

        public static List<BagPropData> GetBagProps()
        {
            return new List<BagPropData>(s_bag);
        }

        public static List<BagPropData> GetBagEquips()
        {
            return s_bag.Where(p => p.PropType == EmPropType.Equipment || p.PropType == EmPropType.EquipExp).ToList();
        }

        public static List<BagPropData> GetBagPieces()
        {
            return s_bag.Where(p => p.PropType == EmPropType.HeroFragment).ToList();
        }

        /// <summary>Everything that is neither equipment, equipment exp, hero piece nor wing.</summary>
        public static List<BagPropData> GetBagDaoju()
        {
            return s_bag.Where(p => p.PropType != EmPropType.Equipment && p.PropType != EmPropType.EquipExp &&
                                    p.PropType != EmPropType.HeroFragment && p.PropType != EmPropType.Wing).ToList();
        }

        /// <summary>
        /// Items from a reply. item_count is the slot's new total: an existing slot takes it, a
        /// new slot is added, and a total of 0 empties the slot.
        /// </summary>
        public static void AddProp(params SerBagPropData[] items)
        {
            foreach (var item in items)
            {
                if (item == null)
                {
                    continue;
                }
                var old = GetPropByIndex(item.b_index);
                if (old != null)
                {
                    PropCountChangeTo(old, item.item_count);
                }
                else if (item.item_count > 0)
                {
                    s_bag.Add(new BagPropData(item));
                }
            }
        }

        public static void AddProp(IEnumerable<SerBagPropData> items)
        {
            AddProp(items.ToArray());
        }

        public static void PropCountChangeTo(BagPropData prop, int count)
        {
            prop.Count = count;
            if (count <= 0)
            {
                s_bag.Remove(prop);
            }
        }

        public static void DelProp(BagPropData prop, int count)
        {
            if (prop != null)
            {
                PropCountChangeTo(prop, prop.Count - count);
            }
        }

        public static void DelPropByBindex(int index, int count)
        {
            DelProp(GetPropByIndex(index), count);
        }

        public static void DelPropByBindex(string index, int count)
        {
            int i;
            if (int.TryParse(index, out i))
            {
                DelPropByBindex(i, count);
            }
        }

        public static void DelAllPropByIndex(int index)
        {
            var prop = GetPropByIndex(index);
            if (prop != null)
            {
                s_bag.Remove(prop);
            }
        }

        public static BagPropData GetPropByIndex(int index)
        {
            return s_bag.FirstOrDefault(p => p.Index == index);
        }

        public static int GetCountByBindex(int index)
        {
            var prop = GetPropByIndex(index);
            return prop != null ? prop.Count : 0;
        }

        public static BagPropData GetOnePropByCfgID(string cfgId)
        {
            return s_bag.FirstOrDefault(p => p.RealID == cfgId);
        }

        public static BagPropData GetOnePropByCfgID(int cfgId)
        {
            return GetOnePropByCfgID(cfgId.ToString());
        }

        public static int GetCountByCfgID(string cfgId)
        {
            return s_bag.Where(p => p.RealID == cfgId).Sum(p => p.Count);
        }

        public static int GetCountByCfgID(int cfgId)
        {
            return GetCountByCfgID(cfgId.ToString());
        }

        /// <summary>Pieces held of a hero: hero pieces are props with the hero's id.</summary>
        public static int GetOneHeroPiece(int heroId)
        {
            return GetCountByCfgID(heroId.ToString());
        }

        public static int GetOneHeroPiece(string heroId)
        {
            return GetCountByCfgID(heroId);
        }

        public static void SubtractHeroSomePiece(int heroId, int count)
        {
            string id = heroId.ToString();
            foreach (var prop in s_bag.Where(p => p.RealID == id).ToList())
            {
                int take = Mathf.Min(prop.Count, count);
                DelProp(prop, take);
                count -= take;
                if (count <= 0)
                {
                    break;
                }
            }
        }

        #endregion

        #region mails, chats, friends

        public static List<Mail> Mails
        {
            get { return s_mails; }
        }

        public static void AddMails(EmailRes res)
        {
            if (res == null || res.mails == null)
            {
                return;
            }
            foreach (var mail in res.mails)
            {
                s_mails.RemoveAll(m => m.mail_id == mail.mail_id);
                s_mails.Add(mail);
            }
        }

        public static void RemoveMail(string id)
        {
            s_mails.RemoveAll(m => m.mail_id == id);
        }

        public static void SetEmailIsRead(string id)
        {
            foreach (var mail in s_mails.Where(m => m.mail_id == id))
            {
                mail.is_read = 1;
            }
        }

        public static void SetEmailAttachment(string id, CollectWpRes res)
        {
            foreach (var mail in s_mails.Where(m => m.mail_id == id))
            {
                mail.is_read = 1;
                mail.is_fetch = 1;
            }
        }

        /// <summary>Unread private chats: sender name -> messages.</summary>
        public static Dictionary<string, int> ChatList { get; private set; }

        public static void AddChat(string name)
        {
            int n;
            ChatList.TryGetValue(name, out n);
            ChatList[name] = n + 1;
        }

        public static void RemoveChat(string name)
        {
            ChatList.Remove(name);
        }

        /// <summary>Friends who sent energy not yet taken: uid -> sender.</summary>
        public static Dictionary<string, EnergyInfo> FriendEnergy
        {
            get { return s_friendEnergy; }
        }

        public static void AddFriendEnergy(EnergyList list)
        {
            if (list == null || list.list == null)
            {
                return;
            }
            foreach (var item in list.list)
            {
                s_friendEnergy[item.Key] = item.Value;
            }
        }

        public static void RemoveFriendEnergy(string uid)
        {
            s_friendEnergy.Remove(uid);
        }

        #endregion

        #region marquee

        public static Dictionary<string, Marquee_System> Dict_System { get; set; }
        public static Dictionary<string, Marquee_Normal> Dict_Normal { get; set; }
        public static Dictionary<string, Marquee_Normal> Dict_Trumpet { get; set; }
        public static Dictionary<string, int> Bofang_system { get; set; }
        public static Dictionary<string, Marquee_Normal> Bofang_normal { get; set; }
        public static Dictionary<string, Marquee_Normal> Bofang_trumpet { get; set; }

        public static void RemoveSystemInDict(string key)
        {
            if (Dict_System != null)
            {
                Dict_System.Remove(key);
            }
        }

        #endregion

        #region texts

        /// <summary>
        /// Rank reached with this much honour: the last rank row (by ascending level) whose level
        /// it reaches; the first row when it reaches none.
        /// </summary>
        public static RankConfigItem GetRankConfigItem(int honor)
        {
            var cfg = ConfigManager.GetConfigs<RankConfig>();
            if (cfg == null || cfg.Datas.Count == 0)
            {
                return null;
            }
            RankConfigItem res = null;
            foreach (var item in cfg.Datas.OrderBy(r => r.level))
            {
                if (res != null && honor < item.level)
                {
                    break;
                }
                res = item;
            }
            return res;
        }

        /// <summary>Where the rank number sits on its badge: below it, further on the big badge.</summary>
        public static Vector3 GetDuanweiPos(RankConfigItem rank, string bigSmall)
        {
            float y = bigSmall == "Big" || bigSmall == "big" ? -40f : -20f;
            return new Vector3(rank != null && rank.Num >= 10 ? 4f : 0f, y, 0f);
        }

        /// <summary>Name of a yuan (bond) attribute, from the localization words "YuanPro{pro}".</summary>
        public static string GetProText(int pro)
        {
            return LocalizationManager.GetShowWord("YuanPro" + pro);
        }

        /// <summary>NGUI colour tag of a bond quality: 1 white, 2 green, 3 blue, 4 purple, 5 orange.</summary>
        public static string ConverColerText(int color)
        {
            switch (color)
            {
                case 2: return "[00ff00]";
                case 3: return "[0096ff]";
                case 4: return "[c800ff]";
                case 5: return "[ff9600]";
                default: return "[ffffff]";
            }
        }

        #endregion
    }
}
