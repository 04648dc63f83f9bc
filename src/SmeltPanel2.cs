/*
 * Runs a panel where the player spends bag items to raise a hero's weapon level through
 * experience. Show sets up the hero, builds the per-level experience table and starts InitData,
 * which waits for game and bag data before InitItems sorts the equipment and experience items and
 * ShuaxinItems lays them out sixteen per page. OnClickAdd and OnCkickMinus change the shared
 * DictTemp selection (bag index to count) and m_tempExp, and preview the result on the labels and
 * bar. OnClickSmelt, or the VIP one-key path, sends the request, and OnHeroWeaponUpgradeRes
 * applies the result and rebuilds the list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameData;
using SerData;

public class SmeltPanel2 : PopUIPanel
{
    /// <summary>
    /// Duration in seconds of each bar animation in Move, Move1 and Huadongtiao; each loop ends
    /// once elapsed time reaches it.
    /// </summary>
    private const float Totle = 0.5f;

    public UISprite Spr_yuanbao;
    public UILabel Lab_yuanbao;

    public GameObject M_texiao;
    public UILabel Lab_wuqiName;
    public UILabel Lab_exp1;
    public UILabel Lab_exp2;
    public UISprite Spr_exp;
    public UILabel Lab_num;
    public SmeltItem[] M_smeltItems;
    public UITexture Spr_wuqi;
    public UILabel Lab_canUpLV;
    public UISprite HeroIcon;
    public UISprite HeroFrame;
    public UILabel WeaponLv;
    public GameObject Effict;
    public GameObject Trs;

    /// <summary>
    /// Experience needed to finish each weapon level, indexed by level, from 3*L^2 + 30*L + 96;
    /// Show fills it.
    /// </summary>
    private List<int> m_listJingyan = new List<int>();
    /// <summary>
    /// Stat values at the current weapon level, written by ShowWeaponState; ShowAddState subtracts
    /// them to get the "+" deltas.
    /// </summary>
    private List<float> m_list = new List<float>();

    private GameData.RedHeroData m_date;
    public GameData.RedHeroData Data
    {
        get { return m_date; }
        private set
        {
            m_date = value;
            Debug.Log("setData");
        }
    }

    /// <summary>
    /// Same hero passed to Show; the result handler and the preview use it to redraw stats.
    /// </summary>
    private GameData.RedHeroData m_herodata;

    /// <summary>
    /// Level gain shown by the last preview; ShowAddState spawns a new effect only when the preview
    /// rises above it.
    /// </summary>
    private int m_tmp;
    private bool m_boolUp = false;

    void WeaponMove()
    {
        // Moves the image between y=30 and y=-10 over 1.5 s; Show repeats this every 1.5 s, so the
        // image bobs without pause.
        TweenPosition.Begin(Spr_wuqi.gameObject, 1.5f, m_boolUp ? new Vector3(206, 30, -5) : new Vector3(206, -10, -5));
        m_boolUp = !m_boolUp;
    }

    private void Ami()
    {
        Effict.SetActive(false);
    }

    /// <summary>
    /// True when the VIP level allows one-click smelting; CheckDictTemp and SetLabYuanbao read it.
    /// </summary>
    private bool isCanVip;
    public void Show(RedHeroData rhd = null)
    {
        // One-click is refused when the VIP config for the player's level is missing or its
        // Smelt_oneClick is 0.
        isCanVip = true;
        if (Spr_vipBtn != null)
        {
            VipDataConfigItem vci = ConfigManager.GetConfig<VipDataConfigItem>(PlayerData.VipLevel);
            if (vci == null || vci.Smelt_oneClick == 0)
            {
                Spr_vipBtn.Greyed = true;
                isCanVip = false;
            }
        }
        // With no hero the portrait is cleared and the method returns before SetLabYuanbao, so the
        // ingot label keeps its old value.
        if (rhd == null)
        {
            Lab_wuqiName.text = string.Empty;
            HeroIcon.spriteName = "frame1";
            HeroFrame.spriteName = "frame1";
            Spr_wuqi.enabled = false;
            return;
        }
        else
        {
            // The copy of the Effict template is kept only in a local variable, so each Show call
            // adds another instance under Trs.
            GameObject go = UnityEngine.Object.Instantiate(Effict) as GameObject;
            go.transform.parent = Trs.transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = new Vector3(206.6201f, -2.053467f, 0);

            m_herodata = rhd;

            ShowWeaponState(rhd);

            // Worked values: level 0 needs 96, level 1 needs 129, level 2 needs 168. maxLevel+1
            // entries let callers index up to maxLevel.
            m_listJingyan = new List<int>();
            for (int i = 0; i < PlayerData.maxLevel + 1; i++)
            {
                var huoqujingyan = (int)(3 * Mathf.Pow(i, 2) + 30 * i + 96);
                m_listJingyan.Add(huoqujingyan);
            }

            HeroIcon.spriteName = rhd.Icon + PlayerData.CheckShenjiang(rhd.BattleData.GeneralID);
            HeroFrame.spriteName = "frame" + rhd.BattleData.Quality;
            Data = rhd;

            // Loads the weapon texture named after GeneralID; MakePixelPerfect then sizes the
            // widget to that texture.
            var imageweapon = Resources.Load("WeaponImage/" + Data.BattleData.GeneralID);
            Spr_wuqi.mainTexture = imageweapon as Texture2D;
            Spr_wuqi.MakePixelPerfect();
            // The coroutine fills the item grid later, once the game is ready and bag props are
            // loaded; the label setup below runs now.
            StartCoroutine(InitData());
            ModelConfigItem config = ConfigManager.GetConfig<ModelConfigItem>(Data.BattleData.GeneralID);
            Lab_wuqiName.text = config.HeName;

            // ShuaxinInfo sets m_tempExp back to 0, so preview experience from an earlier hero is
            // dropped.
            ShuaxinInfo();

            // Cancelling first keeps repeated Show calls from stacking several WeaponMove
            // schedules.
            CancelInvoke("WeaponMove");
            InvokeRepeating("WeaponMove", 1.0f, 1.5f);
            CheckDictTemp();
        }

        SetLabYuanbao();
    }

    /// <summary>
    /// Shows stored experience against the current level's need and sets the fill from the two
    /// label texts; for example, level 2 with 84 experience gives 84/168 = 0.5. It also clears the
    /// level-gain label and m_tempExp.
    /// </summary>
    private void ShuaxinInfo()
    {
        var zongjingyan = (int)(3 * Mathf.Pow(Data.BattleData.WeaponLevel, 2) + 30 * Data.BattleData.WeaponLevel + 96);
        TssSdtInt jingyandangqian = Data.BattleData.WeaponExp;
        Lab_exp1.text = jingyandangqian.ToString();
        Lab_exp2.text = zongjingyan.ToString();
        Spr_exp.fillAmount = float.Parse(Lab_exp1.text)/float.Parse(Lab_exp2.text);
        Lab_canUpLV.text = string.Empty;
        m_tempExp = 0;
    }

    /// <summary>
    /// Polls once per frame until GameManager.GameReady, then waits for the bag-props coroutine
    /// before filling the grid.
    /// </summary>
    IEnumerator InitData()
    {
        while (!GameManager.GameReady)
        {
            yield return 1;
        }
        yield return StartCoroutine(PlayerData.WaitGetBagProps());
        InitItems();
    }

    private int m_page1;
    private int m_page2;
    private int m_tempExp;
    /// <summary>
    /// m_page1 goes back to 1 no matter which page1 is passed; page1 only chooses the page drawn
    /// when it is within range.
    /// </summary>
    private void InitItems(int page1 = 1)
    {
        if (DictTemp == null)
        {
            DictTemp = new Dictionary<int, int>();
        }
        if (BagpropdataListsort == null)
        {
            BagpropdataListsort = new List<BagPropData>();
        }
        // Clearing first keeps repeated calls from adding items twice.
        BagpropdataListsort.Clear();

        m_page1 = 1;
        m_page2 = 0;
        foreach (BagPropData bag in PlayerData.GetBagProps())
        {
            if (bag.PropType == EmPropType.Equipment || bag.PropType == EmPropType.EquipExp)
            {
                BagpropdataListsort.Add(bag);
            }
        }

        // Sorts equipment before EquipExp items: equipment by config Level then numeric ID,
        // experience items by numeric ID. After Reverse the experience items come first (highest
        // ID first), then equipment from highest level down. Example: [exp, L10, L20] sorts to
        // [L10, L20, exp] and reverses to [exp, L20, L10]. Each ID must parse as an int.
        BagpropdataListsort.Sort((x1, x2) =>
            {
                if (x1.PropType == EmPropType.EquipExp && x2.PropType == EmPropType.EquipExp)
                {
                    int x = int.Parse(x1.Cfg.ID);
                    return x.CompareTo(int.Parse(x2.Cfg.ID));
                }
                if (x1.PropType == EmPropType.EquipExp)
                {     
                    return 1;
                }
                if (x2.PropType == EmPropType.EquipExp)
                {
                    return -1;
                }
                else
                {
                    int tempCount = x1.Cfg.Level.CompareTo(x2.Cfg.Level);

                    if (tempCount == 0)
                        return int.Parse(x1.Cfg.ID).CompareTo(int.Parse(x2.Cfg.ID));
                    return tempCount;
                }
            });

        BagpropdataListsort.Reverse();

        // Both fields now refer to one list object, so clearing either clears the other.
        BagpropdataList = BagpropdataListsort;

        // Sixteen items per page, rounded up: 17 items give 2 pages; an empty list gives 0, which
        // becomes 1.
        m_page2 = (int)Mathf.CeilToInt(BagpropdataList.Count / 16.0f);
        m_page2 = m_page2 == 0 ? 1 : m_page2;
        if (page1 > m_page2)
        {
            ShuaxinItems(m_page1);
        }
        else
        {
            ShuaxinItems(page1);
        }
    }

    //神器炼熔 饰品的装备界面
    public Dictionary<int, int> DictTemp;
    public List<GameData.BagPropData> BagpropdataListsort;
    public List<BagPropData> BagpropdataList;
    /// <summary>
    /// Clears all sixteen slots, then walks the whole list and places items at positions
    /// (page-1)*16 to page*16-1 into slot position minus (page-1)*16; on page 2, item 20 goes to
    /// slot 4. Counts come from DictTemp by bag index, so selections stay across pages.
    /// M_smeltItems needs at least sixteen entries.
    /// </summary>
    private void ShuaxinItems(int page)
    {
        int count = 0;
        int start = 0;
        for (var i = start; i <= 15; i++)
        {
            M_smeltItems[i].Init();
        }

        foreach (BagPropData bag in BagpropdataList)
        {
            if (count > (page - 1) * 16 - 1)
            {
                int index = count - (page - 1) * 16;
                if (index <= 15)
                {
                    if (DictTemp.ContainsKey(bag.Index))
                    {
                        M_smeltItems[index].Show(bag, DictTemp[bag.Index]);  
                    }
                    else
                    {
                        M_smeltItems[index].Show(bag, 0); 
                    }
                }
            }
            count++;
        }
        // The label uses m_page1, not the page argument.
        Lab_num.text = m_page1 + "/" + m_page2;
    }

    //熔炉按钮
    public void OnClickSmelt(GameObject sender)
    {
        // With nothing selected, only a localized message appears. Otherwise DictTemp becomes two
        // comma lists built in one enumeration, so the i-th index matches the i-th count: {12:2,
        // 30:1} gives "12,30" and "2,1". The final 0 marks a normal smelt, where the one-key path
        // passes 1.
        if ((DictTemp == null) || (DictTemp.Count ==0))
        {
            GameUIManager gm = AppRoot.GetInstance<GameUIManager>();
            gm.ShowWord(string.Empty + LocalizationManager.Instance.GATData.Get("SmeltPanel2.cs_0") + string.Empty);
        }
        else
        {
            //这个是你要提交的东西
            string batchindex = string.Empty;
            string isl = string.Empty;

            foreach (var pair in DictTemp)
            {
                if (batchindex == string.Empty)
                {
                    batchindex = batchindex + pair.Key;
                    isl = isl + pair.Value;
                }
                else
                {
                    batchindex = batchindex + "," + pair.Key;
                    isl = isl + "," + pair.Value;
                }
            }

            NetworkManager net = AppRoot.GetInstance<NetworkManager>();
            StartCoroutine(net.HeroWeaponUpgrade(OnHeroWeaponUpgradeRes, Data.BattleData.GeneralID.ToString(), batchindex, isl, 0));
        }
    }

    /// <summary>
    /// Handles replies to both the normal and the one-key request. Charges the ingots in op_goldb2
    /// and switches the effect off and on to restart it. Replaces the hero's battle data when the
    /// reply has a general.
    /// </summary>
    void OnHeroWeaponUpgradeRes(SerData.HeroRes obj)
    {
        PlayerCost cost = new PlayerCost();
        {
            cost.Ingot = obj.op_goldb2;
        }
        PlayerData.Cost(cost);

        M_texiao.SetActive(false);
        M_texiao.SetActive(true);

        var taskmanager = AppRoot.GetInstance<TaskManager>();
        if (!taskmanager.isequipSmelt)
        {
            taskmanager.m_equipSmeltCount++;
        }

        if (obj.general != null)
        {
            PlayerData.ChangeHero(Data, new GameData.RedHeroBattleData(obj.general));
        }

        // Deletes the consumed props with the counts in DictTemp, skipping indices no longer in
        // the bag; this must run before DictTemp is cleared.
        foreach (var pair in DictTemp)
        {
            var bag = PlayerData.GetPropByIndex(pair.Key);
            if (bag != null)
            {
                PlayerData.DelPropByBindex(pair.Key, pair.Value);
            }
        }

        DictTemp.Clear();
        BagpropdataList.Clear();
        BagpropdataListsort.Clear();
        foreach (BagPropData bag in PlayerData.GetBagProps())
        {
            if (bag.PropType == EmPropType.Equipment || bag.PropType == EmPropType.EquipExp)
            {
                BagpropdataListsort.Add(bag);
            }
        }

        // Same order as in InitItems, except that equipment ties are broken by RealID instead of
        // config ID.
        BagpropdataListsort.Sort((x1, x2) =>
        {
            if (x1.PropType == EmPropType.EquipExp && x2.PropType == EmPropType.EquipExp)
            {
                return int.Parse(x1.Cfg.ID).CompareTo(int.Parse(x2.Cfg.ID));
            }
            if (x1.PropType == EmPropType.EquipExp)
            {
                return 1;
            }
            if (x2.PropType == EmPropType.EquipExp)
            {
                return -1;
            }
            if (x1.Cfg.Level > x2.Cfg.Level)
            {
                return 1;
            }
            if (x2.Cfg.Level > x1.Cfg.Level)
            {
                return -1;
            }
            
            return int.Parse(x1.RealID).CompareTo(int.Parse(x2.RealID));
        });
        BagpropdataListsort.Reverse();

        // If the current page no longer exists, page 1 is drawn; m_page1 itself is not changed
        // here.
        m_page2 = (int)Mathf.CeilToInt(BagpropdataList.Count / 16.0f);
        m_page2 = m_page2 == 0 ? 1 : m_page2;
        ShuaxinItems(m_page1 > m_page2 ? 1 : m_page1);

        // Redraws experience from the updated data; ShowAddState with no level gain clears the
        // preview deltas.
        ShuaxinInfo();

        ShowAddState(m_herodata);

        ShowWeaponState(m_herodata);

        var gm = AppRoot.GetInstance<GameUIManager>();

        gm.ShowWord(string.Empty + LocalizationManager.Instance.GATData.Get("SmeltPanel2.cs_1") + string.Empty, new Vector3(215, 120, -400), new Vector3(215, 140, -400), Color.green);

        // With DictTemp now empty, the smelt button greys and the one-key button follows isCanVip.
        CheckDictTemp();
        SetLabYuanbao();
    }


    //翻页按钮
    public void OnClickFanye(GameObject sender)
    {
        if (sender.name == "btn_left")
        {
            if (m_page1 > 1)
            {
                m_page1 -= 1;
                ShuaxinItems(m_page1);
            }
        }
        else if (sender.name == "btn_right")
        {
            if (m_page1 < m_page2)
            {
                m_page1 += 1;
                ShuaxinItems(m_page1);
            }
        }
    }

    //这个是点击 + 加号之后（对神器进行添加）
    public void OnClickAdd(SmeltItem si)
    {
        // The six-entry cap applies only when adding a new bag index; raising a count on an
        // existing entry is still allowed.
        if (!DictTemp.ContainsKey(si.Bindex))
        {
            if (DictTemp.Count >= 6)
            {
                GameUIManager gm = AppRoot.GetInstance<GameUIManager>();
                gm.ShowWord(string.Empty + LocalizationManager.Instance.GATData.Get("SmeltPanel2.cs_2") + "6" + LocalizationManager.Instance.GATData.Get("SmeltPanel2.cs_3") + string.Empty);
                return;
            }
        }
        // M_count2 is the amount the slot has, so a slot cannot be picked beyond it.
        if (si.M_count1 >= si.M_count2)
        {
            return;
        }

        // The weapon level cannot pass the hero's level.
        if (Data.BattleData.WeaponLevel >= Data.BattleData.Level)
        {
            //提示装备等级已达上限
            Gui.ShowWord(string.Empty + LocalizationManager.Instance.GATData.Get("SmeltPanel2.cs_4") + string.Empty, Color.red);
            return;
        }
        // Adds up the experience for the levels the weapon can still gain. Weapon level 1 on a
        // level-3 hero gives 129 + 168 = 297. Once stored plus pending experience reaches that, no
        // more items are accepted.
        int levelduoshaojie = Data.BattleData.Level - Data.BattleData.WeaponLevel;

        int zuigaojinyangdengji = 0;
        for (int i = 0; i < levelduoshaojie; i++)
        {
            zuigaojinyangdengji += m_listJingyan[Data.BattleData.WeaponLevel + i];
        }

        int jingyandanqian = (int)Data.BattleData.WeaponExp;
        int dengji = (int)Data.BattleData.WeaponLevel;
        if (jingyandanqian + m_tempExp >= zuigaojinyangdengji)
        {
            GameUIManager gm = AppRoot.GetInstance<GameUIManager>();
            gm.ShowWord(string.Empty + LocalizationManager.Instance.GATData.Get("SmeltPanel2.cs_5") + string.Empty, transform.position + new Vector3(0, 0, -100), new Vector3(0, 20, -100) + transform.position, Color.green);
            return;
        }

        PropConfigItem ppi = ConfigManager.GetConfig<PropConfigItem>(si.Id);

        // Level/10 is integer division, so levels 0–9 give 1+5+5 = 11 and level 25 gives 9+15+5 =
        // 29. The two listed IDs replace this with fixed amounts.
        int num = (int)(Mathf.Pow(1 + ppi.Level / 10, 2) + 5 * (1 + ppi.Level / 10) + 5);
        if (ppi.ID == "5500080")
        {
            num = 10000;
        }

        if (ppi.ID == "5500081")
        {
            num = 2000;
        }

        GameUIManager gm0 = AppRoot.GetInstance<GameUIManager>();
        gm0.ShowWord("+" + num, new Vector3(215, 120, -400), new Vector3(215, 140, -400), Color.green);
        //轩辕剑,天尉剑经验不累计，始终是固定经验

        float duqujingyan = 3 * Mathf.Pow(dengji, 2) + 30 * dengji + 96;

        // Walks the level thresholds from the current level. totledengjishu counts thresholds the
        // new total passes, shengjijishu counts those already passed before this item, and jin is
        // what is left past the last one. Example: level 0, stored 50, pending 0, item 60 gives
        // total 110, which passes 96 (jin 14) but not 96+129. The target is 1 - 0 + 14/129 ≈ 1.11.
        // Passing needs strictly more, so hitting a threshold exactly does not count.
        float huadongtiao = 0;
        float jin = 0;

        //升了几级
        int shengjijishu = 0;
        //当前总数值
        int totledengjishu = 0;
        float totlejingyanta = jingyandanqian + m_tempExp + num;
        float tot = 0;

        //宝石道具增加ta所需要的的经验
        for (int i = dengji; i < PlayerData.maxLevel; i++)
        {
            tot += m_listJingyan[i];
            //是否满足在该等级升级所需的总经验
            if (totlejingyanta > tot)
            {
                //是否满足在ta的起始等级升级所需的总经验
                if (jingyandanqian + m_tempExp > tot)
                {
                    shengjijishu++;
                }
                jin = totlejingyanta - tot;
                totledengjishu++;
            }
            else
            {
                if (totledengjishu == 0)
                {
                    huadongtiao = totlejingyanta / m_listJingyan[i];
                }
                else
                {
                    huadongtiao = totledengjishu - shengjijishu + jin / m_listJingyan[i];
                }
                break;
            }
        }

        float zongjindu = float.Parse(Lab_exp2.text);
        float nowjindu = float.Parse(Lab_exp1.text);

        // Values above 1 in the target wrap inside Huadongtiao, so the bar sweeps through full
        // into the next level.
        StartCoroutine(Huadongtiao(nowjindu / zongjindu, huadongtiao));

        // Previews the level gain, the stats at the weapon level plus that gain, and the need of
        // the level reached; in the example, exp2 shows 129.
        if (totledengjishu > 0)
        {
            Lab_canUpLV.text = totledengjishu.ToString();
            ShowAddState(m_herodata, totledengjishu);
            Lab_exp2.text = m_listJingyan[dengji + totledengjishu].ToString();
        }

        // Shows experience inside the level reached: the total minus the needs of the levels
        // passed, so 110 - 96 = 14.
        if (Lab_canUpLV.text != string.Empty)
        {
            int zongshuzi = int.Parse(Lab_canUpLV.text);
            if (zongshuzi > 0)
            {
                float zongdengjishu = 0;
                for (int i = dengji; i < dengji + zongshuzi; i++)
                {
                    zongdengjishu += m_listJingyan[i];
                }
                Lab_exp1.text =  ((int)(totlejingyanta - zongdengjishu)).ToString();

                
            }
            else
            {
                Lab_exp1.text = ((int)totlejingyanta).ToString();
            }
        }
        else
        {
            Lab_exp1.text = ((int)totlejingyanta).ToString();
        }

        // Every branch below adds num to m_tempExp once. On a weapon with several levels left, the
        // loop reaches dengji+i equal to Level-1 at its last pass at the latest. The branches
        // differ only in which localized debug line is logged.
        if (jingyandanqian + m_tempExp + num < duqujingyan)
        {
            Debug.Log(string.Empty + LocalizationManager.Instance.GATData.Get("SmeltPanel2.cs_6") + string.Empty);
            m_tempExp += num;
        }
        else
        {
            //浪费的等级
            if (levelduoshaojie == 1)
            {
                Debug.Log(string.Empty + LocalizationManager.Instance.GATData.Get("SmeltPanel2.cs_7") + string.Empty);
                m_tempExp += num;
            }
            else
            {
                for (int i = 1; i < levelduoshaojie; i++)
                {
                    if ((jingyandanqian + m_tempExp + num) < (duqujingyan + (3 * Mathf.Pow(dengji + i, 2) + 30 * dengji + 96)))
                    {
                        m_tempExp += num;
                        Debug.Log(string.Empty + LocalizationManager.Instance.GATData.Get("SmeltPanel2.cs_8") + string.Empty);
                        break;
                    }
                    if (dengji + i == Data.BattleData.Level - 1)
                    {
                        Debug.Log(string.Empty + LocalizationManager.Instance.GATData.Get("SmeltPanel2.cs_9") + string.Empty);
                        m_tempExp += num;
                        break;
                    }
                    else
                    {
                        duqujingyan += 3 * Mathf.Pow(dengji + i, 2) + 30 * dengji + 96;
                    }
                }
            }
        }


        // DictTemp keeps the slot's running total for its bag index, replacing any earlier value
        // instead of adding to it.
        si.M_count1 += 1;
        si.Lab_num.text = si.M_count1 + "/" + si.M_count2;
        si.Spr_tip.gameObject.SetActive(true);	
        si.Eff.SetActive(true);

        int tempIndex = si.Bindex;
        if (!DictTemp.ContainsKey(tempIndex))
        {
            DictTemp.Add(tempIndex, si.M_count1);
        }
        else
        {
            DictTemp[tempIndex] = si.M_count1;
        }

        CheckDictTemp();
    }

    /// <summary>
    /// With a selection the smelt button is active and one-key is greyed. With none, smelt is
    /// greyed and one-key follows isCanVip. Both sprites are used without a null check here.
    /// </summary>
    private void CheckDictTemp()
    {
        if ((DictTemp == null) || (DictTemp.Count == 0))
        {
            Spr_smeltBtn.Greyed = true;
            if (isCanVip)
            {
                Spr_vipBtn.Greyed = false;
            }
            else
            {
                Spr_vipBtn.Greyed = true;
            }
        }
        else
        {
            Spr_smeltBtn.Greyed = false;
            Spr_vipBtn.Greyed = true;
        }
    }

    //小方块的减号（在道具装备中进行操作）
    public void OnCkickMinus(GameObject sender)
    {
        // The SmeltItem sits two levels above the minus button in the hierarchy. Nothing changes
        // except the button state when the count is already 0.
        SmeltItem si = sender.transform.parent.parent.GetComponent<SmeltItem>();
        if (si.M_count1 > 0)
        {
            si.M_count1 -= 1;
            PropConfigItem ppi = ConfigManager.GetConfig<PropConfigItem>(si.Id);

            int num = (int)(Mathf.Pow(1 + ppi.Level / 10, 2) + 5 * (1 + ppi.Level / 10) + 5);
            if (ppi.ID == "5500080")
            {
                num = 10000;
            }
            if (ppi.ID == "5500081")
            {
                num = 2000;
            }
            //英雄的当前经验值与当前等级
            int jingyandanqian = (int)Data.BattleData.WeaponExp;
            int dengji = (int)Data.BattleData.WeaponLevel;
            //现在需要进行升级的级数
            int shangshengdejishu = 0;

            // jisuan is the total before removing the item and jianmian the total after. The loop
            // counts the thresholds that both totals pass, meaning levels still gained after
            // removal. Example: level 0, stored 50, pending 60, item 60 gives 110 against 50, and
            // only 110 passes 96, so the result is 0.
            float jianmian = jingyandanqian + m_tempExp - num;
            float jisuan = jingyandanqian + m_tempExp;
            float totlejingyan = 0;
            for (int i = dengji; i < PlayerData.maxLevel; i++)
            {
                totlejingyan += m_listJingyan[i];
                if (jisuan > totlejingyan)
                {
                    if (jianmian > totlejingyan)
                    {
                        shangshengdejishu++;
                    }
                }
                else
                {
                    break;
                }
            }

            // Updates the preview only while one is shown. With a gain of 0, ShowAddState clears
            // the deltas and exp2 goes back to the current level's need, 96 in the example.
            if (Lab_canUpLV.text != string.Empty)
            {
                Lab_canUpLV.text = shangshengdejishu.ToString();
                ShowAddState(m_herodata, shangshengdejishu);

                
                Lab_exp2.text = m_listJingyan[dengji + shangshengdejishu].ToString();
            }

            //正在进行升级的大盒子的text
            float Textzongshu = float.Parse(Lab_exp2.text);
            //现有经验的大盒子的text
            float Textxianyou = float.Parse(Lab_exp1.text);

            //差事扣除金钱的差值----哪里减去经验，哪里动画反过来做

            float chazhi = 0.0f;
            // If the removal exceeds the shown experience, Move1 drains the bar while Move refills
            // from full to the spot in the earlier level. Both start in the same frame and both
            // write fillAmount. Example: shown 14, item 60, textzongshu1 96 gives (96-46)/96 ≈
            // 0.52. Otherwise Move just slides down within the level.
            if ((chazhi = Textxianyou - num) < 0)
            {
                int textzongshu1 = (dengji + shangshengdejishu - 1 < 0) ? m_listJingyan[dengji] : m_listJingyan[dengji + shangshengdejishu - 1];
                float earlyzhi = num - Textxianyou;
                float yushu = textzongshu1 - earlyzhi;

                float chazhi2 = yushu / textzongshu1;

                StartCoroutine(Move1(Textxianyou / Textzongshu));
                Spr_exp.fillAmount = 1;
                //这是变回去的
                StartCoroutine(Move(1, chazhi2));
            }
            else
            {
                float chazhi1 = chazhi / Textzongshu;
                StartCoroutine(Move(Textxianyou / Textzongshu, chazhi1));
            }
            
            // Same calculation as in OnClickAdd, on the reduced total: 50 in the example.
            if (Lab_canUpLV.text != string.Empty)
            {
                int zongshuzi = int.Parse(Lab_canUpLV.text);
                if (zongshuzi > 0)
                {
                    float zongdengjishu = 0;
                    for (int i = dengji; i < dengji + zongshuzi; i++)
                    {
                        zongdengjishu += m_listJingyan[i];
                    }
                    Lab_exp1.text = ((int)(jianmian - zongdengjishu)).ToString();
                }
                else
                {
                    Lab_exp1.text = ((int)(jianmian)).ToString();
                }
            }
            else
            {
                Lab_exp1.text = ((int)(jianmian)).ToString();
            }
            

            m_tempExp -= num;
            int shengyushengjishu = Data.BattleData.Level - Data.BattleData.WeaponLevel;
            var duqujingyan = (int)(3 * Mathf.Pow((int)Data.BattleData.WeaponLevel, 2) + 30 * (int)Data.BattleData.WeaponLevel + 96);
            int shenjisheng = 0;
            for (int i = 0; i < shengyushengjishu; i++)
            {
                 if ((int)(jingyandanqian + m_tempExp + num) >= duqujingyan)
                 {
                     shenjisheng++;
                     var huoqujingyan = (int)(3 * Mathf.Pow((int)Data.BattleData.WeaponLevel + shenjisheng, 2) + 30 * (int)Data.BattleData.WeaponLevel + 96);
                     duqujingyan += huoqujingyan;
                 }
                 else
                 {
                     break;
                 }
            }

            // At zero the slot shows only what it has, its marker and effect are hidden, and its
            // DictTemp entry is removed, which can re-enable one-key.
            if (si.M_count1 == 0)
            {
                si.Lab_num.text = si.M_count2.ToString();
                si.Spr_tip.gameObject.SetActive(false);
                si.Eff.SetActive(false);
                if (DictTemp.ContainsKey(si.Bindex))
                {
                    DictTemp.Remove(si.Bindex);
                }
            }
            else
            {
                si.Lab_num.text = si.M_count1 + "/" + si.M_count2;
                if (DictTemp.ContainsKey(si.Bindex))
                {
                    DictTemp[si.Bindex] = si.M_count1;
                }
            }
        }

        CheckDictTemp();
    }


    /// <summary>
    /// Mathf.Lerp clamps t, so with speed 2 the bar reaches ed after Totle/2 = 0.25 s and stays
    /// there until Totle. Speed is 3 only when st exceeds ed by more than 70.
    /// </summary>
    IEnumerator Move(float st,float ed)
    {
        float time = 0;
        int speed = (st-ed) > 70 ? 3 : 2;
        while (true)
        {
            time += Time.deltaTime;
            if (time >= Totle)
                break;
            float cur = Mathf.Lerp(st, ed, time * speed / Totle);
            if (cur <= 0)
            {
                cur = 0;
            }
            Spr_exp.fillAmount = cur;

            yield return 1;
        }
        
    }

    /// <summary>
    /// For st of 0 or more, the clamped Lerp never goes below 0. When it reaches 0, 1 - (0 - 0) =
    /// 1, so the bar shows full from then on.
    /// </summary>
    IEnumerator Move1(float st)
    {
        float time = 0;
        int speed = (st - 0.0f) >= 70 ? 3 : 2;
        while (true)
        {
            time += Time.deltaTime;
            if (time >= Totle)
                break;
            float cur = Mathf.Lerp(st, 0.0f, time * speed / Totle);
            if (cur <= 0)
            {
                cur = 1 - (cur - Mathf.Floor(cur));
            }
            Spr_exp.fillAmount = cur;

            yield return 1;
        }
    }

    /// <summary>
    /// When the target is below the start, 1 is added so the bar moves forward through full. Values
    /// of 1 or more lose their whole part, so a sweep from 0.52 to 1.11 ends at 0.11.
    /// </summary>
    IEnumerator Huadongtiao(float st, float ed)
    {
        int speed =  (st-ed) > 70 ? 3 : 2;
        float time = 0;
        if (st > ed)
        {
            ed++;
        }
        while (true)
        {
            time += Time.deltaTime;
            if (time >= Totle)
                break;
            float cur = Mathf.Lerp(st, ed, time * speed/ Totle);
            if (cur >= 1)
            {
                cur -= (int)cur;
                
            }
            Spr_exp.fillAmount = cur;

            yield return 1;
        }
    }

    /// <summary>
    /// Passes this panel so the hero list can call back into it.
    /// </summary>
    public void BrtOnClickHeroList()
    {
        GameUIManager ge = AppRoot.GetInstance<GameUIManager>();
        ge.ShowHeroListSmithy(this);
    }

    /// <summary>
    /// Parallel arrays for the stat rows: icon, row object and value text per row.
    /// </summary>
    public UISprite[] State;
    public GameObject[] Control;
    public UILabel[] Text;

    /// <summary>
    /// Each stat is the model's base value times the level config's factor. If the current level
    /// has no config, the next level's config is used, every value shows "0", and the weapon counts
    /// as maxed. Nonzero stats fill rows in order. Each one is written to its row and all rows
    /// after it, so later stats overwrite the rows below. Control is indexed by the running count,
    /// so nonzero stats cannot exceed its length.
    /// </summary>
    private void ShowWeaponState(RedHeroData data)
    {
        #region  Ui界面设置

        Control[0].SetActive(false);
        Control[1].SetActive(false);
        Control[2].SetActive(false);
        Control[3].SetActive(false);

        bool ismax = false;
        TssSdtInt weaponlevel = data.BattleData.WeaponLevel;
        WeaponLv.text = "+" + weaponlevel;
        ModelConfigItem modelconfigitem = ConfigManager.GetConfig<ModelConfigItem>(data.BattleData.GeneralID);

        HeroEquipLevelConfigItem equieeledata = ConfigManager.GetConfig<HeroEquipLevelConfigItem>((int)weaponlevel);
        if (equieeledata == null)
        {
            equieeledata = ConfigManager.GetConfig<HeroEquipLevelConfigItem>((int)weaponlevel + 1);
            ismax = true;
        }

        List<float> m_date = new List<float>();
        float atk = modelconfigitem.HeAtk * equieeledata.Atk;
        float def = modelconfigitem.HeDef * equieeledata.Def;
        float hp = modelconfigitem.HeHp * equieeledata.HP;
        float crt = modelconfigitem.HeCrit * equieeledata.Crit;
        float hit = modelconfigitem.HeHit * equieeledata.Hit;
        float dge = modelconfigitem.HeDge * equieeledata.Dge;
        m_date.Add(atk);
        m_date.Add(def);
        m_date.Add(hp);
        m_date.Add(crt);
        m_date.Add(hit);
        m_date.Add(dge);

        // m_list and m_date now refer to one list, so the zeroing below also leaves m_list as six
        // zeros when maxed.
        m_list = m_date;

        int j = 0;
        string k = string.Empty;
        for (int i = 0; i < m_date.Count; i++)
        {
            if (m_date[i] != 0)
            {
                Control[j].SetActive(true);
                switch (i)
                {
                    case 0:
                        k = "Atk";
                        break;
                    case 1:
                        k = "Def";
                        break;
                    case 2:
                        k = "Hp";
                        break;
                    case 3:
                        k = "Crt";
                        break;
                    case 4:
                        k = "Hit";
                        break;
                    case 5:
                        k = "Dge";
                        break;
                }
                for (int n = j; n < 4; n++)
                {
                    State[n].gameObject.SetActive(true);
                    State[n].spriteName = k;
                    Text[n].text = ((int)m_date[i]).ToString();
                    if (ismax)
                    {
                        Text[n].text = "0";
                    }
                }
                j++;
            }
        }
        if (ismax)
        {
            m_date.Clear();
            atk = 0;
            def = 0;
            hp = 0;
            crt = 0;
            hit = 0;
            dge = 0;
            m_date.Add(atk);
            m_date.Add(def);
            m_date.Add(hp);
            m_date.Add(crt);
            m_date.Add(hit);
            m_date.Add(dge);
        }

        #endregion
    }


    int m_up = 0;
    bool m_isup = false;
    public UILabel[] AddText;

    /// <summary>
    /// a2 is the previewed level gain; 0 clears the deltas and m_tmp. Otherwise current stats are
    /// redrawn, which refreshes m_list, and config for level + a2 is read. If that config is
    /// missing, the method returns with the deltas blank. Each delta is new minus current; attack
    /// 100 now and 130 later shows "+30".
    /// </summary>
    void ShowAddState(RedHeroData herodata, int a2 = 0)
    {
        AddText[0].text = string.Empty;
        AddText[1].text = string.Empty;
        AddText[2].text = string.Empty;
        AddText[3].text = string.Empty;

        if (a2 == 0)
        {
            AddText[0].text = string.Empty;
            AddText[1].text = string.Empty;
            AddText[2].text = string.Empty;
            AddText[3].text = string.Empty;

            m_tmp = 0;
        }
        else
        {
            #region 升级后

            ShowWeaponState(herodata);

            int i = 0;

            TssSdtInt weaponlevel = herodata.BattleData.WeaponLevel;

            ModelConfigItem modelconfigitem1 = ConfigManager.GetConfig<ModelConfigItem>(herodata.BattleData.GeneralID);

            HeroEquipLevelConfigItem equieeledata1 = ConfigManager.GetConfig<HeroEquipLevelConfigItem>((int)weaponlevel + a2);

            if (equieeledata1 == null)
            {
                return;
            }

            List<float> m_date = new List<float>();
            float atk = modelconfigitem1.HeAtk * equieeledata1.Atk;
            float def = modelconfigitem1.HeDef * equieeledata1.Def;
            float hp = modelconfigitem1.HeHp * equieeledata1.HP;
            float crt = modelconfigitem1.HeCrit * equieeledata1.Crit;
            float hit = modelconfigitem1.HeHit * equieeledata1.Hit;
            float dge = modelconfigitem1.HeDge * equieeledata1.Dge;

            

            m_date.Add(atk);
            m_date.Add(def);
            m_date.Add(hp);
            m_date.Add(crt);
            m_date.Add(hit);
            m_date.Add(dge);
            //状态加值改变
            int j = 0;
            for (i = 0; i < m_date.Count; i++)
            {
                if (m_date[i] != 0)
                {

                    for (int n = j; n < 4; n++)
                    {
                        AddText[n].text = "+" + ((int)(m_date[i] - m_list[i])).ToString();
                    }
                    j++;
                }
            }
            // Lab_canUpLV must hold an integer here; callers set it before calling. The effect
            // copy is spawned only when the previewed gain grows.
            if (int.Parse(Lab_canUpLV.text) > m_tmp)
            {
                GameObject go = UnityEngine.Object.Instantiate(Effict) as GameObject;
                go.transform.parent = Trs.transform;
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = new Vector3(206.6201f, -2.053467f, 0);
                m_tmp = int.Parse(Lab_canUpLV.text);
            }
            else
            {
                m_tmp = int.Parse(Lab_canUpLV.text);
            }

            #endregion
        }
    }

    public void BrtClickClose()
    {
        // Brings back the main UI before closing this panel.
        GameUIManager.Show(EmMainUIBtnFuncType.MainUI);
        Close();
    }

    //==================================================
    //新加的判断重铸
    //打开后出现的面板
    public UISprite Spr_vipBtn;
    public UISprite Spr_smeltBtn;
    /// <summary>
    /// Works only with nothing selected. A greyed button means one-key is not allowed, so the first
    /// VIP config entry with Smelt_oneClick 1 supplies the ID in the message. Otherwise the one-key
    /// request is sent.
    /// </summary>
    public void OnClickVipBtn(GameObject sender)
    {
        if (Spr_vipBtn != null)
        {
            bool isCanOneKey = false;
            if ((DictTemp == null) || (DictTemp.Count == 0))
            {
                isCanOneKey = true;
            }
            else
            {
                return;
            }

            if (Spr_vipBtn.Greyed && isCanOneKey != false)
            {
                VipDataConfig vdc = ConfigManager.GetConfigs<VipDataConfig>();
                if (vdc != null)
                {
                    foreach(VipDataConfigItem col in vdc.Datas)
                    {
                        if (col.Smelt_oneClick == 1)
                        {
                            AppRoot.GetInstance<GameUIManager>().ShowWord("元宝で直接に神器をレベルアップする特権はVIP" + col.ID + "になると開放されます。");
                            break;
                        }
                    }
                }
            }
            else
            {
                OneKey();
            }
        }
    }

    private void OneKey()
    {
        StartCoroutine(WaitCompleteDailyTask(1));
    }

    private bool m_submitting;
    /// <summary>
    /// m_submitting blocks a second one-key request until the first network coroutine ends. The
    /// request sends empty index and count lists with the one-key flag.
    /// </summary>
    IEnumerator WaitCompleteDailyTask(int isOneKey)
    {
        if (m_submitting)
        {
            yield break;
        }
        m_submitting = true;

        NetworkManager net = AppRoot.GetInstance<NetworkManager>();
        yield return StartCoroutine(net.HeroWeaponUpgrade(OnHeroWeaponUpgradeRes, Data.BattleData.GeneralID.ToString(), string.Empty, string.Empty, isOneKey));

        m_submitting = false;
    }

    private void Cancel()
    {
        
    }

    /// <summary>
    /// Ingot cost is the experience still needed divided by 8, rounded down, with a minimum of 1:
    /// need 168 with 84 stored gives 10. Both labels must hold numbers. The cost is hidden when VIP
    /// does not allow one-key.
    /// </summary>
    private void SetLabYuanbao()
    {
        if (!isCanVip)
        {
            Lab_yuanbao.enabled = false;
            Spr_yuanbao.enabled = false;
            return;
        }
        int jinyan = Mathf.FloorToInt((float.Parse(Lab_exp2.text) - float.Parse(Lab_exp1.text))/8);
        if (jinyan < 1)
        {
            jinyan = 1;
        }
        Lab_yuanbao.text = jinyan.ToString();
    }
}
