/*
 * Describes a gem suit. GemSuitConfigItem holds the suit ID, gem level, the number of gems needed
 * to activate it, an effect ID and four buff-ID/description pairs, and GemSuitConfig is its table.
 * The constructor sets zero and empty defaults. Init then reads columns 0 to 11 by position,
 * parsing numbers behind a blank check with int.TryParse, so bad numeric text gives 0 instead of
 * throwing.
 */
using System;
using LinKingLib.ScriptCommon.Datas;

[CfgType(EmCfgType.GemSuitData)]
public class GemSuitConfig : ConfigData<GemSuitConfigItem>
{
}

[Serializable]
[CfgType(EmCfgType.GemSuitData)]
public class GemSuitConfigItem : ConfigItem
{
    /// <summary>
    /// 宝石套装ID
    /// </summary>
    public int GemSuit_Id;
    /// <summary>
    /// 宝石等级
    /// </summary>
    public int GemLevel;
    /// <summary>
    /// 激活套装属性需要的宝石个数
    /// </summary>
    public int GemNeedNum;
    /// <summary>
    /// 宝石3D特效
    /// </summary>
    public int GemEffectId;

    /// <summary>
    /// 套装属性ID01：表BuffID，不是时0
    /// </summary>
    public int GemSuit01;
    /// <summary>
    /// 套装属性描述01
    /// </summary>
    public string GemSuitDesc01;
    /// <summary>
    /// 套装属性ID02：表BuffID，不是时0
    /// </summary>
    public int GemSuit02;
    /// <summary>
    /// 套装属性描述02
    /// </summary>
    public string GemSuitDesc02;
    /// <summary>
    /// 套装属性ID03：表BuffID，不是时0
    /// </summary>
    public int GemSuit03;
    /// <summary>
    /// 套装属性描述03
    /// </summary>
    public string GemSuitDesc03;
    /// <summary>
    /// 套装属性ID04：表BuffID，不是时0
    /// </summary>
    public int GemSuit04;
    /// <summary>
    /// 套装属性描述04
    /// </summary>
    public string GemSuitDesc04;

    public GemSuitConfigItem()
    {
        GemSuit_Id = 0;
        GemLevel = 0;
        GemNeedNum = 0;
        GemEffectId = 0;
        GemSuit01 = 0;
        GemSuitDesc01 = string.Empty;
        GemSuit02 = 0;
        GemSuitDesc02 = string.Empty;
        GemSuit03 = 0;
        GemSuitDesc03 = string.Empty;
        GemSuit04 = 0;
        GemSuitDesc04 = string.Empty;   
    }

    #region [继承接口...]
    public override void Init(string[] contents)
    {
        // ID keeps column 0 as raw text while GemSuit_Id holds its parsed value, so "01" gives ID
        // "01" but GemSuit_Id 1. GemConfigItem differs here, because it rebuilds ID from the
        // number.
        this.ID = contents[0];
        if (!string.IsNullOrEmpty(contents[0]))
        {
            int.TryParse(contents[0], out GemSuit_Id);
        }
        if (!string.IsNullOrEmpty(contents[1]))
        {
            int.TryParse(contents[1], out GemLevel);
        }
        if (!string.IsNullOrEmpty(contents[2]))
        {
            int.TryParse(contents[2], out GemNeedNum);
        }
        if (!string.IsNullOrEmpty(contents[3]))
        {
            int.TryParse(contents[3], out GemEffectId);
        }
        if (!string.IsNullOrEmpty(contents[4]))
        {
            int.TryParse(contents[4], out GemSuit01);
        }
        // Each description follows its buff ID, in columns 5, 7, 9 and 11, and is copied as is.
        // Column 11 is the last one read, so a row needs 12 cells.
        GemSuitDesc01=contents[5];
        if (!string.IsNullOrEmpty(contents[6]))
        {
            int.TryParse(contents[6], out GemSuit02);
        }
        GemSuitDesc02 = contents[7];
        if (!string.IsNullOrEmpty(contents[8]))
        {
            int.TryParse(contents[8], out GemSuit03);
        }
        GemSuitDesc03 = contents[9];
        if (!string.IsNullOrEmpty(contents[10]))
        {
            int.TryParse(contents[10], out GemSuit04);
        }
        GemSuitDesc04 = contents[11];
    }
    #endregion [继承接口...]
}
