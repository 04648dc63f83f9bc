/*
 * Registers a buff holding the Init coefficient and the percentage flag, then adds the amount, cut
 * to an int, to a per-hero server verification record.
 */
using UnityEngine;

public class BuffSubDmg : BuffStatus
{
	public float subDmg;
	public bool bPercentage;
	
	public BuffSubDmg()
	{
		
	}
	
	public override void Calculation()
	{
		subDmg = Coefficient;
		bPercentage = bci.Percentage;
	}
	
	public override void AttachBuff()
	{
		Calculation();		
		
		BNode.AddBuff( bci.CoverID, this );
		
		/***********服务器验证数据保存********************/
		AddServerSecurity();
		/***********服务器验证数据保存********************/

	}
	
	private void AddServerSecurity()
	{
		// The key is the hero ID, with "_em" added when IsEmploy is set. Only left-side HeroType 0
		// nodes are recorded.
		string mapKey = BNode.OriData.HeroID.ToString();		
		if(BNode.IsEmploy)
		{
			mapKey +="_em";
		}
		
		if(BNode.OriData.HeroType == 0 && BNode.IsLeft)
		{
				if(BNode.OriData.HeroType == 0 && !BNode.GameSecurity.ServerData.dic.ContainsKey (mapKey))
				{
					
					AttackServerSecurity2 toAS = new AttackServerSecurity2();
					BNode.GameSecurity.ServerData.dic.Add(mapKey,toAS);	
					// Percentage amounts go to BuffSubDmg1 and flat ones to BuffSubDmg2. For
					// example, a 15 percent buff followed by a flat 30 leaves 15 and 30 in
					// separate totals.
					if(bPercentage)
					{
						toAS.BuffSubDmg1 += (int)subDmg;
					}
					else
					{
						toAS.BuffSubDmg2 += (int)subDmg;
					}
					toAS.Hp = BNode.OriData.MaxHp.ToString();
				}
				else
				{
					AttackServerSecurity2 toAS = BNode.GameSecurity.ServerData.dic[mapKey];					
					if(bPercentage)
					{
						toAS.BuffSubDmg1 += (int)subDmg;
					}
					else
					{
						toAS.BuffSubDmg2 += (int)subDmg;
					}
				}
		}
	}
}
