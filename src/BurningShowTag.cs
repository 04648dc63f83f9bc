using System;
using System.Collections.Generic;
using SerData;

/// <summary>
/// The burning shop: forage held, refreshes done, entries on sale, entries bought, and after a
/// buy the bag entry bought.
/// </summary>
public class BurningShowTag : GameResponseBase
{
    public int forage;
    public int refreshCount;
    public Dictionary<string, ShopItems> shop;
    public List<string> buyItemList;
    public SerBagPropData bagItem;
}
