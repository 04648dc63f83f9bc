/*
 * Builds a side menu with one button for each activity whose stored open flag is 1, marks each
 * button with a cached red-point state, and opens the matching activity page when a button is
 * chosen. InitData waits for bag props, copies the red-point flags from RedPointManager into
 * fields, then creates the buttons and selects the first one. A click first checks the current
 * server time against that activity's stored start and end window. Selecting a button deselects
 * the previous one and asks GameUIManager to show the page's prefab and component type.
 * CheckRedPoint re-reads the flags and updates the button for one activity type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System.Text;

public class ActivityCenter : GamePanel
{
    public GameObject BtnPrefab;
    public UIGrid BtnGrid;
    private bool m_redpoint1;
    private bool m_redpoint2;
    private bool m_redpoint4;
    private bool m_redpoint5;
    private bool m_redpoint6;
    private ActiveBtn m_curSelectActiveBtn;

    /// <summary>
    /// Both lists get one entry per created button in AddOpenActiveBtns, so the same index in each
    /// refers to the same button.
    /// </summary>
    readonly List<ActiveBtn> m_btns = new List<ActiveBtn>();
    readonly List<GameObject> m_brts = new List<GameObject>();

    /// <summary>
    /// Maps each activity key to its page prefab name and page component type. The key is used
    /// three ways: to read the open flag from LocalStoreData, as ActiveBtn.Type, and to look the
    /// page back up in SelectActiveBtn.
    /// </summary>
    readonly Dictionary<string, ActivePageInfo> m_activePrefabs = new Dictionary<string, ActivePageInfo>
    {
        {"type15",new ActivePageInfo("ActivePage1", typeof(ActivePage1))},
        {"type18",new ActivePageInfo("ActivePage2", typeof(ActivePage2))},
        {"type21",new ActivePageInfo("ActivePage3", typeof(ActivePage3))},
        {"type19",new ActivePageInfo("ActivePage4", typeof(ActivePage4))},
        {"type17",new ActivePageInfo("ActivePage5", typeof(ActivePage5))},
        {"type20",new ActivePageInfo("ActivePage6", typeof(ActivePage6))},
        {"type24",new ActivePageInfo("ActivePage7", typeof(ActivePage7))}
    };

    /// <summary>
    /// A coroutine, so it must be started with StartCoroutine. Bag props are loaded before the
    /// red-point flags are read and the buttons are built. The lists are not cleared, so a second
    /// run adds another set of buttons.
    /// </summary>
    public IEnumerator InitData()
    {
        yield return StartCoroutine(PlayerData.WaitGetBagProps());
        var red = AppRoot.GetInstance<RedPointManager>();
        m_redpoint1 = red.Active15RedPoint;
        m_redpoint2 = red.Active18RedPoint;
        m_redpoint4 = red.Active19RedPoint;
        m_redpoint5 = red.Active17RedPoint;
        m_redpoint6 = red.Active20RedPoint;
        AddOpenActiveBtns();
    }

    private void AddOpenActiveBtns()
    {
        // Only keys whose stored int equals 1 get a button. type21 and type24 have no cached
        // red-point flag, so their buttons start with RedPoint false.
        foreach (var type in m_activePrefabs.Keys)
        {
            int open = LocalStoreData.SOperator.GetInt(type);
            if (open == 1)
            {
                var go = Instantiate(BtnPrefab);
                go.SetActive(true);
                go.transform.parent = BtnGrid.transform;
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = new Vector3(0f, 0f, -1f);
                var activeBtn = go.GetComponent<ActiveBtn>();
                m_btns.Add(activeBtn);
                m_brts.Add(go);
                activeBtn.Init(type, m_activePrefabs[type].PrefabName, RedPoint(type));
                // Clicks are routed by the UIButtonMessage on child "2", which calls
                // OnActiveBtnClick on this panel with that child as sender. The handler reads the
                // parent's name, so the button root's name must be a page name that CheckOpen
                // knows.
                UIButtonMessage buttonMessage = go.GetChildComponent<UIButtonMessage>("2");
                buttonMessage.target = gameObject;
                buttonMessage.functionName = "OnActiveBtnClick";
            }
        }
        // The grid is laid out once, after all children are added. The first created button is
        // then selected, which opens its page without the time-window check that clicks go
        // through.
        BtnGrid.Reposition();
        if (m_btns.Count > 0)
            SelectActiveBtn(m_btns[0]);
    }

    /// <summary>
    /// Maps the type to its page name, refreshes all five cached flags, then updates every button
    /// GameObject whose name equals that page name. For type21, type24 or unknown types, CheckBrt
    /// returns an empty string, so a button is only matched if its name is empty.
    /// </summary>
    public void CheckRedPoint(string type)
    {
        string str = CheckBrt(type);
        var red = AppRoot.GetInstance<RedPointManager>();
        m_redpoint1 = red.Active15RedPoint;
        m_redpoint2 = red.Active18RedPoint;
        m_redpoint4 = red.Active19RedPoint;
        m_redpoint5 = red.Active17RedPoint;
        m_redpoint6 = red.Active20RedPoint;
        foreach (var brt in m_brts)
        {
            if (brt.name == str)
            {
                var activeBtn = brt.GetComponent<ActiveBtn>();
                activeBtn.CheckRedpoint(RedPoint(type));
            }
        }
    }

    /// <summary>
    /// Returns the cached flag for five activity keys. type21, type24 and any other key give false.
    /// </summary>
    private bool RedPoint(string type)
    {
        switch (type)
        {
            case "type15":
                return m_redpoint1;
            case "type18":
                return m_redpoint2;
            case "type19":
                return m_redpoint4;
            case "type17":
                return m_redpoint5;
            case "type20":
                return m_redpoint6;
            default:
                return false;
        }
    }

    /// <summary>
    /// Returns the same prefab names that m_activePrefabs holds for these five keys. type21 and
    /// type24 fall to the empty string.
    /// </summary>
    private string CheckBrt(string type)
    {
        switch (type)
        {
            case "type15":
                return "ActivePage1";
            case "type18":
                return "ActivePage2";
            case "type19":
                return "ActivePage4";
            case "type17":
                return "ActivePage5";
            case "type20":
                return "ActivePage6";
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// The sender is the child that carries the UIButtonMessage. Its parent is the ActiveBtn root,
    /// whose name identifies the page.
    /// </summary>
    public void OnActiveBtnClick(GameObject sender)
    {
        var str = sender.transform.parent.name;
        var kk = CheckOpen(str);
        if (kk)
        {
            var myActvieBtn = sender.transform.parent.GetComponent<ActiveBtn>();
            SelectActiveBtn(myActvieBtn);
        }
        else
        {
            // Reached when the activity is outside its stored time window, or when the name is not
            // a known page.
            var manager = AppRoot.GetInstance<GameUIManager>();
            manager.ShowWord("" + LocalizationManager.Instance.GATData.Get("ActivityCenter.cs_0") + "");
        }
    }

    /// <summary>
    /// Passing null only clears the current selection. A non-null button's Type must be a key of
    /// m_activePrefabs, or the indexer throws KeyNotFoundException.
    /// </summary>
    private void SelectActiveBtn(ActiveBtn sender)
    {
        if (m_curSelectActiveBtn != null)
            m_curSelectActiveBtn.Select(false);
        m_curSelectActiveBtn = sender;
        if (m_curSelectActiveBtn != null)
        {
            m_curSelectActiveBtn.Select(true);
            ActivePageInfo apInfo = m_activePrefabs[m_curSelectActiveBtn.Type];
            var uim = AppRoot.GetInstance<GameUIManager>();
            StartCoroutine(uim.ShowActivePage(apInfo.Type, apInfo.PrefabName));
        }
    }

    public void OnBrtClickClose()
    {
        // The town argument is set before the scene loads, so the town reads MainUI as its opening
        // view.
        TownControl.Arg = EmMainUIBtnFuncType.MainUI;
        GameManager.LoadLevel("Game_Town2", true, false);
    }

    /// <summary>
    /// Turns RedPointManager.current_time into a DateTime through its string form, then into an
    /// integer with MathHelp. It compares that against time_start and time_end from the activity's
    /// stored config, and both ends are inclusive: with start 100 and end 200, the value 200 is
    /// open and 201 is closed. Each page reads the BussinessData key numbered like its type key,
    /// for example ActivePage3 reads BussinessData21. Unknown names return false.
    /// </summary>
    private bool CheckOpen(string button)
    {
        var red = AppRoot.GetInstance<RedPointManager>();
        DateTime timet = MathHelp.GetTime(red.current_time.ToString());
        var ksTime = MathHelp.ConvertDateTimeInt(timet);
        switch (button)
        {
            case "ActivePage1":
                ConfigBussinessDataRes actibRes = LitJson.JsonMapper.ToObject<ConfigBussinessDataRes>(LocalStoreData.SOperator.GetString("BussinessData15"), true);
                if (ksTime >= actibRes.infos.time_start && ksTime <= actibRes.infos.time_end)
                    return true;
                else
                    return false;
            case "ActivePage2":
                ConfigBussinessDataRes actibRes2 = LitJson.JsonMapper.ToObject<ConfigBussinessDataRes>(LocalStoreData.SOperator.GetString("BussinessData18"), true);
                if (ksTime >= actibRes2.infos.time_start && ksTime <= actibRes2.infos.time_end)
                    return true;
                else
                    return false;
            case "ActivePage3":
                ConfigBussinessDataRes actibRes3 = LitJson.JsonMapper.ToObject<ConfigBussinessDataRes>(LocalStoreData.SOperator.GetString("BussinessData21"), true);
                if (ksTime >= actibRes3.infos.time_start && ksTime <= actibRes3.infos.time_end)
                    return true;
                else
                    return false;
            case "ActivePage4":
                ConfigBussinessDataRes actibRes4 = LitJson.JsonMapper.ToObject<ConfigBussinessDataRes>(LocalStoreData.SOperator.GetString("BussinessData19"), true);
                if (ksTime >= actibRes4.infos.time_start && ksTime <= actibRes4.infos.time_end)
                    return true;
                else
                    return false;
            case "ActivePage5":
                ConfigBussinessDataRes actibRes5 = LitJson.JsonMapper.ToObject<ConfigBussinessDataRes>(LocalStoreData.SOperator.GetString("BussinessData17"), true);
                if (ksTime >= actibRes5.infos.time_start && ksTime <= actibRes5.infos.time_end)
                    return true;
                else
                    return false;
            case "ActivePage6":
                ConfigBussinessDataRes actibRes6 = LitJson.JsonMapper.ToObject<ConfigBussinessDataRes>(LocalStoreData.SOperator.GetString("BussinessData20"), true);
                if (ksTime >= actibRes6.infos.time_start && ksTime <= actibRes6.infos.time_end)
                    return true;
                else
                    return false;
            case "ActivePage7":
                ConfigBussinessDataRes actibRes7 = LitJson.JsonMapper.ToObject<ConfigBussinessDataRes>(LocalStoreData.SOperator.GetString("BussinessData24"), true);
                if (ksTime >= actibRes7.infos.time_start && ksTime <= actibRes7.infos.time_end)
                    return true;
                else
                    return false;
            default:
                return false;
        }
    }
}

/// <summary>
/// Pairs a page prefab name with the component type that ShowActivePage receives.
/// </summary>
internal class ActivePageInfo
{
    public string PrefabName;
    public Type Type;

    public ActivePageInfo(string prefabName, Type type)
    {
        PrefabName = prefabName;
        Type = type;
    }
}

public class ActivityCenterBrt : MonoBehaviour
{


}
