using System;

using LitJson;

/// <summary>
/// Hp and sp for one hero. general_id carries the NoneJson attribute, unlike hp and sp.
/// </summary>
[Serializable]
public class SpecialHeroData
{
    [NoneJson]
    public int general_id { get; set; }
    public int hp { get; set; }
    public int sp { get; set; }
}
