using System.Collections.Generic;
using SerData;

/// <summary>
/// Reply of GetGeneralList: every hero (generals) and soldier type (units) the player owns,
/// keyed by general id.
/// </summary>
public class HeroListRes : GameResponseBase
{
    public Dictionary<string, SerRedHeroData> generals { get; set; }

    public Dictionary<string, SerBlackHeroData> units { get; set; }
}
