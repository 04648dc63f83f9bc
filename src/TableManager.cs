using UnityEngine;

/// <summary>
/// The prize wheel (转盘, "Zp"): gold mode or ingot mode, and the prize pool of the wheel type
/// last asked for (5 gold, 6 ingot). The wheel's own screen and server request are not part of
/// this client's code; the manager keeps the state they read.
/// </summary>
public class TableManager : MonoBehaviour
{
    /// <summary>
    /// True for the gold wheel, false for the ingot wheel.
    /// </summary>
    public bool IsGoldMod = true;

    /// <summary>
    /// The wheel type whose prize pool is wanted.
    /// </summary>
    public int PoolType { get; private set; }

    /// <summary>
    /// True when the pool must be asked for again before the wheel shows it.
    /// </summary>
    public bool NeedRefresh { get; private set; }

    /// <summary>
    /// How many times the wheel data was asked for.
    /// </summary>
    public int Requests { get; private set; }

    public void GetRefreshPriceZp(int type, bool refresh)
    {
        PoolType = type;
        NeedRefresh = NeedRefresh || refresh;
    }

    public void GetZPData()
    {
        Requests++;
        NeedRefresh = false;
        Debug.Log(string.Format("Wheel data asked: {0} wheel, pool {1}", IsGoldMod ? "gold" : "ingot", PoolType));
    }
}
