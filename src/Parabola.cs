using UnityEngine;

/// <summary>
/// A projectile thrown in an arc: it covers the ground distance at Speed while G pulls it back
/// down, so it lands on the destination.
/// </summary>
public class Parabola : MoveWay
{
    public float Speed = 1f;
    public float G = 1f;

    private bool m_started;
    private Vector3 m_from;
    private float m_duration;
    private float m_time;

    protected override bool Step(float deltaTime)
    {
        Vector3 to = Destination;
        if (!m_started)
        {
            m_started = true;
            m_from = transform.position;
            m_duration = Mathf.Max(0.05f, Vector3.Distance(m_from, to) / Mathf.Max(0.01f, Speed));
        }
        m_time = Mathf.Min(m_time + deltaTime, m_duration);
        float t = m_time / m_duration;
        Vector3 pos = Vector3.Lerp(m_from, to, t);
        // Height of a throw that starts and lands at the same level: g/2 * t * (T - t).
        pos.y += 0.5f * G * m_time * (m_duration - m_time);
        transform.position = pos;
        return m_time >= m_duration;
    }
}
