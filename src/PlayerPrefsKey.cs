/// <summary>
/// Prefix of each local store's keys (StoreData.Prefix); the name is written into the key.
/// </summary>
public enum PlayerPrefsKey
{
    Game = 0,
    Account,
    Level,
    Building,
    Team,
    SoftBoot,
    Lottery,
    Sign,
    Date,
    Task,
    TaskEveryDay,
    League,
    OneClickSlider,
    Operator,
    Role,
    LBRanking,
    BookVip,
}
