/// <summary>
/// Battle states.
/// </summary>
public enum EmState
{
    Prepare = 0,
}
