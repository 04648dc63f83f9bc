/*
 * Response to using a consumable: the effect applied, any level-up rewards through ILevelUpable,
 * and a string use count.
 */
using System;

[Serializable]
public class BagConsumUseRes : GameResponseBase, ILevelUpable
{
	public BagConsumUseRes()
	{
	}

	public BagConsumUseResItem valueItem { get; set; }

	public LevelUpData roleUpgradeAwards { get; set; }

	public string useCount { get; set; }
}

[Serializable]
public class BagConsumUseResItem
{
	public int id;
	public int item_id;
	public int eft_type;
	public int eft_value;
}
