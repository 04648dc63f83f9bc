using System;
using System.Collections.Generic;

/// <summary>
/// Revenge log: log id to entry.
/// </summary>
public class PvPHateRes : GameResponseBase
{
    public Dictionary<string, LogRevenge> logRevenge;
}
