/*
 * Defines the hero open table. Its item holds recruit costs and time, the level needed to open,
 * unlock costs in gold, food and ingot, and MaxBase and LvMax.
 */
using System;
using LinKingLib.ScriptCommon.Datas;

[CfgType(EmCfgType.HeroOpenData)]
public class HeroOpenConfig : ConfigData<HeroOpenConfigItem>
{

}

[Serializable]
[CfgType(EmCfgType.HeroOpenData)]

public class HeroOpenConfigItem : ConfigItem
{
	public int RecruitGoldNeed;

	public int RecruitFoodNeed;

	public int RecruitTimeNeed;

	public int OpenLevelNeed;

	public int UnlockGoldNeed;

	public int UnlockFoodNeed;

	public int UnlockIngotNeed;

	public int MaxBase;

	public int LvMax;

    public override void Init(string[] contents)
    {
		// Columns 1 to 9 map in declaration order and all go through Convert.ToInt32, so every
		// cell must be a whole number; a blank one throws FormatException.
		this.ID = contents [0];
		this.RecruitGoldNeed = Convert.ToInt32 (contents [1]);
		this.RecruitFoodNeed = Convert.ToInt32 (contents [2]);
		this.RecruitTimeNeed = Convert.ToInt32 (contents [3]);
		this.OpenLevelNeed = Convert.ToInt32 (contents [4]);
		this.UnlockGoldNeed = Convert.ToInt32 (contents [5]);
		this.UnlockFoodNeed = Convert.ToInt32 (contents [6]);
		this.UnlockIngotNeed = Convert.ToInt32 (contents [7]);
		this.MaxBase = Convert.ToInt32 (contents [8]);
		this.LvMax = Convert.ToInt32 (contents [9]);
    }
}
