/*
 * Flies this object along a curved iTween path to a hit target. DoAnim builds a path of two random
 * points near the caster plus the target's position, waits waitTime, and then moves along it for 1
 * s. When the move completes, MoveOver broadcasts HitEnemy through whichever owner node is set and
 * destroys the object.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

public class CurveSkillLine : MonoBehaviour 
{
	public List<Vector3> AttObjs = new List<Vector3>();
	
	public Transform RotateTran;

	GameObject HitTarget;
	
	int index;

	public BattleNode bNode;

	public ArenaNode aNode;

	public void SetBattleNode( BattleNode node , GameObject hitObj , float waitTime,bool isLeft)
	{
		bNode = node;
		
		StartCoroutine( DoAnim(node.gameObject,hitObj,waitTime,isLeft));
	}

	public void SetBattleNode( ArenaNode node , GameObject hitObj , float waitTime,bool isLeft)
	{
		aNode = node;
		
		StartCoroutine( DoAnim(node.gameObject,hitObj,waitTime,isLeft));
	}
	
	IEnumerator DoAnim( GameObject node , GameObject hitObj , float waitTime,bool isLeft)
	{
		HitTarget = hitObj;
		
		// Random.Range with int arguments returns -3 to 2, so each curve point lies within a few
		// units of the caster on the ground plane.
		AttObjs.Add(node.transform.position + new Vector3(Random.Range(-3,3), 0, Random.Range(-3,3)));
		
		AttObjs.Add(node.transform.position + new Vector3(Random.Range(-3,3), 0, Random.Range(-3,3)));
		
		// The target's position is taken when DoAnim starts, so if the target moves during
		// waitTime, the path does not follow it.
		AttObjs.Add(hitObj.transform.position);
		
		if (isLeft) {
			RotateThisObj();
		}
		
		yield return new WaitForSeconds(waitTime);
		
		AttackMove();
	}
	
	public void RotateThisObj()
	{
		RotateTran.eulerAngles = new Vector3(0,180,0);
	}
	
	public void AttackMove()
	{
		iTween.MoveTo(gameObject, iTween.Hash("path", AttObjs.ToArray(), "time", 1,"oncomplete","MoveOver","EaseType","easeInCubic"));
	}
	
	void MoveOver()
	{
		if(null == bNode && null == aNode)
		{
			return;
		}
		
		if(bNode)
		{
			bNode.BroadcastMessage("HitEnemy", HitTarget, SendMessageOptions.DontRequireReceiver);
		}
		
		if(aNode)
		{
			aNode.BroadcastMessage("HitEnemy", HitTarget, SendMessageOptions.DontRequireReceiver);
		}
		
		Destroy(gameObject);
	}
}
