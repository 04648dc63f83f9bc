/*
 * VIP shop responses: the shop entries with prices, limits and first-purchase bonuses, a string
 * map of first-purchase info, and the ids already fetched.
 */
using System;
using System.Collections.Generic;
using SerData;

[Serializable]
public class VipRes:GameResponseBase
{
    public VipRes()
    {

    }

    public List<ShopInfo> info { get; set; }

    public Dictionary<string,string> melvofen_first { get; set; }
}

/// <summary>
/// icon and quality are ints while shop_id is a string; goldb2_gift and goldb2_first are separate
/// bonus amounts.
/// </summary>
[Serializable]
public class ShopInfo
{
    public ShopInfo()
    {
    }

    public int id { get; set; }

    public int type { get; set; }

    public string shop_id { get; set; }

    public string name { get; set; }

    public int icon { get; set; }

    public int quality { get; set; }

    public int shop_type { get; set; }

    public int goldb2 { get; set; }

    public int rmb { get; set; }

    public string des { get; set; }

    public string des_first { get; set; }

    public int buy_count_limit { get; set; }

    public int is_hot { get; set; }

    public int goldb2_gift { get; set; }

    public int goldb2_first { get; set; }
}

[Serializable]
public class FetchedInfo : GameResponseBase
{
    public FetchedInfo()
    {

    }

    public List<int> fetched { get; set; }
}
