using System;
using System.Collections.Generic;

/// <summary>
/// Reply to a skill upgrade: the role's gold after it.
/// </summary>
public class SkillUpRes : GameResponseBase
{
    public int gold;
}
