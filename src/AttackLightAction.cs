/*
 * Chain-lightning attack. Awake loads a skill config, then the skill-list entry named by its
 * PlaySkillId, so the second lookup depends on the first. At attack start it waits 0.4 seconds,
 * then builds a ChainLightning object whose prefab is loaded from Resources under "Skill/" plus
 * the entry's ResName. The chain is anchored at the left-hand bone of the node's model and linked
 * from the node to the target, starting at index 0. Event code 1 deals a plain hit. HitEnemy
 * applies the skill to struck objects, feeding damage into defensive anger and kills into attacker
 * anger.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("SGZ/Battle/AttackAction/AttackNormalAction")]
public class AttackLightAction : AttackAction, IAniEventRecive
{
    private SkillConfigItem m_skillcfg;
    private SkillListConfigItem slci;
    public ThrowBomb tb;
    void Awake()
    {
        m_skillcfg = ConfigManager.GetConfig<SkillConfigItem>("130017");
        slci = ConfigManager.GetConfig<SkillListConfigItem>(m_skillcfg.PlaySkillId);
    }

    public void OnFrameEvent(int eventType)
    {
        // Hp is truncated to int, so any value below 1 blocks the hit.
        if ((int)Node.Hp <= 0)
        {
            return;
        }
        // Only event code 1 deals damage.
        if (eventType == 1)
        {
            if (Target == null || Target.transform == null)
            {
                return;
            }

            HurtAction target = Target.GetComponent<HurtAction>();
            if (target == null || (int)Target.Hp <= 0)
            {
                return;
            }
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
        yield return new WaitForSeconds(0.4f);
        GameObject obj = new GameObject();
        obj.name = "ChainLightEff";
        ChainLightning cl = obj.AddComponent<ChainLightning>();
        // The side comes from the root object's tag: only "leftTeam" counts as left.
        bool isLeft = "leftTeam" == transform.root.tag;
        cl.Light = Resources.Load("Skill/" + slci.ResName) as GameObject; 
        // The model must be a sibling named after this object plus "(Clone)" with exactly this
        // bone chain, or no hand transform is found.
        Transform lHand = transform.parent.Find(name + "(Clone)/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 L Clavicle/Bip001 L UpperArm/Bip001 L Forearm/Bip001 L Hand");
        cl.SetBattleNode(lHand.gameObject, Node, Target, isLeft);
        // The chain starts at link index 0.
        cl.Link(0);
    }

    protected override IEnumerator OnAttackEnd()
    {
        yield break;
    }

    internal void HitEnemy(GameObject obj)
    {
        SeachType st = (SeachType)m_skillcfg.SeachType;
        // The skill's effect and damage apply only when its search type is Enemy.
        if (m_skillcfg != null && st == SeachType.Enemy)
        {
            EffectManager em = AppRoot.GetInstance<EffectManager>();
            StartCoroutine(em.CreateEffectRes(m_skillcfg.ID, EffectPlayType.Hit, transform.root.gameObject, obj));
            HurtAction hurt = obj.GetComponent<HurtAction>();
            BattleNode bn = obj.GetComponent<BattleNode>();
            // The effect plays regardless; damage needs a HurtAction, a BattleNode and Hp of at
            // least 1 after truncation.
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
