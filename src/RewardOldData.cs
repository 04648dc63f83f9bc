using System.Collections.Generic;
using GameData;

/// <summary>
/// What the player had before a battle's rewards were applied, so the reward screens can show the
/// change: the role and the battle data of each hero that took part.
/// </summary>
public class RewardOldData
{
    public RoleData OldRole;
    public List<RedHeroBattleData> OldHeros = new List<RedHeroBattleData>();
}
