/*
 * Base for timed buffs. Init stores the config, node and coefficient, may spawn an effect, and
 * then calls the subclass AttachBuff. Update ticks the inherited timer only while the battle runs,
 * no skill is playing and Init is done. Once the timer passes fCloseATime, Update detaches the
 * buff and destroys it.
 */
using UnityEngine;

public class BuffStatus : LastingEffect
{
	public BuffConfigItem bci;
	protected GameObject EffObj;
	
	
	public BattleNode BNode;
	
	public float Coefficient;
	
	/// <summary>
	/// Stays false until Init completes, so Update never ticks a buff that is not yet initialised.
	/// </summary>
	private bool isSetOK = false;
	
	public BuffStatus()
	{
		
	}
	
	public void Init( BuffConfigItem ibci, BattleNode node, float coefficient, bool isShowEff = true )
	{
		bci = ibci;
		
		BNode = node;
		
		Coefficient = coefficient;
		
		fCloseATime = bci.TimeOfDuration;
		
		if( isShowEff )
		{
			CreateEffBuff();
		}
		
		// Runs last in setup because subclasses read bci, BNode and Coefficient in their
		// Calculation.
		AttachBuff();
		
		fActiveTime = 0.0f;
		
		isSetOK = true;
	}
	
	public void ReSet(BuffConfigItem ibci)
	{
		this.bci = ibci;
		
		// Restarts the duration with the new config, but does not run AttachBuff again.
		this.time = 0;
		this.intervalTime = 0;
		this.nextTime = 0;
		
		this.fCloseATime = ibci.TimeOfDuration;
	}
	
	protected virtual void OnHit( GameObject c )
	{
		print("do someting...");
	}
	
	private void CreateEffBuff()
	{
		SkillListConfigItem skillItem = ConfigManager.GetConfig<SkillListConfigItem>( bci.SkillID );
		
		if( !string.IsNullOrEmpty(bci.SkillID) )
		{
			GameObject ef = Resources.Load("Skill/" + skillItem.ResName) as GameObject;
			EffObj = (GameObject)Instantiate(ef);
			EffObj.transform.parent = BNode.gameObject.transform;
			EffObj.transform.localPosition = ef.transform.position;
			
			// With IsAddWeapon set, the effect is moved onto the model's Bip001 Prop1 bone and
			// takes the prefab's rotation.
			if(bci.IsAddWeapon)
			{				
				AvatarCreator pd = BNode.GetComponent<AvatarCreator>();				
				Transform trans = BNode.transform.Find(pd.Model.name + "/Bip001/Bip001 Prop1");
				EffObj.transform.parent = trans;
				EffObj.transform.localPosition = ef.transform.position;
				EffObj.transform.localRotation = ef.transform.rotation;
			}	
		}
	}
	
	protected virtual void Update()
	{
		BattleField bf = BNode.Battle as BattleField;

		if (BNode && BNode.Battle.GameStart== true && !bf.IsSkilling && isSetOK)
		{
			base.Update();

			if(this.time > fCloseATime)
			{
				//关闭动作执行
				DettchBuff();
				Destroy(this);
			}
		}	
	}
	
	public virtual void Calculation()
	{				
	}
	
	public virtual void AttachBuff()
	{		
	}
	
	public virtual void DettchBuff()
	{
		BNode.RemoveBuffData( this );
		if (EffObj)
		{
			Destroy(EffObj);
		}	
	}
}
