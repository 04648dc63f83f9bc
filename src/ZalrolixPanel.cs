/*
 * Lists the configured heroes the player has not yet recruited and lets the player recruit one
 * with drink. After the game is ready and the hero list has loaded, one grid entry is built per
 * unrecruited config row and one entry is selected. Selecting shows growth stats, stars, skills,
 * the rank and drink requirement and the 3D model, and sets m_isCanDrink and whether the recruit
 * guide appears. OnStartDrink sends a buy request at most once per second, throttled by Update; on
 * success the entry is removed, drink deducted, the hero added and the next entry selected. When
 * no entries remain, EmptyShow replaces the panel's content.
 */
using System.Collections.Generic;
using System.Collections;
using System.Linq;

using GameData;

using SerData;

using UnityEngine;

public class ZalrolixPanel : PopUIPanel
{
    public AvatarCreator Avatar;

    public UILabel HP;

    public UILabel Attack;

    public UILabel Def;

    public UILabel Dodge;

    public UILabel Agi;

    public UILabel Cri;

    /// <summary>
    /// 没达到酒的等级阴影
    /// </summary>
    public GameObject Bg5;

    public UISprite ImgSkill1;

    public UISprite ImgSkill2;

    public UISprite ImgSkill3;

    public List<GameObject> stars;

    public UILabel LockText;

    public UILabel WineText;

    public GameObject Tip;

    /// <summary>
    /// Shows the drink count and blanks every label before any hero data is loaded.
    /// </summary>
    internal override void Awake()
    {
        base.Awake();
        ShowFood();
        ClearAllLabel();
    }

    protected override IEnumerator OnWaitStart()
    {
        // Waits one frame per loop until the game is ready, then for the hero list, so the
        // recruited check in IninZalrolixRole sees the player's heroes.
        while (!GameManager.GameReady)
        {
            yield return 1;
        }

        yield return StartCoroutine(PlayerData.WaitGetHero());

        IninZalrolixRole();
    }

    private void SetPropertyText(UILabel lab, float data)
    {
        // Every stat label gets the same fixed colour; the float uses its default string
        // formatting.
        lab.color = new Color(1.0f, 0.05f, 0.88f, 1.0f);
        lab.text = data.ToString();
    }

    public List<GameObject> Roles = new List<GameObject>();

    //说剑
    public GameObject m_jiyingsheRole;

    //用来装载英雄的窗格
    public GameObject m_roleGrid;

    /// <summary>
    /// 显示英雄名字
    /// </summary>
    public UILabel m_name;

    private void IninZalrolixRole()
    {
        //读取数据配置
        ZalrolixConfig zalrolixConfig = ConfigManager.GetConfigs<ZalrolixConfig>();

        // i advances for every config row, recruited or not, so it equals each row's index in
        // Datas and becomes the entry's selectIndex.
        int i = 0;
        GameObject firstObj = null;  //第一次未招募的英雄
        int firstIndex = 0;
        foreach (ZalrolixConfigItem data in zalrolixConfig.Datas)
        {
            bool isExist = false;
            //如果英雄已经招募过，就不现实在列表中
            if (PlayerData.RedHeros != null && PlayerData.RedHeros.Any(playerdata => playerdata.ModelData.ID == data.ID))
            {
                isExist = true;
                ++i;
                // firstIndex follows the latest recruited row, so firstObj ends up as the last
                // unrecruited entry directly after a recruited row, or row 0 when it is
                // unrecruited and no later entry qualifies; e.g. rows [new, recruited, new] select
                // the third.
                firstIndex = i;
            }
            if (!isExist)
            {
                //生成英雄
                GameObject obj = Instantiate(m_jiyingsheRole) as GameObject;
                obj.transform.parent = m_roleGrid.transform;
                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = Vector3.zero;
                UIButtonMessage uibtnmsg = obj.GetComponent<UIButtonMessage>();
                uibtnmsg.target = this.gameObject;
                // Each entry is named by its hero ID; SelectRole parses the name back as an
                // integer.
                obj.name = data.ID;
                Roles.Add(obj);


                //添加英雄数据
                ModelConfigItem mcfgi = ConfigManager.GetConfig<ModelConfigItem>(data.ID);
                ZalrolixRole sr = obj.GetComponent<ZalrolixRole>();
                sr.SetZalrolixUI(mcfgi.Name, obj.name);
                sr.selectIndex = i;
                sr.CheckRoleData(zalrolixConfig.Datas[i]);

                var fwd = obj.GetComponent<UIForwardEvents>();
                if (fwd != null)
                {
                    // The entry's events are forwarded to its grid's parent object.
                    fwd.target = obj.transform.parent.parent.gameObject;
                }

                if (i == firstIndex)
                {
                    firstObj = obj;
                }
                ++i;
            }
        }

        //如果有，就在列表中自动选择第一个
        if (i > 0)
        {
            // i is non-zero whenever Datas has rows; if every hero is recruited firstObj is null
            // and SelectRole shows the empty view.
            SelectRole(firstObj);
        }

        UIGrid uiGrid = m_roleGrid.GetComponent<UIGrid>();
        uiGrid.repositionNow = true;
    }

    private void SelectRole(GameObject obj)
    {
        // A null entry switches to the empty view; passing the current selection returns without
        // changes.
        if (obj == null)
        {
            IsEmpty();
            return;
        }
        if (m_selectObj == obj)
        {
            return;
        }

        if (!Clock.activeSelf)
        {
            Clock.SetActive(true);
        }
        // The guide flag must be computed before CheckRuanyindao, which reads it.
        CheckCan_bar_zhaomu2(int.Parse(obj.name));
        CheckRuanyindao();

       
        int selectRoleId = System.Convert.ToInt32(obj.name);
        ZalrolixRole sr = obj.GetComponent<ZalrolixRole>();
        SetRoleProperty(selectRoleId, sr.selectIndex);
        ModelConfigItem mcfgi = ConfigManager.GetConfig<ModelConfigItem>(selectRoleId);
        // The avatar coroutine is started by name so this by-name stop cancels a model load still
        // running for the previous selection.
        StopCoroutine("ShowAvatar");
        StartCoroutine("ShowAvatar", mcfgi.DefaultModel);
        m_name.text = mcfgi.Name;
        m_selectRole = selectRoleId.ToString();
        m_selectObj = obj;

        // Only the selected entry shows its mask image.
        foreach (GameObject item in Roles)
        {
            ZalrolixRole role = item.GetComponent<ZalrolixRole>();
            role.SetMaskImgShow(m_selectObj == item);
        }
    }


    internal void OnSelectRoleClick(GameObject obj)
    {

        SelectRole(obj);
    }

    //選中的酒英雄
 
    private string m_selectRole;

    private GameObject m_selectObj;

    //是否可以进行招募
    private bool m_isCanDrink;

    /// <summary>
    /// 发送状态过程中不能发别的
    /// </summary>
    private bool m_isSendMsg;

    //等待时间
    private float m_time;

    public UILabel Food;

    /// <summary>
    /// 阴影
    /// </summary>
    public GameObject Clock;

    /// <summary>
    /// Sends nothing while m_isSendMsg is set. m_isCanDrink comes from the last SetRoleProperty;
    /// when it is false, or no hero is selected, a localized confirm opens whose yes handler does
    /// nothing.
    /// </summary>
    private void OnStartDrink()
    {
        if (m_isSendMsg)
        {
            return;
        }
        var gameui = AppRoot.GetInstance<GameUIManager>();
        if (m_isCanDrink)
        {
            if (string.IsNullOrEmpty(m_selectRole))
            {
                gameui.ShowConfirm("" + LocalizationManager.Instance.GATData.Get("ZalrolixPanel.cs_0") + "", OnYesBtnClick);
            }
            else
            {
                NetworkManager net = AppRoot.GetInstance<NetworkManager>();
                StartCoroutine(net.BuyHero(m_selectRole, OnRefreshGetHero));
                // The flag is cleared only by Update's one-second timer, not by the server reply.
                m_isSendMsg = true;
            }
        }
        else
        {
            gameui.ShowConfirm("" + LocalizationManager.Instance.GATData.Get("ZalrolixPanel.cs_1") + "", OnYesBtnClick);
        }
    }

    private void ShowFood()
    {
        Food.text = PlayerData.Food.ToString();
    }

    private void OnYesBtnClick()
    {
    }

    private void Update()
    {
        // Time accumulates only while a request is flagged; once past one second the flag and
        // timer reset, e.g. after about 61 frames at 60 fps.
        if (m_isSendMsg)
        {
            m_time += Time.deltaTime;
            if (m_time > 1.0f)
            {
                m_isSendMsg = false;
                m_time = 0.0f;
            }
        }
    }

    private void OnRefreshGetHero(SerData.BuyHero obj)
    {
        ClearAllLabel();
        // Only state 0 changes the list, guide and costs; any other state just leaves the labels
        // cleared.
        if (obj.state == 0)
        {
            // The recruit guide is destroyed, the town is told of the success, and the guide's
            // stored key is set to 1 when it is absent or 0.
            Transform bar_zhaomu_sb = transform.FindChild("SoftBoot_bar_zhaomu");
            if (bar_zhaomu_sb != null)
            {
                Destroy(bar_zhaomu_sb.gameObject);
            }


            TownControl towncontrol = UnityEngine.GameObject.Find("/home").GetComponent<TownControl>();
            if (towncontrol != null)
                towncontrol.Bar_zhaomu_success();


            if (!LocalStoreData.SSoftBoot.HasKey("SoftBoot_bar_zhaomu") || LocalStoreData.SSoftBoot.GetInt("SoftBoot_bar_zhaomu") == 0)
            {
                LocalStoreData.SSoftBoot.SetInt("SoftBoot_bar_zhaomu", 1);
            }



            //1.去除被选中的对象
            if (m_selectObj)
            {
                // The selected entry is destroyed and later removed from Roles, so SelectRole
                // below is given a different entry and does not return early.
                DestroyObject(m_selectObj);
            }
            //2.更新其他英雄
            UIGrid uiGrid = m_roleGrid.GetComponent<UIGrid>();
            uiGrid.repositionNow = true;

            GameUIManager ui = AppRoot.GetInstance<GameUIManager>();
            if (!string.IsNullOrEmpty(m_selectRole))
            {
                ModelConfigItem mcfgi = ConfigManager.GetConfig<ModelConfigItem>(m_selectRole);
                ui.ShowGetHeroPanel(mcfgi.DefaultModel, null, System.Convert.ToInt32(mcfgi.ID), this.gameObject, false);

                PlayerCost cost = new PlayerCost();
                // Drink is deducted locally only after the server reports success, using the
                // recruited hero's DrinkMaxCount, and before the next hero is selected, so his
                // drink check counts it.
                cost.Food = mcfgi.DrinkMaxCount;
                PlayerData.Cost(cost);

                Roles.Remove(m_selectObj);
                if (Avatar.Model != null)
                {
                    Destroy(Avatar.Model);
                }

                // With entries left, the first one in Roles is selected and the avatar hidden;
                // with none, the selection is cleared and UpdateAvarar shows the empty view.
                if (Roles.Count > 0)
                {
                    SelectRole(Roles[0]);
                    Avatar.gameObject.SetActive(false);
                }
                else
                {

                    m_selectRole = string.Empty;
                }
                PlayerData.AddHero(new RedHeroBattleData(obj.general));

                ShowFood();
                UpdateAvarar();
            }
        }
    }

    //更新当前头像//Roles数数量为0显示一个调教完英雄界面
    private void UpdateAvarar()
    {
        if (Roles.Count == 0)
        {
            IsEmpty();
        }
    }

    /// <summary>
    /// Blanks the stat, name, drink and lock labels and hides every star.
    /// </summary>
    private void ClearAllLabel()
    {
        HP.text = string.Empty;
        Attack.text = string.Empty;
        Def.text = string.Empty;
        Dodge.text = string.Empty;
        Agi.text = string.Empty;
        Cri.text = string.Empty;
        m_name.text = string.Empty;
        WineText.text = string.Empty;
        LockText.text = string.Empty;
        SetStar(0);
    }

    private void SetRoleProperty(int id, int selectIndex)
    {
        // m_isCanDrink starts true and is cleared when Honor is below the rank level or Food is
        // below DrinkMaxCount.
        m_isCanDrink = true;
        //读取数据
        ModelConfigItem data = ConfigManager.GetConfig<ModelConfigItem>(id);
        SetPropertyText(HP, data.GrowHp);
        SetPropertyText(Def, data.GrowDef);
        SetPropertyText(Attack, data.GrowAtk);
        SetPropertyText(Dodge, data.GrowDge);
        SetPropertyText(Agi, data.GrowHit);
        SetPropertyText(Cri, data.GrowCrt);

        SetStar(data.Star);
        SetSkill(data.BigSkillID, ImgSkill1);
        SetSkill(data.LitSkillID, ImgSkill2);
        SetSkill(data.LitSkillID2, ImgSkill3);

        //读取数据配置
        ZalrolixConfig zalrolixConfig = ConfigManager.GetConfigs<ZalrolixConfig>();
        //读取rank数据
        RankConfigItem rankConfig = ConfigManager.GetConfig<RankConfigItem>(zalrolixConfig.Datas[selectIndex].CheckPoint);
        // The rank row comes from the config row at selectIndex, so selectIndex must match the
        // entry's position in Datas.
        if (PlayerData.Honor < rankConfig.level)
        {
            LockText.text = "" + LocalizationManager.Instance.GATData.Get("ZalrolixPanel.cs_2") + "：" + rankConfig.Name;
            LockText.color = new Color(1f, 0f, 0f);
            m_isCanDrink = false;
            // The shadow sprite name adds 200 to the rank ID; e.g. rank ID "3" gives
            // "AllRankingList2_203".
            Bg5.GetComponent<UISprite>().spriteName = "AllRankingList2_" + (200 + int.Parse(rankConfig.ID)).ToString();
            Bg5.GetComponent<UISprite>().MakePixelPerfect();
            Bg5.SetActive(true);
        }
        else
        {
            LockText.text = "[" + LocalizationManager.Instance.GATData.Get("ZalrolixPanel.cs_3") + "]";
            LockText.color = new Color(0.29f, 0.87f, 0.26f);
            // Meeting the rank hides both the Clock shadow and Bg5.
            Clock.SetActive(false);
            Bg5.SetActive(false);

        }
        //玩家的酒数量够
        if (PlayerData.Food >= data.DrinkMaxCount)
        {
            WineText.color = new Color(0.29f, 0.87f, 0.26f);
        }
        else
        {
            WineText.color = new Color(1f, 0f, 0f);
            m_isCanDrink = false;
        }
        WineText.text = data.DrinkMaxCount.ToString();
    }

    void SetSkill(int skillid, UISprite sp)
    {
        // A zero skill id hides the slot; otherwise the object is renamed to the id so
        // OnShowSkillInfo can look the skill up by name.
        if (skillid != 0)
        {
            sp.spriteName = skillid.ToString();
            sp.gameObject.SetActive(true);
            sp.gameObject.name = skillid.ToString();
        }
        else
        {
            sp.gameObject.SetActive(false);
        }
    }

    private void SetStar(int num)
    {
        int i = 0;
        foreach (GameObject item in stars)
        {
            // The first num objects in the list are shown and the rest hidden; e.g. num 3 with
            // five stars shows three, and 0 hides all.
            if (i < num)
            {
                item.SetActive(true);
            }
            else
            {
                item.SetActive(false);
            }
            ++i;
        }
    }

    public GameObject[] Closes;

    public GameObject EmptyShow;

    public IEnumerator ShowAvatar(string mname)
    {
        // Rotation is reset before the model loads, and the idle animation starts once creation
        // finishes.
        Avatar.transform.localEulerAngles = Vector3.zero;
        yield return StartCoroutine(Avatar.CreateModel(mname));
        Avatar.PlayAni(EmAnimation.Idle12);
    }

    protected override void OnClose()
    {
        ShowMainUI();
        base.OnClose();
        // Any loaded model is destroyed after the main UI is shown and the base close has run.
        if (Avatar.Model != null)
        {
            Destroy(Avatar.Model);
        }
    }

    internal void OnShowSkillInfo(GameObject obj)
    {
        // The clicked skill icon's name is its skill id, set by SetSkill; an id with no skill
        // config shows no tip.
        SkillConfigItem data = ConfigManager.GetConfig<SkillConfigItem>(obj.name);
        GameUIManager gameUIManager = AppRoot.GetInstance<GameUIManager>();
        if (data != null)
        {
            gameUIManager.ShowSkillTip(data, 1, CloseSkillInfo);
        }
    }

    private void CloseSkillInfo()
    { }

    public override void OnUIShow(object[] args)
    {
        base.OnUIShow(args);
        if (m_selectObj != null)
        {
            SelectRole(m_selectObj);
        }
        base.OnUIShow(args);
    }

    private void ActiveAvatar()
    {
        Avatar.gameObject.SetActive(true);
        Avatar.PlayAni(EmAnimation.Idle12);
        // GetComponentsInChildren includes the avatar's own transform, so the root moves to the
        // layer as well.
        Transform[] childrenList = Avatar.transform.GetComponentsInChildren<Transform>();
        foreach (var item in childrenList)
            ObjectHelp.SetLayer(item.gameObject, "InsPlayer1");
    }

    //是否有该新手引导
    private bool m_boolBarZhaomu;

    private void CheckRuanyindao()
    {
        Transform pnl = this.transform;
        Transform softboot = pnl.FindChild("SoftBoot_bar_zhaomu");

        // With the flag off an existing guide is hidden; with it on an existing guide is shown
        // again, and a new one is built under this panel only when none exists.
        if (!m_boolBarZhaomu)
        {
            if (softboot != null)
            {
                softboot.gameObject.SetActive(false);
            }
            return;
        }
        if (softboot != null)
        {
            softboot.gameObject.SetActive(true);
            return;
        }

        List<float> fs = new List<float>();
        fs.Add(0f);//offsetx
        fs.Add(0f);//offsety
        fs.Add(200f);//posx
        fs.Add(430f);//posy
        fs.Add(-400f);//posz
        fs.Add(200f);//labelwidth
        //显示引导
        GameUIManager gmui = AppRoot.GetInstance<GameUIManager>();
        gmui.ShowSoftBootPanel2("SoftBoot_bar_zhaomu", "", pnl, fs, "Guide", 1, false, "up");
    }

    private void CheckCan_bar_zhaomu2(int generalId)
    {
        ZalrolixConfig zalrolixConfig = ConfigManager.GetConfigs<ZalrolixConfig>();
        // Maps every config ID to 1 and serves only as a set for the membership test below.
        Dictionary<string, int> generalIdDict = zalrolixConfig.Datas.ToDictionary(cfg => cfg.ID, cfg => 1);

        ZalrolixConfigItem zalrolixCfg = ConfigManager.GetConfig<ZalrolixConfigItem>(generalId);
        RankConfigItem rankCfg = ConfigManager.GetConfig<RankConfigItem>(zalrolixCfg.CheckPoint);
        if (rankCfg != null)
        {
            // The flag turns on when drink covers Alcohol, Honor reaches the rank level and the
            // hero is not recruited, or no hero list exists; a failed drink or rank check or a
            // missing rank row turns it off, and a recruited hero leaves it unchanged.
            if (PlayerData.RoleData.food >= zalrolixCfg.Alcohol && PlayerData.Honor >= rankCfg.level)
            {
                if (PlayerData.RedHeros != null)
                {
                    GameData.RedHeroData hero = PlayerData.GetRedHero(zalrolixCfg.ID);
                    if (hero == null && generalIdDict.ContainsKey(zalrolixCfg.ID))
                    {
                        m_boolBarZhaomu = true;
                    }
                }
                else
                {
                    m_boolBarZhaomu = true;
                }
            }
            else
            {
                m_boolBarZhaomu = false;
            }
        }
        else
        {
            m_boolBarZhaomu = false;
        }

    }

    public void BrtClickShowTip()
    {
        Tip.SetActive(true);
    }
	public void BrtClickCloseTip()
	{
        Tip.SetActive(false);
	}
 
	//为空
	private void IsEmpty()
	{ 
		// Hides each object in Closes and shows the empty placeholder.
		foreach (GameObject gameObject in Closes)
		{
            gameObject.SetActive(false);
		}
		EmptyShow.SetActive(true);
		
	}
}
