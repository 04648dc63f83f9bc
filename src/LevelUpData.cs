using System.Collections.Generic;
using SerData;

/// <summary>
/// 升级数据
/// </summary>
[System.Serializable]
public class LevelUpData
{
	/// <summary>
	/// The constructor sets nothing, so this stays null unless it is filled in later.
	/// </summary>
	public RoleData role;

	public LevelUpData()
	{
	}

	/// <summary>
	/// 特价金币数量
	/// </summary>
	public int gold { get; set; }

	/// <summary>
	/// 绑定金币数
	/// </summary>
	public int gold_bond2 { get; set; }

	/// <summary>
	/// 体力
	/// </summary>
	public int food { get; set; }

    /// <summary>
    /// 背包实例
    /// </summary>
    public List<SerBagPropData> bagItems { get; set; }
}
