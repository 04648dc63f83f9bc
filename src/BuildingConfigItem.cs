/*
 * Maps one building table row into a BuildingConfigItem, and BuildingConfig is the matching table
 * type, tagged with the same EmCfgType value. Init reads chosen columns by fixed index up to
 * column 29. It parses integers with Convert.ToInt32 and fractions with the invariant culture, so
 * a blank numeric cell throws FormatException.
 */
using System;
using System.Globalization;
using LinKingLib.ScriptCommon.Datas;
using Object = System.Object;

[CfgType(EmCfgType.BuildingData)]
public class BuildingConfig : ConfigData<BuildingConfigItem>
{
}

[Serializable]
[CfgType(EmCfgType.BuildingData)]
public class BuildingConfigItem : ConfigItem
{
    public string Name;
    public string Des;
    public int CostMoney;
    public int CostFood;
    public int Hp;
    public float AtkX;
    public float AtkY;
    public int GoldMax;
    public int FoodMax;
    public int CDTime;
    public string Icon;
    public int AtkJiacheng;
    public int DefNum;
    public double FoodAdd;
    public double GoldAdd;
    public EmBuildType BuildType;
    public int Level;
    public float AtkMax;

    public int CanUpLv;
    public string Pos_buildName;
    public string Pos_buildUpBtn;
    public string Pos_buildTexiao;

    public override void Init(string[] contents)
    {
        // The key joins column 0 (building type) and column 4 (level) with an underscore, so type
        // 3 at level 2 gets ID "3_2". The same column 0 also sets BuildType.
        this.ID = contents[0] + "_" + contents[4];

        this.BuildType = (EmBuildType) Convert.ToInt32(contents[0]);
        this.Name = contents[1];
        this.Icon = contents[2];
        this.Des = contents[3];
        this.Level = Convert.ToInt32(contents[4]);
        this.AtkMax = Convert.ToSingle(contents[5], CultureInfo.InvariantCulture);
        this.Hp = Convert.ToInt32(contents[6]);
        // AtkX and AtkY are floats but are parsed with Convert.ToInt32, so these cells must hold
        // whole numbers; "1.5" throws FormatException.
        this.AtkX = Convert.ToInt32(contents[7]);
        this.AtkY = Convert.ToInt32(contents[8]);
        this.CostMoney = Convert.ToInt32(contents[9]);
     
        // Column 13 follows column 9 here. Columns 10 to 12, and later 16 to 19 and 21, are not
        // read.
        this.GoldMax = Convert.ToInt32(contents[13]);
        this.FoodAdd = Convert.ToDouble(contents[14], CultureInfo.InvariantCulture);
        this.FoodMax = Convert.ToInt32(contents[15]);

        this.CDTime = Convert.ToInt32(contents[20]);
        this.CostFood = Convert.ToInt32(contents[22]);
        this.GoldAdd = Convert.ToDouble(contents[23], CultureInfo.InvariantCulture);
        this.CanUpLv = Convert.ToInt32(contents[24]);
        this.Pos_buildName = contents[25];
        this.Pos_buildUpBtn = contents[26];
        this.Pos_buildTexiao = contents[27];
    
        this.AtkJiacheng = Convert.ToInt32(contents[28]);

        this.DefNum = Convert.ToInt32(contents[29]);
    }
}
