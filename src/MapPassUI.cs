/*
 * Builds the popup for one map stage: it shows the stage's reward items, costs, remaining attempts
 * and stars, and handles a normal attack, a single sweep and a batch sweep of up to ten.
 * SetMapPassData, Show and SetStarCount fill the panel, and a difficulty checkbox then calls
 * SelectLevel to switch m_mhci to that difficulty's config. Sweep paths refresh bag or hero data
 * in a coroutine, check the player's limits, then post to NetworkManager. The response callbacks
 * update PlayerData, CacheData, red points and the shared attempt counter on MapNodeUI. The
 * isQingqiu flag keeps a second bag refresh or batch sweep from starting while one is running.
 */
using System.Collections;
using UnityEngine;
using LitJson;
using System;
using LinKingLib;
using System.Collections.Generic;

/// <summary>
/// Stage popup; it reads the stage config, the player's level, VIP level, energy, ingots and bag,
/// and the attack count kept on its MapNodeUI.
/// </summary>
public class MapPassUI : PopUIPanel
{
    /// <summary>
    /// 关卡ID
    /// </summary>
    public int M_gkId;

    public UISprite Sprite2;
    public UISprite Sprite3;
    public UISprite Star;
    /// <summary>
    /// 三个物品的图片
    /// </summary>
    public UISprite[] ItemIds;
    /// <summary>
    /// 物品的品质框背景
    /// </summary>
    public UISprite[] ItemFrames;
    /// <summary>
    /// 物品框
    /// </summary>
    public GameObject[] Frames;
    public GameObject[] Levels;
    public GameObject BtnSaodang;
    public UISprite Spr_saodangOne;
    public UISprite Spr_vipBtn;
    public GameObject[] StarObjs;

    /// <summary>
    /// 困难按钮
    /// </summary>
    public GameObject HardBtn;
    
    public GameObject VeryHardBtn;
    /// <summary>
    /// 消耗金币标签
    /// </summary>
    public UILabel GoldLab;
    /// <summary>
    /// 消耗体力标签
    /// </summary>
    public UILabel PowerLab;
    /// <summary>
    /// 攻击次数标签
    /// </summary>
    public UILabel AttCountLab;
    /// <summary>
    /// 攻击等级标签
    /// </summary>
    public UILabel LevelLab;
    public UISprite HeroImg;

    public GameObject LockImgH;
    public GameObject LockImgVH;
    public GameObject LockBtnImg;

    /// <summary>
    /// Stars earned on this stage, stored only when SetStarCount receives 1 to 3; it decides which
    /// difficulties unlock and whether sweeping is enabled.
    /// </summary>
    private int m_starCount;
    /// <summary>
    /// Config of the currently selected difficulty; SelectLevel replaces it, so costs and pass
    /// counts follow the chosen difficulty.
    /// </summary>
    private MapHardConfigItem m_mhci;
    /// <summary>
    /// Difficulty 1 to 3 sent with each sweep request; it stays 0 until SelectLevel runs.
    /// </summary>
    private int m_wantAttLevel;
    /// <summary>
    /// Owner of the attack counter; this panel both reads attCount and increments it after sweeps.
    /// </summary>
    private MapNodeUI mapNodeUI;

    /// <summary>
    /// Item grades read from PropConfigItem.Grade in SetMapPassData; a slot with no item keeps 0,
    /// and SelectLevel reuses these values rather than rereading them.
    /// </summary>
    private int m_quality1;
    private int m_quality2;
    private int m_quality3;
    private int m_quality4;
    private int m_quality5;
    public UILabel Lable;

    public UILabel SaodangCount;
    public UILabel SaodangLab;


    public UILabel AttLv;

    /// <summary>
    /// True while a bag refresh or a batch sweep coroutine is in flight; CheckBagProp and
    /// Ten_saodang both exit at once when it is set.
    /// </summary>
    private bool isQingqiu = false;

    /// <summary>
    /// Map ID of the last sweep, used by the response handlers to key red points and CacheData
    /// attack info.
    /// </summary>
    private int LastSaodangId;
    /// <summary>
    /// Map ID stored by OnClickVipBtn so that the OneKey confirmation can start the batch sweep
    /// later.
    /// </summary>
    private int Last_lid;
    /// <summary>
    /// Number of sweeps to be paid with ingots in the pending batch; OneKey requires twice this
    /// many ingots.
    /// </summary>
    public int Last_tenCount;

    /// <summary>
    /// Fills the panel from a stage config and keeps the MapNodeUI whose attCount is shown and
    /// changed here; it must run before any click handler, since they all read m_mhci and
    /// mapNodeUI.
    /// </summary>
    public void SetMapPassData(MapHardConfigItem mhci, MapNodeUI mni)
    {
        m_mhci = mhci;
        mapNodeUI = mni;
        // An empty icon or "0" means the slot has no item, so no config lookup is made and the
        // grade stays 0.
        if (!string.IsNullOrEmpty(mhci.ItemIcon1) && mhci.ItemIcon1 != "0")
        {
            var pcd = ConfigManager.GetConfig<PropConfigItem>(mhci.ItemIcon1);
            m_quality1 = pcd.Grade;
        }
        if (!string.IsNullOrEmpty(mhci.ItemIcon2) && mhci.ItemIcon2 != "0")
        {
            var pcd = ConfigManager.GetConfig<PropConfigItem>(mhci.ItemIcon2);
            m_quality2 = pcd.Grade;
        }
        if (!string.IsNullOrEmpty(mhci.ItemIcon3) && mhci.ItemIcon3 != "0")
        {
            var pcd = ConfigManager.GetConfig<PropConfigItem>(mhci.ItemIcon3);
            m_quality3 = pcd.Grade;
        }
        if (!string.IsNullOrEmpty(mhci.ItemIcon4) && mhci.ItemIcon4 != "0")
        {
            var pcd = ConfigManager.GetConfig<PropConfigItem>(mhci.ItemIcon4);
            m_quality4 = pcd.Grade;
        }
        if (!string.IsNullOrEmpty(mhci.ItemIcon5) && mhci.ItemIcon5 != "0")
        {
            var pcd = ConfigManager.GetConfig<PropConfigItem>(mhci.ItemIcon5);
            m_quality5 = pcd.Grade;
        }
        // ItemIds and ItemFrames need at least five entries each, since slots 0 to 4 are always
        // indexed.
        SetActiveImg(mhci.ItemIcon1, ItemIds[0], m_quality1, ItemFrames[0]);
        SetActiveImg(mhci.ItemIcon2, ItemIds[1], m_quality2, ItemFrames[1]);
        SetActiveImg(mhci.ItemIcon3, ItemIds[2], m_quality3, ItemFrames[2]);
        SetActiveImg(mhci.ItemIcon4, ItemIds[3], m_quality4, ItemFrames[3]);
        SetActiveImg(mhci.ItemIcon5, ItemIds[4], m_quality5, ItemFrames[4]);
        // Hides every quality frame, then shows only the one for the stage; FrameQuality must be a
        // valid index into Frames.
        foreach (var item in Frames)
        {
            item.SetActive(false);
        }
        Frames[mhci.FrameQuality].SetActive(true);
        GoldLab.text = mhci.Gold;
        PowerLab.text = mhci.Energy.ToString();
        // Remaining attempts over the total, e.g. PassCount 5 with attCount 2 shows "3/5".
        AttCountLab.text = (mhci.PassCount - mapNodeUI.attCount) + "/" + mhci.PassCount.ToString();
        HeroImg.spriteName = mhci.HeroIcon;
        HeroImg.MakePixelPerfect();
        LevelLab.text = mhci.Name;
        // Shows how many props with config ID 5600099 the player holds.
        SaodangCount.text = GetVipSweepCount().ToString();
    }

    /// <summary>
    /// Returns the bag count for config ID 5600099; zero makes single sweeps ask for ingots
    /// instead.
    /// </summary>
    private int GetVipSweepCount()
    {
        int id = PlayerData.GetCountByCfgID("5600099");
        return id;
    }

    /// <summary>
    /// Shows or hides one reward slot; the slot's parent object is renamed to the item ID even when
    /// hidden, and OnShowWeaponClick later reads that name as a config ID.
    /// </summary>
    private void SetActiveImg(string imgname, UISprite usp, int qname, UISprite qsp)
    {

        Transform parentTr = usp.transform.parent;
        parentTr.name = imgname;
        if (string.IsNullOrEmpty(imgname) || imgname == "0")
        {
            parentTr.gameObject.SetActive(false);
        }
        else
        {
            usp.spriteName = imgname;
            // IDs of five or more characters that start with "4200" use the fixed "framepis"
            // frame, and all others use "frame" plus the grade, e.g. grade 3 gives "frame3".
            if (imgname.Length >= 5 && imgname.Substring(0, 4) == "4200") {
                qsp.spriteName = "framepis";
            } else {
                qsp.spriteName = "frame" + qname;
            }
       
            parentTr.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Shows num star objects and sets the difficulty sprites from mh.LockCount; a num outside 1 to
    /// 3 only hides the stars and leaves m_starCount and the buttons as they were.
    /// </summary>
    public void SetStarCount(MapHardConfigItem mh, int num = 0)
    {
        foreach (var obj in StarObjs)
        {
            obj.SetActive(false);
        }
        // LockCount 1, 2 and any other value each select a fixed set of sprite names and local
        // positions for the two difficulty markers and the star graphic.
        if (num > 0 && num <= 3)
        {
            m_starCount = num;
            int i = 0;
            if (mh.LockCount == 1)
            {
                Sprite2.spriteName = "1_0010";
                Sprite2.transform.localPosition = new Vector3(-133f, -338.0444f, 0f);
                Sprite3.spriteName = "1_0010";
                Sprite3.transform.localPosition = new Vector3(5f, -338.0444f, 0f);
                Star.spriteName = "1_0024_4";
                Star.transform.localPosition = new Vector3(-191.5195f, -121.4261f, 0f);
            }
            else if (mh.LockCount == 2)
            {
                Sprite2.spriteName = "1_0003";
                Sprite2.transform.localPosition = new Vector3(-133f, -361.6647f, 0f);
                Sprite3.spriteName = "1_0010";
                Sprite3.transform.localPosition = new Vector3(5f, -338.0444f, 0f);
                Star.spriteName = "1_0024_5";
                Star.transform.localPosition = new Vector3(-167.2072f, -118.5f, 0f);
            }
            else
            {
                Sprite2.spriteName = "1_0003";
                Sprite2.transform.localPosition = new Vector3(-133f, -361.6647f, 0f);
                Sprite3.spriteName = "1_0003";
                Sprite3.transform.localPosition = new Vector3(5f, -361.6647f, 0f);
                Star.spriteName = "1_0009";
                Star.transform.localPosition = new Vector3(-131.9863f, -118.5f, 0f);
            }
            Sprite2.MakePixelPerfect();
            Sprite3.MakePixelPerfect();
            Star.MakePixelPerfect();
            // Hard needs at least one star and LockCount 2 or more, and very hard needs two stars
            // and LockCount 3 or more; e.g. num 2 with LockCount 3 unlocks both, while num 1 with
            // LockCount 3 unlocks only hard.
            if (m_starCount > 0 && mh.LockCount >= 2)
            {
                HardBtn.SetActive(true);
                LockImgH.SetActive(false);
            }
            // This branch only shows a button; a button hidden before stays hidden when the
            // condition fails.
            if (m_starCount > 1 && mh.LockCount >= 3)
            {
                VeryHardBtn.SetActive(true);
                LockImgVH.SetActive(false);
            }
            // Turns on the first num star objects in array order, then stops.
            foreach (var obj in StarObjs)
            {
                if (i < num)
                {
                    obj.SetActive(true);
                    i++;
                }
                else
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Refreshes bag props before a single sweep so the ticket count checked in OnSaodangClick2 is
    /// current; a second click during the wait is ignored.
    /// </summary>
    IEnumerator CheckBagProp()
    {
        if (isQingqiu)
        {
            yield break;
        }

        isQingqiu = true;
        // The flag is cleared before OnSaodangClick2 runs, so the sweep itself is not guarded by
        // it.
        yield return StartCoroutine(PlayerData.WaitGetBagProps());
        isQingqiu = false;
        OnSaodangClick2();
    }

    /// <summary>
    /// Entry point for the single-sweep button; the real checks run after the bag refresh finishes.
    /// </summary>
    internal void OnSaodangClick()
    {
        StartCoroutine(CheckBagProp());
    }

    /// <summary>
    /// Checks, in this order, that the stage is within the reached level, attempts remain, player
    /// level is at least 7, the button is not greyed and energy covers the cost; the first failure
    /// shows a message or the energy purchase UI and stops.
    /// </summary>
    void OnSaodangClick2()
    {
        var gui = AppRoot.GetInstance<GameUIManager>();
        // The stage counts as reached when M_gkId does not exceed the stored current level; the
        // empty branch lets reached stages continue.
        if (M_gkId <= LocalStoreData.SLevel.CurLevel)
        {

        }
        else
        {
            gui.ShowWord(" " + LocalizationManager.Instance.GATData.Get("MapPassUI.cs_0") + " ");
            return;
        }
        
        if (m_mhci.PassCount - mapNodeUI.attCount <= 0)
        {
            gui.ShowWord(" " + LocalizationManager.Instance.GATData.Get("MapPassUI.cs_1") + " ");
            return;
        }
        if (PlayerData.Lv < 7)
        {
            gui.ShowWord(" " + LocalizationManager.Instance.GATData.Get("MapPassUI.cs_2") + " ");
            return;
        }
        if (Spr_saodangOne.Greyed)
        {
            gui.ShowWord(" " + LocalizationManager.Instance.GATData.Get("MapPassUI.cs_3") + " ");
            return;
        }
        // Lacking energy opens the purchase flow as a coroutine instead of showing a message.
        if (m_mhci.Energy > PlayerData.RoleData.energy)
        {
            StartCoroutine(gui.TryShowBuyEnergyUI());
            return;
        }

        // With no 5600099 props, the player is asked to pay 2 ingots; CheckSweep handles the
        // confirm and Cancel does nothing.
        int jiansao = GetVipSweepCount();
        if (jiansao == 0)
        {
            GameUIManager guiManager = AppRoot.GetInstance<GameUIManager>();
            guiManager.ShowRestartUI("", new Action(CheckSweep), new Action(Cancel), "掃討券の枚数が足りません。[FF0000]2[-]元宝を消費してこの掃討を実行しますか？");
            return;
        }
        else
        {
            DoSweep();
        }
    }

    void Cancel()
    {

    }

    /// <summary>
    /// Confirmation handler: sweeps if the player has at least 2 ingots, otherwise opens the ingot
    /// purchase UI.
    /// </summary>
    void CheckSweep()
    {
        if (PlayerData.Ingot >= 2)
        {
            DoSweep();
        }
        else
        {
            AppRoot.GetInstance<GameUIManager>().ShowBuyGold2();
        }
    }

    /// <summary>
    /// Builds the numeric map ID for difficulty 1 and starts the sweep request.
    /// </summary>
    private void DoSweep()
    {
        string o = m_mhci.ID;
        // The first four characters are replaced by the first three plus "1", so ID "10053"
        // becomes "10051"; IDs shorter than four characters make Substring throw, and a
        // non-numeric result makes Convert.ToInt32 throw.
        string p = m_mhci.ID.Substring(0, 4);
        string z = o.Replace(p, m_mhci.ID.Substring(0, 3) + 1.ToString());   //本地扫荡数据

        int listPassId = Convert.ToInt32(z);
        StartCoroutine(AttackLevelRequire(listPassId));
    }

    void OnYesBtnClick()
    {
        
    }
    /// <summary>
    /// 普通攻击按钮
    /// </summary>
    internal void OnAttClick()
    {
        var gui = AppRoot.GetInstance<GameUIManager>();
        if (PlayerData.Lv < m_mhci.LimitLv)
        {
            gui.ShowWord(" " + LocalizationManager.Instance.GATData.Get("MapPassUI.cs_12") + " " + m_mhci.LimitLv + " " + LocalizationManager.Instance.GATData.Get("MapPassUI.cs_13") + " ");
            return;
        }
        if (m_mhci.PassCount - mapNodeUI.attCount <= 0)
        {
            gui.ShowWord(" " + LocalizationManager.Instance.GATData.Get("MapPassUI.cs_14") + " ");
            return;
        }
        if (m_mhci.Energy > PlayerData.RoleData.energy)
        {
            StartCoroutine(gui.TryShowBuyEnergyUI());
            return;
        }  

        string contorllerName = "Game_MapS1";
        gameObject.SetActive(false);
        GameUIManager guiManager = AppRoot.GetInstance<GameUIManager>();
        guiManager.ShowTeamUI(m_mhci, contorllerName, false, GetHeros, M_gkId);
        AppRoot.GetInstance<BattleManager>().CurMapStar = m_starCount;

        OnClose();
    }

    /// <summary>
    /// Team filter for the attack: keeps only entries that are heroes and not the player.
    /// </summary>
    bool GetHeros(GameData.RedHeroData arg)
    {
        if (arg.IsPlayer)
        {
            return false;
        }
        if (!arg.IsHero)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Opens a tip for a clicked reward slot; a slot named "item" is skipped, and any other name is
    /// taken as a prop config ID that picks the equipment tip or the prop tip by PropType.
    /// </summary>
    internal void OnShowWeaponClick(GameObject obj)
    {
        if (obj.name != "item")
        {
            GameData.ModelPropData a = new GameData.ModelPropData(obj.name, 1, 1);
            var conf = ConfigManager.GetConfig<PropConfigItem>(obj.name);
            if (conf.PropType == (int)GoodsConfigData.GoodsType.Equip)
            {
                AppRoot.GetInstance<GameUIManager>().ShowEquipTip(a, null);
            }
            else
            {
                AppRoot.GetInstance<GameUIManager>().ShowPropTip(a, null, null, false, "");
            }        
        }
    }

    /// <summary>
    /// Refreshes hero data, then posts a single sweep for map cid with the selected difficulty; the
    /// reward reaches OnBattleRewardRes.
    /// </summary>
    IEnumerator AttackLevelRequire(int cid)
    {
        yield return StartCoroutine(PlayerData.WaitGetHero());
        NetworkManager net = AppRoot.GetInstance<NetworkManager>();

        // The battle result is always 1 and the hero list holds one fixed general ID.
        var _con = new BattleConsume()
        {
            result =1,
            heros = new List<int>()
        };
        //目前默认有一个红色野猪
        _con.heros.Add(4999000);

        // attCount rises before the request completes, so the label update in OnBattleRewardRes
        // already includes this sweep.
        LastSaodangId = cid;
        mapNodeUI.attCount++;
        yield return StartCoroutine(net.SweepBattlePost(cid, m_wantAttLevel, _con, OnBattleRewardRes));
    }

    /// <summary>
    /// Applies a single-sweep result: charges its cost, shows rewards and level-up, and updates
    /// attack counters and labels.
    /// </summary>
    void OnBattleRewardRes(SerData.BattleRewardRes obj)
    {
        // A sweep_b_index of -1 means no bag prop was used, so 2 ingots are charged locally and
        // the remaining count shown is 0.
        if (obj.sweep_b_index == -1)
        {
            PlayerCost cost = new PlayerCost()
            {
                Ingot = 2
            };
            PlayerData.Cost(cost);
            var tip = string.Format(LocalizationManager.GetCommonWord("SweepSuccess"), 0);
            AppRoot.GetInstance<GameUIManager>().ShowWord(tip);
        }
        else
        {
            // The count is read before the prop is removed, so scnum - 1 is the count left after
            // this sweep, e.g. 4 held shows 3.
            int scnum = PlayerData.GetCountByBindex(obj.sweep_b_index);
            var tip = string.Format(LocalizationManager.GetCommonWord("SweepSuccess"), scnum - 1);
            AppRoot.GetInstance<GameUIManager>().ShowWord(tip);

            PlayerData.DelPropByBindex(obj.sweep_b_index, 1);
        }


        // Adds 1 to CacheData counter 10 for each sweep; the batch path does the same once per
        // sweep.
        CacheData cacheData = AppRoot.GetInstance<CacheData>();
        cacheData.Num_add(10, 1);


        BattleManager battle = AppRoot.GetInstance<BattleManager>();
        RewardOldData rewardData =
            battle.DealResultValueInPVE(obj, true, m_mhci.Energy, true);
        
        AppRoot.GetInstance<GameUIManager>().
            ShowMultyAtkRewardPanel(obj, rewardData, obj.exp, this);

        this.gameObject.SetActive(false);
        var redPointManager = AppRoot.GetInstance<RedPointManager>();
        redPointManager.OnMapNodeSaodang(LastSaodangId.ToString(), true);


        // A level-up shows its UI and destroys the panel, yet the code below still runs and writes
        // to the labels.
        if (obj.roleUpgradeAwards != null)
        {
            var gui = AppRoot.GetInstance<GameUIManager>();
            gui.ShowLevelUpUI(PlayerData.RoleData, obj.roleUpgradeAwards, null, true);
            OnClose();
        }

        CacheData cd = AppRoot.GetInstance<CacheData>();
        // The selected map's attack info for this ID must already exist, since ++ on a missing
        // dictionary key throws.
        cd.MapData[cd.SelectMapName].atkInfos[LastSaodangId.ToString()]++;
        PlayerData.SweepCount++;  //次数加1

        // Refreshes attempts and the 5600099 count after the sweep, e.g. PassCount 5 with attCount
        // now 3 shows "2/5".
        AttCountLab.text = (m_mhci.PassCount - mapNodeUI.attCount) + "/" + m_mhci.PassCount.ToString();

        SaodangCount.text = GetVipSweepCount().ToString();
    }
    /// <summary>
    /// 攻击选择按钮
    /// </summary>
    internal void OnOperationSelect(UICheckbox sender)
    {
        // Only a checkbox turning on acts; the names "nomal", "hard" and "veryhard" map to
        // difficulties 1 to 3 and other names are ignored.
        if (sender.isChecked)
        {
            string name = sender.name; 
            switch (name)
            {
                case "nomal":
                    SelectLevel(1);
                    break;
                case "hard":
                    SelectLevel(2);
                    break;
                case "veryhard":
                    SelectLevel(3);
                    break;
            }
        }
    }

    /// <summary>
    /// 选择扫荡等级
    /// </summary>
    /// <param name="index"></param>
    private void SelectLevel(int index)
    {
        // Sweep buttons are set up first, comparing m_starCount with index - 1.
        SetSaoDangActive(index - 1);
        // The fourth character of the ID becomes the difficulty digit, e.g. "10051" with index 3
        // becomes "10053".
        string o = m_mhci.ID;
        string p = m_mhci.ID.Substring(0, 4);
        string z = o.Replace(p, m_mhci.ID.Substring(0, 3) + index);

        // m_mhci now holds the new difficulty's config, so later cost, pass-count and ID reads use
        // it.
        m_mhci = ConfigManager.GetConfig<MapHardConfigItem>(z);
        m_wantAttLevel = index;
        AttLv.text = m_mhci.AttLv;
        foreach (var level in Levels)
        {
            level.SetActive(false);
        }
        // Levels needs at least three entries, one marker per difficulty.
        Levels[index - 1].SetActive(true);

        // Icons and gold are refreshed for the new difficulty, but frames use the grades computed
        // in SetMapPassData.
        SetActiveImg(m_mhci.ItemIcon1, ItemIds[0], m_quality1, ItemFrames[0]);
        SetActiveImg(m_mhci.ItemIcon2, ItemIds[1], m_quality2, ItemFrames[1]);
        SetActiveImg(m_mhci.ItemIcon3, ItemIds[2], m_quality3, ItemFrames[2]);
        SetActiveImg(m_mhci.ItemIcon4, ItemIds[3], m_quality4, ItemFrames[3]);
        SetActiveImg(m_mhci.ItemIcon5, ItemIds[4], m_quality5, ItemFrames[4]);

        GoldLab.text = m_mhci.Gold;
    }

    /// <summary>
    /// Sets the state of the sweep buttons for a 0-based difficulty; sweeping is enabled only when
    /// the stage has more stars than level.
    /// </summary>
    private void SetSaoDangActive(int level)
    {
        // E.g. m_starCount 2 enables sweeps on normal (0) and hard (1) but not on very hard (2).
        if (m_starCount > level)
        {
            // Below player level 7 both sweep buttons are hidden and the lock sprite is shown.
            if (PlayerData.Lv < 7)
            {
                Spr_saodangOne.gameObject.SetActive(false);
                Spr_vipBtn.gameObject.SetActive(false);
                LockBtnImg.SetActive(true);
                LockBtnImg.GetComponent<UISprite>().spriteName = "1_0001_1";

                Lable.gameObject.SetActive(true);
                SaodangLab.gameObject.SetActive(true);
                SaodangCount.gameObject.SetActive(true);
            }
            else
            {
                // A stage past the reached level greys the single sweep; OnSaodangClick2 reads
                // Greyed and refuses.
                if (M_gkId <= LocalStoreData.SLevel.CurLevel)
                {
                    Spr_saodangOne.Greyed = false;
                }
                else
                {
                    Spr_saodangOne.Greyed = true;
                }


                Spr_saodangOne.gameObject.SetActive(true);

                VipDataConfigItem vdc = ConfigManager.GetConfig<VipDataConfigItem>(PlayerData.VipLevel);
                Spr_vipBtn.gameObject.SetActive(true);
                // The ten-sweep button is enabled only when the VIP config allows it and the
                // player is at least level 23.
                if (vdc != null && vdc.TenSaodang_oneClick == 1 && PlayerData.Lv>=23)
                {
                    Spr_vipBtn.Greyed = false;
                }
                else
                {
                    Spr_vipBtn.Greyed = true;
                }

                LockBtnImg.SetActive(false);
                SaodangLab.gameObject.SetActive(true);
                SaodangCount.gameObject.SetActive(true);
            }
        }
        else
        {
            // Without enough stars, level 7+ players see both buttons greyed; lower levels see the
            // lock.
            if (PlayerData.Lv >= 7)
            {
                Lable.gameObject.SetActive(false);
                Spr_saodangOne.Greyed = true;
                Spr_saodangOne.gameObject.SetActive(true);

                Spr_vipBtn.Greyed = true;
                Spr_vipBtn.gameObject.SetActive(true);

                LockBtnImg.SetActive(false);
            }
            else
            {
                Spr_saodangOne.gameObject.SetActive(false);
                Spr_vipBtn.gameObject.SetActive(false);
                Lable.gameObject.SetActive(true);
                LockBtnImg.SetActive(true);
                LockBtnImg.GetComponent<UISprite>().spriteName = "1_0001_1";
            }
            SaodangLab.gameObject.SetActive(true);
            SaodangCount.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Closes the panel through the base class, hides the background mask and destroys the object,
    /// so nothing may touch the panel afterwards.
    /// </summary>
    void OnClose()
    {
        base.OnClose();
        Gui.HideBgMask();
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Stores the stage number that the sweep checks compare with LocalStoreData.SLevel.CurLevel.
    /// </summary>
    public void Show(int gkId)
    {
        M_gkId = gkId;
    }

    /// <summary>
    /// Runs a batch of up to ten sweeps, capped by energy, remaining attempts and the VIP setting,
    /// and asks for ingots when 5600099 props are short.
    /// </summary>
    public void OnClickVipBtn(GameObject sender)
    {

        // This check uses RoleData.level, while the greying in SetSaoDangActive uses
        // PlayerData.Lv.
        if (PlayerData.RoleData.level < 23)
        {
            AppRoot.GetInstance<GameUIManager>().ShowWord("掃討１０回機能はレベル23になると開放");
            return;
        }

        // When greyed, a greyed single sweep shows one message; otherwise a fixed VIP message is
        // shown if any VIP config enables ten sweeps.
        if (Spr_vipBtn.Greyed)
        {
            if (Spr_saodangOne.Greyed)
            {
                AppRoot.GetInstance<GameUIManager>().ShowWord(" " + LocalizationManager.Instance.GATData.Get("MapPassUI.cs_17") + " ");
            }
            else
            {
                var item = ConfigManager.GetConfigs<VipDataConfig>();
                if (item != null)
                {
                    foreach (var config in item.Datas)
                    {
                        if (config.TenSaodang_oneClick == 1)
                        {
                            AppRoot.GetInstance<GameUIManager>().ShowWord("掃討10回機能はVIP5になると開放します");
                            break;
                        }
                    }
                }
            }
            return;
        }

        // Same difficulty-1 ID rewrite as DoSweep; the ID is stored in Last_lid for OneKey.
        string o = m_mhci.ID;
        string p = m_mhci.ID.Substring(0, 4);
        string z = o.Replace(p, m_mhci.ID.Substring(0, 3) + 1.ToString());   //本地扫荡数据
        int listPassId = Convert.ToInt32(z);
        Last_lid = listPassId;

        // The energy and pass counts below come from this difficulty-1 config, not from m_mhci.
        MapHardConfigItem map = ConfigManager.GetConfig<MapHardConfigItem>(listPassId);
        if (map != null)
        {
            VipDataConfigItem vdc = ConfigManager.GetConfig<VipDataConfigItem>(PlayerData.VipLevel);
            if (vdc != null && vdc.TenSaodang_oneClick == 1)
            {

                // Sweeps affordable by energy, capped at 10: e.g. energy 75 with cost 6 gives 12,
                // cut to 10.
                int canSaoDangCount = Mathf.FloorToInt((float)PlayerData.RoleData.energy / map.Energy);
                if (canSaoDangCount > 10)
                {
                    canSaoDangCount = 10;
                }
                //可以扫荡的次数
                int leftCanSaodangCount = map.PassCount - mapNodeUI.attCount;

                // No remaining attempts stops with a message before any energy or ingot checks.
                if (leftCanSaodangCount <= 0)
                {
                    AppRoot.GetInstance<GameUIManager>().ShowWord(" " + LocalizationManager.Instance.GATData.Get("MapPassUI.cs_22") + " ");
                    return;
                }
                if (PlayerData.RoleData.energy < map.Energy)
                {
                    StartCoroutine(AppRoot.GetInstance<GameUIManager>().TryShowBuyEnergyUI());
                    return;
                }                    
                // Then capped by remaining attempts: with 4 left, the 10 above becomes 4.
                if (canSaoDangCount >= leftCanSaodangCount)
                {
                    canSaoDangCount = leftCanSaodangCount;
                }

                // Counts how many of the sweeps the 5600099 props can cover; none held means every
                // sweep needs ingots.
                GameData.BagPropData onePropByCfgID = PlayerData.GetOnePropByCfgID("5600099");

                int ten_jiansaoquan = 0;
                // E.g. 4 sweeps with 1 prop held leaves 3 to pay, and holding 4 or more leaves 0.
                if (onePropByCfgID == null)
                {
                    ten_jiansaoquan = canSaoDangCount;
                }
                else if (canSaoDangCount > onePropByCfgID.Count)
                {
                    ten_jiansaoquan = canSaoDangCount - onePropByCfgID.Count;
                }

                // Any shortfall opens a confirmation priced at 2 ingots per sweep, e.g. 3 short
                // shows 6; OneKey handles the confirm.
                if (ten_jiansaoquan > 0)
                {
                    Last_tenCount = ten_jiansaoquan;
                    GameUIManager guiManager = AppRoot.GetInstance<GameUIManager>();
                    // The prompt mentions ingots only, and the count already saved in
                    // Last_tenCount is what OneKey checks.
                    guiManager.ShowRestartUI("", OneKey, Cancel2, "掃討券の枚数が足りません。[FF0000]" + (2 * ten_jiansaoquan) + "[-]元宝を消費してこの掃討を実行しますか？");
                    return;
                }
                else
                {
                    StartCoroutine(Ten_saodang(listPassId));
                }
            }
            else
            {
                VipDataConfig vipcs = ConfigManager.GetConfigs<VipDataConfig>();
                if (vipcs != null)
                {
                    foreach (var config in vipcs.Datas)
                    {
                        if (config.TenSaodang_oneClick == 1)
                        {
                            AppRoot.GetInstance<GameUIManager>().ShowWord("VIP" + config.ID + " " + LocalizationManager.Instance.GATData.Get("MapPassUI.cs_26") + 10 + LocalizationManager.Instance.GATData.Get("MapPassUI.cs_27") + " ");
                            break;
                        }
                    }
                }
            }
        }

    }

    /// <summary>
    /// Confirmation handler for the batch: needs 2 ingots per uncovered sweep, else opens the ingot
    /// purchase UI.
    /// </summary>
    void OneKey()
    {
        if (PlayerData.Ingot < Last_tenCount * 2)
        {
            AppRoot.GetInstance<GameUIManager>().ShowBuyGold2();
            return;
        }
        // Last_lid stays 0 until OnClickVipBtn sets it, so the sweep starts only after that.
        if (Last_lid != 0)
        {
            StartCoroutine(Ten_saodang(Last_lid));
        }

    }

    void Cancel2()
    {

    }

    /// <summary>
    /// Refreshes bag and heroes, then posts the batch sweep; a second start while one runs is
    /// ignored.
    /// </summary>
    IEnumerator Ten_saodang(int cid)
    {
        if (isQingqiu)
        {
            yield break;
        }
        isQingqiu = true;
        yield return StartCoroutine(PlayerData.WaitGetBagProps());
        yield return StartCoroutine(PlayerData.WaitGetHero());
        NetworkManager net = AppRoot.GetInstance<NetworkManager>();

        var _con = new BattleConsume()
        {
            result = 1,
            heros = new List<int>()
        };
        //目前默认有一个红色野猪
        _con.heros.Add(4999000);

        LastSaodangId = cid;

        // Bag index of the 5600099 prop, or -1 when none is held.
        int bIndex = -1;

        GameData.BagPropData saodangquan = PlayerData.GetOnePropByCfgID(5600099);
        if (saodangquan != null)
        {
            bIndex = saodangquan.Index;
        }
		// Sends the map, difficulty, fixed battle data and prop index; the response reaches
		// OnSweepBattleTenRes.
		yield return StartCoroutine(net.SweepBattleTen(OnSweepBattleTenRes, 
                                               cid, m_wantAttLevel, _con,
                                               bIndex,
                                               1));
        // Cleared only after the request coroutine returns, which allows the next sweep.
        isQingqiu = false;
    }

    /// <summary>
    /// Applies a batch result: adds items, updates heroes, counters, props, energy and gold, then
    /// shows the summary and closes.
    /// </summary>
    private void OnSweepBattleTenRes(SweepBattleTenRes obj)
    {
        // Nothing at all is applied unless both rwd_data and item_infos are present.
        if (obj.rwd_data != null && obj.rwd_data.item_infos != null)
        {
            // Each entry in item_infos counts as one sweep, so its count c sets the energy change,
            // attempts and counters.
            int c = obj.rwd_data.item_infos.Count;
            for (int n = 0; n < c; n++)
            {
                int oo = obj.rwd_data.item_infos[n].items.Count;
                for (int i = 0; i < oo; i++)
                {
                    PlayerData.AddProp(obj.rwd_data.item_infos[n].items[i]);
                }
            }

            if (m_mhci != null)
            {
                var rpm = AppRoot.GetInstance<RedPointManager>();
                // The red point manager is told energy dropped by the cost times the sweeps, e.g.
                // 6 × 4 = 24.
                rpm.OnEnergyChange(-(m_mhci.Energy * c));
            }

            // Battle data for the same fixed general at the player's level, passed to the summary
            // panel.
            SerData.SerRedHeroData redhero = new SerData.SerRedHeroData()
            {
                general_id = 4999000,
                level = PlayerData.RoleData.level
            };

            GameData.RedHeroBattleData fieldpvp = new GameData.RedHeroBattleData(redhero);

            // Heroes returned by the server replace local data only when the player already has
            // that hero.
            if (obj.generals != null)
            {
                foreach (var g in obj.generals)
                {
                    //战胜返回的数据奖励英雄，也要更新
                    var h = PlayerData.GetRedHero(g.general_id);
                    if (h != null)
                    {
                        PlayerData.ChangeHero(h, new GameData.RedHeroBattleData(g));
                    }
                }
            }

            int clen = obj.rwd_data.item_infos.Count;
            // Adds the batch size to the shared counter and to the cached attack info for this ID,
            // which must exist.
            mapNodeUI.attCount += clen;
            CacheData cd = AppRoot.GetInstance<CacheData>();
            cd.MapData[cd.SelectMapName].atkInfos[LastSaodangId.ToString()] += clen;
            // j_count props with config ID 5600099 are removed from the first matching bag entry.
            if (obj.j_count > 0)
            {
                GameData.BagPropData saodangquan = PlayerData.GetOnePropByCfgID("5600099");
                if (saodangquan != null)
                {
                    PlayerData.DelPropByBindex(saodangquan.Index, obj.j_count);
                }
            }
            
            CacheData cachedata = AppRoot.GetInstance<CacheData>();
            var redPointmanager = AppRoot.GetInstance<RedPointManager>();
            // One counter increment per sweep; only the last red point call passes true, e.g. clen
            // 3 gives false, false, true.
            for (int i = 1; i <= clen; i++)
            {
                cachedata.Num_add(10, 1);

                if (i == clen)
                {
                    redPointmanager.OnMapNodeSaodang(LastSaodangId.ToString(), true);
                }
                else
                {
                    redPointmanager.OnMapNodeSaodang(LastSaodangId.ToString(), false);
                }
            }            

            PlayerData.SweepCount += clen;  //次数加1

            if (obj.roleUpgradeAwards != null)
            {
                PlayerData.LevelUp(obj.roleUpgradeAwards);
            }

            // Gold bond and energy are taken straight from the server values, not computed
            // locally.
            PlayerData.RoleData.gold_bond = obj.goldb2;
            PlayerData.RoleData.energy = obj.energy;
            //投石问路,籍口玩家的消费,为了弹出奖励
            PlayerCost temppc = new PlayerCost()
            {
                Gold = -obj.rwd_data.gold * clen
            };
            PlayerData.Cost(temppc);

            // Shows the batch summary, then destroys the panel.
            var gui = AppRoot.GetInstance<GameUIManager>();
            gui.ShowSweepBattleTen(obj, fieldpvp);
            OnClose();
        }

    }

}
