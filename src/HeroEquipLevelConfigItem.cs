/*
 * Defines the hero equipment level table. Its items fill the level and stat fields inherited from
 * the abstract LevelDataItem using a row of integer cells.
 */
using System;
using LinKingLib.ScriptCommon.Datas;

[CfgType(EmCfgType.HeroEquipmentData)]
public class HeroEquipLevelConfig : ConfigData<HeroEquipLevelConfigItem>
{
}

[Serializable]
[CfgType(EmCfgType.HeroEquipmentData)]
public class HeroEquipLevelConfigItem : LevelDataItem
{
    public sealed override void Init(string[] contents)
    {
		this.ID = contents[0];

        // Column 0 serves both as the text ID and as Level. The stats follow in columns 1 to 6 in
        // the order Atk, Def, HP, Hit, Crit, Dge, which differs from the field order in
        // LevelDataItem.
        this.Level = Convert.ToInt32(contents[0]);
        this.Atk = Convert.ToInt32(contents[1]);
        this.Def = Convert.ToInt32(contents[2]);
        this.HP = Convert.ToInt32(contents[3]);
        this.Hit = Convert.ToInt32(contents[4]);
        this.Crit = Convert.ToInt32(contents[5]);
        this.Dge = Convert.ToInt32(contents[6]);
    }
}

[Serializable]
public abstract class LevelDataItem : ConfigItem
{
    public int Level;
    public int HP;
    public int Atk;
    public int Def;
    public int Hit;
    public int Dge;
    public int Crit;
}
