/*
 * Reads one soldier level entry into fields inherited from LevelDataItem, using cells 0 to 6.
 */
#region using
using System;
using LinKingLib.ScriptCommon.Datas;
#endregion

/// <summary>
/// 士兵升级配置
/// </summary>
[CfgType(EmCfgType.SoldierLevelData)]
public class SoldierLevelConfig : ConfigData<SoldierLevelConfigItem>
{

}

[CfgType(EmCfgType.SoldierLevelData)]
[Serializable]
public class SoldierLevelConfigItem : LevelDataItem
{
    /// <summary>
    /// A sealed override means subclasses cannot replace this mapping. Cell 0 serves as both the
    /// string ID and the parsed Level, so "5" gives ID "5" and Level 5.
    /// </summary>
    public sealed override void Init( string[] contents )
    {
        ID = contents[0];
        Level = Convert.ToInt32(contents[0]);
        HP = Convert.ToInt32(contents[1]);
        Atk = Convert.ToInt32(contents[2]);
        Def = Convert.ToInt32(contents[3]);
        Hit = Convert.ToInt32(contents[4]);
        Dge = Convert.ToInt32(contents[5]);
        Crit = Convert.ToInt32(contents[6]);
    }
}
