/*
 * Plays a skill effect that follows its owner or its target each physics step, and removes itself
 * once DestroyTime seconds have passed.
 */
using UnityEngine;

public class BuffSkill : AttSkillBehavior
{
	public float DestroyTime = 10.0f;
	private float StartTime;
	private bool IsSelf;
	
	public BuffSkill()
	{
		
	}
	
	public void SetBuffSkill( GameObject belong, GameObject target, float dTime, bool isSelf )
	{
		SetSkillData( belong, target );
		
		DestroyTime = dTime;
		
		IsSelf = isSelf;
	}
	
	void Start()
	{
		SetSkillAnimation(true, false);
		
		base.Start();
	}
	
	void FixedUpdate()
	{
		// Inside FixedUpdate, Time.deltaTime gives the fixed step, so this adds up the seconds
		// since the effect started.
		StartTime += Time.deltaTime;
		
		if(StartTime > DestroyTime)
		{
			DestroySelf();
		}
		else                        
		{
			if( IsSelf )
			{
				if(BelongTrans)
				{
					MyTrans.position = BelongTrans.transform.position + effectOffset;
				}
				else
				{
					// If the followed transform is gone, the whole root object is destroyed, not
					// just this component.
					Destroy(transform.root.gameObject);
				}
			}
			else
			{
				if( TargetTrans )
				{
					MyTrans.position = TargetTrans.transform.position + effectOffset;
				}
				else
				{
					Destroy(transform.root.gameObject);
				}
			}
		}
	}
}
