/*
 * Registers a buff on the node that carries the Init coefficient as SubDef and the config's
 * percentage flag.
 */
using UnityEngine;

public class BuffNoDef : BuffStatus
{
	public float SubDef;
	
	public bool IsPercentage;
	
	public BuffNoDef()
	{
		
	}
	
	public override void Calculation()
	{		
	
		SubDef =Coefficient;
		
		IsPercentage = bci.Percentage;
	}
	
	public override void AttachBuff()
	{
		Calculation();
		
		BNode.AddBuff( bci.CoverID, this );
	}
}
