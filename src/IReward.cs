using System.Collections.Generic;

/// <summary>
/// A battle reply carrying bag entries.
/// </summary>
public interface IReward
{
    List<SerData.SerBagPropData> items { get; }
}
