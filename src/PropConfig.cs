/*
 * Reads one prop entry from an array of at least 18 string cells, mapped in order from cell 0 to
 * cell 17. Integers go through Convert.ToInt32, while every bool is a text comparison with "1". So
 * "1" is true, and "0", "true" or an empty cell are false without throwing.
 */
using System;
using LinKingLib.ScriptCommon.Datas;

[CfgType(EmCfgType.PropData)]
public class PropConfig : ConfigData<PropConfigItem>
{
}

[CfgType(EmCfgType.PropData)]
[Serializable]
public class PropConfigItem : ConfigItem
{
    public int PropType;

    public string Name;

    public string Icon;

    public string Des;
    
    public int Grade;

    /// <summary>
    /// 绑定
    /// </summary>
    public bool Bind;
     
    /// <summary>
    /// 是否可叠加
    /// </summary>
    public bool Overlayable;

    /// <summary>
    /// 叠加上限
    /// </summary>
    public int OverlayCount;

    /// <summary>
    /// 是否可出售
    /// </summary>
    public bool Sellable;

    public int SellGold;

    public int SellCoin;

    public int SellIngot;

    /// <summary>
    /// 战斗时消耗
    /// </summary>
    public bool BattleConsume;

    /// <summary>
    /// 场景中使用
    /// </summary>
    public bool InScene;

    /// <summary>
    /// 使用等级
    /// </summary>
    public int Level;

    /// <summary>
    /// 道具类型
    /// </summary>
    public string TypeDes;

    /// <summary>
    /// 开发中
    /// </summary>
    public string OpenKey;
    
    public override void Init(string[] contents)
    {
        ID = contents[0];
        PropType = Convert.ToInt32(contents[1]);
        Name = contents[2];
        Icon = contents[3];
        Des = contents[4];
        Grade = Convert.ToInt32(contents[5]);
        Bind = contents[6] == "1";
        Overlayable = contents[7] == "1";
        // OverlayCount is read whatever Overlayable says, so a non-stackable prop still needs a
        // numeric cell here; an empty cell throws FormatException.
        OverlayCount = Convert.ToInt32(contents[8]);
        Sellable = contents[9] == "1"; 
        SellGold = Convert.ToInt32(contents[10]);
        SellCoin = Convert.ToInt32(contents[11]);
        SellIngot = Convert.ToInt32(contents[12]);
        BattleConsume = contents[13] == "1";
        InScene = contents[14] == "1";
        
        Level = Convert.ToInt32(contents[15]);

        TypeDes = contents[16];
        OpenKey = contents[17];
    }
}
