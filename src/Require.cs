/// <summary>
/// Holds the settings of one request: its form, callback name and receiving GameObject, slice flag,
/// error callback name and timeout, which defaults to 60. GetObject maps a JSON reply to T with
/// LitJson, and ReciveType reads the first generic argument of the runtime type through reflection.
/// </summary>
public class Require<T> : IRequire
{
    public Require(IWWWExtraForm www, string callBack, UnityEngine.GameObject reciver,
        bool slice, string onError = null, float timeout = 60)
    {
        OnErrorCallBack = onError;
        Form = www;
        CallBack = callBack;
        Reciver = reciver;
        Slice = slice;
        TimeOut = timeout;
    }

    public IWWWExtraForm Form { get; private set; }

    public string CallBack { get; private set; }

    public UnityEngine.GameObject Reciver { get; private set; }

    public virtual object GetObject(string json)
    {
        var o = LitJson.JsonMapper.ToObject<T>(json, true);
        return o;
    }

    public bool Slice { get; private set; }

    public float TimeOut { get; private set; }

    public string OnErrorCallBack { get; private set; }

    public System.Type ReciveType
    {
        get
        {
            return this.GetType().GetGenericArguments()[0];
        }
    }

    public bool IsDone { get; set; }
}
