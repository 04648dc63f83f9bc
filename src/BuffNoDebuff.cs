/*
 * Registers a buff on the node under its cover ID, whose NoDebuff value is the coefficient passed
 * to Init.
 */
using UnityEngine;

public class BuffNoDebuff : BuffStatus
{
	public float NoDebuff;
	
	public BuffNoDebuff()
	{
		
	}
	
	public override void Calculation()
	{		

		NoDebuff = Coefficient;
	}
	
	public override void AttachBuff()
	{
		Calculation();
		
		BNode.AddBuff( bci.CoverID, this );
	}
}
