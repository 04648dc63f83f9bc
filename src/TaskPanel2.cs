using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's tasks: one row (TaskControll) per task he holds, from the server's list and the
/// task config. A finished task's button claims its reward (SubmitTask); the reward is added to
/// the player and the tasks that follow it join the list. An unfinished task's button sends the
/// player back to the town to do it.
/// </summary>
public class TaskPanel2 : PopUIPanel
{
    public UIGrid TaskGrid;
    public GameObject TaskPrefab;

    private readonly Dictionary<string, TaskRes> m_tasks = new Dictionary<string, TaskRes>();

    protected override System.Collections.IEnumerator OnWaitStart()
    {
        var net = AppRoot.GetInstance<NetworkManager>();
        yield return StartCoroutine(net.GetRecivedTasks(OnGetTasks));
    }

    private void OnGetTasks(RecivedTasksRes res)
    {
        m_tasks.Clear();
        ObjectHelp.ClearRows(TaskGrid);
        if (res.tasks != null)
        {
            foreach (var task in res.tasks.Values)
            {
                AddTask(task);
            }
        }
        TaskGrid.Reposition();
    }

    private void AddTask(TaskRes task)
    {
        var cfg = GetTaskConfig(task.task_id);
        if (cfg == null)
        {
            return;
        }
        m_tasks[task.task_id] = task;
        GameObject go = ObjectHelp.AddRow(TaskGrid, TaskPrefab, task.task_id);
        var rows = TaskPrefab != null ? new[] { go.GetComponent<TaskControll>() } : new TaskControll[0];
        if (rows.Length > 0)
        {
            rows[0].ShowData(task.task_id, (EmTaskType)cfg.TaskType, cfg.Icon, cfg.Name, cfg.Des, cfg.AwardDes, task.is_finish == 1, (EmTaskType)cfg.TaskType == EmTaskType.Day);
            rows[0].SetBtnsTarget(gameObject, "OnTaskBtnClick");
        }
        else
        {
            // A row without its control (no prefab): the task as text, the row is its button.
            var label = go.GetComponentInChildren<UILabel>() ?? go.AddComponent<UILabel>();
            label.text = cfg.Name + " " + (task.is_finish == 1 ? "OK" : task.finish_count + "/" + cfg.Com_num);
            var msg = go.GetComponent<UIButtonMessage>();
            if (msg == null) msg = go.AddComponent<UIButtonMessage>();
            msg.target = gameObject;
            msg.functionName = "OnTaskBtnClick";
        }
    }

    /// <summary>The task's row: the main line (TaskBasicData2), the daily or the achievement table.</summary>
    private static TaskConfigItem GetTaskConfig(string id)
    {
        var main = ConfigManager.GetConfigs<TaskBasicConfig2>().Datas.Find(d => d.ID == id);
        if (main != null)
        {
            return new TaskConfigItem { ID = id, TaskType = main.TaskType, Icon = main.Icon, Name = main.Name, Des = main.Des, AwardDes = main.AwardDes, Com_num = main.Com_num };
        }
        return (TaskConfigItem)ConfigManager.GetConfigs<TaskEveryDayConfig>().Datas.Find(d => d.ID == id)
            ?? ConfigManager.GetConfigs<TaskAchievementConfig>().Datas.Find(d => d.ID == id);
    }

    /// <summary>
    /// A row's button: the row is the nearest parent that shows a task (TaskControll renames it for sorting).
    /// </summary>
    public void OnTaskBtnClick(GameObject sender)
    {
        var t = sender.transform;
        while (t != null && !m_tasks.ContainsKey(RowTaskId(t)))
        {
            t = t.parent;
        }
        if (t == null)
        {
            return;
        }
        var task = m_tasks[RowTaskId(t)];
        if (task.is_finish != 1)
        {
            Close();
            ShowMainUI();
            return;
        }
        var net = AppRoot.GetInstance<NetworkManager>();
        var row = t.gameObject;
        StartCoroutine(net.SubmitTask(task.task_id, res => OnSubmit(row, res)));
    }

    private void OnSubmit(GameObject row, TaskSubmitRes res)
    {
        PlayerData.Cost(new PlayerCost { Gold = -res.gold, Ingot = -res.gold_bond, Food = -res.food });
        if (res.roleUpgradeAwards != null)
        {
            RoleData old = PlayerData.RoleData;
            PlayerData.LevelUp(res.roleUpgradeAwards);
            Gui.ShowLevelUpUI(old, res.roleUpgradeAwards, this);
        }
        else
        {
            PlayerData.Exp += res.exp;
        }
        if (res.bagItems != null)
        {
            PlayerData.AddProp(res.bagItems.Values);
        }
        Gui.ShowWord(LocalizationManager.Instance.GATData.Get("TaskPanel2.cs_0"));
        m_tasks.Remove(RowTaskId(row.transform));
        Destroy(row);
        if (res.newTasks != null)
        {
            foreach (var task in res.newTasks)
            {
                AddTask(task);
            }
        }
        TaskGrid.Reposition();
    }

    private static string RowTaskId(Transform row)
    {
        var ctl = row.GetComponents<TaskControll>();
        return ctl.Length > 0 && ctl[0].TaskID != null ? ctl[0].TaskID : row.name;
    }

    public void OnCloseClick()
    {
        Close();
        ShowMainUI();
    }
}
