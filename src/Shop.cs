using System;
using System.Collections.Generic;
using SerData;

/// <summary>
/// The arena shop: its entries, the entries already bought, refreshes done, and after a buy the
/// bag entry bought.
/// </summary>
public class Shop : GameResponseBase
{
    public List<Ashop> shopList;
    public List<string> hasBuyKey;
    public string refreshTimes = "0";
    public SerBagPropData item;
}
