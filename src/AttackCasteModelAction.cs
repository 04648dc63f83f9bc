/*
 * On an animation event, arms every FlyAttack under the node by enabling its collider and giving
 * it the attacker and side.
 */
using UnityEngine;

[AddComponentMenu("SGZ/Battle/AttackAction/AttackCasteModelAction")]
public class AttackCasteModelAction : AttackAction
{
    FlyAttack[] m_flyAttacks;

    public void OnFrameEvent(EmAnimationEventType eventType)
    {
        m_flyAttacks = Node.GetComponentsInChildren<FlyAttack>();
        foreach (FlyAttack fa in m_flyAttacks)
        {
            fa.GetComponent<Collider>().enabled = true;
            fa.BNode = Node;
            fa.Side = Node.Side;
        }
    }
}
