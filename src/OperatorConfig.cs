/*
 * Reads one operations entry from an array of string cells; the reward text may be split over
 * cells 7 and 8 and is joined back here.
 */
using System;
using LinKingLib.ScriptCommon.Datas;
using UnityEngine;

[CfgType(EmCfgType.OperatorData)]
public class OperatorConfig : ConfigData<OperatorConfigItem>
{

}

/// <summary>
/// 运营配置
/// </summary>
[CfgType(EmCfgType.OperatorData)]
[Serializable]
public class OperatorConfigItem : ConfigItem
{
    /// <summary>
    /// 排序
    /// </summary>
    public int Paixu;

    /// <summary>
    /// 显示类型
    /// </summary>
    public int ShowType;

    /// <summary>
    /// 图标
    /// </summary>
    public string Oper_Icon;

    /// <summary>
    /// 名称
    /// </summary>
    public string Oper_Name;

    /// <summary>
    /// 标题
    /// </summary>
    public string Oper_Title;

    /// <summary>
    /// 描述
    /// </summary>
    public string Oper_Des;

    public string Oper_Reward;

    public override void Init(string[] contents)
    {
        ID = contents[0];
        Paixu = Convert.ToInt32(contents[1]);
        ShowType = Convert.ToInt32(contents[2]);
        Oper_Icon = contents[3];
        Oper_Name = contents[4];
        Oper_Title = contents[5];
        Oper_Des = contents[6];
        Oper_Reward = contents[7];
        //字符串不能超过255
        if (contents[7].Length > 255)
        {
            Debug.LogWarning(contents[7].Length);
        }
        // The length check lets an array of only 8 cells load. A non-empty ninth cell is appended
        // with no separator, so "a,b" and ",c" become "a,b,c".
        if (contents.Length >= 9 && !string.IsNullOrEmpty(contents[8]))
            Oper_Reward += contents[8];
    }
}
