using System.Collections.Generic;

/// <summary>
/// Arena log "sSkOver" / "bSkOver": [ kind, attRole ]: the role's skill has ended.
/// </summary>
public class SkillOver : ArenaLogEntry
{
    public SkillOver(List<object> item) : base(item)
    {
    }
}
