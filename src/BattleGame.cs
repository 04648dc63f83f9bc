using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of a battle level: the field's x bounds, the start/over flags and the list of live nodes.
/// Nodes leave the list through DelNode when their death finishes.
/// </summary>
public class BattleGame : MonoBehaviour
{
    public float Xmin = -30f;
    public float Xmax = 30f;

    private readonly List<BattleNode> m_nodes = new List<BattleNode>();

    public bool GameStart { get; protected set; }
    public bool GameOver { get; protected set; }

    /// <summary>
    /// Every node still on the field, both sides.
    /// </summary>
    public List<BattleNode> Nodes
    {
        get { return m_nodes; }
    }

    protected void AddNode(BattleNode node)
    {
        if (node != null && !m_nodes.Contains(node))
        {
            m_nodes.Add(node);
        }
    }

    /// <summary>
    /// Takes a dead node off the field: it leaves the node list and its object is destroyed.
    /// </summary>
    public virtual void DelNode(BattleNode node)
    {
        if (node == null)
        {
            return;
        }
        m_nodes.Remove(node);
        OnNodeRemoved(node);
        Destroy(node.gameObject);
    }

    protected virtual void OnNodeRemoved(BattleNode node)
    {
    }
}
