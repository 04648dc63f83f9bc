using System;
using System.Collections.Generic;
using LinKingLib.ScriptCommon.Datas;
using UnityEngine;

/// <summary>
/// 神翼表
/// </summary>
[CfgType(EmCfgType.WingData)]
public class WingConfig : ConfigData<WingItemConfig>
{
	/// <summary>
	/// Not filled by any code shown here.
	/// </summary>
	public List<string> TypeIDs;
}


[Serializable]
[CfgType(EmCfgType.WingData)]
public class WingItemConfig : ConfigItem
{
	/// <summary>
	/// 神翼类型
	/// </summary>
	public int WingType;
	/// <summary>
	/// 战力值
	/// </summary>
	public int FightingCapacity;
	/// <summary>
	/// 神翼品质
	/// </summary>
	public int Quality;
	/// <summary>
	/// 星等
	/// </summary>
	public int StarLevel;
	/// <summary>
	/// 神翼模型
	/// </summary>
	public string Model;
	/// <summary>
	/// 神翼描叙
	/// </summary>
	public string Des;
	/// <summary>
	/// 生命值
	/// </summary>
	public int Life;
	/// <summary>
	/// 攻击
	/// </summary>
	public int Attack;
	/// <summary>
	/// 防御力
	/// </summary>
	public int Defence;
	/// <summary>
	/// 闪避(无上限)
	/// </summary>
	public int Dodge;
	/// <summary>
	/// 暴击
	/// </summary>
	public int Crit;
	/// <summary>
	/// 命中(%)
	/// </summary>
	public int Hit;
	/// <summary>
	/// 神翼Id
	/// </summary>
	public int BelongingId;
	/// <summary>
	/// 神翼名称
	/// </summary>
	public string WingName;

    /// <summary>
    /// 神王丹id
    /// </summary>
    public int BuffId1;
    /// <summary>
    /// tipBuffid
    /// </summary>
    public int BuffId2;
    /// <summary>
    /// tipid
    /// </summary>
    public int BuffId3;
    /// <summary>
    /// 是否是最高级
    /// </summary>
    public bool IsHighest;
	/// <summary>
	/// Needs 19 columns. Guarded numeric columns keep 0 when empty, but non-numeric text still
	/// throws FormatException.
	/// </summary>
	public override void Init(string[] contents)
	{
		ID = (contents[0]);

		if (!string.IsNullOrEmpty(contents[1]))
			WingType = Convert.ToInt32(contents[1]);

		if (!string.IsNullOrEmpty(contents[2]))
			FightingCapacity = Convert.ToInt32(contents[2]);

		if (!string.IsNullOrEmpty(contents[3]))
			Quality = Convert.ToInt32(contents[3]);

		if (!string.IsNullOrEmpty(contents[4]))
			StarLevel = Convert.ToInt32(contents[4]);

		Model = contents[5];
		Des = contents[6];

		if (!string.IsNullOrEmpty(contents[7]))
			Life = Convert.ToInt32(contents[7]);

		if (!string.IsNullOrEmpty(contents[8]))
			Attack = Convert.ToInt32(contents[8]);

		if (!string.IsNullOrEmpty(contents[9]))
			Defence = Convert.ToInt32(contents[9]);

		if (!string.IsNullOrEmpty(contents[10]))
			Dodge = Convert.ToInt32(contents[10]);

		if (!string.IsNullOrEmpty(contents[11]))
			Crit = Convert.ToInt32(contents[11]);

		if (!string.IsNullOrEmpty(contents[12]))
            Hit = Convert.ToInt32(contents[12]);
        if (!string.IsNullOrEmpty(contents[13]))
            BelongingId = Convert.ToInt32(contents[13]);

		WingName = contents[14];

        // These three columns have no empty check, so an empty cell throws FormatException.
        BuffId1 = Convert.ToInt32(contents[15]);
        BuffId2 = Convert.ToInt32(contents[16]);
        BuffId3 = Convert.ToInt32(contents[17]);

        // Only the exact text "1" marks the highest level. "01" or " 1" gives false.
        IsHighest = contents[18] =="1";
  }
}
