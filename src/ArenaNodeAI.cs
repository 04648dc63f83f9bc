using UnityEngine;

/// <summary>
/// The state machine of an arena node. Arena fights replay the server's log, so the AI decides
/// nothing: ArenaField switches the states. An AI object that brings no states of its own gets
/// the standard set (idle, move, attack, skill, stop, death) when it wakes.
/// </summary>
public class ArenaNodeAI : StateManagerScript<ArenaNodeAction>
{
    internal void Awake()
    {
        if (GetComponents<ArenaNodeAction>().Length > 0)
        {
            return;
        }
        gameObject.AddComponent<ANoneAction>();
        gameObject.AddComponent<AMoveAction>();
        gameObject.AddComponent<AAttackAction>();
        gameObject.AddComponent<ASkillAction>();
        gameObject.AddComponent<AStopState>();
        gameObject.AddComponent<ADeathAction>();
    }

    public void Init(ArenaNode node)
    {
        InitStates(node);
    }
}
