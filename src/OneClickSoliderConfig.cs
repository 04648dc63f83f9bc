using System;
using LinKingLib.ScriptCommon.Datas;

[CfgType(EmCfgType.OneClickSoliderData)]
public class OneClickSoliderConfig : ConfigData<OneClickSoliderConfigItem>
{
}

/// <summary>
/// 一键上阵配置
/// </summary>
[CfgType(EmCfgType.OneClickSoliderData)]
[Serializable]
public class OneClickSoliderConfigItem : ConfigItem
{
    /// <summary>
    /// count1
    /// </summary>
    public int count1;

    /// <summary>
    /// count2
    /// </summary>
    public int count2;

    /// <summary>
    /// count3
    /// </summary>
    public int count3;

    /// <summary>
    /// count4
    /// </summary>
    public int count4;

    /// <summary>
    /// count5
    /// </summary>
    public int count5;

    /// <summary>
    /// count6
    /// </summary>
    public int count6;

    /// <summary>
    /// Six counts are read from columns 1 to 6 in order. Each must be an integer, so an unused slot
    /// needs 0 and not an empty cell.
    /// </summary>
    public override void Init(string[] contents)
    {
        ID = contents[0];

        count1 = Convert.ToInt32(contents[1]);

        count2 = Convert.ToInt32(contents[2]);

        count3 = Convert.ToInt32(contents[3]);

        count4 = Convert.ToInt32(contents[4]);

        count5 = Convert.ToInt32(contents[5]);

        count6 = Convert.ToInt32(contents[6]);

    }
}
