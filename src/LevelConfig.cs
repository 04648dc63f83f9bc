/*
 * Declares the level table, binding LevelConfigItem to the LevelData configuration type.
 */
using LinKingLib.ScriptCommon.Datas;

[CfgType(EmCfgType.LevelData)]
public class LevelConfig : ConfigData<LevelConfigItem>
{
    
}
