using System;
using GameData;

/// <summary>
/// One button of an item tip: its caption and what pressing it does with the item. A plain
/// ViewBtn hands the item to CallBack; the subclasses send a request for it.
/// </summary>
public class ViewBtn
{
    public string BtnName = string.Empty;

    public Action<IProp> CallBack;

    /// <summary>
    /// Acts on count of prop (count is above 1 only after a bulk choice).
    /// </summary>
    public virtual void DealProp(IProp prop, int count)
    {
        if (CallBack != null)
        {
            CallBack(prop);
        }
    }

    /// <summary>
    /// The bag index of prop, or -1 when it is not a bag item.
    /// </summary>
    protected static int BagIndex(IProp prop)
    {
        var bag = prop as BagPropData;
        return bag != null ? bag.Index : -1;
    }

    /// <summary>
    /// Posts api for prop and count to the server; onReply gets the reply when it succeeds.
    /// </summary>
    protected static void Send<T>(string api, IProp prop, int count, Action<T> onReply) where T : GameResponseBase
    {
        var net = AppRoot.GetInstance<NetworkManager>();
        net.StartCoroutine(net.Post<T>(api, onReply, "b_index", BagIndex(prop), "item_id", prop.RealID, "count", count));
    }
}
