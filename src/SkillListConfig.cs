/*
 * Maps a skill list ID in cell 0 to its resource name in cell 1, so each item needs an array of at
 * least two cells.
 */
using System;
using LinKingLib.ScriptCommon.Datas;

[CfgType(EmCfgType.SkillListData)]
public class SkillListConfig : ConfigData<SkillListConfigItem>
{

}

/// <summary>
/// 武将技能配置
/// </summary>
[CfgType(EmCfgType.SkillListData)]
[Serializable]
public class SkillListConfigItem : ConfigItem
{

    /// <summary>
    /// 对应的资源名字
    /// </summary>
    public string ResName;
    public override void Init( string[] contents )
    {        
        ID = contents[0];
        ResName = contents[1];
    }
}
