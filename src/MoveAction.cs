/*
 * Walking state. Each frame after Init it asks CanMove and, if allowed, translates the node along
 * MoveDir at MoveSpeed. CanMove needs a started battle, positive speed, and nothing blocking the
 * raycast ahead. An enemy block, a same-row node that can't be passed through, a node named
 * rightwall, or any enemy node all block it.
 */
using UnityEngine;

[AddComponentMenu("SGZ/Battle/MoveAction/MoveAction")]
public class MoveAction : BattleNodeAction
{
    private bool m_actived;
    private bool m_moveable;

    private SkinnedMeshRenderer m_rds;
    private BattleNode m_target;

    /// <summary>
    /// The first assignment after each activation always plays move or idle; later ones play an
    /// animation only when the value changes.
    /// </summary>
    bool Moveable
    {
        get
        {
            return m_moveable;
        }
        set
        {
            if (!m_actived)
            {
                m_actived = true;
                m_moveable = value;
                if (value)
                {
                    Node.PlayMoveAni();
                }
                else
                {
                    Node.PlayIdleAni();
                }
                return;
            }

            if( m_moveable==value){  
                return;
            }
            m_moveable = value;
            if (value)
            {
                Node.PlayMoveAni();
            }
            else
            {
                Node.PlayIdleAni();
            }
        }
    }
    void Start()
    {
    }
    public override bool IsPlaying
    {
        get
        {
            return false;
        }
    }

    public override void OnActive()
    {
        base.OnActive();
        Moveable = true;
    }

    /// <summary>
    /// Clearing this forces the next activation to replay an animation even if moveability is
    /// unchanged.
    /// </summary>
    public override void OnDective()
    {
        m_actived = false;
    }
    protected virtual bool CanMove()
    {
        if (Battle == null || !Battle.GameStart)
        {
            return false;
        }
        if (Node.MoveSpeed <= 0)
        {
            return false;
        }
        // The ray is shorter while walking (0.8) than when stopped (1.0): a node stops 0.8 from a
        // blocker and needs more than 1.0 of clearance to start again, so it does not flicker
        // between walk and idle.
        RaycastHit[] hits = Physics.RaycastAll(base.transform.position, new Vector3(MoveDir, 0, 0), Gap);
        if (hits != null && hits.Length > 0)
        {
            foreach (RaycastHit hit in hits)
            {
                BattleNodeBlock nb = hit.collider.GetComponent<BattleNodeBlock>();
                if (nb != null)
                {
                    // Blocks from the other side stop movement; the node's own side's blocks are
                    // passed.
                    if (nb.Side!=Node.Side)
                    {
                        return false;
                    }
                }

                BattleNode otherNode = hit.collider.GetComponent<BattleNode>();
                if (otherNode == null)  
                {
                    continue;
                }
                // Any enemy node in range stops movement, whatever its row.
                if ((otherNode.Row == Node.Row && !otherNode.CanThrough) || otherNode.name == "rightwall" || otherNode.Side != Node.Side)
                {
                    return false;
                }
            }
        }
        return true;
    }
    private float Gap
    {
        get
        {
            return m_moveable ? 0.8f : 1.0f;
        }
    }
    // Update is called once per frame
    void Update()
    {
       
        // Without Init, Node is unset.
        if( !Inited ){
            return;
        }
        Moveable = CanMove();
        //位移
        if (Moveable)
        {
            Node.transform.Translate(Time.deltaTime * Node.MoveSpeed * MoveDir, 0, 0);
        }
    }
}
