/*
 * Runs a five-tab wing screen for one hero, covering wearing, advancing, synthesizing, material
 * mixing and resolving. A tab click reaches ChangePanel through OnOperationSelect. ChangePanel
 * rebuilds the left list from the bag and the heroes (GetWingList), from config (GetConfigWing) or
 * from a fixed recipe set (GetWingMatList), then shows one middle section and hides the others.
 * The left list shows six cells per page, and the first cell of a page becomes m_curselectwing,
 * the selection every section reads. Each network action runs as a coroutine that disables the
 * clicked collider and throttles by frame count; its callback patches PlayerData and redraws.
 * WingHeroDate is dereferenced on most paths, so ShowInfo or another caller must set it before any
 * tab is drawn.
 */
#define JETBRAINS_ANNOTATIONS

using System;
using System.Collections;
using System.Collections.Generic;
using GameData;
using JetBrains.Annotations;
using SerData;
using UnityEngine;

/// <summary>
/// Most public fields are widgets for one section (left list, wear, attributes, advance, mix,
/// material mix, resolve), and each section's show method writes only its own group. The private
/// fields hold the shared selection, the paging state, the click throttles and the per-tab figures
/// that a show method computes and a click handler later checks.
/// </summary>
public class WingPanel : PopUIPanel
{
    public UISprite Tab1;
    public UISprite Tab2;
    public UISprite Tab3;
    public UISprite Tab4;
    public UISprite Tab5;
    public GameObject LeftWing;
    public GameObject WingListControl;
    public GameObject WingMatListControl;
    public UIGrid LeftList;
    public UIGrid leftMatList;
    public UILabel PageText;
    public UILabel PageTextMat;
    public UILabel Wearing;
    public UILabel WearingName;
    public UILabel WingText;
    public UILabel WingBelong;
    public GameObject WearBelongIcon;
    public GameObject MiddleSwingWear;
    public AvatarCreator Hero;
    public UISprite WingName;
    public GameObject NoWingSign;
    public TweenPosition NoWingArrowAni;
    public GameObject RightAttri;
    public UILabel LabLife;
    public UILabel LabAttack;
    public UILabel LabDefense;
    public UILabel LabCrit;
    public UILabel LabDodge;
    public UILabel LabHit;
    public UILabel LabWear;
    public UILabel LabNameframe;
    public UISprite Putwearbtn;
    public GameObject MiddleWingAdvanced;
    public UILabel AdWearing;
    public UILabel AdWearingName;
    public UILabel AdWingText;
    public UILabel AdWingBelong;
    public GameObject AdWearBelongIcon;
    public Transform WingPos;
    public UISprite WingName2;
    public UISprite ResouceIcon;
    public UISprite ResousceQuality;
    public UILabel AdvanceLeft;
    public UILabel AdvanceCost;
    public UILabel AdvanceCostNum;
    public UILabel AdvanceBuff;
    public UILabel AdvaceGold;
    public UILabel LabLifeAdd;
    public UILabel LabAttackAdd;
    public UILabel LabDefenseAdd;
    public UILabel LabCritAdd;
    public UILabel LabDodgeAdd;
    public UILabel LabHitAdd;
    public UILabel AdvanceRate;
    public GameObject[] Stars;
    public GameObject BuyBtn;
    public GameObject MiddleWingMixUp;
    public Transform WingPos2;
    public GameObject[] MixupObject;
    public UILabel MixUpRate;
    public UILabel MixUpDes;
    public UILabel MixUpCost;
    public UILabel CurrentWingName;
    public UISprite MixWingName;
    public UILabel MixWingBelong;
    public GameObject MixWearBelongIcon;
    public GameObject AdvanceSucEff;
    public GameObject AdvanceFailEff;
    public GameObject WingChangeEff;
    public GameObject ReadyChangeEff;
    public GameObject MixUpSucEff;
    public GameObject MIxUpFailEff;
    public GameObject[] StarEff;
    public UILabel PlayerGold;
    public UILabel PlayerCoin;
    public UILabel LbMixUpWingBelongOwnLabel;
    public GameObject BtnMixupGameObject;
    public GameObject MiddleWingResolveObject;
    public UISprite ResolveIcon;
    public UILabel WingResolveBelong;
    public GameObject WingResovleBelongIcon;
    public UILabel LabelResolveWingName;
    public UILabel LabelResolvejie;
    public UILabel LabelResolveStar;
    public UILabel LabelResolveHeroName;
    public UILabel LabelResolveMat1;
    public UILabel LabelResolveMat2;
    public UILabel LabelResolveMat3;
    public UILabel LabelResolveMat4;
    public UILabel LabelResolvbemat1CountLabel;
    public UILabel LabelResolvbemat2CountLabel;
    public UILabel LabelResolvbemat3CountLabel;
    public UILabel LabelResolvbemat4CountLabel;
    public GameObject[] StarList;
    public UISprite ResolveMat1;
    public UISprite ResolveMat2;
    public UISprite ResolveMat3;
    public UISprite ResolveMat4;
    public GameObject LeftMatObject;
    public GameObject MiddleWingMaterialMixUp;
    public UISprite WingMixMat1;
    public UISprite WingMixMat2;
    public UISprite WingMixMat3;
    public UISprite WingMixMat4;
    public UISprite heroPieceicon1;
    public UISprite heroPieceicon2;
    public UISprite heroPieceicon3;
    public UISprite heroPieceicon4;
    public UISprite WingMixIcon;
    public UILabel LabelWingMixMat1;
    public UILabel LabelWingMixMat2;
    public UILabel LabelWingMixMat3;
    public UILabel LabelWingMixMat4;
    public UILabel LabelWingMixMatCount1;
    public UILabel LabelWingMixMatCount2;
    public UILabel LabelWingMixMatCount3;
    public UILabel LabelWingMixMatCount4;
    public UILabel LabelWingMatName;
    public UILabel LabelWingMatMixRate;
    public UILabel LabelWingMixCostCount;
    public UILabel LabelWingOwnCount;
    public UILabel LabelWingDes;
    /// <summary>
    /// The hero being edited. Its Data.GeneralID is compared with WingItem.Wearing to tell whether
    /// a wing is worn by this hero, by another hero (a positive value that differs) or by nobody
    /// (-1).
    /// </summary>
    public RedHeroData WingHeroDate;
    /// <summary>
    /// The one wing selection shared by tabs 0, 1, 2 and 4. LeftWingShowDefoult clears it, and
    /// ShowWingList or WingListClick sets it again. Many methods dereference it without a null
    /// check once their section is visible.
    /// </summary>
    private WingItem m_curselectwing;
    private WingMatItem m_curselectwingmat;
    /// <summary>
    /// Holds the name of the checked tab checkbox, "0" to "4". Show and click methods branch on it
    /// to decide which sections to redraw, and MiddleWingAdvancedShowDefoult can reset it to "0".
    /// </summary>
    public string m_curSelectPanel;
    private string m_weartext1;
    private string m_weartext2;
    /// <summary>
    /// Lets ShowAvatar build one hero model at a time: a second call waits each frame while it is
    /// true. ChangePanel clears it after StopAllCoroutines, because a stopped build would otherwise
    /// leave it set and block every later build.
    /// </summary>
    private bool m_creating;
    /// <summary>
    /// Holds the single wing preview instance, used by both the advance and the mix sections.
    /// ShowModel destroys it before parenting a new copy under WingPos or WingPos2.
    /// </summary>
    private GameObject m_wingmodel;
    private WingUIControl m_curLeftWingUI;
    /// <summary>
    /// m_pagerefreshdelta, m_cellrefreshdelta, m_changeHeroDelta and m_wearrefreshdelta each store
    /// the Time.frameCount of the last accepted click in their group. A click within the group's
    /// window (8, 15 or 10–15 frames) is ignored.
    /// </summary>
    private int m_pagerefreshdelta;
    private int m_cellrefreshdelta;
    private int m_changeHeroDelta;
    private int m_wearrefreshdelta;
    private string m_advanceID;
    private WingItemConfig m_advanceItem;
    private int m_advancedneed;
    private int m_advancegold;
    private int m_advanceleft;
    private int m_adsucrate;
    private string m_resIcon;
    private int m_framequality;
    private string m_furname;
    /// <summary>
    /// Starts as the number of non-zero ingredient IDs (0 to 4) and is then passed by ref to each
    /// WingView.SetData. NetMixUpClick only sends a tab-2 synthesis when the value is at or below
    /// zero afterwards.
    /// </summary>
    private int m_synthesisCount;
    private int m_mixuprefreshdelta;
    private WingUIInterface m_curLeftWingMatUI;
    /// <summary>
    /// wingMatCount1 to wingMatCount4 hold the bag counts for the four ingredient slots of the
    /// selected material recipe, and wingMatOwnCount holds the count of the result item itself. The
    /// wingMatNeedCount fields hold the recipe's required amounts; NetMixUpMatClick compares the
    /// two sets slot by slot.
    /// </summary>
    private int wingMatCount1;
    private int wingMatCount2;
    private int wingMatCount3;
    private int wingMatCount4;
    private int wingMatNeedCount1;
    private int wingMatNeedCount2;
    private int wingMatNeedCount3;
    private int wingMatNeedCount4;
    private int wingMatOwnCount;
    /// <summary>
    /// Store the four yield counts of the selected wing's resolve config, written by
    /// ShowResolveMatsList. ShowRewardRes later copies the non-zero ones into the reward popup.
    /// </summary>
    private int countmat1;
    private int countmat2;
    private int countmat3;
    private int countmat4;

    public WingPanel()
    {
    }

    /// <summary>
    /// Holds the data behind the wing cells, indexed by each cell's DataIndex. GetWingList orders
    /// it as worn wings first, then bag wings sorted by ID; GetConfigWing replaces it with config
    /// wings on tab 2. ResolveWingSuccess removes entries from it by position.
    /// </summary>
    [CanBeNull]
    private readonly List<WingItem> m_ownWingList = new List<WingItem>();
    /// <summary>
    /// Holds the recipe list for tab 3, rebuilt by GetWingMatList and paged by the material list
    /// methods.
    /// </summary>
    private List<WingMatItem> m_ownWingMatList = new List<WingMatItem>();
    /// <summary>
    /// ChangeWing adds a wing here when it sends an equip request and removes it when it sends an
    /// unequip request. IsOwnWing checks it alongside the bag.
    /// </summary>
    private List<WingItem> wearWingList = new List<WingItem>();
    public List<WingView> WingViewLst = new List<WingView>();
    /// <summary>
    /// Holds the 1-based current page and the page count. The wing list and the material list share
    /// these two fields, so each list's show method resets them when it opens.
    /// </summary>
    private int m_listPage = 1;
    private int m_maxPage = 1;
    /// <summary>
    /// Holds the pooled left cells, grown to six by RefreshLeftList and reused on every page.
    /// ClearItemList only deactivates them.
    /// </summary>
    private readonly List<WingUIControl> m_leftWingUIList = new List<WingUIControl>();
    private readonly List<WingUIInterface> m_leftWingUIMatList = new List<WingUIInterface>();
    /// <summary>
    /// Scratch list that IsOwnWing refills from the bag on every call.
    /// </summary>
    private List<WingItemConfig> m_wingownList = new List<WingItemConfig>();

    /// <summary>
    /// Builds m_ownWingList. Each bag wing stack is expanded into one WingItemProp per unit, with
    /// Wearing set to -1. Then a WingItem is added for every wing a hero wears. On tab "4", entries
    /// whose resolve config has isResolve 0 are skipped in both passes.
    /// </summary>
    private void GetWingList()
    {
        if (m_ownWingList == null)
        {
            return;
        }
        m_ownWingList.Clear();
        foreach (var item in PlayerData.GetBagProps())
        {
            if (item.PropType == EmPropType.Wing)
            {
                WingItemConfig config = ConfigManager.GetConfig<WingItemConfig>(item.RealID);
                if (config == null)
                {
                    continue;
                }
                // A stack with Count 3 yields three rows that share the same bag Index, so each
                // unit can be selected on its own.
                for (int i = 0; i < item.Count; i++)
                {
                    if (m_curSelectPanel == "4")
                    {
                        WingItemProp wing = new WingItemProp(config, item.Index);
                        //过滤不能分解的翅膀
                        int isresolve = ConfigManager.GetConfig<WingResolveItemConfig>(wing.ID).isResolve;
                        if (isresolve == 0)
                        {
                            continue;
                        }
                        m_ownWingList.Add(wing);
                        // Wearing -1 marks a bag wing as unworn; ShowWearingId and ChangeWing
                        // treat any value <= -1 that way.
                        m_ownWingList[m_ownWingList.Count - 1].Wearing = -1;
                    }
                    else
                    {
                        WingItemProp wing = new WingItemProp(config, item.Index);
                        m_ownWingList.Add(wing);
                        m_ownWingList[m_ownWingList.Count - 1].Wearing = -1;
                    }
                }
            }
        }
        //通过ID进行排序，让配置文件ID小的靠前
        m_ownWingList.Sort((WingItem x1, WingItem x2) => { return Int32.Parse(x1.ID).CompareTo(Int32.Parse(x2.ID)); });

        List<WingItem> list = new List<WingItem>();
        // Collects worn wings into a temporary list: the current hero's wing is appended, other
        // heroes' wings are inserted at the front. With heroes A (other), C (current), B (other),
        // the list becomes [B, A, C].
        foreach (RedHeroData data in PlayerData.RedHeros)
        {
            if (data.wing > 0)
            {
                WingItemConfig config = ConfigManager.GetConfig<WingItemConfig>(data.wing);
                if (config == null)
                {
                    continue;
                }
                if (m_curSelectPanel == "4" && ConfigManager.GetConfig<WingResolveItemConfig>(config.ID).isResolve == 0)
                {
                    continue;
                }
                WingItem wing = new WingItem(config);
                // Setting Wearing to the wearer's GeneralID is what ChangeWing later uses to
                // choose between unequip, refusal and equip.
                wing.Wearing = data.Data.GeneralID;
                if (data.Data.GeneralID == WingHeroDate.Data.GeneralID)
                {
                    list.Add(wing);
                }
                else
                {
                    list.Insert(0, wing);
                }
            }
        }
        //插入左列表
        foreach (WingItem equipment in list)
        {
            // Inserting each element at index 0 reverses the temporary list. [B, A, C] ends as C,
            // A, B ahead of the bag wings, so the current hero's wing is always first and other
            // heroes keep their RedHeros order.
            m_ownWingList.Insert(0, equipment);
        }
    }

    //获取配置文件中的wing
    private void GetConfigWing()
    {
        // Fills m_ownWingList for tab 2 with every config wing of quality 1 and star level 1 whose
        // BelongingId is non-zero. This list replaces the bag list, so the mix tab shows recipes
        // rather than owned wings.
        if (m_ownWingList == null)
        {
            return;
        }
        m_ownWingList.Clear();
        //过滤品质不是白的装备没
        foreach (WingItemConfig item in ConfigManager.GetConfigs<WingConfig>().Datas)
        {
            // A wing is skipped unless both the quality and the star level equal 1.
            if (item.Quality != 1 || item.StarLevel != 1)
            {
                continue;
            }
            WingItem wing = new WingItem(item);
            if (wing.BelongingId == 0)
            {
                continue;
            }
            m_ownWingList.Add(wing);
        }
    }

    /// <summary>
    /// Builds the wear-effect text from every WingResultItemConfig with the same WingType. A tier
    /// whose Quality is at or below the wing's quality goes into the plain block; any higher tier
    /// goes into a grey [979797] block with a localized suffix. For a quality-3 wing with tiers 1
    /// to 5, tiers 1–3 are plain and tiers 4–5 are grey, plain first. An empty string is returned
    /// when the config table is missing.
    /// </summary>
    private string GetWearEffect(WingItem wing)
    {
        m_weartext1 = m_weartext2 = string.Empty;
        WingResultConfig configs = ConfigManager.GetConfigs<WingResultConfig>();
        if (configs != null)
        {
            foreach (WingResultItemConfig item in configs.Datas)
            {
                if (item.WingType == wing.WingType)
                {
                    if (wing.Quality >= item.Quality)
                    {
                        m_weartext1 += "" + item.Quality + " 階 ： " + item.Des + "\n\n";
                    }
                    else
                    {
                        m_weartext2 += "[979797]" + item.Quality + " 階 ：\n " + item.Des + "(" + LocalizationManager.Instance.GATData.Get("WingPanel.cs_2") + ")\n\n";
                    }
                }
            }
            return m_weartext1 + m_weartext2;
        }
        return string.Empty;
    }
    /// <summary>
    /// Returns the Count of the first bag stack whose RealID equals Equip2 of the compound recipe
    /// keyed by the selected wing's ID, or 0. The recipe is looked up again on each loop pass.
    /// GetAdvanceInfo keys by the advance ID and sums all stacks instead.
    /// </summary>
    public int AGetWingAdvanceLeft()
    {
        foreach (var item in PlayerData.GetBagProps())
        {
            EquipCompoundConfigItem config = ConfigManager.GetConfig<EquipCompoundConfigItem>(m_curselectwing.ID);

            if (config != null && item.RealID == config.Equip2.ToString())
            {
                return item.Count;
            }
        }
        return 0;
    }

    /// <summary>
    /// Redraws the tab-2 section for m_curselectwing, using the compound recipe keyed by the wing's
    /// own ID. CheckSynthesisCount must run before InitWingView, because each WingView.SetData
    /// receives m_synthesisCount by ref and adjusts the count that CheckSynthesisCount set.
    /// </summary>
    public void SynthesisSelectWing()
    {
        ShowWingName(MixWingName, m_curselectwing.WingName);
        ShowWingBelong(MixWearBelongIcon, MixWingBelong);

        EquipCompoundConfigItem curwing = ConfigManager.GetConfig<EquipCompoundConfigItem>(m_curselectwing.ID);
        CheckSynthesisCount(curwing);
        InitWingView(curwing);
        //获取翅膀模型
        StartCoroutine(ShowModel(WingPos2, m_curselectwing.Model));
        ShowWingData(curwing);
        ShowIsheroOwnWing();
    }

    /// <summary>
    /// Applies a successful compose reply. Each consume_items entry is keyed by a bag index string:
    /// a non-null item is re-added with its new count, and a null item clears that slot. The
    /// currency is then charged and the produced item added.
    /// </summary>
    public void SynthesisSuccess(WingComposeRes obj)
    {
        if (obj.consume_items != null)
        {
            foreach (var item in obj.consume_items)
            {
                WingBagAddAndDel(item.Key, item.Value);
            }
        }

        WingCost(obj.consume_type, obj.consume);

        if (obj.newItem != null)
        {
            WingAddProp(obj.newItem);
        }
    }

    /// <summary>
    /// Applies a failed compose reply. Materials and currency are still taken as the server reports
    /// them, but no new item is added.
    /// </summary>
    public void SynthesisFailure(WingComposeRes obj)
    {
        if (obj.consume_items != null)
        {
            foreach (var item in obj.consume_items)
            {
                WingBagAddAndDel(item.Key, item.Value);
            }
        }

        WingCost(obj.consume_type, obj.consume);
    }

    /// <summary>
    /// Copies a server Items28 into the bag record format; item_id becomes a string because
    /// PlayerData keys props by string ID.
    /// </summary>
    private void WingAddProp(Items28 item)
    {
        SerBagPropData serBagData = new SerBagPropData() { b_index = item.b_index, item_count = item.item_count, item_id = item.item_id.ToString() };
        PlayerData.AddProp(serBagData);
    }

    /// <summary>
    /// Copies a bag record field by field into a new SerBagPropData and adds it through
    /// PlayerData.AddProp.
    /// </summary>
    private void WingbagSata(SerBagPropData bagSata)
    {
        SerBagPropData serBagData = new SerBagPropData() { b_index = bagSata.b_index, item_count = bagSata.item_count, item_id = bagSata.item_id.ToString() };
        PlayerData.AddProp(serBagData);
    }

    /// <summary>
    /// The key is a bag index in string form and is read with Convert.ToInt32, so a non-numeric key
    /// throws and a null key gives 0. A null data entry deletes every prop at that index; otherwise
    /// the entry is re-added.
    /// </summary>
    private void WingBagAddAndDel(string key, Items28 data)
    {
        int index = Convert.ToInt32(key);
        if (data != null)
        {
            WingAddProp(data);
        }
        else
        {
            PlayerData.DelAllPropByIndex(index);
        }
    }

    /// <summary>
    /// Maps the server consume type to a currency: "0" charges Gold, "1" Food, "2" Ingot. Any other
    /// value charges nothing.
    /// </summary>
    private void WingCost(string consumeType, int cost)
    {
        if (consumeType == "0")
        {
            PlayerCost goldcost = new PlayerCost { Gold = cost };
            PlayerData.Cost(goldcost);
        }
        else if (consumeType == "1")
        {
            PlayerCost foodcost = new PlayerCost { Food = cost };
            PlayerData.Cost(foodcost);
        }
        else if (consumeType == "2")
        {
            PlayerCost Ingotcost = new PlayerCost { Ingot = cost };
            PlayerData.Cost(Ingotcost);
        }
    }

    /// <summary>
    /// PlayerGold is written from PlayerData.Ingot and PlayerCoin from PlayerData.Gold.
    /// </summary>
    private void ShowCoinBag()
    {
        PlayerGold.text = PlayerData.Ingot.ToString();
        PlayerCoin.text = PlayerData.Gold.ToString();
    }

    /// <summary>
    /// Swaps the tab's background sprite between its checked and unchecked form, keyed by the
    /// checkbox's GameObject name. Names other than "0" to "4" change nothing.
    /// </summary>
    private void ChangeTab(UICheckbox sender)
    {
        if (sender.isChecked)
        {
            switch (sender.name)
            {
                case "0":
                    Tab1.spriteName = "swing1_31";
                    break;
                case "1":
                    Tab2.spriteName = "swing1_25";
                    break;
                case "2":
                    Tab3.spriteName = "swing1_27";
                    break;
                case "3":
                    Tab4.spriteName = "swing1_18";
                    break;
                case "4":
                    Tab5.spriteName = "swing1_19";
                    break;
            }
        }
        else
        {
            switch (sender.name)
            {
                case "0":
                    Tab1.spriteName = "swing1_30";
                    break;
                case "1":
                    Tab2.spriteName = "swing1_22";
                    break;
                case "2":
                    Tab3.spriteName = "swing1_29";
                    break;
                case "3":
                    Tab4.spriteName = "swing1_24";
                    break;
                case "4":
                    Tab5.spriteName = "swing1_23";
                    break;
            }
        }
    }

    /// <summary>
    /// Called for both checkboxes in a toggle change. The unchecked one only restyles itself; the
    /// checked one records the tab and rebuilds the panel.
    /// </summary>
    public void OnOperationSelect(UICheckbox sender)
    {
        ChangeTab(sender);
        if (!sender.isChecked)
        {
            sender.checkSprite.spriteName = "swing1_21";
        }
        else
        {
            sender.checkSprite.spriteName = "swing1_34";
            m_curSelectPanel = sender.name;
            ChangePanel(sender.name);
        }
    }

    /// <summary>
    /// Each case fetches its list first, because LeftWingShowDefoult and LeftMatShowDefoult compute
    /// paging from it and pick the first cell as the new selection. The middle-section calls that
    /// follow then read that selection. Every case shows exactly one middle section and hides the
    /// others.
    /// </summary>
    private void ChangePanel(string labal)
    {
        m_curSelectPanel = labal;
        switch (labal)
        {
            case "0":
                GetWingList();

                LeftWingShowDefoult(true);
                MiddleSwingWearShowDefoult(true);
                RightAttriShowDefoult(true);
                MiddleWingAdvancedShowDefoult(false, true);
                MiddleWingMixUpShowDefoult(false);
                LeftMatShowDefoult(false);
                MiddleWingMaterialMixUpDefoult(false);
                MiddleWingResolve(false);
                break;
            case "1":
                // Tabs 1 to 4 stop every coroutine on this panel, including model loads and avatar
                // builds from the previous tab. m_creating is cleared because a stopped ShowAvatar
                // never reaches its own reset.
                base.StopAllCoroutines();
                m_creating = false;
                GetWingList();

                LeftWingShowDefoult(true);
                if (m_curselectwing != null)
                {
                    MiddleSwingWearShowDefoult(false);
                }
                RightAttriShowDefoult(true);
                MiddleWingAdvancedShowDefoult(true, true);
                MiddleWingMixUpShowDefoult(false);
                LeftMatShowDefoult(false);
                MiddleWingMaterialMixUpDefoult(false);
                MiddleWingResolve(false);
                break;
            case "2":
                base.StopAllCoroutines();
                m_creating = false;
                // Tab 2 lists config wings rather than bag wings, so the selection is a recipe
                // target and not an owned item.
                GetConfigWing();
                LeftWingShowDefoult(true);
                MiddleSwingWearShowDefoult(false);
                RightAttriShowDefoult(false);
                MiddleWingAdvancedShowDefoult(false, true);
                MiddleWingMixUpShowDefoult(true);
                LeftMatShowDefoult(false);
                MiddleWingMaterialMixUpDefoult(false);
                MiddleWingResolve(false);
                break;
            case "3":
                base.StopAllCoroutines();
                m_creating = false;
                // Tab 3 uses the material list and its own paging widgets; the wing list is
                // hidden.
                GetWingMatList();
                LeftWingShowDefoult(false);
                MiddleSwingWearShowDefoult(false);
                RightAttriShowDefoult(false);
                MiddleWingAdvancedShowDefoult(false, true);
                MiddleWingMixUpShowDefoult(false);
                LeftMatShowDefoult(true);
                MiddleWingMaterialMixUpDefoult(true);
                MiddleWingResolve(false);
                break;
            case "4":
                base.StopAllCoroutines();
                m_creating = false;
                // GetWingList runs with m_curSelectPanel already "4", so wings that cannot be
                // resolved are filtered out.
                GetWingList();
                LeftWingShowDefoult(true);
                MiddleSwingWearShowDefoult(false);
                RightAttriShowDefoult(false);
                MiddleWingAdvancedShowDefoult(false, true);
                MiddleWingMixUpShowDefoult(false);
                LeftMatShowDefoult(false);
                MiddleWingMaterialMixUpDefoult(false);
                MiddleWingResolve(true);
                break;
        }
    }

    /// <summary>
    /// Entry point for a hero. Stores the hero, refreshes the currency labels, marks the first tab
    /// as checked with its highlighted sprite, and opens the wear tab directly through
    /// ChangePanel("0"). The ischangehero argument is not read.
    /// </summary>
    public void ShowInfo(RedHeroData data, bool ischangehero = false)
    {
        WingHeroDate = data;
        ShowCoinBag();
        Tab1.spriteName = "swing1_31";
        Tab1.transform.parent.GetComponent<UICheckbox>().isChecked = true;
        ChangePanel("0");
    }

    /// <summary>
    /// Any positive playsign shows the effect object; zero or a negative value hides it. For Star
    /// the value is passed on as a star level instead.
    /// </summary>
    public void ShowEff(WingEff ef, int playsign)
    {
        var key = ef;
        switch (key)
        {
            case WingEff.Star:
                ShowStarEff(playsign);
                break;
            case WingEff.AdFail:
                AdvanceFailEff.SetActive(playsign > 0);
                break;
            case WingEff.AdSuc:
                AdvanceSucEff.SetActive(playsign > 0);
                break;
            case WingEff.MixSuc:
                MixUpSucEff.SetActive(playsign > 0);
                break;
            case WingEff.MixFail:
                MIxUpFailEff.SetActive(playsign > 0);
                break;
            case WingEff.Change:
                WingChangeEff.SetActive(playsign > 0);
                break;
            case WingEff.Ready:
                ReadyChangeEff.SetActive(playsign > 0);
                break;
        }
    }

    /// <summary>
    /// Activates only StarEff[lv - 1]. Level 3 lights index 2; level 0, or any level above
    /// StarEff.Length, hides them all.
    /// </summary>
    private void ShowStarEff(int lv)
    {
        for (int i = 0; i < StarEff.Length; i++)
        {
            StarEff[i].SetActive(lv - 1 == i);
        }
    }

    /// <summary>
    /// Hides the pooled cells, restores the main UI, and has the "home" object's TownControl
    /// recreate the town heroes before the base close runs. GameObject.Find returns null when no
    /// object has that name.
    /// </summary>
    protected override void OnClose()
    {
        ClearItemList();
        ShowMainUI();
        var heroObj = GameObject.Find("home");
        var tctr = heroObj.transform.GetComponent<TownControl>();
        tctr.TownCreateHerosNow();
        base.OnClose();
    }

    public void ClearEff()
    {

    }

    /// <summary>
    /// Builds the hero model with an optional wing, then places it at a fixed local position and
    /// plays the idle animation. While another build holds m_creating, it yields one frame per
    /// loop. ismalerole is not read.
    /// </summary>
    private IEnumerator ShowAvatar(string mname, string wingmodelname = "", bool ismalerole = false,int godid = 0)
    {
        while (m_creating)
        {
            yield return 1;
        }

        // m_creating is set only when Hero is active and is cleared after the model is built.
        if (this.Hero.gameObject.activeInHierarchy)
        {
            m_creating = true;
            // A wing model name of length 0 or 1 is treated as no wing, and string.Empty is passed
            // instead.
            if (wingmodelname.Length > 1)
            {
                yield return StartCoroutine(this.Hero.CreateWingUIModel(mname, true, wingmodelname,godid));
            }
            else
            {
                yield return StartCoroutine(this.Hero.CreateWingUIModel(mname, true, string.Empty,godid));
            }
            this.Hero.transform.localEulerAngles = Vector3.zero;
            this.Hero.transform.localPosition = new Vector3(-1.7f, -0.3f, 0f);
            this.Hero.PlayAni(EmAnimation.Idle12);
            m_creating = false;
        }
    }

    /// <summary>
    /// UsedImplicitly tells JetBrains inspections that this coroutine is called without a direct
    /// reference. PlayAni's return value is used as the victory clip length to wait before going
    /// back to idle.
    /// </summary>
    [UsedImplicitly]
    private IEnumerator PlayWinAnim()
    {
        float delay = Hero.PlayAni(EmAnimation.Victory11.ToString().ToLower());
        yield return new WaitForSeconds(delay);
        Hero.PlayAni(EmAnimation.Idle12);
    }

    /// <summary>
    /// Loads the wing asset by name through a Loader coroutine and replaces the shared preview with
    /// a fresh instance on the MUI layer. An empty name, or a load that yields no GameObject,
    /// leaves the current preview as it is.
    /// </summary>
    private IEnumerator ShowModel(Transform node,string wingmodel)
    {
        if (!string.IsNullOrEmpty(wingmodel))
        {
            Loader wingloader = new Loader(wingmodel, EmResType.Wing, 9999, ConfigManager.ResKey, false);
            yield return StartCoroutine(wingloader.Load());

            var go = wingloader.GetContent<GameObject>();
            if (go != null)
            {
                DestroyImmediate(m_wingmodel);
                m_wingmodel = Instantiate(go);
                if (node != null)
                {
                    // The instance is parented only when a node is given; with a null node it
                    // stays at the scene root with its prefab transform.
                    m_wingmodel.transform.parent = node;
                    m_wingmodel.transform.localPosition = new Vector3(0f, -0.3f, 0f);
                    m_wingmodel.transform.localScale = new Vector3(0.7f, 1f, 1f);
                    ObjectHelp.SetLayer(m_wingmodel, "MUI");
                }
            }
        }
    }

    /// <summary>
    /// Ignores the click when the last accepted page click was 8 or fewer frames ago. With
    /// m_maxPage 3 and page 3, nothing changes; on page 2 it moves to 3 and redraws.
    /// </summary>
    public void AddPageClick(GameObject sender)
    {
        if (Time.frameCount - m_pagerefreshdelta <= 8)
            return;

        m_pagerefreshdelta = Time.frameCount;

        if (m_maxPage == 1)
            return;

        if (m_listPage < m_maxPage)
        {
            m_listPage++;
            PageText.text = m_listPage + "/" + m_maxPage;
            ShowPage();
        }
    }
    /// <summary>
    /// Material-list version of AddPageClick, using the same 8-frame throttle and the shared page
    /// fields.
    /// </summary>
    public void AddPageMatClick(GameObject sender)
    {
        if (Time.frameCount - m_pagerefreshdelta <= 8)
            return;

        m_pagerefreshdelta = Time.frameCount;

        if (m_maxPage == 1)
            return;

        if (m_listPage < m_maxPage)
        {
            m_listPage++;
            PageTextMat.text = m_listPage + "/" + m_maxPage;
            ShowPageMatList();
        }
        ShowPage();
    }

    /// <summary>
    /// Moves back one page, never below 1, then redraws the wing list. The trailing page-1 check
    /// returns at the end of the method either way.
    /// </summary>
    public void PlusPageClick(GameObject sender)
    {
        if (Time.frameCount - m_pagerefreshdelta <= 8)
            return;

        m_pagerefreshdelta = Time.frameCount;

        if (m_listPage > 1)
        {
            m_listPage--;
            PageText.text = m_listPage + "/" + m_maxPage;

            ShowPage();
        }

        if (m_listPage == 1)
            return;

    }

    /// <summary>
    /// Material-list version of PlusPageClick, writing PageTextMat and redrawing through
    /// ShowPageMatList.
    /// </summary>
    public void PlusPageMatClick(GameObject sender)
    {
        if (Time.frameCount - m_pagerefreshdelta <= 8)
            return;

        m_pagerefreshdelta = Time.frameCount;

        if (m_listPage > 1)
        {
            m_listPage--;
            PageTextMat.text = m_listPage + "/" + m_maxPage;

            ShowPageMatList();
        }

        if (m_listPage == 1)
            return;

    }

    /// <summary>
    /// Uses the clicked sprite's spriteName as a prop ID, with one ID remapped to another before
    /// the lookup. The access tips open only when both an AccessConfigItem and a PropConfigItem
    /// exist for that ID. The 8-frame throttle is shared with the paging buttons through
    /// m_pagerefreshdelta.
    /// </summary>
    public void ShowMatGetRoadClick(GameObject sender)
    {
        if (Time.frameCount - m_pagerefreshdelta <= 8)
            return;

        m_pagerefreshdelta = Time.frameCount;

        string idd = sender.GetComponent<UISprite>().spriteName;
        if (idd =="6600010")
        {
            idd = "6600003";
        }
        AccessConfigItem item = ConfigManager.GetConfig<AccessConfigItem>(idd);
        PropConfigItem props = ConfigManager.GetConfig<PropConfigItem>(idd);
        if (props != null && item != null)
        {

            var ui = AppRoot.GetInstance<GameUIManager>();
            ui.ShowAcessTips(idd, null);
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// Redraws the middle section for tab 2, 3 or 4 from the current selection. On tabs 0 and 1 it
    /// does nothing.
    /// </summary>
    public void SaoDaoAfterShowPanelInfo()
    {
        if (m_curSelectPanel == "2")
        {
            MiddleWingMixUpShowDefoult(true);
        }
        if (m_curSelectPanel == "3")
        {
            MiddleWingMaterialMixUpDefoult(true);
        }
        if (m_curSelectPanel == "4")
        {
            MiddleWingResolve(true);
        }
    }
    /// <summary>
    /// Clears every highlight, then fills the cells from (m_listPage - 1) * 6; page 2 starts at
    /// list index 6. Afterwards it redraws the sections the current tab shows.
    /// </summary>
    private void ShowPage()
    {
        ClearItemSelect();
        ShowWingList((m_listPage - 1) * 6);

        if (m_curSelectPanel == "0")
        {
            MiddleSwingWearShowDefoult(true);
            RightAttriShowDefoult(true);
        }
        if (m_curSelectPanel == "1")
        {
            MiddleWingAdvancedShowDefoult(true, true);
            RightAttriShowDefoult(true);
        }
        if (m_curSelectPanel == "2")
        {
            MiddleWingMixUpShowDefoult(true);
        }
    }

    /// <summary>
    /// Always clears the selection first, even when hiding, so the section calls that follow see
    /// either null or the first cell chosen by ShowPage. The page count is the list size divided by
    /// six and rounded up, at least 1: 13 wings give 3 pages, 12 give 2, 0 give 1.
    /// </summary>
    private void LeftWingShowDefoult(bool isshow)
    {
        m_curselectwing = null;
        LeftWing.SetActive(isshow);
        if (isshow)
        {
            m_maxPage = 1;
            if (m_ownWingList != null && m_ownWingList.Count > 0)
            {
                if (m_ownWingList.Count % 6 == 0)
                {
                    m_maxPage = m_ownWingList.Count / 6;
                }
                else
                {
                    m_maxPage = m_ownWingList.Count / 6 + 1;
                }
            }
            if (m_ownWingList != null)
            {
                m_listPage = 1;
            }
            PageText.text = m_listPage + "/" + m_maxPage;
            ShowPage();
        }
    }

    /// <summary>
    /// Picks the selection for the page just drawn. On page 1 that is the first cell, if it holds a
    /// wing. On a later page it is m_ownWingList[index], the first item of the page. If page 1 is
    /// empty, the selection stays null from LeftWingShowDefoult.
    /// </summary>
    private void ShowWingList(int index)
    {
        RefreshLeftList(index);
        // m_curLeftWingUI points at the first cell until a click changes it. Advance success and
        // resolve success use its DataIndex to write back or remove the list entry.
        m_curLeftWingUI = m_leftWingUIList[0];
        if (m_leftWingUIList[0].Info != null&&m_listPage == 1)
        {
            m_curselectwing = m_leftWingUIList[0].Info;
            m_leftWingUIList[0].Select(true);
        }

        if(m_listPage > 1)
        {
            m_curselectwing = m_ownWingList[index];
            // On later pages the first cell's Info is assigned again, so it matches the selection
            // taken straight from the list.
            m_leftWingUIList[0].Info = m_curselectwing;
            m_leftWingUIList[0].Select(true);
        }

        // The grid is repositioned only on tabs other than 2 and 4.
        if (m_curSelectPanel == "0")
        {
            RightAttriShowDefoult(true);
        }
        if (m_curSelectPanel == "1")
        {
            MiddleWingAdvancedShowDefoult(true, true);
            RightAttriShowDefoult(true);
        }
        if (m_curSelectPanel == "2")
        {
            MiddleWingMixUpShowDefoult(true);
        }else if (m_curSelectPanel == "4")
        {
            MiddleWingResolve(true);
        }else
        {
            LeftList.Reposition();
        }
       
    }

    /// <summary>
    /// Makes sure there are six pooled cells, creating any that are missing from WingListControl.
    /// Each new cell's UIButtonMessage is set to call WingListClick on this panel. Cell i then
    /// shows m_ownWingList[index + i] with that position as DataIndex, or shows empty past the end
    /// of the list.
    /// </summary>
    private void RefreshLeftList(int index)
    {
        for (int i = 0; i < 6; i++)
        {
            if (i < m_leftWingUIList.Count)
            {
                m_leftWingUIList[i].gameObject.SetActive(true);
            }
            else
            {
                var go = Instantiate(WingListControl);
                m_leftWingUIList.Add(go.GetComponent<WingUIControl>());
                go.transform.parent = LeftList.transform;
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = new Vector3(0, 0, -1);
                go.GetComponent<UIButtonMessage>().target = gameObject;
                go.GetComponent<UIButtonMessage>().functionName = "WingListClick";
                go.name = "wingcell" + (i + 1);
            }

            if (m_ownWingList != null && m_ownWingList.Count > index)
            {
                m_leftWingUIList[i].GetComponent<WingUIControl>().Show(m_ownWingList[index]);
                m_leftWingUIList[i].GetComponent<WingUIControl>().DataIndex = index;

                // Only the wear tab marks the cells with this hero's GeneralID, which SetWear uses
                // for the worn marker.
                if(m_curSelectPanel == "0")
                {
                     m_leftWingUIList[i].SetWear(WingHeroDate.Data.GeneralID);
                }
               
            }
            else
            {
                m_leftWingUIList[i].GetComponent<WingUIControl>().Show(null);
            }

            index++;
        }
    }

    /// <summary>
    /// Deactivates every pooled wing cell without destroying it; RefreshLeftList reactivates the
    /// cells on the next draw.
    /// </summary>
    private void ClearItemList()
    {
        foreach (WingUIControl item in m_leftWingUIList)
        {
            item.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Removes the highlight from every pooled wing cell.
    /// </summary>
    private void ClearItemSelect()
    {
        foreach (WingUIControl item in m_leftWingUIList)
        {
            item.Select(false);
        }
    }

    /// <summary>
    /// Removes the highlight from every pooled material cell.
    /// </summary>
    private void ClearMatItemSelect()
    {
        foreach (WingUIInterface item in m_leftWingUIMatList)
        {
            item.Select(false);
        }
    }
    #region WingMatList

    /// <summary>
    /// Shares the 15-frame window with WingListClick through m_cellrefreshdelta, so a fast tap on
    /// either list blocks the other. Empty cells are ignored. The selected recipe changes only when
    /// the cell holds Info, and the material section is redrawn only on tab 3.
    /// </summary>
    public void WingMatListClick(GameObject sender)
    {
        if (Time.frameCount - m_cellrefreshdelta <= 15)
            return;
        m_cellrefreshdelta = Time.frameCount;

        if (sender.GetComponent<WingUIInterface>().IsEmpty)
            return;
        ClearMatItemSelect();
        sender.GetComponent<WingUIInterface>().Select(true);
        m_curLeftWingMatUI = sender.GetComponent<WingUIInterface>();
        if (m_curLeftWingMatUI != null&&m_curLeftWingMatUI.Info!=null)
        {
           
            m_curselectwingmat = sender.GetComponent<WingUIInterface>().Info;
        }

        if(m_curSelectPanel == "3")
        {
            MiddleWingMaterialMixUpDefoult(true);
        }
    }

    #endregion

    #region WingList

    /// <summary>
    /// Same 15-frame throttle and empty-cell check as the material list. The selection moves to the
    /// clicked cell's wing before any section is redrawn.
    /// </summary>
    public void WingListClick(GameObject sender)
    {
        if (Time.frameCount - m_cellrefreshdelta <= 15)
            return;
        m_cellrefreshdelta = Time.frameCount;

        if (sender.GetComponent<WingUIControl>().IsEmpty)
            return;
        ClearItemSelect();
        sender.GetComponent<WingUIControl>().Select(true);
        m_curLeftWingUI = sender.GetComponent<WingUIControl>();
        if (m_curLeftWingUI  != null && !m_curLeftWingUI.IsEmpty)
        {
            if (m_curLeftWingUI.Info != null) 
            {
                ClearItemSelect();
                m_curselectwing = sender.GetComponent<WingUIControl>().Info;
                sender.GetComponent<WingUIControl>().Select(true);
            }

            if (m_curSelectPanel == "4")
            {
                MiddleWingResolve(true);
            }
            else
            {
                if (m_curSelectPanel == "0")
                {
                    MiddleSwingWearShowDefoult(true);
                    RightAttriShowDefoult(true);
                }
                if (m_curSelectPanel == "1")
                {
                    MiddleWingAdvancedShowDefoult(true, true);
                    RightAttriShowDefoult(true);
                }
                // Tab 2 rebuilds m_ownWingList from config with new WingItem instances before
                // redrawing. m_curselectwing keeps the instance taken from the clicked cell.
                if (m_curSelectPanel == "2")
                {
                    GetConfigWing();
                    MiddleWingMixUpShowDefoult(true);
                }
                else
                {
                    // This else belongs to the tab-2 test only, so tabs 0 and 1 redraw the
                    // attributes a second time here.
                    RightAttriShowDefoult(true);
                }
            }
        }

        if(m_curSelectPanel == "3")
        {
            MiddleWingMaterialMixUpDefoult(true);
        }
    }

    #endregion

    #region ChangeHero

    /// <summary>
    /// Opens the hero picker, with a 15-frame throttle on repeat taps.
    /// </summary>
    public void ChangeHeroClick(GameObject sender)
    {
        if (Time.frameCount - m_changeHeroDelta <= 15)
            return;

        m_changeHeroDelta = Time.frameCount;
        var ui = AppRoot.GetInstance<GameUIManager>();
        ui.ShowHeroListWing();
    }

    #endregion
    #region MiddleWearPutOff

    /// <summary>
    /// Does nothing when the active cell holds no wing. Otherwise it starts the wear or take-off
    /// coroutine; the 15-frame throttle that governs the request is checked inside
    /// NetWearPutOffClick.
    /// </summary>
    public void WearPutOffClick(GameObject sender)
    {
        if (m_curLeftWingUI.IsEmpty)
        {
            return;
        }
        StartCoroutine(WaitWearPutOffClick(sender));
        if (Time.frameCount - m_wearrefreshdelta <= 10)
            return;

        m_wearrefreshdelta = Time.frameCount;

    }

    /// <summary>
    /// Disables the button's collider so taps are ignored while NetWearPutOffClick runs, then
    /// re-enables it. ChangeWing starts its network coroutine without waiting on it, so the
    /// collider comes back once the request has been started rather than when the reply arrives.
    /// </summary>
    private IEnumerator WaitWearPutOffClick(GameObject o)
    {
        Collider cd = o.GetComponent<Collider>();
        if (cd != null)
        {
            cd.enabled = false;
        }
        if (cd != null)
        {
            yield return StartCoroutine(NetWearPutOffClick());
        }
        cd.enabled = true;
    }

    /// <summary>
    /// Drops the request when the last one was 15 or fewer frames ago; otherwise records this frame
    /// and runs ChangeWing.
    /// </summary>
    private IEnumerator NetWearPutOffClick()
    {
        if (Time.frameCount - m_wearrefreshdelta <= 15)
            yield break;

        m_wearrefreshdelta = Time.frameCount;

        yield return StartCoroutine(ChangeWing());

    }

    /// <summary>
    /// Chooses an action from the selected wing's Wearing value. Worn by this hero: unequip. Worn
    /// by another hero (positive): refuse with a message. Unworn: equip. An unworn bag wing with a
    /// non-zero BelongingId is refused in red when the hero's God_general_id is 0 or below. Only
    /// WingItemProp entries carry a bag Index, so an unworn plain WingItem sends nothing.
    /// </summary>
    public IEnumerator ChangeWing()
    {
        if (m_curselectwing == null)
        {
            var ui = AppRoot.GetInstance<GameUIManager>();
            ui.ShowWord("" + LocalizationManager.Instance.GATData.Get("WingPanel.cs_3"));
        }
        else
        {
            NetworkManager net = AppRoot.GetInstance<NetworkManager>();
            if (m_curselectwing.Wearing == WingHeroDate.Data.GeneralID)
            {
                StartCoroutine(net.EqptWingOff(ChangeWingSucess, WingHeroDate.Data.GeneralID));
                // wearWingList is updated when the request is started, before any reply, so
                // IsOwnWing sees the change at once.
                wearWingList.Remove(m_curselectwing);
            }
            else if (m_curselectwing.Wearing > 0)
            {
                var ui = AppRoot.GetInstance<GameUIManager>();
                ui.ShowWord("" + LocalizationManager.Instance.GATData.Get("WingPanel.cs_4"));
            }
            else
            {
                WingItemProp wing = m_curselectwing as WingItemProp;
                if (wing != null)
                {
                    if (wing.BelongingId > 0&&WingHeroDate.God_general_id<=0)
                    {
                        var ui = AppRoot.GetInstance<GameUIManager>();
                        ui.ShowWord("" + LocalizationManager.Instance.GATData.Get("WingPanel.cs_36") + "", Color.red);
                    }
                    else
                    {
                        StartCoroutine(net.EqptWing(ChangeWingSucess, WingHeroDate.Data.GeneralID, wing.Index));
                        wearWingList.Add(m_curselectwing);
                    }
                }
            }
        }
        yield break;
    }

    /// <summary>
    /// Applies the equip or unequip reply. The slot of a consumed bag wing is cleared, and any wing
    /// returned to the bag is re-added. Then m_ownWingList and the selection are patched so the
    /// list matches without rebuilding it.
    /// </summary>
    public void ChangeWingSucess(WingRes obj)
    {
        if (obj == null)
        {
            return;
        }
        // No useItem together with a positive b_index means the wing at that bag slot was moved
        // onto the hero, so the whole slot is deleted.
        if (obj.useItem == null && obj.b_index > 0)
        {
            WingBagAddAndDel(obj.b_index.ToString(), null);
        }
        if (obj.bagItem != null)
        {
            PlayerData.AddProp(obj.bagItem);
        }

        // A positive general.wing means the hero now wears a wing. Every list entry previously
        // worn by this hero becomes unworn and takes the returned bag slot: a WingItemProp just
        // gets the new Index, a plain WingItem is replaced by a WingItemProp built from its
        // config.
        if (obj.general != null && obj.general.wing > 0)
        {
            if (m_ownWingList != null)
            {
                for (int i = 0; i < m_ownWingList.Count; i++)
                {
                    WingItem master = m_ownWingList[i];
                    if (master.Wearing == WingHeroDate.Data.GeneralID)
                    {
                        master.Wearing = -1;
                        WingItemProp wing = master as WingItemProp;
                        if (wing != null && obj.bagItem != null)
                        {
                            wing.Index = obj.bagItem.b_index;
                        }
                        else if (obj.bagItem != null)
                        {
                            m_ownWingList[i] = new WingItemProp(ConfigManager.GetConfig<WingItemConfig>(master.ID), obj.bagItem.b_index);
                            m_ownWingList[i].Wearing = -1;
                        }
                    }
                }
            }
            m_curselectwing.Wearing = WingHeroDate.Data.GeneralID;
        }
        else if (obj.bagItem != null)
        {
            int index = 0;
            foreach (WingItem item in m_ownWingList)
            {
                if (m_curselectwing == item)
                    break;
                index++;
            }
            m_ownWingList[index] = new WingItemProp(ConfigManager.GetConfig<WingItemConfig>(m_curselectwing.ID), obj.bagItem.b_index);
            m_curselectwing = m_ownWingList[index];
        }

        // The hero's battle data is replaced only when PlayerData still knows this GeneralID.
        RedHeroData equips = PlayerData.GetRedHero(WingHeroDate.Data.GeneralID);
        if (equips != null)
        {
            PlayerData.ChangeHero(this.WingHeroDate, new RedHeroBattleData(obj.general));
        }
        ShowWearingId(m_curselectwing.Wearing, Putwearbtn, Wearing, WearingName);
        ShowWingBelong(WearBelongIcon, WingBelong);
        // Redraws the current page, then updates the active cell in place with the new selection
        // and the worn marker.
        RefreshLeftList((m_listPage - 1) * 6);

        if (m_curLeftWingUI != null)
        {
            m_curLeftWingUI.ShowInfo(m_curselectwing);
            m_curLeftWingUI.SetWear(WingHeroDate.Data.GeneralID);
        }
    }

    private void ShowEqpt()
    {
    }

    /// <summary>
    /// Resets the belonging widgets and the Ready effect, then draws the wear section. With a
    /// selection it shows the name sprite, "quality 階star★" text (quality 3, star 2 gives "3 階2★"),
    /// the wear button state and the hero with that wing. Without one it plays the hint arrow,
    /// shows placeholder texts and builds the hero without a wing.
    /// </summary>
    private void MiddleSwingWearShowDefoult(bool isshow)
    {
        WingBelong.text = string.Empty;
        WearBelongIcon.SetActive(false);
        ShowEff(WingEff.Ready, -1);
        MiddleSwingWear.SetActive(isshow);
        if (isshow)
        {
            if (m_curselectwing != null)
            {
                NoWingArrowAni.gameObject.SetActive(false);
                ShowWingName(WingName, m_curselectwing.WingName);
                WingText.text = "" + m_curselectwing.Quality + " 階" + m_curselectwing.StarLevel + "★";
                NoWingSign.SetActive(false);
                ShowWearingId(m_curselectwing.Wearing, Putwearbtn, Wearing, WearingName);
                ShowWingBelong(WearBelongIcon, WingBelong);
                StartCoroutine(ShowAvatar(WingHeroDate.ModelName, m_curselectwing.Model, WingHeroDate.Data.GeneralID == 4999000,WingHeroDate.God_general_id));
            }
            else
            {
                NoWingArrowAni.gameObject.SetActive(true);
                NoWingArrowAni.Play(true);
                ShowWingBelong(WearBelongIcon, WingBelong);
                ShowWearingId(-1, Putwearbtn, Wearing, WearingName);
                ShowWingName(WingName, string.Empty);
                LabNameframe.text = "     " + LocalizationManager.Instance.GATData.Get("WingPanel.cs_37") + "";
                WingText.text = "" + LocalizationManager.Instance.GATData.Get("WingPanel.cs_38") + "";
                StartCoroutine(ShowAvatar(WingHeroDate.ModelName, string.Empty, WingHeroDate.Data.GeneralID == 4999000,WingHeroDate.God_general_id));
            }
        }
    }

    /// <summary>
    /// Sets the wear button and the two labels from a Wearing value. &lt;= -1 means unworn: a wing
    /// bound to this hero, or bound to nobody, gets the wing_werbtn sprite; a wing bound to another
    /// model hides the button and names that model. Equal to this hero's GeneralID gets swing1_11.
    /// Any other value hides the button and names the wearing hero.
    /// </summary>
    private void ShowWearingId(int wearing, UISprite putbtn, UILabel weringtxt, UILabel wearnametxt)
    {
        weringtxt.text = string.Empty;
        wearnametxt.text = string.Empty;
        if (wearing <= -1)
        {
            // With no selection, both labels stay empty and the button is left in its previous
            // state.
            if (m_curselectwing == null)
                return;

            if (m_curselectwing.BelongingId > 0)
            {
                if (m_curselectwing.BelongingId == this.WingHeroDate.Data.GeneralID && this.WingHeroDate.God_general_id>0)
                {
                    putbtn.gameObject.SetActive(true);
                    putbtn.spriteName = "wing_werbtn";
                }
                else if(m_curselectwing.BelongingId == this.WingHeroDate.Data.GeneralID && this.WingHeroDate.God_general_id<=0)
                {
                    putbtn.gameObject.SetActive(true);
                    putbtn.spriteName = "wing_werbtn";
                }else
                {
                    putbtn.gameObject.SetActive(false);
                    weringtxt.text = "" + LocalizationManager.Instance.GATData.Get("WingPanel.cs_3") + "";
                    ModelConfigItem model = ConfigManager.GetConfig<ModelConfigItem>(m_curselectwing.BelongingId);
                    if (model != null)
                    {
                        wearnametxt.text = model.Name;
                    }
                }

            }
            else
            {
                putbtn.gameObject.SetActive(true);
                putbtn.spriteName = "wing_werbtn";
            }
        }
        else if (wearing == this.WingHeroDate.Data.GeneralID)
        {
            putbtn.gameObject.SetActive(true);
            putbtn.spriteName = "swing1_11";
        }
        else
        {
            putbtn.gameObject.SetActive(false);
            weringtxt.text = "" + LocalizationManager.Instance.GATData.Get("WingPanel.cs_9") + "";
            wearnametxt.text = PlayerData.GetRedHero(wearing).ModelData.Name;
        }
    }

    /// <summary>
    /// Visibility follows the string passed in, but the sprite is chosen from
    /// m_curselectwing.WingName. Each known wing name maps to one sprite, and an unlisted name
    /// keeps the previous sprite. With no selection, only the visibility changes.
    /// </summary>
    private void ShowWingName(UISprite wingname, string wingnamesr)
    {
        wingname.gameObject.SetActive(!string.IsNullOrEmpty(wingnamesr));

        if (m_curselectwing == null)
            return;
        switch (m_curselectwing.WingName)
        {
            case "天使の翼":
                wingname.spriteName = "wing_angle";
                break;
            case "悪魔の翼":
                wingname.spriteName = "wing_devil";
                break;
            case "精霊の翼":
                wingname.spriteName = "wing_spirte";
                break;
            case "聖天使の翼":
                wingname.spriteName = "wing_supangel";
                break;
            case "大悪魔の翼":
                wingname.spriteName = "wing_supdevil";
                break;
            case "幻精霊の翼":
                wingname.spriteName = "wing_supsprite";
                break;
            case "主角之翼":
                wingname.spriteName = "swing_z";
                break;
            case "吕布之翼":
                wingname.spriteName = "swing_lvbu";
                break;
            case "张角之翼":
                wingname.spriteName = "swing_zj";
                break;
            case "张宝之翼":
                wingname.spriteName = "swing_zb";
                break;
            case "张梁之翼":
                wingname.spriteName = "swing_zl";
                break;
            case "徐晃之翼":
                wingname.spriteName = "swing_xh";
                break;
            case "赵云之翼":
                wingname.spriteName = "swing_zy";
                break;
            case "夏侯惇之翼":
                wingname.spriteName = "swing_xhd";
                break;
        }
    }

    /// <summary>
    /// Toggles the right column; when shown, it refreshes both the stat labels and the wear-effect
    /// text from the current selection.
    /// </summary>
    private void RightAttriShowDefoult(bool isshow)
    {
        RightAttri.gameObject.SetActive(isshow);
        if (isshow)
        {
            ShowAttri(m_curSelectPanel == "1");
            ShowWear();
        }
    }

    /// <summary>
    /// Fills the six stat labels and clears the six bonus labels. On tab 1 with a next tier, each
    /// bonus is that tier's stat minus the current one: Life 100 and next Life 150 give "+50".
    /// m_advanceItem is whatever the latest GetAdvanceInfo left, so tab 1 callers redraw the
    /// advance section first. The isadvance argument is not read.
    /// </summary>
    private void ShowAttri(bool isadvance = false)
    {
        if (m_curselectwing != null)
        {
            LabLife.text = m_curselectwing.Life.ToString();
            LabAttack.text = m_curselectwing.Attack.ToString();
            LabDefense.text = m_curselectwing.Defence.ToString();
            LabCrit.text = m_curselectwing.Crit.ToString();
            LabDodge.text = m_curselectwing.Dodge.ToString();
            LabHit.text = m_curselectwing.Hit.ToString();

            LabLifeAdd.text = string.Empty;
            LabAttackAdd.text = string.Empty;
            LabDefenseAdd.text = string.Empty;
            LabCritAdd.text = string.Empty;
            LabDodgeAdd.text = string.Empty;
            LabHitAdd.text = string.Empty;

            if (m_curSelectPanel == "1")
            {
                if (m_advanceItem != null)
                {
                    LabLifeAdd.text = "+" + (m_advanceItem.Life - m_curselectwing.Life);
                    LabAttackAdd.text = "+" + (m_advanceItem.Attack - m_curselectwing.Attack);
                    LabDefenseAdd.text = "+" + (m_advanceItem.Defence - m_curselectwing.Defence);
                    LabCritAdd.text = "+" + (m_advanceItem.Crit - m_curselectwing.Crit);
                    LabDodgeAdd.text = "+" + (m_advanceItem.Dodge - m_curselectwing.Dodge);
                    LabHitAdd.text = "+" + (m_advanceItem.Hit - m_curselectwing.Hit);
                }
            }

        }
        else
        {
            LabLife.text = "" + LocalizationManager.Instance.GATData.Get("WingPanel.cs_16") + "";
            LabAttack.text = "" + LocalizationManager.Instance.GATData.Get("WingPanel.cs_17") + "";
            LabDefense.text = "" + LocalizationManager.Instance.GATData.Get("WingPanel.cs_18") + "";
            LabCrit.text = "" + LocalizationManager.Instance.GATData.Get("WingPanel.cs_19") + "";
            LabDodge.text = "" + LocalizationManager.Instance.GATData.Get("WingPanel.cs_20") + "";
            LabHit.text = "" + LocalizationManager.Instance.GATData.Get("WingPanel.cs_21") + "";
        }
    }

    private void ShowWear()
    {
        // With no selection, a grey localized placeholder is shown instead of the wear effects.
        LabWear.text = m_curselectwing == null ? "[979797]" + LocalizationManager.Instance.GATData.Get("WingPanel.cs_22") : GetWearEffect(m_curselectwing);
    }

    #endregion

    #region MiddleAdvancedWear

    /// <summary>
    /// Prop ID of the advance material, recipe Equip2, or 0 when the wing has no next tier. It
    /// decides whether the buy button shows and what WingBuyFurClick buys.
    /// </summary>
    public int Furid { get; private set; }

    /// <summary>
    /// Draws the advance section. When ischange is false the star effect is left running, so it
    /// stays visible after an advance succeeds. With no selection it falls back to tab "0". That
    /// ChangePanel calls this method with isshow false, so there is no recursion.
    /// </summary>
    private void MiddleWingAdvancedShowDefoult(bool isshow, bool ischange = true)
    {
        AdWearBelongIcon.SetActive(false);
        AdWingBelong.text = string.Empty;
        if(ischange)
        {
            ShowEff(WingEff.Star, 0);
        }
        MiddleWingAdvanced.SetActive(isshow);
        if (isshow)
        {
            if (m_curselectwing != null)
            {
                ShowWingName(WingName2, m_curselectwing.WingName);
                AdvanceBuff.text = m_curselectwing.Quality + "階" + m_curselectwing.StarLevel + "★";
                ShowStar(m_curselectwing.StarLevel);
                StartCoroutine(ShowModel(WingPos, m_curselectwing.Model));
                // GetAdvanceInfo must run before the labels below, which read the fields it fills.
                GetAdvanceInfo();
                AdvanceRate.text = m_adsucrate.ToString() + "%";
                AdvanceCostNum.text = m_advancedneed + "";
                AdvanceCost.text = m_furname;
                // The owned count turns red when below the need: owning 2 with a need of 5 shows
                // "[ff0000]2".
                if (m_advanceleft < m_advancedneed)
                {
                    AdvanceLeft.text = "[ff0000]" + m_advanceleft;
                }
                else
                {
                    AdvanceLeft.text = m_advanceleft + "";
                }
                AdvaceGold.text = m_advancegold + "";
                ResouceIcon.spriteName = m_resIcon;
                ResousceQuality.spriteName = "frame" + m_framequality;
                BuyBtn.SetActive(Furid > 0);

                ShowWearingId(m_curselectwing.Wearing, Putwearbtn,AdWearing, AdWearingName);
                ShowWingBelong(AdWearBelongIcon, AdWingBelong);
                // The Ready effect plays when the next tier uses a different model from the
                // current one, and is hidden otherwise.
                if(this.m_advanceItem !=null && m_curselectwing.Model != this.m_advanceItem.Model)
                {
                    ShowEff(WingEff.Ready, 1);
                }else  ShowEff(WingEff.Ready, -1);

            }
            else
            {
                m_curSelectPanel = "0";
                ChangePanel("0");
            }
        }
    }

    /// <summary>
    /// Opens the quick-buy dialog for the advance material, prefilled with the amount one advance
    /// needs; the reply goes to OnGetbuyShopItemRes.
    /// </summary>
    public void WingBuyFurClick(GameObject go)
    {
        var ui = AppRoot.GetInstance<GameUIManager>();
        ui.ShowFastBuyShow(Furid, 0, m_advancedneed, true, -1, OnGetbuyShopItemRes);
    }

    /// <summary>
    /// Adds the bought stack when one is returned, always deducts gold_bond as Ingot, and redraws
    /// the advance section when tab 1 is open so the owned count updates.
    /// </summary>
    private void OnGetbuyShopItemRes(BuyShopRes obj)
    {
         if (obj.bagItem != null)
         {
             PlayerData.AddProp(obj.bagItem);
             var ui = AppRoot.GetInstance<GameUIManager>();
             ui.ShowWord("" + LocalizationManager.Instance.GATData.Get("WingPanel.cs_39") + "");
         }

         PlayerCost goldcost = new PlayerCost { Ingot = obj.gold_bond };
         PlayerData.Cost(goldcost);
         if (m_curSelectPanel == "1")
         {
            MiddleWingAdvancedShowDefoult(true, true);
         }
         ShowCoinBag();
    }

    /// <summary>
    /// A wing with a non-zero BelongingId shows the bound model's name in green plus a gold
    /// localized suffix; any other wing, or no selection, hides the icon and text.
    /// </summary>
    private void ShowWingBelong(GameObject icon, UILabel belongingtext)
    {
        if (m_curselectwing != null && m_curselectwing.BelongingId > 0)
        {
            ModelConfigItem Item = ConfigManager.GetConfig<ModelConfigItem>(m_curselectwing.BelongingId);
            icon.SetActive(true);
            belongingtext.text = "[00ff00]" + Item.Name.ToString() + "   [FFD700]" + LocalizationManager.Instance.GATData.Get("WingPanel.cs_19") + "";
        }
        else
        {
            icon.SetActive(false);
            belongingtext.text = string.Empty;
        }
    }

    /// <summary>
    /// Scans every compound recipe for Equip1 equal to the given wing ID; if several match, the
    /// last one wins. The recipe ID is also used as the next wing's config ID.
    /// </summary>
    private void GetAdvanceId(string curid)
    {
        foreach (var item in ConfigManager.GetConfigs<EquipCompoundConfig>().Datas)
        {
            if (item.Equip1.ToString() == curid)
            {
                m_advanceID = item.ID;
            }
        }
    }

    /// <summary>
    /// Resolves the next tier of the selected wing. With no recipe, all advance fields are reset so
    /// the section shows zeros. Otherwise it reads the material, gold and rate from the recipe and
    /// sums every bag stack of the material into m_advanceleft.
    /// </summary>
    private void GetAdvanceInfo()
    {
        if (m_curselectwing != null)
        {
            m_advanceID = string.Empty;
            GetAdvanceId(m_curselectwing.ID);
            if (string.IsNullOrEmpty(m_advanceID))
            {
                m_advanceItem = null;
                m_advancedneed = 0;
                m_advancegold = 0;
                m_adsucrate = 0;
                Furid = 0;
                m_advanceleft = 0;
                m_resIcon = "" + (char)9;
                m_framequality = 1;
                m_furname = string.Empty;
            }
            else
            {
                var eItem = ConfigManager.GetConfig<EquipCompoundConfigItem>(m_advanceID);
                if (eItem != null)
                {
                    WingItemConfig wingItem = ConfigManager.GetConfig<WingItemConfig>(m_advanceID);
                    m_advanceItem = wingItem;
                    m_advancedneed = eItem.Equip2_count;
                    m_advancegold = eItem.UseGold;
                    // The rate is stored in hundredths and divided with integer division: 7550
                    // becomes 75, and 99 becomes 0.
                    m_adsucrate = eItem.SucessRate / 100;
                    Furid = eItem.Equip2;

                    PropConfigItem fur = ConfigManager.GetConfig<PropConfigItem>(eItem.Equip2);
                    // When the material has no prop config, the icon, frame and name keep the
                    // values from the previous wing.
                    if (fur != null)
                    {
                        m_resIcon = fur.Icon;
                        m_framequality = fur.Grade;
                        m_furname = fur.Name;
                    }
                    m_advanceleft = 0;
                    foreach (var item in PlayerData.GetBagProps())
                    {

                        if (item.RealID == eItem.Equip2.ToString())
                            m_advanceleft += item.Count;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shows the first `star` objects and hides the rest: a star of 3 lights three. A missing Stars
    /// array is skipped.
    /// </summary>
    private void ShowStar(int star)
    {
        if (Stars == null)
            return;

        for (int i = 0; i < Stars.Length; i++)
        {
            Stars[i].SetActive(i < star);
        }
    }
    #endregion

    #region MiddleMixUpWear
    /// <summary>
    /// Sets m_synthesisCount to the number of non-zero ingredient IDs in the recipe, from 0 to 4.
    /// </summary>
    private void CheckSynthesisCount(EquipCompoundConfigItem ecci)
    {
        m_synthesisCount = 0;

        CheckGetEquip(ecci.Equip1);
        CheckGetEquip(ecci.Equip2);
        CheckGetEquip(ecci.Equip3);
        CheckGetEquip(ecci.Equip4);

    }

    /// <summary>
    /// Counts one ingredient slot; an ID of 0 marks an unused slot and is not counted.
    /// </summary>
    private void CheckGetEquip(int equipID)
    {
        if (equipID != 0)
        {
            m_synthesisCount++;
        }
    }

    /// <summary>
    /// Clears every WingView, then fills the first four with the recipe's ingredients. WingViewLst
    /// needs at least four entries.
    /// </summary>
    private void InitWingView(EquipCompoundConfigItem ecci)
    {
        foreach (WingView wingView in WingViewLst)
        {
            wingView.Clear();
        }

        WingViewLst[0].SetData(ecci.Equip1, ecci.Equip1_count, ref m_synthesisCount);
        WingViewLst[1].SetData(ecci.Equip2, ecci.Equip2_count, ref m_synthesisCount);
        WingViewLst[2].SetData(ecci.Equip3, ecci.Equip3_count, ref m_synthesisCount);
        WingViewLst[3].SetData(ecci.Equip4, ecci.Equip4_count, ref m_synthesisCount);

    }

    /// <summary>
    /// Resets the belonging widgets and the Ready effect, then fills the mix section only when it
    /// is visible and a wing is selected.
    /// </summary>
    public void MiddleWingMixUpShowDefoult(bool isshow)
    {
        MixWearBelongIcon.SetActive(false);
        MixWingBelong.text = string.Empty;
        MiddleWingMixUp.SetActive(isshow);
        ShowEff(WingEff.Ready, -1);
        if (isshow)
        {
            if (m_curselectwing != null)
            {
                SynthesisSelectWing();
            }
        }
    }

    /// <summary>
    /// Shows the success rate as an integer percent (7550 gives "75%"), the wing description and
    /// the gold cost, and clears the current-name label.
    /// </summary>
    private void ShowWingData(EquipCompoundConfigItem ecci)
    {
        MixUpRate.text = ecci.SucessRate / 100 + "%";
        MixUpDes.text = m_curselectwing.Des;
        MixUpCost.text = ecci.UseGold.ToString();
        CurrentWingName.text = string.Empty;
    }

    /// <summary>
    /// 判断英雄是否已有该翅膀
    /// </summary>
    private void ShowIsheroOwnWing()
    {
        // The mix button is hidden, and the owned label shown, only when the player already has
        // this wing and it is bound to a model (BelongingId > 0). In every other case the button
        // stays available.
        if (IsOwnWing(m_curselectwing))
        {
            if (m_curselectwing.BelongingId > 0)
            {
                LbMixUpWingBelongOwnLabel.gameObject.SetActive(true);
                BtnMixupGameObject.SetActive(false);
            }
            else
            {
                LbMixUpWingBelongOwnLabel.gameObject.SetActive(false);
                BtnMixupGameObject.SetActive(true);
            }
        }
        else
        {
            LbMixUpWingBelongOwnLabel.gameObject.SetActive(false);
            BtnMixupGameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Refills m_wingownList from the bag's wing configs, then matches by ID, first against
    /// wearWingList and then against the bag list.
    /// </summary>
    private bool IsOwnWing(WingItem wingItem)
    {
        m_wingownList.Clear();
        foreach (GameData.BagPropData item in PlayerData.GetBagProps())
        {
            if (item.PropType == EmPropType.Wing)
            {
                WingItemConfig config = ConfigManager.GetConfig<WingItemConfig>(item.RealID);
                if (config == null)
                {
                    continue;
                }
                m_wingownList.Add(config);
            }

        }

        foreach (WingItem temp in wearWingList)
        {
            if (temp.ID == wingItem.ID)
            {
                return true;
            }
        }
        foreach (WingItemConfig item in m_wingownList)
        {
            if (item.ID == wingItem.ID)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Counts list entries with the given ID. Bag stacks are expanded one row per unit and worn
    /// wings are listed too, so a stack of 3 plus one worn copy gives 4.
    /// </summary>
    public int GetCurrentNun(string id)
    {
        int count = 0;
        if (m_ownWingList != null)
        {
            foreach (WingItem item in m_ownWingList)
            {
                if (item.ID == id)
                {
                    count++;
                }
            }
        }
        return count;
    }

    /// <summary>
    /// Starts the guarded compose coroutine for both the advance and the mix tabs.
    /// </summary>
    public void MixUpClick(GameObject obj)
    {
        StartCoroutine(WaitMixUpClick(obj));
    }

    /// <summary>
    /// Disables the clicked collider while NetMixUpClick runs and re-enables it afterwards.
    /// </summary>
    private IEnumerator WaitMixUpClick(GameObject o)
    {
        var cd = o.GetComponent<Collider>();
        if (cd != null)
        {
            cd.enabled = false;
        }
        if (cd != null)
        {
            yield return StartCoroutine(NetMixUpClick());
        }
        cd.enabled = true;
    }

    /// <summary>
    /// Uses a 20-frame window on m_mixuprefreshdelta, which the material and resolve actions also
    /// use with 50 frames. Tab 2 proceeds only when m_synthesisCount has dropped to zero or below.
    /// Any other tab needs at least the required advance material.
    /// </summary>
    private IEnumerator NetMixUpClick()
    {
        if (Time.frameCount - m_mixuprefreshdelta <= 20)
        {
            yield break;
        }
        m_mixuprefreshdelta = Time.frameCount;

        if (m_curSelectPanel == "2")
        {
            if (m_synthesisCount <= 0)
            {
                yield return StartCoroutine(MixupWing());
            }
            else
            {
                var ui = AppRoot.GetInstance<GameUIManager>();
                ui.ShowWord("" + LocalizationManager.Instance.GATData.Get("WingPanel.cs_27") + "" + LocalizationManager.Instance.GATData.Get("WingPanel.cs_20") + LocalizationManager.Instance.GATData.Get("WingPanel.cs_28"));
            }
        }
        else
        {
            if (m_advancedneed > m_advanceleft)
            {
                var ui = AppRoot.GetInstance<GameUIManager>();
                ui.ShowWord("" + LocalizationManager.Instance.GATData.Get("WingPanel.cs_29") + "");
                yield break;
            }
            yield return StartCoroutine(MixupWing());
        }
    }

    /// <summary>
    /// Hides every result effect, then chooses the compose ID. On tab 1 it is the next tier's ID,
    /// after refusing a wing at its highest tier, a missing next tier, or too little gold. On other
    /// tabs it is the selected wing's own ID. int.TryParse leaves id at 0 on a non-numeric ID.
    /// </summary>
    public IEnumerator MixupWing()
    {
        ShowEff(WingEff.AdFail, -1);
        ShowEff(WingEff.AdSuc, -1);
        ShowEff(WingEff.Change, -1);
        ShowEff(WingEff.MixFail, -1);
        ShowEff(WingEff.MixSuc, -1);
        NetworkManager net = AppRoot.GetInstance<NetworkManager>();
        int id = 0;
        if (m_curSelectPanel == "1")
        {
            if (m_curselectwing.IsHighest)
            {
                var ui = AppRoot.GetInstance<GameUIManager>();
                ui.ShowWord("" + LocalizationManager.Instance.GATData.Get("WingPanel.cs_30") + "");
                yield break;
            }

            if (m_advanceItem == null)
                yield break;

            int.TryParse(m_advanceItem.ID, out id);

            if (PlayerData.Gold < m_advancegold)
            {
                var ui = AppRoot.GetInstance<GameUIManager>();
                ui.ShowWord("" + LocalizationManager.Instance.GATData.Get("WingPanel.cs_31") + "");
                yield break;
            }


        }
        else
        {
            int.TryParse(m_curselectwing.ID, out id);
        }
        if (m_curSelectPanel != "2")
        {
            // A worn wing is advanced with the wearer's GeneralID passed along; a bag wing, or any
            // synthesis, sends only the ID.
            if (m_curselectwing.Wearing > 0)
            {
                yield return StartCoroutine(net.ComposeWing(MixupWingWingSucess, id, m_curselectwing.Wearing));
            }
            else
            {
                yield return StartCoroutine(net.ComposeWing(MixupWingWingSucess, id));
            }
        }
        else
        {
            yield return StartCoroutine(net.ComposeWing(MixupWingWingSucess, id));
        }
    }

    /// <summary>
    /// Handles the compose reply for the mix tab and the advance tab; a null reply is ignored. Both
    /// paths apply the bag and currency changes through SynthesisSuccess or SynthesisFailure.
    /// </summary>
    public void MixupWingWingSucess(WingComposeRes obj)
    {
        if (obj == null)
        {
            return;
        }

        if (m_curSelectPanel == "2")
        {
            var g = AppRoot.GetInstance<GameUIManager>();
            if (obj.suc)
            {
                g.ShowWord("" + LocalizationManager.Instance.GATData.Get("WingPanel.cs_32") + "");
                SynthesisSuccess(obj);
                ShowEff(WingEff.MixSuc, 1);
            }
            else
            {
                g.ShowWord("" + LocalizationManager.Instance.GATData.Get("WingPanel.cs_33") + "");
                SynthesisFailure(obj);
                ShowEff(WingEff.MixFail, 1);
            }
            MiddleWingMixUpShowDefoult(true);

        }
        else
        {

            var ui = AppRoot.GetInstance<GameUIManager>();
            if (obj.suc)
            {

                SynthesisSuccess(obj);
                // The list position is taken from the active cell before the selection is
                // replaced, so the new wing goes back into the same row.
                int index = m_curLeftWingUI.DataIndex;
                ui.ShowWord("" + LocalizationManager.Instance.GATData.Get("WingPanel.cs_34") + "");
                // StarLevel is read from the wing before the upgrade, so the Change effect plays
                // when advancing from star 5.
                if (m_curselectwing.StarLevel == 5)
                {
                    ShowEff(WingEff.Change, 1);
                }

                // A returned newItem means the upgraded wing is now in the bag: the selection
                // becomes a WingItemProp at that slot with the next tier's config. If the old
                // entry was not a WingItemProp, the selection is left unchanged.
                if (obj.newItem != null)
                {
                    WingItemProp oldWing = m_curselectwing as WingItemProp;
                    if (oldWing != null)
                    {
                        m_curselectwing = new WingItemProp(m_advanceItem, obj.newItem.b_index);
                    }
                }
                else
                {
                    // No newItem means a worn wing was upgraded in place. The wearer's battle data
                    // is replaced, and a new WingItem keeps the same Wearing.
                    if (m_curselectwing.Wearing > 0)
                    {
                        RedHeroData hero = PlayerData.GetRedHero(m_curselectwing.Wearing);
                        if (hero != null)
                        {
                            PlayerData.ChangeHero(hero, new RedHeroBattleData(obj.general));
                        }
                    }
                    int wearing = m_curselectwing.Wearing;
                    m_curselectwing = new WingItem(m_advanceItem);
                    m_curselectwing.Wearing = wearing;
                }

                if (m_ownWingList != null)
                {
                    m_ownWingList[index] = m_curselectwing;
                }
                m_curLeftWingUI.ShowInfo(m_curselectwing);
                ShowEff(WingEff.AdSuc, 1);
                // The star effect uses the new StarLevel, so reaching star 3 lights StarEff[2].
                ShowEff(WingEff.Star, m_curselectwing.StarLevel);
            }
            else
            {
                ShowEff(WingEff.AdFail, 1);
                ui.ShowWord("" + LocalizationManager.Instance.GATData.Get("WingPanel.cs_35") + "");
                SynthesisFailure(obj);

            }
            RefreshLeftList((m_listPage - 1) * 6);
            // ischange is false so the star effect just started is not hidden by the redraw.
            MiddleWingAdvancedShowDefoult(true, false);
            RightAttriShowDefoult(true);
        }
        ShowCoinBag();
    }

    #endregion
    #region MiddleMixupMat

    /// <summary>
    /// Lists only three fixed recipe IDs from the compound config, wrapped as WingMatItem and
    /// sorted numerically by ID.
    /// </summary>
    private void GetWingMatList()
    {
        if (m_ownWingMatList != null)
        {
            m_ownWingMatList.Clear();
        }
        foreach (EquipCompoundConfigItem item in ConfigManager.GetConfigs<EquipCompoundConfig>().Datas)
        {
            if (Convert.ToInt32(item.ID) == 6600003 ||
                Convert.ToInt32(item.ID) == 6700003 ||
                Convert.ToInt32(item.ID) == 6800010 
                )
            {
                WingMatItem wingMat = new WingMatItem(item);
                m_ownWingMatList.Add(wingMat);
            }
        }
        m_ownWingMatList.Sort((WingMatItem x1, WingMatItem x2) => { return Int32.Parse(x1.ID).CompareTo(Int32.Parse(x2.ID)); });
    }

    /// <summary>
    /// Material-list version of LeftWingShowDefoult: page count = size divided by six and rounded
    /// up, at least 1, starting on page 1. It overwrites the shared paging fields.
    /// </summary>
    private void LeftMatShowDefoult(bool isshow)
    {
        LeftMatObject.SetActive(isshow);
        if (isshow)
        {
            m_maxPage = 1;
            if (m_ownWingMatList != null && m_ownWingMatList.Count > 0)
            {
                if (m_ownWingMatList.Count % 6 == 0)
                {
                    m_maxPage = m_ownWingMatList.Count / 6;
                }
                else
                {
                    m_maxPage = m_ownWingMatList.Count / 6 + 1;
                }
            }
            if (m_ownWingMatList != null)
            {
                m_listPage = 1;
            }
            PageTextMat.text = m_listPage + "/" + m_maxPage;
            ShowPageMatList();
        }
    }

    /// <summary>
    /// Clears every material highlight, then fills the material cells for the current page from
    /// (m_listPage - 1) * 6.
    /// </summary>
    private void ShowPageMatList()
    {
        ClearMatItemSelect();
        ShowWingMatList((m_listPage - 1) * 6);
    }
    /// <summary>
    /// Picks the selected recipe as ShowWingList does: the first cell on page 1 if filled, else the
    /// first item of the page. It then redraws the material section.
    /// </summary>
    private void ShowWingMatList(int index)
    {
        RefreshLeftMatList(index);
        m_curLeftWingMatUI = m_leftWingUIMatList[0];
        if (m_leftWingUIMatList[0].Info != null && m_listPage == 1)
        {
            m_curselectwingmat = m_leftWingUIMatList[0].Info;
            m_leftWingUIMatList[0].Select(true);
        }
        if (m_listPage > 1)
        {
            m_curselectwingmat = m_ownWingMatList[index];
            m_leftWingUIMatList[0].Info = m_curselectwingmat;
            m_leftWingUIMatList[0].Select(true);
        }
        MiddleWingMaterialMixUpDefoult(true);
        leftMatList.Reposition();
    }

    /// <summary>
    /// Pools six material cells from WingMatListControl, wired to WingMatListClick. Each cell shows
    /// the recipe at index + i, or empty past the end.
    /// </summary>
    private void RefreshLeftMatList(int index)
    {
        for (int i = 0; i < 6; i++)
        {
            if (i < m_leftWingUIMatList.Count)
            {
                m_leftWingUIMatList[i].gameObject.SetActive(true);
            }
            else
            {
                var go = Instantiate(WingMatListControl);
                m_leftWingUIMatList.Add(go.GetComponent<WingUIInterface>());
                go.transform.parent = leftMatList.transform;
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = new Vector3(0, 0, -1);
                go.GetComponent<UIButtonMessage>().target = gameObject;
                go.GetComponent<UIButtonMessage>().functionName = "WingMatListClick";
                go.name = "wingcell" + (i + 1);
            }

            if (m_ownWingMatList != null && m_ownWingMatList.Count > index)
            {
                m_leftWingUIMatList[i].GetComponent<WingUIInterface>().Show(m_ownWingMatList[index]);
                m_leftWingUIMatList[i].GetComponent<WingUIInterface>().DataIndex = index;
            }
            else
            {
                m_leftWingUIMatList[i].GetComponent<WingUIInterface>().Show(null);
            }

            index++;
        }
    }

    /// <summary>
    /// Hides the Ready effect and toggles the material section; its contents are filled only when a
    /// recipe is selected.
    /// </summary>
    private void MiddleWingMaterialMixUpDefoult(bool isshow)
    {
        ShowEff(WingEff.Ready, -1);
        MiddleWingMaterialMixUp.SetActive(isshow);
        if (isshow)
        {
            if (m_curselectwingmat != null)
            {
                SysnthesisSelectWingMatToMixUp();
            }
        }
    }

    /// <summary>
    /// Reads the bag counts first, because ShowWingMatMixUpInfo prints the values GetBagWingMat
    /// just stored.
    /// </summary>
    private void SysnthesisSelectWingMatToMixUp()
    {
        GetBagWingMat();
        ShowWingMatMixUpInfo();
    }


    /// <summary>
    /// Forwards to ShowWingMatInfo, which draws the recipe header and its four ingredient slots.
    /// </summary>
    private void ShowWingMatMixUpInfo()
    {
        ShowWingMatInfo();
    }

    /// <summary>
    /// 判断用户是否含有对应材料
    /// </summary>
    private void GetBagWingMat()
    {
        // All counts are reset, then each bag stack is compared with the four ingredient IDs and
        // the result ID. A later matching stack overwrites an earlier one instead of adding to it.
        // RealID must be a numeric string for Convert.ToInt32. The need counts change only when
        // the recipe config exists.
        wingMatCount1 = wingMatCount2 = wingMatCount3 = wingMatCount4 = wingMatOwnCount = 0;
        foreach (var item in PlayerData.GetBagProps())
        {
            if (Convert.ToInt32(item.RealID) == m_curselectwingmat.Equip1)
            {
                wingMatCount1 = item.Count;
            }
            if (Convert.ToInt32(item.RealID) == m_curselectwingmat.Equip2)
            {
                wingMatCount2 = item.Count;
            }
            if (Convert.ToInt32(item.RealID) == m_curselectwingmat.Equip3)
            {
                wingMatCount3 = item.Count;
            }
            if (Convert.ToInt32(item.RealID) == m_curselectwingmat.Equip4)
            {
                wingMatCount4 = item.Count;
            }
            if (Convert.ToInt32(item.RealID) == Convert.ToInt32(m_curselectwingmat.ID))
            {
                wingMatOwnCount = item.Count;

            }


        }
        EquipCompoundConfigItem config = ConfigManager.GetConfig<EquipCompoundConfigItem>(m_curselectwingmat.ID);
        if (config != null)
        {
            wingMatNeedCount1 = config.Equip1_count;
            wingMatNeedCount2 = config.Equip2_count;
            wingMatNeedCount3 = config.Equip3_count;
            wingMatNeedCount4 = config.Equip4_count;
        }
    }

    /// <summary>
    /// Hides the four hero-piece icons, then shows the recipe's rate, gold cost and owned count:
    /// green when at least one is owned, red at zero. It then draws the result icon, name,
    /// description and the four ingredient slots.
    /// </summary>
    private void ShowWingMatInfo()
    {
        ShowHeroIcon(false);
        EquipCompoundConfigItem ecci = ConfigManager.GetConfig<EquipCompoundConfigItem>(m_curselectwingmat.ID);
        if (ecci != null)
        {
            LabelWingMatMixRate.text = ecci.SucessRate / 100 + "%";
            LabelWingMixCostCount.text = ecci.UseGold.ToString();
            if (wingMatOwnCount > 0)
            {
                LabelWingOwnCount.text = "[69E80D]" + wingMatOwnCount;
            }
            else
            {
                LabelWingOwnCount.text = "[E43D06]" + wingMatOwnCount;
            }
        }
        PropConfigItem pci = ConfigManager.GetConfig<PropConfigItem>(m_curselectwingmat.ID);
        if (pci != null)
        {
            WingMixIcon.spriteName = pci.Icon.ToString();
            LabelWingMatName.text = pci.Name.ToString();
            LabelWingDes.text = pci.Des;
        }
        ShowWingMixMatSimple(WingMixMat1, heroPieceicon1, LabelWingMixMat1, LabelWingMixMatCount1, wingMatNeedCount1, wingMatCount1, m_curselectwingmat.Equip1);
        ShowWingMixMatSimple(WingMixMat2, heroPieceicon2, LabelWingMixMat2, LabelWingMixMatCount2, wingMatNeedCount2, wingMatCount2, m_curselectwingmat.Equip2);
        ShowWingMixMatSimple(WingMixMat3, heroPieceicon3, LabelWingMixMat3, LabelWingMixMatCount3, wingMatNeedCount3, wingMatCount3, m_curselectwingmat.Equip3);
        ShowWingMixMatSimple(WingMixMat4, heroPieceicon4, LabelWingMixMat4, LabelWingMixMatCount4, wingMatNeedCount4, wingMatCount4, m_curselectwingmat.Equip4);
    }

    /// <summary>
    /// Shows or hides the hero-piece icon on all four ingredient slots together.
    /// </summary>
    private void ShowHeroIcon(bool isshow)
    {
        heroPieceicon1.gameObject.SetActive(isshow);
        heroPieceicon2.gameObject.SetActive(isshow);
        heroPieceicon3.gameObject.SetActive(isshow);
        heroPieceicon4.gameObject.SetActive(isshow);
    }
    /// <summary>
    /// Draws one ingredient slot. The hero-piece icon shows when the prop's TypeDes equals a string
    /// joined from two localized entries. A need of 0 or below draws a blank frame1 slot; otherwise
    /// the slot shows the icon, the name and "(have/need)".
    /// </summary>
    private void ShowWingMixMatSimple(UISprite sprite, UISprite heroicon, UILabel spriteName, UILabel label, int needcount, int count, int id)
    {
        PropConfigItem pci = ConfigManager.GetConfig<PropConfigItem>(id);
        if (pci != null)
        {
            if (pci.TypeDes == "" + LocalizationManager.Instance.GATData.Get("WingPanel.cs_21") + "﹀"+LocalizationManager.Instance.GATData.Get("WingPanel.cs_22") + "")
            {
                heroicon.gameObject.SetActive(true);
            }
            else
            {
                heroicon.gameObject.SetActive(false);
            }
        }
        if (needcount <= 0)
        {

            sprite.spriteName = "frame1";
            spriteName.text = " ";
            label.text = " ";
        }
        else if (pci != null)
        {
            sprite.spriteName = pci.Icon.ToString();
            spriteName.text = pci.Name.ToString();
            label.text = GetStrByCompare(count, needcount);
        }
    }

    /// <summary>
    /// Hides every result effect before the new attempt, then starts the guarded material-mix
    /// coroutine.
    /// </summary>
    public void MixMatUpClick(GameObject sender)
    {
        ShowEff(WingEff.AdFail, -1);
        ShowEff(WingEff.AdSuc, -1);
        ShowEff(WingEff.Change, -1);
        ShowEff(WingEff.MixFail, -1);
        ShowEff(WingEff.MixSuc, -1);
        StartCoroutine(WaitMixUpMatClick(sender));
    }

    /// <summary>
    /// Disables the clicked collider while NetMixUpMatClick runs and re-enables it afterwards.
    /// </summary>
    private IEnumerator WaitMixUpMatClick(GameObject o)
    {
        var cd = o.GetComponent<Collider>();
        if (cd != null)
        {
            cd.enabled = false;
        }
        if (cd != null)
        {
            yield return StartCoroutine(NetMixUpMatClick());
        }
        cd.enabled = true;
    }

    /// <summary>
    /// Throttled at 50 frames on the shared m_mixuprefreshdelta. Every slot must own at least its
    /// need; unused slots need 0 and always pass. The request coroutine is started without waiting
    /// on it.
    /// </summary>
    private IEnumerator NetMixUpMatClick()
    {
        if (Time.frameCount - m_mixuprefreshdelta <= 50)
        {
            yield break;
        }
        m_mixuprefreshdelta = Time.frameCount;
        var ui = AppRoot.GetInstance<GameUIManager>();
        if (CompareMaxMix(wingMatCount1, wingMatNeedCount1) && CompareMaxMix(wingMatCount2, wingMatNeedCount2) && CompareMaxMix(wingMatCount3, wingMatNeedCount3) && CompareMaxMix(wingMatCount4, wingMatNeedCount4))
        {
            StartCoroutine(WingMatMixUpToSuccess());
        }
        else
        {
            ui.ShowWord("" + LocalizationManager.Instance.GATData.Get("WingPanel.cs_40") + "、" + LocalizationManager.Instance.GATData.Get("WingPanel.cs_41") + "", Color.red);
        }
    }

    /// <summary>
    /// True when the owned count is at least the need; an exact match such as 3 of 3 passes.
    /// </summary>
    private bool CompareMaxMix(int wingMatCount, int labelwingCount)
    {
        if (wingMatCount < labelwingCount)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Wraps "have/need" in parentheses with "have" coloured: 5 of 5 gives "([69E80D]5[-]/5)", 2 of
    /// 5 gives "([E43D06]2[-]/5)".
    /// </summary>
    private string GetStrByCompare(int wingMatCount, int labelwingCount)
    {
        string colorStr = null;
        if (CompareMaxMix(wingMatCount, labelwingCount))
        {
            //绿色
            colorStr = "([69E80D]" + wingMatCount + "[-]/" + labelwingCount + ")";
        }
        else
        {
            colorStr = "([E43D06]" + wingMatCount + "[-]/" + labelwingCount + ")";
        }
        return colorStr;
    }

    /// <summary>
    /// Sends the create request for the selected recipe ID, or nothing when the network manager or
    /// the recipe is missing.
    /// </summary>
    private IEnumerator WingMatMixUpToSuccess()
    {
        NetworkManager net = AppRoot.GetInstance<NetworkManager>();
        if (net != null)
        {
            if (m_curselectwingmat != null)
            {
                yield return StartCoroutine(net.CreateWing(MixUpWingToSuccess, m_curselectwingmat.ID));
            }
        }
    }

    /// <summary>
    /// Shows a result message and effect, applies the bag and currency changes, then redraws the
    /// coin labels and the material section with the new counts.
    /// </summary>
    public void MixUpWingToSuccess(WingComposeRes obj)
    {
        var ui = AppRoot.GetInstance<GameUIManager>();
        if (obj.suc)
        {
            ui.ShowWord("" + LocalizationManager.Instance.GATData.Get("WingPanel.cs_42") + "");
            SynthesisSuccess(obj);
            ShowEff(WingEff.MixSuc, 1);
        }
        else
        {
            ui.ShowWord("" + LocalizationManager.Instance.GATData.Get("WingPanel.cs_43") + "", Color.red);
            SynthesisFailure(obj);
            ShowEff(WingEff.MixFail, 1);
        }
        ShowCoinBag();
        MiddleWingMaterialMixUpDefoult(true);
    }

    #endregion

    #region MiddleResolveWear

    /// <summary>
    /// Hides the Ready effect and toggles the resolve section. With a selection it draws the wing
    /// and its yields; without one it blanks the icon, the material slots and the labels.
    /// </summary>
    private void MiddleWingResolve(bool isshow)
    {
        ShowEff(WingEff.Ready, -1);
        MiddleWingResolveObject.SetActive(isshow);
        if (isshow)
        {
            if (m_curselectwing != null)
            {
                ShowWingBelong(WingResovleBelongIcon, WingResolveBelong);
                SysnthesisSelectWingToResolve();
                ShowResolveMatsList();
            }
            else
            {
                ShowWingBelong(WingResovleBelongIcon, WingResolveBelong);
                ResolveIcon.spriteName = "bgmask";
                ShowResolveMatItem(false);
                ShowSuccessLabel();
            }
        }
    }

    /// <summary>
    /// Only the hide case is handled: the four slots get bgmask and their counts are emptied. A
    /// call with true changes nothing.
    /// </summary>
    private void ShowResolveMatItem(bool isShow)
    {
        if (!isShow)
        {
            this.ResolveMat1.spriteName = "bgmask";
            this.ResolveMat2.spriteName = "bgmask";
            this.ResolveMat3.spriteName = "bgmask";
            this.ResolveMat4.spriteName = "bgmask";

            LabelResolvbemat1CountLabel.text = string.Empty;
            LabelResolvbemat2CountLabel.text = string.Empty;
            LabelResolvbemat3CountLabel.text = string.Empty;
            LabelResolvbemat4CountLabel.text = string.Empty;

        }
    }
    /// <summary>
    /// Forwards to ShowResolveInfo, which fills the resolve header for the selected wing.
    /// </summary>
    private void SysnthesisSelectWingToResolve()
    {
        ShowResolveInfo();
    }

    /// <summary>
    /// Fills the resolve header from the selected wing: icon, name, quality, star count and who
    /// wears it. The wearer is looked up with GetRedHero, or a localized text is shown for an
    /// unworn wing.
    /// </summary>
    private void ShowResolveInfo()
    {

        PropConfigItem pci = ConfigManager.GetConfig<PropConfigItem>(m_curselectwing.ID);
        if (pci != null)
        {
            ResolveIcon.spriteName = pci.Icon;
        }
        LabelResolveWingName.text = m_curselectwing.WingName;
        LabelResolvejie.text = m_curselectwing.Quality.ToString();
        LabelResolveStar.text = m_curselectwing.StarLevel.ToString();
        if (m_curselectwing.Wearing > 0)
        {
            string heroname = PlayerData.GetRedHero(m_curselectwing.Wearing).ModelData.Name;
            LabelResolveHeroName.text = "[69E80D]" + heroname;
            LabelResolveHeroName.color = new UnityEngine.Color(113f, 241f, 43f);
        }
        else
        {
            LabelResolveHeroName.text = "" + LocalizationManager.Instance.GATData.Get("WingPanel.cs_23") + "";
            LabelResolveHeroName.color = new UnityEngine.Color(112f, 233f, 255f);
        }
        ShowStarCount(m_curselectwing.StarLevel);
    }

    /// <summary>
    /// Resets every star sprite to swing2_3, then sets the first count of them to swing2_1. A count
    /// above StarList.Length throws on the second loop.
    /// </summary>
    void ShowStarCount(int count)
    {
        for (int i = 0; i < StarList.Length; i++)
        {
            StarList[i].GetComponent<UISprite>().spriteName = "swing2_3";
        }
        for (int i = 0; i < count; i++)
        {
            StarList[i].GetComponent<UISprite>().spriteName = "swing2_1";
        }
        if (count == 0)
        {
            for (int i = 0; i < StarList.Length; i++)
            {
                StarList[i].GetComponent<UISprite>().spriteName = "swing2_3";
            }
        }
    }

    /// <summary>
    /// Draws the four yields from the wing's resolve config and stores their counts for the reward
    /// popup; with no config, the previous counts are kept.
    /// </summary>
    private void ShowResolveMatsList()
    {
        var wci = ConfigManager.GetConfig<WingResolveItemConfig>(m_curselectwing.ID);
        if (wci != null)
        {
            ShowResolveIcon(ResolveMat1, LabelResolveMat1, LabelResolvbemat1CountLabel, wci.ResolveEquit1Count, wci.ResolveEquit1ID);
            ShowResolveIcon(ResolveMat2, LabelResolveMat2, LabelResolvbemat2CountLabel, wci.ResolveEquit2Count, wci.ResolveEquit2ID);
            ShowResolveIcon(ResolveMat3, LabelResolveMat3, LabelResolvbemat3CountLabel, wci.ResolveEquit3Count, wci.ResolveEquit3ID);
            ShowResolveIcon(ResolveMat4, LabelResolveMat4, LabelResolvbemat4CountLabel, wci.ResolveEquit4Count, wci.ResolveEquit4ID);

            countmat1 = wci.ResolveEquit1Count;
            countmat2 = wci.ResolveEquit2Count;
            countmat3 = wci.ResolveEquit3Count;
            countmat4 = wci.ResolveEquit4Count;
        }
    }

    /// <summary>
    /// Shows a yield's name, icon and count; an ID with no prop config leaves the slot as bgmask
    /// with empty labels.
    /// </summary>
    private void ShowResolveIcon(UISprite sprite, UILabel label, UILabel countLabel, int count, int id)
    {
        PropConfigItem pci = ConfigManager.GetConfig<PropConfigItem>(id);
        if (pci != null)
        {
            label.text = pci.Name.ToString();
            sprite.spriteName = pci.Icon;
            countLabel.text = count.ToString();
        }
        else
        {
            sprite.spriteName = "bgmask";
            label.text = string.Empty;
            countLabel.text = string.Empty;
        }
    }

    /// <summary>
    /// A ResolveIcon set to bgmask means no wing is selected or one was just resolved, so a warning
    /// is shown instead of a request.
    /// </summary>
    public void ResolveClick(GameObject obj)
    {
        if (ResolveIcon.spriteName == "bgmask")
        {
            var ui = AppRoot.GetInstance<GameUIManager>();
            ui.ShowWord("" + LocalizationManager.Instance.GATData.Get("WingPanel.cs_44") + "、" + LocalizationManager.Instance.GATData.Get("WingPanel.cs_45") + "!", Color.red);
        }
        else
        {
            StartCoroutine(WaitResolveClick(obj));
        }
    }

    /// <summary>
    /// Disables the clicked collider while NetResolveClick runs and re-enables it afterwards.
    /// </summary>
    private IEnumerator WaitResolveClick(GameObject o)
    {
        var cd = o.GetComponent<Collider>();
        if (cd != null)
        {
            cd.enabled = false;
        }
        if (cd != null)
        {
            yield return StartCoroutine(NetResolveClick());
        }
        cd.enabled = true;
    }

    /// <summary>
    /// Checks run in order, so a wing with a non-zero BelongingId always asks for confirmation,
    /// even when it is worn. Otherwise a worn wing is refused, quality 5 or above asks for
    /// confirmation, and anything else resolves at once. Shares the 50-frame window with material
    /// mixing.
    /// </summary>
    private IEnumerator NetResolveClick()
    {
        if (Time.frameCount - m_mixuprefreshdelta <= 50)
        {
            yield break;
        }
        m_mixuprefreshdelta = Time.frameCount;

        if (m_curselectwing.BelongingId > 0)
        {
            var ui = AppRoot.GetInstance<GameUIManager>();
            ui.ShowConfirm("" + LocalizationManager.Instance.GATData.Get("WingPanel.cs_46") + "、" + LocalizationManager.Instance.GATData.Get("WingPanel.cs_47") + "!", DoResolve, DontResolve);
        }
        else if (m_curselectwing.Wearing > 0)
        {
            var ui = AppRoot.GetInstance<GameUIManager>();
            ui.ShowWord(LocalizationManager.Instance.GATData.Get("WingPanel.cs_24"), Color.red);
        }
        else if (m_curselectwing.Quality >= 5)
        {
            var ui = AppRoot.GetInstance<GameUIManager>();
            ui.ShowConfirm("" + LocalizationManager.Instance.GATData.Get("WingPanel.cs_28") + LocalizationManager.Instance.GATData.Get("WingPanel.cs_29") + LocalizationManager.Instance.GATData.Get("WingPanel.cs_30") + m_curselectwing.Quality + "，" + LocalizationManager.Instance.GATData.Get("WingPanel.cs_48") + "!", DoResolve, DontResolve);
        }
        else
        {
            StartCoroutine(ResolveToSuccess());
        }
    }

    /// <summary>
    /// Confirm callback: runs the resolve request.
    /// </summary>
    private void DoResolve()
    {
        StartCoroutine(ResolveToSuccess());
    }

    /// <summary>
    /// Cancel callback: left empty, so declining keeps the wing and changes nothing.
    /// </summary>
    private void DontResolve()
    {
    }

    /// <summary>
    /// Only a WingItemProp carries a bag Index, so only bag wings are sent; a worn wing listed as a
    /// plain WingItem sends no request.
    /// </summary>
    private IEnumerator ResolveToSuccess()
    {
        NetworkManager net = AppRoot.GetInstance<NetworkManager>();
        if (net != null)
        {
            WingItemProp wing = m_curselectwing as WingItemProp;
            if (wing != null)
            {
                yield return StartCoroutine(net.ResolveWing(ResolveWingSuccess, wing.Index));
            }
        }
    }

    /// <summary>
    /// Adds each returned item to the bag and collects them for the reward popup. It then drops the
    /// resolved row at the active cell's DataIndex, deletes the source bag slot and resets the
    /// resolve display. The list row must be removed before the repaging in
    /// ShowResolveAfterLeftWingUI reads the count.
    /// </summary>
    public void ResolveWingSuccess(WingResolveRes obj)
    {
        ClearItemSelect();
        ResolveIcon.spriteName = "bgmask";

        List<SerBagPropData> serBagDateList = new List<SerBagPropData>();
        foreach (var item in obj.bagItems)
        {
            SerBagPropData serBagData = new SerBagPropData() { b_index = item.b_index, item_count = item.item_count, item_id = item.item_id.ToString() };
            WingbagSata(serBagData);
            serBagDateList.Add(serBagData);
        }
        ShowRewardRes(serBagDateList);
        m_ownWingList.RemoveAt(m_curLeftWingUI.DataIndex);
        WingBagAddAndDel(obj.index.ToString(), null);
        ShowStarCount(0);
        ShowSuccessLabel();
        ShowResolveMatItem(false);
        WingResovleBelongIcon.SetActive(false);
        WingResolveBelong.text = string.Empty;
        ShowResolveAfterLeftWingUI();


    }

    /// <summary>
    /// Counts rows whose resolve config has isResolve 0. When no resolvable rows are left (or the
    /// list is empty), only the first cell is blanked; otherwise the list is paged again.
    /// </summary>
    private void ShowResolveAfterLeftWingUI()
    {

        int index = 0;
        foreach (WingItem item in m_ownWingList)
        {
            int resolve = ConfigManager.GetConfig<WingResolveItemConfig>(item.ID).isResolve;
            if(resolve == 0)
            {
                index++;
            }
        }

        if (this.m_ownWingList.Count - index <=0)
        {
            m_leftWingUIList[0].Show(null);
        }
        else
        {
            ShowResolveAfterMat();
        }
    }

    /// <summary>
    /// Writes the placeholder texts shown after a resolve or when nothing is selected, with "0"
    /// before the quality and star suffixes, and clears the four yield names.
    /// </summary>
    private void ShowSuccessLabel()
    {
        LabelResolveWingName.text = "" + LocalizationManager.Instance.GATData.Get("WingPanel.cs_49") + "";
        LabelResolvejie.text = "0" + LocalizationManager.Instance.GATData.Get("WingPanel.cs_50") + "";
        LabelResolveStar.text = "0" + LocalizationManager.Instance.GATData.Get("WingPanel.cs_51") + "";
        LabelResolveHeroName.text = "" + LocalizationManager.Instance.GATData.Get("WingPanel.cs_31") + "";
        LabelResolveMat1.text = string.Empty;
        LabelResolveMat2.text = string.Empty;
        LabelResolveMat3.text = string.Empty;
        LabelResolveMat4.text = string.Empty;
    }

    /// <summary>
    /// Recomputes the page count after a removal. When the new size is a multiple of six and the
    /// page is not 1, the page steps back one: 13 wings on page 3 become 12, so the page count and
    /// the page both become 2. An empty list only repositions the grid.
    /// </summary>
    private void ShowResolveAfterMat()
    {
        if (m_ownWingList != null && m_ownWingList.Count > 0)
        {
            if (m_ownWingList.Count % 6 == 0)
            {
                m_maxPage = m_ownWingList.Count / 6;
                if (m_listPage == 1)
                {
                    PageText.text = m_listPage + "/" + m_maxPage;
                    RefreshLeftList((m_listPage - 1) * 6);
                }
                else
                {
                    m_listPage -= 1;
                    PageText.text = m_listPage + "/" + m_maxPage;
                    RefreshLeftList((m_listPage - 1) * 6);
                }
            }
            else
            {
                m_maxPage = m_ownWingList.Count / 6 + 1;
                PageText.text = m_listPage + "/" + m_maxPage;
                RefreshLeftList((m_listPage - 1) * 6);

            }
        }
        LeftList.Reposition();
    }

    /// <summary>
    /// Selects which effect ShowEff toggles. None has no case there, so passing it changes nothing.
    /// </summary>
    public enum WingEff
    {
        None = 0,
        Star = 1,
        AdSuc = 2,
        AdFail = 3,
        MixSuc = 4,
        MixFail = 5,
        Change = 6,
        Ready = 7,
    }

    /// <summary>
    /// Adds each resolved item to PlayerData and lists the non-zero yield counts from the last
    /// ShowResolveMatsList in slot order, then shows them together in the multi-item popup. A null
    /// list shows nothing.
    /// </summary>
    private void ShowRewardRes(List<SerBagPropData> obj)
    {

        if (obj != null)
        {
            List<SerBagPropData> bagObj = new List<SerBagPropData>();
            List<int> intList = new List<int>();
            foreach (SerBagPropData item in obj)
            {
                bagObj.Add(item);
                PlayerData.AddProp(item);
            }
            if (countmat1 != 0)
            {
                intList.Add(countmat1);
            }
            if (countmat2 != 0)
            {
                intList.Add(countmat2);
            }
            if (countmat3 != 0)
            {
                intList.Add(countmat3);
            }
            if (countmat4 != 0)
            {
                intList.Add(countmat4);
            }
            PackageReward data = new PackageReward();
            data.items = bagObj;
            data.itemCounts = intList;
            var g = AppRoot.GetInstance<GameUIManager>();
            g.ShowManyItem(data, null);
        }
    }
    #endregion
}
