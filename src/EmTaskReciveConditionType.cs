/// <summary>
/// Conditions for taking a task.
/// </summary>
public enum EmTaskReciveConditionType
{
    None = 0,
    PlayerLevelBetween,
    BuildingLevelArrival,
    MapNodeCompleted,
    PropGet,
    InTime,
}
