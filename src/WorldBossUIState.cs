/// <summary>
/// States of the world boss screen.
/// </summary>
public enum WorldBossUIState
{
    Defont = 0,
    BossCome,
    BossComfirm,
    PreFight,
    Fighting,
    BossLeave,
    BossRule,
}
