/*
 * Defines the equipment compound table and its item. Init copies a row by fixed position: column 0
 * is the ID, columns 1 to 8 are four material ID/count pairs, and then come the gold cost, success
 * rate and a description. Every numeric cell must be a whole number.
 */
using System;
using System.Collections.Generic;
using LinKingLib.ScriptCommon.Datas;

/// <summary>
/// 装备合成.
/// </summary>
[CfgType(EmCfgType.EquipCompoundData)]
public class EquipCompoundConfig : ConfigData<EquipCompoundConfigItem>
{
    #region 变量
    public List<string> TypeIDs;   
    #endregion
}

/// <summary>
/// 装备合成.
/// </summary>
[Serializable]
[CfgType(EmCfgType.EquipCompoundData)]
public class EquipCompoundConfigItem : ConfigItem
{
    #region 变量
    public int Equip1;
    public int Equip1_count;
    public int Equip2;
    public int Equip2_count;
    public int Equip3;
    public int Equip3_count;
    public int Equip4;
    public int Equip4_count;
    public int UseGold;
    public int SucessRate;

    public string WingMatdes;
    #endregion
    #region 继承函数
    /// <summary>
    /// 初始化.
    /// </summary>
    /// <param name="contents">内容.</param>
    public override void Init(string[] contents)
    {
        this.ID = contents[0];
        this.Equip1 = Convert.ToInt32(contents[1]);
        this.Equip1_count = Convert.ToInt32(contents[2]);
        this.Equip2 = Convert.ToInt32(contents[3]);
        this.Equip2_count = Convert.ToInt32(contents[4]);
        this.Equip3 = Convert.ToInt32(contents[5]);
        this.Equip3_count = Convert.ToInt32(contents[6]);
        this.Equip4 = Convert.ToInt32(contents[7]);
        this.Equip4_count = Convert.ToInt32(contents[8]);
        this.UseGold = Convert.ToInt32(contents[9]);
        // Success rate comes from column 11, skipping column 10, and the description from column
        // 12, so a row needs at least 13 cells.
        this.SucessRate = Convert.ToInt32(contents[11]);
        this.WingMatdes = contents[12];
    }
    #endregion
}
