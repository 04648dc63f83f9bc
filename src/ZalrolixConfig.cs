/*
 * Reads one tower entry from three cells: the ID, Alcohol and CheckPoint. Both numbers throw
 * FormatException on an empty cell and become 0 on a null one.
 */
using System;
using LinKingLib.ScriptCommon.Datas;

[CfgType(EmCfgType.ZalrolixData)]
public class ZalrolixConfig : ConfigData<ZalrolixConfigItem>
{

}

/// <summary>
/// 酒仙塔配置
/// </summary>
[CfgType(EmCfgType.ZalrolixData)]
[Serializable]
public class ZalrolixConfigItem : ConfigItem
{
    /// <summary>
    /// 作用一次的体力恢复
    /// </summary>
    public int Alcohol;

    /// <summary>
    /// 次数
    /// </summary>
    public int CheckPoint;

    public override void Init(string[] contents)
    {
        ID = contents[0];
        Alcohol = Convert.ToInt32(contents[1]);
        CheckPoint = Convert.ToInt32(contents[2]);
    }
}
