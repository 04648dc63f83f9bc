/*
 * Plain melee action. On any animation event, a living attacker hits a living target that has a
 * HurtAction. The damage raises the target's defensive anger, and a kill gives the attacker anger,
 * flagged true for HeroType 0.
 */
using UnityEngine;

[AddComponentMenu("SGZ/Battle/AttackAction/AttackNormalAction")]
public class AttackNormalAction : AttackAction,IAniEventRecive
{
    public void OnFrameEvent(int eventType)
    {
        if ((int)Node.Hp <= 0)
        {
            return;
        }
        if (Target == null || Target.transform == null) {
            return;
        }

        HurtAction target = Target.GetComponent<HurtAction>();
        if (target == null || (int)Target.Hp <= 0) {
            return;
        }
        HitInfo info = target.BeAttatk(Node, null, true);
        if (info != null)
        {
            Target.AddDefAngry(info.Value);
            if (info.Kill)
            {
                Node.AddDeadAngry((int)Target.OriData.HeroType==0);
            }
        }
    }
}
