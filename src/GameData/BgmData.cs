/*
 * Holds BgmData config items, each with an ID and a BgmName.
 */
using System;

using LinKingLib.ScriptCommon.Datas;

namespace GameData
{
    [CfgType(EmCfgType.BgmData)]
    public class BgmConfig : ConfigData<BgmConfigItem>
    {
       		
    }
    [Serializable]
    [CfgType(EmCfgType.BgmData)]
    public class BgmConfigItem : ConfigItem
    {
        public string BgmName;

        public override void Init(string[] contents)
        {
            ID = contents[0];
			// BgmName comes from cell 2, and cell 1 is skipped.
			BgmName = contents[2];
        }
    }
}
