/*
 * Defines the hero trial table. Each item copies a row's ID, three difficulty strings and three
 * star strings from columns 0 to 6 as plain text with no parsing, so Init throws only when the row
 * has fewer than seven cells.
 */
using System;
using LinKingLib.ScriptCommon.Datas;

[CfgType(EmCfgType.HeroTrial)]
public class HeroTrialConfig : ConfigData<HeroTrialItemConfig>
{
}

[Serializable]
[CfgType(EmCfgType.HeroTrial)]
public class HeroTrialItemConfig : ConfigItem
{
    #region [Public Property...]

	public string Difficult1;
	public string Difficult2;
	public string Difficult3;

    public string Star1;
    public string Star2;
    public string Star3;

	#endregion

    #region [继承接口...]
    public override void Init(string[] contents)
    {
        this.ID = contents[0];
		this.Difficult1 = contents [1];
		this.Difficult2 = contents [2];
		this.Difficult3 = contents [3];
        this.Star1 = contents[4];
        this.Star2 = contents[5];
        this.Star3 = contents[6];
	}
    #endregion
}
