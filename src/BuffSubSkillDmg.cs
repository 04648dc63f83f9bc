/*
 * Registers a buff on the node under its cover ID that carries the Init coefficient as subDmg and
 * the config's percentage flag.
 */
using UnityEngine;

public class BuffSubSkillDmg : BuffStatus
{
	public float subDmg;
	public bool bPercentage;
	
	public BuffSubSkillDmg()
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

	}
}
