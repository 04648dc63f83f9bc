using System;
using System.Collections.Generic;

/// <summary>
/// A player's saved defence formation (the JSON the server keeps). WallOff 1 means the wall is
/// left out, and with it the two slots behind it.
/// </summary>
[Serializable]
public class PvPDefData
{
    public int WallOff { get; set; }
    public List<BlackHeroDefItem> blackheros { get; set; }
    public List<RedHeroDefItem> redheros { get; set; }
}
