/*
 * Declares one serializable response type for a VIP reward with no logic: currencies, a list of
 * granted bag items, an int list beside it and one hero record.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using LitJson;
using Object = UnityEngine.Object;

#region 响应结构
[Serializable]
public class FetchVipLevelReward : GameResponseBase
{
    /// <summary>
    /// 元宝2
    /// </summary>
    public int goldb2 { get; set; }
    public int gold { get; set; }
    public int wine { get; set; }
    public List<SerData.SerBagPropData> items { get; set; }
    public List<int> itemCounts { get; set; }
    public SerData.SerRedHeroData general { get; set; }
}
#endregion
