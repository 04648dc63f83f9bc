/*
 * Response shapes for building, shop and sell calls, each a plain holder of deserialized fields
 * with no logic. BuildUpgradeRes carries the full record of one building. BuildingRes carries the
 * lighter BuildingBaseData, a string-keyed goods table and a ResColletRes collection result, so
 * one building reply can also bring its production. HeroShopRes, PropRes and SellRes share the
 * same GameResponseBase base.
 */
using System;
using SerData;

public class BuildUpgradeRes : GameResponseBase
{
	public BuildData build;
}

/// <summary>
/// Full building record: identity, level, combat figures, per-resource add and max values, and the
/// collect and cooldown time values held as long.
/// </summary>
[Serializable]
public class BuildData
{
	public BuildData()
	{
	}

	public string uid { get; set; }

	public int build_id { get; set; }

	public int build_level { get; set; }

	public int attack { get; set; }

	public int hp { get; set; }

	public int radius { get; set; }

	public int area { get; set; }

	public int fight_power { get; set; }

	public int fight_power_max { get; set; }

	public int gold_max { get; set; }

	public int food_add { get; set; }

	public int food_max { get; set; }

	public int things_add { get; set; }

	public int things_max { get; set; }

	public int stone_add { get; set; }

	public int stone_max { get; set; }

	public long collect_time { get; set; }

	public long cooling_time { get; set; }

	public long cooling_time_max { get; set; }

	public long cooling_time_reset_time { get; set; }
}

/// <summary>
/// Subset of BuildData with only the identity, level and time fields, under the same property
/// names.
/// </summary>
[Serializable]
public class BuildingBaseData
{
	public BuildingBaseData()
	{
	}

	public string uid { get; set; }

	public int build_id { get; set; }
	
	public int build_level { get; set; }

	public long collect_time { get; set; }

	public long cooling_time { get; set; }

	public long cooling_time_max { get; set; }

	public long cooling_time_reset_time { get; set; }
}

public class BuildingGoodsData
{
	public BuildingGoodsData()
	{
	}

	public int id { get; set; }

	public int shop_id { get; set; }

	public int build_id { get; set; }

	public int gold { get; set; }

	public int tokens { get; set; }

	public int gold_bond { get; set; }

	public int food { get; set; }

	public int things{ get; set; }

	public int build_level { get; set; }

	public int item_id { get; set; }

	public int build_time { get; set; }

}

public class BuildingRes:GameResponseBase
{
	public BuildingRes()
	{
	}

	public BuildingBaseData build { get; set; }

	/// <summary>
	/// Keyed by string even though each entry also carries its own int id.
	/// </summary>
	public System.Collections.Generic.Dictionary<string,BuildingGoodsData> goods { get; set; }

	public ResColletRes buildResources { get; set; }
}

public class HeroShopRes : GameResponseBase
{
	public HeroShopRes()
	{
	}

	public System.Collections.Generic.List<string> generals { get; set; }

	/// <summary>
	/// Held as a 64-bit integer, like the time values on BuildData.
	/// </summary>
	public System.Int64 nextRefreshTime { get; set; }
}

public class PropRes : GameResponseBase
{
    public PropRes()
    {
        
    }
    public SerBagPropData bagItem;
    
}

[Serializable]
public class SellRes : GameResponseBase
{
	public SellRes()
	{
	}

	public int count { get; set; }

	public int gold;

	public int gold_bond;

	public int gold_bond2;

	public int tokens;

}
