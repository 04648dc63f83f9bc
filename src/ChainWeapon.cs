/*
 * Throws one weapon object along a chain of enemies. SetBattleNode spawns the weapon and puts the
 * caster and the first target into AttObjs. Link tweens the weapon between consecutive entries. On
 * arrival, MoveOver broadcasts HitEnemy for the target it reached and picks a random live enemy
 * for the next leg. Both the weapon and this object are destroyed after the fourth arrival, when
 * no candidates are left, or when an endpoint or the owner node is gone.
 */
using UnityEngine;

using System.Collections.Generic;

public class ChainWeapon : MonoBehaviour 
{
	public GameObject Weapon;
	
	public List<GameObject> AttObjs = new List<GameObject>();

	int index;

	GameObject createWeapon;
	
	public BattleNode bNode;
	
	private List<GameObject> objs;
	
	public void SetBattleNode( GameObject baseObj, BattleNode node, BattleNode bn, bool isLeft )
	{
		bNode = node;
		
		createWeapon = (GameObject)GameObject.Instantiate(Weapon);
		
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
		if(AttObjs[index] == null || AttObjs[index+1] == null)
		{
			Destroy(createWeapon);
			Destroy(gameObject);
			return;
		}
		
		Vector3 pos = AttObjs[index].transform.position + new Vector3(0, 0.5f, 0);
		Vector3 newPos = AttObjs[index+1].transform.position + new Vector3(0, 0.5f, 0 );
		
		float dis = Vector3.Distance( pos, newPos );
		
		// Travel time is a tenth of the distance, so the weapon moves at 10 units per second; for
		// example, targets 6 units apart take 0.6 s.
		dis = dis/10;
		
		// Only the first leg places and shows the weapon at the caster. Later legs start from
		// where it stopped.
		if(i==0)
		{	
			createWeapon.SetActive(true);			
			createWeapon.transform.position = pos;
		}
		
		iTween.MoveTo( createWeapon, iTween.Hash("position", newPos, "time", dis, "oncomplete", "MoveOver", "oncompletetarget",gameObject, "EaseType", "linear" ));
	}
	
	void MoveOver()
	{
		if(bNode == null)
		{
			Destroy(createWeapon);
			Destroy(gameObject);
			return;
		}
	
		index++;
		if(index>=4)
		{
			bNode.BroadcastMessage("HitEnemy", AttObjs[index], SendMessageOptions.DontRequireReceiver);
			Destroy(createWeapon);
			Destroy(gameObject);
			return;
		}
		
		// Removing at i and then decrementing i keeps the scan on the element that slid into that
		// slot.
		for (int i = 0; i != objs.Count; i++) 
		{
			if(objs[i] ==null)
			{
				objs.RemoveAt(i);
				i--;
				continue;
			}
			
			BattleNode bn = objs[i].GetComponent<BattleNode>();	
			if( (int)bn.Hp <=0 )
			{
				objs.RemoveAt(i);
				i--;
				continue;
			}
		}
		
		if(objs.Count>0)
		{
			int ri = Random.Range(0,objs.Count-1);
			AttObjs.Add( objs[ri] );
			objs.RemoveAt(ri);
			
			// The next leg starts before HitEnemy is sent for the target just reached, which is
			// AttObjs[index].
			Link( index );
		}
		if(bNode == null)
		{
			Destroy(createWeapon);
			Destroy(gameObject);
			return;
		}
		
		bNode.BroadcastMessage("HitEnemy", AttObjs[index], SendMessageOptions.DontRequireReceiver);
		if(objs.Count == 0)
		{
			Destroy(createWeapon);
			Destroy(gameObject);
			return;
		}
	}	
}
