using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An effect that lasts a while and acts in ticks: it turns active after fActiveTime, strikes at
/// most hitCount times fIntervalTime apart, each object it meets once a strike (LastingCheckHit ->
/// OnHit), and stops acting after fCloseATime (0 or less: no end). time is the seconds since
/// it began.
/// </summary>
public class LastingEffect : MonoBehaviour
{
    public float fActiveTime;
    public float fIntervalTime;
    public float fCloseATime;
    public int hitCount;

    public float time;
    public float intervalTime;
    public float nextTime;
    public bool isActive;
    private readonly List<GameObject> m_struck = new List<GameObject>();

    public void SetLastingData(int count, float activeTime, float interval, float closeTime)
    {
        hitCount = count;
        fActiveTime = activeTime;
        fIntervalTime = interval;
        fCloseATime = closeTime;
        time = 0;
        intervalTime = 0;
        nextTime = 0;
        isActive = false;
    }

    protected virtual void Update()
    {
        time += Time.deltaTime;
        isActive = time >= fActiveTime && (fCloseATime <= 0 || time <= fCloseATime);
    }

    /// <summary>
    /// Acts on go when the effect is active and go is not yet struck by the current strike; once
    /// the interval since the last strike has passed, a new one begins while hits are left.
    /// </summary>
    public void LastingCheckHit(GameObject go)
    {
        if (!isActive || go == null)
        {
            return;
        }
        if (time >= nextTime)
        {
            if (hitCount <= 0)
            {
                return;
            }
            intervalTime = time;
            nextTime = time + fIntervalTime;
            hitCount--;
            m_struck.Clear();
        }
        if (m_struck.Contains(go))
        {
            return;
        }
        m_struck.Add(go);
        OnHit(go);
    }

    protected virtual void OnHit(GameObject go)
    {
    }
}
