using System;
using LinKingLib.ScriptCommon.Datas;

[CfgType(EmCfgType.LeagueData)]
public class LeagueConfig : ConfigData<LeagueConfigItem>
{

}

[Serializable]
[CfgType(EmCfgType.LeagueData)]
public class LeagueConfigItem : ConfigItem
{

    /// <summary>  
    /// Level *1      60/1000/4000/23000  间隔  4/23/80
    /// </summary>
    public int Res;
    /// <summary>
    /// 帮派人数上限  24  28  32  36  40  44  48  52  56  60  间隔  4/4/4
    /// </summary>
    public int Max_Members;
    /// <summary>
    /// 副帮主可以升级至15
    /// Level * 14   0/14/28/42/56/70   间隔  14   2/3/4/5/6 14
    /// </summary>
    public int Max_Manager;
    /// <summary>
    /// Level *1  0/1/2/3/4/5    间隔   1
    /// </summary>
    public int Max_MoneyLv;
    /// <summary>
    /// Level*1
    /// </summary>
    public int Max_WineLv;
    /// <summary>
    /// Level*1
    /// </summary>
    public int Max_ShopLv;
    /// <summary>
    /// Level*2   0/2/4/6/8/10    间隔  2
    /// </summary>
    public int Max_TrainLv;
 
    public override void Init(string[] contents)
    {
        // ID stays raw text; the seven columns after it must all be integers, or Convert.ToInt32
        // throws FormatException.
        this.ID = contents[0];//内容序号
        // Res is a 32-bit int, so a cell above 2147483647 throws OverflowException.
        this.Res = Convert.ToInt32(contents[1]);//拥有资源
        this.Max_Members = Convert.ToInt32(contents[2]);//成员上限

        this.Max_Manager = Convert.ToInt32(contents[3]);//管理人员上限
        this.Max_MoneyLv = Convert.ToInt32(contents[4]);//筹钱堂最大等级
        this.Max_WineLv = Convert.ToInt32(contents[5]);//酿酒坊最大等级
        this.Max_ShopLv = Convert.ToInt32(contents[6]);//杂货铺最大等级
        this.Max_TrainLv = Convert.ToInt32(contents[7]);//练功房最大等级
    }
}
