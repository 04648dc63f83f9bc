/// <summary>
/// Keys of the daily counters that CacheData.Num_add counts up (NumType.Sweep is 10).
/// </summary>
public enum ConsumeNum_Enum
{
    buyEnergy = 1,
}
