/*
 * Builds the post-battle reward popup and drives its count-up, item-reveal and hero-exp
 * animations. Show fills the reward totals, item slots and level-up data from a server result.
 * PlayUIAnim then tweens the gold, food and exp labels and the role slider, and starts a coroutine
 * that fills the hero cards. Later clicks go through OnBtnClick: it shows any pending level-up
 * screen first and closes on the next click, and OnClose exits the battle or loads another level.
 * Show must run before the click handlers, because they read the battle, old data and level-up
 * data it stores.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using GameData;
using SerData;

using UnityEngine;

using Random = UnityEngine.Random;

public class BattleRewardPanel : PopUIPanel
{
    public VIPIcon M_VIPIcon;
    public UILabel Rwd;
    public UILabel Exp;
    public UILabel Food;
    public UILabel Gold;
    public UILabel Honor;
    public UILabel Lv;
    public UISlider RoleSlider;
    public UISprite Multiple;
    public UISprite Multiple2;
    /// <summary>
    /// Item slots indexed by the server item index; ShowItemsGet activates each slot's parent
    /// object, so this list needs at least as many entries as the reward item list.
    /// </summary>
    public List<PropUIData> Items = new List<PropUIData>();
    public UIGrid ItemGrid;
    public UILabel ItemDes;
    /// <summary>
    /// Hero cards filled in order by ShowHeroChange; skipped entries leave no gap here because that
    /// coroutine keeps its own card index.
    /// </summary>
    public List<BattleRewardHeroControl> Heros = new List<BattleRewardHeroControl>();
    public UIGrid HeroGrid;
    public GameObject bgImg;
    public GameObject textPanel;
    public GameObject heroPanel;
    public GameObject itemPanel;
    public GameObject BtnClick;
    public GameObject burningPanel;
    public BoxCollider burningColl;
    private bool isLockCollider;

    /// <summary>
    /// When true, item slots scale in from zero and the role slider tweens; when false, slots snap
    /// to full size and the slider is left alone.
    /// </summary>
    private bool m_ain = true;
    private bool time = true;
    internal void Awake()
    {
    }
    /// <summary>
    /// A pending level-up is shown first and then cleared by OnActiveLevelUp, so a win with a
    /// level-up needs two clicks: the first opens the level-up UI and the second closes the panel.
    /// </summary>
    internal void OnBtnClick(GameObject sender)
    {
        if (m_levelUpData == null)
        {
            OnClose();
        }
        else
        {
            OnActiveLevelUp();
        }
    }

    /// <summary>
    /// On a win, hides the normal reward panels and scales the burning panel in from zero over 0.5
    /// s. The battle is stored whether or not it was won.
    /// </summary>
    public void PlayBurningWinAnim(BattleField battle)
    {
        if (battle.IsWin)
        {
            burningPanel.SetActive(true);

            bgImg.SetActive(false);
            textPanel.SetActive(false);
            heroPanel.SetActive(false);
            itemPanel.SetActive(false);

            Hashtable ht = new Hashtable();
            ht.Add("scale", Vector3.zero);
            ht.Add("time", 0.5f);
            ht.Add("oncomplete", "OnBurningOver");
            ht.Add("oncompletetarget", gameObject);
            iTween.ScaleFrom(burningPanel, ht);
        }

        m_battle = battle;

    }

    /// <summary>
    /// Called by name by iTween when the burning scale-in ends; enabling the collider here means
    /// the panel takes clicks only after the animation.
    /// </summary>
    internal void OnBurningOver()
    {
        this.burningColl.enabled = true;
    }

    /// <summary>
    /// TextAnim reads AddGold, AddFood and AddExp, so callers must set those fields before calling
    /// this.
    /// </summary>
    public void PlayUIAnim(List<RedHeroBattleData> oldhero, List<SerRedHeroData> newhero, int addexp, IReward res)
    {
        m_oldhero = oldhero;
        m_newhero = newhero;

        TextAnim(m_oldhero, m_newhero);
        m_res = res;
    }

    BattleField m_battle;

    LevelUpData m_levelUpData;
    RewardOldData m_olddata;

    List<RedHeroBattleData> m_oldhero;
    List<SerRedHeroData> m_newhero;
    IReward m_res;

    NetworkManager m_net;

    /// <summary>
    /// Looks up the manager on first use and caches it in m_net.
    /// </summary>
    public NetworkManager Network
    {
        get
        {
            return m_net ?? (m_net = AppRoot.GetInstance<NetworkManager>());
        }
    }


    /// <summary>
    /// Items are shown before the win check, so a lost battle still lists any returned items, but
    /// it gets no totals, level-up data or hero updates.
    /// </summary>
    public void Show(bool iswin, BattleRewardRes res, BattleField battle, RewardOldData olddata, int lastCid)
    {
        m_battleRes = res;

        if (res != null)
        {
            ShowItemsGet(res.items, res.itemsCount);
        }

        var cache = new CacheData();
        // The icon shows only when the VIP config has a positive Per_addPvpRes, and it is passed
        // the Per_addExp value.
        if (M_VIPIcon != null)
        {
            VipDataConfigItem configVip = ConfigManager.GetConfig<VipDataConfigItem>(PlayerData.VipLevel);
            if (configVip != null&& configVip.Per_addPvpRes > 0)
            {
                M_VIPIcon.gameObject.SetActive(true);
                M_VIPIcon.Show(PlayerData.VipLevel, configVip.Per_addExp);
            }
		}
        Last_cid = lastCid;
        m_battle = battle;
        m_levelUpData = null;
        m_olddata = olddata;
        // The cast happens on every call, before the win check, although only the PVP case reads
        // it, so Consume must be a BattleConsume even for losses.
        BattleConsume consume = (BattleConsume)m_battle.Consume;

        if (!iswin)
        {
            return;
        }

        if (res != null)
        {
            // Stored for OnBtnClick; a non-null value makes the first click open the level-up
            // screen.
            m_levelUpData = res.roleUpgradeAwards;

            Honor.text = res.tokens.ToString();

            // PVP takes gold and food from the battle's consume record and leaves AddExp as it
            // was. Tutorials and normal PVE take gold, food and exp from the server result. Other
            // arg types set none of the three.
            switch (m_battle.Arg.ArgType)
            {
             case EmBattleArgType.PVP:
                    AddGold = consume.get_gold;
                    AddFood = consume.get_food;
                    break;
                case EmBattleArgType.Tutorials:
                // Only exp multiples of exactly 1.5, 2, 2.5 or 3 have a sprite; any other value
                // hides the icon. The drop-rate sprite name is built from the multiple, so a
                // multiple of 3 gives BattlerewardBurstRate3, and values of 1 or less hide it.
                case EmBattleArgType.PVENormal:
                    //此为顺风时大于1的倍数奖励
                    if (res.multiple_exp == 1.5)
                        Multiple.spriteName = "BattlerewardExp1"; 
                    else if (res.multiple_exp == 2)
                        Multiple.spriteName = "BattlerewardExp2";
                    else if (res.multiple_exp == 2.5)
                        Multiple.spriteName = "BattlerewardExp2.5";
                    else if (res.multiple_exp == 3)
                        Multiple.spriteName = "BattlerewardExp3";
                    else
                        Multiple.gameObject.SetActive(false);
                    //此为爆表掉落倍率
                    if (res.multiple >1)
                        Multiple2.spriteName = "BattlerewardBurstRate"+res.multiple;
                    else
                        Multiple2.gameObject.SetActive(false);


                    AddGold = res.gold;
                    AddFood = res.food;
                    AddExp = res.exp;
                    break;
            }

            // Runs after the Add fields are set, because TextAnim tweens to them. olddata must be
            // non-null on a win because its OldHeros list is read here.
            PlayUIAnim(olddata.OldHeros, res.generals, res.exp, res);

            // Writes each returned hero's new state into PlayerData; heroes with no local match
            // are skipped.
            if (res.generals != null)
            {
                foreach (var hero in res.generals)
                {
                    var redhero = PlayerData.GetRedHero(hero.general_id);
                    if (redhero != null)
                    {
                        PlayerData.ChangeHero(redhero, new RedHeroBattleData(hero));
                    }
                }
            }
        }
    }

    SerData.BattleRewardRes m_battleRes;

    /// <summary>
    /// Gold, food and exp labels each count up from 0 over one second. The named onupdate callbacks
    /// are invoked on this panel's gameObject.
    /// </summary>
    void TextAnim(List<RedHeroBattleData> oldHeros, List<SerRedHeroData> generals)
    {
        iTween.ValueTo(Gold.gameObject, iTween.Hash("from", 0, "to", AddGold, "time", 1, "onupdate", "LabNumChange1", "onupdatetarget", gameObject));
        iTween.ValueTo(Food.gameObject, iTween.Hash("from", 0, "to", AddFood, "time", 1, "onupdate", "LabNumChange2", "onupdatetarget", gameObject));
        iTween.ValueTo(Exp.gameObject, iTween.Hash("from", 0, "to", AddExp, "time", 1, "onupdate", "LabNumChange3", "onupdatetarget", gameObject));
        // The hero part runs only when both lists exist, so the special-reward Show, which passes
        // nulls, animates only the three labels.
        if (oldHeros != null && generals != null)
        {
            int n = 0;
            StartCoroutine(ShowHeroChange(oldHeros, generals, AddExp));
            // Finds the position of the first old hero with id 4999000. That position is then used
            // in both lists, so they must be in the same order.
            foreach (var item in oldHeros)
            {
                if (item.GeneralID == 4999000)
                {
                    break;
                }
                n++;
            }
            Lv.text = "" + PlayerData.RoleData.level;

            // When no such hero exists, n equals the list count, and the label keeps the bare role
            // level with no "Lv. " prefix.
            if (n >= oldHeros.Count || n >= generals.Count)
            {
                return;
            }

            RedHeroBattleData hero;

            if (oldHeros.Count > 0)
            {
                hero = oldHeros[n];
            }
            else
            {
                hero = new RedHeroBattleData(new SerData.SerRedHeroData());
            }

            if (generals.Count > 0)
            {
                SerRedHeroData data = generals[n];

                LevelConfigItem oldhero = ConfigManager.GetConfig<LevelConfigItem>(data.level);
                // Start fill is the old exp over the required exp of the new level. Example: old
                // Lv 5 with 300 exp, new level 6 needing 500, gives hp = 0.6.
                float hp = (float)hero.Exp / oldhero.Exp;
                Lv.text = "Lv. " + hero.Level;
                CurLv = hero.Level;
                Debug.Log("481LV" + CurLv);
                float lhp;
                if (hero.Level != data.level)
                {
                    var date = ConfigManager.GetConfig<LevelConfigItem>(data.level);
                    // Whole levels gained are added to the fraction. Continuing the example, 100
                    // exp at level 6 gives 100/500 + 1 = 1.2, so the slider tweens from 0.6 to
                    // 1.2.
                    lhp = (float)data.exp / date.Exp + (data.level - hero.Level);

                }
                else
                {
                    lhp = (float)data.exp / oldhero.Exp;
                }
                if (m_ain)
                {
                    iTween.ValueTo(RoleSlider.gameObject, iTween.Hash("from", hp, "to", lhp, "time", 1, "onupdate", "SlideChange", "onupdatetarget", gameObject));
                }
            }
        }
    }
    /// <summary>
    /// These three iTween onupdate targets write the tweened integer to the matching label.
    /// </summary>
    void LabNumChange1(int value)
    {
        Gold.text = value.ToString();
    }
    void LabNumChange2(int value)
    {
        Food.text = value.ToString();
    }
    void LabNumChange3(int value)
    {
        Exp.text = value.ToString();
    }
    void SlideChange(float value)
    {

        // Values of 1 or more mean levels were gained. With CurLv 5 and value 1.2, the label shows
        // "Lv. 6" and the slider is set to 0.2.
        if (value >= 1)
        {
            Lv.text = "Lv. " + (CurLv + (int)value);
            value = value - (int)value;
            Debug.Log("547LV" + CurLv);
        }
        RoleSlider.sliderValue = value;


    }




    /// <summary>
    /// Special rewards only set gold. Food and exp keep whatever values an earlier Show left in the
    /// fields, and no old data is kept, so no level-up screen can follow.
    /// </summary>
    public void Show(bool iswin, SpecialRewardRes res, BattleField battle)
    {
        m_battle = battle;

        m_levelUpData = null;
        m_olddata = null;

        if (iswin)
        {
            if (res != null)
            {
                AddGold = res.gold;
                Gold.text = res.gold.ToString();
            }

            PlayUIAnim(null, null, 0, res);
        }
    }

    PropUIData m_selldata;

    /// <summary>
    /// rightnow shows icons at once with no null check or animation. The default path skips null
    /// entries and animates each slot in. itemsCount must be at least as long as items in both
    /// paths.
    /// </summary>
    private void ShowItemsGet(List<SerBagPropData> items, List<int> itemsCount, bool rightnow = false)
    {
        if (rightnow)
        {
            if (items != null)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    SerBagPropData prop = items[i];
                    Items[i].transform.parent.gameObject.SetActive(true);
                    BagPropData d = new BagPropData(prop);
                    int count = itemsCount[i];

                    PropGridHelp.ShowIcon(Items[i], d, count, 1);
                }
            }
        }
        else
        {
            // A null or empty list shows the ItemDes label instead of slots.
            if (items != null && items.Count > 0)
            {

                int dataNum = items.Count;
                for (int i = 0; i < dataNum; i++)
                {
                    SerBagPropData prop = items[i];
                    // A null entry leaves its slot hidden; later items still use their own index,
                    // so gaps stay in place.
                    if (prop == null)
                    {
                        continue;
                    }
                    int count = itemsCount[i];

                    Items[i].transform.parent.gameObject.SetActive(true);
                    BagPropData d = new BagPropData(prop);

                    PropGridHelp.ShowIcon(Items[i], d, count, 1);

                    if (m_ain)
                    {
                        iTween.ScaleFrom(Items[i].transform.parent.gameObject, iTween.Hash("scale", Vector3.zero, "time", 1));
                    }
                    else
                    {
                        Items[i].transform.parent.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
                    }
                }
            }
            else
            {
                if (ItemDes != null)
                {
                    ItemDes.gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Passes this panel to the level-up UI and clears the data, so the next OnBtnClick closes
    /// instead. m_olddata must be set, which only the BattleRewardRes Show does.
    /// </summary>
    void OnActiveLevelUp()
    {
        var ui = AppRoot.GetInstance<GameUIManager>();

        ui.ShowLevelUpUI(m_olddata.OldRole, m_levelUpData, this, false);

        m_levelUpData = null;
    }

    /// <summary>
    /// Pairs generals and old heros by the same index. It skips the hero with id 4999000, stops
    /// once the old list runs out, and fills cards in order.
    /// </summary>
    IEnumerator ShowHeroChange(List<RedHeroBattleData> oldHeros, List<SerRedHeroData> generals, int exp)
    {
        int index = 0;
        if (generals != null && oldHeros != null)
        {
            for (int i = 0; i < generals.Count; i++)
            {
                if (generals[i].general_id == 4999000)
                {
                    continue;
                }

                if (i >= oldHeros.Count)
                {
                    break;
                }

                // A zero-length wait before each hero, so the cards are filled over successive
                // frames rather than all at once.
                yield return new WaitForSeconds(0f);

                SerRedHeroData data = generals[i];

                RedHeroBattleData oldhero = oldHeros[i];

                Heros[index].gameObject.SetActive(true);

                // For a PVE battle the map config gives the exp; otherwise the passed exp is used.
                PVEBattleArg pveArg = m_battle.Arg as PVEBattleArg;

                // In PVE, each card shows the exp from the map config for pveArg.ChildID instead
                // of the passed total.
                int heroExp = exp;
                if (pveArg != null)
                {
                    MapHardConfigItem cfg = ConfigManager.GetConfig<MapHardConfigItem>(pveArg.ChildID);
                    heroExp = cfg.Exp;
                }

                Heros[index].SetData(oldhero, new RedHeroBattleData(data), heroExp);

                index++;
            }
            // Runs once after every card has been activated, so the grid lays out only the shown
            // cards.
            HeroGrid.Reposition();
        }
    }

    /// <summary>
    /// Sets the town UI to open and the level to return to, then closes; OnGetsSkill below does the
    /// same for the hero UI.
    /// </summary>
    void OnGetSoldiers()
    {
        TownControl.Arg = EmMainUIBtnFuncType.BuildCampUI;
        m_battle.Arg.BackLevel = "Game_Town2";
        Close();
    }

    void OnGetsSkill()
    {
        TownControl.Arg = EmMainUIBtnFuncType.HeroUI;
        m_battle.Arg.BackLevel = "Game_Town2";
        Close();
    }

    /// <summary>
    /// Built on the first click and then shared by all panels; it maps button names btn1 to btn6 to
    /// indexes 0 to 5.
    /// </summary>
    private static Dictionary<string, int> funcBtnIndices;
    internal void OnFuncBtnClick(GameObject sender)
    {
        Debug.Log("OnFuncBtnClick");
        string name = sender.name;
        if (name != null)
        {
            Dictionary<string, int> dictionary;
            if ((dictionary = BattleRewardPanel.funcBtnIndices) == null)
            {
                dictionary = (BattleRewardPanel.funcBtnIndices =
                    new Dictionary<string, int>(6)
                    {
                        {
                            "btn1",
                            0
                        },
                        {
                            "btn2",
                            1
                        },
                        {
                            "btn3",
                            2
                        },
                        {
                            "btn4",
                            3
                        },
                        {
                            "btn5",
                            4
                        },
                        {
                            "btn6",
                            5
                        }
                    });
            }
            int num;
            if (dictionary.TryGetValue(name, out num))
            {
                // Only btn1 and btn3 choose a town UI; the other names change nothing here.
                // Unknown names fall through to the return-level step.
                switch (num)
                {
                    case 0:
                        TownControl.Arg = EmMainUIBtnFuncType.BuildCampUI;
                        break;
                    case 1:

                        break;
                    case 2:
                        TownControl.Arg = EmMainUIBtnFuncType.StrenthUI;
                        break;
                    case 3:
                        break;
                    case 4:
                        break;
                    case 5:
                        break;
                }
            }
        }
        // With a battle, this only sets where the battle returns to and does not close the panel;
        // without one, it loads Game_Precious directly.
        if (m_battle!=null)
        {
            m_battle.Arg.BackLevel = "Game_Town2";
        }
        else {
            GameManager.LoadLevel("Game_Precious");
        }
    }
    /// <summary>
    /// Returns early while isLockCollider is set. With a live battle, it exits the battle, clears
    /// the reference and runs the base close; otherwise it only loads Game_Precious.
    /// </summary>
    protected override void OnClose()
    {
        if (isLockCollider)
        {
            return;
        }

        if (m_battle)
        {
            m_battle.BattleExit();
            m_battle = null;

            base.OnClose();
        }
        else
        {
            GameManager.LoadLevel("Game_Precious");
        }
    }
    /// <summary>
    /// Acts only while a battle is set. The slot's Prop must be a BagPropData, and equipment opens
    /// the equipment tip while any other type opens the prop tip.
    /// </summary>
    internal void OnItemClick(GameObject sender)
    {
        if (m_battle != null)
        {
            m_selldata = sender.GetComponentInChildren<PropUIData>();

            BagPropData prop = (BagPropData)m_selldata.Prop;

            if (prop.PropType == EmPropType.Equipment)
            {
                Gui.ShowEquipTip(prop);
            }
            else
            {
                Gui.ShowPropTip(prop);
            }
        }
    }


    /// <summary>
    /// Both of these set the town UI to open, load Game_Town2 and close the panel.
    /// </summary>
    public void OnBrtClickGoHero()
    {
        TownControl.Arg = EmMainUIBtnFuncType.HeroPanel;
        GameManager.LoadLevel("Game_Town2", true);
        this.Close();
    }

    public void OnBrtClickGoRecharge()
    {
        TownControl.Arg = EmMainUIBtnFuncType.VipUi;
        GameManager.LoadLevel("Game_Town2", true);
        this.Close();
    }

    /// <summary>
    /// Totals set by Show and read by TextAnim; CurLv is the hero level that SlideChange adds
    /// gained levels to.
    /// </summary>
    private int AddExp;
    private int AddGold;
    private int AddFood;
    private int CurLv;
    public int Last_cid;
}
