/*
 * Extension methods that decide whether a task's receive or complete conditions hold. Each
 * condition is routed by whichever of its two type fields is set. It is then checked against
 * player level, building level, map progress, prop counts or the current time, using string
 * arguments parsed to integers.
 */
using System;
using System.Collections.Generic;
using LinKingLib.Log;
using UnityEngine;

public static class TaskHelp
{
    /// <summary>
    /// A null condition list, or an empty one, passes. Any single failing condition makes the whole
    /// check false.
    /// </summary>
    public static bool ReciveCheck(this Task task, List<string> args = null)
    {
        //尝试self的收取任务
        if (task.ReciveConditions == null)
        {
            return true;
        }

        foreach (TaskCondition p in task.ReciveConditions)
        {
            if (!p.GetResult())
            {
                return false;
            }
        }

        return true;
    }

    public static bool CompleteCheck(this Task task, List<string> args = null)
    {
        //尝试self的完成任务
        if (task.CompleteConditions == null)
        {
            return true;
        }

        foreach (TaskCondition p in task.CompleteConditions)
        {
            if (!p.GetResult())
            {
                return false;
            }
        }

        return true;
    }

    public static TaskBasicConfigItem GetTaskCfg(this Task task)
    {
        return ConfigManager.GetConfig<TaskBasicConfigItem>(task.ID);
    }

    /// <summary>
    /// Only one of the two condition types is expected to be set. If ContentConditionType is None,
    /// the receive type decides. If both are set, the result is false. If both are None,
    /// GetReciveResult reaches its None case and also returns false.
    /// </summary>
    public static bool GetResult(this TaskCondition condition)
    {
        if (condition.ContentConditionType == EmTaskContentConditionType.None)
        {
            return GetReciveResult(condition);
        }

        if (condition.ReciveConditionType == EmTaskReciveConditionType.None)
        {
            return GetContentResult(condition);
        }

        return false;
    }

    /// <summary>
    /// Unknown enum values throw rather than fail quietly. Args are parsed with Convert.ToInt32, so
    /// non-numeric text throws, and too few entries throw on indexing.
    /// </summary>
    static bool GetContentResult(TaskCondition condition)
    {
        switch (condition.ContentConditionType)
        {
            case EmTaskContentConditionType.None:
                break;
            case EmTaskContentConditionType.PlayerLevelArrival:
                return IsValueMoreThanNeed(condition.Args, PlayerData.Lv);
            case EmTaskContentConditionType.BuildingLevelArrival:
                return IsBildingLevelArrival(condition.Args);
            case EmTaskContentConditionType.MapNodeCompleted:
                return IsMapNodeCompleted(condition.Args);
            case EmTaskContentConditionType.PropGet:
                return IsPropGet(condition.Args);
            default:
                throw new ArgumentOutOfRangeException();
        }

        return false;
    }

    static bool IsMapNodeCompleted(List<string> args)
    {
        int mapnodeid = Convert.ToInt32(args[0]);
        // A node counts as done once the stored current level has reached or passed its ID.
        return LocalStoreData.SLevel.CurLevel >= mapnodeid;
    }

    static bool IsPropGet(List<string> args)
    {
        int cfgid = Convert.ToInt32(args[0]);
        int num = Convert.ToInt32(args[1]);
        // args[0] is the config ID and args[1] the required count. For example, "1001","3" needs
        // at least three of item 1001.
        return PlayerData.GetCountByCfgID(cfgid) >= num;
    }

    static bool IsValueMoreThanNeed(List<string> args, int value)
    {
        int playerlv = Convert.ToInt32(args[0]);
        return value >= playerlv;
    }

    /// <summary>
    /// Both bounds are inclusive. With "5","10", levels 5 through 10 pass and 11 fails.
    /// </summary>
    static bool IsValueBetweenNeed(List<string> args, int value)
    {
        int startlv = Convert.ToInt32(args[0]);
        int endlv = Convert.ToInt32(args[1]);

        return value >= startlv && value <= endlv;
    }

    /// <summary>
    /// 建筑等级达到
    /// </summary>
    /// <param name="args"></param>
    /// <returns></returns>
    static bool IsBildingLevelArrival(List<string> args)
    {
        int buildingid = Convert.ToInt32(args[0]);
        int level = Convert.ToInt32(args[1]);
        // Building levels are looked up by the ID as a string, hence the int round-trip.
        return LocalStoreData.SBuilding.GetBuildingLevel(buildingid.ToString()) >= level;
    }

    static bool GetReciveResult(TaskCondition condition)
    {
        switch (condition.ReciveConditionType)
        {
            case EmTaskReciveConditionType.None:
                break;
            case EmTaskReciveConditionType.BuildingLevelArrival:
                return IsBildingLevelArrival(condition.Args);
            case EmTaskReciveConditionType.PlayerLevelBetween:
                return IsValueBetweenNeed(condition.Args, PlayerData.Lv);
            case EmTaskReciveConditionType.MapNodeCompleted:
                return IsMapNodeCompleted(condition.Args);
            case EmTaskReciveConditionType.PropGet:
                return IsPropGet(condition.Args);
            case EmTaskReciveConditionType.InTime:
                return IsInTime(condition.Args);
            default:
                throw new ArgumentOutOfRangeException();
        }

        return false;
    }

    static bool IsInTime(List<string> args)
    {
        // Each bound is a comma-separated "year,month,day,hour" string, and at least four fields
        // are required.
        string[] starts = args[0].Split(',');
        string[] ends = args[1].Split(',');
        int start_year = Convert.ToInt32(starts[0]);
        int start_month = Convert.ToInt32(starts[1]);
        int start_day = Convert.ToInt32(starts[2]);
        int start_hour = Convert.ToInt32(starts[3]);
        int end_year = Convert.ToInt32(ends[0]);
        int end_month = Convert.ToInt32(ends[1]);
        int end_day = Convert.ToInt32(ends[2]);
        int end_hour = Convert.ToInt32(ends[3]);
        RedPointManager PM = AppRoot.GetInstance<RedPointManager>();
        // The current time comes from RedPointManager's current_time, not the device clock.
        var date = MathHelp.GetTime(PM.current_time.ToString());
        // Year, month, day and hour are each bounded on their own, not compared as one timestamp.
        // With hours 10 to 12 and the rest zero, the check passes only between 10:00 and 12:59 on
        // any date.
        return Jugle(date.Year, start_year, end_year) &&
            Jugle(date.Month, start_month, end_month) &&
            Jugle(date.Day, start_day, end_day) &&
            Jugle(date.Hour, start_hour, end_hour);
    }

    /// <summary>
    /// A zero bound is open on that side. Start 0 and end 5 only require value &lt;= 5, and both
    /// zero always pass.
    /// </summary>
    static bool Jugle(int value, int start, int end)
    {
        bool b = true;
        if (start != 0)
        {
            b &= value >= start;
        }
        if (end != 0)
        {
            b &= value <= end;
        }
        return b;
    }
}
