/*
 * Tags BuffConfig with the BuffData config type as a collection of BuffConfigItem entries.
 */
using LinKingLib.ScriptCommon.Datas;

namespace GameData
{
    [CfgType(EmCfgType.BuffData)]
    public class BuffConfig : ConfigData<BuffConfigItem>
    {
       		
    }
}
