using UnityEngine;

/// <summary>
/// A state machine over the state components (T) on this object. InitStates hands each state
/// its Init arguments and turns every state off; SetState turns the current one off
/// (OnDective) and the new one on (OnActive).
/// </summary>
public class StateManagerScript<T> : MonoBehaviour where T : MonoBehaviour, IState
{
    public T CurState { get; private set; }

    protected void InitStates(params object[] args)
    {
        CurState = null;
        foreach (T state in GetComponents<T>())
        {
            state.Init(args);
            state.enabled = false;
        }
    }

    /// <summary>
    /// Makes state the current one; setting the current state again changes nothing.
    /// </summary>
    public T SetState(T state)
    {
        if (state == null || ReferenceEquals(state, CurState))
        {
            return state;
        }
        if (CurState != null)
        {
            CurState.OnDective();
            CurState.enabled = false;
        }
        CurState = state;
        state.enabled = true;
        state.OnActive();
        return state;
    }
}
