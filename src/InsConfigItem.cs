/*
 * Defines the Ins table, whose item reads eight model/power pairs after the ID into two parallel
 * lists.
 */
using System;
using System.Collections.Generic;
using LinKingLib.ScriptCommon.Datas;

[CfgType(EmCfgType.InsData)]
public class InsConfig : ConfigData<InsConfigItem>
{

}

[Serializable]
[CfgType(EmCfgType.InsData)]
public class InsConfigItem : ConfigItem
{
	public List<string> Models = new List<string>();

	public List<int> Powers = new List<int>();

	public override void Init(string[] contents)
	{
        this.ID = contents[0];//内容序号

        // Pair i uses columns 2i+1 and 2i+2, so i = 0 reads columns 1 and 2, and i = 7 reads
        // columns 15 and 16. Models[i] matches Powers[i], and the row needs 17 cells.
        for (var i = 0; i < 8; i++)
		{
			var model = contents[i * 2 + 1];
			var power = Convert.ToInt32(contents[i * 2 + 2]);

			this.Models.Add(model);
			this.Powers.Add(power);
		}
	}
}
