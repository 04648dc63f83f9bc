using System.Collections.Generic;

/// <summary>
/// A reward shown by GetManyItem.
/// </summary>
public interface IItemGetable
{
    List<SerData.SerBagPropData> BagItems { get; }
    List<int> ItemCounts { get; }
    int Gold { get; }
    int Food { get; }
    int Ingot { get; }
    int vipGold { get; }
}
