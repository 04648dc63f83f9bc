using System;
using System.Collections.Generic;
using SerData;

/// <summary>
/// Reply to opening a box: the bag entries it changed.
/// </summary>
public class BoxItemsRes : GameResponseBase
{
    public List<SerBagPropData> bagItems;
}
