/*
 * Adds no members: achievements reuse whatever TaskConfigItem defines, under their own EmCfgType
 * tag.
 */
using System;
using LinKingLib.ScriptCommon.Datas;

[CfgType(EmCfgType.TaskAchievementData)]
public class TaskAchievementConfig : ConfigData<TaskAchievementConfigItem> { }

/// <summary>
/// 成就配置
/// </summary>
[CfgType(EmCfgType.TaskAchievementData)]
[Serializable]
public class TaskAchievementConfigItem : TaskConfigItem { }
