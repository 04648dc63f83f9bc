using System;
using System.Collections.Generic;
using SerData;

/// <summary>
/// Items one sweep gave.
/// </summary>
public class ItemInfos
{
    public List<SerBagPropData> items;
    public List<int> itemsCount;
}
