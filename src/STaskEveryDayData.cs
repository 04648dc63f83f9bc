/// <summary>
/// The player's local store for daily tasks.
/// </summary>
public class STaskEveryDayData : PlayerStoreData
{
    public STaskEveryDayData(string account, string server)
        : base(account, server)
    {
    }

    protected override PlayerPrefsKey Prefix
    {
        get { return PlayerPrefsKey.TaskEveryDay; }
    }
}
