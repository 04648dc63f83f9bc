/// <summary>
/// Task kinds.
/// </summary>
public enum EmTaskType
{
    Main = 0,
    Day = 1,
}
