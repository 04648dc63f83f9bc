using System;
using LinKingLib.ScriptCommon.Datas;

[CfgType(EmCfgType.Reward)]
public class RewardConfig : ConfigData<RewardConfigItem>
{

}

/// <summary>
/// 问斩的奖励
/// </summary>
[CfgType(EmCfgType.Reward)]
[Serializable]
public class RewardConfigItem : ConfigItem
{
    public int Gold;

    public int Food;

    /// <summary>
    /// 物品1ID
    /// </summary>
    public string ItemID1;

    /// <summary>
    /// 物品1品质
    /// </summary>
    public string Quality1;

    /// <summary>
    /// 物品1掉落权重
    /// </summary>
    public int SwapRate1;

    /// <summary>
    /// Kept as text, unlike the weight, so the cell is not checked at load.
    /// </summary>
    public string Count1;


    /// <summary>
    /// 物品2ID
    /// </summary>
    public string ItemID2;

    /// <summary>
    /// 物品2品质
    /// </summary>
    public string Quality2;

    /// <summary>
    /// 物品2掉落权重
    /// </summary>
    public int SwapRate2;

    public string Count2;


    /// <summary>
    /// 物品3ID
    /// </summary>
    public string ItemID3;

    /// <summary>
    /// 物品3品质
    /// </summary>
    public string Quality3;

    /// <summary>
    /// 物品3掉落权重
    /// </summary>
    public int SwapRate3;

    public string Count3;


    /// <summary>
    /// 物品4ID
    /// </summary>
    public string ItemID4;

    /// <summary>
    /// 物品4品质
    /// </summary>
    public string Quality4;

    /// <summary>
    /// 物品4掉落权重
    /// </summary>
    public int SwapRate4;

    public string Count4;
    

    /// <summary>
    /// 物品5ID
    /// </summary>
    public string ItemID5;

    /// <summary>
    /// 物品5品质
    /// </summary>
    public string Quality5;

    /// <summary>
    /// 物品5掉落权重
    /// </summary>
    public int SwapRate5;

    public string Count5;




    /// <summary>
    /// 物品6ID
    /// </summary>
    public string ItemID6;

    /// <summary>
    /// 物品6品质
    /// </summary>
    public string Quality6;

    /// <summary>
    /// 物品6掉落权重
    /// </summary>
    public int SwapRate6;

    public string Count6;



    /// <summary>
    /// 物品7ID
    /// </summary>
    public string ItemID7;

    /// <summary>
    /// 物品7品质
    /// </summary>
    public string Quality7;

    /// <summary>
    /// 物品7掉落权重
    /// </summary>
    public int SwapRate7;

    public string Count7;




    /// <summary>
    /// 物品8ID
    /// </summary>
    public string ItemID8;

    /// <summary>
    /// 物品8品质
    /// </summary>
    public string Quality8;

    /// <summary>
    /// 物品8掉落权重
    /// </summary>
    public int SwapRate8;

    public string Count8;




    /// <summary>
    /// 物品9ID
    /// </summary>
    public string ItemID9;

    /// <summary>
    /// 物品9品质
    /// </summary>
    public string Quality9;

    /// <summary>
    /// 物品9掉落权重
    /// </summary>
    public int SwapRate9;

    public string Count9;



    /// <summary>
    /// 物品10ID
    /// </summary>
    public string ItemID10;

    /// <summary>
    /// 物品10品质
    /// </summary>
    public string Quality10;

    /// <summary>
    /// 物品10掉落权重
    /// </summary>
    public int SwapRate10;

    public string Count10;




    /// <summary>
    /// Ten item slots of four columns each follow Gold and Food. Slot n starts at column 3 + 4(n -
    /// 1), so slot 10 spans columns 39 to 42 and a row needs 43 columns.
    /// </summary>
    public override void Init(string[] contents)
    {
        ID = contents[0];
        // Gold and Food must be integers; an empty cell throws.
        Gold = Convert.ToInt32(contents[1]);
        Food = Convert.ToInt32(contents[2]);
        ItemID1 = contents[3];
        Quality1 = contents[4];
        // Only the weight in each slot is parsed. ID, quality and count stay text, so an unused
        // slot may leave them blank, but its weight cell must hold a number because an empty cell
        // throws.
        SwapRate1 = Convert.ToInt32(contents[5]);
        Count1 = contents[6];
        ItemID2 = contents[7];
        Quality2 = contents[8];
        SwapRate2 = Convert.ToInt32(contents[9]);
        Count2 = contents[10];

        ItemID3 = contents[11];
        Quality3 = contents[12];
        SwapRate3 = Convert.ToInt32(contents[13]);
        Count3 = contents[14];

        ItemID4 = contents[15];
        Quality4 = contents[16];
        SwapRate4 = Convert.ToInt32(contents[17]);
        Count4 = contents[18];

        ItemID5 = contents[19];
        Quality5 = contents[20];
        SwapRate5 = Convert.ToInt32(contents[21]);
        Count5 = contents[22];

        ItemID6 = contents[23];
        Quality6 = contents[24];
        SwapRate6 = Convert.ToInt32(contents[25]);
        Count6 = contents[26];

        ItemID7 = contents[27];
        Quality7 = contents[28];
        SwapRate7 = Convert.ToInt32(contents[29]);
        Count7 = contents[30];

        ItemID8 = contents[31];
        Quality8 = contents[32];
        SwapRate8 = Convert.ToInt32(contents[33]);
        Count8 = contents[34];

        ItemID9 = contents[35];
        Quality9 = contents[36];
        SwapRate9 = Convert.ToInt32(contents[37]);
        Count9 = contents[38];

        ItemID10 = contents[39];
        Quality10 = contents[40];
        SwapRate10 = Convert.ToInt32(contents[41]);
        Count10 = contents[42];
    }
}
