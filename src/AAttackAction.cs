/*
 * Plays an attack animation toward a target and applies queued hit results to the roles they name.
 * DoAttack turns the node to the target and starts the clip chosen by AniType. It then holds
 * IsPlaying true for CurAniTime seconds. Hit results wait in AttData. Each animation frame event
 * applies one of them, and CheckNomalAttLst applies whatever is left at once and empties the map.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AAttackAction : ArenaNodeAction
{
	protected ArenaNode Target;
	protected bool m_atking;
	/// <summary>
	/// Pending hit results keyed by string. OnFrameEvent removes them one at a time, and
	/// CheckNomalAttLst applies and clears the rest.
	/// </summary>
	public Dictionary<string,NomalAttack> AttData = new Dictionary<string, NomalAttack>();

	public enum EmAtkAniType
	{
		Random,
		Atk11,
		Atk12,
	}

	public sealed override bool IsPlaying { get { return m_atking; } }

	/// <summary>
	/// Subclasses override this to fix one attack clip. The base value routes to
	/// Node.PlayAttackAni.
	/// </summary>
	public virtual EmAtkAniType AniType { get { return EmAtkAniType.Random; } }

	public virtual IEnumerator DoAttack(ArenaNode target)
	{
		Target = target;
		m_atking = true;
		Node.LookAt(Target);
		// The Atk11 and Atk12 clips run as separate coroutines on this component. The attack flag
		// is timed by CurAniTime, not by the end of those coroutines.
		switch (AniType)
		{
			case EmAtkAniType.Atk11:
				StartCoroutine(Node.PlayAni(EmAnimation.Atk11, Node.AtkRate));
				break;
			case EmAtkAniType.Atk12:
				StartCoroutine(Node.PlayAni(EmAnimation.Atk12, Node.AtkRate));
				break;
			case EmAtkAniType.Random:
				Node.PlayAttackAni(true, Node.AtkRate);
				break;
			default:
				throw new ArgumentOutOfRangeException();
		}
		yield return new WaitForSeconds(Node.CurAniTime);
		m_atking = false;
	}

	protected virtual IEnumerator OnAttackStart() { yield break; }

	protected virtual IEnumerator OnAttackEnd() { yield break; }

	#region message

	//当被禁用时候
	public override void OnDective()
	{
		base.OnDective();
		// This also ends any running DoAttack and PlayAni coroutines started here, since both were
		// started on this component.
		StopAllCoroutines();
	}

	//动画事件
	public virtual void OnFrameEvent(int eventType)
	{
		// Only the first entry is handled per event. The loop always breaks after one pass,
		// whether or not its role was found.
		foreach(KeyValuePair<string,NomalAttack> data in AttData)
		{
			// An attRole containing "A" hits a role in EnemyRoles. Any other attRole hits a role
			// in SelfRoles.
			if(data.Value.attRole.Contains("A"))
			{
				if(Target.Battle.EnemyRoles.ContainsKey(data.Value.hurtRole))
				{
					ArenaHurtAction hurtAct = Target.Battle.EnemyRoles[data.Value.hurtRole].GetComponent<ArenaHurtAction>();
					// A hurtHp of 0 shows a miss. Any other value is subtracted, e.g. hurtHp 120
					// calls ChangeHp(-120).
					if (data.Value.hurtHp == 0)
					{
						hurtAct.Miss();
					}
					else
						hurtAct.ChangeHp(-data.Value.hurtHp);
					// Removing an entry during foreach works here only because the break ends the
					// loop before the enumerator moves again. data is a copy of the pair, so
					// data.Value stays readable below.
					AttData.Remove(data.Key);

					if(data.Value.isDead)
					{
						Target.Battle.EnemyRoles[data.Value.hurtRole].Hp = 0;
						Target.Battle.EnemyRoles[data.Value.hurtRole].SetState<ADeathAction>();
					}
				}
			}
			else
			{
				if(Target.Battle.SelfRoles.ContainsKey(data.Value.hurtRole))
				{
					ArenaHurtAction hurtAct = Target.Battle.SelfRoles[data.Value.hurtRole].GetComponent<ArenaHurtAction>();
					if(data.Value.hurtHp == 0)
					{
						hurtAct.Miss();
					}else
						hurtAct.ChangeHp(-data.Value.hurtHp);
					AttData.Remove(data.Key);
					
					if(data.Value.isDead)
					{
						Target.Battle.SelfRoles[data.Value.hurtRole].Hp = 0;
						Target.Battle.SelfRoles[data.Value.hurtRole].SetState<ADeathAction>();
					}
				}
			}

			break;
		}
	}

	public void CheckNomalAttLst()
	{
		// Applies every remaining entry at once, whatever its attRole. ADeathAction broadcasts
		// this when the node dies.
		foreach(KeyValuePair<string,NomalAttack> data in AttData)
		{
			ArenaNode node = null;
			// The hurt role is looked up in SelfRoles first, then in EnemyRoles.
			if(Node.Battle.SelfRoles.ContainsKey(data.Value.hurtRole))
			{
				node = Node.Battle.SelfRoles[data.Value.hurtRole];
			}else
			{
				node = Node.Battle.EnemyRoles[data.Value.hurtRole];
			}

			ArenaHurtAction hurtAct = node.GetComponent<ArenaHurtAction>();
			if (data.Value.hurtHp == 0)
			{
				hurtAct.Miss();
			}
			else
				hurtAct.ChangeHp(-data.Value.hurtHp);
				
			if(data.Value.isDead)
			{
				node.Hp = 0;
				if(node.Battle.SelfRoles.ContainsKey(data.Value.hurtRole))
				{
					node.Battle.SelfRoles[data.Value.hurtRole].SetState<ADeathAction>();
				}
				if(node.Battle.EnemyRoles.ContainsKey(data.Value.hurtRole))
				{
					node.Battle.EnemyRoles[data.Value.hurtRole].SetState<ADeathAction>();
				}
			}
		}
		// The map is cleared after the loop, because removing entries inside the foreach would
		// invalidate the enumerator.
		AttData.Clear();
	}

	#endregion
}
