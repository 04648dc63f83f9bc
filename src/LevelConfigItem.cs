/*
 * Turns one array of string cells into a level entry, keeping cell 0 as the string ID and reading
 * the level number back from it on demand. Init reads fixed column indexes and skips cells 5 and
 * 16, so AtkMax comes from cell 6 and EnergyMax from cell 17. Any array shorter than 19 cells
 * throws IndexOutOfRangeException.
 */
using System;
using LinKingLib.ScriptCommon.Datas;

/// <summary>
/// 等级配置
/// </summary>
[CfgType(EmCfgType.LevelData)]
[Serializable]
public class LevelConfigItem : ConfigItem
{
    /// <summary>
    /// 等级
    /// </summary>
    public int Level
    {
        // Parsed from ID on every read, so an ID of "12" gives 12, and a non-numeric ID throws
        // FormatException here rather than in Init.
        get { return Convert.ToInt32(ID); }
    }

    public int Exp;

    public int Power;

    /// <summary>
    /// 复活次数
    /// </summary>
    public int Relife;

    public int HpMax;

    public int AtkMax;

    public int Def;

    public int Hit;

    public int Dge;

    public int Crit;

    /// <summary>
    /// 饮酒上限
    /// </summary>
    public int Drink;

    public int CoinMax;

    public int CouponMax;

    public int HeroMax;

    public int FriendMax;

    public int EnergyMax;

    public int EnergyGet;

    public override void Init(string[] contents)
    {
        ID = contents[0];

        Exp = Convert.ToInt32(contents[1]);
        Power = Convert.ToInt32(contents[2]); 
        Relife = Convert.ToInt32(contents[3]);
        HpMax = Convert.ToInt32(contents[4]);
        AtkMax = Convert.ToInt32(contents[6]);
        Def = Convert.ToInt32(contents[7]);
        Hit = Convert.ToInt32(contents[8]);
        Dge = Convert.ToInt32(contents[9]);
        Crit = Convert.ToInt32(contents[10]);
        Drink = Convert.ToInt32(contents[11]);
        CoinMax = Convert.ToInt32(contents[12]);
        CouponMax = Convert.ToInt32(contents[13]);
        HeroMax = Convert.ToInt32(contents[14]);
        FriendMax = Convert.ToInt32(contents[15]);
        EnergyMax = Convert.ToInt32(contents[17]);
        EnergyGet = Convert.ToInt32(contents[18]);
    }
}
