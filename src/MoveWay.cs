using UnityEngine;

/// <summary>
/// Flies a projectile to Target (followed while it lives) or else to TargetPos. Subclasses give
/// the path. On arrival the projectile meets the target's collider (OnTriggerEnter to its own
/// components, as the physics contact would); with nothing left to hit it is removed.
/// </summary>
public abstract class MoveWay : MonoBehaviour
{
    public Transform Target;
    public Vector3 TargetPos;

    /// <summary>
    /// Distance at which the projectile counts as arrived.
    /// </summary>
    public float HitRange = 0.5f;

    private bool m_arrived;

    protected Vector3 Destination
    {
        get { return Target != null ? Target.position : TargetPos; }
    }

    /// <summary>
    /// Moves the projectile one frame along its path; true when it has reached the destination.
    /// </summary>
    protected abstract bool Step(float deltaTime);

    internal void Update()
    {
        if (m_arrived)
        {
            return;
        }
        if (!Step(Time.deltaTime))
        {
            return;
        }
        m_arrived = true;
        Collider hit = Target != null ? Target.GetComponent<Collider>() : null;
        if (hit != null)
        {
            SendMessage("OnTriggerEnter", hit, SendMessageOptions.DontRequireReceiver);
        }
        Destroy(gameObject, 0.1f);
    }
}
