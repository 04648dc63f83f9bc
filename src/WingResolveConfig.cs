/*
 * Decomposition table, tagged ItemResolve: each row lists up to four output item IDs with counts,
 * a gold ID and count, and an isResolve value, all parsed as integers.
 */
using System;
using LinKingLib.ScriptCommon.Datas;
using UnityEngine;

[CfgType(EmCfgType.ItemResolve)]
public class WingResolveConfig : ConfigData<WingResolveItemConfig>
{

}


[Serializable]
[CfgType(EmCfgType.ItemResolve)]
public class WingResolveItemConfig : ConfigItem
{
	/// <summary>
	/// 圣器分解晶  ID(1)
	/// </summary>
	public int ResolveEquit1ID;
	/// <summary>
	/// 圣器分解晶  数量
	/// </summary>
	public int ResolveEquit1Count;
	/// <summary>
	/// 圣水
	/// </summary>
	public int ResolveEquit2ID;
	/// <summary>
	/// 圣水   数量
	/// </summary>
	public int ResolveEquit2Count;
	/// <summary>
	/// 超能圣器分解晶ID(2)
	/// </summary>
	public int ResolveEquit3ID;
	/// <summary>
	/// 超能圣器分解晶 数量
	/// </summary>
	public int ResolveEquit3Count;
    /// <summary>
    /// 神级圣器分解晶ID(3)
    /// </summary>
    public int ResolveEquit4ID;
    /// <summary>
    /// 神级圣器分解晶 数量
    /// </summary>
    public int ResolveEquit4Count;
    /// <summary>
    /// 金币
    /// </summary>
    public int goldID;
	/// <summary>
	/// 金币分解数量
	/// </summary>
	public int goldCount;
    /// <summary>
    /// 是否可被分解
    /// </summary>
    public int isResolve;
	/// <summary>
	/// Needs 12 columns. Columns 1 to 8 and 11 are skipped when empty and stay 0, but the gold
	/// columns 9 and 10 are converted without that check, so an empty cell there throws
	/// FormatException.
	/// </summary>
	public override void Init(string[] contents)
	{
		ID = (contents[0]);

		if (!string.IsNullOrEmpty(contents[1]))
			ResolveEquit1ID = Convert.ToInt32(contents[1]);

		if (!string.IsNullOrEmpty(contents[2]))
			ResolveEquit1Count = Convert.ToInt32(contents[2]);

		if (!string.IsNullOrEmpty(contents[3]))
			ResolveEquit2ID = Convert.ToInt32(contents[3]);

		if (!string.IsNullOrEmpty(contents[4]))
			ResolveEquit2Count = Convert.ToInt32(contents[4]);

        if (!string.IsNullOrEmpty(contents[5]))
            ResolveEquit3ID = Convert.ToInt32(contents[5]);

		if (!string.IsNullOrEmpty(contents[6]))
            ResolveEquit3Count = Convert.ToInt32(contents[6]);

        if (!string.IsNullOrEmpty(contents[7]))
            ResolveEquit4ID = Convert.ToInt32(contents[7]);

        if (!string.IsNullOrEmpty(contents[8]))
            ResolveEquit4Count = Convert.ToInt32(contents[8]);

        // Reads column 11 ahead of columns 9 and 10; each field uses a fixed index, so the order
        // only decides which error a bad row raises first.
        if (!string.IsNullOrEmpty(contents[11]))
            isResolve = Convert.ToInt32(contents[11]);

        goldID = Convert.ToInt32(contents[9]);
		goldCount = Convert.ToInt32(contents[10]);
  }
}
