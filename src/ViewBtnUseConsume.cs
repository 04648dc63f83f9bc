using System;
using GameData;

/// <summary>
/// "Use" for a consumable (energy, food, gold, exp ...); the reply tells the effect and how many
/// were used.
/// </summary>
public class ViewBtnUseConsume : ViewBtn
{
    private readonly Action<BagConsumUseRes> m_onUsed;

    public ViewBtnUseConsume(Action<BagConsumUseRes> onUsed)
    {
        m_onUsed = onUsed;
        BtnName = LocalizationManager.Instance.GATData.Get("ViewBtnUseConsume.cs_0");
    }

    public override void DealProp(IProp prop, int count)
    {
        Send<BagConsumUseRes>("UseConsume", prop, count, m_onUsed);
    }
}
