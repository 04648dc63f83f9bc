/*
 * Response to claiming ranking awards, holding one goldBond2 amount.
 */
using System;

[Serializable]
public class RankingAwardsRes : GameResponseBase
{
	public RankingAwardsRes()
	{
	}

	public int goldBond2 { get; set; }
}
