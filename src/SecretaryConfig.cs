/*
 * Reads one helper line: a name plus exactly eight sub-entries, each taken from six consecutive
 * cells, so the array needs 50 cells (2 + 8 × 6).
 */
using System;
using System.Collections.Generic;
using LinKingLib.ScriptCommon.Datas;

[CfgType(EmCfgType.SecretaryData)]
public class SecretaryConfig : ConfigData<SecretaryConfigItem>
{

}

/// <summary>
/// 小秘书配置
/// </summary>
[CfgType(EmCfgType.SecretaryData)]
[Serializable]
public class SecretaryConfigItem : ConfigItem
{
    /// <summary>
    /// 各条线名称
    /// </summary>
    public string Name;

    /// <summary>
    /// 各项提示列表
    /// </summary>
    public List<SecretaryItemConfigItem> SecretaryItemList;

    public override void Init(string[] contents)
    {
        ID = contents[0];
        Name = contents[1];
        SecretaryItemList = new List<SecretaryItemConfigItem>(8);
        // count walks the cells: sub-entry i starts at 2 + 6i, so the third one (i = 2) reads
        // cells 14 to 19.
        int count = 2;
        for (int i = 0; i < 8; i++)
        {
            SecretaryItemConfigItem item = new SecretaryItemConfigItem();
            item.itemid = contents[count++];
            item.itemname = contents[count++];
            item.itemdes = contents[count++];
            // An empty level cell leaves unlocklev at 0 instead of throwing; count still advances
            // on the next line, so the fields after it stay aligned.
            if (contents[count].Length > 0)
            {
                item.unlocklev = Convert.ToInt32(contents[count]);
            }
            count++;
            item.gotolinktype = contents[count++];
            item.gotolinkid = contents[count++];
            SecretaryItemList.Add(item);
        }
    }
}

/// <summary>
/// 小秘书配置数据子项
/// </summary>
[CfgType(EmCfgType.SecretaryData)]
[Serializable]
public class SecretaryItemConfigItem
{
    public string itemid;
    public string itemname;
    public string itemdes;
    public int unlocklev;
    public string gotolinktype;
    public string gotolinkid;
}
