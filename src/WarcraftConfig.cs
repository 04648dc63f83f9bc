/*
 * Describes one item per table row, keyed by a unique ID of the form id_level. Items come from
 * three paths: the parameterless constructor blanks every field, the constructor over a fetched
 * record copies only its ID and level and composes the key, and Init fills fields from a row. The
 * key the fetch constructor writes has the layout Init splits to recover warcraf_id, so both paths
 * read the part before the first underscore as the same number.
 */
using System;
using LinKingLib.ScriptCommon.Datas;
using UnityEngine;

/// <summary>
/// 圣器配置表
/// </summary>
[CfgType(EmCfgType.WarcraftData)]
public class WarcraftConfig : ConfigData<WarcraftConfigItem>
{

}

[Serializable]
[CfgType(EmCfgType.WarcraftData)]
public class WarcraftConfigItem : ConfigItem
{
    /// <summary>
    /// 唯一ID
    /// </summary>
    public string warcrafUid;
    /// <summary>
    /// 圣器ID
    /// </summary>
    public int warcraf_id;
    /// <summary>
    /// 圣器类型 0、圣盾 1、圣杖 2、圣冠 3、圣靴
    /// </summary>
    public int type;
    /// <summary>
    /// 圣器等级
    /// </summary>
    public int Level;
    /// <summary>
    /// 圣器使用等级
    /// </summary>
    public int Use_level;
    /// <summary>
    /// 圣器强化最大等级
    /// </summary>
    public int Max_level;
    /// <summary>
    /// 圣器颜色品质 0白色 1绿色 2蓝色 3紫色 4橙色 5红色
    /// </summary>
    public int Quality;
    /// <summary>
    /// 圣器出售价格
    /// </summary>
    public int SellPrice;
    /// <summary>
    /// 圣器效果ID
    /// </summary>
    public int Eft_Id;
    /// <summary>
    /// 圣器效果类型1
    /// </summary>
    public int EftType1;
    /// <summary>
    /// 圣器效果值1
    /// </summary>
    public int EftValue1;
    /// <summary>
    /// 圣器效果类型2
    /// </summary>
    public int EftType2;
    /// <summary>
    /// 圣器效果值2
    /// </summary>
    public int EftValue2;
    /// <summary>
    /// 圣器效果类型3
    /// </summary>
    public int EftType3;
    /// <summary>
    /// 圣器效果值3
    /// </summary>
    public int EftValue3;
    /// <summary>
    /// 圣器属性是否百分比
    /// </summary>
    public bool IsPercent;
    /// <summary>
    /// 战力提示
    /// </summary>
    public int FightPower;
    /// <summary>
    /// 圣器强化奖励经验
    /// </summary>
    public int base_exp;
    /// <summary>
    /// 图标
    /// </summary>
    public string Icon;
    /// <summary>
    /// 名称
    /// </summary>
    public string Name;
    /// <summary>
    /// 圣器激活描述
    /// </summary>
    public string Desc;
    /// <summary>
    /// buffID
    /// </summary>
    public int BuffId;

    /// <summary>
    /// Sets every field to zero, false or an empty string, so when Init skips an empty column 0,
    /// warcrafUid stays an empty string rather than null.
    /// </summary>
    public WarcraftConfigItem()
    {
        warcrafUid = String.Empty;
        warcraf_id = 0;
        type = 0;
        Level = 0;
        Use_level = 0;
        Max_level = 0;
        Quality = 0;
        SellPrice = 0;
        Eft_Id = 0;
        EftType1 = 0;
        EftValue1 = 0;
        EftType2 = 0;
        EftValue2 = 0;
        EftType3 = 0;
        EftValue3 = 0;
        IsPercent = false;
        FightPower = 0;
        base_exp = 0;
        Icon = String.Empty;
        Name = String.Empty;
        Desc = String.Empty;
        BuffId = 0;
    }

    /// <summary>
    /// Only warcraft_id and level come from data; every other field is zero or empty, ID is not
    /// assigned, and a null data throws NullReferenceException.
    /// </summary>
    public WarcraftConfigItem(SelleTra.Warcraft.WarCraftFetch data)
    {
        warcraf_id = data.warcraft_id;
        type = 0;
        Level = data.level;
        Use_level = 0;
        Max_level = 0;
        Quality = 0;
        // For warcraf_id 7 and Level 3 the key is "7_3", the same shape Init reads back.
        warcrafUid = string.Format("{0}_{1}", warcraf_id, Level);
        SellPrice = 0;
        Eft_Id = 0;
        EftType1 = 0;
        EftValue1 = 0;
        EftType2 = 0;
        EftValue2 = 0;
        EftType3 = 0;
        EftValue3 = 0;
        IsPercent = false;
        FightPower = 0;
        base_exp = 0;
        Icon = String.Empty;
        Name = String.Empty;
        Desc = String.Empty;
        BuffId = 0;
    }

    /// <summary>
    /// Needs 21 columns, indexes 0 to 20. An empty numeric cell is skipped and keeps the value the
    /// constructor set, but a non-empty cell that fails to parse still resets its field, because
    /// TryParse writes 0 to its out argument, so "abc" gives 0. Icon, Name and Desc are copied as
    /// they are, empty included.
    /// </summary>
    public override void Init(string[] contents)
    {
        ID = contents[0];
        // With an empty column 0, ID becomes empty while warcrafUid and warcraf_id keep their
        // earlier values.
        if (!string.IsNullOrEmpty(contents[0]))
        {
            warcrafUid = ID;
            // RemoveEmptyEntries drops blank pieces, so "12_5" and "_12_5" both give "12" first,
            // while an ID of only underscores gives no pieces and leaves warcraf_id unchanged.
            string[] warcarfs = warcrafUid.Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries);
            if (warcarfs != null && warcarfs.Length > 0)
            {
                int.TryParse(warcarfs[0], out warcraf_id);
            }
        }
        if (!string.IsNullOrEmpty(contents[1]))
        {
            int.TryParse(contents[1], out type);
        }
        if (!string.IsNullOrEmpty(contents[2]))
        {
            int.TryParse(contents[2], out Level);
        }
        if (!string.IsNullOrEmpty(contents[3]))
        {
            int.TryParse(contents[3], out Use_level);
        }
        if (!string.IsNullOrEmpty(contents[4]))
        {
            int.TryParse(contents[4], out Max_level);
        }
        if (!string.IsNullOrEmpty(contents[5]))
        {
            int.TryParse(contents[5], out Quality);
        }
        if (!string.IsNullOrEmpty(contents[6]))
        {
            int.TryParse(contents[6], out SellPrice);
        }
        if (!string.IsNullOrEmpty(contents[7]))
        {
            int.TryParse(contents[7], out Eft_Id);
        }
        if (!string.IsNullOrEmpty(contents[8]))
        {
            int.TryParse(contents[8], out EftType1);
        }
        if (!string.IsNullOrEmpty(contents[9]))
        {
            int.TryParse(contents[9], out EftValue1);
        }
        if (!string.IsNullOrEmpty(contents[10]))
        {
            int.TryParse(contents[10], out EftType2);
        }
        if (!string.IsNullOrEmpty(contents[11]))
        {
            int.TryParse(contents[11], out EftValue2);
        }
        if (!string.IsNullOrEmpty(contents[12]))
        {
            int.TryParse(contents[12], out EftType3);
        }
        if (!string.IsNullOrEmpty(contents[13]))
        {
            int.TryParse(contents[13], out EftValue3);
        }
        if (!string.IsNullOrEmpty(contents[14]))
        {
            int spercent = 0;
            int.TryParse(contents[14], out spercent);
            // Any non-zero number, negative included, sets the flag; a cell that does not parse
            // yields 0 and so false.
            IsPercent = spercent == 0 ? false : true;
        }
        if (!string.IsNullOrEmpty(contents[15]))
        {
            int.TryParse(contents[15], out FightPower);
        }
        if (!string.IsNullOrEmpty(contents[16]))
        {
            int.TryParse(contents[16], out base_exp);
        }

        Icon = contents[17];
        Name = contents[18];
        Desc = contents[19];
        if (!string.IsNullOrEmpty(contents[20]))
        {
            int.TryParse(contents[20], out BuffId);
        }
    }
}
