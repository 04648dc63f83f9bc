/*
 * Runs the barracks popup. OnWaitStart waits for the game and hero data, adds one BuildCampControl
 * to the grid for each hero-open config whose model is marked open, refreshes them all and selects
 * the first. Assigning Cur highlights an entry and ShowHero fills the detail area with stats,
 * next-level gains, costs, description and a 3D avatar. The upgrade, recruit and unlock buttons
 * send requests through NetworkManager, and their success callbacks charge costs, change local
 * data and refresh the entry. Population is shown as the sum of the entries' m_allRK against a cap
 * of 20 + 2 × the level of building 103001. A "SoftBoot_camp_zhaomu" guide is shown or moved aside
 * depending on whether one more unit fits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>兵营面板界面</summary>
public class BuildCampPanel : PopUIPanel
{ 
    public UILabel Lab_blackHeroDes;
    /// <summary>
    /// Sum of every entry's m_allRK, rebuilt from zero by Shuaxinrenkou.
    /// </summary>
    private int m_nowRenkou = 0;
    /// <summary>军队人口显示</summary>
    public UILabel lab_miaoshu;
    /// <summary>单个兵种人口显示</summary>
    public UILabel lab_renkou;
    public UILabel LbNextLevel;
    public UILabel LbNextHp;
    public UILabel LbNextAtk;
    public UILabel LbNextDef;
    public GameObject ControlPrefab;
    public UIGrid Grid;
    public UILabel LbType;
    public UILabel LbLevel;
    public UILabel Lab_lv;
    public UILabel LbHp;
    public UILabel LbAtk;
    public UILabel LbDef;
    public UILabel LbUpgradeGold;
    public UILabel LbRecruitGold;
    public GameObject Panel1;
    public GameObject Panel3;
    public UILabel LbOpenTip;
    public AvatarCreator Avatar;
    public UISprite Brt;
    /// <summary>
    /// Set while WaitRecruit runs so a second click cannot start an overlapping recruit.
    /// </summary>
    private bool m_recruit;
    /// <summary>
    /// Set by ChecKCan_camp_zhaomu: false when the current entry is locked, true when free
    /// population covers one more unit, otherwise left at its previous value.
    /// </summary>
    private bool m_boolCampZhaomu;

    protected override void OnClose()
    {
        base.OnClose();
        ShowMainUI();
    }

    /// <summary>等待开始</summary>
    protected override IEnumerator OnWaitStart()
    {
        // Yielding a plain value waits one frame before checking again.
        while (!GameManager.GameReady)
        {
            yield return 1;
        }
        yield return StartCoroutine(PlayerData.WaitGetHero());
        HeroOpenConfig cfgs = ConfigManager.GetConfigs<HeroOpenConfig>();
        BuildCampControl cur = null;
        // Configs with no model config or with IsOpen 0 get no entry; cur keeps the first entry
        // that was added.
        foreach (var cfg in cfgs.Datas)
        {
            ModelConfigItem modelData = ConfigManager.GetConfig<ModelConfigItem>(cfg.ID);
            if (modelData == null || modelData.IsOpen == 0)
            {
                continue;
            }

            BuildCampControl con = AddUnitControl(cfg);
            if (cur == null)
            {
                cur = con;
            }
        }
        m_nowRenkou = 0;
        // Finds every entry under the panel and reruns ShowData on each, on top of the run already
        // made in InitData.
        BuildCampControl[] controls = GetComponentsInChildren<BuildCampControl>();
        foreach (BuildCampControl con in controls)
        {
            con.UpdateData();
        }
        StartCoroutine(Shuaxinrenkou(0.1f));
        // Assigned last, so the highlight and detail view are set after all entries are built.
        Cur = cur;
    }
    /// <summary>
    /// Waits, then recounts the population from all entries, e.g. a total of 12 with building level
    /// 3 shows "12/26".
    /// </summary>
    IEnumerator Shuaxinrenkou(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        m_nowRenkou = 0;
        BuildCampControl[] controls = GetComponentsInChildren<BuildCampControl>();
        foreach (BuildCampControl con in controls)
        {
            m_nowRenkou += con.m_allRK;
        }
        //人口数
        int lv = LocalStoreData.SBuilding.GetBuildingLevel(103001.ToString());
     
        SetMiaoshu(m_nowRenkou.ToString() + "/" + (20 + 2 * lv).ToString());

    }
    private void OnGetBuildInfoRes(BuildingRes obj)
    {
    }

    void OnBuildInfoBtnClick(GameObject sender)
    {
        GameUIManager.Show(EmMainUIBtnFuncType.BuildCampInfoUI);
    }

    /// <summary>获取该类兵种可以升级的最高等级</summary>
    private int GetSoliderCanMaxLv(int soliderId, int camplv)
    {
        var soliderLvLimitData = ConfigManager.GetConfig<SoliderLevelLimitConfigItem>(camplv);

        switch (soliderId)
        {
            case 4100001:
                return soliderLvLimitData.lvMax_1;
            case 4100002:
                return soliderLvLimitData.lvMax_2;
            case 4100003:
                return soliderLvLimitData.lvMax_3;
            case 4100004:
                return soliderLvLimitData.lvMax_4;
            case 4100005:
                return soliderLvLimitData.lvMax_5;
            case 4100006:
                return soliderLvLimitData.lvMax_6;
            case 4100007:
                return soliderLvLimitData.lvMax_7;
            case 4100008:
                return soliderLvLimitData.lvMax_8;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Does nothing without a selection or when the selected soldier has no record.
    /// </summary>
    void OnUpgradeBtnClick(GameObject sender)
    {
        if (Cur == null || Cur.Herodata == null)
        {
            return;
        }

        int cHeroId = System.Convert.ToInt32(Cur.CfgData.ID);
        const int cBuildUnitId = 103001;
        int buildLvId = LocalStoreData.SBuilding.GetBuildingLevel(cBuildUnitId.ToString());
        // At the level cap for the current building level, scans the level-limit rows in config
        // order for the first whose limit for this soldier is above the current level and names
        // that row's ID as the needed barracks level. If no row qualifies it shows a localized
        // message; in both cases no request is sent.
        if (GetSoliderCanMaxLv(cHeroId, buildLvId) <= Cur.Herodata.BattleData.Level)
        {
            var al = AppRoot.GetInstance<GameUIManager>();
            var seldata = ConfigManager.GetConfigs<SoliderLevelLimitConfig>();

            foreach (var data in seldata.Datas)
            {
                int level = GetSoliderData(cHeroId, data);
                if (level > Cur.Herodata.BattleData.Level)
                {
                    al.ShowWord("兵営はレベ" + data.ID + "になる必要があります。");
                    return;
                }
            }
           al.ShowWord(string.Empty + LocalizationManager.Instance.GATData.Get("BuildCampPanel.cs_2") + string.Empty);
            return;
        }

        NetworkManager net = AppRoot.GetInstance<NetworkManager>();//部队升级
        StartCoroutine(net.BlackHeroUpgradeRequire(cHeroId, OnUpgradeSuccess));
    }

    /// <summary>
    /// Takes the row directly instead of looking it up; unlike the two lookups above, any ID
    /// outside the first seven falls to lvMax_8 rather than 0.
    /// </summary>
    private int GetSoliderData(int id, SoliderLevelLimitConfigItem data)
    {
        switch (id)
        {
            case 4100001:
                return data.lvMax_1;
            case 4100002:
                return data.lvMax_2;
            case 4100003:
                return data.lvMax_3;
            case 4100004:
                return data.lvMax_4;
            case 4100005:
                return data.lvMax_5;
            case 4100006:
                return data.lvMax_6;
            case 4100007:
                return data.lvMax_7;
            default:
                return data.lvMax_8;
        }
    }

    /// <summary>
    /// The cost is computed at the level before the increment, then the level is raised, the avatar
    /// tint, entry and detail view are refreshed, and red points are rechecked with the current
    /// barracks level.
    /// </summary>
    private void OnUpgradeSuccess(GameResponseBase obj)
    {
        if (Cur == null)
        {
            return;
        }

        GameData.BlackHeroData data = PlayerData.GetBlackHero(Cur.CfgData.ID);
        if (data == null)
        {
            return;
        }
        PlayerCost cost = Const.GetUpgradeUnitCost(data.BattleData.Level);
        PlayerData.Cost(cost);
        data.BattleData.Level++;
        Avatar.SetColorByLevel(data.BattleData.Level);
        Cur.UpdateData();
        ShowHero();

        string CampIDstr = 103001.ToString();
        int campLv = LocalStoreData.SBuilding.GetBuildingLevel(CampIDstr);
        var al = AppRoot.GetInstance<RedPointManager>();
        al.CheckBuildCampRed(campLv);
    }

    void OnRecruitBtnClick(GameObject sender)
    {
        StartCoroutine(WaitRecruit());
    }

    /// <summary>
    /// Marks the guide as done whether or not a request follows: it removes the guide object,
    /// notifies the town object found at "/home", and stores 1 under the guide key so
    /// CheckRuanyindao stops showing it. A request is sent only when the selected soldier has a
    /// record, and the guard flag clears after the request coroutine finishes.
    /// </summary>
    IEnumerator WaitRecruit()
    {
        if (m_recruit)
        {
            yield break;
        }

        m_recruit = true;

        Transform softBootCampZhaomu = transform.FindChild("SoftBoot_camp_zhaomu");
        if (softBootCampZhaomu != null)
        {
            Destroy(softBootCampZhaomu.gameObject);
        }

        TownControl tc = GameObject.Find("/home").GetComponent<TownControl>();
        if (tc != null)
        {
            tc.Bar_camp_success();
        }

        if (!LocalStoreData.SSoftBoot.HasKey("SoftBoot_camp_zhaomu") ||
            LocalStoreData.SSoftBoot.GetInt("SoftBoot_camp_zhaomu") == 0)
        {
            LocalStoreData.SSoftBoot.SetInt("SoftBoot_camp_zhaomu", 1);
        }

        if (Cur != null)
        {
            GameData.BlackHeroData hero = PlayerData.GetBlackHero(Cur.CfgData.ID);
            if (hero != null)
            {
                int id = System.Convert.ToInt32(Cur.CfgData.ID);
                NetworkManager net = AppRoot.GetInstance<NetworkManager>();
                yield return StartCoroutine(net.BlackHeroRecuitRequire(id, OnRecruitSuccess));
            }
        }

        m_recruit = false;
    }

    /// <summary>
    /// Hands the stored record to PlayerData.AddUnit, refreshes the entry, schedules a population
    /// recount and charges Food priced by shibing_jiage at the soldier's current level.
    /// </summary>
    private void OnRecruitSuccess(GameResponseBase obj)
    {
        if (Cur == null)
        {
            return;
        }
        GameData.BlackHeroData data = PlayerData.GetBlackHero(Cur.CfgData.ID);
        if (data == null)
        {
            return;
        }
        PlayerData.AddUnit(data);
        Cur.UpdateData();
        StartCoroutine(Shuaxinrenkou(0.1f));
        //花费
        PlayerData.Cost(new PlayerCost()
        {
            Gold = 0,
            Food = (shibing_jiage(data.BattleData.HeroType, (int)data.BattleData.Level)),
            Ingot = 0,
        });

        //人口数
        int lv = LocalStoreData.SBuilding.GetBuildingLevel(103001.ToString());
        // Written from m_nowRenkou before the recount scheduled above has run, so the numbers come
        // from the last count until Shuaxinrenkou replaces the text 0.1 s later.
        SetMiaoshu(m_nowRenkou.ToString() + "/" + (20 + 2 * lv).ToString());
        
    }

    /// <summary>
    /// Sends an unlock request for the selected soldier's ID; the result arrives in
    /// OnUnlockSuccess.
    /// </summary>
    void OnUnlockBtnClick(GameObject sender)
    {
        if (Cur == null)
        {
            return;
        }

        int cHeroId = System.Convert.ToInt32(Cur.CfgData.ID);

        NetworkManager net = AppRoot.GetInstance<NetworkManager>();
        StartCoroutine(net.BlackHeroUnlockRequire(cHeroId, OnUnlockSuccess));
    }

    private void OnUnlockSuccess(SerData.HeroRes obj)
    {
        // The returned hero is added only when the response carries one, but the unlock cost is
        // charged either way. A soldier the player lacks is his from now on (level 1, none
        // recruited), which opens his entry.
        SerData.SerRedHeroData ser = obj.general;
        if (ser != null)
        {
            GameData.RedHeroBattleData battleData = new GameData.RedHeroBattleData(ser);
            PlayerData.AddHero(battleData);
        }
        if (Cur.Herodata == null)
        {
            PlayerData.AddUnit(new GameData.BlackHeroBattleData(new SerData.SerBlackHeroData { general_id = System.Convert.ToInt32(Cur.CfgData.ID), level = 1 }));
        }

        PlayerCost cost = Const.GetUnlockCost(Cur.CfgData);
        PlayerData.Cost(cost);
        Cur.UpdateData();
        Panel1.SetActive(true);
        Panel3.SetActive(false);
    }

    /// <summary>
    /// False until SetRydAgain first runs; ShowAvatar uses it to choose between an immediate and a
    /// 0.2 s delayed guide check.
    /// </summary>
    bool notFirst = false;
    /// <summary>
    /// Only the first call touches the guide object; its layer is set to Water and then to Guide,
    /// so it ends on Guide.
    /// </summary>
    public void SetRydAgain()
    {
        if (!notFirst)
        {
            Transform softBootCampZhaomu = transform.FindChild("SoftBoot_camp_zhaomu");
            if (softBootCampZhaomu != null)
            {
                ObjectHelp.SetLayer(softBootCampZhaomu.gameObject, "Water");
                ObjectHelp.SetLayer(softBootCampZhaomu.gameObject, "Guide");
            }
        }

        notFirst=true;
    }
 

    /// <summary>新手引导状态确认-兵营面板</summary>
    private void CheckRuanyindao()
    {
        if (!LocalStoreData.SSoftBoot.HasKey("SoftBoot_camp_zhaomu") ||
            LocalStoreData.SSoftBoot.GetInt("SoftBoot_camp_zhaomu") == 0)
        {
            ChecKCan_camp_zhaomu();
            Transform softBootCampZhaomu = transform.FindChild("SoftBoot_camp_zhaomu");

            if (m_boolCampZhaomu)
            {

                if (softBootCampZhaomu != null)
                {
                    ObjectHelp.SetLayer(softBootCampZhaomu.gameObject, "Guide");

                    return;
                }

                Transform parent = transform;
                Transform obj = parent.FindChild("SoftBoot_camp_zhaomu");
                if (obj == null)
                {
                    List<float> list = new List<float>(6);
                    list.Add(0);
                    list.Add(0);
                    list.Add(200);
                    list.Add(25);
                    list.Add(-220);
                    list.Add(200);
                    var al = AppRoot.GetInstance<GameUIManager>();
                    al.ShowSoftBootPanel2("SoftBoot_camp_zhaomu", string.Empty, parent, list, "Guide", 1, false, "down");
                }
            }
            else
            {
                if (softBootCampZhaomu != null)
                {
                    ObjectHelp.SetLayer(softBootCampZhaomu.gameObject, "Water");
                    return;
                }
            }
        }
    }

    /// <summary>新手引导状态确认-可不可以招募</summary>
    private void ChecKCan_camp_zhaomu()
    {
        if (Cur.LockState)
        {
            m_boolCampZhaomu = false;
            return;
        }

        const int cBuildUnitId = 103001;
        int buildLvId = LocalStoreData.SBuilding.GetBuildingLevel(cBuildUnitId.ToString());
        int shibing_renkou_shuliang = 20 + 2 * buildLvId;

        int yijingyou_renkou_shuliang = 0;
        if (PlayerData.BlackHeros != null)
        {
            int num = 0;
            foreach (GameData.BlackHeroData hero in PlayerData.BlackHeros)
            {
                num += shibing_renkou(hero.BattleData.HeroType) * (int)(hero.BattleData.Count);
            }
            yijingyou_renkou_shuliang += num;
        }

        if (shibing_renkou_shuliang - yijingyou_renkou_shuliang >= shibing_renkou(int.Parse(Cur.CfgData.ID)))
        {
            m_boolCampZhaomu = true;
        }
    }

    private BuildCampControl m_cur;
    /// <summary>
    /// The setter clears the previous entry's highlight, highlights the new one and redraws the
    /// detail view through ShowHero.
    /// </summary>
    private BuildCampControl Cur
    {
        get
        {
            return m_cur;
        }
        set
        {
            if (m_cur != null)
            {
                m_cur.SpSelect.enabled = false;
            }
            m_cur = value;
            m_cur.SpSelect.enabled = true;
            ShowHero();
        }
    }

    /// <summary>
    /// A closed entry shows Panel3 with the required level. For closed or locked entries a
    /// throwaway level-1 record is built so stats can still be previewed. An open entry shows
    /// Panel1 and uses the stored record for the recruit price and population.
    /// </summary>
    private void ShowHero()
    {
        HeroOpenConfigItem cfgData = m_cur.CfgData;

        GameData.BlackHeroData data;
        if (!m_cur.Open || m_cur.LockState)
        {
            if (!m_cur.Open)
            {
                Panel1.SetActive(false);
                Panel3.SetActive(true);
                string temp = Local.Get("camp_opentip");
                LbOpenTip.text = string.Format(temp, cfgData.OpenLevelNeed);
            }
            else if (m_cur.LockState)
            {
                Panel1.SetActive(false);
                Panel3.SetActive(false);
            }
            SerData.SerBlackHeroData ser = new SerData.SerBlackHeroData();
            ser.general_id = System.Convert.ToInt32(cfgData.ID);
            ser.level = 1;
            GameData.BlackHeroBattleData battleData = new GameData.BlackHeroBattleData(ser);
            data = new GameData.BlackHeroData(battleData);
        }
        else
        {
            Panel1.SetActive(true);
            Panel3.SetActive(false);
            data = PlayerData.GetBlackHero(cfgData.ID);

            {
                LbRecruitGold.text = (shibing_jiage(data.BattleData.HeroType, (int)data.BattleData.Level)).ToString();
                lab_renkou.text = shibing_renkou(data.BattleData.HeroType).ToString();
            }
        }
        // Replaces the value just set with the entry's m_renkou, which comes from the same model
        // config field.
        lab_renkou.text = m_cur.m_renkou.ToString();
      
        GameData.BlackHeroBattleData level2BattleData = data.BattleData.CloneBlackData();
        level2BattleData.Level = cfgData.LvMax;
        GameData.BlackHeroData level2Data = new GameData.BlackHeroData(level2BattleData);
        // Stats are derived from the current record, and a clone with Level + 1 gives the
        // next-level deltas, shown in NGUI green tags; e.g. HP 120 becoming 135 shows "(+15)".
        BattleNodeData node = BattleNodeGenerater.GetDataFrom(data);

        PlayerCost cost = Const.GetUpgradeUnitCost(data.BattleData.Level);
        LbUpgradeGold.text = cost.Gold.ToString();
        LbLevel.text = data.BattleData.Level.ToString();
        Lab_lv.text = LbLevel.text;
        LbHp.text = node.HP.ToString();
        LbAtk.text = node.AtkMax.ToString();
        LbDef.text = node.Def.ToString();

        GameData.BlackHeroBattleData nextBattleData = data.BattleData.CloneBlackData();
        ModelConfigItem cfgdata = data.ModelData;
        nextBattleData.Level++;
        GameData.BlackHeroData nextData = new GameData.BlackHeroData(nextBattleData);
        BattleNodeData nextNode = BattleNodeGenerater.GetDataFrom(nextData);
        LbNextLevel.text = "[00ff00]" + (data.BattleData.Level + 1) + "[-]";
        LbNextHp.text = "[00ff00](+" + (nextNode.HP - node.HP) + ")[-]";
        LbNextAtk.text = "[00ff00](+" + (nextNode.AtkMax - node.AtkMax) + ")[-]";
        LbNextDef.text = "[00ff00](+" + (nextNode.Def - node.Def) + ")[-]";
        ReadDes(cfgData.ID);
        // The previous model is destroyed before ShowAvatar loads the new one.
        if (Avatar.Model != null)
        {
            Destroy(Avatar.Model);
        }
        LbType.text = cfgdata.Name;
        StartCoroutine(ShowAvatar(data.ModelName, data.BattleData.Level));
    }
    /// <summary>设置货币兵营的人口</summary>
    public void SetShowRenkou(string str)
    {
        lab_renkou.text = str;
    }

    /// <summary>兵种花费人口数</summary>
    public static int shibing_renkou(int type)
    {
        ModelConfigItem cfg = ConfigManager.GetConfig<ModelConfigItem>(type);
        if (cfg != null)
        {
            return cfg.CostPopulation;
        }
        return 0;
    }

    /// <summary>兵种价格</summary>
    private int shibing_jiage(int type, int shibingLevel)
    {
        int a = type;
        switch (a)
        {
            case 4100001:
                return (shibingLevel * 8 + 50);
            case 4100002:
                return (shibingLevel * 10 + 60);
            case 4100003:
                return (shibingLevel * 12 + 100);
            case 4100004:
                return (shibingLevel * 15 + 150);
            case 4100005:
                return (shibingLevel * 15 + 170);
            case 4100006:
                return (shibingLevel * 30 + 220);
            case 4100007:
                return (shibingLevel * 40 + 350);
            case 4100008:
                return (shibingLevel * 45 + 400);
            default:
                return 0;
        }
    }

    /// <summary>
    /// Reassigns, and so redraws, only when the entry changes unless force is set.
    /// </summary>
    public void SelectControl(BuildCampControl sender, bool force = false)
    {
        if (force || Cur != sender)
        { 
                Cur = sender;
        }
    }

    //设置军队的人口
    private void SetMiaoshu(string str)
    {
        Debug.Log(str);
        lab_miaoshu.text = str;
    }

    /// <summary>
    /// Waits for the model, then tints it by level, turns it, resets its scale and plays idle. The
    /// guide check runs at once after SetRydAgain has been called, otherwise 0.2 s later through
    /// Invoke, which looks the method up by its name string.
    /// </summary>
    IEnumerator ShowAvatar(string modelName, int level)
    {
        yield return StartCoroutine(Avatar.CreateModel(modelName));
        Avatar.SetColorByLevel(level);
        Avatar.Angle = new Vector3(0f, 315f, 0f);
        Avatar.Model.transform.localScale = new Vector3(1, 1, 1);
        Avatar.PlayAni(EmAnimation.Idle11);

        if (notFirst)
        {
        CheckRuanyindao();
        }
        else
        {
            Invoke("CheckRuanyindao", 0.2f);
        }
    }

    /// <summary>
    /// Returns null without a prefab. Otherwise it parents the new entry to the grid, resets its
    /// position and scale, repositions the grid, initialises it and forwards its child events to
    /// the grid's parent object.
    /// </summary>
    private BuildCampControl AddUnitControl(HeroOpenConfigItem cfgdata)
    {
        if (ControlPrefab == null)
        {
            return null;
        }

        GameObject go = Instantiate(ControlPrefab);

        go.transform.parent = Grid.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        Grid.Reposition();

        BuildCampControl con = go.GetComponent<BuildCampControl>();
        con.InitData(cfgdata, this);
        UIForwardEvents events = con.GetComponentInChildren<UIForwardEvents>();
        events.target = Grid.transform.parent.gameObject;
        return con;
    }
    /// <summary>
    /// Fills the description label from the model config of the given ID.
    /// </summary>
    private void ReadDes(string date)
    {
        ModelConfigItem cfg = ConfigManager.GetConfig<ModelConfigItem>(date);
        Lab_blackHeroDes.text = cfg.Des;

    }
} 
