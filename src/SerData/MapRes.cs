/*
 * Map and stage responses: cleared-stage records keyed by string, the highest normal and elite
 * stage ids, map star progress, and the rewards of a map star claim. MapStarRes keeps its payload
 * in lowercase fields and exposes them through read-only IItemGetable properties, so callers
 * working through that interface read the same values.
 */
using System;
using System.Collections.Generic;
using SerData;

public class BattleLevelData : GameResponseBase
{
	public BattleLevelData()
	{
	}

	public Dictionary<string, BattleData> infos { get; set; }

	public Dictionary<string, int> atkInfos { get; set; }
}

public class BattleData
{
	public BattleData()
	{
	}
	// 唯一id：uid#level_id  	
	public string uid { get; set; }
	// 关卡id  
	public int cp_id { get; set; }
	// 获取时间	    
	public string gettime { get; set; }
	// 成就	  
	public int star { get; set; }
	// level & elite
	public string cp_type { get; set; }
}


/// <summary>
/// Holds the first three members of BattleData, as public fields.
/// </summary>
[Serializable]
public class MapLevelData
{
	public string uid;
	public int cp_id;
	public string gettime;
}

namespace SerData {
	[Serializable]
	public class MapRes : GameResponseBase
	{
		public MapRes() {			
		}

		public int maxCpid_Normal;

		public int maxCpid_Elite;
	}

	public class MapStarInfoRes : GameResponseBase
	{
		public MapStarInfoRes() {
		}
		public Dictionary<string,mapStarData> infos { get; set; }
	}

	/// <summary>
	/// Every field is a string, including step and time.
	/// </summary>
	public class mapStarData {
		public string uid;
		public string map_id;
		public string step;
		public string time;
	}




	public class MapStarRes : GameResponseBase , IItemGetable
	{
		public int gold;
		public int food;
		public int gold_bond2;
		public int token;
		public SerRedHeroData general;
		public List<SerBagPropData> bagItems;
		public string role;
		public int exp;
		public MapStarRes() {
		}

		public List<int> itemCounts { get; set; }

		public int vipGold { get; set; }

		/// <summary>
		/// Returns the field itself, not a copy, so changes made through BagItems change bagItems.
		/// </summary>
		public List<SerBagPropData> BagItems
		{
			get { return bagItems; }
		}

		public List<int> ItemCounts
		{
			get { return itemCounts; }
		}

		public int Gold
		{
			get { return gold; }
		}

		public int Food
		{
			get { return food; }
		}

		/// <summary>
		/// Ingot reads gold_bond2 and Honor reads token; the names differ from the fields behind
		/// them.
		/// </summary>
		public int Ingot
		{
			get { return gold_bond2; }
		}

		public int Honor
		{
			get { return token; }
		}
	}
}
