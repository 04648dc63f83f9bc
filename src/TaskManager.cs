/*
 * Tracks the player's task progression. Tasks loaded from the config task line sit in an
 * unreceived list. A successful receive request moves them into RecivedTasks along with an ID
 * list. Submitting a task grants its rewards, clears it and loads its children from the line as
 * the next receivable tasks. GetRecivedTasks must run first: it resets the lists, reads the line
 * config into m_line and queries the server. Separately, per-activity counters and a list of
 * received line-2 task IDs feed AnyCompleted.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LinKingLib.Log;
using UnityEngine;
using System.Linq;

public class TaskManager : MonoBehaviour
{
    /// <summary>
    /// Each is/m_ pair holds a flag and a count for one activity. Only the huodong, putong, lveduo,
    /// leagueGx, buyTili, qianli and baifang counts are read in this class, by AnyCompleted.
    /// </summary>
    public bool                ischibi { get; set; }

    public int m_chibiCount { get; set; }

    public bool                isHuodong { get; set; }

    public int m_huodongCount { get; set; }

    public bool                isputong { get; set; }

    public int m_putongCount { get; set; }

    public bool                isjingying { get; set; }

    public int m_jingyingCount { get; set; }

    public bool                islveduo { get; set; }

    public int m_lveduoCount { get; set; }

    public bool                isequipQh { get; set; }

    public int m_equipQhCount { get; set; }

    public bool                isequipSmelt { get; set; }

    public int m_equipSmeltCount { get; set; }

    public bool                isleagueGx { get; set; }

    public int m_leagueGxCount { get; set; }

    public bool                isbuyTili { get; set; }

    public int m_buyTiliCount { get; set; }

    public bool                isBurning { get; set; }

    public int m_burningCount { get; set; }

    public bool                isQianli { get; set; }

    public int m_qianliCount { get; set; }

    public bool                isBaifang { get; set; }

    public int m_baifangCount { get; set; }

    public bool                isHeroSl { get; set; }

    public int m_heroslCount { get; set; }

    public bool                isHelpFriend { get; set; }

    public int m_helpfriendCount { get; set; }

    public bool                isSaodang { get; set; }

    public int m_saodangCount { get; set; }

    public List<string>        CompleteArgs;
    private NetworkManager     m_net;
    private List<TaskLineNode> m_line;
    public List<string>        ReciveArgs;

    private bool m_getted;

    /// <summary>
    /// Kept alongside RecivedTasks. Both receive and submit check this list before touching the
    /// Task objects.
    /// </summary>
    private readonly List<string> m_recivedTaskIDs = new List<string>();

    public readonly List<Task> RecivedTasks = new List<Task>();

    private readonly List<Task> m_unreciveTasks = new List<Task>();

    /// <summary>
    /// Filled by OnReciveTaskRes without duplicates. CheckZhuxian checks it against
    /// TaskBasicConfigItem2.
    /// </summary>
    public List<string> ZhuxianTaskId = new List<string>();

    /// <summary>
    /// The thresholds that AnyCompleted compares the matching m_ counters against.
    /// </summary>
    public int ChiBiCount = 1;
    public int HuodongCount = 1;

    public int PutongCount = 3;

    public int JingyingCount = 2;

    public int LveduoCount = 1;

    public int EquipQhCount = 1;

    public int EquipSmeltCount = 1;

    int LeagueGxCount = 1;

    int BuyTiliCount = 1;

    int BurningCount = 1;
    int QianliCount = 1;

    int BaifangCount = 5;

    int   HeroslCount = 5;

    int HelpFriendCount = 5;

    int   SaodangCount = 5;

    /// <summary>
    /// Set by LoadTask when a loaded task's config is of Main type. Cleared to null after each
    /// successful submit.
    /// </summary>
    public Task MainTask { get; private set; }

    public bool NeedDebug;

    /// <summary>
    /// Set by DoLinkAction when a task's link UI is opened. Reset after a submit.
    /// </summary>
    public static bool GotoCompleted { get; private set; }

    void Awake()
    {
        m_net = GetComponent<NetworkManager>();
    }

    IEnumerator Start()
    {
        while (!GameManager.GameReady)
        {
            yield return 1;
        }
    }

    /// <summary>
    /// Walks ParentID links from MainTask up to the root node, then reverses the list. For a line A
    /// to B to C with MainTask C, the result is [A, B, C]. This requires MainTask to be set and
    /// m_line to contain every ID on the way.
    /// </summary>
    public List<TaskBasicConfigItem> GetCompletedAndCurTaskBasicConfig()
    {
        List<TaskBasicConfigItem> res = new List<TaskBasicConfigItem>();
        string taskid = MainTask.ID;
        while (true)
        {
            TaskLineNode line = GetLineNode(taskid);
            TaskBasicConfigItem cfg = ConfigManager.GetConfig<TaskBasicConfigItem>(line.ID);
            res.Add(cfg);

            if (line.IsRoot)
            {
                break;
            }

            taskid = line.ParentID;
        }

        res.Reverse();
        return res;
    }

    /// <summary>
    /// Waits for GameManager.GameReady, then loops every half second with no exit. A coroutine that
    /// yields on it stays suspended there.
    /// </summary>
    IEnumerator ReciveCheck()
    {
        while (!GameManager.GameReady)
        {
            yield return 1;
        }

        while (true)
        {
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    ///     收取任务
    /// </summary>
    /// <param name="taskid"></param>
    /// <param name="action">任务引导行为 true:执行 false:不执行</param>
    public void ReciveTask(string taskid,bool action)
    {
        StartCoroutine(WaitReciveTask(taskid,action));
    }

    public IEnumerator WaitReciveTask(string taskid,bool action)
    {
        // A task already received, or not among the loaded receivable tasks, is ignored silently.
        if (m_recivedTaskIDs.Contains(taskid))
        {
            yield break;
        }

        Task newtask = GetInCanReciveList(taskid);
        if (newtask == null)
        {
            yield break;
        }

        //发起网络请求
        yield return StartCoroutine(m_net.ReciveTask(taskid, OnReciveTask));

        //任务连接行为处理
        if(action)DoLinkAction(taskid);
    }
    
    void OnReciveTask(TaskReciveRes obj)
    {
        // Matches the server's task_id against the unreceived list and moves that task into both
        // received collections.
        Task task = GetTaskIn(obj.task.task_id, m_unreciveTasks);
        m_unreciveTasks.Remove(task);
        RecivedTasks.Add(task);
        m_recivedTaskIDs.Add(task.ID);
        task.TaskState = EmTaskState.Recived;
        if (NeedDebug)
        {
            TaskBasicConfigItem cfg = task.GetTaskCfg();
            Debug.Log(string.Format("收取任务:"  
                                         + LocalizationManager.Instance.GATData.Get("TaskManager.cs_0") 
                                         + LocalizationManager.Instance.GATData.Get("TaskManager.cs_0") + "0}-{1}", task.ID, cfg.TaskName));
        }
    }

    Task GetTaskIn(string taskID, IEnumerable<Task> list)
    {
        foreach (Task task in list)
        {
            if (taskID == task.ID)
            {
                return task;
            }
        }
      
        return null;
    }

    public void SubmitTask(string taskid)
    {
        StartCoroutine(WaitSubmitTask(taskid));
    }

    public IEnumerator WaitSubmitTask(string taskid)
    {
        // The ID list and the Task list are checked separately, so a task must be in both to be
        // submitted.
        if (!m_recivedTaskIDs.Contains(taskid))
        {
            Debug.Log(string.Format("没有收取该任务," 
                                        + LocalizationManager.Instance.GATData.Get("TaskManager.cs_2") 
                                        + LocalizationManager.Instance.GATData.Get("TaskManager.cs_2") + "0}" 
                                        + LocalizationManager.Instance.GATData.Get("TaskManager.cs_3") 
                                        + " 请检查!!", taskid));
            yield break;
        }

        Task task = GetInWaitComplete(taskid);
        if (task == null)
        {
            Debug.Log(string.Format("该任务还没有收取," 
                                        + LocalizationManager.Instance.GATData.Get("TaskManager.cs_4") 
                                        + LocalizationManager.Instance.GATData.Get("TaskManager.cs_3") + "0}" 
                                        + LocalizationManager.Instance.GATData.Get("TaskManager.cs_5") 
                                        + " 请检查!!", taskid));
            yield break;
        }

        yield return StartCoroutine(m_net.SubmitTask(taskid, OnSubmitSuccess));

        GameUIManager gm = AppRoot.GetInstance<GameUIManager>();
        gm.ShowWord(LocalizationManager.GetShowWord("TaskCompleted"));
        // Once submitted, the main task and the goto flag are cleared. MainTask is set again only
        // when a child of Main type finishes loading.
        GotoCompleted = false;
        MainTask = null;
        if (NeedDebug)
        {
            TaskBasicConfigItem cfg = task.GetTaskCfg();
            Debug.Log(string.Format("提交任务成功:" 
                                        + LocalizationManager.Instance.GATData.Get("TaskManager.cs_6") 
                                        + LocalizationManager.Instance.GATData.Get("TaskManager.cs_4") + "0}-{1}", taskid, cfg.TaskName));
        }

        m_recivedTaskIDs.Remove(taskid);
        RecivedTasks.Remove(task);
        //任务准备
        PrepareNextTask(taskid);
    }

    /// <summary>
    ///     任务提交成功响应
    /// </summary>
    /// <param name="obj"></param>
    void OnSubmitSuccess(TaskSubmitRes obj)
    {
        //奖励
        PlayerCost cost = GetTaskRewardCost(obj);
        PlayerData.Cost(cost);

        //道具
        if (obj.bagItems != null)
        {
            foreach (KeyValuePair<string, SerData.SerBagPropData> bagItem in obj.bagItems)
            {
                PlayerData.AddProp(bagItem.Value);
            }
        }
    }

    PlayerCost GetTaskRewardCost(TaskSubmitRes res)
    {
        // Rewards are passed to PlayerData.Cost with negated amounts. A reward of 100 gold becomes
        // Gold = -100.
        return new PlayerCost
        {
            Gold  = -res.gold,
            Ingot = -res.gold_bond
        };
    }

    public void GetRecivedTasks()
    {
        // The m_getted flag makes this one-shot for the component's lifetime. Later calls do
        // nothing.
        if (m_getted)
        {
            return;
        }
        m_getted = true;
        StartCoroutine(WaitGetRecivedTask());
    }

    IEnumerator WaitGetRecivedTask()
    {
        // Received Task objects are destroyed, not just dropped from the list, before the state is
        // rebuilt.
        m_recivedTaskIDs.Clear();
        ClearWaitComplete();
        ClearWaitRecive();

        TaskBasicConfig taskcfg = ConfigManager.GetConfigs<TaskBasicConfig>();
        // m_line must be set before the server callbacks run, because GetLineNode reads it.
        m_line = taskcfg.Lines;
        yield return StartCoroutine(m_net.GetRecivedTasks(OnGetRecivedTasks));
        yield return StartCoroutine(ReciveCheck());
    }

    void OnReciveTaskRes(TaskReciveRes obj)
    {
        if (!ZhuxianTaskId.Contains(obj.task.task_id))
        {
            ZhuxianTaskId.Add(obj.task.task_id);
        }
    }

    /// <summary>
    ///     获得收取任务
    /// </summary>
    /// <param name="obj"></param>
    void OnGetRecivedTasks(RecivedTasksRes obj)
    {
        StartCoroutine(RequireTask(obj));
    }

    IEnumerator RequireTask(RecivedTasksRes obj)
    {
        // Players below level 9 skip this entirely.
        if(PlayerData.Lv<9 )
            yield break;
        // When the server reports maxId -1 and no tasks, every node in the second task line is
        // requested in turn. Each reply adds its ID to ZhuxianTaskId.
        if (obj.maxId == -1 && obj.tasks == null)
        {
            TaskBasicConfig2 cfg = ConfigManager.GetConfigs<TaskBasicConfig2>();
            foreach (TaskLineNode2 node in cfg.Lines2)
            {
                yield return StartCoroutine(m_net.ReciveTask(node.ID, OnReciveTaskRes));
            }
        }
    }

    /// <summary>
    ///     任务完成准备
    /// </summary>
    /// <param name="ignore"></param>
    void PrepareNextTask(string taskid, List<string> ignore = null)
    {
        //获得下一级数据表
        TaskLineNode line = GetLineNode(taskid);

        //遍历数据表
        foreach (string childid in line.Children)
        {
            if (ignore != null && ignore.Contains(childid))
            {
                continue;
            }

            //加载任务
            StartCoroutine(LoadTask(childid, m_unreciveTasks, EmTaskState.UnRecive));
        }
    }

    /// <summary>
    /// A null load result is dropped without adding anything. If several Main-type tasks load, the
    /// last one to finish becomes MainTask.
    /// </summary>
    IEnumerator LoadTask(string taskid, List<Task> list, EmTaskState recived)
    {
        var loader = new Loader(taskid.ToString(), EmResType.Task, 9999,ConfigManager.ResKey);
        
        yield return StartCoroutine(loader.Load());
        Task task = loader.GetContent<Task>();
        if (task != null)
        {
            list.Add(task);
            task.TaskState = recived;
            TaskBasicConfigItem cfg = task.GetTaskCfg();
            if (cfg.TaskType == EmTaskType.Main)
            {
                MainTask = task;
            }

            if (NeedDebug)
            {
                Debug.Log(string.Format("加载任务" 
                                            + LocalizationManager.Instance.GATData.Get("TaskManager.cs_7") 
                                            + ":{0}-{1}", taskid, cfg.TaskName));
            }
        }
    }

    /// <summary>
    /// Tasks that were never received are only removed from the list, while received ones are
    /// destroyed in ClearWaitComplete.
    /// </summary>
    void ClearWaitRecive()
    {
        m_unreciveTasks.Clear();
    }

    void ClearWaitComplete()
    {
        foreach (Task task in RecivedTasks)
        {
            Destroy(task);
        }

        RecivedTasks.Clear();
    }


    /// <summary>
    /// A linear search that returns null when the ID is not in the line config.
    /// </summary>
    TaskLineNode GetLineNode(string taskid)
    {
        foreach (TaskLineNode line in m_line)
        {
            if (line.ID == taskid)
            {
                return line;
            }
        }

        return null;
    }

    Task GetInCanReciveList(string taskid)
    {
        foreach (Task task in m_unreciveTasks)
        {
            if (task.ID == taskid)
            {
                return task;
            }
        }

        return null;
    }

    Task GetInWaitComplete(string taskid)
    {
        foreach (Task task in RecivedTasks)
        {
            if (task.ID == taskid)
            {
                return task;
            }
        }

        return null;
    }

    /// <summary>
    ///     执行连接操作
    /// </summary>
    /// <param name="bindTaskID"></param>
    public void DoLinkAction(string bindTaskID)
    {
        Task task = GetInWaitComplete(bindTaskID);
        if (task == null)
        {
            return;
        }

        TaskBasicConfigItem cfg = task.GetTaskCfg();
        EmMainUIBtnFuncType func = MidConvert.TaskActionToMainUIBtnFunc(cfg.LinkAction);
        GameUIManager.Show(func);
        GotoCompleted = true;
    }

    public bool AnyCompleted
    {
        get
        {
            // True if any tracked counter reaches its threshold or any line-2 task is complete.
            // With PutongCount 3, an m_putongCount of 3 is enough on its own.
            bool huodong = m_huodongCount >= HuodongCount;

            bool putong = m_putongCount >= PutongCount;

            bool lveduo = m_lveduoCount >= LveduoCount; 
            bool legueGx = m_leagueGxCount >= LeagueGxCount;

            bool buytili = m_buyTiliCount >= BuyTiliCount;

            bool qianli = m_qianliCount >= QianliCount;

            bool baifang = m_baifangCount >= BaifangCount;

            bool zhuxian = CheckZhuxian();

            return huodong || putong || lveduo || legueGx
                   || buytili || qianli
                   || baifang || zhuxian;
        }
    }

    /// <summary>
    /// IDs with no TaskBasicConfigItem2 are skipped. The first complete one returns true.
    /// </summary>
    bool CheckZhuxian()
    {
        int c = ZhuxianTaskId.Count;
        for (int i = 0; i < c; i++)
        {
            TaskBasicConfigItem2 cfg = ConfigManager.GetConfig<TaskBasicConfigItem2>(ZhuxianTaskId[i]);
            if (cfg != null)
            {
                if (CheckZhuxianIsComplete(cfg.CompleteType, cfg.Com_type1, cfg.Com_type2))
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Type 1 needs player level &gt;= tj1. Type 2 needs building tj1 at level &gt;= tj2. Type 3
    /// needs CurLevel &gt;= tj1. Any other type counts as not complete.
    /// </summary>
    bool CheckZhuxianIsComplete(int type, int tj1, int tj2)
    {
        switch (type)
        {
                //玩家等级
            case 1:
                if (PlayerData.Lv >= tj1)
                {
                    return true;
                }

                break;
                //建筑
            case 2:
                if (LocalStoreData.SBuilding.GetBuildingLevel(tj1.ToString()) >= tj2)
                {
                    return true;
                }

                break;
                //关卡
            case 3:
                if (tj1 <= LocalStoreData.SLevel.CurLevel)
                {
                    return true;
                }

                break;
        }

        return false;
    }

    /// <summary>
    /// Reads and writes straight through to the stored red-point value. Nothing is cached here.
    /// </summary>
    public int AnyAchieveCompletedCount
    {
        get
        {
            return LocalStoreData.SRedPoint.IsAnyAchiveCompleted;
        }
        set
        {
            LocalStoreData.SRedPoint.IsAnyAchiveCompleted = value;
        }
    }
}
