/*
 * Turns one row of the buff table, given as an array of cell strings, into a BuffConfigItem. Init
 * reads columns 0 through 34 by fixed position into the public fields, so a row must have at least
 * 35 cells or indexing throws IndexOutOfRangeException. Whole-number columns go through
 * Convert.ToInt32, on/off columns are integers compared with 1, and fractional columns are parsed
 * with the invariant culture. No cell is checked for blank text, so an empty numeric cell makes
 * Init throw FormatException.
 */
using System;
using System.Globalization;
using LinKingLib.ScriptCommon.Datas;

/// <summary>
/// BuffItem 中 需要添加其属性.
/// </summary>
[Serializable]
[CfgType(EmCfgType.BuffData)]
public class BuffConfigItem : ConfigItem
{
    // 名称
    public string BuffName;

    // 叠加到哪个技能
    public int CoverID;

    // BuffType Buff类型
    public int BuffType;

    // 关联技能
    public string SkillID;

    // 持续时间
    public int TimeOfDuration;

    // 是否是百分比
    public bool Percentage;

    // 加成攻击
    public bool ApdAtk;

    // 加成防御
    public bool ApdDef;

    // 加成血量
    public bool ApdHp;

    // 加成命中
    public bool ApdHit;

    // 加成暴击
    public bool ApdCrit;

    // 加成闪避
    public bool ApdDge;

    // 加成移动速度
    public bool ApdMoveSpeed;

    // 加成攻击速度
    public bool ApdAtkSpeed;

    //生命扣除后加到攻击上
    public bool SuckBlood;

    // 模型大小比例
    public float ModelScale;

    // 无法移动
    public bool CantMove;

    // 无法攻击
    public bool CantAttack;

    // 生命值增减
    public int AddHp;

    // 增减次数
    public int AddCount;

    // 间隔时间
    public float AddIntervalTime;

    // 扣除伤害
    public bool SubDmg;

    // 增加伤害
    public bool AddDmg;

    // 增加能量
    public int AddEnergy;

    // 反弹伤害
    public bool ReboundDmg;

    // 系数1
    public float Coefficient1;

    // 系数2
    public float Coefficient2;

    // 系数3
    public float Coefficient3;

    //是否光环
    public bool IsHalo;

    //是否眩晕
    public bool IsDizziness;

    //是否会加武器
    public bool IsAddWeapon;

    //是否舞蹈
    public bool IsDance;

    //血量检查
    public float HpCheck;

    //获得该buff时可能增加的新buff
    public int AddBuffID;

    #region 继承函数
    /// <summary>
    /// 初始化.
    /// </summary>
    /// <param name="contents">内容.</param>
    public override void Init(string[] contents)
    {
        // ID keeps column 0 as raw text, unlike the other ID columns such as CoverID and
        // AddBuffID, which are parsed to integers.
        this.ID = contents[0];
        this.BuffName = contents[1];
        this.CoverID = Convert.ToInt32(contents[2]);
        this.BuffType = Convert.ToInt32(contents[3]);
        this.SkillID = contents[4];
        this.TimeOfDuration = Convert.ToInt32(contents[5]);
        // This is the rule for every bool column: the flag is true only when the cell parses to
        // exactly 1, so 0, 2 or -1 all give false.
        this.Percentage = Convert.ToInt32(contents[6]) == 1;
        this.ApdAtk = Convert.ToInt32(contents[7]) == 1;
        this.ApdDef = Convert.ToInt32(contents[8]) == 1;
        this.ApdHp = Convert.ToInt32(contents[9]) == 1;
        this.ApdHit = Convert.ToInt32(contents[10]) == 1;
        this.ApdCrit = Convert.ToInt32(contents[11]) == 1;
        this.ApdDge = Convert.ToInt32(contents[12]) == 1;
        this.ApdMoveSpeed = Convert.ToInt32(contents[13]) == 1;
        this.ApdAtkSpeed = Convert.ToInt32(contents[14]) == 1;
        this.SuckBlood = Convert.ToInt32(contents[15]) == 1;
        // float.Parse and Convert.ToSingle read a dot as the decimal separator.
        this.ModelScale = float.Parse(contents[16], CultureInfo.InvariantCulture);
        this.CantMove = Convert.ToInt32(contents[17]) == 1;
        this.CantAttack = Convert.ToInt32(contents[18]) == 1;
        // AddHp, AddCount and AddIntervalTime come from adjacent columns 19 to 21. Only the
        // interval is fractional, so "0.5" is accepted there but throws in the two integer
        // columns.
        this.AddHp = Convert.ToInt32(contents[19]);
        this.AddCount = Convert.ToInt32(contents[20]);
        this.AddIntervalTime = Convert.ToSingle(contents[21], CultureInfo.InvariantCulture);
        this.SubDmg = Convert.ToInt32(contents[22]) == 1;
        this.AddDmg = Convert.ToInt32(contents[23]) == 1;
        this.AddEnergy = Convert.ToInt32(contents[24]);
        this.ReboundDmg = Convert.ToInt32(contents[25]) == 1;
        // The three coefficients use float.Parse, which rejects an empty cell with FormatException
        // rather than defaulting to 0.
        this.Coefficient1 = float.Parse(contents[26], CultureInfo.InvariantCulture);
        this.Coefficient2 = float.Parse(contents[27], CultureInfo.InvariantCulture);
        this.Coefficient3 = float.Parse(contents[28], CultureInfo.InvariantCulture);
        this.IsHalo = Convert.ToInt32(contents[29]) == 1;
        this.IsDizziness = Convert.ToInt32(contents[30]) == 1;
        this.IsAddWeapon = Convert.ToInt32(contents[31]) == 1;
        this.IsDance = Convert.ToInt32(contents[32]) == 1;
        // HpCheck is fractional, for example "0.3" gives 0.3f. AddBuffID in column 34 is the last
        // cell read.
        this.HpCheck = float.Parse(contents[33], CultureInfo.InvariantCulture);
        this.AddBuffID = Convert.ToInt32(contents[34]);
    }
    #endregion
}
