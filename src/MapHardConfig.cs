/*
 * Holds one map-difficulty entry built from an array of string cells, with MapHardConfig as its
 * container type tagged by the same EmCfgType value. Init copies text cells unchanged and parses
 * numeric cells with Convert.ToInt32. Cells 14 to 18 are not read, so Gold comes from cell 19, and
 * the array needs at least 30 cells.
 */
using System;
using LinKingLib.ScriptCommon.Datas;

[CfgType(EmCfgType.MapHardData)]
public class MapHardConfig : ConfigData<MapHardConfigItem>
{

}

/// <summary>
/// 地图难度配置
/// </summary>
[CfgType(EmCfgType.MapHardData)]
[Serializable]
public class MapHardConfigItem : ConfigItem
{
    /// <summary>
    /// 名称
    /// </summary>
    public string Name;

    /// <summary>
    /// 信息
    /// </summary>
    public string Des;

    public int BtType;

    /// <summary>
    /// 上一个
    /// </summary>
    public int LastID;


    public string BgName;

    /// <summary>
    /// 体力
    /// </summary>
    public int Energy;

    public string HeroIcon;

    public string HeroName;

    public string ItemIcon1;

    public string ItemIcon2;

    public string ItemIcon3;
    public string ItemIcon4;
    public string ItemIcon5;
    public string Gold;

    public int FrameQuality;

    public int PassCount;

    public bool IsShowStar;

    public int Exp;

    public int LimitLv;

    public int LockCount;

    public bool IsLastMap;

    public string AttLv;

    public string ShareDes;

    /// <summary>
    /// 嵌入式大地图
    /// </summary>
    public bool IsEmbedded;

    public override void Init(string[] contents)
    {
        ID = contents[0];
        Name = contents[1];
        Des = contents[2];
        BtType = Convert.ToInt32(contents[3]);
        LastID = Convert.ToInt32(contents[4]);
        BgName = contents[5];
        Energy = Convert.ToInt32(contents[6]);
        HeroIcon = contents[7];
        HeroName = contents[8];
        ItemIcon1 = contents[9];
        ItemIcon2 = contents[10];
        ItemIcon3 = contents[11];
        ItemIcon4 = contents[12];
        ItemIcon5 = contents[13];
        Gold = contents[19];
        FrameQuality = Convert.ToInt32(contents[20]);
        PassCount = Convert.ToInt32(contents[21]);
        // Flags are true only for the integer 1: "1" gives true, while "0" or "2" give false. An
        // empty cell throws FormatException, and a null cell gives false because Convert.ToInt32
        // turns null into 0.
        IsShowStar = Convert.ToInt32(contents[22]) == 1;
        Exp = Convert.ToInt32(contents[23]);
        LimitLv = Convert.ToInt32(contents[24]);
        LockCount = Convert.ToInt32(contents[25]);
        IsLastMap = Convert.ToInt32(contents[26]) == 1;
        AttLv = contents[27];
        ShareDes = contents[28];
        IsEmbedded = Convert.ToInt32(contents[29]) == 1;
    }
}
