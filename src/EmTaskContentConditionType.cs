/// <summary>
/// Conditions for completing a task.
/// </summary>
public enum EmTaskContentConditionType
{
    None = 0,
    PlayerLevelArrival,
    BuildingLevelArrival,
    MapNodeCompleted,
    PropGet,
}
