using System.Collections.Generic;
using SerData;

/// <summary>
/// The opponent of a burning battle: its role, building levels by building id, its defence
/// formation (encrypted text) and its generals by general id.
/// </summary>
public class BurningBattleData
{
    public RoleBasicData role;
    public Dictionary<string, int> build_levels;
    public string targetFormation;
    public Dictionary<string, SerRedHeroData> targetGenerals;
}
