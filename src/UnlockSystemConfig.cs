/*
 * Parses one unlock row of four columns into a level, name, description and sprite name.
 */
using System;
using LinKingLib.ScriptCommon.Datas;
using UnityEngine;

[CfgType(EmCfgType.UnlockSystemData)]
public class UnlockSystemConfig : ConfigData<UnlockSystemConfigItem>
{

}

[Serializable]
[CfgType(EmCfgType.UnlockSystemData)]
public class UnlockSystemConfigItem : ConfigItem
{
    public int Lv;
    public string Name;
    public string Des;
    public string SprName;

   
    public override void Init(string[] contents)
    {
       
        ID = contents[0];
        // Column 0 feeds both ID and Lv, so it must be numeric: "15" gives ID "15" and Lv 15.
        Lv = Convert.ToInt32(contents[0]);
        Name = contents[1];
        Des = contents[2];
        SprName = contents[3];
    }
}
