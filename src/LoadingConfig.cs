/*
 * Pairs a container type with an item whose Init keeps cell 0 as the ID and cell 1 as the tip
 * text.
 */
using System;
using LinKingLib.ScriptCommon.Datas;

[CfgType(EmCfgType.LoadingData)]
public class LoadingConfig : ConfigData<LoadingConfigItem>
{

}

/// <summary>
/// 加载界面配置
/// </summary>
[CfgType(EmCfgType.LoadingData)]
[Serializable]
public class LoadingConfigItem : ConfigItem
{
    public string Tip;
    public override void Init(string[] contents)
    {
        ID = contents[0];
        Tip = contents[1];
    }
}
