/*
 * Daily task table, tagged TaskEveryDayData, whose rows parse exactly as TaskConfigItem rows.
 */
using System;
using LinKingLib.ScriptCommon.Datas;

[CfgType(EmCfgType.TaskEveryDayData)]
public class TaskEveryDayConfig : ConfigData<TaskEveryDayConfigItem>
{

}

[Serializable]
[CfgType(EmCfgType.TaskEveryDayData)]
public class TaskEveryDayConfigItem : TaskConfigItem
{
}
