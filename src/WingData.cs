using System.Collections.Generic;
using LitJson;
using UnityEngine;
using JetBrains.Annotations;
using SerData;

// ----------------------------------------------
// Begin 羽翼响应类
// ----------------------------------------------
public class WingRes : GameResponseBase
{
    /// <summary>
    /// 背包物品位置
    /// </summary>
    public int b_index;
    /// <summary>
    /// 使用物品
    /// </summary>
    [CanBeNull]
    public SerBagPropData useItem;
    /// <summary>
    /// 背包物品
    /// </summary>
    [CanBeNull]
    public SerBagPropData bagItem;
    /// <summary>
    /// 武将信息
    /// </summary>
    [CanBeNull]
    public SerRedHeroData general;
}
/// <summary>
/// Both members may be null; check each before use.
/// </summary>
public class WingEquipOnRes : GameResponseBase
{
    /// <summary>
    /// 装备物品
    /// </summary>
    [CanBeNull]
    public SerBagPropData useItem;
    /// <summary>
    /// 武将信息
    /// </summary>
    [CanBeNull]
    public SerRedHeroData general;
}
public class WingEquipOffRes : GameResponseBase
{
    /// <summary>
    /// 卸下的物品
    /// </summary>
    [CanBeNull]
    public SerBagPropData bagItem;
    /// <summary>
    /// 武将信息
    /// </summary>
    [CanBeNull]
    public SerRedHeroData general;
}
/// <summary>
/// Read suc first. By its own notes, newItem is null on failure and consume is 0 when ingots are
/// spent instead of silver.
/// </summary>
public class WingComposeRes : GameResponseBase
{
    public string consume_type;
    /// <summary>
    /// 银币消耗(如果消耗元宝那么此项为0)
    /// </summary>
    public int consume;
    /// <summary>
    /// 所消耗的背包物品
    /// </summary>
    public Dictionary<string, Items28> consume_items;
    /// <summary>
    /// 是否合成成功
    /// </summary>
    public bool suc;
    /// <summary>
    /// 武将信息
    /// </summary>
    public SerRedHeroData general;
    /// <summary>
    /// 新合成的羽翼(如果失败则为null)
    /// </summary>
    public Items28 newItem;
}
public class WingResolveRes : GameResponseBase
{
    public int index;

    public int consume_gold;

    /// <summary>
    /// Starts as an empty list, so it is not null unless the reply sets null. items has no default
    /// and can be null.
    /// </summary>
    public List<BagItemSata> bagItems = new List<BagItemSata>();

    public List<SerBagPropData> items { get; set; }
}
/// <summary>
/// Plain record for one bag slot. Every member defaults to 0 when omitted.
/// </summary>
public class BagItemSata
{
    /// <summary>
    /// 背包里最低积分栏
    /// </summary>
    public int b_index;
    /// <summary>
    /// 物品id
    /// </summary>
    public int item_id;
    /// <summary>
    /// 物品数量
    /// </summary>
    public int item_count;
    /// <summary>
    /// 物品类型
    /// </summary>
    public int item_type;
    public int real_id;
}
// ----------------------------------------------
// End 羽翼响应类
// ----------------------------------------------
