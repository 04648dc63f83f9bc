/*
 * Trap table, tagged TrapConfig, whose rows give a buff, check timing and count, resurrection
 * count and time, effect ID, delay and level.
 */
using System;
using System.Globalization;
using LinKingLib.ScriptCommon.Datas;

[CfgType(EmCfgType.TrapConfig)]
public class TrapConfig : ConfigData<TrapConfigItem>
{

}

[Serializable]
[CfgType(EmCfgType.TrapConfig)]
public class TrapConfigItem : ConfigItem
{
    public int BuffID;
    public float CheckTime;
    public int CheckCount;
    public int ResurrectionCount;
    public float ResurrectionTime;
    public string EffID;
    public float DelayTime;
    public int Lv;
    /// <summary>
    /// Needs 9 columns. Convert.ToSingle parses with the invariant culture, so a decimal such as 0.5
    /// always uses a dot separator.
    /// </summary>
    public override void Init(string[] contents)
    {
        ID = contents[0];
        BuffID = Convert.ToInt32(contents[1]);
        // An empty cell throws FormatException here, as in every numeric column, so columns 1 to
        // 5, 7 and 8 must all be filled; EffID in column 6 may be blank.
        CheckTime = Convert.ToSingle(contents[2], CultureInfo.InvariantCulture);
        CheckCount = Convert.ToInt32(contents[3]);
        ResurrectionCount = Convert.ToInt32(contents[4]);
        ResurrectionTime = Convert.ToSingle(contents[5], CultureInfo.InvariantCulture);
        EffID = contents[6];
        DelayTime = Convert.ToSingle(contents[7], CultureInfo.InvariantCulture);
        Lv = Convert.ToInt32(contents[8]);
    }
}
