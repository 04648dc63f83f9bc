/*
 * Lottery responses. GetLotteryInfoRes reports the free-draw count, the last draw times and the
 * first-draw records through ILotteryData. LotteryRes returns what a draw produced: items, heroes,
 * reward rows and currency amounts.
 */
using System;
using SerData;
using System.Collections.Generic;

[Serializable]
public class GetLotteryInfoRes : GameResponseBase, ILotteryData
{
	public GetLotteryInfoRes()
	{
	}

	public int freeCount { get; set; }

	public int freeLastTime { get; set; }

	public int goldLastTime { get; set; }

	public int specialRatio { get; set; }

	public Dictionary<string, LogicFirstData> first { get; set; }
}

/// <summary>
/// One entry of the first-draw dictionary; log_time is kept as a string.
/// </summary>
public class LogicFirstData
{
	public LogicFirstData()
	{
	}

	public string uid { get; set; }

	public int type { get; set; }

	public string log_time { get; set; }
}

[Serializable]
public class LotteryRes : GameResponseBase
{
	public LotteryRes()
	{
	}

	public List<SerBagPropData> items { get; set; }

	public List<int> itemCounts { get; set; }

	public List<SerRedHeroData> generals { get; set; }

	public List<Reward> rewards { get; set; }

	public int gold { get; set; }

	public int gold_b2 { get; set; }

	/// <summary>
	/// A single Reward kept apart from the rewards list.
	/// </summary>
	public Reward rwd_must { get; set; }

	public bool isReset { get; set; }
}

[Serializable]
public class Reward
{
	public Reward()
	{
	}

	public int lottery_id { get; set; }

	public int type { get; set; }

	public int item_id { get; set; }

	public int count { get; set; }

	public int ratio { get; set; }

	/// <summary>
	/// An int flag rather than a bool.
	/// </summary>
	public int is_general { get; set; }
}
