using System;
using GameData;

/// <summary>
/// "Sell": sells the item back to the shop; the reply tells how many went and for how much gold.
/// </summary>
public class ViewBtnSell : ViewBtn
{
    private readonly Action<SellRes> m_onSold;

    public ViewBtnSell(Action<SellRes> onSold)
    {
        m_onSold = onSold;
        BtnName = LocalizationManager.Instance.GATData.Get("ViewBtnSell.cs_0");
    }

    public override void DealProp(IProp prop, int count)
    {
        Send<SellRes>("SellProp", prop, count, m_onSold);
    }
}
