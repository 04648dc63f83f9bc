/// <summary>
/// Buff kinds, the BuffType column of BuffData.
/// </summary>
public enum EmBuffType
{
    NoDebuff = 0,
    SuckBlood,
    ReduceDmg,
    PlusDmg,
    ReboundDmg,
    ReduceSkillDmg,
    PlusSkillDmg,
    DodgePro,
    CriPro,
    HitPro,
    PlusCriDmg,
    AttBuffSelf,
    AttBuffOther,
    NoDef,
}
