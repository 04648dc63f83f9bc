using System.Collections;
using LitJson;
using SerData;
using UnityEngine;

/// <summary>
/// Runs the game from boot to the levels. At start it loads the configs and goes to the login
/// level, where LoginPanel is asked to start the sign-in. DoLogin signs in to the server; a new
/// account gets the role creation screen and then the tutorial battle, a known one enters the town.
/// Every level change goes through LoadLevel/WaitLoadLevel: the loading screen (SceneLoadingPanel,
/// the UI prefab "sceneloading" kept on the boot object) shows, Application.LoadLevel swaps the
/// level, and the loading screen hides again.
/// </summary>
public class GameManager : MonoBehaviour
{
    public const string LoginLevel = "Game_Login";
    public const string LoadingUIName = "sceneloading";
    public const string RoleCreateUIName = "rolecreateui";
    public const string FriendHomeUIName = "friendhomeui";

    public string DevelopVersion = "1.0.0";

    /// <summary>
    /// Battles built from local data only, with no server requests.
    /// </summary>
    public bool LocalTest;

    /// <summary>
    /// Battles start in the current level without the battle level load.
    /// </summary>
    public bool IgnorSplash;

    private SceneLoadingPanel m_loading;

    /// <summary>
    /// True once the player's data has arrived after the sign-in; false at the login.
    /// </summary>
    public static bool GameReady { get; private set; }

    /// <summary>
    /// True while a sign-in request is on its way.
    /// </summary>
    public static bool Logining;

    /// <summary>
    /// The friend whose home is visited; null at one's own home.
    /// </summary>
    public static FriendHomeRes FriendInfo { get; private set; }

    public static bool InTown
    {
        get { return Application.loadedLevelName == Const.TOWNLEVEL && FriendInfo == null; }
    }

    /// <summary>
    /// True while a level load runs.
    /// </summary>
    public bool Loading { get; private set; }

    public bool CloudPlaying
    {
        get { return m_loading != null && m_loading.CloudPlaying; }
    }

    internal void Awake()
    {
        DontDestroyOnLoad(transform.root.gameObject);
    }

    internal IEnumerator Start()
    {
        yield return StartCoroutine(WaitLoadingUI());
        ConfigManager cfg = AppRoot.GetInstance<ConfigManager>();
        if (cfg != null)
        {
            yield return StartCoroutine(cfg.LoadCfgs());
        }
        GotoLogin();
    }

    private IEnumerator WaitLoadingUI()
    {
        var loader = new Loader(LoadingUIName, EmResType.UI, 9999f, ConfigManager.ResKey, false);
        yield return StartCoroutine(loader.Load());
        var prefab = loader.GetContent<GameObject>();
        if (prefab == null)
        {
            Debug.LogError("UI not found: " + LoadingUIName);
            yield break;
        }
        var go = Instantiate(prefab) as GameObject;
        go.name = LoadingUIName;
        go.transform.parent = transform;
        m_loading = go.GetComponent<SceneLoadingPanel>();
        if (m_loading != null && m_loading.LoadingGo != null)
        {
            m_loading.LoadingGo.SetActive(false);
        }
    }

    #region level

    /// <summary>
    /// Changes the level and hides the loading screen when done. needloading shows the loading
    /// screen (without it the change happens behind whatever is up, e.g. the cloud); clearcache
    /// drops the loaded resource packages first.
    /// </summary>
    public static void LoadLevel(string level, bool needloading = true, bool clearcache = false)
    {
        GameManager gm = AppRoot.GetInstance<GameManager>();
        if (gm == null)
        {
            Application.LoadLevel(level);
            return;
        }
        gm.StartCoroutine(gm.DoLoadLevel(level, needloading, clearcache));
    }

    private IEnumerator DoLoadLevel(string level, bool needloading, bool clearcache)
    {
        yield return StartCoroutine(WaitLoadLevel(level, needloading, clearcache));
        if (needloading)
        {
            SetLoading(100, true);
            HideLoading();
        }
    }

    /// <summary>
    /// Shows the loading screen (when needloading), changes the level and returns one frame
    /// later, with the loading screen still up for the caller to finish.
    /// </summary>
    public IEnumerator WaitLoadLevel(string level, bool needloading = true, bool clearcache = false)
    {
        Loading = true;
        if (needloading && m_loading != null)
        {
            m_loading.LoadingGo.SetActive(true);
            m_loading.SetLoading(0, true);
        }
        yield return 1;

        if (clearcache)
        {
            Loader.ClearCache();
        }
        Application.LoadLevel(level);
        yield return 1;
        Loading = false;
    }

    public void SetLoading(int percent, bool rightnow = false)
    {
        if (m_loading != null)
        {
            m_loading.SetLoading(percent, rightnow);
        }
    }

    public void HideLoading()
    {
        if (m_loading != null)
        {
            m_loading.HideLoading();
        }
    }

    public void ShowCloud()
    {
        if (m_loading != null)
        {
            m_loading.ShowCloud();
        }
    }

    public void HideCloud()
    {
        if (m_loading != null)
        {
            m_loading.HideCloud();
        }
    }

    public IEnumerator WaitHideCloud()
    {
        if (m_loading != null)
        {
            yield return StartCoroutine(m_loading.WaitHideCloud());
        }
    }

    #endregion

    #region login

    /// <summary>
    /// Back to the login level; the login screen then starts the sign-in. ishand makes the
    /// player confirm the account again (after a logout).
    /// </summary>
    public void GotoLogin(bool ishand = false)
    {
        GameReady = false;
        Logining = false;
        FriendInfo = null;
        StartCoroutine(WaitGotoLogin(ishand));
    }

    private IEnumerator WaitGotoLogin(bool ishand)
    {
        yield return StartCoroutine(WaitLoadLevel(LoginLevel, true, true));
        SetLoading(100, true);
        HideLoading();

        LoginPanel login = FindObjectOfType<LoginPanel>();
        if (login == null)
        {
            Debug.LogError("No LoginPanel in " + LoginLevel);
            yield break;
        }
        // LoginPanel picks up the updater in its Start.
        while (login != null && login.mUpdater == null)
        {
            yield return 1;
        }
        if (login != null)
        {
            login.StartLogin(ishand);
        }
    }

    /// <summary>
    /// Signs in with the chosen server. Ignored while a sign-in is on its way.
    /// </summary>
    public static void DoLogin(LoginInfo info)
    {
        GameManager gm = AppRoot.GetInstance<GameManager>();
        if (gm == null || Logining)
        {
            return;
        }
        gm.StartCoroutine(gm.WaitLogin(info));
    }

    private IEnumerator WaitLogin(LoginInfo info)
    {
        Logining = true;
        RoleRes res = null;
        NetworkManager net = AppRoot.GetInstance<NetworkManager>();
        yield return StartCoroutine(net.Login(info, r => res = r));
        Logining = false;
        if (res == null)
        {
            // The network manager has shown the error.
            yield break;
        }

        LocalStoreData.SGame.Account = info.Account;
        if (info.Server != null)
        {
            LocalStoreData.SGame.Server = info.Server.api + "," + info.Server.socket_host + "," + info.Server.socket_port;
        }
        LocalStoreData.Init(info.Account, info.ServerID);
        yield return StartCoroutine(WaitGetActivities(net));

        if (res.role == null || string.IsNullOrEmpty(res.role.r_name))
        {
            GameUIManager gui = AppRoot.GetInstance<GameUIManager>();
            gui.ShowInsUI<RoleCreatePanel>(RoleCreateUIName, SUIManager.MainLayer);
            // The name parts the screen's prefab holds (Config/ENameFirst, ENameSecond) for its random name.
            RoleCreatePanel panel;
            while ((panel = FindObjectOfType<RoleCreatePanel>()) == null)
            {
                yield return null;
            }
            panel.FirstName = panel.FirstName ?? Resources.Load<ENameConfig>("Config/ENameFirst");
            panel.SecondName = panel.SecondName ?? Resources.Load<ENameConfig>("Config/ENameSecond");
            yield break;
        }

        if (!LocalStoreData.HaveData)
        {
            LocalStoreData.MakeData();
        }
        PlayerData.SetData(res);
        GameReady = true;
        EnterHome();
    }

    /// <summary>
    /// The events as their screens read them from LocalStoreData.SOperator: "type{N}" the server's
    /// open flag of event N, "BussinessData{N}" an open event's data, "type1_4" the player's
    /// progress in them, which also carries the accumulated sign-in (PlayerData.LeijiSignInfo).
    /// </summary>
    private IEnumerator WaitGetActivities(NetworkManager net)
    {
        AllActivityInfoRes all = null;
        yield return StartCoroutine(net.GetAllActivityInfo(r => all = r));
        if (all != null && all.infos != null)
        {
            foreach (var info in all.infos)
            {
                string type = info.Key;
                LocalStoreData.SOperator.SetInt("type" + type, info.Value);
                if (info.Value == 1)
                {
                    yield return StartCoroutine(net.GetConfigBussinessData(type, r => LocalStoreData.SOperator.SetString("BussinessData" + type, JsonMapper.ToJson(r))));
                }
            }
        }
        yield return StartCoroutine(net.GetBussinessInfo(r =>
        {
            LocalStoreData.SOperator.SetString("type1_4", JsonMapper.ToJson(r));
            PlayerData.LeijiSignInfo = r;
        }));
    }

    /// <summary>
    /// A new role's data is in: the game is ready and its first level, the tutorial battle, loads.
    /// </summary>
    public void LoadFirstLevel()
    {
        GameReady = true;
        FriendInfo = null;
        AppRoot.GetInstance<BattleManager>().CreateTutorialsBattle();
    }

    #endregion

    #region home

    public static void EnterHome(bool needloading = true)
    {
        FriendInfo = null;
        LoadLevel(Const.TOWNLEVEL, needloading, false);
    }

    /// <summary>
    /// Asks the server for the friend's home, then loads the town level showing it.
    /// </summary>
    public static void EnterFriendHome(string uid)
    {
        GameManager gm = AppRoot.GetInstance<GameManager>();
        if (gm != null)
        {
            gm.StartCoroutine(gm.WaitEnterFriendHome(uid));
        }
    }

    private IEnumerator WaitEnterFriendHome(string uid)
    {
        FriendHomeRes res = null;
        NetworkManager net = AppRoot.GetInstance<NetworkManager>();
        yield return StartCoroutine(net.Post<FriendHomeRes>("GetFriendHome", r => res = r, "uid", uid));
        if (res == null)
        {
            yield break;
        }
        FriendInfo = res;
        yield return StartCoroutine(WaitLoadLevel(Const.TOWNLEVEL, true, false));
        SetLoading(100, true);
        HideLoading();

        var uic = new SUIContainer<FriendHomeUI>(FriendHomeUIName, SUIManager.MainLayer);
        GameUIManager gui = AppRoot.GetInstance<GameUIManager>();
        yield return StartCoroutine(gui.ShowUI(uic));
        FriendHomeUI panel = uic.GetPanel();
        if (panel != null)
        {
            panel.ShowPanel(res);
        }
    }

    #endregion

    /// <summary>
    /// Text colour of a prop's grade: 1 white, 2 green, 3 blue, 4 purple, 5 orange, 6 red.
    /// </summary>
    public static Color GetPropColor(int grade)
    {
        switch (grade)
        {
            case 2:
                return new Color(0f, 1f, 0f);
            case 3:
                return new Color(0f, 0.6f, 1f);
            case 4:
                return new Color(0.8f, 0f, 1f);
            case 5:
                return new Color(1f, 0.6f, 0f);
            case 6:
                return new Color(1f, 0f, 0f);
            default:
                return Color.white;
        }
    }

    public static Color GetPropColor(EmPropColor color)
    {
        return GetPropColor((int)color);
    }
}
