/*
 * Lottery state inside the role data; it has the same members as GetLotteryInfoRes, and both
 * satisfy ILotteryData.
 */
using System.Collections.Generic;

namespace SerData
{
	public class LotterInfo : ILotteryData
	{
		public LotterInfo()
		{
		}

		public int freeCount { get; set; }

		public int freeLastTime { get; set; }

		public int goldLastTime { get; set; }

		public int specialRatio { get; set; }

		public Dictionary<string, LogicFirstData> first { get; set; }
	}
}
