using SerData;

/// <summary>
/// 穿戴装备信息
/// </summary>
[System.Serializable]
public class WearEquipmentData 
{

	/// <summary>
	/// 武将id
	/// </summary>
	public string uid { get; set; }

	/// <summary>
	/// 武器id
	/// </summary>
	public string weapon_id { get; set; }

	/// <summary>
	/// 物品id
	/// </summary>
	public string item_id { get; set; }

	/// <summary>
	/// 位置
	/// </summary>
	public int position { get; set; }

	/// <summary>
	/// Sets nothing: the ids stay null and position stays 0 until they are assigned.
	/// </summary>
	public WearEquipmentData()
	{
	}
}
