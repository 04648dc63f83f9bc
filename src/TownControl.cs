/*
 * Drives the town scene. Once the game is ready, Start opens the requested panel, spawns walking
 * town figures and the player's role, and syncs building pictures, upgrade buttons and lock state
 * with stored building levels and config tables. Every frame, Update refreshes red-dot sprites
 * from RedPointManager. On each mouse release it also picks a guide hint from the camera's x
 * position, the player's level and SoftBoot keys that record finished hints; CheckUpdate makes the
 * same choice on demand. Building menus are swapped through the static SetMenu, which keeps one
 * menu in m_cur. Upgrades go out through NetworkManager, and shared fields carry the reply's level
 * to Invoke-delayed methods that change the picture and show a level message 1.5 s later.
 */
using LinKingLib;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TownControl : TownBase
{
    public UITexture Tex_league;

    /// <summary>
    /// Indexed by CheckBuildOpen: 0 for 103001, 1 for 105001, 2 for 106001, 3 for 110001, 4 for
    /// 113001, 5 for 112001 and 6 for 990004. Each is shown while its building is still locked and
    /// hidden once it opens.
    /// </summary>
    public GameObject[] Clock;

    /// <summary>
    /// Pointer object that the guide logic moves onto the target of the current hint and hides when
    /// no hint applies. Update, CheckUpdate, Check_bar and Check_camp all reposition it.
    /// </summary>
    public GameObject Shouzhi;

    /// <summary>
    /// Hint panel slid in from x = -1500 to x = -350 when a hint starts and slid out again by
    /// Return_Guide_yd. Its parent is searched for a SoftBootPanel or an active guideui/obj child,
    /// and either one suppresses the town hints.
    /// </summary>
    public GuideYindao Guide_yd;

    //湧き出る種類
    public UISprite[] Btn_buildUp;
    /// <summary>
    /// Building pictures: index 0 for 101001, 1 for 107001, 2 for 103001, 3 for 105001, 4 for
    /// 106001. MakePic and the delayed picture methods index these slots directly, so all five must
    /// be assigned.
    /// </summary>
    public UITexture[] Tex_buildIng;

    /// <summary>
    /// Their activeSelf gates the guide hints: the wine hint needs Res_drink active and the gold
    /// hint needs Res_gold active.
    /// </summary>
    public GameObject Res_drink;
    public GameObject Res_gold;

    public SoftBootPanel Soft4;

    /// <summary>
    /// Menu roots that OpenBuildingMenu swaps between: DefaultUi for menu type 0 and the others for
    /// the EmBuildType values in its switch.
    /// </summary>
    public GameObject DefaultUi;
    public GameObject WallUi;
    public GameObject PvpUi;
    public GameObject StrengthUi;
    public GameObject BarUi;
    public GameObject ZhuchengUi;
    public GameObject BuildCampUi;
    public GameObject MailUi;
    public GameObject GoldUi;
    public GameObject DrinkUi;
    public GameObject ShopUi;
    public GameObject LeagueUi;
    public GameObject FubenUi;

    /// <summary>
    /// Of these, the guide code reads two. MenuBar's "Texture" child is where the pointer goes for
    /// the bar hints in Update, and MenuCamp is the pointer target for the camp hint when it is
    /// set.
    /// </summary>
    public GameObject MenuZhucheng;
    public GameObject MenuBar;
    public GameObject MenuCamp;
    public GameObject MenuTiejiangPu;
    public GameObject MenuJingjiChang;
    public GameObject MenuMail;
    public GameObject MenuGold;
    public GameObject MenuDrink;
    public GameObject MenuWall;
    public GameObject MenuShop;

    Effect m_effect;

    /// <summary>
    /// Red-dot sprites whose enabled flag UpdateRedPoint rewrites every frame from RedPointManager.
    /// </summary>
    public UISprite Spr_league;
    public UISprite Spr_league2;
    public UISprite Spr_legion;
    public UISprite Spr_email_RedPoint;
    public UISprite Spr_buildcamp_RedPoint;
    public UISprite Spr_bar_RedPoint;
    public UISprite Spr_buildCamp_RedPoint2;
    public UISprite Spr_email_RedPoint2;
    public UISprite Spr_bar_RedPoint2;
    public UISprite Spr_bar_RedPoint_tujian;
    public UISprite Spr_zhangong_RedPoint;

    /// <summary>
    /// Index 0 is shown once the player reaches the OpenLevel of config 106001, and index 1 once
    /// the player reaches that of 105001; see CheckBuildOpen.
    /// </summary>
    public GameObject[] Resouses;

    /// <summary>
    /// Waypoints handed at random to spawned town figures. The player's own role gets wayList[4] in
    /// CreateRole, so the list needs at least five entries.
    /// </summary>
    public List<WaypointData> wayList;
    /// <summary>
    /// Every waypoint; TownCreateHerosNow clears IsStay on each one before rebuilding the figures.
    /// </summary>
    public List<WaypointData> AllWayLst;

    /// <summary>
    /// Creator for the player's own model: ReCreateRole builds into it, and CreateRole then places
    /// its game object and starts it moving.
    /// </summary>
    public AvatarCreator Avatar;

    /// <summary>
    /// Name sprites greyed or un-greyed by CheckBuildOpen through GetBuildSpr, which maps twelve
    /// build ids onto indices 0 to 11.
    /// </summary>
    public UISprite[] Spr_buildingName;

    /// <summary>
    /// Set while the left button is held and cleared on release, so the guide check in Update runs
    /// once per click, on the release frame.
    /// </summary>
    bool m_down;
    Vector2 m_downpos;
    Collider m_downcollider;
    bool m_soft4;

    int towndeltatime;

    /// <summary>
    /// Hint currently shown, kept in m_mGuideType so that a repeated click in the same zone does
    /// not restart the same hint animation. The code here sets Wine, Gold, BarZhaomu, BarTujian and
    /// CampZhaomu.
    /// </summary>
    enum GuideType
    {
        None = 0,
        Wine,
        Gold,
        Bar,
        BarZhaomu,
        BarTujian,
        Camp,
        CampZhaomu,
    }

    /// <summary>
    /// Reset to None in Start, and by Return_Guide_yd unless a type is passed to it.
    /// </summary>
    GuideType m_mGuideType = GuideType.None;


    /// <summary>
    /// Panel that Start opens when the town is ready. None is treated as MainUI, and after use
    /// Start puts MainUI back, so a value set elsewhere applies to one town start only.
    /// </summary>
    public static EmMainUIBtnFuncType Arg = EmMainUIBtnFuncType.MainUI;
    /// <summary>
    /// Waits frame by frame until GameManager.GameReady, then opens the UI and starts spawning the
    /// town figures. It refreshes building pictures, upgrade buttons and lock state, computes the
    /// recruit flags the hints read, and updates the plunder and league-war switches.
    /// </summary>
    IEnumerator Start()
    {
        while (!GameManager.GameReady)
        {
            yield return 1;
        }
        if(Arg == EmMainUIBtnFuncType.None)
        {
            Arg = EmMainUIBtnFuncType.MainUI;
        }
        GameUIManager.Show(Arg);
        Arg = EmMainUIBtnFuncType.MainUI;
        // Started as a coroutine and not awaited, so the figures finish loading after the rest of
        // Start has run.
        StartCoroutine(TownCreateHeros());
        GameUIManager.AddGuidePanel();
        CheckBuildShow();
        CheckBuildCanUp();
        CheckBuildOpen();
        
        // Cleared before the recruit checks so the first click after entering the town can show
        // any hint.
        m_mGuideType = GuideType.None;

        CheckCan_bar_zhaomu();
        ChecKCan_camp_zhaomu();

        RedPointManager redPointManager = AppRoot.GetInstance<RedPointManager>();
        // The plunder reward check runs once per town start and its result is cached on the
        // manager's PlunderRedPoint.
        bool Bool = redPointManager.CheckPlunderRewardRedPoint();
        redPointManager.PlunderRedPoint = Bool;

        // Until this runs LegionWarKey stays false. UpdateRedPoint runs every frame even while
        // Start is still waiting, so the league-war dots stay hidden until then.
        CheckLegionWarKey();

        ResetMapData();
    }
    /// <summary>
    /// Marks the cached map data as not loaded, if a CacheData instance is registered.
    /// </summary>
    void ResetMapData()
    {
        CacheData cacheData = AppRoot.GetInstance<CacheData>();
        if(cacheData != null)
        {
            cacheData.isLoadOK = false;
        }
    }
    /// <summary>
    /// LegionWarKey becomes true only when the login info, its Server and its play_switch all exist
    /// and leagueBattle equals 1. Any missing link leaves it false.
    /// </summary>
    void CheckLegionWarKey()
    {
        LegionWarKey = false;
        if (CacheData.Tencent_Logininfo != null && CacheData.Tencent_Logininfo.Server != null 
            && CacheData.Tencent_Logininfo.Server.play_switch != null 
            && CacheData.Tencent_Logininfo.Server.play_switch.leagueBattle == 1)
        {
            LegionWarKey = true;
        }
    }

    /// <summary>
    /// Capacity is 20 plus 2 per level of building 103001. Used population sums
    /// BuildCampPanel.shibing_renkou of each unit's type times its count. Example: level 3 gives
    /// 26; units using 4 each with a count of 5 use 20, leaving 6, which is at least 2, so the flag
    /// is set.
    /// </summary>
    void ChecKCan_camp_zhaomu()
    {
        int level = LocalStoreData.SBuilding.GetBuildingLevel(103001.ToString());
        int capacity = 20 + 2 * level;

        int current = 0;
        // With no unit data at all the flag is cleared.
        if (LocalStoreData.SRole.GetUnitData() != null)
        {
            int blackCurrnet = 0;
            foreach (var hero in LocalStoreData.SRole.GetUnitData())
            {
                blackCurrnet += BuildCampPanel.shibing_renkou(hero.BattleData.HeroType) * hero.BattleData.Count;

            }
            current += blackCurrnet;
            if (capacity - current >= 2)
            {
                m_boolCampZhaomu = true;
            }
        }
        else
        {
            m_boolCampZhaomu = false;
        }
    }

    /// <summary>
    /// Sets m_boolBarZhaomu when some config entry qualifies: its rank config exists, food is at
    /// least its Alcohol cost, Honor is at least the rank level, and the hero is not already owned.
    /// The scan stops at the first match; with no match the flag is cleared.
    /// </summary>
    void CheckCan_bar_zhaomu()
    {
        ZalrolixConfig table = ConfigManager.GetConfigs<ZalrolixConfig>();
        List<ZalrolixConfigItem> list = table.Datas;
        var dict = list.ToDictionary(cfg => cfg.ID, cfg => 1);
        foreach (ZalrolixConfigItem item in table.Datas)
        {
            // item.CheckPoint is the key used to look up the rank config.
            RankConfigItem Rconfig = ConfigManager.GetConfig<RankConfigItem>(item.CheckPoint); 
            if (Rconfig != null && PlayerData.RoleData.food >= item.Alcohol && PlayerData.Honor >= Rconfig.level)
            {
                // With no owned-hero collection at all, any entry that passes the food and honor
                // checks counts.
                if(PlayerData.RedHeros != null)
                {
                    GameData.RedHeroData redHeroData = PlayerData.GetRedHero(item.ID);
                    if(redHeroData == null && dict.ContainsKey(item.ID))
                    {
                        m_boolBarZhaomu = true;
                        return;
                    }
                }
                else
                {
                    m_boolBarZhaomu = true;
                    return;
                }
            }
        }
        m_boolBarZhaomu = false;
    }

    /// <summary>
    /// Everything spawned by TownCreateHeros, including the player's shareUI avatar, so that the
    /// next rebuild can release and destroy it all first.
    /// </summary>
    List<GameObject> m_herogos = new List<GameObject>();

    /// <summary>
    /// Resets IsStay on every waypoint before starting a fresh rebuild of the figures.
    /// </summary>
    public void TownCreateHerosNow()
    {
        foreach (var data in AllWayLst)
        {
            data.IsStay = false;
        }
        StartCoroutine(TownCreateHeros());
    }
    /// <summary>
    /// Tears down the previous figures, then builds the player's role through ShareUI_TownRole if
    /// one exists in the scene. With the default town model it adds two random TownHero prefabs
    /// loaded one after another, plus the player model once both are in. With any other model it
    /// adds just that model.
    /// </summary>
    public IEnumerator TownCreateHeros()
    {
        // Objects carrying an AvatarCreator are released before destruction; the others are only
        // destroyed.
        if(m_herogos.Count > 0)
        {
            foreach (var obj in m_herogos)
            {
                AvatarCreator avatar = obj.GetComponent<AvatarCreator>();
                if (avatar != null)
                {
                    avatar.Release();
                }
                DestroyModel(obj);
            }
            m_herogos.Clear();
        }
        if (true)
        {
            bool caiji = false;

            ShareUI_TownRole shareUI = GameObject.FindObjectOfType<ShareUI_TownRole>();
            if (shareUI != null)
            {
                shareUI.Init();

                // A Player root is created on layer 10 at the origin if none exists yet.
                if (SceneManager.Instance.Player == null)
                {
                    SceneManager.Instance.Player = new GameObject("Player");
                    SceneManager.Instance.Player.transform.position = Vector3.zero;
                    SceneManager.Instance.Player.layer = 10;
                    SceneManager.Instance.Player.transform.localScale = new Vector3(1, 1, 1);
                }
                // The wing id comes from the current skin info and is passed into the model build.
                string wingid = PlayerData.GetSkinsWingID(PlayerData.RoleData.skinsInfo);
                yield return StartCoroutine(CreateRole(wingid));

                if (!caiji)
                {
                    yield return StartCoroutine(shareUI.Avatar.ChangeAnimation("run", 20, AniStyle.Repeat));
                }
                // The shared avatar is tracked so that the next rebuild destroys it too.
                m_herogos.Add(shareUI.Avatar.gameObject);
            }

            string playerModel = PlayerData.GetPlayerModel();
            if(playerModel == ConfigManager.TownDefaultPlayerModel)
            {
                GameObject go = ResourceManager.Load<GameObject>(playerModel);
                // Counts down in the loader callbacks. Each iteration yields on its own loader, so
                // the loads run one after another and the player model is added in the second
                // callback only. If go is null, only the two random figures appear.
                int number = 2;
                for (int i = 0; i < 2; i++)
                {
                    // A random entry of TownHero._path is formatted into PathConfig.TownModelPath;
                    // the two picks can be the same.
                    string path = string.Format(PathConfig.TownModelPath, TownHero._path[UnityEngine.Random.Range(0,TownHero._path.Length)]);
                    GameObject go1 = ResourceManager.Load<GameObject>(path);
                    Loader loader = ResourceManager.CreateLoader();
                    loader.AddProgress(PATH.SCENE, path);
                    loader.OnFinished += () =>
                    {
                        // go1 is declared inside the loop, so each callback instantiates the
                        // prefab loaded in its own iteration.
                        GameObject obj = (GameObject)Instantiate(go1);
                        obj.transform.localScale = new Vector3(1f, 1f, 1f);
                        Vector3 origin = new Vector3(0, 0, 0);
                        Vector3 axis = new Vector3(0, 1f, 0);
                        // RotateAround through the world origin turns the figure 180 degrees about
                        // Y. It also moves the figure from (x, y, z) to (-x, y, -z).
                        obj.transform.RotateAround(origin, axis, 180);
                        // Layer 10 is set on the root and every child, matching the player role.
                        obj.layer = 10;
                        foreach (Transform t in obj.transform.gameObject.GetComponentsInChildren<Transform>())
                        {
                            t.gameObject.layer = 10;

                        }
                        TownHero ai = obj.GetComponent<TownHero>();
                        if (ai == null)
                        {
                            ai = obj.AddComponent<TownHero>();
                        }
                        // Each figure gets a random waypoint from wayList, so the list must not be
                        // empty.
                        ai.WayData = wayList[UnityEngine.Random.Range(0, wayList.Count)];
                        AddShadow(obj);
                        m_herogos.Add(obj);

                        Transform[] trans = obj.GetComponentsInChildren<Transform>();
                        if (trans != null)
                        {
                            for (int j = 0; j < trans.Length; j++)
                            {
                                // Children named ShouWei are hidden on the random figures only;
                                // the player-model figure keeps them.
                                if (trans[j].name == "ShouWei")
                                {
                                    trans[j].gameObject.SetActive(false);
                                }
                            }
                        }
                        number--;
                        if ((number == 0) && go != null)
                        {
                            GameObject obj1 = (GameObject)Instantiate(go);
                            obj1.layer = 10;
                            foreach (Transform t in obj1.transform.gameObject.GetComponentsInChildren<Transform>())
                            {
                                t.gameObject.layer = 10;

                            }
                            TownHero ai1 = obj1.GetComponent<TownHero>();
                            if (ai1 == null)
                            {
                                ai1 = obj1.AddComponent<TownHero>();
                            }
                            ai1.WayData = wayList[UnityEngine.Random.Range(0, wayList.Count)];
                            AddShadow(obj1);
                            m_herogos.Add(obj1);
                        }
                    };

                    loader.Start();
                    yield return loader;
                }
            }
            else
            {
                // A non-default model is instantiated straight from the loaded prefab, with no
                // loader. It gets the same rotation, layer, waypoint and shadow as the random
                // figures.
                GameObject go = ResourceManager.Load<GameObject>(playerModel);
                GameObject go1 = (GameObject)Instantiate(go);
                go1.transform.localScale = new Vector3(1f, 1f, 1f);
                Vector3 origin = new Vector3(0, 0, 0);
                Vector3 axis = new Vector3(0, 1f, 0);
                go1.transform.RotateAround(origin, axis, 180);
                go1.layer = 10;
                foreach (Transform t in go1.transform.gameObject.GetComponentsInChildren<Transform>())
                {
                    t.gameObject.layer = 10;

                }
                
                TownHero ai1 = go1.GetComponent<TownHero>();
                if (ai1 == null)
                {
                    ai1 = go1.AddComponent<TownHero>();
                }
                ai1.WayData = wayList[UnityEngine.Random.Range(0, wayList.Count)];
                AddShadow(go1);
                m_herogos.Add(go1);
            }

        }
    }
    /// <summary>
    /// Builds the player's model into Avatar at scale 50 with the wing id and the player hero's
    /// God_general_id. It then removes the listed animation clips from the first Animation found
    /// under the avatar.
    /// </summary>
    IEnumerator ReCreateRole(string wingid)
    {
        Avatar.Scale = new Vector3(50, 50, 50);
        string modelname = PlayerData.GetPlayerModel();
        yield return StartCoroutine(Avatar.CreateModel(modelname, false, wingid, PlayerData.PlayerHero.BattleData.God_general_id));

        Animation anis = Avatar.GetComponentInChildren<Animation>();
        if (anis != null)
        {
            anis.RemoveClip("create11");
            anis.RemoveClip("atk11");
            anis.RemoveClip("atk12");
            anis.RemoveClip("daze11");
            anis.RemoveClip("dead11");
            anis.RemoveClip("skill11");
            anis.RemoveClip("spskill11");
        }
    }
    /// <summary>
    /// Waits for the model, then turns it 180 degrees about the world origin, sets layer 10 on it
    /// and all its children, and starts HeroSimpleAI on wayList[4].
    /// </summary>
    IEnumerator CreateRole(string wingID)
    {
        yield return StartCoroutine(ReCreateRole(wingID));
        GameObject obj = Avatar.gameObject;

        obj.transform.localScale = new Vector3(1f, 1f, 1f);
        Vector3 origin = new Vector3(0, 0, 0);
        Vector3 axis = new Vector3(0, 1f, 0);
        obj.transform.RotateAround(origin, axis, 180);
        Transform[] trans = obj.transform.gameObject.GetComponentsInChildren<Transform>();
        foreach (Transform t in trans)
        {
            t.gameObject.layer = 10;
        }
        obj.layer = 10;
        HeroSimpleAI ai = obj.GetComponent<HeroSimpleAI>();
        if (ai == null)
        {
            ai = obj.AddComponent<HeroSimpleAI>();
        }
        ai.MoveStart(wayList[4]);
        AddShadow(obj);
    }


    /// <summary>
    /// Marks the wine or gold hint as done by writing 1 to its SoftBoot key and dismisses the hint.
    /// This happens only while the key is absent or 0; other building types do nothing.
    /// </summary>
    public void OnClick_wine_gold(EmBuildType buildType)
    {
        if (buildType == EmBuildType.FoodMaker)
        {
            if (!LocalStoreData.SSoftBoot.HasKey("SoftBoot_wine") || LocalStoreData.SSoftBoot.GetInt("SoftBoot_wine") == 0)
            {
                LocalStoreData.SSoftBoot.SetInt("SoftBoot_wine", 1);
                Return_Guide_yd();
                Shouzhi.SetActive(false);
            }
        }
        else if (buildType == EmBuildType.GoldMaker)
        {
            if (!LocalStoreData.SSoftBoot.HasKey("SoftBoot_gold") || LocalStoreData.SSoftBoot.GetInt("SoftBoot_gold") == 0)
            {
                LocalStoreData.SSoftBoot.SetInt("SoftBoot_gold", 1);
                Return_Guide_yd();
                Shouzhi.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Written by CheckLegionWarKey; gates the league-war parts of UpdateRedPoint.
    /// </summary>
    public bool LegionWarKey = false;

    /// <summary>
    /// Set by ChecKCan_camp_zhaomu and CheckCan_bar_zhaomu, and read by the camp and bar hints.
    /// </summary>
    bool m_boolCampZhaomu = false; 
    bool m_boolBarZhaomu = false;
    /// <summary>
    /// Bar_zhaomu_success and Bar_tujian_success only dismiss the hint. Unlike Bar_camp_success,
    /// they write no SoftBoot key.
    /// </summary>
    public void Bar_zhaomu_success()
    {
        Return_Guide_yd();
        Shouzhi.SetActive(false);
    }
    public void Bar_tujian_success()
    {
        Return_Guide_yd();
        Shouzhi.SetActive(false);
    }
    public void Bar_camp_success()
    {
        Return_Guide_yd();
        Shouzhi.SetActive(false);

        // Writes 1 the first time, so the camp hint, which needs the key absent or 0, stops
        // appearing.
        if (!LocalStoreData.SSoftBoot.HasKey("SoftBoot_camp_zhaomu") || LocalStoreData.SSoftBoot.GetInt("SoftBoot_camp_zhaomu") == 0)
        {
            LocalStoreData.SSoftBoot.SetInt("SoftBoot_camp_zhaomu", 1);
            Return_Guide_yd();
            Shouzhi.SetActive(false);
        }
    }

    /// <summary>
    /// Refreshes the red dots every frame. On the frame the left button is released after a press,
    /// it also picks the town hint to show from the camera's x position, unless a SoftBootPanel or
    /// an active guideui/obj already occupies the guide area.
    /// </summary>
    void Update()
    {
        if(Input.GetMouseButton(0))
        {
            if (!m_down)
            {
                m_down = true;
            }
        }

        if(Input.GetMouseButtonUp(0))
        {
            if (m_down)
            {
                // Hints are evaluated only in the town and only with a main camera.
                if (GameManager.InTown && Camera.main != null)
                {
                    bool b = false;
                    SoftBootPanel soff = Guide_yd.transform.parent.GetComponentInChildren<SoftBootPanel>();
                    if (soff != null)
                    {
                        b = true;
                    }

                    Transform guidetr = Guide_yd.transform.parent.FindChild("guideui");
                    if (guidetr != null)
                    {
                        Transform tobj = guidetr.FindChild("obj");
                        if (tobj.gameObject.activeSelf)
                        {
                            b = true;
                        }
                    }

                    if (!b)
                    {
                        // The camera's x picks the zone: at least 500 for the wine and gold hints,
                        // at most -500 for the bar hints, and -250 to 250 for the camp hint.
                        // Positions in between, such as 300 or -400, change nothing.
                        float Backx = Camera.main.transform.position.x;
                        if (Backx >= 500)
                        {
                            // Wine takes priority: its hint needs level 17, an active Res_drink
                            // and an unfinished SoftBoot_wine. Only if it does not apply is the
                            // gold hint tried, at level 11 with Res_gold. Example: at level 12
                            // with both keys unfinished, the gold hint is shown.
                            if (PlayerData.Lv >= 17 && Res_drink.activeSelf
                                && (!LocalStoreData.SSoftBoot.HasKey("SoftBoot_wine") || LocalStoreData.SSoftBoot.GetInt("SoftBoot_wine") == 0))
                            {
                                // The m_mGuideType check keeps repeated clicks from restarting the
                                // same hint.
                                if (m_mGuideType != GuideType.Wine)
                                {
                                    // Writing 0 records the key as present but unfinished; only
                                    // OnClick_wine_gold writes 1.
                                    LocalStoreData.SSoftBoot.SetInt("SoftBoot_wine", 0);
                                    Shouzhi.SetActive(true);
                                    Shouzhi.transform.localPosition = new Vector3(1005, -40, 0);
                                    Shouzhi.gameObject.SetLayer("Default");
                                    // The panel is snapped off-screen to the left, then tweened in
                                    // to x = -350 over 0.15 s.
                                    Guide_yd.transform.localPosition = new Vector3(-1500, -120, 50);
                                    TweenPosition.Begin(Guide_yd.gameObject, 0.15f, new Vector3(-350, -120, 50));
                                    Guide_yd.Show("" + LocalizationManager.Instance.GATData.Get("TownControl.cs_0") + "");
                                    m_mGuideType = GuideType.Wine;
                                }
                            }
                            else if (PlayerData.Lv >= 11 && Res_gold.activeSelf
                                && (!LocalStoreData.SSoftBoot.HasKey("SoftBoot_gold") || LocalStoreData.SSoftBoot.GetInt("SoftBoot_gold") == 0))
                            {
                                if (m_mGuideType != GuideType.Gold)
                                {
                                    LocalStoreData.SSoftBoot.SetInt("SoftBoot_gold", 0);
                                    Shouzhi.SetActive(true);
                                    Shouzhi.transform.localPosition = new Vector3(730, 170, 0);
                                    Shouzhi.gameObject.SetLayer("Default");
                                    Guide_yd.transform.localPosition = new Vector3(-1500, -120, 50);
                                    TweenPosition.Begin(Guide_yd.gameObject, 0.15f, new Vector3(-350, -120, 50));
                                    Guide_yd.Show("" + LocalizationManager.Instance.GATData.Get("TownControl.cs_1") + "");
                                    m_mGuideType = GuideType.Gold;
                                }
                            }
                            else
                            {
                                // No hint applies in this zone, so any current hint is dismissed.
                                Return_Guide_yd();
                                Shouzhi.SetActive(false);
                            }
                        }
                        else if (Backx <= -500)
                        {
                            // Recomputed on each click in this zone because it reads current
                            // player data.
                            CheckCan_bar_zhaomu();

                            if (PlayerData.Lv >= 15 && m_boolBarZhaomu
                                && (!LocalStoreData.SSoftBoot.HasKey("SoftBoot_bar_zhaomu") || LocalStoreData.SSoftBoot.GetInt("SoftBoot_bar_zhaomu") == 0))
                            {
                                if (m_mGuideType != GuideType.BarZhaomu)
                                {
                                    m_mGuideType = GuideType.BarZhaomu;
                                    LocalStoreData.SSoftBoot.SetInt("SoftBoot_bar_zhaomu", 0);
                                    Shouzhi.SetActive(true);
                                    // The pointer is placed at the world position of MenuBar's
                                    // Texture child, flattened to z = 0.
                                    Transform curtr = MenuBar.transform.Find("Texture");
                                    Vector3 soffpos = curtr.position;
                                    soffpos.z = 0;
                                    Shouzhi.transform.position = soffpos;
                                    Shouzhi.gameObject.SetLayer("Default");
                                    // Passing BarZhaomu slides the hint panel out while still
                                    // recording this hint as current, so only the pointer is
                                    // shown.
                                    Return_Guide_yd(GuideType.BarZhaomu);
                                }
                            }
                            else
                            {
                                RedPointManager redPointManager = AppRoot.GetInstance<RedPointManager>();
                                // The hero-piece hint is the fallback when the recruit hint does
                                // not apply. It is driven by BoolHeroPieceRed and
                                // SoftBoot_bar_tujian.
                                if (redPointManager.BoolHeroPieceRed
                                    && (!LocalStoreData.SSoftBoot.HasKey("SoftBoot_bar_tujian") || LocalStoreData.SSoftBoot.GetInt("SoftBoot_bar_tujian") == 0))
                                {
                                    if (m_mGuideType != GuideType.BarTujian)
                                    {
                                        m_mGuideType = GuideType.BarTujian;

                                        LocalStoreData.SSoftBoot.SetInt("SoftBoot_bar_tujian", 0);
                                        Shouzhi.SetActive(true);
                                        Transform curtr = MenuBar.transform.Find("Texture");
                                        Vector3 soffpos = curtr.position;
                                        soffpos.z = 0;
                                        Shouzhi.transform.position = soffpos;
                                        Shouzhi.gameObject.SetLayer("Default");
                                        Guide_yd.transform.localPosition = new Vector3(-1500, -120, 50);
                                        TweenPosition.Begin(Guide_yd.gameObject, 0.15f, new Vector3(-350, -120, 50));
                                        Guide_yd.Show("" + LocalizationManager.Instance.GATData.Get("TownControl.cs_2") + "");
                                    }
                                }
                                else
                                {
                                    Shouzhi.SetActive(false);
                                    Return_Guide_yd();
                                }
                            }
                        }
                        else if (Backx >= -250 && Backx <= 250)
                        {
                            // key becomes true if any held unit has a count above 0, or if the
                            // list is null. The camp hint is shown only while key stays false,
                            // that is, when a list exists and every count is 0.
                            List<GameData.BlackHeroData> blacklst = PlayerData.GetAllBlackHeros();
                            bool key = false;
                            if (blacklst != null)
                            {
                                int t = blacklst.Count;
                                for (int i = 0; i < t; i++)
                                {
                                    if (blacklst[i].BattleData.Count > 0)
                                    {
                                        key = true;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                key = true;
                            }
                            // The hint also needs level 14, an unfinished SoftBoot_camp_zhaomu and
                            // m_boolCampZhaomu. That flag is the value computed in Start and is
                            // not recomputed here.
                            if (!key && PlayerData.Lv >= 14 && m_boolCampZhaomu
                                && (!LocalStoreData.SSoftBoot.HasKey("SoftBoot_camp_zhaomu") || LocalStoreData.SSoftBoot.GetInt("SoftBoot_camp_zhaomu") == 0))
                            {
                                if (m_mGuideType != GuideType.CampZhaomu)
                                {
                                    m_mGuideType = GuideType.CampZhaomu;
                                    LocalStoreData.SSoftBoot.SetInt("SoftBoot_camp_zhaomu", 0);
                                    Shouzhi.SetActive(true);
                                    // Without MenuCamp the pointer falls back to a fixed local
                                    // position.
                                    if (MenuCamp != null)
                                    {
                                        Shouzhi.transform.position = MenuCamp.transform.position;
                                    }
                                    else
                                    {
                                        Shouzhi.transform.localPosition = new Vector3(-49, 40, 0);
                                    }
                                    Shouzhi.gameObject.SetLayer("Default");
                                    Guide_yd.transform.localPosition = new Vector3(-1500, -120, 50);
                                    TweenPosition.Begin(Guide_yd.gameObject, 0.15f, new Vector3(-350, -120, 50));
                                    Guide_yd.Show("" + LocalizationManager.Instance.GATData.Get("TownControl.cs_3") + "");
                                }
                            }
                            else
                            {
                                Shouzhi.SetActive(false);
                                Return_Guide_yd();
                            }
                        }
                    }
                }

                // Cleared only after a release, so holding the button does not trigger the check
                // again.
                m_down = false;
            }
        }

        // Runs every frame, independent of clicks.
        UpdateRedPoint();
    }

    /// <summary>
    /// Called when the bar menu opens. It moves the pointer onto BarUi's child 04 for the recruit
    /// hint or child 05 for the hero-piece hint, at z = 0; other hint types leave the pointer
    /// alone.
    /// </summary>
    void Check_bar()
    {
        if(m_mGuideType == GuideType.BarZhaomu)
        {
            Transform curtr = BarUi.transform.Find("04");
            Vector3 soffpos = curtr.position;
            soffpos.z = 0;
            Shouzhi.transform.position = soffpos;
        }
        else if(m_mGuideType == GuideType.BarTujian)
        {
            Transform curtr = BarUi.transform.Find("05");
            Vector3 soffpos = curtr.position;
            soffpos.z = 0;
            Shouzhi.transform.position = soffpos;
        }
    }
    /// <summary>
    /// When the camp menu opens during the camp hint, moves the pointer to a fixed local position.
    /// </summary>
    void Check_camp()
    {
        if (m_mGuideType == GuideType.CampZhaomu)
        {
            Shouzhi.transform.localPosition = new Vector3(65, -40, 0);
        }
    }
    /// <summary>
    /// Records the given hint type (None by default) and slides the panel out toward the side it is
    /// on over 0.3 s: x above 200 goes to 1500, x below -100 goes to -1500. Example: at -350 after
    /// a hint it goes left; a panel between -100 and 200 is not moved.
    /// </summary>
    void Return_Guide_yd(GuideType type = GuideType.None)
    {
        m_mGuideType = type;
        float m_xvalue = Guide_yd.transform.localPosition.x;
        if (m_xvalue > 200)
        {
            TweenPosition.Begin(Guide_yd.gameObject, 0.3f, new Vector3(1500, -120, 50));
        }
        else if(m_xvalue < -100)
        {
            TweenPosition.Begin(Guide_yd.gameObject, 0.3f, new Vector3(-1500, -120, 50));
        }
    }

    /// <summary>
    /// &amp;&amp; binds tighter than ||, so the bar dot is (lottery red and level at least 6) or
    /// hero-piece red. Likewise the league dot is league red or (a league-war dot and
    /// LegionWarKey). Example: at level 5 with only lottery red the bar dot is off, while
    /// Spr_bar_RedPoint2 still shows.
    /// </summary>
    void UpdateRedPoint()
    {
        RedPointManager redPointManager = AppRoot.GetInstance<RedPointManager>();
        Spr_email_RedPoint.enabled = redPointManager.BoolEmailRed || redPointManager.BoolZhangongRed;
        Spr_bar_RedPoint.enabled = redPointManager.BoolLotteryRed && PlayerData.Lv >= 6 || redPointManager.BoolHeroPieceRed;
        Spr_email_RedPoint2.enabled = redPointManager.BoolEmailRed;
        Spr_bar_RedPoint2.enabled = redPointManager.BoolLotteryRed;
        Spr_bar_RedPoint_tujian.enabled = redPointManager.BoolHeroPieceRed;
        Spr_league.enabled = redPointManager.BoolLeagueRed || (redPointManager.LegionWarStarRedPoint || redPointManager.LegionWarRedPoint) && LegionWarKey;
        Spr_league2.enabled = redPointManager.BoolLeagueRed;
        Spr_legion.enabled = (redPointManager.LegionWarRedPoint || redPointManager.LegionWarStarRedPoint) && LegionWarKey;
        Spr_zhangong_RedPoint.enabled = redPointManager.BoolZhangongRed;
    }

    void OnDestroy()
    {
        
    }


    /// <summary>
    /// Build id chosen by WaibuSetBuildPic and read later by WaitChangeImage.
    /// </summary>
    int m_type;
    /// <summary>
    /// Menu currently shown, or null; OpenBuildingMenu hides it before showing another.
    /// </summary>
    public GameObject m_cur;
    /// <summary>
    /// Static entry point that finds the scene's TownControl and opens the given menu type; it does
    /// nothing if no TownControl exists. Type 0 also dismisses any hint and the pointer.
    /// </summary>
    public static void SetMenu(int type)
    {
        TownControl m_curTown = GameObject.FindObjectOfType<TownControl>();
        if (m_curTown != null)
        {
            m_curTown.OpenBuildingMenu(type);
            if (type == 0)
            {
                m_curTown.Return_Guide_yd();
                m_curTown.Shouzhi.SetActive(false);
            }
        }
    }
    /// <summary>
    /// 0 selects DefaultUi; other values are cast to EmBuildType. Opening the bar or camp menu
    /// first moves the guide pointer into it. A value not in the switch leaves nextobj null, so the
    /// current menu is hidden and m_cur becomes null.
    /// </summary>
    void OpenBuildingMenu(int menutype)
    {
        GameObject nextobj = null;
        if (menutype == 0)
        {
            if(m_cur != null)
            {
                m_cur.SetActive(false);
            }
            nextobj = DefaultUi;
        }
        else
        {
            EmBuildType buildtype = (EmBuildType)menutype;
            switch (buildtype)
            {
                case EmBuildType.Bar:
                    Check_bar();
                    nextobj = BarUi;
                    break;
                case EmBuildType.Camp:
                    Check_camp();
                    nextobj = BuildCampUi;
                    break;
                case EmBuildType.FoodMaker:
                    nextobj = DrinkUi;
                    break;
                case EmBuildType.GoldMaker:
                    nextobj = GoldUi;
                    break;
                case EmBuildType.Mail:
                    nextobj = MailUi;
                    break;
                case EmBuildType.PvP:
                    nextobj = PvpUi;
                    break;
                case EmBuildType.Strenth:
                    nextobj = StrengthUi;
                    break;
                case EmBuildType.Wall:
                    nextobj = WallUi;
                    break;
                case EmBuildType.Castle:
                    nextobj = ZhuchengUi;
                    break;
                case EmBuildType.Shop:
                    nextobj = ShopUi;
                    break;
                case EmBuildType.League:
                    nextobj = LeagueUi;
                    break;
                case EmBuildType.Huodong:
                    nextobj = FubenUi;
                    break;
                default:
                    break;
            }
        }

        // For a non-zero type, asking for the menu already shown returns early without activating
        // it again.
        if (nextobj != null && m_cur == nextobj)
        {
            return;
        }

        if (m_cur != null)
        {
            m_cur.SetActive(false);
        }
        m_cur = nextobj;

        // DefaultUi is shown again too, as a building menu hid it.
        if (m_cur != null)
        {
            StartCoroutine(PlayMenuItem());
        }
    }

    /// <summary>
    /// Activates the chosen menu, then waits one frame.
    /// </summary>
    IEnumerator PlayMenuItem()
    {
        m_cur.SetActive(true);

        yield return 1;
    }

    #region 湧き出る種類

    /// <summary>
    /// Prefab instantiated under the matching building object by OnBuildingUpgrade.
    /// </summary>
    public GameObject UpPrefab;

    /// <summary>
    /// Parents for UpPrefab: 105001 uses BuildingGood, 106001 BuildingFood, 107001 BuildingWall,
    /// 103001 BuildingCamp and 101001 BuildingCastal.
    /// </summary>
    public GameObject BuildingGood;
    public GameObject BuildingFood;
    public GameObject BuildingWall;
    public GameObject BuildingCamp;
    public GameObject BuildingCastal;


    /// <summary>
    /// Build id of the last quick upgrade, read by WaitChangeImageUpQuick and ShowText.
    /// </summary>
    int m_type2;
    /// <summary>
    /// Build id for ShowText1, set by WaitShowText.
    /// </summary>
    int m_type3;
    /// <summary>
    /// Level inserted into the upgrade text. Both OnBuildingUpgrade and WaitShowText write it, so a
    /// delayed message uses whichever wrote last.
    /// </summary>
    int m_lv;
    /// <summary>
    /// Config key for WaitChangeImage, in the form build id, underscore, level.
    /// </summary>
    string m_buildId;
    /// <summary>
    /// Takes an upgrade result, records its config key and id, then changes the picture 1.5 s
    /// later. Example: 103001 at level 4 gives the key 103001_4. An id outside the five leaves
    /// m_type at its previous value.
    /// </summary>
    public void WaibuSetBuildPic(BuildUpgradeRes obj)
    {
        if (Tex_buildIng == null || Tex_buildIng.Length <= 0)
        {
            return;
        }
        m_buildId = obj.build.build_id + "_" + obj.build.build_level;
        if (obj.build.build_id == 107001)//wall
        {
            m_type = 107001;
        }
        else if (obj.build.build_id == 101001)//castle
        {
            m_type = 101001;
        }
        else if (obj.build.build_id == 103001)//camp
        {
            m_type = 103001;
        }
        else if (obj.build.build_id == 105001)//gold
        {
            m_type = 105001;
        }
        else if (obj.build.build_id == 106001)//wine
        {
            m_type = 106001;
        }

        // Invoke takes the method name as a string, so renaming WaitChangeImage breaks this call
        // without a compile error.
        Invoke("WaitChangeImage", 1.5f);
    }
    /// <summary>
    /// Picks the picture slot for m_type, loads BuildingImage/ plus the config's Icon from
    /// Resources and sets it. It scales the widget to the texture's pixel size, so a 256 by 128
    /// image gives a scale of (256, 128, 1), then plays the Effect.
    /// </summary>
    void WaitChangeImage()
    {
        UITexture Tex_build = null;

        switch (m_type)
        {
            case 107001:
                Tex_build = Tex_buildIng[1];
                break;
            case 101001:
                Tex_build = Tex_buildIng[0];
                break;
            case 103001:
                Tex_build = Tex_buildIng[2];
                break;
            case 105001:
                Tex_build = Tex_buildIng[3];
                break;
            case 106001:
                Tex_build = Tex_buildIng[4];
                break;
        }
        BuildingConfigItem config = ConfigManager.GetConfig<BuildingConfigItem>(m_buildId);
        Texture texture = (Texture)Resources.Load("BuildingImage/" + config.Icon) as Texture;

        if (Tex_build != null)
        {
            Tex_build.mainTexture = texture;
            if (texture != null)
            {
                Tex_build.transform.localScale = new Vector3(texture.width, texture.height, 1);
            }
        }

        // The first Effect on this object or its children is looked up on each call; one must
        // exist.
        Effect eff = GetComponentInChildren<Effect>();
        eff.ShowEffPos();
    }

    #region Build Object


    /// <summary>
    /// Build id of the last quick-upgrade click. OnBuildingUpgrade reads it when the reply arrives,
    /// so it must still hold the same id then.
    /// </summary>
    int m_lastBuildId;
    string m_buildIdQuick = string.Empty;
    /// <summary>
    /// The clicked button's name, 2 to 6, selects 107001, 101001, 103001, 105001 or 106001; any
    /// other name keeps the previous id. The request runs as a coroutine with OnBuildingUpgrade as
    /// its callback.
    /// </summary>
    public void OnBuildingUpQuick(GameObject sender)
    {
        switch (sender.name)
        {
            case "2":
                m_lastBuildId = 107001;
                break;
            case "3":
                m_lastBuildId = 101001;
                break;
            case "4":
                m_lastBuildId = 103001;
                break;
            case "5":
                m_lastBuildId = 105001;
                break;
            case "6":
                m_lastBuildId = 106001;
                break;

        }
        NetworkManager mNetworkManager = AppRoot.GetInstance<NetworkManager>();
        StartCoroutine(mNetworkManager.BuildUpgradeRequire(m_lastBuildId, OnBuildingUpgrade));
    }
    /// <summary>
    /// With at least five pictures, records the id, returned level and config key, spawns UpPrefab
    /// on the building, and after 1.5 s changes the picture and shows the level text. In every case
    /// the result then goes to PlayerData.UpgradeBuilding and the upgrade buttons are rechecked.
    /// </summary>
    void OnBuildingUpgrade(BuildUpgradeRes obj)
    {
        if (Tex_buildIng != null && Tex_buildIng.Length >= 5)
        {

            switch (m_lastBuildId)
            {
                case 107001:
                    m_type2 = 107001;
                    m_lv = obj.build.build_level;
                    // The key uses the level from the response, for example 107001_6.
                    m_buildIdQuick = 107001 + "_" + obj.build.build_level;
                    //实例化预设体
                    GameObject newUpObjWall = GameObject.Instantiate(UpPrefab) as GameObject;
                    newUpObjWall.transform.parent = BuildingWall.transform;
                    //重置实例化对象的属性
                    newUpObjWall.transform.localScale = Vector3.one;
                    newUpObjWall.transform.localPosition = Vector3.zero;
                    break;
                case 101001:
                    m_type2 = 101001;
                    m_lv = obj.build.build_level;
                    m_buildIdQuick = 101001 + "_" + obj.build.build_level;
                    //实例化预设体
                    GameObject newUpObjCastal = GameObject.Instantiate(UpPrefab) as GameObject;
                    newUpObjCastal.transform.parent = BuildingCastal.transform;
                    //重置实例化对象的属性
                    newUpObjCastal.transform.localScale = Vector3.one;
                    newUpObjCastal.transform.localPosition = Vector3.zero;
                    break;
                case 103001:
                    m_type2 = 103001;
                    m_lv = obj.build.build_level;
                    m_buildIdQuick = 103001 + "_" + obj.build.build_level;
                    //实例化预设体
                    GameObject newUpObjCamp = GameObject.Instantiate(UpPrefab) as GameObject;
                    newUpObjCamp.transform.parent = BuildingCamp.transform;
                    //重置实例化对象的属性
                    newUpObjCamp.transform.localScale = Vector3.one;
                    newUpObjCamp.transform.localPosition = Vector3.zero;
                    break;
                case 105001:
                    m_type2 = 105001;
                    m_lv = obj.build.build_level;
                    m_buildIdQuick = 105001 + "_" + obj.build.build_level;
                    //实例化预设体
                    GameObject newUpObjGood = GameObject.Instantiate(UpPrefab) as GameObject;
                    newUpObjGood.transform.parent = BuildingGood.transform;
                    //重置实例化对象的属性
                    newUpObjGood.transform.localScale = Vector3.one;
                    newUpObjGood.transform.localPosition = Vector3.zero;
                    break;
                case 106001:
                    m_type2 = 106001;
                    m_lv = obj.build.build_level;
                    m_buildIdQuick = 106001 + "_" + obj.build.build_level;
                    //实例化预设体
                    GameObject newUpObjFood = GameObject.Instantiate(UpPrefab) as GameObject;
                    newUpObjFood.transform.parent = BuildingFood.transform;
                    //重置实例化对象的属性
                    newUpObjFood.transform.localScale = Vector3.one;
                    newUpObjFood.transform.localPosition = Vector3.zero;
                    break;
            }
            // Both delayed steps read m_type2, m_lv and m_buildIdQuick, which a second upgrade
            // within 1.5 s would overwrite.
            Invoke("WaitChangeImageUpQuick", 1.5f);
            Invoke("ShowText", 1.5f);
        }
        // Called whether or not the picture steps above ran.
        PlayerData.UpgradeBuilding(obj);
        CheckBuildCanUp();
    }
    /// <summary>
    /// Schedules the level message for a building type 1.5 s later through m_type3 and m_lv. A type
    /// outside the five keeps the previous m_type3.
    /// </summary>
    public void WaitShowText(EmBuildType type,int lv)
    {
        if (type == EmBuildType.Wall)
        {
            m_type3 = 107001;
            m_lv = lv;
        }
        else if (type == EmBuildType.Castle)
        {
            m_type3 = 101001;
            m_lv = lv;
        }
        else if (type == EmBuildType.Camp)
        {
            m_type3 = 103001;
            m_lv = lv;
        }
        else if (type == EmBuildType.GoldMaker)
        {
            m_type3 = 105001;
            m_lv = lv;
        }
        else if (type == EmBuildType.FoodMaker)
        {
            m_type3 = 106001;
            m_lv = lv;
        }
        Invoke("ShowText1", 1.5f);
    }
    /// <summary>
    /// Shows a green message with m_lv inserted. For 107001 and 105001 the text is fixed in code;
    /// for the other three it is built from localization entries placed around the level.
    /// </summary>
    void ShowText1()
    {
        GameUIManager gameui = AppRoot.GetInstance<GameUIManager>();

        switch(m_type3)
        {
            case 107001:
                gameui.ShowWord("城壁はレベル" + m_lv + "になりました", new Vector3(0, 140, 0), new Vector3(0, 200, 0), Color.green);
                break;

            case 101001:
                gameui.ShowWord("" + LocalizationManager.Instance.GATData.Get("TownControl.cs_6") + "" + m_lv + "" + LocalizationManager.Instance.GATData.Get("TownControl.cs_7") + "", new Vector3(0, 140, 0), new Vector3(0, 200, 0), Color.green);
                break;

            case 103001:
                gameui.ShowWord("" + LocalizationManager.Instance.GATData.Get("TownControl.cs_8") + "" + m_lv + "" + LocalizationManager.Instance.GATData.Get("TownControl.cs_9") + "", new Vector3(0, 140, 0), new Vector3(0, 200, 0), Color.green);
                break;

            case 105001:
                gameui.ShowWord("金鉱はレベル" + m_lv + "になりました", new Vector3(0, 140, 0), new Vector3(0, 200, 0), Color.green);
                break;

            case 106001:
                gameui.ShowWord("" + LocalizationManager.Instance.GATData.Get("TownControl.cs_12") + "" + m_lv + "" + LocalizationManager.Instance.GATData.Get("TownControl.cs_13") + "", new Vector3(0, 140, 0), new Vector3(0, 200, 0), Color.green);
                  break;
        }
    }
    /// <summary>
    /// Same message layout as ShowText1, but selected by m_type2 and with every text taken from
    /// localization entries.
    /// </summary>
    void ShowText()
    {
        GameUIManager gameui = AppRoot.GetInstance<GameUIManager>();

        switch (m_type2)
        {
            case 107001:
                gameui.ShowWord("" + LocalizationManager.Instance.GATData.Get("TownControl.cs_14") + "" + m_lv + "" + LocalizationManager.Instance.GATData.Get("TownControl.cs_15") + "", new Vector3(0, 140, 0), new Vector3(0, 200, 0), Color.green);
                break;

            case 101001:
                gameui.ShowWord("" + LocalizationManager.Instance.GATData.Get("TownControl.cs_16") + "" + m_lv + "" + LocalizationManager.Instance.GATData.Get("TownControl.cs_17") + "", new Vector3(0, 140, 0), new Vector3(0, 200, 0), Color.green);
                break;

            case 103001:
                gameui.ShowWord("" + LocalizationManager.Instance.GATData.Get("TownControl.cs_18") + "" + m_lv + "" + LocalizationManager.Instance.GATData.Get("TownControl.cs_19") + "", new Vector3(0, 140, 0), new Vector3(0, 200, 0), Color.green);
                break;

            case 105001:
                gameui.ShowWord("" + LocalizationManager.Instance.GATData.Get("TownControl.cs_20") + "" + m_lv + "" + LocalizationManager.Instance.GATData.Get("TownControl.cs_21") + "", new Vector3(0, 140, 0), new Vector3(0, 200, 0), Color.green);
                break;

            case 106001:
                gameui.ShowWord("" + LocalizationManager.Instance.GATData.Get("TownControl.cs_22") + "" + m_lv + "" + LocalizationManager.Instance.GATData.Get("TownControl.cs_23") + "", new Vector3(0, 140, 0), new Vector3(0, 200, 0), Color.green);
                break;
        }
    }
    /// <summary>
    /// Like WaitChangeImage, but keyed by m_type2 and by m_buildIdQuick from the quick-upgrade
    /// reply.
    /// </summary>
    void WaitChangeImageUpQuick()
    {
        UITexture Tex_build = null;

        switch (m_type2)
        {
            case 107001:
                Tex_build = Tex_buildIng[1];
                break;
            case 101001:
                Tex_build = Tex_buildIng[0];
                break;
            case 103001:
                Tex_build = Tex_buildIng[2];
                break;
            case 105001:
                Tex_build = Tex_buildIng[3];
                break;
            case 106001:
                Tex_build = Tex_buildIng[4];
                break;
        }
        BuildingConfigItem config = ConfigManager.GetConfig<BuildingConfigItem>(m_buildIdQuick);
        Texture texture = (Texture)Resources.Load("BuildingImage/" + config.Icon) as Texture;

        if (Tex_build != null)
        {
            Tex_build.mainTexture = texture;
            Tex_build.transform.localScale = new Vector3(texture.width, texture.height, 1);
            Tex_build.mainTexture = (Texture)Resources.Load("BuildingImage/" + config.Icon) as Texture;
        }
        Effect eff = GetComponentInChildren<Effect>();
        eff.ShowEffPos();
    }
    #endregion

    /// <summary>
    /// Sets each of the five pictures to the icon of its building's current level, looked up by
    /// build id, underscore and level. It then plays the Effect and defers MakePic.
    /// </summary>
    private void CheckBuildShow()
    {
        int wallLv = LocalStoreData.SBuilding.GetBuildingLevel(107001.ToString());

        int castalLv = LocalStoreData.SBuilding.GetBuildingLevel(101001.ToString());

        int campLv = LocalStoreData.SBuilding.GetBuildingLevel(103001.ToString());

        int goldLv = LocalStoreData.SBuilding.GetBuildingLevel(105001.ToString());

        int wineLv = LocalStoreData.SBuilding.GetBuildingLevel(106001.ToString());


        BuildingConfigItem wallConfig = ConfigManager.GetConfig<BuildingConfigItem>(107001 + "_" + wallLv);
        BuildingConfigItem castalConfig = ConfigManager.GetConfig<BuildingConfigItem>(101001 + "_" + castalLv);
        BuildingConfigItem campConfig = ConfigManager.GetConfig<BuildingConfigItem>(103001 + "_" + campLv);
        BuildingConfigItem goldConfig = ConfigManager.GetConfig<BuildingConfigItem>(105001 + "_" + goldLv);
        BuildingConfigItem wineConfig = ConfigManager.GetConfig<BuildingConfigItem>(106001 + "_" + wineLv);

        
        if (Tex_buildIng != null && Tex_buildIng.Length >= 5)
        {
            Tex_buildIng[1].mainTexture = (Texture)Resources.Load("BuildingImage/" + wallConfig.Icon) as Texture;
            Tex_buildIng[0].mainTexture = (Texture)Resources.Load("BuildingImage/" + castalConfig.Icon) as Texture;
            Tex_buildIng[2].mainTexture = (Texture)Resources.Load("BuildingImage/" + campConfig.Icon) as Texture;
            Tex_buildIng[3].mainTexture = (Texture)Resources.Load("BuildingImage/" + goldConfig.Icon) as Texture;
            Tex_buildIng[4].mainTexture = (Texture)Resources.Load("BuildingImage/" + wineConfig.Icon) as Texture;
        }

        Effect eff = GetComponentInChildren<Effect>();
        eff.ShowEffPos();
        // Invoke with a delay of 0 still runs MakePic later rather than inline.
        Invoke("MakePic",0.0f);
    }
    /// <summary>
    /// Resizes each of the five picture widgets to its texture's native size.
    /// </summary>
    void MakePic()
    {
        Tex_buildIng[1].MakePixelPerfect();
        Tex_buildIng[0].MakePixelPerfect();
        Tex_buildIng[2].MakePixelPerfect();
        Tex_buildIng[3].MakePixelPerfect();
        Tex_buildIng[4].MakePixelPerfect();
    }

    /// <summary>
    /// Looks up the next level of each building and shows its upgrade button only if that config
    /// exists, its CanUpLv is at most the player's level and its CostMoney at most the player's
    /// gold. Example: a wall at level 4 reads 107001_5; with CanUpLv 10 and player level 8, the
    /// button and its collider are turned off.
    /// </summary>
    public void CheckBuildCanUp()
    {
        int wallLv = LocalStoreData.SBuilding.GetBuildingLevel(107001.ToString());

        int castalLv = LocalStoreData.SBuilding.GetBuildingLevel(101001.ToString());

        int campLv = LocalStoreData.SBuilding.GetBuildingLevel(103001.ToString());

        int goldLv = LocalStoreData.SBuilding.GetBuildingLevel(105001.ToString());

        int wineLv = LocalStoreData.SBuilding.GetBuildingLevel(106001.ToString());


        BuildingConfigItem wallConfig = ConfigManager.GetConfig<BuildingConfigItem>(107001 + "_" + (wallLv + 1));
        BuildingConfigItem castalConfig = ConfigManager.GetConfig<BuildingConfigItem>(101001 + "_" + (castalLv + 1));
        BuildingConfigItem campConfig = ConfigManager.GetConfig<BuildingConfigItem>(103001 + "_" + (campLv + 1));
        BuildingConfigItem goldConfig = ConfigManager.GetConfig<BuildingConfigItem>(105001 + "_" + (goldLv + 1));
        BuildingConfigItem wineConfig = ConfigManager.GetConfig<BuildingConfigItem>(106001 + "_" + (wineLv + 1));


        if (castalConfig == null || castalConfig.CanUpLv > PlayerData.Lv || castalConfig.CostMoney > PlayerData.Gold)
        {
            Btn_buildUp[1].gameObject.SetActive(false);
            Btn_buildUp[1].gameObject.GetComponent<Collider>().enabled = false;
        }
        else
        {
            Btn_buildUp[1].gameObject.SetActive(true);
            Btn_buildUp[1].gameObject.GetComponent<Collider>().enabled = true;
        }


        if (wallConfig == null || wallConfig.CanUpLv > PlayerData.Lv || wallConfig.CostMoney > PlayerData.Gold)
        {
            Btn_buildUp[0].gameObject.SetActive(false);
            Btn_buildUp[0].gameObject.GetComponent<Collider>().enabled = false;
        }
        else
        {
            Btn_buildUp[0].gameObject.SetActive(true);
            Btn_buildUp[0].gameObject.GetComponent<Collider>().enabled = true;
        }


        if (campConfig == null || campConfig.CanUpLv > PlayerData.Lv || campConfig.CostMoney > PlayerData.Gold)
        {
            Btn_buildUp[2].gameObject.SetActive(false);
            Btn_buildUp[2].gameObject.GetComponent<Collider>().enabled = false;
        }
        else
        {
            Btn_buildUp[2].gameObject.SetActive(true);
            Btn_buildUp[2].gameObject.GetComponent<Collider>().enabled = true;
        }


        if (goldConfig == null || goldConfig.CanUpLv > PlayerData.Lv || goldConfig.CostMoney > PlayerData.Gold)
        {
            Btn_buildUp[3].gameObject.SetActive(false);
            Btn_buildUp[3].gameObject.GetComponent<Collider>().enabled = false;
        }
        else
        {
            Btn_buildUp[3].gameObject.SetActive(true);
            Btn_buildUp[3].gameObject.GetComponent<Collider>().enabled = true;
        }


        if (wineConfig == null || wineConfig.CanUpLv > PlayerData.Lv || wineConfig.CostMoney > PlayerData.Gold)
        {
            Btn_buildUp[4].gameObject.SetActive(false);
            Btn_buildUp[4].gameObject.GetComponent<Collider>().enabled = false;
        }
        else
        {
            Btn_buildUp[4].gameObject.SetActive(true);
            Btn_buildUp[4].gameObject.GetComponent<Collider>().enabled = true;
        }
        // The effect replays 1.5 s after each recheck.
        Invoke("ShowEff", 1.5f);
    }
    void ShowEff()
    {
        Effect eff = GetComponentInChildren<Effect>();
        eff.ShowEffPos();
    }

    /// <summary>
    /// Shows the gold and wine collect objects once the player reaches their open level. Then, for
    /// every open-config entry, un-greys its name and hides its clock if both the level and stage
    /// requirements are met; otherwise it greys the name and shows the clock.
    /// </summary>
    public void CheckBuildOpen()
    {
        BuildingOpenConfig table = ConfigManager.GetConfigs<BuildingOpenConfig>();
        int level = PlayerData.Lv;
        BuildingOpenConfigItem goldItem = ConfigManager.GetConfig<BuildingOpenConfigItem>("105001");
        BuildingOpenConfigItem wineItem = ConfigManager.GetConfig<BuildingOpenConfigItem>("106001");

        if (level < goldItem.OpenLevel)
        {
            Resouses[1].SetActive(false);
        }
        else
        {
            // The collect time is set to now on every call while the building is open.
            LocalStoreData.SBuilding.SetCollectTime(105001, DateTime.Now);
            Resouses[1].SetActive(true);
        }

        if (level < wineItem.OpenLevel)
        {
            Resouses[0].SetActive(false);
        }
        else
        {
            LocalStoreData.SBuilding.SetCollectTime(106001, DateTime.Now);
            Resouses[0].SetActive(true);
        }

        foreach (BuildingOpenConfigItem item in table.Datas)
        {
            BuildingOpenConfigItem config = ConfigManager.GetConfig<BuildingOpenConfigItem>(item.ID);
            if (level >= config.OpenLevel)//开启等级达到
            {
                // The stage requirement passes when CurLevel is negative or at least guankaId.
                // Example: guankaId 12 with CurLevel 10 keeps the building locked even at its open
                // level.
                if(LocalStoreData.SLevel.CurLevel < 0 || LocalStoreData.SLevel.CurLevel >= config.guankaId)
                {
                    UISprite Spr = GetBuildSpr(item.ID);
                    if(Spr != null)
                    {
                        Spr.Greyed = false;
                    }
                    if(item.ID == "103001")
                        Clock[0].SetActive(false);
                    if (item.ID == "105001")
                        Clock[1].SetActive(false);
                    if (item.ID == "106001")
                        Clock[2].SetActive(false);
                    if (item.ID == "110001")
                        Clock[3].SetActive(false);
                    if (item.ID == "113001")
                        Clock[4].SetActive(false);
                    if (item.ID == "112001")
                        Clock[5].SetActive(false);
                    if (item.ID == "990004")
                        Clock[6].SetActive(false);

                    // continue skips the locked branch below.
                    continue;
                }
            }

            // Reached when either the level or the stage requirement fails.
            UISprite redSpr = GetBuildSpr(item.ID);
            if (redSpr != null)
            {
                redSpr.Greyed = true;
            }
            if (item.ID == "103001")
                Clock[0].SetActive(true);
            if (item.ID == "105001")
                Clock[1].SetActive(true);
            if (item.ID == "106001")
                Clock[2].SetActive(true);
            if (item.ID == "110001")
                Clock[3].SetActive(true);
            if (item.ID == "113001")
                Clock[4].SetActive(true);
            if (item.ID == "112001")
                Clock[5].SetActive(true);
            if (item.ID == "990004")
                Clock[6].SetActive(true);
        }
    }
    /// <summary>
    /// Maps a build id string to its name sprite; ids not listed return null, which callers skip.
    /// </summary>
    UISprite GetBuildSpr(string buildId)
    {
        switch (buildId)
        {
            case "101001":
                return Spr_buildingName[0];

            case "103001":
                return Spr_buildingName[7];

            case "104001":
                return Spr_buildingName[11];

            case "105001":
                return Spr_buildingName[10];

            case "106001":
                return Spr_buildingName[9];

            case "107001":
                return Spr_buildingName[8];

            case "109001":
                return Spr_buildingName[6];

            case "111001":
                return Spr_buildingName[4];

            case "110001":
                return Spr_buildingName[5];

            case "112001":
                return Spr_buildingName[3];

            case "113001":
                return Spr_buildingName[2];

            case "990004":
                return Spr_buildingName[1];
        }

        return null;
    } 

    /// <summary>
    /// Hides the pointer and slides the hint panel out, resetting the current hint to None.
    /// </summary>
    public void SetYindaoInit()
    {
        Shouzhi.SetActive(false);
        Return_Guide_yd();
    }

    /// <summary>
    /// Runs the same zone-based hint choice as Update's release handler, but on demand without a
    /// click. Pointer placement differs: gold uses local (711, 168), and both bar hints use a fixed
    /// local (-585, 60) instead of MenuBar's Texture child.
    /// </summary>
    public void CheckUpdate()
    {
        if (GameManager.InTown && Camera.main != null)
        {
            bool b = false;
            SoftBootPanel soff = Guide_yd.transform.parent.GetComponentInChildren<SoftBootPanel>();
            if (soff != null)
            {
                b = true;
            }

            Transform guidetr = Guide_yd.transform.parent.FindChild("guideui");
            if (guidetr != null)
            {
                Transform tobj = guidetr.FindChild("obj");
                if (tobj.gameObject.activeSelf)
                {
                    b = true;
                }
            }

            if (!b)
            {
                float Backx = Camera.main.transform.position.x;
                if (Backx >= 500)
                {
                    // Same priority as in Update: wine first, then gold.
                    if (PlayerData.Lv >= 17 && Res_drink.activeSelf
                        && (!LocalStoreData.SSoftBoot.HasKey("SoftBoot_wine") || LocalStoreData.SSoftBoot.GetInt("SoftBoot_wine") == 0))
                    {
                        if (m_mGuideType != GuideType.Wine)
                        {
                            LocalStoreData.SSoftBoot.SetInt("SoftBoot_wine", 0);
                            Shouzhi.SetActive(true);
                            Shouzhi.transform.localPosition = new Vector3(1005, -40, 0);
                            Shouzhi.gameObject.SetLayer("Default");
                            Guide_yd.transform.localPosition = new Vector3(-1500, -120, 50);
                            TweenPosition.Begin(Guide_yd.gameObject, 0.15f, new Vector3(-350, -120, 50));
                            Guide_yd.Show("" + LocalizationManager.Instance.GATData.Get("TownControl.cs_24") + "");
                            m_mGuideType = GuideType.Wine;
                        }
                    }
                    else if (PlayerData.Lv >= 11 && Res_gold.activeSelf
                        && (!LocalStoreData.SSoftBoot.HasKey("SoftBoot_gold") || LocalStoreData.SSoftBoot.GetInt("SoftBoot_gold") == 0))
                    {
                        if (m_mGuideType != GuideType.Gold)
                        {
                            LocalStoreData.SSoftBoot.SetInt("SoftBoot_gold", 0);
                            Shouzhi.SetActive(true);
                            Shouzhi.transform.localPosition = new Vector3(711, 168, 0);
                            Shouzhi.SetLayer("Default");
                            Guide_yd.transform.localPosition = new Vector3(-1500, -120, 50);
                            TweenPosition.Begin(Guide_yd.gameObject, 0.15f, new Vector3(-350, -120, 50));
                            Guide_yd.Show("" + LocalizationManager.Instance.GATData.Get("TownControl.cs_25") + "");
                            m_mGuideType = GuideType.Gold;
                        }
                    }
                    else
                    {
                        Return_Guide_yd();
                        Shouzhi.SetActive(false);
                    }
                }
                else if (Backx <= -500)
                {
                    // m_boolBarZhaomu is refreshed before the bar check, as in Update.
                    CheckCan_bar_zhaomu();

                    if (PlayerData.Lv >= 15 && m_boolBarZhaomu
                        && (!LocalStoreData.SSoftBoot.HasKey("SoftBoot_bar_zhaomu") || LocalStoreData.SSoftBoot.GetInt("SoftBoot_bar_zhaomu") == 0))
                    {
                        if (m_mGuideType != GuideType.BarZhaomu)
                        {
                            m_mGuideType = GuideType.BarZhaomu;
                            LocalStoreData.SSoftBoot.SetInt("SoftBoot_bar_zhaomu", 0);
                            Shouzhi.SetActive(true);
                            Shouzhi.transform.localPosition = new Vector3(-585, 60, 0);
                            Shouzhi.gameObject.SetLayer("Default");
                            Return_Guide_yd(GuideType.BarZhaomu);
                        }
                    }
                    else
                    {
                        RedPointManager redPointManager = AppRoot.GetInstance<RedPointManager>();
                        if (redPointManager.BoolHeroPieceRed
                            && (!LocalStoreData.SSoftBoot.HasKey("SoftBoot_bar_tujian") || LocalStoreData.SSoftBoot.GetInt("SoftBoot_bar_tujian") == 0))
                        {
                            if (m_mGuideType != GuideType.BarTujian)
                            {
                                m_mGuideType = GuideType.BarTujian;

                                LocalStoreData.SSoftBoot.SetInt("SoftBoot_bar_tujian", 0);
                                Shouzhi.SetActive(true);
                                Shouzhi.transform.localPosition = new Vector3(-585, 60, 0);
                                Shouzhi.gameObject.SetLayer("Default");
                                Guide_yd.transform.localPosition = new Vector3(-1500, -120, 50);
                                TweenPosition.Begin(Guide_yd.gameObject, 0.15f, new Vector3(-350, -120, 50));
                                Guide_yd.Show("" + LocalizationManager.Instance.GATData.Get("TownControl.cs_26") + "");
                            }
                        }
                        else
                        {
                            Shouzhi.SetActive(false);
                            Return_Guide_yd();
                        }
                    }
                }
                else if (Backx >= -250 && Backx <= 250)
                {
                    List<GameData.BlackHeroData> blacklst = PlayerData.GetAllBlackHeros();
                    bool key = false;
                    if (blacklst != null)
                    {
                        int t = blacklst.Count;
                        for (int i = 0; i < t; i++)
                        {
                            if (blacklst[i].BattleData.Count > 0)
                            {
                                key = true;
                                break;
                            }
                        }
                    }
                    else
                    {
                        key = true;
                    }
                    // m_boolCampZhaomu here is still the value computed in Start.
                    if (!key && PlayerData.Lv >= 14 && m_boolCampZhaomu
                        && (!LocalStoreData.SSoftBoot.HasKey("SoftBoot_camp_zhaomu") || LocalStoreData.SSoftBoot.GetInt("SoftBoot_camp_zhaomu") == 0))
                    {
                        if (m_mGuideType != GuideType.CampZhaomu)
                        {
                            m_mGuideType = GuideType.CampZhaomu;
                            LocalStoreData.SSoftBoot.SetInt("SoftBoot_camp_zhaomu", 0);
                            Shouzhi.SetActive(true);
                            if (MenuCamp != null)
                            {
                                Shouzhi.transform.position = MenuCamp.transform.position;
                            }
                            else
                            {
                                Shouzhi.transform.localPosition = new Vector3(-49, 40, 0);
                            }
                            Shouzhi.gameObject.SetLayer("Default");
                            Guide_yd.transform.localPosition = new Vector3(-1500, -120, 50);
                            TweenPosition.Begin(Guide_yd.gameObject, 0.15f, new Vector3(-350, -120, 50));
                            Guide_yd.Show("" + LocalizationManager.Instance.GATData.Get("TownControl.cs_27") + "");
                        }
                    }
                    else
                    {
                        Shouzhi.SetActive(false);
                        Return_Guide_yd();
                    }
                }
            }
        }
    }
    #endregion
}
