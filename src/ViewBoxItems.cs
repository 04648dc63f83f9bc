using System;
using GameData;

/// <summary>
/// "Open" for a treasure box, which also uses up one of its keys; the reply lists what was in
/// the box.
/// </summary>
public class ViewBoxItems : ViewBtn
{
    private readonly Action<BoxItemsRes> m_onOpened;

    public ViewBoxItems(Action<BoxItemsRes> onOpened)
    {
        m_onOpened = onOpened;
        BtnName = LocalizationManager.Instance.GATData.Get("ViewBoxItems.cs_0");
    }

    public override void DealProp(IProp prop, int count)
    {
        Send<BoxItemsRes>("OpenBox", prop, count, m_onOpened);
    }
}
