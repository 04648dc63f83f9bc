/*
 * Reads one pairing entry: a name, a description, up to five hero IDs in cells 3 to 7, and a buff
 * ID in cell 8.
 */
using System;
using LinKingLib.ScriptCommon.Datas;
using LitJson;

[CfgType(EmCfgType.PairsData)]
public class PairsConfig : ConfigData<PairsConfigItem>
{

}

/// <summary>
/// 结缘配置
/// </summary>
[CfgType(EmCfgType.PairsData)]
[Serializable]
public class PairsConfigItem : ConfigItem
{

    /// <summary>
    /// 名称
    /// </summary>
    public string Name;

    public string Describe;
    
    /// <summary>
    /// Always has five slots. A slot whose cell is empty or null keeps 0, so afterwards an empty
    /// cell and a cell of "0" look the same.
    /// </summary>
    public int[] Heros = new int[5];

    public int BuffID;

    public override void Init(string[] contents)
    {
        ID = contents[0];
        Name = contents[1];
        Describe = contents[2];

        // IsNullOrEmpty guards each cell because Convert.ToInt32 throws on an empty string; a
        // space-only cell still gets through and throws.
        if (!string.IsNullOrEmpty(contents[3]))
        {
            Heros[0] = Convert.ToInt32(contents[3]);
        }

        if (!string.IsNullOrEmpty(contents[4]))
        {
            Heros[1] = Convert.ToInt32(contents[4]);
        }

        if (!string.IsNullOrEmpty(contents[5]))
        {
            Heros[2] = Convert.ToInt32(contents[5]);
        }

        if (!string.IsNullOrEmpty(contents[6]))
        {
            Heros[3] = Convert.ToInt32(contents[6]);
        }

        if (!string.IsNullOrEmpty(contents[7]))
        {
            Heros[4] = Convert.ToInt32(contents[7]);
        }

        if (!string.IsNullOrEmpty(contents[8]))
        {
            BuffID = Convert.ToInt32(contents[8]);
        }
    }
}
