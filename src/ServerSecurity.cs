using System;
using System.Collections.Generic;

/// <summary>
/// The battle check sent to the server after a battle; LitJson writes the member names as keys.
/// </summary>
public class ServerSecurity
{
    public Dictionary<string, AttackServerSecurity2> dic = new Dictionary<string, AttackServerSecurity2>();
    public int EnemyAtkMin;
    public int EnemyDmgTotal;
}
