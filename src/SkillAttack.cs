using System.Collections.Generic;

/// <summary>
/// Arena log "sSk" / "bSk": [ kind, attRole, skillID, attEngry, [[hurtRole, hurtHp, isDead], ...] ].
/// </summary>
public class SkillAttack : ArenaLogEntry
{
    public int skillID;
    public int attEngry;
    public List<Hurt> skillHurtLst;

    public SkillAttack(List<object> item) : base(item)
    {
        skillID = Int(item, 2);
        attEngry = Int(item, 3);
        skillHurtLst = Hurts(item, 4);
    }
}
