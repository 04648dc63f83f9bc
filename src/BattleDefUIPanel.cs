/*
 * Runs the defence-layout screen. It builds draggable buttons for the player's black heroes, and
 * for red heroes not yet in the saved defence, and hands dropped heroes to the BattleDefField as
 * nodes. It also handles the save, back, attack-yourself and wall buttons. Leaving or attacking
 * with an unsaved layout goes through a confirm dialog whose OnSave and OnCancel callbacks finish
 * the action, with m_atk choosing between exiting and attacking after the save. A soft guide is
 * shown from level 16 until the layout is first saved; m_isyindaoIng and a local store flag track
 * it.
 */
using GameData;
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
/// <summary>
/// 负责管理定位阶段界面
/// </summary>
public class BattleDefUIPanel : BattleUIPanelCommon
{
    /// <summary>
    /// 红将按钮原始物体
    /// </summary>
    public GameObject RedHeroBtnPrefab;
    /// <summary>
    /// 守关专用 城墙开关
    /// </summary>
    public UISprite ControlWall;
    /// <summary>
    /// 红将排布
    /// </summary>
    public List<UIHeroData> Controls;
    /// <summary>
    /// 黑将按钮原始物体
    /// </summary>
    public GameObject BlackHeroBtnPrefab;

    /// <summary>
    /// Set by CheckRuanyindao when the guide is shown and cleared by the next drag end, so the
    /// guide follow-up runs once.
    /// </summary>
    private bool m_isyindaoIng;

    /// <summary>
    /// Running count of black-hero buttons; each new button is named by the value before the
    /// increment, so they become "0", "1" and so on.
    /// </summary>
    int m_num = 0;

    /// <summary>
    /// Set when attack-yourself is pressed with an unsaved layout, so OnSave waits for the save and
    /// then attacks instead of exiting.
    /// </summary>
    bool m_atk = false;
    protected override EmState State
    {
        get { return EmState.Prepare; }
    }


    private BattleDefField DefField
    {
        get 
        { 
            // The as cast yields null when Battle is some other field type.
            return Battle as BattleDefField; 
        }
    }

    protected override void OnInitData()
    {
        List<BlackHeroData> heros = PlayerData.BlackHeros != null ? PlayerData.BlackHeros.ToList() : new List<BlackHeroData>();

        // With the server's city-wall switch on, an existing wall shows the close-wall sprite;
        // with the switch off or no login info, the toggle is hidden when a wall exists.
        if (CacheData.Tencent_Logininfo != null && CacheData.Tencent_Logininfo.Server.play_switch.cityWall == 1)
        {
            if (DefField.HaveWall)
            {
                ControlWall.spriteName = "DefCloseWall";
            }
        }
        else
        {
            if (DefField.HaveWall)
            {
                ControlWall.gameObject.SetActive(false);
            }
        }

        DefBattleArg arg = new DefBattleArg(null, heros);
        Data.Init(arg);
    }

    /// <summary>
    /// 检测软引导
    /// </summary>
    public void CheckRuanyindao()
    {
        if (PlayerData.Lv >= 16)
        {
            // The flag stays absent or 0 until the first save writes 1, so the guide keeps
            // appearing until then.
            if (!LocalStoreData.SSoftBoot.HasKey("SoftBoot_buzhen") || LocalStoreData.SSoftBoot.GetInt("SoftBoot_buzhen") == 0)
            {
                m_isyindaoIng = true;
                ((BattleDefField)Battle).ShowRuanyindao();
            }
        }
    }
    public void OnControlWallClick()
    {
        if (!DefField.Needguide)
        {
            return;
        }
        DefField.ChangeNeedWall();

        if (!DefField.HaveWall)
        {
            ControlWall.spriteName = "DefOpenWall";
        }
        else
        {
            ControlWall.spriteName = "DefCloseWall";
        }
        
    }

    protected override void InitBlackHeroControl()
    {
        // Sorting by GeneralID ascending fixes the button order, and with it the names each button
        // takes from m_num.
        List<BlackHeroData> tempList = Data.BlackHeros;
        //排序
        tempList.Sort((x1, x2) =>
        {
            return x1.BattleData.GeneralID.CompareTo(x2.BattleData.GeneralID);
        });
        foreach (BlackHeroData hero in Data.BlackHeros) 
        {
            AddBlackHeroBtn(hero);
            //计数
            m_num++;
        }
    }

    private void AddBlackHeroBtn(BlackHeroData hero)
    {
        GameObject tmpGo = GameObject.Instantiate(BlackHeroBtnPrefab) as GameObject;
        var data = tmpGo.GetComponent<UIHeroData>();
        tmpGo.transform.parent = BlackGrid.transform;
        tmpGo.name = (m_num).ToString();
        BlackGrid.Reposition();

        //消息转接
        UIButtonMessage[] btns = tmpGo.GetComponents<UIButtonMessage>();
        // Clicks are routed to this panel, while touch events go to the button's grandparent, the
        // grid's parent.
        foreach (UIButtonMessage btn in btns)
        {
            btn.target = this.gameObject;
        }
        //触摸转移
        var forward = tmpGo.GetComponent<UIForwardEvents>();
        forward.target = forward.transform.parent.parent.gameObject;
        //查找component
        UISprite uiIcon = ObjectHelp.GetChildComponent<UISprite>(tmpGo, "icon");
        //设置模型图片
        uiIcon.spriteName = hero.ModelName;
        uiIcon.MakePixelPerfect();

        data.Data = hero;
        data.SetEnable(true);
        
    }

    protected override void OnClickEmptyBlackHero(UIHeroData go)
    {
        // The hero ID is derived from the button name, e.g. button "2" gives 4100003; if either
        // config is missing, no tip is shown.
        int heroId = 4100001 + int.Parse(go.name);
        ModelConfigItem mConfig = ConfigManager.GetConfig<ModelConfigItem>(heroId);
        HeroOpenConfigItem hConfig = ConfigManager.GetConfig<HeroOpenConfigItem>(heroId);
        if (mConfig == null || hConfig == null)
        {
            return;
        }
        
        string word = LocalizationManager.GetShowWord("UnitLock");
        word = string.Format(word, hConfig.OpenLevelNeed, mConfig.Name);
        GameUIManager.ShowTipWord(word);
    }

    protected override void InitRedHeroControl()
    {
        // Heroes already placed in the saved defence get no button, so each can be placed only
        // once.
        List<RedHeroData> tList = PlayerData.GetAllRedHeros();
        foreach (RedHeroData hero in tList)
        {
            if (IsInDef(hero))
            {
                continue;
            }
            AddRedHeroBtn(hero);
        }
    }

    private bool IsInDef(RedHeroData data)
    {
        // No saved defence, or one without red heroes, counts as not placed.
        if (PlayerData.DefData == null || PlayerData.DefData.redheros == null)
        {
            return false;
        }
        foreach (RedHeroDefItem def in PlayerData.DefData.redheros)
        {
            if (def.ID == data.BattleData.GeneralID)
            {
                return true;
            }
        }
        return false;
    }

    public void AddRedHeroBtn(RedHeroData hero)
    {
        if (!RedGrid.gameObject.activeInHierarchy)
        {
            RedGrid.gameObject.SetActive(true);
        }
        GameObject tmpGo = GameObject.Instantiate(RedHeroBtnPrefab) as GameObject;
        tmpGo.name = hero.ModelData.ID;
        tmpGo.transform.parent = RedGrid.transform;
        // Reparenting keeps the world transform, so local scale and position are reset to put the
        // button at the grid's origin before layout.
        tmpGo.transform.localScale = new Vector3(1, 1, 1);
        tmpGo.transform.localPosition = new Vector3(0, 0, 0);

        //消息转接
        UIButtonMessage[] btns = tmpGo.GetComponents<UIButtonMessage>();
        foreach (UIButtonMessage btn in btns)
        {
            btn.target = this.gameObject;
        }
        //触摸转移
        var forward = tmpGo.GetComponent<UIForwardEvents>();
        forward.target = forward.transform.parent.parent.gameObject;
        
        //查找component
        ModelConfigItem mct = hero.ModelData;
        UISprite uiIcon = ObjectHelp.GetChildComponent<UISprite>(tmpGo, "icon");
        //设置模型图片
        uiIcon.spriteName = hero.ModelName;
        uiIcon.MakePixelPerfect();
        UIHeroData data = tmpGo.GetComponent<UIHeroData>();
        data.Data = hero;

        UILabel name = ObjectHelp.GetChildComponent<UILabel>(tmpGo, "name");
        // The player's own hero is labelled with the player's name, any other hero with its model
        // name.
        if (hero.IsPlayer)
        {
            name.text = PlayerData.Name;
        }
        else
        {
            name.text = mct.Name;
        }
        
        StartCoroutine(Reposition());
    }

    /// <summary>
    /// Destroys any SpringPosition so a running spring cannot pull the grid away, and snaps the
    /// grid to a fixed position. It then waits one frame before laying out, which lets the Destroy
    /// (applied by Unity at frame end) take effect first.
    /// </summary>
    IEnumerator Reposition()
    {
        SpringPosition sp = RedGrid.GetComponent<SpringPosition>();
        if(sp != null)
        {
            GameObject.Destroy(sp);
        }
        if (!RedGrid.sorted)
        {
            RedGrid.sorted = true;
        }
        RedGrid.transform.localPosition = new Vector3(-220, 0, -1);
        yield return 1;
        RedGrid.Reposition();
    }

    protected override void OnDragStart(GameObject loader)
    {
        ObjectHelp.SetLayer(loader, "InsPlayer4");
        DefField.ShowShadows();
    }

    public override void OnDragEnd(GameObject go, GameData.HeroData herodata, ModelConfigItem modeldata)
    {
        // On the first drop after the guide appears, the finger hint on the field is closed, and
        // the next guide step opens under this panel unless it already exists.
        if (m_isyindaoIng)
        {
            m_isyindaoIng = false;
            BattleDefField tmpDef = GameObject.Find("/DefenceManager").GetComponent<BattleDefField>();
            if (tmpDef != null)
            {
                tmpDef.CloseShouzhi();
            }

            Transform inParent = transform;
            Transform curtrans;
            curtrans = inParent.FindChild("SoftBoot_buzhen");
            if (curtrans == null)
            {
                List<float> sbPosLists = new List<float>();
                sbPosLists.Add(0);
                sbPosLists.Add(0);
                sbPosLists.Add(200);
                sbPosLists.Add(-100);
                sbPosLists.Add(270);
                sbPosLists.Add(0);

                GameUIManager guimanager = AppRoot.GetInstance<GameUIManager>();
                guimanager.ShowSoftBootPanel2("SoftBoot_buzhen", string.Empty, inParent, sbPosLists, "Guide", 1, false, "up", 0);
            }
        }
        BattleNodeData node = BattleNodeGenerater.GetDataFrom(herodata);
        bool isSuccess = DefField.TryAddNode(go, node);

        // Clears the drag object and passes along whether the drop failed.
        SetDragGO(null, null, !isSuccess);
        //移除按钮
        if (isSuccess && herodata.IsHero)
        {
            // Only a hero that was placed successfully loses its button; other dropped data keeps
            // its button.
            RemoveBtn();
        }
        DefField.HideShadows();
    }

    private void RemoveBtn()
    {
        // Hidden at once, since Destroy only takes effect at the end of the frame.
        Selectbtn.SetActive(false);
        RedGrid.Reposition();
        GameObject.Destroy(Selectbtn);
    }

    private IEnumerator WaitAtkSelf()
    {
        // Checks once per frame until the field reports the layout saved, then attacks.
        while (!DefField.Saved)
        {
            yield return 1;
        }
        AttackSelf();
    }

    internal void OnDefBtnClick(GameObject sender)
    {
        GameUIManager guiManager = AppRoot.GetInstance<GameUIManager>();

        switch (sender.name)
        {
            case "btn_save":
                //保存布阵
                if (!DefField.Saved)
                {
                    DefField.Save();
                }
                else
                {
                    // Saving a layout that is already saved only logs a localized error.
                    Debug.LogError(LocalizationManager.Instance.GATData.Get("BattleDefUIPanel.cs_1"));
                }
                Transform curtrans;
                // Any open guide step is removed and the store flag is set to 1, which stops
                // CheckRuanyindao from showing the guide again.
                curtrans = transform.FindChild("SoftBoot_buzhen");
                if (curtrans != null)
                {
                    GameObject.Destroy(curtrans.gameObject);
                }
                if (!LocalStoreData.SSoftBoot.HasKey("SoftBoot_buzhen") ||
                LocalStoreData.SSoftBoot.GetInt("SoftBoot_buzhen") == 0)
                {
                    LocalStoreData.SSoftBoot.SetInt("SoftBoot_buzhen", 1);
                }
                break;
            case "btn_back":
                //退出
                if (!DefField.Saved)
                {
                    // An unsaved layout asks first, and the answer is handled by OnSave or
                    // OnCancel.
                    guiManager.ShowConfirm("布陣を保存しますか", OnSave, OnCancel);
                }
                else
                {
                    DefField.Exit();
                }
                
                break;
            case "btn_atk":
                //打自己的情况
                if (!DefField.Saved)
                {
                    guiManager.ShowConfirm("布陣を保存しますか", OnSave, OnCancel);
                    m_atk = true;
                }
                else
                {
                    AttackSelf();
                    // The collider is disabled so this button cannot send a second request.
                    sender.GetComponent<Collider>().enabled = false;
                }
                
                break;
            case "btn_wall":
                DefField.ChangeNeedWall();
                break;
        }
    }

    void OnCancel()
    {
        DefField.Cancel();
        DefField.Exit();
    }
    void OnSave()
    {
        DefField.Save();
        // Without m_atk the screen exits; with it, WaitAtkSelf starts the attack once Saved
        // becomes true.
        if (!m_atk)
        {
            DefField.Exit();
        }
        else
        {
            StartCoroutine(WaitAtkSelf());
        }
    }
    public void AttackSelf()
    {
        NetworkManager net = AppRoot.GetInstance<NetworkManager>();
        // Requests the player's own battle data by uid as a coroutine; OnGetInfo then opens the
        // plunder screen in Friend mode with that data.
        StartCoroutine(net.GetRoleBattleDataRequire(PlayerData.RoleData.uid, OnGetInfo));
    }

    private void OnGetInfo(SerData.PvPSearchRes obj)
    {
        GameUIManager guiManager = AppRoot.GetInstance<GameUIManager>();
        //占领
        guiManager.ShowPlunder(obj, EmPVPType.Friend, gameObject);
    }



}
