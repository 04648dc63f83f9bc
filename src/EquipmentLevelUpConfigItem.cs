/*
 * Defines the equipment level-up table. Each item keys on a "grade_level" ID and lists material
 * entries that GetNeedMats turns into a material-to-count map.
 */
using System;
using System.Collections.Generic;
using LinKingLib.ScriptCommon.Datas;

[CfgType(EmCfgType.EquipLevelUpData)]
public class EquipLevelUpConfig : ConfigData<EquipmentLevelUpConfigItem>
{
    
}

[Serializable]
[CfgType(EmCfgType.EquipLevelUpData)]
public class EquipmentLevelUpConfigItem : ConfigItem
{
    public int Grade { get; private set; }
    public int Level { get; private set; }
	public List<string> Mats;

    public override void Init(string[] contents)
    {
        this.ID = contents[0];

        // The ID must have the form "grade_level"; for example "3_5" gives Grade 3 and Level 5. An
        // ID without an underscore throws IndexOutOfRangeException.
        var strs = this.ID.Split('_');
        this.Grade = Convert.ToInt32(strs[0]);
        this.Level = Convert.ToInt32(strs[1]);

        this.Mats = new List<string>();
        // Materials are collected from column 1 and stop at the first empty cell, so cells after a
        // gap are ignored.
        for (int i = 1; i < contents.Length; i++)
	    {
            if (string.IsNullOrEmpty(contents[i]))
                break;
            this.Mats.Add(contents[i]);
	    }
	}

	public Dictionary<string, int> GetNeedMats()
	{
		Dictionary<string, int> dic = new Dictionary<string,int>();
		foreach (var item in Mats) {
			string[] strs = item.Split('_');
			// Each entry has the form "id_count"; for example "1001_5" maps "1001" to 5. A
			// repeated material ID throws ArgumentException from Dictionary.Add.
			dic.Add(strs[0], int.Parse(strs[1]));
		}
		return dic;
	}
}
