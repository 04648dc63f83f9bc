/*
 * Draws one task row. ShowData stores the ID, type and flags, and ShowState picks buttons,
 * backgrounds, the completed sprite and the object name from submitability and type. The names set
 * the order: submittable main tasks get "0_" plus ID, other submittable ones "1", main tasks in
 * progress their plain ID, and the rest the parent's child count plus one. SetBtnsTarget wires the
 * buttons, SetCompleted switches the row to claimable, and Update hides the button effect outside
 * a screen band.
 */
using UnityEngine;

/// <summary>
/// 具体任务，上面为主线任务，所有可以提交的主线任务需要把最前面的数字修改成0，这样方便排序
/// </summary>
public class TaskControll : MonoBehaviour
{
    //任务图标
    public UISprite Spr_icon;
    //任务背景
    public UISprite Spr_bg;
    public UISprite Spr_bg2;
    public UISprite Spr_yiwancheng;
    public UISprite Spr_kuang;

    //任务名称
    public UILabel Lab_name;
    //任务描述
    public UILabel Lab_des;
    //任务奖励描述
    public UILabel Lab_award;

    //去完成，去领取按钮
    public GameObject[] Btns;
    /// <summary>
    /// The effect is only managed while the claim button Btns[1] is active; see Update.
    /// </summary>
    public GameObject M_BtnTexiao;

    /// <summary>
    /// 控件是否可以提交任务
    /// </summary>
    public bool Submitable { get; private set; }

    /// <summary>
    /// 任务ID
    /// </summary>
    public string TaskID { get; private set; }

    /// <summary>
    /// 任务类型
    /// </summary>
    public EmTaskType Type { get; private set; }

    /// <summary>
    /// Set by ShowData. It decides whether SetBtnsTarget also wires Btns[2] and Btns[3], so
    /// ShowData must run first.
    /// </summary>
    private bool IsEveryTask;

    /// <summary>
    /// 显示任务基本信息
    /// </summary>
    /// <param name="taskid">任务ID</param>
    /// <param name="tasktype">任务类型</param>
    /// <param name="icon">任务图标</param>
    /// <param name="title">任务名称</param>
    /// <param name="des">任务详细介绍</param>
    /// <param name="awarddes">任务奖励介绍</param>
    /// <param name="submitable">任务是否可以提交</param>
    public void ShowData(string taskid, EmTaskType tasktype, string icon, string title, string des, string awarddes, bool submitable, bool isEveryTask = false)
    {
        IsEveryTask = isEveryTask;
        TaskID = taskid;
        Spr_icon.spriteName = icon;
        Submitable = submitable;
        Lab_name.text = title;
        Lab_des.text = des;
        Lab_award.text = awarddes;
        Type = tasktype;
        // TaskID and Type are assigned before this call because ShowState reads both.
        ShowState(submitable);
    }

    private void ShowState(bool submitable)
    {
        if (submitable)
        {
            //去领取
            if (Type == EmTaskType.Main)
            {
                Btns[0].SetActive(false);
                Btns[1].SetActive(true);
                Spr_bg.spriteName = "task_bg1";
                Spr_bg2.spriteName = "task_15";
                this.gameObject.name = "0_" + TaskID;
                Spr_yiwancheng.enabled = true;
            }
            else
            {
                Btns[0].SetActive(false);
                Btns[1].SetActive(true);
                Spr_bg.spriteName = "task_bg1";
                Spr_bg2.spriteName = "task_15";
                // Every submittable non-main task gets the same name "1".
                this.gameObject.name = "1";
                Spr_yiwancheng.enabled = true;
            }
        }
        else
        {
            //去完成 
            //继续任务显示
            if (Type == EmTaskType.Main)
            {
                Btns[0].SetActive(true);
                Btns[1].SetActive(false);
                Spr_bg.spriteName = "task_bg2";
                Spr_bg2.spriteName = "task_16";
                this.gameObject.name = TaskID;
                Spr_yiwancheng.enabled = false;
            }
            else
            {
                //假如是日常任务
                if (Type == EmTaskType.Day)
                {
                    // Daily tasks are looked up by TaskID. A missing config or CompleteType 12
                    // gives the normal go button. Otherwise Btns[2] and Btns[3] are shown instead,
                    // so Btns needs four entries.
                    TaskEveryDayConfigItem cfg = ConfigManager.GetConfig<TaskEveryDayConfigItem>(TaskID);
                    //如果无此任务或领取次数
                    if (cfg == null ||cfg.CompleteType== 12)
                    {
                        Btns[0].SetActive(true);
                        Btns[1].SetActive(false);
                        Spr_bg.spriteName = "task_bg2";
                        Spr_bg2.spriteName = "task_16";
                        // The name depends on the parent's child count at call time; with 7
                        // children it becomes "8".
                        this.gameObject.name =( this.transform.parent.childCount+1).ToString();
                        Spr_yiwancheng.enabled = false;
                    }
                    else
                    {
                        Btns[0].SetActive(false);
                        Btns[1].SetActive(false);
                        Btns[2].SetActive(true);
                        Btns[3].SetActive(true);
                        Spr_bg.spriteName = "task_bg2";
                        Spr_bg2.spriteName = "task_16";
                        this.gameObject.name = TaskID;
                        Spr_yiwancheng.enabled = false;
                    }
                }
                else
                {
                    Btns[0].SetActive(true);
                    Btns[1].SetActive(false);
                    Spr_bg.spriteName = "task_bg2";
                    Spr_bg2.spriteName = "task_16";
                    this.gameObject.name = (this.transform.parent.childCount+1).ToString();
                    Spr_yiwancheng.enabled = false;
                }
            }
         
        }
    }

    /// <summary>
    /// 设置按钮响应函数
    /// </summary>
    /// <param name="target">List脚本以及改脚本的根N</param>
    /// <param name="funName">函数名称</param>
    public void SetBtnsTarget(GameObject target, string funName)
    {
        // Every wired button sends the same function name to the same target.
        UIButtonMessage msg = Btns[0].GetComponent<UIButtonMessage>();
        msg.target = target;
        msg.functionName = funName;

        UIButtonMessage msg1 = Btns[1].GetComponent<UIButtonMessage>();
        msg1.target = target;
        msg1.functionName = funName;

        if (IsEveryTask)
        {
            UIButtonMessage msg2 = Btns[2].GetComponent<UIButtonMessage>();
            msg2.target = target;
            msg2.functionName = funName;
            UIButtonMessage msg3 = Btns[3].GetComponent<UIButtonMessage>();
            msg3.target = target;
            msg3.functionName = funName;
        }
    }

    void Update()
    {
        // This runs every frame. While the claim button is hidden, the effect is left in its
        // current state.
        if (Btns[1].activeSelf == false)
        {
            return;
        }
        Vector3 vec = M_BtnTexiao.transform.position;
        // World y positions are compared. Above 133 or below -213 the effect is hidden, so y 150
        // hides it and y 0 shows it.
        if (vec.y > 133 || M_BtnTexiao.transform.position.y < -213)
        {
            M_BtnTexiao.SetActive(false);
        }
        else
        {
            M_BtnTexiao.SetActive(true);
        }
    }

    /// <summary>
    /// 设置任务可提交状态
    /// </summary>
    public void SetCompleted()
    {
        // Reuses the stored Type and TaskID, so the row is renamed under the submittable naming
        // scheme.
        ShowState(true);
    }
}
