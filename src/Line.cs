using UnityEngine;

/// <summary>
/// A projectile flying straight at Speed (units per second) after waiting Delay seconds.
/// </summary>
public class Line : MoveWay
{
    public float Speed = 1f;
    public float Delay;

    private float m_waited;

    protected override bool Step(float deltaTime)
    {
        if (m_waited < Delay)
        {
            m_waited += deltaTime;
            return false;
        }
        Vector3 to = Destination;
        to.y = transform.position.y;
        Vector3 way = to - transform.position;
        float step = Speed * deltaTime;
        transform.position = way.magnitude <= step ? to : transform.position + way.normalized * step;
        return Vector3.Distance(transform.position, to) <= HitRange;
    }
}
