using System;
using LinKingLib.ScriptCommon.Datas;

[CfgType(EmCfgType.HeroListData)]
public class HeroListConfig : ConfigData<HeroListConfigItem>
{

}

[Serializable]
[CfgType(EmCfgType.HeroListData)]
public class HeroListConfigItem : ConfigItem
{
	public HeroListConfigItem()
	{
	}

	/// <summary>
	/// 武将ID
	/// </summary>
	public int HeroId = 0;

	/// <summary>
	/// 武将名字
	/// </summary>
	public string heroName;
	
	/// <summary>
	/// 武将类型
	/// </summary>
	public int GradeType;
	
	/// <summary>
	/// 装备1ID
	/// </summary>
	public int Equip1;

	/// <summary>
	/// 装备2ID
	/// </summary>
	public int Equip2;

	/// <summary>
	/// 装备3ID
	/// </summary>
	public int Equip3;

	/// <summary>
	/// 装备4ID
	/// </summary>
	public int Equip4;

	/// <summary>
	/// 装备5ID
	/// </summary>
	public int Equip5;

	/// <summary>
	/// 装备6ID
	/// </summary>
	public int Equip6;

	public int CanEvolve = 0;

    public override void Init(string[] contents)
	{
		// ID is the raw row key in column 0; HeroId is a separate integer from column 1.
		this.ID = contents [0];
		this.HeroId = Convert.ToInt32 (contents [1]);
		this.heroName = contents [2];
		this.GradeType = Convert.ToInt32 (contents [3]);
		// Six equipment slot ids sit in columns 4 to 9; every cell through column 10 must hold an
		// integer, or Convert.ToInt32 throws FormatException.
		this.Equip1 = Convert.ToInt32 (contents [4]);
		this.Equip2 = Convert.ToInt32 (contents [5]);
		this.Equip3 = Convert.ToInt32 (contents [6]);
		this.Equip4 = Convert.ToInt32 (contents [7]);
		this.Equip5 = Convert.ToInt32 (contents [8]);
		this.Equip6 = Convert.ToInt32 (contents [9]);
		this.CanEvolve = Convert.ToInt32(contents[10]);
    }
}
