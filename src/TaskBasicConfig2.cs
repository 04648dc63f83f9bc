/*
 * Declares the second task table, whose item type has no Init of its own and relies on
 * GenerateConfigItem for its fields; the container adds two lists of nodes, each pairing a task ID
 * with child IDs.
 */
using System;
using System.Collections.Generic;
using LinKingLib.ScriptCommon.Datas;

[CfgType(EmCfgType.TaskBasicData2)]
public class TaskBasicConfig2 : ConfigData<TaskBasicConfigItem2>
{
    public List<TaskLineNode2> Lines1 = new List<TaskLineNode2>();
    public List<TaskLineNode2> Lines2 = new List<TaskLineNode2>();
}

[Serializable]
[CfgType(EmCfgType.TaskBasicData2)]
public class TaskBasicConfigItem2 : GenerateConfigItem
{
    public int TaskType;
    public string Icon;
    public string Name;
    public string Des;
    public string AwardDes;
    public int GotoType;
    public int GotoId;
    public int Qianxu;
    public int Min_lv;
    public int Max_lv;
    public int CompleteType;
    public int Com_type1;
    public int Com_type2;
    public int Com_type3;
    public int Com_num;
    public int AwardType;
    public int AwardTypeID;
    public int AwardTypeCount;
}

[Serializable]
public class TaskLineNode2
{
    public string ID;

    /// <summary>
    /// Not initialized here, so a node has null Children until a list is assigned.
    /// </summary>
    public List<string> Children;
}
