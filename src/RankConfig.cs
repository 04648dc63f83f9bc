/*
 * Reads one ranking reward entry from cells 0 to 6. Text cells pass through Convert.ToString,
 * which leaves a string unchanged, and level, money and Num go through Convert.ToInt32, which
 * throws on an empty cell.
 */
using System;
using LinKingLib.ScriptCommon.Datas;

[CfgType(EmCfgType.RankData)]
public class RankConfig : ConfigData<RankConfigItem>
{

}

/// <summary>
/// 排行榜-系统排行奖励
/// </summary>
[CfgType(EmCfgType.RankData)]
[Serializable]
public class RankConfigItem : ConfigItem
{
    public string Name;
    public int level;
    public int money;
    public string Name2;
    public string img;
    public int Num;
    public override void Init(string[] contents)
    {
        ID = Convert.ToString(contents[0]);
        Name = Convert.ToString(contents[1]);
        level = Convert.ToInt32(contents[2]);
        money = Convert.ToInt32(contents[3]);
        Name2 = contents[4];
        img = Convert.ToString(contents[5]);
        Num = Convert.ToInt32(contents[6]);
    }
}
