/*
 * Task responses: received tasks keyed by string with the highest id, daily task state,
 * achievements done and pending, and one received task. TaskSubmitRes returns the rewards of
 * submitting a task, along with new tasks and any level-up awards.
 */
using System;
using System.Collections.Generic;
using SerData;

[Serializable]
public class RecivedTasksRes : GameResponseBase
{
	public Dictionary<string, TaskRes> tasks;
	/// <summary>
	/// A public field beside the tasks map.
	/// </summary>
	public int maxId;

	public RecivedTasksRes()
	{
	}
}

[Serializable]
public class EveryDayTasksRes : GameResponseBase
{
	public EveryDayTasksRes()
	{
	}

	/// <summary>
	/// Both maps hold strings as keys and as values.
	/// </summary>
	public Dictionary<string, string> finishInfos { get; set; }

	public Dictionary<string, string> dailyInfos { get; set; }

	public int imCount { get; set; }
}

[Serializable]
public class Achievement
{
	public Achievement()
	{
	}

	public string uid { get; set; }

	public int task_id { get; set; }

	public string done_time { get; set; }
}

[Serializable]
public class AchievementRes : GameResponseBase
{
	public AchievementRes()
	{
	}

	public Dictionary<string,Achievement> completed { get; set; }

	public Dictionary<string,string> uncommitted { get; set; }
}

[Serializable]
public class TaskReciveRes : GameResponseBase
{
	public TaskReciveRes()
	{
	}

	public TaskRes task { get; set; }
}

[Serializable]
public class TaskRes
{
	public TaskRes()
	{
	}

	public string uid { get; set; }

	public string task_id { get; set; }

	/// <summary>
	/// An int flag, not a bool.
	/// </summary>
	public int is_finish { get; set; }

	public int finish_count { get; set; }

	/// <summary>
	/// Extra task values, kept as strings.
	/// </summary>
	public Dictionary<string,string> task_info { get; set; }

	public string gettime { get; set; }
}

[Serializable]
public class TaskSubmitRes : GameResponseBase
{
	public TaskSubmitRes()
	{
	}

	public int gold { get; set; }

	public int gold_bond { get; set; }

	public int exp { get; set; }

	public int food { get; set; }

	/// <summary>
	/// Keyed by string here, whereas other reward responses use a list.
	/// </summary>
	public Dictionary<string, SerBagPropData> bagItems { get; set; }

	public SerRedHeroData general { get; set; }

	public List<TaskRes> newTasks { get; set; }

	public int item_count { get; set; }

	public LevelUpData roleUpgradeAwards { get; set; }
}
