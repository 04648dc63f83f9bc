/*
 * Ranking list response. The rows in rank arrive as comma-joined strings, and realrank splits them
 * into Rank objects.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class RankingListRes : GameResponseBase
{
	public RankingListRes()
	{
	}

	public List<string> rank { get; set;}

	public int myRank { get; set; }

	public bool awardTag { get; set; }

	public int tokens { get; set; }

	/// <summary>
	/// Builds a new list on every get. Each string needs at least seven comma parts, or indexing
	/// throws. Part 4 goes to sex, part 5 to league and part 6 to paiming_fresh. For example,
	/// "100,u1,n1,30,1,L,5" gives rongyu 100, uid u1, name n1, level 30, sex 1, league L and
	/// paiming_fresh 5. A null rank gives null, and an empty one gives an empty list.
	/// </summary>
	public List<Rank> realrank
	{
		get
		{
		    List<Rank> ranks = new List<Rank>();
		    if (rank != null)
		    {
		        int count = rank.Count;

		        for (int i = 0; i < count; i++)
		        {
		            string[] tempStr = rank[i].Split(',');
		            var ran = new Rank();
		            ran.rongyu = tempStr[0];
		            ran.uid = tempStr[1];
		            ran.name = tempStr[2];
		            ran.level = tempStr[3];
		            ran.league = tempStr[5];
		            ran.paiming_fresh = tempStr[6];
		            ran.sex = tempStr[4];
		            ranks.Add(ran);
		        }    
		        return ranks;
		    }
		    return null;
		}
	}
}

[Serializable]
public class Rank
{
	public Rank()
	{
	}

	public string rongyu { get; set;}

	public string uid { get; set; }

	public string name { get; set; }

	public string level { get; set; }

	public string league { get; set; }

	public string paiming_fresh { get; set; }
	//0为女1为男
	public string sex { get; set; }

	}
