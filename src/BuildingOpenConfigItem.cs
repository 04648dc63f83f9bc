/*
 * Defines the building-open table and its item, which copies columns 0 to 5 of a row by position.
 * The upgrade flag, open level and stage ID are parsed as integers, so a blank numeric cell throws
 * FormatException.
 */
using System;
using LinKingLib.ScriptCommon.Datas;

[CfgType(EmCfgType.BuildingOpenData)]
public class BuildingOpenConfig : ConfigData<BuildingOpenConfigItem>
{

}

[Serializable]
[CfgType(EmCfgType.BuildingOpenData)]
public class BuildingOpenConfigItem : ConfigItem
{
    public string Name;
    public int CanUp;
    public int OpenLevel;
    public int guankaId;
    public string FunctionDes;

    public override void Init(string[] contents)
    {
        this.ID = contents[0];  //内容序号
        this.Name = contents[1]; //建筑物名字

        this.CanUp = Convert.ToInt32(contents[2]); //可否升级
        this.OpenLevel = Convert.ToInt32(contents[3]); //等级开放
        this.guankaId = Convert.ToInt32(contents[4]); //关卡ID
        this.FunctionDes = contents[5]; //功能描述
    }
}
