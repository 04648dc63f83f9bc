using System;
using LinKingLib.ScriptCommon.Datas;

[CfgType(EmCfgType.SoundData)]
public class SoundConfig : ConfigData<SoundConfigItem>
{

}

/// <summary>
/// 声音配置
/// </summary>
[CfgType(EmCfgType.SoundData)]
[Serializable]
public class SoundConfigItem : ConfigItem
{
    /// <summary>
    /// 战斗开始
    /// </summary>
    public string Prepare;

    /// <summary>
    /// 战斗中
    /// </summary>
    public string AtkDefault;

    /// <summary>
    /// 大招
    /// </summary>
    public string SpSkill;

    /// <summary>
    /// 小技能
    /// </summary>
    public string Skill;

    /// <summary>
    /// 低血量
    /// </summary>
    public string Dange;

    /// <summary>
    /// 死亡
    /// </summary>
    public string Dead;

    /// <summary>
    /// Six sound names in columns 1 to 6 are copied as text without parsing, so blank cells do not
    /// throw. A row with fewer than seven columns does throw.
    /// </summary>
    public override void Init(string[] contents)
    {
        ID = contents[0];
        Prepare = contents[1];
        AtkDefault = contents[2];
        SpSkill = contents[3];
        Skill = contents[4];
        Dange = contents[5];
        Dead = contents[6];
    }
}
