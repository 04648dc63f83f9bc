using UnityEngine;

/// <summary>
/// Sits on the battle root and measures the frame rate while the battle runs; the after-battle
/// security record reports the average.
/// </summary>
public class BattleFPS : MonoBehaviour
{
    private int m_frames;
    private float m_time;

    internal void Update()
    {
        if (Time.deltaTime <= 0)
        {
            return;
        }
        m_frames++;
        m_time += Time.deltaTime;
    }

    /// <summary>
    /// Frames per second averaged over the battle so far; 0 before the first frame.
    /// </summary>
    public int GetAverageFPS()
    {
        if (m_time <= 0)
        {
            return 0;
        }
        return Mathf.RoundToInt(m_frames / m_time);
    }
}
