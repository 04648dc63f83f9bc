/*
 * Chains a lightning effect from the caster to enemies one after another. SetBattleNode puts the
 * caster and the first target into AttObjs and keeps a pool of candidates. Link spawns a LinkLine
 * between AttObjs[i] and AttObjs[i+1]. LinkAnimOver advances the chain: it drops dead or missing
 * candidates and adds the next target. In BattleNode battles the next target is a random candidate
 * within 5 units; in ArenaNode battles candidates are taken in list order.
 */
using UnityEngine;

using System.Collections.Generic;

public class ChainLightning : MonoBehaviour 
{
	public GameObject Light;
	
	public List<GameObject> AttObjs = new List<GameObject>();

	int index;
	
	int index2;
	
	public BattleNode bNode;
	
	private List<GameObject> objs;

	public ArenaNode aNode;

	public void SetBattleNode( GameObject baseObj, ArenaNode node,List<GameObject> lst)
	{
		aNode = node;

		// A null or empty list removes this component. Otherwise lst[0] becomes the first target
		// and is removed from the stored pool, which is the caller's own list.
		if(lst == null || lst.Count == 0)
		{
			Destroy(this);
			return;
		}

		AttObjs.Add(baseObj);
		AttObjs.Add(lst[0]);
		this.objs = lst;
		
		if (lst.Count > 0) {
			lst.RemoveAt (0);
		}
	}
	
	public void SetBattleNode( GameObject baseObj, BattleNode node, BattleNode bn, bool isLeft )
	{
		bNode = node;
		
		GameObject[] objs1;
		
		if (isLeft) {
			objs1 = GameObject.FindGameObjectsWithTag("rightTeam");
		} else {
			objs1 = GameObject.FindGameObjectsWithTag("leftTeam");
		}		
		
		objs = new List<GameObject> (objs1);

		AttObjs.Add(baseObj);
		AttObjs.Add(bn.gameObject);
		
		if (objs.Count > 0) {
			objs.RemoveAt (0);
			objs.Remove(bn.gameObject);

		}
	}
	
	public void Link( int i )
	{		
		if(AttObjs.Count == 0)
		{
			Destroy(this);
			return;
		}
		
		GameObject go2 = (GameObject)GameObject.Instantiate(Light);
		LinkLine ll = go2.GetComponent<LinkLine>();
		
		bool isScale = true;
		// The first link (i = 0) is drawn unscaled; later links pass isScale as true.
		if(i ==0 )
		{
			isScale = false;
		}
		
		if(bNode != null && AttObjs[i] != null && AttObjs[i+1] != null)
		{
			ll.PlayAnimEff(AttObjs[i].transform, AttObjs[i+1].transform, gameObject, bNode, isScale);
		}
		if(aNode != null && AttObjs[i] != null && AttObjs[i+1] != null)
		{
			ll.PlayAnimEff(AttObjs[i].transform, AttObjs[i+1].transform, gameObject, aNode, isScale);
		}
	}
	
	void LinkAnimOver()
	{
		// index counts finished links. When it reaches 4 the chain stops and index goes back to 0.
		index++;
		if(index>=4)
		{
			index = 0;
			return;
		}
		
		if(bNode)
		{
			// Removing at i and then decrementing i keeps the scan on the element that slid into
			// that slot.
			for (int i = 0; i != objs.Count; i++) 
			{				
				if(objs[i] ==null || (int)objs[i].GetComponent<BattleNode>().Hp <=0 )
				{
					objs.RemoveAt(i);
					i--;					
				}				
			}
	
			List<GameObject> tmp = new List<GameObject>(objs);			
			RandNode(objs.Count, tmp);
		}
				
		if(aNode)
		{
			for (int i = 0; i != objs.Count; i++) 
			{				
				if(objs[i] ==null || objs[i].GetComponent<ArenaNode>().Hp <= 0)
				{
					objs.RemoveAt(i);
					i--;
				}				
			}
			
			NextNode();
		}		
	}

	void NextNode()
	{
		if(objs.Count > 0)
		{
			AttObjs.Add (objs[0]);
			objs.RemoveAt (0);
			Link (index);
		}
	}
	
	/// <summary>
	/// Tries random candidates from a copy of the pool, at most num times, and discards any that
	/// lie farther than 5 units from the last chained object. If none is close enough, no further
	/// link is made.
	/// </summary>
	void RandNode(int num, List<GameObject> tmp)
	{
			if (objs.Count > 0 && num > 0) {
				int ri = Random.Range(0, tmp.Count - 1);
				GameObject target = tmp[ri];

				float temDistance = Vector3.Distance(AttObjs[AttObjs.Count - 1].transform.position,tmp[ri].transform.position);
				tmp.RemoveAt(ri);
				
				if(temDistance > 5)
				{
					RandNode(num-1,tmp);
				}
				else
				{
					AttObjs.Add(target);
					objs.Remove (target);
					Link (index);
				}
			}
	}
	
	void DestorySelfCount()
	{
		index2++;
		// Destroys the object once index2 reaches AttObjs.Count - 1, which is once per drawn link.
		// For example, a caster plus three targets gives 4 entries, so the third call destroys it.
		if(index2 == AttObjs.Count-1)
		{
			Destroy(gameObject);
			return;
		}
	}
}
