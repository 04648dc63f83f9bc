/*
 * Server list response and feature switches. ServerRes holds recommended ids, the server entries
 * and a list-wide play_switch. Each ServerInfoItem has its own endpoints, version and update data,
 * and its own play_switch. GameSwitchManager reads the treasure cave switch from the Server held
 * in the cached login info.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;

[Serializable]
public class ServerRes
{
	public List<string> recommend;
	public List<ServerInfoItem> server_list;

	/// <summary>
	/// May be absent, so readers must check for null.
	/// </summary>
	[CanBeNull]
	public ModulesSwitch play_switch;
}

[Serializable]
public class ServerInfoItem
{

	public string name { get; set; }

	public string id;

	public string api { get; set; }

	public string socket_host { get; set; }

	public int socket_port { get; set; }

	public string ver { get; set; }

	public bool needUpdate { get; set; }

	public string updateUrl { get; set; }

	public bool isopen { get; set; }

	public string social { get; set; }

	[CanBeNull]
	public ModulesSwitch play_switch;

}

/// <summary>
/// Each switch is an int; for treasureCave, GameSwitchManager treats only the value 1 as on.
/// </summary>
[Serializable]
public class ModulesSwitch
{
	/// <summary>
	/// 社交总开关
	/// </summary>
	public int social;

	/// <summary>
	/// 军团战开关
	/// </summary>
	public int leagueBattle;

	/// <summary>
	/// 兵书总开关
	/// </summary>
	public int book;

	/// <summary>
	/// 世界Boss开关
	/// </summary>
	public int worldBoss;

	/// <summary>
	/// 攻城战总开关
	/// </summary>
	public int cityWall;

	/// <summary>
	/// 藏宝洞总开关
	/// </summary>
	public int treasureCave;

	/// <summary>
	/// 神翼总开关
	/// </summary>
	public int wing;

	/// <summary>
	/// 宝石总开关
	/// </summary>
	public int gem;

	/// <summary>
	/// 神秘商店
	/// </summary>
	public int mysticalShop;
}

static public class GameSwitchManager
{
	/// <summary>
	/// True only when the cached login info, its Server and that server's play_switch all exist and
	/// treasureCave equals 1. Any missing link, or any other value such as 0 or 2, gives false. It
	/// is read fresh on every get.
	/// </summary>
	static public bool TreasureCave
	{
		get
		{
			if (CacheData.Tencent_Logininfo != null && CacheData.Tencent_Logininfo.Server != null)
			{
				var switchInfo = CacheData.Tencent_Logininfo.Server.play_switch;
				return switchInfo != null && switchInfo.treasureCave == 1;
			}
			return false;
		}
	}
}
