using SerData;
using UnityEngine;

/// <summary>
/// The prize wheel (转盘, "Zp"): gold mode or ingot mode. It asks the server for the wheel's data
/// (GetZPData: spins and free times of both wheels) and for the price count of a wheel type
/// (GetRefreshPriceZp: 5 gold, 6 ingot), and keeps what comes back. The wheel's own screen is not
/// part of this client's code.
/// </summary>
public class TableManager : MonoBehaviour
{
    /// <summary>
    /// True for the gold wheel, false for the ingot wheel.
    /// </summary>
    public bool IsGoldMod = true;

    /// <summary>
    /// The wheel data of the last GetZPData reply; null before it.
    /// </summary>
    public ZpData Data { get; private set; }

    /// <summary>
    /// The price count of the last GetRefreshPriceZp reply.
    /// </summary>
    public int PriceCount { get; private set; }

    public void GetRefreshPriceZp(int type, bool refresh)
    {
        NetworkManager net = AppRoot.GetInstance<NetworkManager>();
        StartCoroutine(net.Post<ZpPriceCount>("GetRefreshPriceZp", res => PriceCount = res.count,
            "type", type, "refresh", refresh ? 1 : 0));
    }

    public void GetZPData()
    {
        NetworkManager net = AppRoot.GetInstance<NetworkManager>();
        StartCoroutine(net.Post<ZpData>("GetZPData", res => Data = res));
    }
}
