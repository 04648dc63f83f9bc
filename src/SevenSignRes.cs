/*
 * Seven-day sign-in responses. SevenSignRes holds the reward config per day, the player's progress
 * and the current check-in. AddCheckinRes returns what one check-in granted.
 */
using System;
using System.Collections.Generic;
using SerData;

[Serializable]
public class SevenSignRes : GameResponseBase
{
	public SevenSignRes()
	{

	}

	/// <summary>
	/// Config rows keyed by string; each SevenSignCfg lists currency amounts and item rewards for
	/// its days_num.
	/// </summary>
	public Dictionary<string, SevenSignCfg> cfg { get; set; }

	public SevenSignList list { get; set; }

	public SevenSignCfg checkin { get; set; }
}

public class SevenSignList
{
	public SevenSignList()
	{

	}

	public int dayNum { get; set; }

	/// <summary>
	/// Each sign-in time is kept as a string.
	/// </summary>
	public List<string> signTime { get; set; }
}

public class SevenSignCfg
{
	public SevenSignCfg()
	{

	}

	public int checkin_id { get; set; }

	public int days_num { get; set; }

	public int gold { get; set; }

	public int gold_bond { get; set; }

	public int wine { get; set; }

	public List<SevenSignItem> item { get; set; }
}

public class SevenSignItem
{
	public SevenSignItem()
	{
	}

	public int item_id { get; set; }

	public int count { get; set; }
}

[Serializable]
public class AddCheckinRes : GameResponseBase
{
	/// <summary>
	/// A public field, not a property.
	/// </summary>
	public AddCheckinData receve;
}

public class AddCheckinData
{
	public AddCheckinData()
	{

	}

	public int gold { get; set; }

	public int wine { get; set; }

	public int gold_bond { get; set; }

	public SignSevenItem item { get; set; }

}

/// <summary>
/// A bag item with a count added on top of SerBagPropData.
/// </summary>
public class SignSevenItem : SerBagPropData
{
	public SignSevenItem()
	{
	}

	public int count { get; set; }
}
