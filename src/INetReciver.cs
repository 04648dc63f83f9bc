/// <summary>
/// The owner of a request callback that handles the request's error state itself.
/// </summary>
public interface INetReciver
{
    void OnNetRevierError(GameResponseBase response);
}
