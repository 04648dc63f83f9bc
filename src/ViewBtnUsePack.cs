using System;
using GameData;

/// <summary>
/// "Open" for a gift pack; the reply lists the items that came out of it.
/// </summary>
public class ViewBtnUsePack : ViewBtn
{
    private readonly Action<BagPackUseRes> m_onUsed;

    public ViewBtnUsePack(Action<BagPackUseRes> onUsed)
    {
        m_onUsed = onUsed;
        BtnName = LocalizationManager.Instance.GATData.Get("ViewBtnUsePack.cs_0");
    }

    public override void DealProp(IProp prop, int count)
    {
        Send<BagPackUseRes>("UsePack", prop, count, m_onUsed);
    }
}
