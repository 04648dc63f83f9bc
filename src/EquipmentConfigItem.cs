/*
 * Defines the equipment table and its item. Init reads a row by fixed position through column 21.
 * ID, level, duration, fight power, part and command are always parsed, as are columns 14 to 20.
 * The stat bonus columns and the compound ID are parsed only when non-empty, so a blank cell there
 * leaves the field at 0 instead of throwing.
 */
using System;
using System.Globalization;
using LinKingLib.ScriptCommon.Datas;

[CfgType(EmCfgType.EquipmentData)]
public class EquipmentConfig : ConfigData<EquipmentConfigItem>
{

}

/// <summary>
/// 装备配置项
/// </summary>
[Serializable]
[CfgType(EmCfgType.EquipmentData)]
public class EquipmentConfigItem : ConfigItem
{
    /// <summary>
    /// 等级
    /// </summary>
    public int Level;

    /// <summary>
    /// 持续时间
    /// </summary>
    public long KeepTime;

	public float FightPower;

    /// <summary>
    /// 部位
    /// </summary>
    public int Part;

    /// <summary>
    /// 命令（技能类型）
    /// </summary>
    public int Cmd;

    /// <summary>
    /// 血量
    /// </summary>
    public int HpMaxAdd;

    /// <summary>
    /// 攻击
    /// </summary>
    public int AtkMaxAdd;

    /// <summary>
    /// 回血
    /// </summary>
    public int Recover;

    /// <summary>
    /// 防御
    /// </summary>
    public int DefAdd;

    /// <summary>
    /// 命中
    /// </summary>
    public float HitAdd;

    /// <summary>
    /// 闪避
    /// </summary>
    public float DgeAdd;

    /// <summary>
    /// 暴击
    /// </summary>
    public float CritAdd;

	public float AtkX;

	public int AtkY;

	public int BufferID;

	public string ModelID;

	public int Grade;

	public EmEquipType EquipType;

	public string ItemName;

	public int CompoundId;

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="contents">内容</param>
    public override void Init(string[] contents)
    {
        this.ID = contents[0];
        this.Level = Convert.ToInt32(contents[1]);          // LV1 LV2  LV3
        // KeepTime is parsed as a long, so durations beyond the int range fit.
        this.KeepTime = Convert.ToInt64(contents[2]);
		this.FightPower = Convert.ToSingle(contents[3], CultureInfo.InvariantCulture);
        this.Part = Convert.ToInt32(contents[4]);
        this.Cmd = Convert.ToInt32(contents[5]);
        // Column 7 is skipped: HpMaxAdd reads column 6 and AtkMaxAdd reads column 8.
        if (!string.IsNullOrEmpty(contents[6]))
        {
            this.HpMaxAdd = Convert.ToInt32(contents[6]);// Hp
        }

        if (!string.IsNullOrEmpty(contents[8]))
        {
            this.AtkMaxAdd = Convert.ToInt32(contents[8]);
        }

        if (!string.IsNullOrEmpty(contents[9]))
        {
            this.Recover = Convert.ToInt32(contents[9]);// 回血
        }

        if (!string.IsNullOrEmpty(contents[10]))
        {
            this.DefAdd = Convert.ToInt32(contents[10]);// Def
        }

        if (!string.IsNullOrEmpty(contents[11]))
        {
            // Hit, dodge and crit bonuses are fractional and use the invariant culture, so "0.05"
            // means 0.05 on any locale.
            this.HitAdd = Convert.ToSingle(contents[11], CultureInfo.InvariantCulture);//  Hit
        }

        if (!string.IsNullOrEmpty(contents[12]))
        {
            this.DgeAdd = Convert.ToSingle(contents[12], CultureInfo.InvariantCulture);//  Dge
        }

        if (!string.IsNullOrEmpty(contents[13]))
        {
            this.CritAdd = Convert.ToSingle(contents[13], CultureInfo.InvariantCulture);//  Crit
        }

		// This parse passes no culture, so it follows the current culture's decimal separator,
		// unlike the bonus columns above. An empty cell throws FormatException.
		this.AtkX = Convert.ToSingle (contents [14]);

		this.AtkY = Convert.ToInt32 (contents [15]);
		this.BufferID = Convert.ToInt32 (contents [16]);
		this.ModelID = contents [17];
		this.Grade = Convert.ToInt32 (contents [18]);
		// The integer in column 19 is cast to EmEquipType as is, so a number with no matching
		// member is still stored.
		this.EquipType = (EmEquipType)Convert.ToInt32 (contents [19]);
		this.ItemName = contents [20];
		// An empty compound cell leaves CompoundId at 0. The row still needs 22 cells, because
		// index 21 is read either way.
		if (!string.IsNullOrEmpty (contents [21])) {
			this.CompoundId = Convert.ToInt32 (contents [21]);
		}
    }
}
