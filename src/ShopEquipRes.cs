/*
 * Shop responses: item listings keyed by string with per-item purchase limits, the shop tabs, and
 * the result of one purchase.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class ShopEquipRes : GameResponseBase
{
	public ShopEquipRes()
	{
	}

	public Dictionary<string, ShopItems> shopItems { get; set; }

	/// <summary>
	/// Keyed by int, unlike shopItems, so lookups across the two must convert ids.
	/// </summary>
	public Dictionary<int, int> limitInfo { get; set; }
}

/// <summary>
/// Almost every field is a string, including prices, amounts, vip level and the start and end dates
/// split into year, month, day and hour. Only index is an int, so callers must parse before
/// comparing or doing arithmetic.
/// </summary>
[Serializable]
public class ShopItems
{
	public ShopItems()
	{
	}

	public string shop_id { get; set; }

	public string tag_id { get; set; }

	public string name { get; set; }

	public string info { get; set; }

	public string des { get; set; }

	public string start_year { get; set; }

	public string start_month { get; set; }

	public string start_day { get; set; }

	public string start_hour { get; set; }

	public string end_year { get; set; }

	public string end_month { get; set; }

	public string end_day { get; set; }

	public string end_hour { get; set; }

	public string gold_bond { get; set; }

	public string tokens { get; set; }

	public string gold { get; set; }

	public string vip_level { get; set; }

	public string type { get; set; }

	public string item_id { get; set; }

	public string item_count { get; set; }

	public string state { get; set; }

	public int index { get; set; }

	public string price { get; set; }

	public string buy_limit_count { get; set; }
}

[Serializable]
public class Tag
{
	public Tag()
	{
	}

	public string tag_id { get; set; }

	public string tag_name { get; set; }

	public string state { get; set; }
}

[Serializable]
public class ShopTagsRes : GameResponseBase
{
	public ShopTagsRes()
	{
	}

	public List<Tag> tags { get; set; }
}

/// <summary>
/// Returns the bought item and a gold_bond amount.
/// </summary>
[Serializable]
public class BuyShopRes : GameResponseBase
{
	public BuyShopRes()
	{
	}

	public SerData.SerBagPropData bagItem { get; set; }

	public int gold_bond { get; set; }
}
