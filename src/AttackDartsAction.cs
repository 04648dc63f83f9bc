/*
 * Throwing attack with two hit paths. At attack start it waits 0.25 seconds and throws the
 * ThrowBomb at the current target. An animation event with code 1 deals a plain hit to the target.
 * HitEnemy applies the skill config loaded in Awake to a struck object when that skill searches
 * enemies, and it plays the skill's hit effect. Both paths add the damage value to the victim's
 * defensive anger, and a kill gives the attacker anger.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("SGZ/Battle/AttackAction/AttackNormalAction")]
public class AttackDartsAction : AttackAction,IAniEventRecive
{
    private SkillConfigItem m_skillcfg;
    public ThrowBomb tb ;
    void Awake()
    {
        m_skillcfg = ConfigManager.GetConfig<SkillConfigItem>("130015");
    }

    public override EmAtkAniType AniType
    {
        get
        {
            return EmAtkAniType.Atk12;
        }
    }

    public void OnFrameEvent(int eventType)
    {
        // Hp is truncated to int, so an attacker at 0.5 Hp already counts as dead and deals
        // nothing.
        if ((int)Node.Hp<=0)
        {
            return;
        }
        // Only event code 1 deals damage; other codes are ignored.
        if (eventType == 1)
        {
            if (Target == null || Target.transform == null) {
                return;
            }

            HurtAction target = Target.GetComponent<HurtAction>();
            if( target == null || (int)Target.Hp <=0) {
                return;
            }
            HitInfo info = target.BeAttatk(Node, null, true);
            if (info != null)
            {
                Target.AddDefAngry(info.Value);
                if (info.Kill)
                {
                    // The flag passed is true when the killed target's HeroType is 0.
                    Node.AddDeadAngry((int)Target.OriData.HeroType == 0);
                }
            }
        }
    }

    protected override IEnumerator OnAttackStart() {
        // The throw runs as its own coroutine, so attack start returns at once.
        StartCoroutine(DoEffect());
        yield break;
    }

    IEnumerator DoEffect()
    {
        yield return new WaitForSeconds(0.25f);
        // Target is read after the wait, so the throw goes to whatever target is set at that
        // moment.
        tb.AttObjs = Target.transform;
        tb.Throw(Node);
    }

    protected override IEnumerator OnAttackEnd() {
        yield break;
    }

    internal void HitEnemy(GameObject obj)
    {
        SeachType st = (SeachType)m_skillcfg.SeachType;
        if (m_skillcfg != null && st == SeachType.Enemy)
        {
            EffectManager em = AppRoot.GetInstance<EffectManager>();
            StartCoroutine(em.CreateEffectRes(m_skillcfg.ID, EffectPlayType.Hit, transform.root.gameObject, obj));
            HurtAction hurt = obj.GetComponent<HurtAction>();
            BattleNode bn = obj.GetComponent<BattleNode>();
            // The hit effect plays even when the object has no HurtAction or BattleNode or is
            // already dead; damage needs both components and Hp above 0.
            if (hurt != null && bn != null&& (int)bn.Hp > 0 )
            {
                HitInfo info = hurt.BeAttatk(Node, m_skillcfg, false);
                if (info != null)
                {
                    bn.AddDefAngry(info.Value);
                    if (info.Kill)
                    {
                        Node.AddDeadAngry((int)bn.OriData.HeroType == 0);
                    }
                }
            }
            NodeSkillData data = null;
            if (Node.OriData.Skills != null)
            {
                foreach (NodeSkillData item in Node.OriData.Skills)
                {
                    if (m_skillcfg.ID == item.CfgID)
                    {
                        data = item;
                    }
                }
            }
        }
    }
}
