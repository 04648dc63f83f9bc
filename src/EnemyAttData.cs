/// <summary>
/// The enemy side's attack statistics in the after-battle record: normal attacks and the two
/// skill kinds, with hit/miss counts and damage ranges. The second skill's counts and both skills'
/// hit-count ranges are kept as the text they are sent as.
/// </summary>
public class EnemyAttData
{
    public int EnemyAttackCount;
    public int EnemyAttackHitCount;
    public int EnemyAttackMissCount;
    public int EnemyDamageMax;
    public int EnemyDamageMin;
    public int EnemySkillCount1;
    public string EnemySkillCount2;
    public int EnemySkillHitCount1;
    public string EnemySkillHitCount2;
    public int EnemySkillMissCount1;
    public string EnemySkillMissCount2;
    public int EnemySkillDamageMax1;
    public int EnemySkillDamageMax2;
    public int EnemySkillDamageMin1;
    public int EnemySkillDamageMin2;
    public string EnemySkillDamageCountMax1;
    public string EnemySkillDamageCountMax2;
    public string EnemySkillDamageCountMin1;
    public string EnemySkillDamageCountMin2;
}
