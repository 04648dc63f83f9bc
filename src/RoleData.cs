using SerData;

/// <summary>
/// 角色信息
/// </summary>
[System.Serializable]
public class RoleData
{
	/// <summary>
	/// The constructor sets nothing, so the ints start at 0 and the strings at null until they are
	/// assigned.
	/// </summary>
	public RoleData()
	{
	}

	/// <summary>
	/// 粮草
	/// </summary>
	public int food { get; set; }

	/// <summary>
	/// 金币数，会随着时间而增加
	/// </summary>
	public int gold { get; set; }

	/// <summary>
	/// 元宝数量
	/// </summary>
	public int tokens { get; set; }

	/// <summary>
	/// 绑定元宝
	/// </summary>
	public int gold_bond { get; set; }

	/// <summary>
	/// 友谊点
	/// </summary>
	public int friends { get; set; }

	/// <summary>
	/// 友谊点上限
	/// </summary>
	public int friends_max { get; set; }

	/// <summary>
	/// 新手保护时间到期时间点（时间戳），可与服务器时间做比较判断保护时间是否到期
	/// </summary>
	public int protected_time { get; set; }

	/// <summary>
	/// 体力
	/// </summary>
	public int energy { get; set; }

	/// <summary>
	/// 体力上限
	/// </summary>
	public int energy_max { get; set; }// 体力上限
	public string r_name;
	public int sex;
	public string uid;
	public int level;
	public string league_name { get; set; }

	// Skins the role shows, by kind (e.g. "wing" -> wing id).
	public System.Collections.Generic.Dictionary<string, int> skinsInfo { get; set; }
}
