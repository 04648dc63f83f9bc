/*
 * Registers a buff on the node that carries the Init coefficient as suckAmount and the config's
 * percentage flag as bPercentage.
 */
using UnityEngine;

public class BuffVampire : BuffStatus
{
	public float suckAmount;
	
	public bool bPercentage = true;
	
	public BuffVampire()
	{
		
	}

	public override void Calculation()
	{		
				
		bPercentage = bci.Percentage;
		
		suckAmount = Coefficient;
	}

	public override void AttachBuff()
	{
		Calculation();
		
		BNode.AddBuff( bci.CoverID, this );
	}
}
