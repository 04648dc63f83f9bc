using System;
using System.Collections.Generic;
using LinKingLib.ScriptCommon.Datas;

/// <summary>
/// 任务基础配置
/// </summary>
[CfgType(EmCfgType.TaskBasicData)]
public class TaskBasicConfig : ConfigData<TaskBasicConfigItem>
{
    /// <summary>
    /// 发光链表
    /// </summary>
    public List<TaskLineNode> Lines = new List<TaskLineNode>();
}

/// <summary>
/// Declares no Init of its own, unlike the other items here.
/// </summary>
[CfgType(EmCfgType.TaskBasicData)]
[Serializable]
public class TaskBasicConfigItem : GenerateConfigItem
{
    /// <summary>
    /// 任务类型
    /// </summary>
    public EmTaskType TaskType;
    /// <summary>
    /// 任务子类型
    /// </summary>
    public EmTaskChildType TaskChildType;
    /// <summary>
    /// 任务关联类型
    /// </summary>
    public EmTaskAction LinkAction;
    /// <summary>
    /// 任务描述
    /// </summary>
    public string Describe;
    /// <summary>
    /// 任务名称
    /// </summary>
    public string TaskName;
    /// <summary>
    /// 完成描述
    /// </summary>
    public string CompleteDes;
    /// <summary>
    /// 奖励
    /// </summary>
    public ETaskRewardItem Reward;
}

[Serializable]
public class TaskLineNode
{
    public string ID;
    public string RootID;
    public string ParentID;
    public List<string> Children;
    /// <summary>
    /// A null list counts the same as an empty one.
    /// </summary>
    public bool Isleaf { get { return Children == null || Children.Count == 0; } }
    /// <summary>
    /// Compares the strings by value, so a node stays a root until RootID is changed.
    /// </summary>
    public bool IsRoot { get { return RootID == ID; } }
    /// <summary>
    /// A new node is its own root and its own parent and has no children, so it starts as both a
    /// root and a leaf.
    /// </summary>
    public TaskLineNode(string id)
    {
        ID = id;
        RootID = id;
        ParentID = id;
        Children = new List<string>();
    }
}
