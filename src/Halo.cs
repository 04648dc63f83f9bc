using System.Collections.Generic;

/// <summary>
/// Arena log "halo": [ "halo", attRole, buffID ]: the role shows a halo buff.
/// </summary>
public class Halo : ArenaLogEntry
{
    public int buffID;

    public Halo(List<object> item) : base(item)
    {
        buffID = Int(item, 2);
    }
}
