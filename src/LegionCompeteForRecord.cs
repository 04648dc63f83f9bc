/*
 * Builds the scrolling battle-record panel for the alliance city war from one of two server log
 * shapes. Show picks the shape, sets which tip objects are visible and hands the list to the
 * matching Init overload. On the FightLogs path, Show also copies entries not flagged
 * is_occupied_late into the shared CacheData.Fightlogs list. Each Init sorts its list newest first
 * and turns every entry into an NGUI color-tagged sentence, using a ten-slot localized name table.
 * It then instantiates one Label prefab per non-empty sentence under Grid, numbering the rows so
 * LegionLable can alternate their backgrounds.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 联盟军团夺城战
/// 战斗记录 
/// </summary>
public class LegionCompeteForRecord : PopUIPanel {

    //往下滚动的标签
    public GameObject Label;
    public UIGrid Grid;

    /// <summary>
    /// Tip1 and Tip2 are shown for the FightLogs record and Tip3 for the OnLog record; Show sets
    /// all three on either path, so none stays on from an earlier call.
    /// </summary>
    public GameObject Tip1;
    public GameObject Tip2;
    public GameObject Tip3;


    /// <summary>
    /// When fightlogs is non-null it wins even if log is also passed; when both are null nothing is
    /// toggled or drawn.
    /// </summary>
    public void Show(List<FightLogs> fightlogs = null, List<OnLog> log = null)
    {
        var cache = AppRoot.GetInstance<CacheData>();
        if (fightlogs != null)
        {
            // Only the cache copy is filtered here; Init still receives the full list and drops
            // late-occupation entries itself, inside its type 1 case.
            foreach (var item in fightlogs)
            {
                if (!item.is_occupied_late) // 遗留数据 显示的时候过滤
                {
                    cache.Fightlogs.Add(item);
                }
            }

            Tip3.SetActive(false);
            Tip1.SetActive(true);
            Tip2.SetActive(true);
            Init(fightlogs);
        }
        else if (log != null)
        {
            Tip3.SetActive(true);
            Tip1.SetActive(false);
            Tip2.SetActive(false);
            Init(log);
        }
    }

    public void Init(List<OnLog> log)
    {
        // The comparer returns -1 when x.time is larger, so the list is sorted in place newest
        // first: for times 5 and 9 it returns 1 for (5, 9), placing 9 ahead. The caller's list is
        // reordered.
        log.Sort(delegate(OnLog x, OnLog y) { return x.time <= y.time ? x.time >= y.time ? 0 : 1 : -1; });

        // Slot 0 is empty and slots 1 to 9 pair three localized names with levels 1 to 3, so
        // resource_id 4 reads as the second name plus LV.1.
        string[] name = new string[]      //占领信息
        {  
            string.Empty,
            string.Empty + LocalizationManager.Instance.GATData.Get("LegionCompeteForRecord.cs_0")+"LV.1",
            string.Empty + LocalizationManager.Instance.GATData.Get("LegionCompeteForRecord.cs_0")+"LV.2",
            string.Empty + LocalizationManager.Instance.GATData.Get("LegionCompeteForRecord.cs_0")+"LV.3",
            string.Empty + LocalizationManager.Instance.GATData.Get("LegionCompeteForRecord.cs_3")+"LV.1",
            string.Empty + LocalizationManager.Instance.GATData.Get("LegionCompeteForRecord.cs_3")+"LV.2",
            string.Empty + LocalizationManager.Instance.GATData.Get("LegionCompeteForRecord.cs_3")+"LV.3",
            string.Empty + LocalizationManager.Instance.GATData.Get("LegionCompeteForRecord.cs_6")+"LV.1",
            string.Empty + LocalizationManager.Instance.GATData.Get("LegionCompeteForRecord.cs_6")+"LV.2",
            string.Empty + LocalizationManager.Instance.GATData.Get("LegionCompeteForRecord.cs_6")+"LV.3"
            
        };
        int i = 0;
        foreach (var item in log)
        {
            string str = string.Empty;
            // A negative resource_id gives an empty name; any other id indexes the ten-slot table
            // directly, so it has to stay within 0 to 9.
            string s1 = item.resource_id < 0 ? string.Empty : name[item.resource_id];
            // temp starts as the first two characters of the name, or the whole name if shorter.
            // When they match one of the three fixed prefixes below, temp is replaced by localized
            // text; otherwise those two characters are what appear in the sentence.
            var temp = s1.Length >= 2 ? s1.Substring(0, 2) : s1;

            switch (temp)
            {
                     
                case "矿脉":
                    temp = string.Empty + LocalizationManager.Instance.GATData.Get("LegionCompeteForRecord.cs_57")+ string.Empty;
                    break;
                case "宝箱":
                    temp = string.Empty + LocalizationManager.Instance.GATData.Get("LegionCompeteForRecord.cs_58") + string.Empty;
                    break;
                case "灵泉":
                    temp = string.Empty + LocalizationManager.Instance.GATData.Get("LegionCompeteForRecord.cs_59") + string.Empty;
                    break;
            }
            // A rival_name of "0" marks an entry with no rival player; such entries use the other
            // tag color and a localized placeholder in place of a name.
            string display = item.rival_name != "0" ? "92130f" : "29130f";
            // States other than 1, -1 and 0 leave str empty, so no row is created for them.
            switch (item.state)
            { 
                //  1 占领成功 
                //  -1 退出占领（消失逻辑 ）刷新战斗记录(退出不存储)
                //  0 被占领
                case "1":
                    str = string.Format("[{0}]{1}[482e0c]は[{2}]{3}[482e0c]が占領している[482e0c]{4}[482e0c]を占領した", "0c9418", PlayerData.Name, display, item.rival_name != "0" ? item.rival_name : string.Empty + LocalizationManager.Instance.GATData.Get("LegionCompeteForRecord.cs_19")+ string.Empty,s1);
                    break;
                case "-1":
                    // Here the rival is the first actor and the current player the second, the
                    // reverse of state 1, so the color and name arguments swap positions; s1 fills
                    // both {4} and {5}.
                    str = string.Format("[{0}]{1}[482e0c]は[{2}]{3}[482e0c]が占領している[482e0c]{4}[482e0c]を攻撃し、[482e0c]{5}を占領して、{6}{7}を奪いました", display, item.rival_name != "0" ? item.rival_name : string.Empty + LocalizationManager.Instance.GATData.Get("LegionCompeteForRecord.cs_25") + string.Empty, "0c9418", PlayerData.Name, s1, s1, item.income, temp);
                    break;
                case "0":
                    str = string.Format("[{0}]{1}[482e0c]の{2}の占領時間は終了しました。[482e0c]{3}[482e0c][482e0c]{4}を貰いました。", "0c9418", PlayerData.Name, s1, item.income, temp);
                    break; 
            }
            // i counts only rendered rows, so row numbers stay consecutive after skipped entries
            // and the odd/even background alternation has no gaps.
            if (!str.Equals(string.Empty))
            {
                i++;
                var lab = (GameObject)Instantiate(Label);
                lab.transform.parent = Grid.transform;
                var ctr = lab.GetComponent<LegionLable>();
                ctr.Show(str, item.time, i);
                lab.transform.localPosition = Vector3.zero;
            }
        }
        // Clearing empties the caller's list once it has been rendered, so that list cannot be
        // replayed afterwards.
        log.Clear();
    }


    public void Init(List<FightLogs> fightlogs)
    {
        // Same newest-first comparer as the OnLog overload, keyed on time_op.
        fightlogs.Sort(delegate(FightLogs x, FightLogs y)
            {
                return x.time_op <= y.time_op ? x.time_op >= y.time_op ? 0 : 1 : -1;
            });

        // type_name lives outside the loop, but case 2 reads it only when def_suc_count is 5, 10
        // or 20. Those are exactly the values that set it in the same iteration, so no title from
        // an earlier entry carries over.
        string type_name = string.Empty;
        string[] name = new string[]      //占领信息
        {  
            string.Empty,
            string.Empty + LocalizationManager.Instance.GATData.Get("LegionCompeteForRecord.cs_28")+ string.Empty,
            string.Empty + LocalizationManager.Instance.GATData.Get("LegionCompeteForRecord.cs_29")+ string.Empty,
            string.Empty + LocalizationManager.Instance.GATData.Get("LegionCompeteForRecord.cs_30")+ string.Empty,
            string.Empty + LocalizationManager.Instance.GATData.Get("LegionCompeteForRecord.cs_31")+ string.Empty,
            string.Empty + LocalizationManager.Instance.GATData.Get("LegionCompeteForRecord.cs_32")+ string.Empty,
            string.Empty + LocalizationManager.Instance.GATData.Get("LegionCompeteForRecord.cs_33")+ string.Empty,
            string.Empty + LocalizationManager.Instance.GATData.Get("LegionCompeteForRecord.cs_34")+ string.Empty,
            string.Empty + LocalizationManager.Instance.GATData.Get("LegionCompeteForRecord.cs_35")+ string.Empty,
            string.Empty + LocalizationManager.Instance.GATData.Get("LegionCompeteForRecord.cs_36")+ string.Empty
        };
        Debug.Log(fightlogs.Count);
        int i = 0;
        foreach (var item in fightlogs)
        {
            string type = string.Empty;
            switch (item.def_suc_count)
            { 
                case 5:
                    type_name = string.Empty + LocalizationManager.Instance.GATData.Get("LegionCompeteForRecord.cs_37") + string.Empty;
                    break;
                case 10:
                    type_name = string.Empty + LocalizationManager.Instance.GATData.Get("LegionCompeteForRecord.cs_38") + string.Empty;
                    break;
                case 20:
                    type_name = string.Empty + LocalizationManager.Instance.GATData.Get("LegionCompeteForRecord.cs_39") + string.Empty;
                    break;
            }

            // index follows the same 0 to 9 range as resource_id above; a negative index gives an
            // empty name.
            string s1 = item.index < 0 ? string.Empty : name[item.index];

            switch (item.type)
            { 
                case 1:
                    if (item.result == 1 && !item.is_occupied_late) // 过滤已结束占领的 logresult
                    {
                        // The actor's color depends on whether op_lname is the player's own
                        // league. display2 gives the defender the opposite color, or a third color
                        // with a localized fallback name when target_r_name is empty.
                        string display = item.op_lname == PlayerData.RoleData.league_name ? "0c9418" : "92130f";
                        string display2 = item.target_r_name == string.Empty ? "29130f" : display == "92130f" ? "0c9418" : "92130f";
                        type = string.Format("[{0}]{1}[482e0c]は[{2}]{3}[482e0c] が占領している{4}を攻撃し、占領した。 ", display, item.op_name, display2, item.target_r_name != string.Empty ? item.target_r_name : string.Empty + LocalizationManager.Instance.GATData.Get("LegionCompeteForRecord.cs_44")+ string.Empty, s1, s1);
                    }
                    break;
                case 2:
                    if (item.def_suc_count == 5 || item.def_suc_count == 10 || item.def_suc_count == 20)
                    {
                        string display = item.op_lname == PlayerData.RoleData.league_name ? "0c9418" : "92130f";
                        type = string.Format("[{0}]{1}[482e0c] の{2} は{3} 回敵の攻撃を防衛し、{4} と呼ばれました", display, item.op_name, s1, item.def_suc_count, type_name);
                    }
                    break;
                case 3:
                    type = string.Format("[0c9418]{0}[482e0c] さんは[92130f] 山賊[482e0c] を礼遇し、糧秣の援助を受けました。全武将再び出陣できるようになりました。", item.op_name);
                    break;
            }
            if (!type.Equals(string.Empty))
            {

                // Type 1 text is built only when result is 1, so every non-empty text passes this
                // test; types 2 and 3 pass regardless of result.
                if (item.result == 1 || item.type > 1)
                {
                    i++;
                    var lab = (GameObject)Instantiate(Label);
                    lab.transform.parent = Grid.transform;
                    var ctr = lab.GetComponent<LegionLable>();
                    ctr.Show(type, item.time_op, i);
                    lab.transform.localPosition = Vector3.zero;
                }
            }
        };
    }
}
