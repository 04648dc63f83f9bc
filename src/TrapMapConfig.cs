/*
 * Trap placement table: each row of 12 columns gives an ID, a random flag, five locations in
 * columns 2 to 6 and five trap IDs in columns 7 to 11.
 */
using System;
using LinKingLib.ScriptCommon.Datas;

[CfgType(EmCfgType.TrapMapConfig)]
public class TrapMapConfig : ConfigData<TrapMapConfigItem>
{

}

[Serializable]
[CfgType(EmCfgType.TrapMapConfig)]
public class TrapMapConfigItem : ConfigItem
{
    public bool isRandom;
    public int Location1;
    public int Location2;
    public int Location3;
    public int Location4;
    public int Location5;
    public int TrapID1;
    public int TrapID2;
    public int TrapID3;
    public int TrapID4;
    public int TrapID5;
    public override void Init(string[] contents)
    {
        ID = contents[0];
        // Only the exact value 1 sets isRandom; 0 and 2 both give false, and an empty cell throws
        // FormatException rather than defaulting.
        isRandom = Convert.ToInt32(contents[1]) == 1;
        Location1 = Convert.ToInt32(contents[2]);
        Location2 = Convert.ToInt32(contents[3]);
        Location3 = Convert.ToInt32(contents[4]);
        Location4 = Convert.ToInt32(contents[5]);
        Location5 = Convert.ToInt32(contents[6]);
        TrapID1 = Convert.ToInt32(contents[7]);

        TrapID2 = Convert.ToInt32(contents[8]);
        TrapID3 = Convert.ToInt32(contents[9]);
        TrapID4 = Convert.ToInt32(contents[10]);
        TrapID5 = Convert.ToInt32(contents[11]);
    }
}
