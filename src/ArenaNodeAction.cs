using UnityEngine;

/// <summary>
/// Base for an arena node's states; the arena counterpart of BattleNodeAction. Init must run
/// first, with args[0] as the owning ArenaNode, before Node, Battle or MoveDir can be used.
/// </summary>
public abstract class ArenaNodeAction : MonoBehaviour, IState
{
    public abstract bool IsPlaying { get; }

    protected bool Inited { get; private set; }

    protected ArenaNode Node { get; private set; }

    public void Init(params object[] args)
    {
        Node = args[0] as ArenaNode;
        Inited = true;
    }

    public ArenaField Battle
    {
        get { return Node.Battle; }
    }

    /// <summary>
    /// The left side moves toward +x and the right side toward -x.
    /// </summary>
    public int MoveDir
    {
        get { return Node.IsLeft ? 1 : -1; }
    }

    /// <summary>
    /// Disabling a state stops its coroutines.
    /// </summary>
    internal void OnDisable()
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
