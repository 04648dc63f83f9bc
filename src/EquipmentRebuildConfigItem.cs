/*
 * Defines the equipment rebuild table. Each item names the next ID in column 1 and collects
 * material entries from column 2 onward, which GetNeedMats turns into a material-to-count map.
 */
using System;
using System.Collections.Generic;
using LinKingLib.ScriptCommon.Datas;

[CfgType(EmCfgType.EquipRebuildData)]
public class EquipRebuildConfig : ConfigData<EquipRebuildConfigItem>
{

}

[Serializable]
[CfgType(EmCfgType.EquipRebuildData)]
public class EquipRebuildConfigItem : ConfigItem
{
    public string NextID;
	public List<string> Mats;

    public override void Init(string[] contents)
    {
		this.ID = contents[0];
		this.NextID = contents[1];

		this.Mats = new List<string>();
		// Collection stops at the first empty cell, so later cells are ignored.
		for (int i = 2; i < contents.Length; i++) {
			if (string.IsNullOrEmpty(contents[i])) {
				break;
			}
			this.Mats.Add (contents[i]);
		}
	}

	public Dictionary<string, int> GetNeedMats()
	{
		Dictionary<string, int> dic = new Dictionary<string,int>();
		foreach (var item in Mats) {
			string[] strs = item.Split('_');
			// Entries use the same "id_count" format as the level-up materials, and a duplicate ID
			// throws ArgumentException.
			dic.Add(strs[0], int.Parse(strs[1]));
		}
		return dic;
	}
}
