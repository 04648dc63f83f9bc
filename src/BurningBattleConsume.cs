/*
 * Carries a battle outcome, string-keyed hero and target hp/sp records, and a security log.
 */
using System.Collections.Generic;

using LitJson;

public class BurningBattleConsume : IBattleConsume
{
    public Dictionary<string, SpecialHeroData> heros { get; set; }
    public Dictionary<string, SpecialHeroData> target { get; set; }

    public int result { get; set; }

    public string[] securityLog = new string[] { };
}
