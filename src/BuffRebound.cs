/*
 * Registers a buff on the node that carries the Init coefficient as reboundNum and the config's
 * percentage flag as bPercentage.
 */
using UnityEngine;

public class BuffRebound : BuffStatus
{
	public float reboundNum;
	
	public bool bPercentage = true;
	
	public BuffRebound()
	{
		
	}
	
	public override void Calculation()
	{		
				
		bPercentage = bci.Percentage;
		
		reboundNum = Coefficient;
	}
	
	public override void AttachBuff()
	{
		Calculation();
		
		BNode.AddBuff( bci.CoverID, this );
	}
}
