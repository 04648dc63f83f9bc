/// <summary>
/// Listener of chat socket frames (NetworkManager.AddListenner).
/// </summary>
public interface IReciver
{
    void OnReciveMsg(NetMsg msg);
}
