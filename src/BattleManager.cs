/*
 * Builds the argument object for each kind of battle and hands it to one coroutine that loads the
 * battle scene and starts the fight. The sources are level definitions loaded through Loader, PvP
 * search results, data cached in CacheData, or decrypted formations. Public entry points either
 * store their inputs in fields or pass them to a private coroutine. That coroutine fills front and
 * back dictionaries of battle nodes keyed by position, fetches combat and gem data for each player
 * hero one at a time, and then yields on EnterBattle. EnterBattle is guarded by m_running, and the
 * two network request coroutines share the m_wait flag. Separate handlers apply the server's
 * reward responses to PlayerData after a battle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using GameData;
using LitJson;
using SerData;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;

/// <summary>
/// 战场管理，分发战场参数，生成战场数据
/// </summary>
public class BattleManager : MonoBehaviour, INetReciver
{
	#region struct

	/// <summary>
	/// Holds one PvP search result together with the attacking heroes and the PvP type. CreatePvP,
	/// WaitCreatePVPWithNormal and ShowBattleTargetChange all read the same stored request after
	/// coroutines have yielded. The fields are readonly, so each request builds a new value instead
	/// of changing the old one.
	/// </summary>
	private struct PVPArg
	{
		public readonly PvPSearchRes Data;
		public readonly List<RedHeroData> Heros;
		public readonly EmPVPType Type;

		public PVPArg(PvPSearchRes data, List<RedHeroData> heros, EmPVPType type)
		{
			Data = data;
			Type = type;
			Heros = heros;
		}
	}

	/// <summary>
	/// Parameters of a normal PvE request, kept in m_pvearg from CreatePvEBattle until
	/// WaitCreatePVE has loaded the level definition. WaitCreateThiefPVE also reads its ID.
	/// </summary>
	public struct PvEArg
	{
		public string ID;
		public string BackLevel;
		public string BgName;
		public int Energy;
		public int BestTime;

		/// <summary>
		/// Battle category passed through unchanged to PVEBattleArg; CreatePvEBattle defaults it to
		/// EmPVEType.Normal.
		/// </summary>
		public EmPVEType IsDialyBattle;

		public PvEArg(string id, string backLevel, string bgName, int energy, int bestTime, EmPVEType dialybattle)
		{
			ID = id;
			BackLevel = backLevel;
			BgName = bgName;
			Energy = energy;
			BestTime = bestTime;
			IsDialyBattle = dialybattle;
		}
	}

	#endregion


	#region 咱略
	/// <summary>
	/// Level definition id loaded by WaitCreateTutorials and also used there to look up the map
	/// config; the same number appears as a literal in AttackMapNodeSuccess.
	/// </summary>
	public const string Tb1 = "10000000";
	public const string Tb2 = "10110001";
	public const string Tb3 = "10110002";

	/// <summary>
	/// True while EnterBattle is running. A second EnterBattle started in that time ends at once,
	/// so its battle is never created.
	/// </summary>
	private bool m_running;
	/// <summary>
	/// Shared by WaitSearchPvP and OnPVESpecialConfirm. While either request is in flight, a new
	/// call to either one returns without sending anything.
	/// </summary>
	private bool m_wait;
	/// <summary>
	/// 玩家的上次组织的军队
	/// </summary>
	List<RedHeroData> m_lastpvpheros;

	private PVPArg m_pvparg;
	private PvEArg m_pvearg;
	/// <summary>
	/// Set together by CreatePvESpecialBattle and read later by WaitCreateSpecialPVE, which in the
	/// networked path runs only after the server reply arrives.
	/// </summary>
	private SpecialBattleDefData m_scfg;
	private SpecialInfoRes m_info;
	private List<RedHeroData> m_heros;

	/// <summary>
	/// 地图战场是否是脏的（是否重新加载地图）
	/// </summary>
	public bool BMapDirty { get; set; }

	/// <summary>
	/// 當前地图Id
	/// </summary>
	public string MapID { get; set; }

	/// <summary>
	/// 当前地图的评星
	/// </summary>
	public int CurMapStar { get; set; }

	/// <summary>
	/// Set to PlayerData.Honor each time a PvP battle is entered through EnterBattle.
	/// </summary>
	public int Token { get; set; }

	public Dictionary<string, string> Name = new Dictionary<string, string>();

	/// <summary>
	/// Model config ids of the four heroes used in the tutorial battle. Each one is built by
	/// GetHero, which treats 4999000 separately.
	/// </summary>
	private readonly int[] m_tutorialsHeros = new int[]
	{
		4210002, 4210006,
		4210004, 4999000
	};


	#endregion

	#region ****** 這兒是關於燃炎副本

	/// <summary>
	/// State of the burning battle. OnBurningPvEStart sets the info and the heroes, while the
	/// public BurningInfo is set from outside. WaitCreateBurningPVE reads all three, so BurningInfo
	/// must be non-null before a burning battle is started. ClearBurningData resets all three
	/// together.
	/// </summary>
	private BurningBattleInfo m_burningBattleInfo;
	public BurningInfo BurningInfo;
	private List<RedHeroData> m_burningHeros;

	#endregion

	void Start()
	{
	}

	#region ****** 這兒是關於進入戰鬥場景的協程

	/// <summary>
	/// Loads the battle level and waits until a GameObject tagged "battle" exists, then lets its
	/// BattleField build the battle that matches the argument's type. PvP skips the loading screen
	/// (needloading is false) and instead waits for the cloud animation, which it hides at the end.
	/// An argument type that the switch does not handle throws ArgumentOutOfRangeException.
	/// </summary>
	IEnumerator EnterBattle(IBattleArg arg)
	{
		// Only one entry runs at a time; the flag is cleared only at the very end, after the
		// loading screen is hidden.
		if (m_running)
		{
			yield break;
		}
		m_running = true;
		GameManager manager = AppRoot.GetInstance<GameManager>();
		bool needloading = arg.ArgType != EmBattleArgType.PVP;
		// When IgnorSplash is set, no level load is awaited here and the code goes straight to
		// polling for the battle object.
		if (!manager.IgnorSplash)
			yield return StartCoroutine(manager.WaitLoadLevel(Const.BATTLELEVEL, needloading, true));
		manager.SetLoading(50, true);
		manager.SetLoading(100);
		// Polls once per frame. Yielding a non-null value such as 1 makes Unity resume the
		// coroutine on the next frame.
		while (true)
		{
			GameObject bt = GameObject.FindGameObjectWithTag("battle");
			if (bt == null)
			{
				yield return 1;
			}
			else
			{
				BattleField bf = bt.GetComponent<BattleField>();
				switch (arg.ArgType)
				{
					case EmBattleArgType.PVP:

						// The honor value at the moment of entry is kept in Token before the PvP
						// battle is created.
						Token = PlayerData.Honor;
						yield return StartCoroutine(bf.CreatePvPBattle(arg as PVPBattleArg));

						break;
					case EmBattleArgType.PVENormal:

						PVEBattleArg battleArg = (PVEBattleArg)arg;
						yield return StartCoroutine(bf.CreatePvEBattle(battleArg));

						break;
					case EmBattleArgType.PVESpecial:

						PVESpecialBattleArg sarg = (PVESpecialBattleArg)arg;

						yield return StartCoroutine(bf.CreateSpecialBattle(sarg));

						break;
					case EmBattleArgType.Tutorials:

						yield return StartCoroutine(bf.CreateTutorialsBattle((TutorialsBattleArg)arg));

						break;
					case EmBattleArgType.PVEBurning:

						PVEBurningArg burArg = (PVEBurningArg)arg;

						yield return StartCoroutine(bf.CreateBurningBattle(burArg));

						break;
					case EmBattleArgType.Legion:
						PVPLegionArg LegionArg = (PVPLegionArg)arg;
						yield return StartCoroutine(bf.CreateLegionBattle(LegionArg));
						break;
					case EmBattleArgType.Boss:
						PVEBossArg BossArg = (PVEBossArg)arg;
						yield return StartCoroutine(bf.CreateBossBattle(BossArg));
						break;
					case EmBattleArgType.Precious:
						PVPPreciousArg PreciousArg = (PVPPreciousArg)arg;
						yield return StartCoroutine(bf.CreatePreciousBattle(PreciousArg));
						break;
					default:
						throw new ArgumentOutOfRangeException();
				}
				// Leaves the polling loop once the BattleField has finished creating the battle.
				break;
			}
		}

		yield return new WaitForSeconds(0.2f);
		manager.SetLoading(100, true);
		BgmHelp bgm = AppRoot.GetInstance<BgmHelp>();
		bgm.Play(arg.ArgType);
		// PvP path only: waits while the cloud is still playing, then waits for it to hide, before
		// the loading screen is removed.
		if (!needloading)
		{
			while (manager.CloudPlaying)
				yield return 1;
			yield return StartCoroutine(manager.WaitHideCloud());
		}
		manager.HideLoading();
		m_running = false;
	}
	#endregion

	/// <summary>
	/// Entry point for the tutorial battle. The work runs as a coroutine because the level
	/// definition is loaded asynchronously.
	/// </summary>
	public void CreateTutorialsBattle()
	{
		StartCoroutine(WaitCreateTutorials());

	}

	/// <summary>
	/// Builds a TutorialsBattleArg from level Tb1. It splits the level items and friends into front
	/// and back dictionaries, adds the fixed tutorial heroes and an empty unit list, and then
	/// yields on EnterBattle.
	/// </summary>
	private IEnumerator WaitCreateTutorials()
	{
		string id = Tb1;
		Loader res = new Loader(id, EmResType.Battle, 9999, ConfigManager.ResKey,false);
		yield return StartCoroutine(res.Load());
		BattleDefData leveldata = res.GetContent<BattleDefData>();

		// Items with Pos up to 10 go to the front dictionary and the rest go to the back one.
		// Items for which no node can be made are dropped, and two items with the same Pos make
		// Dictionary.Add throw.
		Dictionary<int, BattleNodeData> defItemsAhead = new Dictionary<int, BattleNodeData>();
		Dictionary<int, BattleNodeData> defItemsBack = new Dictionary<int, BattleNodeData>();
		foreach (var defItem in leveldata.Items)
		{
			BattleNodeData node = BattleNodeGenerater.GetDataFrom(defItem);
			if (node == null)
				continue;
			if (defItem.Pos <= 10)
			{
				defItemsAhead.Add(defItem.Pos, node);	
			}
			else
			{
				defItemsBack.Add(defItem.Pos, node);
			}
		}

		Dictionary<int, BattleNodeData> friendsAhead = new Dictionary<int, BattleNodeData>();
		Dictionary<int, BattleNodeData> friendsBack = new Dictionary<int, BattleNodeData>();
		// Each friend entry has the form id or id_level. For example "abc_5" gives id "abc" at
		// level 5, while "abc" alone gives level 1. A level part that is not a number makes
		// Convert.ToInt32 throw.
		for (int i = 0; i < leveldata.Friends.Length; i++)
		{
			string friend = leveldata.Friends[i];
			string[] strs = friend.Split('_');
			string fid = strs[0];
			int flv = strs.Length >= 2 ? Convert.ToInt32(strs[1]) : 1;

			if (string.IsNullOrEmpty(fid))
			{
				continue;
			}
			ModelConfigItem modelcfg = ConfigManager.GetConfig<ModelConfigItem>(fid);
			if (modelcfg == null)
			{
				Debug.Log(string.Format("friend:{0} is not exist",fid));
				continue;
			}
			BattleNodeData node = BattleNodeGenerater.GetDataFrom(modelcfg, flv, -1, flv, flv, flv);
			// Friends are keyed by their index in the array, not by a position. Indexes 0 to 8 go
			// to the front and 9 onward go to the back, so a skipped entry leaves a gap in the
			// keys.
			if (i<9)
			{
				friendsAhead.Add(i, node);
			}
			else
			{
				friendsBack.Add(i, node);
			}
		}
		List<RedHeroData> heros = new List<RedHeroData>();
        // id was set to Tb1 above, so the heroes from m_tutorialsHeros are used; the else branch
        // would take all of the player's heroes.
        if (id == Tb1)
        {
            foreach (int hero in m_tutorialsHeros)
            {
                heros.Add(GetHero(hero));
            }
        }
        else
        {
            heros = PlayerData.GetAllRedHeros();
        }
		//武将
		List<BlackHeroData> units = new List<BlackHeroData>();

		//建筑
		BattleNodeData home = BattleNodeGenerater.GetDataFrom(EmBuildType.Castle, 1);
		BattleNodeData castal = BattleNodeGenerater.GetDataFrom(leveldata.Castal, EmBuildType.Castle);
		
		
		// The map config for the same id supplies the background name; if no config exists,
		// cfg.BgName throws NullReferenceException.
		MapHardConfigItem cfg = ConfigManager.GetConfig<MapHardConfigItem>(id);
		
		TutorialsBattleArg arg = new TutorialsBattleArg(defItemsAhead, defItemsBack, heros, units, friendsAhead,
			friendsBack, cfg.BgName, PlayerData.Name, "1", LocalizationManager.Instance.GATData.Get("BattleManager.cs_0"),
			"1", home, castal, id);
		
		yield return StartCoroutine(EnterBattle(arg));
	}

	/// <summary>
	/// Makes a fixed-stat hero from a model config. It generates a node at level 30 and copies its
	/// HP, attack, defence, hit, dodge and crit into a server hero record with level 10, skill
	/// levels 10 and quality 2, then wraps the record. For id 4999000 the quality becomes 12 and
	/// the player's sex is passed to RedHeroData.
	/// </summary>
	private RedHeroData GetHero(int id)
	{
		ModelConfigItem cfg = ConfigManager.GetConfig<ModelConfigItem>(id);
		BattleNodeData node = BattleNodeGenerater.GetDataFrom(cfg, 30, id, 10, 10, 10);
		SerRedHeroData res = new SerRedHeroData()
		{
			general_id = Convert.ToInt32(cfg.ID),
			hp_max = (int)node.HP,
			attack_max = (int)node.AtkMax,
			defense = (int)node.Def,
			agile = node.Hit,
			dodge = node.Dge,
			crit = node.Crt,
			level = 10,
			big_skill_lvl = 10,
			small_skill_lvl = 10,
			skill_lv3 = 10,
			quality = 2,
		};
		RedHeroBattleData data = new RedHeroBattleData(res);
		if (id == 4999000)
		{
		    data.Quality = 12;
		    return new RedHeroData(data, PlayerData.Sex);
		}
		return new RedHeroData(data);
	}

	/// <summary>
	/// 发起搜人请求
	/// </summary>
	public void SearchPvP(List<RedHeroData> heros = null)
	{
		// A null list means no army was chosen, so OnSearchRes shows the result in the plunder
		// screen. A list means the battle starts at once with those heroes.
		m_lastpvpheros = heros;

		OnPvPConfirm();
	}

	private void OnPvPConfirm()
	{
		// The cloud is shown only when heroes are given, since only that path leads straight into
		// CreatePvPBattle. CreatePvP, EnterBattle or OnNetRevierError later close the cloud.
		if (m_lastpvpheros != null)
		{
			//播放云进入动画
			GameManager manager = AppRoot.GetInstance<GameManager>();
			manager.ShowCloud();
		}
		StartCoroutine(WaitSearchPvP());
	}

	private IEnumerator WaitSearchPvP()
	{
		if (m_wait)
		{
			yield break;
		}
		// m_wait is reset only after the request coroutine ends, so repeated calls during one
		// search are ignored.
		m_wait = true;
		NetworkManager net = AppRoot.GetInstance<NetworkManager>();
		yield return StartCoroutine(net.PvPSearchRequire(OnSearchRes));
		m_wait = false;
	}
	
	/// <summary>
	/// 处理服务器数据返回
	/// </summary>
	public void OnSearchRes(PvPSearchRes obj)
	{
		//没有军队传入
		if (m_lastpvpheros == null)
		{
			// No opponent was found, so the player is offered a confirm dialog whose accept action
			// loads the town.
			if (obj.targetInfos == null)
			{
				GameUIManager ui = AppRoot.GetInstance<GameUIManager>();
				ui.ShowConfirm(LocalizationManager.Instance.GATData.Get("BattleManager.cs_1") + LocalizationManager.Instance.GATData.Get("BattleManager.cs_0") + LocalizationManager.Instance.GATData.Get("BattleManager.cs_2"), OnGotoTown);
			}
			else
			{
				// The search cost is charged here only when an opponent was found and the plunder
				// screen opens. The path with preset heroes does not charge it in this method.
				PlayerCost cost = Const.GetPvPSearchCost();
				PlayerData.Cost(cost);
				GameUIManager ui = AppRoot.GetInstance<GameUIManager>();
				ui.ShowPlunder(obj, EmPVPType.Normal);
			}
		}
		//指定出战军队，比如复仇
		else
		{
			CreatePvPBattle(obj, m_lastpvpheros, EmPVPType.Normal);
		}
	}

	/// <summary>
	/// 出现PVP战斗场景不跳转发起协程
	/// </summary>
	/// <param name="data"></param>
	/// <param name="heroDatas"></param>
	/// <param name="type"></param>
	public void CreatePvPBattle(PvPSearchRes data, List<RedHeroData> heroDatas, EmPVPType type)
	{
		//将调用参数保存，防止自动匹配对手后参数丢失
		m_pvparg = new PVPArg(data, heroDatas, type);
		// Keeps the arguments in m_pvparg before starting CreatePvP, so a later opponent change
		// can reuse the same heroes and type.
		StartCoroutine(CreatePvP());
	}

	/// <summary>
	/// Handles three outcomes. With no target, it hides the cloud, shows a confirm that leads to
	/// town, and after 3 seconds loads the town anyway. With a target in the player's own non-empty
	/// league, it builds and enters the battle first and then shows a confirm whose accept opens
	/// the target change screen. In every other case it starts creation without a prompt.
	/// </summary>
	IEnumerator CreatePvP()
	{
		PvPSearchRes data = m_pvparg.Data;
		PvPData infos = data.targetInfos;
		GameUIManager gui = AppRoot.GetInstance<GameUIManager>();
		if (data.targetInfos == null)
		{
			GameManager gm = AppRoot.GetInstance<GameManager>();
			gm.HideCloud();
			gui.ShowConfirm(LocalizationManager.Instance.GATData.Get("BattleManager.cs_3") + LocalizationManager.Instance.GATData.Get("BattleManager.cs_1") + LocalizationManager.Instance.GATData.Get("BattleManager.cs_4"), OnGotoTown);
			yield return new WaitForSeconds(3); 
			GameManager.LoadLevel(Const.TOWNLEVEL);
		}
		else
		{
			RoleSearchData role = infos.role;
			string myleague = PlayerData.RoleData.league_name;
				// Two players without a league would both have empty names; the IsNullOrEmpty
				// check keeps that case from counting as the same league.
				if (role.league_name == myleague && !string.IsNullOrEmpty(myleague))
				{
					GameManager gm = AppRoot.GetInstance<GameManager>();
					gm.HideCloud();
					EmPVPType type = m_pvparg.Type;
					List<RedHeroData> heroDatas = m_pvparg.Heros;

					// Waits for the whole of WaitCreatePVP, including EnterBattle, before the
					// confirm is shown.
					yield return StartCoroutine(WaitCreatePVP(infos, role, heroDatas, type));
					yield return StartCoroutine(gui.WaitShowConfirm("この相手はあなたと同じ軍団に属しています。相手を変更しますか",
						ShowBattleTargetChange, DoNothing		
					));
				}
				else
				{
					// Not awaited: the creation coroutine is started and CreatePvP ends right
					// away.
					WaitCreatePVPWithNormal();	
				}
		}
	}

	/// <summary>
	/// Decline action of the same-league confirm; choosing it leaves the current opponent in place.
	/// </summary>
	void DoNothing()
	{
		
	}

	/// <summary>
	/// 不允许更换对手条件下的创建
	/// </summary>
	void WaitCreatePVPWithNormal()
	{
		PvPSearchRes data = m_pvparg.Data;
		PvPData infos = data.targetInfos;
		RoleSearchData role = infos.role;
		EmPVPType type = m_pvparg.Type;
		List<RedHeroData> heroDatas = m_pvparg.Heros;
		StartCoroutine(WaitCreatePVP(infos, role, heroDatas, type));
	}

	/// <summary>
	/// Builds the opponent's buildings from its building levels, places its black and red defenders
	/// from the formation data, fetches data for the attacking heroes, and enters the battle with a
	/// random seed.
	/// </summary>
	IEnumerator WaitCreatePVP(PvPData infos, RoleSearchData role, List<RedHeroData> heroDatas, EmPVPType type)
	{
		Dictionary<string, int> blvs = infos.build_levels;
		Dictionary<EmBuildType,int> binfo = DataHelp.GetBuildingInfo(infos);
		BattleNodeData castal = BattleNodeGenerater.GetDataFrom(EmBuildType.Castle, blvs, binfo);

		castal.Name = role.r_name;
		
		BattleNodeData resGold = BattleNodeGenerater.GetDataFrom(EmBuildType.GoldMaker, blvs, binfo);
		BattleNodeData resFood = BattleNodeGenerater.GetDataFrom(EmBuildType.FoodMaker, blvs, binfo);
		BattleNodeData wall = BattleNodeGenerater.GetDataFrom(EmBuildType.Wall, blvs, binfo);

		//获取主城等级
		int lv = LocalStoreData.SBuilding == null ? 0 : LocalStoreData.SBuilding.GetBuildingLevel(101001.ToString());
		// Without a local building store, the player's own castle node is built at level 0.
		BattleNodeData home = BattleNodeGenerater.GetDataFrom(EmBuildType.Castle, lv);

		PvPDefData defdata = DataHelp.GetFormationData(infos);

		Dictionary<int, BattleNodeData> defItemsAhead = new Dictionary<int, BattleNodeData>();

	    // When no formation data is returned, no defenders are placed and the wall is kept.
	    if (defdata != null)
	    {
	        if (defdata.blackheros != null)
	        {
	            foreach (BlackHeroDefItem black in defdata.blackheros)
	            {
	                // With WallOff equal to 1, defenders at positions 0 and 1 are left out and the
	                // wall node is set to null below. Black and red heroes share one dictionary,
	                // so the same position in both lists makes Add throw.
	                if (defdata.WallOff == 1 && (black.pos == 0 || black.pos == 1))
	                {
	                    continue;
	                }
	                BattleNodeData node = BattleNodeGenerater.GetDataFrom(black,
	                    infos.targetBlackGenerals);
	                defItemsAhead.Add(black.pos, node);
	            }
	        }
	        if (defdata.redheros != null)
	        {
	            foreach (RedHeroDefItem red in defdata.redheros)
	            {
	                if (defdata.WallOff == 1 && (red.pos == 0 || red.pos == 1))
	                {
	                    continue;
	                }
	                BattleNodeData node = BattleNodeGenerater.GetDataFrom(red,
	                    infos,role.sex);
	                defItemsAhead.Add(red.pos, node);
	            }
	        }
            if (defdata.WallOff == 1)
            {
                wall = null;
            }
	    }
        

        //武将
		List<BlackHeroData> units = PlayerData.GetAllBlackHeros();

		// Random.Range with ints excludes its upper bound, so the seed lies between -2147483647
		// and 2147483646.
		int seed = Random.Range(-Int32.MaxValue, Int32.MaxValue);

		CacheData cache = AppRoot.GetInstance<CacheData>();
		// The target data is stored in CacheData.PvpData before any hero data is fetched.
		cache.PvpData = infos;
       
		//获取红将战斗数据
		if (heroDatas != null)
		{
			// When heroDatas is null, nothing further happens and no battle is entered. Otherwise
			// combat and gem data are fetched one hero at a time, each awaited before the next.
			foreach (RedHeroData heroData in heroDatas)
			{
				yield return StartCoroutine(cache.GetHeroWarcraftData(heroData));
                yield return StartCoroutine(cache.GetHeroGemData(heroData));
            }

		    // Besides the nodes and seed, the argument carries the target's gold, food and
		    // winToken from its role record, plus both players' names and levels.
		    PVPBattleArg arg = new PVPBattleArg(Const.TOWNLEVEL, home, wall, castal, resGold, resFood,
                defItemsAhead, seed, 0,
                role.gold, role.food, role.winToken, heroDatas, units, type, role.uid, PlayerData.Name, PlayerData.Lv.ToString(),
				role.r_name, role.level.ToString());
			yield return StartCoroutine(EnterBattle(arg));
		}
	}

	void OnGotoTown()
	{
		GameManager.LoadLevel(Const.TOWNLEVEL,true);
	}

	/// <summary>
	/// Opens the opponent change screen with the gold part of the search cost and the heroes stored
	/// in m_pvparg.
	/// </summary>
	public void ShowBattleTargetChange()
	{
		PlayerCost cost = Const.GetPvPSearchCost();
		string gold = cost.Gold.ToString();
		GameUIManager ui = AppRoot.GetInstance<GameUIManager>();
		ui.ShowBattleChange(gold,m_pvparg.Heros);
	}

	#region ****** 這兒是關於創建PVE戰鬥



	/// <summary>
	/// 生成PVEBattleArg,加载战场界面
	/// </summary>
	/// <param name="id">PveDefId</param>
	/// <param name="backlevel"></param>
	/// <param name="bgName">背景</param>
	/// <param name="energy"></param>
	/// <param name="besttime"></param>
	/// <param name="heros"></param>
	/// <param name="dialybattle"></param>
	public void CreatePvEBattle(string id, string backlevel, string bgName, int energy, int besttime, List<RedHeroData> heros, EmPVEType dialybattle = EmPVEType.Normal)
	{
		// A second call made before the level has loaded overwrites m_pvearg, and the earlier
		// coroutine then reads the new values.
		m_pvearg = new PvEArg(id, backlevel, bgName, energy, besttime, dialybattle);
		StartCoroutine(WaitCreatePVE(heros));
	}

	/// <summary>
	/// Loads the level definition for m_pvearg.ID and splits items and friends into front and back
	/// dictionaries as WaitCreateTutorials does. It then adds start and end stories, the player's
	/// units and employed hero, and fetched hero data. heros must not be null, or the foreach
	/// throws.
	/// </summary>
	private IEnumerator WaitCreatePVE(List<RedHeroData> heros)
	{
		Loader res = new Loader(m_pvearg.ID, EmResType.Battle, 9999, ConfigManager.ResKey,false);
		yield return StartCoroutine(res.Load());
		BattleDefData leveldata = res.GetContent<BattleDefData>();
		BattleNodeData castal = BattleNodeGenerater.GetDataFrom(leveldata.Castal, EmBuildType.Castle);


		//获取主城等级
		int lv = LocalStoreData.SBuilding == null ? 0 : LocalStoreData.SBuilding.GetBuildingLevel(101001.ToString());
		BattleNodeData home = BattleNodeGenerater.GetDataFrom(EmBuildType.Castle, lv);


		Dictionary<int, BattleNodeData> defItemsAhead = new Dictionary<int, BattleNodeData>();
		Dictionary<int, BattleNodeData> defItemsBack = new Dictionary<int, BattleNodeData>();
		foreach (var defItem in leveldata.Items)
		{
			BattleNodeData node = BattleNodeGenerater.GetDataFrom(defItem);
			if (node == null)
				continue;
			if (defItem.Pos <= 10)
			{
				defItemsAhead.Add(defItem.Pos, node);
			}
			else
			{
				defItemsBack.Add(defItem.Pos, node);
			}
		}

		Dictionary<int, BattleNodeData> friendsAhead = new Dictionary<int, BattleNodeData>();
		Dictionary<int, BattleNodeData> friendsBack = new Dictionary<int, BattleNodeData>();
		for (int i = 0; i < leveldata.Friends.Length; i++)
		{
			string friend = leveldata.Friends[i];
			string[] strs = friend.Split('_');
			string fid = strs[0];
			int flv = strs.Length >= 2 ? Convert.ToInt32(strs[1]) : 1;

			if (string.IsNullOrEmpty(fid))
			{
				continue;
			}
			ModelConfigItem modelcfg = ConfigManager.GetConfig<ModelConfigItem>(fid);
			if (modelcfg == null)
			{
				Debug.Log(string.Format("friend:{0} is not exist", fid));
				continue;
			}
			BattleNodeData node = BattleNodeGenerater.GetDataFrom(modelcfg, flv, -1, flv, flv, flv);
			if (i < 9)
			{
				friendsAhead.Add(i, node);
			}
			else
			{
				friendsBack.Add(i, node);
			}
		}
		//PveDefId
		string cid = m_pvearg.ID;
		DialogStory sstory = leveldata.StartStorys1;
		DialogStory estory = leveldata.EndStorys1;



		//武将
		List<BlackHeroData> units = PlayerData.GetAllBlackHeros();
		RedHeroData employ = PlayerData.Employ;

		//获取红将战斗数据
		CacheData cache = AppRoot.GetInstance<CacheData>();

		foreach (RedHeroData heroData in heros)
		{
			yield return StartCoroutine(cache.GetHeroWarcraftData(heroData));
            yield return StartCoroutine(cache.GetHeroGemData(heroData));
        }

		PVEBattleArg arg = new PVEBattleArg(cid, m_pvearg.BackLevel, home, castal,
			defItemsAhead, defItemsBack, friendsAhead, friendsBack,
			sstory, estory, m_pvearg.BgName, "0", m_pvearg.Energy, m_pvearg.BestTime, m_pvearg.IsDialyBattle, heros, employ, units, PlayerData.Name, PlayerData.Lv.ToString());
		yield return StartCoroutine(EnterBattle(arg));
	}

	public void StarCreatePreciousPvp(List<RedHeroData> heros, InFight op,int id)
	{
		StartCoroutine(CreatePreciousPVP(heros,op,id));
	}

	/// <summary>
	/// Builds a battle against an opponent from an occupation record. The opponent's castle level
	/// comes from its building levels, and its red heroes come from a decrypted formation matched
	/// against its generals.
	/// </summary>
	private IEnumerator CreatePreciousPVP(List<RedHeroData> heros,InFight op,int id)
	{
		GameManager manager = AppRoot.GetInstance<GameManager>();
		if (!manager.LocalTest)
			yield return StartCoroutine(PlayerData.WaitGetHero());
		Rival infos = op.rival;
		OccupationInformation role = infos.role;

		Dictionary<string, int> blvs = infos.build_levels;
		string buildid = 101001.ToString();
		// blvs must contain the key "101001", or the indexer throws KeyNotFoundException.
		BattleNodeData castal = BattleNodeGenerater.GetDataFrom(EmBuildType.Castle, blvs[buildid]);

        //获取主城等级
        int lv = LocalStoreData.SBuilding == null ? 0 : LocalStoreData.SBuilding.GetBuildingLevel(buildid);
        BattleNodeData home = BattleNodeGenerater.GetDataFrom(EmBuildType.Castle,lv);
		// The formation arrives as encrypted text; it is decrypted and then parsed by LitJson into
		// PvPDefData.
		string json = NetComponent.Decrypt(infos.targetFormation);
		PvPDefData pvpData = JsonMapper.ToObject<PvPDefData>(json, true);

		Dictionary<int, BattleNodeData> defItemsAhead = new Dictionary<int, BattleNodeData>();
		foreach (RedHeroDefItem redHero in pvpData.redheros)
		{
			// Each formation hero is looked up by its ID as a string in targetGenerals; a missing
			// entry throws. Two heroes with the same Position make Add throw.
			string selID = redHero.ID.ToString();
			SerRedHeroData hero = infos.targetGenerals[selID];
			RedHeroData res = new RedHeroData(new RedHeroBattleData(hero), role.sex);

			//永久属性
			BattleNodeData data = null;

			data = BattleNodeGenerater.GetDataFrom(res);
			if (data == null)
				continue;
			
			defItemsAhead.Add(redHero.Position, data);

		}
        {
			// The opponent's name and level come from op.rival.role, and id is passed through to
			// the argument.
			PVPPreciousArg arg = new PVPPreciousArg(heros, home, castal, defItemsAhead,  PlayerData.Name, PlayerData.Lv.ToString(),
				op.rival.role.name, op.rival.role.level,id);
			yield return StartCoroutine(EnterBattle(arg));
        }
	}

	/// <summary>
	/// 开始军团战开始前生成必须数据
	/// </summary>
	public void StartCreateLegionPVP(int index, List<RedHeroData> heros)
	{
		StartCoroutine(CreateLegionPVP(index, heros));
	}

	/// <summary>
	/// Builds a legion battle from data cached in CacheData. It decrypts the target formation,
	/// makes a node for each defender according to Generalinfo, records placed defenders in DHero,
	/// fetches data for the player's heroes, and enters the battle.
	/// </summary>
	private IEnumerator CreateLegionPVP(int idex,List<RedHeroData> heros)
	{
        
		GameManager manager = AppRoot.GetInstance<GameManager>();
        CacheData cache = AppRoot.GetInstance<CacheData>();
        // DHero is cleared first so it holds only this battle's defenders. Each placed defender is
        // added below with value 0, and a repeated HeroID throws.
        cache.DHero.Clear();
		if (!manager.LocalTest)
			yield return StartCoroutine(PlayerData.WaitGetHero());
		//军团数据
		CacheData infos = AppRoot.GetInstance<CacheData>();
	    Dictionary<string, SerRedHeroData> targetinfo = infos.TargetGenerals;
		
		Role role = infos.Role;
		string buildid = 101001.ToString();
		BattleNodeData castal = BattleNodeGenerater.GetDataFrom(EmBuildType.Castle, infos.BubuildLevels);

        //获取主城等级
        int lv = LocalStoreData.SBuilding == null ? 0 : LocalStoreData.SBuilding.GetBuildingLevel(buildid);
        BattleNodeData home = BattleNodeGenerater.GetDataFrom(EmBuildType.Castle,lv);

		string json = NetComponent.Decrypt(infos.TargetFormation);
		
		PvPDefData pvpData = JsonMapper.ToObject<PvPDefData>(json, true);
	    Debug.Log(json);

		//军队

		Dictionary<int, BattleNodeData> defItemsAhead = new Dictionary<int, BattleNodeData>();
		foreach (RedHeroDefItem redHero in pvpData.redheros)
		{
			string selID = redHero.ID.ToString();
			SerRedHeroData hero = infos.TargetGenerals[selID];
			RedHeroData res = new RedHeroData(new RedHeroBattleData(hero), role.sex);

			
			//永久属性
			BattleNodeData data = null;
			// When Generalinfo is null, every defender gets full stats. Otherwise a listed
			// defender with a nonzero value is built with that value, and one with value 0 gets no
			// node and is skipped. An unlisted defender gets full stats. For example, an entry
			// "12" mapped to 0 leaves hero 12 out of the battle.
			if (cache.Generalinfo == null)
			{
				data = BattleNodeGenerater.GetDataFrom(res);
			}
			//不是第一次
			else if (cache.Generalinfo != null)
			{
				if (cache.Generalinfo.ContainsKey(selID))
				{
					int spdata = cache.Generalinfo[selID];
					if (spdata != 0)
					{
						data = BattleNodeGenerater.GetDataFrom(res, spdata, 0);
					}
				}
				else
				{
					data = BattleNodeGenerater.GetDataFrom(res);
				}
			    
			}

			if (data == null)
				continue;


			defItemsAhead.Add(redHero.Position, data);
			cache.DHero.Add(data.HeroID, 0);
		}


		for (int i = 0; i < heros.Count; i++)
		{
			RedHeroData heroData = heros[i];
			yield return StartCoroutine(cache.GetHeroWarcraftData(heroData));
            yield return StartCoroutine(cache.GetHeroGemData(heroData));
        }
		PVPLegionArg arg = new PVPLegionArg(heros,home, castal, defItemsAhead,PlayerData.Name, PlayerData.Lv.ToString(),
			role.r_name, role.level,idex);

		yield return StartCoroutine(EnterBattle(arg));
	}

	/// <summary>
	/// 碎片副本创建
	/// </summary>
	/// <param name="type"></param>
	/// <param name="star"></param>
	/// <param name="bgName"></param>
	/// <param name="energy"></param>
	/// <param name="mapid"></param>
	/// <param name="besttime"></param>
	/// <param name="heros"></param>
	public void CreatePiece(string type, string star, string bgName, int energy, string mapid, int besttime, List<RedHeroData> heros)
	{
		// The battle always returns to Const.TOWNLEVEL and is built with energy 0 and best time
		// 0f. The energy and besttime parameters are not passed on.
		StartCoroutine(WaitCreatePVEPiece(mapid, heros,type,Const.TOWNLEVEL,bgName,star));
	}

	/// <summary>
	/// Same steps as WaitCreatePVE, but driven by mapid and the given background, with type and
	/// star added to the argument.
	/// </summary>
	private IEnumerator WaitCreatePVEPiece(string mapid,List<RedHeroData> heros,string type,string backlv,string bgname,string star)
	{
		Loader res = new Loader(mapid, EmResType.Battle, 9999, ConfigManager.ResKey,false);
		yield return StartCoroutine(res.Load());
		BattleDefData leveldata = res.GetContent<BattleDefData>();
		BattleNodeData castal = BattleNodeGenerater.GetDataFrom(leveldata.Castal, EmBuildType.Castle);


		//获取主城等级
        int lv = LocalStoreData.SBuilding == null ? 0 : LocalStoreData.SBuilding.GetBuildingLevel(101001.ToString());
        BattleNodeData home = BattleNodeGenerater.GetDataFrom(EmBuildType.Castle,lv);


		Dictionary<int, BattleNodeData> defItemsAhead = new Dictionary<int, BattleNodeData>();
		Dictionary<int, BattleNodeData> defItemsBack = new Dictionary<int, BattleNodeData>();
		foreach (var defItem in leveldata.Items)
		{
			BattleNodeData node = BattleNodeGenerater.GetDataFrom(defItem);
			if (node == null)
				continue;
			if (defItem.Pos <= 10)
			{
				defItemsAhead.Add(defItem.Pos, node);
			}
			else
			{
				defItemsBack.Add(defItem.Pos, node);
			}
		}

		Dictionary<int, BattleNodeData> friendsAhead = new Dictionary<int, BattleNodeData>();
		Dictionary<int, BattleNodeData> friendsBack = new Dictionary<int, BattleNodeData>();
		for (int i = 0; i < leveldata.Friends.Length; i++)
		{
			string friend = leveldata.Friends[i];
			string[] strs = friend.Split('_');
			string fid = strs[0];
			int flv = strs.Length >= 2 ? Convert.ToInt32(strs[1]) : 1;

			if (string.IsNullOrEmpty(fid))
			{
				continue;
			}
			ModelConfigItem modelcfg = ConfigManager.GetConfig<ModelConfigItem>(fid);
			if (modelcfg == null)
			{
				Debug.Log(string.Format("friend:{0} is not exist", fid));
				continue;
			}
			BattleNodeData node = BattleNodeGenerater.GetDataFrom(modelcfg, flv, -1, flv, flv, flv);
			if (i < 9)
			{
				friendsAhead.Add(i, node);
			}
			else
			{
				friendsBack.Add(i, node);
			}
		}
		DialogStory sstory = leveldata.StartStorys1;
		DialogStory estory = leveldata.EndStorys1;



		//武将
		List<BlackHeroData> units = PlayerData.GetAllBlackHeros();
		RedHeroData employ = PlayerData.Employ;

		//获取红将战斗数据
		CacheData cache = AppRoot.GetInstance<CacheData>();

		foreach (RedHeroData heroData in heros)
		{
			yield return StartCoroutine(cache.GetHeroWarcraftData(heroData));
            yield return StartCoroutine(cache.GetHeroGemData(heroData));
        }

		PVEPieceBattleArg arg = new PVEPieceBattleArg(mapid, backlv, home, castal,
			defItemsAhead, defItemsBack, friendsAhead, friendsBack,
			sstory, estory, bgname, "0", 0, 0f, heros, employ, units, PlayerData.Name, PlayerData.Lv.ToString(),type,star);
		yield return StartCoroutine(EnterBattle(arg));
	}

	/// <summary>
	/// 创建扫荡副本
	/// </summary>
	/// <param name="pos"></param>
	/// <param name="id"></param>
	/// <param name="bgName"></param>
	/// <param name="energy"></param>
	/// <param name="mapid"></param>
	/// <param name="besttime"></param>
	/// <param name="heros"></param>
	public void CreateThief(string pos ,string id,string bgName,int energy, string mapid, int besttime, List<RedHeroData> heros)
	{
		// Returns to Const.TOWNLEVEL and passes pos on to the thief argument; energy and besttime
		// are not forwarded.
		StartCoroutine(WaitCreateThiefPVE(mapid, heros,Const.TOWNLEVEL,bgName,pos));
	}

	/// <summary>
	/// Same level loading and node splitting as WaitCreatePVE, ending in a PVEThiefBattleArg built
	/// with energy 0 and best time 0f.
	/// </summary>
	private IEnumerator WaitCreateThiefPVE(string mapid, List<RedHeroData> heros,string backlv, string bgname,string pos)
	{
		Loader res = new Loader(mapid, EmResType.Battle, 9999, ConfigManager.ResKey,false);
		yield return StartCoroutine(res.Load());
		BattleDefData leveldata = res.GetContent<BattleDefData>();
		BattleNodeData castal = BattleNodeGenerater.GetDataFrom(leveldata.Castal, EmBuildType.Castle);


		//获取主城等级
        int lv = LocalStoreData.SBuilding == null ? 0 : LocalStoreData.SBuilding.GetBuildingLevel(101001.ToString());
        BattleNodeData home = BattleNodeGenerater.GetDataFrom(EmBuildType.Castle,lv);


		Dictionary<int, BattleNodeData> defItemsAhead = new Dictionary<int, BattleNodeData>();
		Dictionary<int, BattleNodeData> defItemsBack = new Dictionary<int, BattleNodeData>();
		foreach (var defItem in leveldata.Items)
		{
			BattleNodeData node = BattleNodeGenerater.GetDataFrom(defItem);
			if (node == null)
				continue;
			if (defItem.Pos <= 10)
			{
				defItemsAhead.Add(defItem.Pos, node);
			}
			else
			{
				defItemsBack.Add(defItem.Pos, node);
			}
		}

		Dictionary<int, BattleNodeData> friendsAhead = new Dictionary<int, BattleNodeData>();
		Dictionary<int, BattleNodeData> friendsBack = new Dictionary<int, BattleNodeData>();
		for (int i = 0; i < leveldata.Friends.Length; i++)
		{
			string friend = leveldata.Friends[i];
			string[] strs = friend.Split('_');
			string fid = strs[0];
			int flv = strs.Length >= 2 ? Convert.ToInt32(strs[1]) : 1;

			if (string.IsNullOrEmpty(fid))
			{
				continue;
			}
			ModelConfigItem modelcfg = ConfigManager.GetConfig<ModelConfigItem>(fid);
			if (modelcfg == null)
			{
				Debug.Log(string.Format("friend:{0} is not exist", fid));
				continue;
			}
			BattleNodeData node = BattleNodeGenerater.GetDataFrom(modelcfg, flv, -1, flv, flv, flv);
			if (i < 9)
			{
				friendsAhead.Add(i, node);
			}
			else
			{
				friendsBack.Add(i, node);
			}
		}
		//PveDefId
		string cid = m_pvearg.ID;
		DialogStory sstory = leveldata.StartStorys1;
		DialogStory estory = leveldata.EndStorys1;



		//武将
		List<BlackHeroData> units = PlayerData.GetAllBlackHeros();
		RedHeroData employ = PlayerData.Employ;

		//获取红将战斗数据
		CacheData cache = AppRoot.GetInstance<CacheData>();

		foreach (RedHeroData heroData in heros)
		{
			yield return StartCoroutine(cache.GetHeroWarcraftData(heroData));
            yield return StartCoroutine(cache.GetHeroGemData(heroData));
        }

		PVEThiefBattleArg arg = new PVEThiefBattleArg(mapid, backlv, home, castal,
			defItemsAhead, defItemsBack, friendsAhead, friendsBack,
			sstory, estory, bgname, "0", 0, 0f, heros, employ, units, PlayerData.Name, PlayerData.Lv.ToString(),pos);
		yield return StartCoroutine(EnterBattle(arg));
	}

	public void CreatePvESpecialBattle(SpecialBattleDefData defData, SpecialInfoRes res, List<RedHeroData> heros)
	{
		//调用参数保存，等待确认开始消息
		m_scfg = defData;
		m_info = res;
		m_heros = heros;

		GameManager manager = AppRoot.GetInstance<GameManager>();
		IEnumerator coroutine;
		if (!manager.LocalTest)
		{
			// Outside local test, the server must confirm the start first; in local test the
			// battle is built at once with a null start response.
			coroutine = OnPVESpecialConfirm(defData.ID);
		}
		else
		{
			coroutine = WaitCreateSpecialPVE(null);
		}
		StartCoroutine(coroutine);
	}

	/// <summary>
	/// Builds a special battle from the stored m_scfg, m_info and m_heros plus the server's start
	/// response, which may be null in local test.
	/// </summary>
	private IEnumerator WaitCreateSpecialPVE(SpecialStartRes rewardbase)
	{
		GameManager manager = AppRoot.GetInstance<GameManager>();
		if (!manager.LocalTest)
			yield return StartCoroutine(PlayerData.WaitGetHero());
		// The back level is the scene loaded when the battle is created, so the battle returns to
		// wherever it was started.
		string backLevel = Application.loadedLevelName;
		Dictionary<int, BattleNodeData> ahead = new Dictionary<int, BattleNodeData>();
		foreach (BattleDefItem monster in m_scfg.Monsters)
		{
			// Fixed monsters with a null entry, an empty config id or the id "0" are skipped; the
			// rest are keyed by Pos.
			if (monster == null || string.IsNullOrEmpty(monster.CfgID) || monster.CfgID == "0")
			{
				continue;
			}
			BattleNodeData data = BattleNodeGenerater.GetDataFrom(monster);
			if (data == null)
			{
				continue;
			}
			ahead.Add(monster.Pos, data);
		}
		Dictionary<int, BattleNodeData> back = new Dictionary<int, BattleNodeData>();
		// Random monsters are keyed by list index. If index 1 yields no node, the keys are 0 and
		// 2.
		for (int i = 0; i < m_scfg.RandomMonsters.Count; i++)
		{
			BattleDefItem monster = m_scfg.RandomMonsters[i];
			BattleNodeData data = BattleNodeGenerater.GetDataFrom(monster);
			if (data == null)
			{
				continue;
			}
			back.Add(i, data);
		}

		//武将
		List<BlackHeroData> units = PlayerData.GetAllBlackHeros();

		PVESpecialBattleArg arg = new PVESpecialBattleArg(backLevel, m_heros, ahead, back, rewardbase, m_info, m_scfg, units);

		yield return StartCoroutine(EnterBattle(arg));
	}

	/// <summary>
	/// Server callback for the start request; builds the battle with the response.
	/// </summary>
	void OnSpeialPvEStart(SpecialStartRes obj)
	{
		StartCoroutine(WaitCreateSpecialPVE(obj));
	}

	/// <summary>
	/// Sends the start request for this special battle id, and OnSpeialPvEStart receives the reply.
	/// It shares the m_wait flag with WaitSearchPvP.
	/// </summary>
	private IEnumerator OnPVESpecialConfirm(string id)
	{
		if (m_wait)
		{
			yield break;
		}
		m_wait = true;
		NetworkManager net = AppRoot.GetInstance<NetworkManager>();
		yield return StartCoroutine(net.StartSpecialBattleRequire(id, OnSpeialPvEStart));
		m_wait = false;
	}

	public void CreateBoss(List<RedHeroData> heros)
	{
		StartCoroutine(WaitCreateBossPve(heros));
	}

    
	/// <summary>
	/// Builds a boss battle with an enemy castle fixed at level 5 and no placed defenders. The
	/// opponent's name is a localized string and its level is shown as "???".
	/// </summary>
	private IEnumerator WaitCreateBossPve(List<RedHeroData> heros)
	{
		GameManager manager = AppRoot.GetInstance<GameManager>();
		if (!manager.LocalTest)
			yield return StartCoroutine(PlayerData.WaitGetHero());
		
		string buildid = 101001.ToString();
		BattleNodeData castal = BattleNodeGenerater.GetDataFrom(EmBuildType.Castle, 5);

		//获取主城等级
        int lv = LocalStoreData.SBuilding == null ? 0 : LocalStoreData.SBuilding.GetBuildingLevel(buildid);
        BattleNodeData home = BattleNodeGenerater.GetDataFrom(EmBuildType.Castle,lv);

		//军队

		Dictionary<int, BattleNodeData> defItemsAhead = new Dictionary<int, BattleNodeData>();
		
		CacheData cache = AppRoot.GetInstance<CacheData>();
		for (int i = 0; i < heros.Count; i++)
		{
			RedHeroData heroData = heros[i];
            
			yield return StartCoroutine(cache.GetHeroWarcraftData(heroData));
            yield return StartCoroutine(cache.GetHeroGemData(heroData));
		}
		
		PVEBossArg arg = new PVEBossArg( heros, home, castal, defItemsAhead, PlayerData.Name, PlayerData.Lv.ToString(),
			LocalizationManager.Instance. GATData.Get("BattleManager.cs_7"), "???");

		yield return StartCoroutine(EnterBattle(arg));
	}
	#region ****** 燃炎副本

	/// <summary>
	/// Clears all burning battle state so a later battle does not read stale data.
	/// </summary>
	public void ClearBurningData()
	{
		m_burningBattleInfo = null;
		BurningInfo = null;
		m_burningHeros = null;
	}

	/// <summary>
	/// Builds a burning battle from m_burningBattleInfo. The castle level comes from the target's
	/// building levels, and the defenders come from its decrypted formation, adjusted by the HP and
	/// SP stored in targetInfo.
	/// </summary>
	private IEnumerator WaitCreateBurningPVE()
	{
		GameManager manager = AppRoot.GetInstance<GameManager>();
		if (!manager.LocalTest)
			yield return StartCoroutine(PlayerData.WaitGetHero());
		BurningBattleData infos = m_burningBattleInfo.target;
		Dictionary<string, SpecialHeroData> targetinfo = m_burningBattleInfo.targetInfo;

		RoleBasicData role = infos.role;
		Dictionary<string, int> blvs = infos.build_levels;
		string buildid = 101001.ToString();
		BattleNodeData castal = BattleNodeGenerater.GetDataFrom(EmBuildType.Castle, blvs[buildid]);

        //获取主城等级
        int lv = LocalStoreData.SBuilding == null ? 0 : LocalStoreData.SBuilding.GetBuildingLevel(buildid);
        BattleNodeData home = BattleNodeGenerater.GetDataFrom(EmBuildType.Castle,lv);
		string json = NetComponent.Decrypt(infos.targetFormation);
		PvPDefData pvpData = JsonMapper.ToObject<PvPDefData>(json, true);
		Dictionary<int, BattleNodeData> defItemsAhead = new Dictionary<int, BattleNodeData>();
		foreach (RedHeroDefItem redHero in pvpData.redheros)
		{
			string selID = redHero.ID.ToString();
			SerRedHeroData hero = infos.targetGenerals[selID];
			RedHeroData res = new RedHeroData(new RedHeroBattleData(hero), role.sex);

			//永久属性
			BattleNodeData data = null; 
			// When targetInfo is null, every defender gets full stats. A listed defender is built
			// with its stored hp and sp. An unlisted defender gets no node and is skipped, unlike
			// the legion rule where unlisted heroes get full stats.
			if (targetinfo == null)
			{
				data = BattleNodeGenerater.GetDataFrom(res);
				
			}
			else if (targetinfo.ContainsKey(selID))
			{
				SpecialHeroData spdata = m_burningBattleInfo.targetInfo[selID];

				data = BattleNodeGenerater.GetDataFrom(res, spdata.hp, spdata.sp);
			}
			
			if (data == null)
				continue;
			defItemsAhead.Add(redHero.Position, data);

		}
		//获取红将战斗数据
		CacheData cache = AppRoot.GetInstance<CacheData>();
		for (int i = 0; i < m_burningHeros.Count; i++)
		{
			RedHeroData heroData = m_burningHeros[i];
			yield return StartCoroutine(cache.GetHeroWarcraftData(heroData));
            yield return StartCoroutine(cache.GetHeroGemData(heroData));
        }

		// BurningInfo.index is read here, so BurningInfo must be set before the battle starts.
		PVEBurningArg arg = new PVEBurningArg(m_burningHeros, home, castal, defItemsAhead,  PlayerData.Name, PlayerData.Lv.ToString(),
			role.r_name, role.level.ToString(),BurningInfo.index,BurningInfo);

		yield return StartCoroutine(EnterBattle(arg));
	}

	/// <summary>
	/// Stores the battle info and heroes, then starts WaitCreateBurningPVE, which reads them.
	/// </summary>
	public void OnBurningPvEStart(BurningBattleInfo bbi, List<RedHeroData> bHeros)
	{
		m_burningBattleInfo = bbi;
		m_burningHeros = bHeros;

		StartCoroutine(WaitCreateBurningPVE());
	}

	#endregion

	public void CreateReportBattle(string backlv, string info)
	{
		// Parses the report text and delegates to the overload that takes a parsed report.
		PvPBattleReport report = PvPBattleReport.CreatePvPReportFrom(info);
		CreateReportBattle(backlv, report);
	}

	public void CreateReportBattle(string backlv, PvPBattleReport report)
	{
		ReportBattleArg arg = new ReportBattleArg(backlv, report);
		StartCoroutine(CreateReport(arg));
	}

	private IEnumerator CreateReport(ReportBattleArg arg)
	{
		yield return StartCoroutine(EnterBattle(arg));
	}



	#endregion
		
	#region ****** 處理服務器返回戰鬥數據

	/// <summary>
	/// Changes state only on a win: it adds obj.gold to the role's gold and adds the returned
	/// items. A loss changes nothing.
	/// </summary>
	public static void DealResultValue(SpecialRewardRes obj, bool iswin, int energycost)
	{
		if (iswin)
		{
			PlayerData.RoleData.gold += obj.gold;
			DealResultProp(obj);
		}
	}

	/// <summary>
	/// Stores PlayerData.RoleData in OldRole before any change. It then builds a cost from the
	/// negated gold, food and tokens of the response and applies it. If honor is then below zero, a
	/// second cost with Honor equal to minus its absolute value is applied; for example, honor -30
	/// gives a cost Honor of -30, and the result is logged.
	/// </summary>
	public static RewardOldData DealResultValueInPVP(BattleRewardRes obj, bool iswin, int enerycost)
	{
		RewardOldData rod = new RewardOldData();
		rod.OldRole = PlayerData.RoleData;

		string res = String.Empty;

		PlayerCost cost;
		PlayerCost use = new PlayerCost();
		use.Gold = -obj.gold;
		use.Food = -obj.food;
		use.Honor = -obj.tokens;
		cost = use;
		PlayerData.Cost(cost);
		if (PlayerData.Honor < 0)
		{
		    PlayerCost cost2;
		    cost2 = new PlayerCost();
		    cost2.Honor = -Mathf.Abs(PlayerData.Honor);
		    PlayerData.Cost(cost2);
		    Debug.Log(res + LocalizationManager.Instance.GATData.Get("BattleManager.cs_8") + ":"+PlayerData.Honor);
		}


		return rod;

	}

	/// <summary>
	/// 處理服務器返回戰鬥數據
	/// </summary>
	/// <returns>The result.</returns>
	/// <param name="obj">Object.</param>
	/// <param name="iswin">If set to <c>true</c> iswin.</param>
	public RewardOldData DealResultValueInPVE(BattleRewardRes obj, bool iswin, int energycost, bool isSaodang)
	{
		// Stores RoleData in OldRole before any change, then applies energy, gold, items and hero
		// updates in that order.
		RewardOldData rod = new RewardOldData();
		rod.OldRole = PlayerData.RoleData;

		//判断此次战斗是玩家胜利还是玩家失败，确定如何扣除体力
		if (obj.roleUpgradeAwards != null)
		{
			PlayerData.LevelUp(obj.roleUpgradeAwards);
		}
		else if (iswin)
		{
			// Energy changes only when there is no level-up award and the battle was won. A sweep
			// deducts the full cost, and a normal win deducts one less; for example, cost 6
			// deducts 5. A loss deducts nothing.
			if (isSaodang)
			{
				PlayerData.EnergyChange(-energycost);
			}
			else 
			{
				PlayerData.EnergyChange(-(energycost - 1));
			}
		}


		// Gold is replaced by the server's roleGold, whereas DealResultValue adds obj.gold.
		PlayerData.RoleData.gold = obj.roleGold;


		DealResultProp(obj);

		//替换武将
		DealResultHero(obj, rod);

		return rod;
	}

	/// <summary>
	/// 替换武将
	/// </summary>
	/// <param name="res">战场返回数值</param>
    /// <param name="data">奖励集合</param>
    private void DealResultHero(BattleRewardRes res, RewardOldData data)
	{
		// For each returned general the player already has, its current BattleData is added to
		// OldHeros before being replaced. Unknown ids are ignored.
		if (res.generals != null)
			foreach (SerRedHeroData heroData in res.generals)
			{
                //更新战报的武将的战斗数据
				RedHeroData datas = PlayerData.GetRedHero(heroData.general_id);
			    if (datas != null)
			    {
			        RedHeroBattleData jData = datas.BattleData;
			        data.OldHeros.Add(jData);
                
			        PlayerData.ChangeHero(datas, new RedHeroBattleData(heroData));
			    }
                
			}
    }

    /// <summary>
    /// A null item list is ignored, and so is each null entry.
    /// </summary>
    private static void DealResultProp(IReward obj)
	{
		if (obj.items != null)
			foreach (SerBagPropData prop in obj.items)
			{
				if (prop != null)
					PlayerData.AddProp(prop);
			}
	}

    #endregion

	/// <summary>
	/// Treats childid as a numeric id of at least four characters, taking its fourth digit as a
	/// star count and its first digit as an index. It may advance the stored current level and mark
	/// the map dirty. It then stores the id with its fourth digit replaced by 1 in MapID, even when
	/// no level store exists.
	/// </summary>
	public void AttackMapNodeSuccess(string childid)
	{
		string res = childid;
		if (LocalStoreData.SLevel != null)
		{
			// A non-numeric childid makes int.Parse throw, and one shorter than four characters
			// makes res[3] throw.
			int resint = int.Parse(res);
			if (LocalStoreData.SLevel.CurLevel < resint)
			{
				int stars = Convert.ToInt32(res[3].ToString());
				int index = Convert.ToInt32(res[0].ToString());
				//当且仅当推关成功后并且星级为1时 表示下一关卡已开放 解决星级无法刷新剧情对话问题
				//专门处理PVE关卡
				if (stars == 1 || resint == 10000000)
				{
					// CurLevel advances only when the first digit is 1 and either the fourth digit
					// is 1 or the id is 10000000.
					if (index == 1)
					{
						LocalStoreData.SLevel.CurLevel = resint;
					}
				}
				MapHardConfigItem cfg = ConfigManager.GetConfig<MapHardConfigItem>(LocalStoreData.SLevel.CurLevel);

				// The map is marked for reload when the star digit exceeds CurMapStar and the
				// config for the current level exists and is not the last map.
				if (stars > AppRoot.GetInstance<BattleManager>().CurMapStar && cfg != null && cfg.IsLastMap == false)
				{
					AppRoot.GetInstance<BattleManager>().BMapDirty = true;	
				}
			}


		}
		// For example, "12345678" becomes "123" + "1" + "5678", which is "12315678".
		string addStar = res.Remove(3);
		addStar += "1";
		addStar += res.Substring(4,res.Length-4);
		res = addStar;
		
		AppRoot.GetInstance<BattleManager>().MapID = res;
	}

	public static void AttackSpecialBattleSuccess(string cpID)
	{
	}

	/// <summary>
	/// 系统调用
	/// </summary>
	void SDMBattleStart(IBattleArg arg)
	{
	    // Only Normal and Revenge PvP battles increment pvp_count in the JSON stored under
	    // "type1_4". Nothing is written when that stored value parses to null.
	    if (arg.ArgType == EmBattleArgType.PVP)
		{
			PVPBattleArg parg = (PVPBattleArg)arg;
			if (parg.PVPType == EmPVPType.Normal || parg.PVPType == EmPVPType.Revenge)
			{
				BussinessInfoRes local = JsonMapper.ToObject<BussinessInfoRes>(LocalStoreData.SOperator.GetString("type1_4"), true);
				if (local != null)
				{
					local.pvp_count += 1;
					string json = JsonMapper.ToJson(local);
					LocalStoreData.SOperator.SetString("type1_4", json);
				}
			}
		}

	}
	
	
    public void OnNetRevierError(GameResponseBase response)
    {
        // A failed PvP search closes the cloud opened by OnPvPConfirm.
        if (response is PvPSearchRes)
        {
            GameManager manager = AppRoot.GetInstance<GameManager>();
			manager.HideCloud();
        }
		      
		// A reward error is shown to the player only while the battle level is loaded.
		if (Application.loadedLevelName == Const.BATTLELEVEL
			&& response is BattleRewardRes)
		{
			GameUIManager ui = AppRoot.GetInstance<GameUIManager>();
			ui.ShowException(response.state.ToString());
		}
    }
}
