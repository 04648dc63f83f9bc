/*
 * Runs a unit's death sequence once. After Delay seconds it disables the collider and puts the
 * rigidbody to sleep. It then has the node's components settle pending hits and plays the death
 * clip when NeedAni is true. Finally it hides every renderer under the root and clears buffs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ADeathAction : ArenaNodeAction
{
	public GameObject DeadEft;
	public float Delay;

	private bool m_dead;

	public virtual bool NeedAni { get { return true; } }

	/// <summary>
	/// Always true, so this state never reports itself finished.
	/// </summary>
	public override bool IsPlaying { get { return true; } }

	public override void OnActive()
	{
		StartCoroutine(PlayDead());
	}

	private IEnumerator PlayDead()
	{
		// m_dead keeps a second activation from replaying the sequence.
		if (m_dead) yield break;
		m_dead = true;
		yield return new WaitForSeconds(Delay);
		Collider cd = Node.GetComponent<Collider>();
		if(cd != null)
		{
			cd.enabled = false;
		}
		Rigidbody rig = Node.GetComponent<Rigidbody>();
		if(rig != null)
		{
			rig.Sleep();
		}
		// Hits still held by components on this object and its children, such as AAttackAction,
		// are applied before the body is hidden. Having no receiver is not an error.
		BroadcastMessage("CheckHitLst",null,SendMessageOptions.DontRequireReceiver);
		BroadcastMessage("CheckNomalAttLst",null,SendMessageOptions.DontRequireReceiver);
		if(NeedAni)
		{
			yield return StartCoroutine(Node.PlayAni(EmAnimation.Dead11,0));
		}
		Node.Hp = 0;
		SkinnedMeshRenderer[] sRenders = transform.root.GetComponentsInChildren<SkinnedMeshRenderer>();
		MeshRenderer[] mRenders = transform.root.GetComponentsInChildren<MeshRenderer>();
		foreach(SkinnedMeshRenderer data in sRenders)
		{
			data.enabled = false;
		}
		foreach(MeshRenderer data in mRenders)
		{
			data.enabled = false;
		}
		ArenaBuff ab = Node.GetComponent<ArenaBuff>();
		ab.Clear();
	}
}
