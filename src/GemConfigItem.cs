/*
 * Describes a gem. GemConfigItem holds its identity, allowed holes, compound costs, stat bonuses,
 * up to three buff links with texts, display data and next-level ID, and GemConfig is the matching
 * table. The constructor first sets defaults, and Init then overwrites them from a row of cell
 * strings read by fixed position from column 0 to 26. Unlike most items here, Init does not throw
 * on bad numbers, because each numeric cell goes through a blank check and int.TryParse. The two
 * nested enums list hole positions and the resources used for compounding.
 */
using System;
using System.Collections.Generic;
using LinKingLib.ScriptCommon.Datas;

[CfgType(EmCfgType.GemData)]
public class GemConfig : ConfigData<GemConfigItem>
{
}

[Serializable]
[CfgType(EmCfgType.GemData)]
public class GemConfigItem : ConfigItem
{
    /// <summary>
    /// 宝石部位枚举
    /// </summary>
    public enum GemPosType
    {
        E_GEMPOS_NONE = -1,         //未初始化
        E_GEMPOS_WEAPON = 1,        //武器孔
        E_GEMPOS_JACKET = 2,        //衣服孔
        E_GEMPOS_SHOES = 3,         //鞋孔
        E_GEMPOS_SWORD = 4,         //剑孔
        E_GEMPOS_RING = 5,          //戒指孔
        E_GEMPOS_NECKLACE = 6,      //项链孔
    }

    /// <summary>
    /// 合成宝石消耗资源
    /// </summary>
    public enum GemResType
    {
        E_GEMRES_NONE = -1,         //未初始化
        E_GEMRES_CION = 1,          //铜钱
        E_GEMRES_WINE = 2,          //白酒
        E_GEMRES_GOLD = 3,          //元宝
    }

    /// <summary>
    /// 宝石ID
    /// </summary>
    public int GemId;
    /// <summary>
    /// 宝石类型ID
    /// </summary>
    public int GemTypeId;  
    /// <summary>
    /// 宝石等级
    /// </summary>
    public int GemLevel;
    /// <summary>
    /// 宝石是否镶嵌
    /// </summary>
    public bool IsGemOpen;
    /// <summary>
    /// 宝石特效ID
    /// </summary>
    public int GemEffectId;
    /// <summary>
    /// 该宝石可以镶嵌孔
    /// </summary>
    public List<GemPosType> GemPosList;
   
    /// <summary>
    /// 分解获得碎片数量
    /// </summary>                        
    public int GemDecomposeNum; 
    /// <summary>
    /// 合成所需碎片数量
    /// </summary>
    public int GemPieceNum;            
    /// <summary>
    /// 合成所需资源类型
    /// </summary>
    public GemResType GemResCurrentType;
    /// <summary>
    /// 合成所需资源数量
    /// </summary>                            
    public int GemResNum; 
    
    /// <summary>
    /// 攻击
    /// </summary>                           
    public int GemAttack;          
    /// <summary>
    /// 生命
    /// </summary>
    public int GemLife;
    /// <summary>
    /// 暴击
    /// </summary>
    public int GemCrit;                      
    /// <summary>
    /// 防御
    /// </summary>
    public int GemDefense;
    /// <summary>
    /// 命中
    /// </summary>                              
    public int GemHit;                 
    /// <summary>
    /// 闪避
    /// </summary>                             
    public int GemDodge;

    /// <summary>
    /// Buffer表ID01
    /// </summary>
    public int GemBuff01;
    /// <summary>
    /// 宝石文字描述
    /// </summary>
    public string GemDesc01;
    /// <summary>
    /// Buffer表ID02
    /// </summary>
    public int GemBuff02;
    /// <summary>
    /// 宝石文字描述
    /// </summary>
    public string GemDesc02;
    /// <summary>
    /// Buffer表ID03
    /// </summary>
    public int GemBuff03;
    /// <summary>
    /// 宝石文字描述
    /// </summary>
    public string GemDesc03;
    
    /// <summary>
    /// 宝石名称
    /// </summary>
    public string Name;
    /// <summary>
    /// 宝石图标Icon
    /// </summary>
    public string Icon;
    /// <summary>
    /// 品质（颜色）
    /// </summary>
    public int Quality;
    /// <summary>
    /// 战力
    /// </summary>
    public int FightPower;
    /// <summary>
    /// 下一级宝石ID，用于合成 
    /// </summary>
    public int GemNextId;

    /// <summary>
    /// Sets every field to a blank default and creates GemPosList, so fields whose cells are blank
    /// in Init keep 0, empty text or E_GEMRES_NONE.
    /// </summary>
    public GemConfigItem()
    {
        GemId = 0;
        GemTypeId = 0;
        GemLevel = 0;
        IsGemOpen = false;
        GemEffectId = 0;
        GemPosList = new List<GemPosType>();
        GemDecomposeNum = 0;
        GemPieceNum = 0;
        GemResCurrentType = GemResType.E_GEMRES_NONE;
        GemResNum = 0;
        GemAttack = 0;
        GemLife = 0;
        GemCrit = 0;
        GemDefense = 0;
        GemHit = 0;
        GemDodge = 0;
        GemBuff01 = 0;
        GemDesc01 = string.Empty;
        GemBuff02 = 0;
        GemDesc02 = string.Empty;
        GemBuff03 = 0;
        GemDesc03 = string.Empty;
        Icon = string.Empty;
        Name = string.Empty;
        Quality = 0;
        FightPower = 0;
        GemNextId = 0;
    }

    #region [继承接口...]
    public override void Init(string[] contents)
    {
        // Numeric cells use int.TryParse behind a blank check. A blank cell keeps the constructor
        // default, while non-numeric text sets the field to 0, because TryParse writes 0 on
        // failure.
        if (!string.IsNullOrEmpty(contents[0]))
        {
            int.TryParse(contents[0], out GemId);
        }
        // ID is rebuilt from the parsed number, so "007" becomes "7", and a blank or non-numeric
        // column 0 gives "0".
        this.ID = GemId.ToString();
        if (!string.IsNullOrEmpty(contents[1]))
        {
            int.TryParse(contents[1], out GemTypeId);
        }
        if (!string.IsNullOrEmpty(contents[2]))
        {
            int.TryParse(contents[2], out GemLevel);
        }
        if (!string.IsNullOrEmpty(contents[3]))
        {
            int nOpen = 0;
            int.TryParse(contents[3], out nOpen);
            // Any nonzero number marks the gem as open; 0 or non-numeric text leaves it false.
            IsGemOpen = (nOpen == 0) ? false : true;
        }
        if (!string.IsNullOrEmpty(contents[4]))
        {
            int.TryParse(contents[4], out GemEffectId);
        }
        string strGemPosType = contents[5];
        if (!string.IsNullOrEmpty(strGemPosType))
        {
            // Hole types are separated by the ideographic comma "、". For example, "1、3" adds
            // E_GEMPOS_WEAPON and E_GEMPOS_SHOES, and RemoveEmptyEntries drops empty pieces such
            // as the one in "1、、3".
            string[] strPosType = strGemPosType.Split(new string[] { "、" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string item in strPosType)
            {
                int nT = 0;
                // A non-numeric piece becomes 0, which is not a GemPosType member, and it is still
                // added. Entries are appended to the list created in the constructor.
                int.TryParse(item, out nT);
                GemPosList.Add((GemPosType)nT);
            }
        }
        if (!string.IsNullOrEmpty(contents[6]))
        {
            int.TryParse(contents[6], out GemDecomposeNum);
        }
        if (!string.IsNullOrEmpty(contents[7]))
        {
            int.TryParse(contents[7], out GemPieceNum);
        }
        if (!string.IsNullOrEmpty(contents[8]))
        {
            // The -1 start value does not survive a failed parse: TryParse sets nTemp to 0, which
            // is not a GemResType member. Only a blank cell keeps E_GEMRES_NONE.
            int nTemp = -1;
            int.TryParse(contents[8], out nTemp);
            GemResCurrentType = (GemResType)nTemp;
        }
        if (!string.IsNullOrEmpty(contents[9]))
        {
            int.TryParse(contents[9], out GemResNum);
        }
        if (!string.IsNullOrEmpty(contents[10]))
        {
            int.TryParse(contents[10], out GemAttack);
        }
        if (!string.IsNullOrEmpty(contents[11]))
        {
            int.TryParse(contents[11], out GemLife);
        }
        if (!string.IsNullOrEmpty(contents[12]))
        {
            int.TryParse(contents[12], out GemCrit);
        }
        if (!string.IsNullOrEmpty(contents[13]))
        {
            int.TryParse(contents[13], out GemDefense);
        }
        if (!string.IsNullOrEmpty(contents[14]))
        {
            int.TryParse(contents[14], out GemHit);
        }
        if (!string.IsNullOrEmpty(contents[15]))
        {
            int.TryParse(contents[15], out GemDodge);
        }
        if (!string.IsNullOrEmpty(contents[16]))
        {
            int.TryParse(contents[16], out GemBuff01);
        }
        // Description, name and icon cells are copied as they are, with no parsing, so they cannot
        // throw.
        GemDesc01 = contents[17];
        if (!string.IsNullOrEmpty(contents[18]))
        {
            int.TryParse(contents[18], out GemBuff02);
        }
        GemDesc02 = contents[19];
        if (!string.IsNullOrEmpty(contents[20]))
        {
            int.TryParse(contents[20], out GemBuff03);
        }
        GemDesc03 = contents[21];
        Name = contents[22];
        Icon = contents[23];
        if (!string.IsNullOrEmpty(contents[24]))
        {
            int.TryParse(contents[24], out Quality);
        }
        if (!string.IsNullOrEmpty(contents[25]))
        {
            int.TryParse(contents[25], out FightPower);
        }
        if (!string.IsNullOrEmpty(contents[26]))
        {
            // GemNextId comes from column 26, the last cell read, so a row needs at least 27 cells
            // or Init throws IndexOutOfRangeException.
            int.TryParse(contents[26], out GemNextId);
        }
    }
    #endregion [继承接口...]
}
