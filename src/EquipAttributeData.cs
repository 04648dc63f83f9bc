using System;

/// <summary>
/// The attributes a piece of equipment adds to its hero.
/// </summary>
[Serializable]
public class EquipAttributeData
{
    public float AtkMax;
    public float Def;
    public float HPMax;
    public float Hit;
    public float Dge;
    public float Crit;
}
