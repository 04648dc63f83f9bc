/// <summary>
/// A queued request: the form to send, who receives the reply (method CallBack on Reciver, or
/// OnErrorCallBack on failure), its timeout, and how the JSON reply becomes an object.
/// </summary>
public interface IRequire
{
    IWWWExtraForm Form { get; }
    string CallBack { get; }
    UnityEngine.GameObject Reciver { get; }
    bool Slice { get; }
    float TimeOut { get; }
    string OnErrorCallBack { get; }
    System.Type ReciveType { get; }
    bool IsDone { get; set; }
    object GetObject(string json);
}
