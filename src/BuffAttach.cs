using System.Collections.Generic;

/// <summary>
/// Arena log "buf": [ "buf", attRole, buffID, [[hurtRole, hurtHp, isDead], ...] ]: a buff lands on
/// attRole, and each entry is an hp change it causes (positive heals).
/// </summary>
public class BuffAttach : ArenaLogEntry
{
    public int buffID;
    public List<Hurt> buffLst;

    public BuffAttach(List<object> item) : base(item)
    {
        buffID = Int(item, 2);
        buffLst = Hurts(item, 3);
    }
}
