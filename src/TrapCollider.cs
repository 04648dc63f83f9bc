using UnityEngine;

/// <summary>
/// A trap laid on a PvE field. After DelayTime it springs every CheckTime seconds, CheckCount
/// times, putting its buff (BuffID at level Lv) on each attacker (left side) standing on it; then
/// it rests ResurrectionTime seconds and arms again, ResurrectionCount times.
/// </summary>
public class TrapCollider : MonoBehaviour
{
    /// <summary>
    /// How far from the trap's centre (along x, same row) a unit counts as standing on it.
    /// </summary>
    public float Reach = 1f;

    private TrapConfigItem m_item;
    private float m_wait;
    private int m_checks;
    private int m_revives;

    public void Init(TrapConfigItem item)
    {
        m_item = item;
        if (item == null)
        {
            return;
        }
        m_wait = item.DelayTime;
        m_checks = item.CheckCount;
        m_revives = item.ResurrectionCount;
    }

    internal void Update()
    {
        if (m_item == null)
        {
            return;
        }
        BattleField battle = FindObjectOfType<BattleField>();
        if (battle == null || !battle.GameStart || battle.GameOver || battle.IsSkilling)
        {
            return;
        }
        m_wait -= Time.deltaTime;
        if (m_wait > 0)
        {
            return;
        }
        if (m_checks <= 0)
        {
            if (m_revives <= 0)
            {
                m_item = null;
                return;
            }
            m_revives--;
            m_checks = m_item.CheckCount;
            m_wait = m_item.ResurrectionTime;
            return;
        }
        m_checks--;
        m_wait = m_item.CheckTime;
        Spring(battle);
    }

    private void Spring(BattleField battle)
    {
        EffectManager manager = AppRoot.GetInstance<EffectManager>();
        int row = BattleNode.GetRow(transform.position.z);
        foreach (BattleNode node in battle.Nodes.ToArray())
        {
            if (node == null || !node.IsLeft || (int)node.Hp <= 0 || node.Row != row)
            {
                continue;
            }
            if (Mathf.Abs(node.transform.position.x - transform.position.x) <= Reach)
            {
                manager.BuffAdd(m_item.Lv, m_item.BuffID, node, true);
            }
        }
    }
}
