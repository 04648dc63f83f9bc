/*
 * Keeps one filtered word per entry: cell 0 as its ID and cell 1 as the word, both passed through
 * Convert.ToString unchanged.
 */
using System;
using LinKingLib.ScriptCommon.Datas;

[CfgType(EmCfgType.MaskWordData)]
public class MaskWordConfig : ConfigData<MaskWordConfigItem>
{

}

/// <summary>
/// 过滤词语配置
/// </summary>
[CfgType(EmCfgType.MaskWordData)]
[Serializable]
public class MaskWordConfigItem : ConfigItem
{
    public string MaskWord;
    public override void Init(string[] contents)
    {
        ID = Convert.ToString(contents[0]);
        MaskWord = Convert.ToString(contents[1]);
    }
}
