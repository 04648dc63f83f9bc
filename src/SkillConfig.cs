using System;
using System.Globalization;
using LinKingLib.ScriptCommon.Datas;

[CfgType(EmCfgType.SkillData)]
public class SkillConfig : ConfigData<SkillConfigItem>
{

}

[CfgType(EmCfgType.SkillData)]
[Serializable]
public class SkillConfigItem : ConfigItem
{
    /// <summary>
    /// 技能名称
    /// </summary>
    public string SkillName;

    /// <summary>
    /// 技能类型
    /// </summary>
    public string SkillType;

    /// <summary>
    /// 技能子类型
    /// </summary>
    public string SubSkillType;

    /// <summary>
    /// 释放的技能ID
    /// </summary>
    public string PlaySkillId;

    /// <summary>
    /// 受击方身上的技能
    /// </summary>
    public string HitSkillId;

    public string Des;
    /// <summary>
    /// 冷却
    /// </summary>
    public float CD;


    public float Prob;

    /// <summary>
    /// buff
    /// </summary>
    public int BufferID;

    public int BufferID2;

    public int BufferID3;

    /// <summary>
    /// 目标类型 1 敌方全部 2 敌方随机3人 3 敌人物理攻击最低的人 4敌人法术攻击最低的人 5敌人技攻最低的人  ```
    /// </summary>
    public int TargetType;

    /// <summary>
    /// 伤害系数1
    /// </summary>
    public float HurtCoefficient1;

    /// <summary>
    /// 伤害系数2
    /// </summary>
    public float HurtCoefficient2;

    /// <summary>
    /// 伤害系数3
    /// </summary>
    public float HurtCoefficient3;

    public bool Percentage;

    public float SuckBlood;

    /// <summary>
    /// 吸能
    /// </summary>
    public float SuckEngry;

    public float HurtSelf;

    public int SeachType;

    public int EffID;

    public float PlayTime;
    public float ApdHit;
    public float X;
    public int RowType;

    public string Des2;

    public bool isBinding;

    /// <summary>
    /// 是否为投射轨道 0没有 1有
    /// </summary>
    public bool IsRotation;

    /// <summary>
    /// Columns 19 to 22 and 31 are not read, and the row needs 34 columns. SkillName comes late, at
    /// column 24.
    /// </summary>
    public override void Init(string[] contents)
    {
        ID = contents[0];
        SkillType = contents[1];

        SubSkillType = contents[2];
        CD = Convert.ToSingle(contents[3], CultureInfo.InvariantCulture);
        Prob = Convert.ToSingle(contents[4], CultureInfo.InvariantCulture);
        BufferID = Convert.ToInt32(contents[5]);
        BufferID2 = Convert.ToInt32(contents[6]);
        BufferID3 = Convert.ToInt32(contents[7]);
        TargetType = Convert.ToInt32(contents[8]);

        // float.Parse throws on a null cell, while Convert.ToSingle returns 0. Both throw on an
        // empty cell, and both read a dot as the decimal separator.
        HurtCoefficient1 = float.Parse(contents[9], CultureInfo.InvariantCulture);
        HurtCoefficient2 = float.Parse(contents[10], CultureInfo.InvariantCulture);
        HurtCoefficient3 = float.Parse(contents[11], CultureInfo.InvariantCulture);
        // Only 1 turns the flag on, and the same holds for isBinding and IsRotation. An empty cell
        // throws.
        Percentage = Convert.ToInt32(contents[12]) == 1;
        SuckBlood = float.Parse(contents[13], CultureInfo.InvariantCulture);
        HurtSelf = float.Parse(contents[14], CultureInfo.InvariantCulture);
        SeachType = Convert.ToInt32(contents[15]);
        ApdHit = Convert.ToSingle(contents[16], CultureInfo.InvariantCulture);
        X = Convert.ToSingle(contents[17], CultureInfo.InvariantCulture);
        RowType = Convert.ToInt32(contents[18]);


        SuckEngry = float.Parse(contents[23], CultureInfo.InvariantCulture);

        SkillName = contents[24];

        PlaySkillId = contents[25];
        HitSkillId = contents[26];
        EffID = Convert.ToInt32(contents[27]);
        PlayTime = float.Parse(contents[28], CultureInfo.InvariantCulture);
        isBinding = Convert.ToInt32(contents[29]) == 1;
        Des = contents[30];
        Des2 = contents[32];

        //投射轨道
        IsRotation = Convert.ToInt32(contents[33]) == 1;
    }
}
