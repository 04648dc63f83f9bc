/*
 * Base for node states. Init must be called with the owning BattleNode as its first argument
 * before Node, Battle or MoveDir are used. MoveDir is +1 for left-side nodes and -1 otherwise.
 * Disabling the component stops all of its coroutines.
 */
using UnityEngine;

public abstract class BattleNodeAction : MonoBehaviour, IState
{
    public abstract bool IsPlaying
    {
        get;
    }

    protected bool Inited
    {
        get;
        private set;
    }
    public void Init(params object[] args)
    {
        // A first argument that is not a BattleNode leaves Node null, yet the state is still
        // marked inited.
        Node = args[0] as BattleNode;
        Inited = true;
    }
    protected BattleNode Node
    {
        get;
        private set;
    }

    public BattleField Battle
    {
        get
        {
            return Node.Battle as BattleField;
        }
    }
    public int MoveDir
    {
        get
        {
            return Node.IsLeft ? 1 : -1;
        }
    }

    internal  void OnDisable()
    {
        StopAllCoroutines();
    }

    public virtual void OnActive()
    {
        
    }

    public virtual void OnDective()
    {
    }
}
