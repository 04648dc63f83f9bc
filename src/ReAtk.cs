using System.Collections.Generic;

/// <summary>
/// Arena log "reAtk": [ "reAtk", attRole, hurtRole, hurtHp ]: damage reflected back at an attacker.
/// </summary>
public class ReAtk : ArenaLogEntry
{
    public string hurtRole;
    public int hurtHp;

    public ReAtk(List<object> item) : base(item)
    {
        hurtRole = Text(item, 2);
        hurtHp = Int(item, 3);
    }
}
