using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An arena node casting a skill from the fight log. SkillData holds the casts by log frame; their
/// hits are applied when the cast's effect strikes (HitTrigger), the log says the skill is over
/// (CheckHitLst), or the caster dies.
/// A big skill pauses the match (ArenaField.IsSkilling) while its clip plays.
/// </summary>
public class ASkillAction : ArenaNodeAction
{
    public Dictionary<string, SkillAttack> SkillData = new Dictionary<string, SkillAttack>();

    private bool m_playing;

    public override bool IsPlaying
    {
        get { return m_playing; }
    }

    public IEnumerator PlaySmallSkill(string skillID, ArenaNode target)
    {
        m_playing = true;
        if (target != null && target != Node)
        {
            Node.LookAt(target);
        }
        PlayEffect(skillID, target);
        yield return StartCoroutine(Node.PlaySkill(EmAnimation.Skill11.ToString().ToLower()));
        m_playing = false;
    }

    public IEnumerator PlayBigSkill(string skillID, ArenaNode caster)
    {
        m_playing = true;
        Battle.IsSkilling = true;
        PlayEffect(skillID, caster);
        yield return StartCoroutine(Node.PlaySkill(EmAnimation.SpSkill11.ToString().ToLower()));
        Battle.IsSkilling = false;
        m_playing = false;
    }

    private void PlayEffect(string skillID, ArenaNode target)
    {
        EffectManager manager = AppRoot.GetInstance<EffectManager>();
        if (manager != null && target != null)
        {
            StartCoroutine(manager.CreateEffectRes(skillID, EffectPlayType.Play, Node.gameObject, target.gameObject));
        }
    }

    /// <summary>
    /// Applies every queued hit of this node's casts: hp lost (0: a miss) and deaths.
    /// </summary>
    public void CheckHitLst()
    {
        foreach (SkillAttack skill in SkillData.Values)
        {
            foreach (ArenaLogEntry.Hurt hurt in skill.skillHurtLst)
            {
                ArenaNode node = Find(hurt.hurtRole);
                if (node == null)
                {
                    continue;
                }
                var hurtAct = node.GetComponent<ArenaHurtAction>();
                if (hurt.hurtHp == 0)
                {
                    hurtAct.Miss();
                }
                else
                {
                    hurtAct.ChangeHp(-hurt.hurtHp);
                }
                if (hurt.isDead)
                {
                    node.Hp = 0;
                    node.SetState<ADeathAction>();
                }
            }
        }
        SkillData.Clear();
    }

    /// <summary>
    /// The cast's effect strikes (its SkillCollider's timed call): the queued hits land.
    /// </summary>
    public void HitTrigger()
    {
        CheckHitLst();
    }

    private ArenaNode Find(string role)
    {
        ArenaNode node;
        if (Battle.SelfRoles.TryGetValue(role, out node) || Battle.EnemyRoles.TryGetValue(role, out node))
        {
            return node;
        }
        return null;
    }

    public override void OnDective()
    {
        if (m_playing && Battle != null)
        {
            Battle.IsSkilling = false;
        }
        m_playing = false;
    }
}
