using System.Collections.Generic;

/// <summary>
/// Arena log "atk": [ "atk", attRole, hurtRole, hurtHp, attEngry, isDead ]. hurtHp 0 is a miss.
/// </summary>
public class NomalAttack : ArenaLogEntry
{
    public string hurtRole;
    public int hurtHp;
    public int attEngry;
    public bool isDead;

    public NomalAttack(List<object> item) : base(item)
    {
        hurtRole = Text(item, 2);
        hurtHp = Int(item, 3);
        attEngry = Int(item, 4);
        isDead = Bool(item, 5);
    }
}
