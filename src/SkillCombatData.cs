/// <summary>
/// One fighter's skill statistics for the after-battle record: casts, hits, misses, crits and the
/// damage range and total. Max/min pairs use 0 for "not set".
/// </summary>
public class SkillCombatData
{
    public int SkillCount;
    public int SkillHitCount;
    public int SkillMiss;
    public int SkillCrit;
    public int SkillDmgMax;
    public int SkillDmgMin;
    public int SkillDmgTotal;
    public int SkillHitMax;
    public int SkillHitMin;
}
