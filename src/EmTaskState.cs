/// <summary>
/// Whether a task was taken.
/// </summary>
public enum EmTaskState
{
    UnRecive = 0,
    Recived = 1,
}
