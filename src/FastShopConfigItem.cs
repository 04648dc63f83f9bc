/*
 * Defines the quick-shop table. Its item parses ShopID, TagsID and SingleIgnot from columns 1 to 3
 * only when a cell is non-empty, so a blank cell leaves the field at 0.
 */
using System;
using LinKingLib.ScriptCommon.Datas;

[CfgType(EmCfgType.FastShopData)]
public class FastShopConfig : ConfigData<FastShopConfigItem>
{

}

[Serializable]
[CfgType(EmCfgType.FastShopData)]
public class FastShopConfigItem : ConfigItem
{
	public int ShopID;
	public int TagsID;
	public int SingleIgnot;

	public override void Init(string[] contents)
	{
		this.ID = contents[0];
		if (!string.IsNullOrEmpty (contents[1])) {
			this.ShopID = Convert.ToInt32 (contents [1]);
		}
		if (!string.IsNullOrEmpty (contents [2])) {
			this.TagsID = Convert.ToInt32 (contents [2]);
		}

		if (!string.IsNullOrEmpty (contents [3])) {
			this.SingleIgnot = Convert.ToInt32 (contents [3]);
		}
	}
}
