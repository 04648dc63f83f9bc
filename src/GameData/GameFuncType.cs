namespace GameData
{
    /// <summary>
    /// Kinds of the server's recharge/business activities (the "type" a reply names). RewardInfo
    /// shows header TypeN for value N.
    /// </summary>
    public enum GameFuncType
    {
        RECHARGE_TEST_MONEY = 1,
        RECHARGE_TEST_SOULPRO = 2,
        RECHARGE_TEST_LEVELUP = 3,
        RECHARGE_TEST_FULLVIP7 = 5,
    }
}
