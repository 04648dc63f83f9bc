/*
 * Chain-weapon attack. At attack start it waits 0.5 seconds, then builds a ChainWeapon object from
 * a fixed prefab path under Resources "Skill/". The weapon is anchored on this object and linked
 * from the node to the target, starting at index 0. Event code 1 on the animation deals a plain
 * hit. HitEnemy applies the skill config loaded in Awake to a struck object when that skill
 * searches enemies: it plays the hit effect and deals skill damage. Damage feeds defensive anger,
 * and kills feed attacker anger.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("SGZ/Battle/AttackAction/AttackNormalAction")]
public class AttackWeaponAction : AttackAction,IAniEventRecive
{
    private SkillConfigItem m_skillcfg;
    void Awake()
    {
        m_skillcfg = ConfigManager.GetConfig<SkillConfigItem>("130016");
    }


    public void OnFrameEvent(int eventType)
    {
        // A dead attacker, with Hp truncated to int and at most 0, deals nothing.
        if ((int)Node.Hp<=0)
        {
            return;
        }
        // Only event code 1 damages the current target.
        if (eventType == 1)
        {
            if (Target == null || Target.transform == null) {
                return;
            }

            HurtAction target = Target.GetComponent<HurtAction>();
            if (target == null || (int)Target.Hp <= 0) {
                return;
            }
            // The plain hit passes no skill config.
            HitInfo info = target.BeAttatk(Node, null, true);
            if (info != null)
            {
                Target.AddDefAngry(info.Value);
                if (info.Kill)
                {
                    // The flag is true when the killed target's HeroType is 0.
                    Node.AddDeadAngry((int)Target.OriData.HeroType == 0);
                }
            }
        }
    }

    public override EmAtkAniType AniType
    {
        get
        {
            return EmAtkAniType.Atk12;
        }
    }
    protected override IEnumerator OnAttackStart()
    {
        StartCoroutine(DoEffect());
        yield break;
    }
    IEnumerator DoEffect()
    {
        yield return new WaitForSeconds(0.5f);
        GameObject obj = new GameObject();
        obj.name = "ChainWeapon";
        ChainWeapon cl = obj.AddComponent<ChainWeapon>();
        // The side comes from the root tag, with "leftTeam" meaning left.
        bool isLeft = "leftTeam" == transform.root.tag;
        cl.Weapon =  Resources.Load("Skill/feibiaonvbingwuqi") as GameObject;
        // Unlike the lightning variant, the chain is anchored on this component's own object, not
        // a bone.
        cl.SetBattleNode(this.gameObject, Node, Target, isLeft);
        cl.Link(0);
    }

    protected override IEnumerator OnAttackEnd() {
        yield break;
    }

    internal void HitEnemy(GameObject obj)
    {
        // A null object is ignored before any config is read.
        if (obj == null)
        {
            return;
        }
        SeachType st = (SeachType)m_skillcfg.SeachType;
        if (m_skillcfg != null && st == SeachType.Enemy)
        {
            EffectManager em = AppRoot.GetInstance<EffectManager>();
            StartCoroutine(em.CreateEffectRes(m_skillcfg.ID, EffectPlayType.Hit, transform.root.gameObject, obj));
            HurtAction hurt = obj.GetComponent<HurtAction>();
            BattleNode bn = obj.GetComponent<BattleNode>();
            // The effect plays first; damage needs a HurtAction, a BattleNode and Hp of at least 1
            // after truncation.
            if (hurt != null && bn != null && (int)bn.Hp > 0)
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
