using UnityEngine;

/// <summary>
/// A figure walking the town's waypoints: from its start point to a random linked point at Speed,
/// standing a while at stay points, playing run or idle. A point without links sends it back the
/// way it came.
/// </summary>
public class HeroSimpleAI : MonoBehaviour
{
    public float Speed = 1.5f;

    private WaypointData m_from;
    private WaypointData m_to;
    private float m_stay;
    private Animation m_ani;

    public void MoveStart(WaypointData start)
    {
        if (start == null)
        {
            return;
        }
        transform.position = start.transform.position;
        m_from = start;
        m_to = Next(start, null);
        m_stay = 0;
        Play("run11");
    }

    private static WaypointData Next(WaypointData at, WaypointData from)
    {
        if (at.Links == null || at.Links.Count == 0)
        {
            return from;
        }
        return at.Links[Random.Range(0, at.Links.Count)];
    }

    internal void Update()
    {
        if (m_to == null)
        {
            return;
        }
        if (m_stay > 0)
        {
            m_stay -= Time.deltaTime;
            if (m_stay <= 0)
            {
                Play("run11");
            }
            return;
        }
        Vector3 way = m_to.transform.position - transform.position;
        float step = Speed * Time.deltaTime;
        if (way.magnitude > step)
        {
            transform.position += way.normalized * step;
            return;
        }
        transform.position = m_to.transform.position;
        WaypointData at = m_to;
        m_to = Next(at, m_from);
        m_from = at;
        if (at.IsStay)
        {
            m_stay = at.StayTime;
            Play("idle11");
        }
    }

    private void Play(string clip)
    {
        if (m_ani == null)
        {
            m_ani = GetComponentInChildren<Animation>();
        }
        if (m_ani != null && m_ani.GetClip(clip) != null)
        {
            m_ani.Play(clip);
        }
    }
}
