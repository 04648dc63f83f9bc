using System;
using System.Collections.Generic;

/// <summary>
/// Another player's role and heroes, seen from the ranking.
/// </summary>
public class PvpInfo : GameResponseBase
{
    public JjcView.JjcViewRole info;
    public Dictionary<string, GeneralInfo> generalInfo;
}
