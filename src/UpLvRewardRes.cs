using System;
using System.Collections.Generic;

/// <summary>
/// Reply to a level-up recharge reward: the new vip level and exp.
/// </summary>
public class UpLvRewardRes : GameResponseBase
{
    public int vip_level;
    public int vip_exp;
}
