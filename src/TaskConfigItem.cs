/*
 * Parses one task row into fields in column order, starting with the ID in column 0; derived item
 * types such as the daily task item reuse this parser unchanged.
 */
using System;
using LinKingLib.ScriptCommon.Datas;

[Serializable]
public class TaskConfigItem : ConfigItem
{
    public int TaskType;
    public string Icon;
    public string Name;
    public string Des;
    public string AwardDes;
    public int GotoType;
    public int GotoId;
    public string Qianxu;
    public int Min_lv;
    public int Max_lv;
    public int CompleteType;
    public int Com_type1;
    public int Com_type2;
    public int Com_type3;
    public int Com_num;
    public int AwardType;
    public int AwardTypeID;
    public int AwardTypeCount;

    /// <summary>
    /// Needs at least 19 columns. Every numeric column goes through Convert.ToInt32, which throws
    /// FormatException on an empty cell, while Qianxu in column 8 stays a raw string and may be
    /// blank.
    /// </summary>
    public override void Init(string[] contents)
    {
        ID = contents[0];
        TaskType = Convert.ToInt32(contents[1]);
        Icon = contents[2];
        Name = contents[3];
        Des = contents[4];
        AwardDes = contents[5];
        GotoType = Convert.ToInt32(contents[6]);
        GotoId = Convert.ToInt32(contents[7]);
        Qianxu = contents[8];
        Min_lv = Convert.ToInt32(contents[9]);
        Max_lv = Convert.ToInt32(contents[10]);
        CompleteType = Convert.ToInt32(contents[11]);
        Com_type1 = Convert.ToInt32(contents[12]);
        Com_type2 = Convert.ToInt32(contents[13]);
        Com_type3 = Convert.ToInt32(contents[14]);
        Com_num = Convert.ToInt32(contents[15]);
        AwardType = Convert.ToInt32(contents[16]);
        AwardTypeID = Convert.ToInt32(contents[17]);
        AwardTypeCount = Convert.ToInt32(contents[18]);
    }
}
