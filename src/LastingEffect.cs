using UnityEngine;

/// <summary>
/// An effect that lasts a while and acts in ticks: it turns active after fActiveTime, acts at most
/// hitCount times fIntervalTime apart (LastingCheckHit -> DoSomething), and stops acting after
/// fCloseATime (0 or less: no end). time is the seconds since it began.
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
    /// Acts on go when the effect is active, has hits left and the interval since the last hit
    /// has passed.
    /// </summary>
    public void LastingCheckHit(GameObject go)
    {
        if (!isActive || hitCount <= 0 || go == null)
        {
            return;
        }
        if (intervalTime != 0 && time < nextTime)
        {
            return;
        }
        intervalTime = time;
        nextTime = time + fIntervalTime;
        hitCount--;
        DoSomething(go);
    }

    protected virtual void DoSomething(GameObject go)
    {
    }
}
