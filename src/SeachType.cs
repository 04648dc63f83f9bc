/// <summary>
/// How a skill looks for targets, the SeachType column of SkillData (1 = enemy, the AI's default).
/// </summary>
public enum SeachType
{
    Owner = 0,
    Enemy = 1,
    SelfFloor = 2,
    EnemyHp = 3,
    FriendHp = 4,
}
