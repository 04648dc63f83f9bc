using System;
using System.Collections.Generic;

/// <summary>
/// Reply to refreshing the arena rivals. new_rank is null when the player's rank did not move.
/// </summary>
public class JjcRes : GameResponseBase
{
    public DefRoleInfo[] athletic;
    public string new_rank;
}
