using System;
using LinKingLib.ScriptCommon.Datas;

[CfgType(EmCfgType.SoliderLevelLimitData)]
public class SoliderLevelLimitConfig : ConfigData<SoliderLevelLimitConfigItem>
{

}

/// <summary>
/// 武将升级限制
/// </summary>
[CfgType(EmCfgType.SoliderLevelLimitData)]
[Serializable]
public class SoliderLevelLimitConfigItem : ConfigItem
{
    /// <summary>
    /// 修为等级1
    /// </summary>
    public int lvMax_1;
    /// <summary>
    /// 修为等级2
    /// </summary>
    public int lvMax_2;
    /// <summary>
    /// 修为等级3
    /// </summary>
    public int lvMax_3;
    /// <summary>
    /// 修为等级4
    /// </summary>
    public int lvMax_4;
    /// <summary>
    /// 修为等级5
    /// </summary>
    public int lvMax_5;
    /// <summary>
    /// 修为等级6
    /// </summary>
    public int lvMax_6;
    /// <summary>
    /// 修为等级7
    /// </summary>
    public int lvMax_7;
    /// <summary>
    /// 修为等级8
    /// </summary>
    public int lvMax_8;

    /// <summary>
    /// Eight caps in columns 1 to 8 are stored in order as lvMax_1 to lvMax_8. Each must be an
    /// integer, and a row shorter than nine columns throws.
    /// </summary>
    public override void Init(string[] contents)
    {
        ID = contents[0];
        lvMax_1 = Convert.ToInt32(contents[1]);
        lvMax_2 = Convert.ToInt32(contents[2]);
        lvMax_3 = Convert.ToInt32(contents[3]);
        lvMax_4 = Convert.ToInt32(contents[4]);
        lvMax_5 = Convert.ToInt32(contents[5]);
        lvMax_6 = Convert.ToInt32(contents[6]);
        lvMax_7 = Convert.ToInt32(contents[7]);
        lvMax_8 = Convert.ToInt32(contents[8]);
    }
}
