/*
 * Healer action. On any animation event, a living healer gains 3 anger, heals the target through
 * its HurtAction, and spawns EftGo at its own position if set.
 */
using UnityEngine;

[AddComponentMenu("SGZ/Battle/AttackAction/AttackHealAction")]
public class AttackHealAction : AttackAction,IAniEventRecive
{
    public GameObject EftGo;

    public void OnFrameEvent(int evttype)
    {
        if ((int)Node.Hp <= 0)
        {
            return;
        }
        if (Target == null || Target.transform == null)
        {
            return;
        }
        HurtAction hurt = Target.GetComponent<HurtAction>();
        if (hurt == null)
        {
            return;
        }
        Node.Angry += 3;
        hurt.BeHeal(Node);
        if(EftGo!=null)
            Instantiate(EftGo, Node.transform.position, Quaternion.identity);
    }
}
