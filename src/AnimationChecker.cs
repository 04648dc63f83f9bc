using UnityEngine;

/// <summary>
/// Sits on a battle node's model and forwards the frame events of its clips (the hit frame of an
/// attack) to Reciver, the node's AI object, as OnFrameEvent. A clip that is missing (placeholder
/// model) has no events, so the checker raises the hit frame itself when an attack starts
/// without a clip to play.
/// </summary>
public class AnimationChecker : MonoBehaviour
{
    public GameObject Reciver;

    private BattleNode m_node;
    private ArenaNode m_arenaNode;
    private bool m_fired;

    /// <summary>
    /// Called by the clip's animation event.
    /// </summary>
    public void OnFrameEvent(int evttype)
    {
        if (Reciver != null)
        {
            Reciver.SendMessage("OnFrameEvent", evttype, SendMessageOptions.DontRequireReceiver);
        }
    }

    internal void Update()
    {
        bool atking;
        float aniTime;
        if (!Attacking(out atking, out aniTime))
        {
            return;
        }
        if (!atking)
        {
            m_fired = false;
            return;
        }
        if (m_fired)
        {
            return;
        }
        m_fired = true;
        // A clip with events fires them itself; only a missing clip needs the stand-in event.
        if (aniTime <= 0)
        {
            OnFrameEvent(0);
        }
    }

    /// <summary>
    /// Whether the node this checker belongs to (battle or arena) is in an attack, and how long
    /// its attack clip lasts. False when it belongs to no node.
    /// </summary>
    private bool Attacking(out bool atking, out float aniTime)
    {
        atking = false;
        aniTime = 0;
        if (m_node == null && m_arenaNode == null)
        {
            m_node = GetComponentInParent<BattleNode>();
            m_arenaNode = GetComponentInParent<ArenaNode>();
        }
        if (m_node != null)
        {
            if (m_node.OriData == null)
            {
                // Not set up yet: it has no states to look at.
                return true;
            }
            var atk = m_node.CurState as AttackAction;
            atking = atk != null && atk.IsPlaying;
            aniTime = m_node.CurAniTime;
            return true;
        }
        if (m_arenaNode != null)
        {
            if (Reciver == null)
            {
                var ai = m_arenaNode.GetComponentInChildren<ArenaNodeAI>();
                Reciver = ai != null ? ai.gameObject : null;
            }
            var atk = m_arenaNode.CurState as AAttackAction;
            atking = atk != null && atk.IsPlaying;
            aniTime = m_arenaNode.CurAniTime;
            return true;
        }
        return false;
    }
}
