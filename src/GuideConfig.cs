/*
 * Holds guide data: EGuideStepsConfigItem turns one table row into a guide step, GuideData
 * collects the steps of one guide, and GuideCfg points a level or battle argument at a
 * GuidelMapper carrying a step ID and guide ID. Both ScriptableObject classes answer lookups with
 * a linear scan that returns the first match by exact, case-sensitive string equality, or null
 * when nothing matches.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using LinKingLib.ScriptCommon.Datas;
using UnityEngine;

public class EGuideStepsConfig : ConfigData<EGuideStepsConfigItem>
{

}

[Serializable]
public class EGuideStepsConfigItem : ConfigItem  
{

    /// <summary>
    /// 引导步ID
    /// </summary>
    public string StepID;    

    /// <summary>
    /// 引导ID
    /// </summary>
    public string GuideID;    

    /// <summary>
    /// 功能类型
    /// </summary>
    public int FuncType;  

    /// <summary>
    /// 功能传参
    /// </summary> 
    public string Args;   

    public string NextID;   

    /// <summary>
    /// 跳转引导步ID
    /// </summary> 
    public string GotoID;   

    public string Scene;    

    public string UI;   

    public float PosX;    

    public float PosY;   

    public int CooType;   

    public int Anchor; 

    public int Ori; 

    public int UniqueCollider;  

    public string Des;   

    public int IsLeft;  

    public int LvMax;    

    public string TargetName;    

    /// <summary>
    /// Needs 20 columns, and columns 14 and 15 are never read. Convert.ToSingle uses the invariant
    /// culture for PosX and PosY.
    /// </summary>
    public override void Init(string[] contents)
    {
        this.StepID = contents[0]; 
        this.GuideID = contents[1]; 
        // Convert.ToInt32 throws FormatException on an empty or non-numeric cell, so every integer
        // column in the row must be filled.
        this.FuncType = System.Convert.ToInt32(contents[2]); 
        this.Args = contents[3]; 
        this.NextID =contents[4];
        this.GotoID = contents[5]; 
        this.Scene = contents[6]; 
        this.UI = contents[7]; 
        this.PosX =System.Convert.ToSingle(contents[8], CultureInfo.InvariantCulture) ; 
        this.PosY = System.Convert.ToSingle(contents[9], CultureInfo.InvariantCulture); 
        this.CooType = System.Convert.ToInt32(contents[10]); 
        this.Anchor = System.Convert.ToInt32(contents[11]); 
        this.Ori = System.Convert.ToInt32(contents[12]); 
        this.UniqueCollider = System.Convert.ToInt32(contents[13]); 
        this.Des = contents[16];
        this.IsLeft = System.Convert.ToInt32(contents[17]);
        this.LvMax = System.Convert.ToInt32(contents[18]);
        this.TargetName = contents[19]; 
    }
}


[Serializable]
public class GuideCfg : ScriptableObject
{
    public List<GuidelMapper> LevelMappers;
    public List<GuidelMapper> BattleMappers;

    /// <summary>
    /// Searches only LevelMappers; with duplicate Arg values the earliest entry wins, and a null
    /// list throws NullReferenceException from the foreach.
    /// </summary>
    public GuidelMapper GetStepIDByLevel(string lv)
    {
        foreach (var item in LevelMappers)
        {
            if (item.Arg == lv)
                return item;
        }

        return null;
    }
    /// <summary>
    /// Same scan over BattleMappers, kept apart from the level list so a level and a battle can
    /// share an Arg value without clashing.
    /// </summary>
    public GuidelMapper GetStepIDByBattle(string bid)
    {
        foreach (var item in BattleMappers)
        {
            if (item.Arg == bid)
                return item;
        }

        return null;
    }
}

[Serializable]
public class GuidelMapper
{
    public string Arg;
    public string StepID;
    public string GuideID;
}
 

[Serializable]
public class GuideData : ScriptableObject
{
    public string GuideID;
     
    public List<EGuideStepsConfigItem> Items = new List<EGuideStepsConfigItem>();

    /// <summary>
    /// Returns the first step whose StepID equals step, or null; Items starts as an empty list, so
    /// an unfilled GuideData returns null rather than throwing.
    /// </summary>
    public EGuideStepsConfigItem GetStep(string step)
    {
        foreach (var item in Items)
        {
            if (item.StepID == step)
                return item;
        }
        return null;
    }
}
