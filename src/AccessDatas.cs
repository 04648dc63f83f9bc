/*
 * Builds one AccessConfigItem per row of string cells for the AccessData config table, and
 * AccessConfig holds the items. Init reads ten cells by fixed position, so a row with fewer than
 * ten cells throws IndexOutOfRangeException.
 */
using System;

using LinKingLib.ScriptCommon.Datas;


using GameData;

[CfgType(EmCfgType.AccessData)]
public class AccessConfig : ConfigData<AccessConfigItem>
{
 
}
[Serializable]
[CfgType(EmCfgType.AccessData)]
public class AccessConfigItem : ConfigItem
{
    public int Guanka_id1;
    public string Zhangjie1;
    public int Guanka_id2;
    public string Zhangjie2;
    public int Guanka_id3;
    public string Zhangjie3;
    public int DesType;
    public string Des;
    public string HeroName;

    public override void Init(string[] contents)
    {
        ID = contents[0];
        // A blank numeric cell leaves its int field at the default 0 and skips Convert.ToInt32. A
        // non-numeric cell still throws FormatException.
        if (!string.IsNullOrEmpty(contents[1]))
        {
            Guanka_id1 = Convert.ToInt32(contents[1]);            
        }
        Zhangjie1 = contents[2];
        if (!string.IsNullOrEmpty(contents[3]))
        {
            Guanka_id2 = Convert.ToInt32(contents[3]);            
        }
        Zhangjie2 = contents[4];
        if (!string.IsNullOrEmpty(contents[5]))
        {
            Guanka_id3 = Convert.ToInt32(contents[5]);
        }
        Zhangjie3 = contents[6];
        if (!string.IsNullOrEmpty(contents[7]))
        {
            DesType = Convert.ToInt32(contents[7]);

        }
        Des = contents[8];
        HeroName = contents[9];


    }
}
