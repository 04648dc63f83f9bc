using System;
using System.Collections.Generic;
using SerData;

/// <summary>
/// Reply to resetting a hero's weapon: the furnace stones returned and the ingots left.
/// </summary>
public class InitWeaponRes : GameResponseBase
{
    public SerBagPropData furnace_stone;
    public int gold_bond;
}
