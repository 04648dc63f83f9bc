/// <summary>
/// One hero as listed in the pre-battle security record: id, level, power, hp, attack,
/// "def,dge,crit,hit", skill ids and skill levels, all as text.
/// </summary>
public class HeroDataSecurity
{
    public string SvrUserCardId;
    public string SvrUserCardLevel;
    public string SvrUserCardBattlePoint;
    public string SvrUserCardHp;
    public string SvrUserCardAttack;
    public string SvrUserCardInfo;
    public string SvrUserCardSkill;
    public string SvrUserCardSkillLevel;
}
