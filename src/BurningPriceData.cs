using System;
using System.Collections.Generic;
using SerData;

/// <summary>
/// Reply to fetching a burning box.
/// </summary>
public class BurningPriceData : GameResponseBase
{
    public int index;
    public List<SerBagPropData> items;
    public List<int> itemsCount;
}
