/*
 * League ranking response: the ranked rows, the caller's own row in self, and a time text.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class LBRankingRes : GameResponseBase
{
	public List<LBRankData> ranks;
	public LBRankData self;
	public string txt_time;
	public LBRankingRes()
	{
		
	}
}

[Serializable]
public class LBRankData
{
	public LBRankData()
	{
		
	}
	
	//玩家军团名
	public string league_name { get; set; }
	//积分
	public int jf { get; set; }
	//名次
	public int ranking { get; set; }
	//获胜
	public int win_count { get; set; }
}
