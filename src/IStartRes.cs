/// <summary>
/// What a battle hands out while it runs: Gold to be split over Count dropped items.
/// </summary>
public interface IStartRes
{
    int Gold { get; }
    int Count { get; }
}
