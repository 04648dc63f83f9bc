using System;
using LinKingLib.ScriptCommon.Datas;
using UnityEngine;

/// <summary>
/// 神翼表
/// </summary>

public class WingMIxUpConfig : ConfigData<WingResultItemConfig>
{

}


/// <summary>
/// Has no CfgType attribute and no entry in CfgMapper.Maps, so GetKey returns None for its table.
/// </summary>
[Serializable]
public class WingMIxUpItemConfig : ConfigItem
{
	/// <summary>
	/// 神翼类型
	/// </summary>
	public int WingType;
	/// <summary>
	/// 神翼品质
	/// </summary>
	public int Quality;
	/// <summary>
	/// 属性效果  1=暴击 2=攻击 3=防御 4=回避 5=生命 6=抗暴 7=命中
	/// </summary>
	public int Effect;
	/// <summary>
	/// 普通1 次要3  暴击5  法师和战士都只有攻击，不区分
	/// </summary>
	public int Percent;
	/// <summary>
	/// 神翼BuffID
	/// </summary>
	public string BuffID;
	/// <summary>
	/// 神翼描叙
	/// </summary>
	public string Des;
	/// <summary>
	/// 生命
	/// </summary>
	public int Life;

	public override void Init(string[] contents)
	{

	}
}
