/*
 * Reads one star-level entry for a map and difficulty from an array of string cells, holding up to
 * three item rewards as ID, count and quality triples. Every numeric cell goes through
 * Convert.ToInt32, so an empty cell throws while a null one yields 0.
 */
using System;
using LinKingLib.ScriptCommon.Datas;

[CfgType(EmCfgType.MapStarData)]
public class MapStarConfig : ConfigData<MapStarConfigItem>
{

}

/// <summary>
/// 地图星级配置
/// </summary>
[CfgType(EmCfgType.MapStarData)]
[Serializable]
public class MapStarConfigItem : ConfigItem
{
    /// <summary>
    /// 地图ID
    /// </summary>
    public int MapID;

    /// <summary>
    /// 难度
    /// </summary>
    public int Step;

    /// <summary>
    /// 星级
    /// </summary>
    public int StarCount;

    public int itemID;
    public int itemCount;
    public int itemQuality;

    public int itemID2;
    public int itemCount2;
    public int itemQuality2;

    public int itemID3;
    public int itemCount3;
    public int itemQuality3;


    public int mapCount;

    public override void Init(string[] contents)
    {
        ID = contents[0];
        MapID = Convert.ToInt32(contents[1]);
        Step = Convert.ToInt32(contents[2]);
        StarCount = Convert.ToInt32(contents[3]);

        // Cells 4 to 11 are skipped; the three triples sit at 12–14, 15–17 and 18–20, with
        // mapCount at 21.
        itemID = Convert.ToInt32(contents[12]);
        itemCount = Convert.ToInt32(contents[13]);
        itemQuality = Convert.ToInt32(contents[14]);

        itemID2 = Convert.ToInt32(contents[15]);
        itemCount2 = Convert.ToInt32(contents[16]);
        itemQuality2 = Convert.ToInt32(contents[17]);

        itemID3 = Convert.ToInt32(contents[18]);
        itemCount3 = Convert.ToInt32(contents[19]);
        itemQuality3 = Convert.ToInt32(contents[20]);

        mapCount = Convert.ToInt32(contents[21]);
    }
}
