using System;
using LinKingLib.ScriptCommon.Datas;
using UnityEngine;

/// <summary>
/// 神翼表
/// </summary>
[CfgType(EmCfgType.WingResult)]
public class WingResultConfig : ConfigData<WingResultItemConfig>
{

}


[Serializable]
[CfgType(EmCfgType.WingResult)]
public class WingResultItemConfig : ConfigItem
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
	/// Needs 6 columns. Guarded numeric columns keep 0 when empty.
	/// </summary>
	public override void Init(string[] contents)
    {
        ID =(contents[0]);

        if (!string.IsNullOrEmpty(contents[1]))
            WingType = Convert.ToInt32(contents[1]);

		if (!string.IsNullOrEmpty(contents[2]))
			Quality = Convert.ToInt32(contents[2]);

		if (!string.IsNullOrEmpty(contents[3]))
			Effect = Convert.ToInt32(contents[3]);

		if (!string.IsNullOrEmpty(contents[4]))
			Percent = Convert.ToInt32(contents[4]);

        // Reads column 4, the same column that Percent reads.
        BuffID = contents[4];
        Des = contents[5];
    }
}
