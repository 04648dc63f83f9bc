/*
 * Two-column tip table: column 0 becomes the ID and column 1 the message; further columns are
 * ignored.
 */
using System;
using LinKingLib.ScriptCommon.Datas;

[CfgType(EmCfgType.TipData)]
public class TipDataConfig : ConfigData<TipDataConfigItem>
{
}

[Serializable]
[CfgType(EmCfgType.TipData)]
public class TipDataConfigItem : ConfigItem
{
	public string Message;

	public override void Init(string[] contents)
	{
		ID = contents[0];
		Message = contents[1];
	}
}
