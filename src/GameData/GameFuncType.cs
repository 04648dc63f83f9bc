namespace GameData
{
    /// <summary>
    /// Kinds of the server's recharge/business activities: the activity number ("type{N}" in
    /// LocalStoreData.SOperator) that the reward requests send; RewardInfo's rows pass theirs (15, 18, 17).
    /// </summary>
    public enum GameFuncType
    {
        RECHARGE_TEST_MONEY = 15,
        RECHARGE_TEST_SOULPRO = 18,
        RECHARGE_TEST_LEVELUP = 13,
        RECHARGE_TEST_FULLVIP7 = 17,
    }
}
