using System;
using System.Collections.Generic;

/// <summary>
/// A hero as other players see him.
/// </summary>
public class GeneralInfo
{
    public int level;
    public int quality;
    public int star_level;
    public int fight_power;
    public int god_general_id;
}
