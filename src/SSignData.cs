/// <summary>
/// The player's local sign-in store.
/// </summary>
public class SSignData : PlayerStoreData
{
    public SSignData(string account, string server)
        : base(account, server)
    {
    }

    protected override PlayerPrefsKey Prefix
    {
        get { return PlayerPrefsKey.Sign; }
    }
}
