/*
 * Drives the main map of a timed building-capture event. On Awake it asks the server for the event
 * state, and Show applies the reply: it marks the player's held buildings, starts the attack
 * cooldown display and starts a countdown that flips m_state, which tells whether the event is
 * open. It also starts a building timer for the value CheckAllBuildingState picks. Building
 * clicks, refreshes, cooldown clearing, the log and income each run a NetworkManager coroutine
 * whose callback updates this panel or opens another UI. m_state gates building clicks and the
 * full refresh, and the paid cooldown clear and refresh check for 10 and 5 ingots.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using UnityEngine;

public class PreciousMainControl : PopUIPanel
{
    public GameObject ATimeBox;
    public UILabel AttackTime;
    public GameObject SpeedUp;
    public List<GameObject> PreciousBuilding;
    /// <summary>
    /// Rival time value per building key from the server. CheckAllBuildingState picks one value
    /// from these.
    /// </summary>
    private Dictionary<string, int> m_allBuildingInformation = new Dictionary<string, int>();

    /// <summary>
    /// Log entries gathered by GetLog. Each call appends, so earlier entries stay in the list.
    /// </summary>
    private readonly List<OnLog> m_log = new List<OnLog>();


    private Dictionary<string, Resoure> m_resource;
    public UILabel Lasttime;
    private int[] m_myBuilding;
    private int m_canTime;
    /// <summary>
    /// Remaining attack cooldown in seconds, passed on to the building detail view.
    /// </summary>
    private int m_attAckTime;
    private NetworkManager m_net;
    /// <summary>
    /// True while the event is open. ActOverOrStar flips it when its countdown reaches zero.
    /// </summary>
    private bool m_state;
    private string[] m_generals;
    public int BuildingNum = 0;
    /// <summary>
    /// Server time value from the last Show, used to shift each building's timer.
    /// </summary>
    private int m_overTime;
    /// <summary>
    /// Object that opened the cooldown dialog. Cler re-enables clicks on its PreciousFight.
    /// </summary>
    private GameObject m_objs;
    /// <summary>
    /// Name of the last clicked building, sent as its id to ResourceInfo.
    /// </summary>
    private string m_num;
    private GameObject m_obj;

    public NetworkManager Network
    {
        // Looked up once on first use and then cached in m_net.
        get { return m_net ?? (m_net = AppRoot.GetInstance<NetworkManager>()); }
    }

    internal override void Awake()
    {
        base.Awake();
        Init();
    }

    /// <summary>
    ///     战略初始化
    /// </summary>
    public void Init()
    {
        // Show runs as the callback once the server replies, and it returns at once on a null
        // reply.
        StartCoroutine(Network.Enter(Show));
    }

    /// <summary>
    ///     战略信息
    /// </summary>
    /// <param name="precious"></param>
    public void Show(PreciousRes precious)
    {
        if (precious == null)
        {
            return;
        }
        // activity 1 means the event is running. Any other value greys every building and hides
        // the cooldown UI.
        if (precious.activity == 1)
        {
            m_state = true;
            m_overTime = precious.time;
            m_generals = precious.generals;
            m_allBuildingInformation = precious.rival_time;
            m_resource = precious.resource;
            //我占领的城池
            if (precious.self_resource != null && precious.self_resource.Length > 0)
            {
                m_myBuilding = precious.self_resource;
                // Each id must match a child under bg/Building that has a banner object, whose
                // sprite is switched to mark the building as the player's.
                foreach (var id in precious.self_resource)
                {
                    var route = "bg/Building/" + id + "/banner";
                    GameObject obj = GameObject.Find(route);
                    obj.GetComponent<UISprite>().spriteName = "PreciousMain07";
                }
            }
            //有冷却
            if (precious.cool > 0)
            {
                ATimeBox.SetActive(true);
            }

            // Counts from cool down to 0 over cool seconds, calling NumChange on this object at
            // each update. NumChange hides the cooldown UI when the value reaches 0.
            iTween.ValueTo(AttackTime.gameObject,
                iTween.Hash("from", precious.cool, "to", 0, "time", precious.cool, "onupdate", "NumChange",
                    "onupdatetarget", gameObject));

            // Countdown length for ActOverOrStar: seconds past today's boundary minus the server's
            // time. For example, with state 0 at 07:00 local the first term is 3600, and a time of
            // 1800 gives 1800 seconds.
            var sec = ConvertDateTimeInt(DateTime.Now, precious.state) - precious.time;
            // The coroutine is started by name so that this string-based stop can end a countdown
            // left from an earlier Show before the new one begins.
            StopCoroutine("ActOverOrStar");
            StartCoroutine("ActOverOrStar", sec);
        }
        else
        {
            SpeedUp.SetActive(false);
            ATimeBox.SetActive(false);
            AttackTime.gameObject.SetActive(false);
            m_state = false;
            var allbuid = GameObject.Find("bg/Building");
            // Each building child is expected to hold its sprite at child index 0 and its name
            // object at index 1.
            for (int i = 0, len = allbuid.transform.childCount; i < len; i++)
            {
                var child = allbuid.transform.GetChild(i);
                var chilnameobj = child.transform.GetChild(1).gameObject;
                chilnameobj.SetActive(false);
                var target = child.GetChild(0);
                target.GetComponent<UISprite>().Greyed = true;
            }

            var sec = ConvertDateTimeInt(DateTime.Now, precious.state) - precious.time;
            StopCoroutine("ActOverOrStar");
            StartCoroutine("ActOverOrStar", sec);
        }

        //检查所有城池状态
        CheckAllBuildingState();
    }


    /// <summary>
    ///     转换时间到秒
    /// </summary>
    /// <param name="time"></param>
    /// <param name="state"></param>
    /// <returns></returns>
    public static int ConvertDateTimeInt(DateTime time, int state)
    {
        // Signed seconds from today's boundary to time: 23:59:59 when state is 1, else 06:00, both
        // local time. The result is negative before the boundary.
        var year = time.Year;
        var month = time.Month;
        var day = time.Day;
        int overtime;
        if (state == 1)
        {
            DateTime lastDate = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(year, month, day, 23, 59, 59, DateTimeKind.Local));
            var ts = time - lastDate;
            overtime = (int) ts.TotalSeconds;
        }
        else
        {
            DateTime lastDate = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(year, month, day, 6, 0, 0, DateTimeKind.Local));
            var ts = time - lastDate;
            overtime = (int) ts.TotalSeconds;
        }
        return overtime;
    }

    /// <summary>
    ///     切换状态时间
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    private IEnumerator ActOverOrStar(int time)
    {
        // Ticks once a second. Only a count that reaches exactly 0 flips m_state, so a negative
        // start leaves the state unchanged.
        while (time > 0)
        {
            yield return new WaitForSeconds(1);
            time--;
        }
        if (time == 0)
        {
            m_state = !m_state;
        }
    }

    //属性改变
    [UsedImplicitly]
    private void NumChange(int value)
    {
        // Called by the iTween countdown from Show. It keeps m_attAckTime in step with the label,
        // so the building view receives the current cooldown.
        AttackTime.text = MathHelp.SecondsToString(value);
        m_attAckTime = value;
        if (value == 0)
        {
            SpeedUp.SetActive(false);
            ATimeBox.SetActive(false);
            AttackTime.gameObject.SetActive(false);
        }
    }

    /// <summary>
    ///     攻击冷却计时
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public IEnumerator LostAttackTime(int time)
    {
        // Counts down in whole seconds, updating m_attAckTime and the label on each tick, and
        // hides the cooldown UI when the loop ends.
        while (time > 0)
        {
            yield return new WaitForSeconds(1);
            time--;
            m_attAckTime = time;
            AttackTime.text = MathHelp.SecondsToString(time);
        }

        if (time <= 0)
        {
            m_attAckTime = time;
            SpeedUp.SetActive(false);
            ATimeBox.SetActive(false);
            AttackTime.gameObject.SetActive(false);
        }
        else
        {
            SpeedUp.SetActive(true);
            AttackTime.gameObject.SetActive(true);
        }
    }

    /// <summary>
    ///     加速清除冷却
    /// </summary>
    /// <param name="obj"></param>
    public void OnSpeedUpClick(GameObject obj)
    {
        // ShowResUI gets Onyes and OnNo as its confirm and cancel callbacks. The clicked object is
        // kept in m_objs for Cler.
        var manager = AppRoot.GetInstance<GameUIManager>();
        manager.ShowResUI(Onyes, OnNo, "2", null);
        m_objs = obj;
    }

    /// <summary>
    ///     说明
    /// </summary>
    public void ShowRule()
    {
        var manager = AppRoot.GetInstance<GameUIManager>();
        manager.ShowPreciousRule();
    }

    /// <summary>
    ///     冷却清除后刷新界面
    /// </summary>
    /// <param name="fightInformation"></param>
    private void Cler(FightInformation fightInformation)
    {
        // Lets the fight object accept clicks again once the cooldown is cleared.
        if (m_objs.GetComponent<PreciousFight>() != null)
        {
            m_objs.GetComponent<PreciousFight>().TimeToClick = true;
        }
        
        var cost = new PlayerCost
        {
            Ingot = 10
        };
        // The 10 ingots charged here match the balance check in Onyes.
        PlayerData.Cost(cost);
        m_attAckTime = 0;
        AttackTime.text = "0";
        AttackTime.gameObject.SetActive(false);
        SpeedUp.SetActive(false);
        ATimeBox.SetActive(false);
    }


    /// <summary>
    ///     加速确认
    /// </summary>

    private void Onyes()
    {
        var manager = AppRoot.GetInstance<GameUIManager>();
        // Clearing the cooldown costs 10 ingots, so the server call runs only when the player has
        // at least that many.
        if (PlayerData.Ingot >= 10)
        {
            StartCoroutine(Network.ClearCool(Cler));
        }
        else
        {
            manager.ShowWord(LocalizationManager.Instance.GATData.Get("PreciousMainControl.cs_0") + LocalizationManager.Instance.GATData.Get("PreciousMainControl.cs_0") + LocalizationManager.Instance.GATData.Get("PreciousMainControl.cs_1"), new Vector3(0, 140, 0), new Vector3(0, 200, 0), Color.green);
        }
    }

    //取消
    private void OnNo()
    {
        Close();
    }

    /// <summary>
    ///     转换时间到秒
    /// </summary>
    /// <param name="time"></param>
    /// <param name="state"></param>
    /// <returns></returns>
    public static int OneTimeInt(DateTime time, int state)
    {
        // Same computation as ConvertDateTimeInt: signed seconds from today's 23:59:59 boundary
        // when state is 1, otherwise from 06:00.
        var year = time.Year;
        var month = time.Month;
        var day = time.Day;
        int overtime;
        if (state == 1)
        {
            DateTime lastDate = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(year, month, day, 23, 59, 59, DateTimeKind.Local));
            var ts = time - lastDate;
            overtime = (int) ts.TotalSeconds;
        }
        else
        {
            DateTime lastDate = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(year, month, day, 6, 0, 0, DateTimeKind.Local));
            var ts = time - lastDate;
            overtime = (int) ts.TotalSeconds;
        }
        return overtime;
    }

    /// <summary>
    ///     检查所有建筑状态
    /// </summary>
    private void CheckAllBuildingState()
    {
        // The loop compares neighbours only and keeps the result of the last pair, so minTime
        // depends on dictionary order. Values 5 then 3 give 3, while 5 then 0 give 5 because a
        // following 0 is passed over. With fewer than two values minTime stays 0.
        var minTime = 0;
        var list = new List<int>();
        if (m_allBuildingInformation != null)
        {
            list.AddRange(m_allBuildingInformation.Select(build => build.Value));
            for (var i = 0; i < list.Count - 1; i++)
            {
                if (list[i] > list[i + 1])
                    minTime = list[i + 1] == 0 ? list[i] : list[i + 1];
                else
                {
                    minTime = list[i];
                }
            }
            // Each building whose value equals minTime gets its own timer, and each such key must
            // also be present in m_resource.
            foreach (var build in m_allBuildingInformation)
            {
                if (build.Value == minTime)
                {
                    // Remaining seconds are the building's resource time less how far m_overTime
                    // exceeds minTime, for example 600 - (1000 - 900) = 500.
                    var last = m_resource[build.Key].time - (m_overTime - minTime);
                    StartCoroutine(LostBuildTime(last, build.Key));
                }
            }
        }
    }

    /// <summary>
    ///     建筑计时完成，刷新建筑信息
    /// </summary>
    /// <param name="time"></param>
    /// <param name="id"></param>
    /// <returns></returns>
    private IEnumerator LostBuildTime(int time, string id)
    {
        while (time > 0)
        {
            yield return new WaitForSeconds(1f);
            time--;
        }
        // On expiry the banner sprite is switched and the server is asked to refresh that one
        // building. OneRes reloads the whole panel when the reply has state 1.
        if (time <= 0 && id != null)
        {
            string rout = "bg/Building/" + id + "/banner";
            var route = GameObject.Find(rout);
            route.GetComponent<UISprite>().spriteName = "PreciousMain08";
            StartCoroutine(Network.PreciousRefresh(OneRes, id));
        }
    }

    //刷新所有
    private void OnAllRes(PreciousRes building)
    {
        // The 5 ingots charged here match the balance check in Yes.
        var c = new PlayerCost
        {
            Ingot = 5
        };
        PlayerData.Cost(c);
        var manager = AppRoot.GetInstance<GameManager>();
        // Hides the cloud shown in Yes while the event state is reloaded.
        StartCoroutine(manager.WaitHideCloud());
        StartCoroutine(Network.Enter(Show));
    }

    //刷新一个
    private void OneRes(PreciousBuilding building)
    {
        if (building.state == 1)
        {
            StartCoroutine(Network.Enter(Show));
        }
    }


    /// <summary>
    ///     建筑信息
    /// </summary>
    /// <param name="obj"></param>
    public void OnBuildingClick(GameObject obj)
    {
        var manager = AppRoot.GetInstance<GameUIManager>();
        // Building clicks act only while m_state is true. Otherwise a red message is shown.
        if (m_state)
        {
            m_obj = obj;
            m_num = obj.name;
            // The clicked building's collider is turned off before its info request is sent.
            obj.GetComponent<Collider>().enabled = false;
            StartCoroutine(Network.ResourceInfo(BuildingInformation, m_num));
        }
        else
        {
            manager.ShowWord(LocalizationManager.Instance.GATData.Get("PreciousMainControl.cs_2") + LocalizationManager.Instance.GATData.Get("PreciousMainControl.cs_1") + LocalizationManager.Instance.GATData.Get("PreciousMainControl.cs_3"), new Vector3(0, 140, 0), new Vector3(0, 200, 0), Color.red);
        }
    }

    /// <summary>
    ///     显示建筑信息
    /// </summary>
    /// <param name="building"></param>
    private void BuildingInformation(PreciousBuilding building)
    {
        var manager = AppRoot.GetInstance<GameUIManager>();
        GameObject buildings = GameObject.Find("bg/Building");
        // Turns off the collider of every building's sprite child before the detail view opens.
        for (int i = 0; i < buildings.transform.childCount; i++)
        {
            var backbg = buildings.transform.GetChild(i).GetChild(0);
            backbg.GetComponent<Collider>().enabled = false;
        }
        manager.ShowPreciousBuildingInformation(building, m_resource, m_myBuilding, m_generals, m_num, m_obj, m_attAckTime, gameObject);
    }

    /// <summary>
    ///     刷新所有建筑
    /// </summary>
    public void AllRes()
    {
        var manager = AppRoot.GetInstance<GameUIManager>();
        if (m_state)
        {
            // ShowResUI gets Yes and OnNo as its confirm and cancel callbacks.
            manager.ShowResUI(Yes, OnNo, "5", null);
        }
        else
        {
            manager.ShowWord(LocalizationManager.Instance.GATData.Get("PreciousMainControl.cs_4") + LocalizationManager.Instance.GATData.Get("PreciousMainControl.cs_2") + LocalizationManager.Instance.GATData.Get("PreciousMainControl.cs_5"), new Vector3(0, 140, 0), new Vector3(0, 200, 0), Color.red);
        }
    }

    // 确认
    private void Yes()
    {
        var manager = AppRoot.GetInstance<GameUIManager>();
        if (PlayerData.Ingot >= 5)
        {
            var gameManager = AppRoot.GetInstance<GameManager>();
            gameManager.ShowCloud();
            StartCoroutine(Network.AllPreciousRefresh(OnAllRes));
        }
        else
        {
            manager.ShowWord(LocalizationManager.Instance.GATData.Get("PreciousMainControl.cs_6") + LocalizationManager.Instance.GATData.Get("PreciousMainControl.cs_3") + LocalizationManager.Instance.GATData.Get("PreciousMainControl.cs_7"), new Vector3(0, 140, 0), new Vector3(0, 200, 0), Color.red);
        }
    }

    /// <summary>
    ///     日志
    /// </summary>
    public void Log()
    {
        StartCoroutine(Network.Log(GetLog));
    }

    private void GetLog(Log log)
    {
        // New entries are appended to m_log, so calling Log again adds the server's entries to
        // those already held.
        foreach (var onLog in log.log)
        {
            m_log.Add(onLog);
        }
        var manager = AppRoot.GetInstance<GameUIManager>();
        manager.ShowPreciousLog(m_log);
    }

    /// <summary>
    ///     收产
    /// </summary>
    public void Income()
    {
        StartCoroutine(Network.Income(OnIncome));
    }

    private void OnIncome(GetIncome get)
    {
        var manager = AppRoot.GetInstance<GameUIManager>();
        manager.ShowPreciousGet(get);
    }

    protected override void OnClose()
    {
        // Closing this panel loads the Game_Town2 scene.
        GameManager.LoadLevel("Game_Town2");
    }
}
