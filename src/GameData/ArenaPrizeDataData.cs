/*
 * Maps each ArenaPrizeData row to an item that stores its ID and six more cells as raw strings.
 * ArenaPrizeDataConfig holds the items.
 */
using System;

using LinKingLib.ScriptCommon.Datas;

namespace GameData
{
    [CfgType(EmCfgType.ArenaPrizeData)]
    public class ArenaPrizeDataConfig : ConfigData<ArenaPrizeDataConfigItem>
    {
       		
    }
    [Serializable]
    [CfgType(EmCfgType.ArenaPrizeData)]
    public class ArenaPrizeDataConfigItem : ConfigItem
    {
        public string Gold;
        public string Money;
        public string Honor;
	
		public string Imag;
		public string Num;
		public string Gird;

		/// <summary>
		/// Cells are kept unparsed. A row with fewer than seven cells throws
		/// IndexOutOfRangeException.
		/// </summary>
		public override void Init(string[] contents)
        {
			ID = contents[0];
			Gold = contents[1];
        	Money = contents[2];
			Honor = contents[3];
			
			Imag = contents[4];
			Num = contents[5];
			Gird = contents[6];
		}
    }
}
