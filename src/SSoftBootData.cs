/// <summary>
/// Which soft guide hints (keys such as "SoftBoot_skill") this player has already seen; GetInt,
/// HasKey and SetInt come from StoreData.
/// </summary>
public class SSoftBootData : PlayerStoreData
{
    public SSoftBootData(string account, string server)
        : base(account, server)
    {
    }

    protected override PlayerPrefsKey Prefix
    {
        get { return PlayerPrefsKey.SoftBoot; }
    }
}
