/*
 * Builds one hero model entry from an array of string cells that must hold at least 69 entries,
 * since the highest index read is 68. Init fills fields in column order rather than declaration
 * order and jumps over several cells, so a field's column can only be found in Init. Whole numbers
 * use Convert.ToInt32 with the current culture, while decimals use Convert.ToSingle with the
 * invariant culture. The Partner list starts empty when the object is constructed, and Init only
 * appends to it.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using LinKingLib.ScriptCommon.Datas;

[CfgType(EmCfgType.ModelData)]
public class ModelConfig : ConfigData<ModelConfigItem>
{

}

[CfgType(EmCfgType.ModelData)]
[Serializable]
public class ModelConfigItem : ConfigItem
{
    public string Name;
    public string DefaultModel;
    public string Des;
    public int LevelMax;
    public int Star;
    public int Grade;
    public int SellGold;
    public int SellPoint;
    public string DieMsg;
    /// <summary>
    /// 英雄类型
    /// </summary>
    public int HeroType;
    public int CD;

    public int BigSkillID;

    public int LitSkillID;

    public int LitSkillID2;
    public int LitSkillID3;
    public int LitSkillID4;

    public int PsvSkillID;

    public int Power;

    public float Hit;

    public float Dge;

    public float Crit;

    public float AtkX;

    public int AtkY;

    public float AtkRate;

    public float MoveSpeed;

    public float AtkMax;

    public float Def;

    public float HP;

    /// <summary>
    /// 使用等级
    /// </summary>
    public int UseLv;

    /// <summary>
    /// 是否自动释放大招
    /// </summary>
    public bool AutoBigSkill;

    public int DrinkMaxCount;

    public int NeedGoldBond;

    public int CanBuy;

    public float HeAtk;

    public float HeDef;

    public float HeHp;

    public float HeHit;

    public float HeDge;

    public float HeCrit;

    public string HeName;

    public string HeDes;

    public int CostPopulation;

    /// <summary>
    /// 解锁等级
    /// </summary>
    public int UnlockLevel;

    public int NeedCount;

    /// <summary>
    /// Init appends without clearing, so each Init call adds to whatever the list already holds.
    /// </summary>
    public List<int> Partner = new List<int>();

    public bool IsMan;

    public EmHeroKindom Kingdom;

    public EmHeroAtrType AtrType;

    /// <summary>
    /// 英雄成长血量
    /// </summary>
    public float GrowHp;

    /// <summary>
    /// 英雄成长攻击
    /// </summary>
    public float GrowAtk;

    /// <summary>
    /// 英雄成长防御
    /// </summary>
    public float GrowDef;

    /// <summary>
    /// 命中
    /// </summary>
    public float GrowHit;

    /// <summary>
    /// 闪避
    /// </summary>
    public float GrowDge;

    /// <summary>
    /// 暴击
    /// </summary>
    public float GrowCrt;

    public string HeroTypeDes;

    /// <summary>
    /// 是否开启
    /// </summary>
    public int IsOpen;

    public string Aptitude;

    /// <summary>
    /// 是否开启神将
    /// </summary>
    public bool IsGodOpen;

    public override void Init(string[] contents)
    {
        ID = contents[0];
        Name = contents[1];
        DefaultModel = contents[2];
        Des = contents[3];
        LevelMax = Convert.ToInt32(contents[4]);
        Star = Convert.ToInt32(contents[5]);
        Grade = Convert.ToInt32(contents[6]);
        SellGold = Convert.ToInt32(contents[7]);
        SellPoint = Convert.ToInt32(contents[8]);
        DieMsg = contents[9];
        // The cell's integer is cast to the enum without a range check, so a number with no named
        // member still becomes an EmHeroAtrType value.
        AtrType = (EmHeroAtrType)Convert.ToInt32(contents[11]);
        HeroType = Convert.ToInt32(contents[12]);
        CD = Convert.ToInt32(contents[13]);
        BigSkillID = Convert.ToInt32(contents[14]);
        LitSkillID = Convert.ToInt32(contents[15]);
        LitSkillID2 = Convert.ToInt32(contents[16]);
        UseLv = Convert.ToInt32(contents[19]);
        AutoBigSkill = Convert.ToInt32(contents[20]) == 1;
        DrinkMaxCount = Convert.ToInt32(contents[21]);
        NeedGoldBond = Convert.ToInt32(contents[23]);
        CanBuy = Convert.ToInt32(contents[24]);
        Power = Convert.ToInt32(contents[28]);
        // InvariantCulture makes the dot the decimal separator, so "0.25" reads as 0.25 even where
        // the current culture uses a comma.
        Hit = Convert.ToSingle(contents[31], CultureInfo.InvariantCulture);
        Dge = Convert.ToSingle(contents[32], CultureInfo.InvariantCulture);
        Crit = Convert.ToSingle(contents[33], CultureInfo.InvariantCulture);
        AtkX = Convert.ToSingle(contents[34], CultureInfo.InvariantCulture);
        AtkY = Convert.ToInt32(contents[35]);
        AtkRate = Convert.ToSingle(contents[36], CultureInfo.InvariantCulture);
        MoveSpeed = Convert.ToSingle(contents[37], CultureInfo.InvariantCulture);
        HP = Convert.ToSingle(contents[39], CultureInfo.InvariantCulture);
        AtkMax = Convert.ToSingle(contents[41], CultureInfo.InvariantCulture);
        Def = Convert.ToSingle(contents[42], CultureInfo.InvariantCulture);

        HeAtk = Convert.ToSingle(contents[43], CultureInfo.InvariantCulture);
        HeDef = Convert.ToSingle(contents[44], CultureInfo.InvariantCulture);
        HeHp = Convert.ToSingle(contents[45], CultureInfo.InvariantCulture);
        HeHit = Convert.ToSingle(contents[46], CultureInfo.InvariantCulture);
        // HeCrit takes cell 47 and HeDge takes cell 48, the reverse of the order in which the
        // fields are declared.
        HeCrit = Convert.ToSingle(contents[47], CultureInfo.InvariantCulture);
        HeDge = Convert.ToSingle(contents[48], CultureInfo.InvariantCulture);

        HeName = contents[49];
        HeDes = contents[50];

        CostPopulation = Convert.ToInt32(contents[51]);

        UnlockLevel = Convert.ToInt32(contents[52]);

        NeedCount = Convert.ToInt32(contents[53]);

        // An empty or null cell leaves Partner empty. Otherwise the cell is split on commas and
        // each piece goes through int.Parse, so "3,7,12" adds 3, 7 and 12, while a trailing comma
        // gives an empty piece that throws FormatException.
        if (!string.IsNullOrEmpty(contents[54]))
        {
            var strs = contents[54].Split(',');
            for (int j = 0, jMax = strs.Length; j < jMax; j++)
                Partner.Add(int.Parse(strs[j]));
        }

        // Compared as text, so only the exact string "1" sets IsMan; " 1" or "01" give false,
        // unlike the Convert.ToInt32 checks used for the other flags.
        IsMan = contents[55] == "1";

        Kingdom = (EmHeroKindom)Convert.ToInt32(contents[56]);

        GrowHp = Convert.ToSingle(contents[57], CultureInfo.InvariantCulture);
        GrowAtk = Convert.ToSingle(contents[58], CultureInfo.InvariantCulture);
        GrowDef = Convert.ToSingle(contents[59], CultureInfo.InvariantCulture);
        GrowHit = Convert.ToSingle(contents[60], CultureInfo.InvariantCulture);
        GrowDge = Convert.ToSingle(contents[61], CultureInfo.InvariantCulture);
        GrowCrt = Convert.ToSingle(contents[62], CultureInfo.InvariantCulture);
        HeroTypeDes = contents[63];

        // IsOpen stays an int rather than a bool, so callers see the parsed cell value as it is.
        IsOpen = Convert.ToInt32(contents[64]);
        Aptitude = contents[65];

        IsGodOpen = Convert.ToInt32(contents[66]) == 1;

        // LitSkillID3 and LitSkillID4 are read last, from cells 67 and 68, well apart from
        // LitSkillID2 at cell 16.
        LitSkillID3 = Convert.ToInt32(contents[67]);
        LitSkillID4 = Convert.ToInt32(contents[68]);
    }
}
