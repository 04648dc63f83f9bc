/*
 * Registers a buff holding the Init coefficient as addCriDmg, and adds that value, cut to an int,
 * to a per-hero record in the battle's server verification data.
 */
using UnityEngine;

public class BuffPlusCriDmg : BuffStatus
{
	public float addCriDmg;
	
	public BuffPlusCriDmg()
	{
		
	}
	
	public override void Calculation()
	{
		addCriDmg = Coefficient;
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
		string mapKey = BNode.OriData.HeroID.ToString();	
		if(BNode.IsEmploy)
		{
			mapKey +="_em";
		}		
		
		// Only left-side HeroType 0 nodes are recorded. A key seen for the first time gets a new
		// record that also stores MaxHp, and later buffs add to it, so 12.7 then 5 give a total of
		// 17.
		if(BNode.OriData.HeroType == 0 && BNode.IsLeft)
		{			
				if(BNode.OriData.HeroType == 0 && !BNode.GameSecurity.ServerData.dic.ContainsKey (mapKey))
				{
					AttackServerSecurity2 toAS = new AttackServerSecurity2();
					BNode.GameSecurity.ServerData.dic.Add(mapKey,toAS);	
					toAS.BuffPlusCriDmg += (int)addCriDmg;
					toAS.Hp = BNode.OriData.MaxHp.ToString();
				}
				else
				{
					AttackServerSecurity2 toAS = BNode.GameSecurity.ServerData.dic[mapKey];	
					toAS.BuffPlusCriDmg += (int)addCriDmg;
				}
		}
	}
}
