using System;
using System.Collections.Generic;

/// <summary>
/// The burning (tower) run: current stage index, resets done, boxes fetched (index to 1) and the
/// player's heroes still able to fight (hero id to hp and sp).
/// </summary>
public class BurningInfo : GameResponseBase
{
    public int index;
    public int resetCount;
    public Dictionary<string, int> fetch_info;
    public Dictionary<string, SpecialHeroData> selfInfo;
}
