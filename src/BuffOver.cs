using System.Collections.Generic;

/// <summary>
/// Arena log "bufOver": [ "bufOver", attRole, buffID ]: the buff on attRole ends.
/// </summary>
public class BuffOver : ArenaLogEntry
{
    public int buffID;

    public BuffOver(List<object> item) : base(item)
    {
        buffID = Int(item, 2);
    }
}
