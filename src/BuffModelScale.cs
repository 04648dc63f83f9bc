/*
 * Scales the node's model uniformly to the configured ModelScale while attached, and puts the
 * earlier scale back on detach.
 */
using UnityEngine;

public class BuffModelScale : BuffStatus
{
	public Vector3 baseScale;

	public BuffModelScale()
	{

	}

	public override void Calculation()
	{		
		// Must run before the new scale is written, or detaching would restore the buffed size.
		baseScale = BNode.gameObject.transform.localScale;
	}
	
	public override void AttachBuff()
	{
		Calculation();
		
		BNode.gameObject.transform.localScale = new Vector3( bci.ModelScale, bci.ModelScale, bci.ModelScale);
		
		BNode.AddBuff( bci.CoverID, this );
	}
	
	public override void DettchBuff()
	{
		BNode.gameObject.transform.localScale = baseScale;
		BNode.RemoveBuffData( this );
		Destroy(this);
	}
}
