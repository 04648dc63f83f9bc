/*
 * Drives a two-column guide panel. The left grid lists categories from SecretaryConfig, and the
 * right grid lists the entries of the selected category that the player's level has unlocked. Both
 * grids reuse pooled controls in STypeList and SItemList and clone the prefabs only when a pool
 * runs short. ShowInfo fills the left side and selects its first entry. Category clicks come back
 * through StrongTypeSelectClick, and an entry's go-to button comes back through GotoStrongerClick,
 * which parses the entry's link fields and passes them to SecretaryGoTO to open another UI, load a
 * scene or close the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class SecretaryPanel : PopUIPanel
{
    /// <summary>
    /// Prefab cloned for a left-hand category button once STypeList has no free control left. It
    /// must carry a SecretaryTypeControl.
    /// </summary>
    public GameObject SecretaryTypeControl;
    /// <summary>
    /// Prefab cloned for a right-hand entry once SItemList has no free control left. It must carry
    /// a StrongItemControl.
    /// </summary>
    public GameObject SItemControlPrefab;
    public UIGrid LeftScroller;
    public UIGrid RightScroller;

    /// <summary>
    /// Controls are kept across calls and reused by index; hidden ones are re-activated rather than
    /// destroyed.
    /// </summary>
    public List<SecretaryTypeControl> STypeList;
    public List<StrongItemControl> SItemList;
    public SecretaryPanel()
    {
    }
    /// <summary>
    /// Nothing happens if SecretaryConfig is not loaded. Entries go to slots 0, 1, 2 and onward in
    /// config order, so the left list follows the config's order.
    /// </summary>
    public void ShowInfo()
    {
        SecretaryConfig mSC = ConfigManager.GetConfigs<SecretaryConfig>();
        if (mSC != null)
        {
            int stCt = 0;
            foreach (SecretaryConfigItem mSCI in mSC.Datas)
            {
                // A null entry is skipped without taking a slot, so stCt counts only the
                // categories that are shown.
                if (mSCI == null)
                    continue;
                // When every pooled control is in use, a new one is cloned, added to the pool and
                // parented under the left grid. Otherwise the pooled control at this index is
                // re-activated.
                if (stCt >= STypeList.Count)
                {
                    GameObject newSTObj = GameObject.Instantiate(SecretaryTypeControl) as GameObject;
                    STypeList.Add(newSTObj.GetComponent<SecretaryTypeControl>());
                    newSTObj.transform.parent = LeftScroller.transform;
                    newSTObj.transform.localScale = Vector3.one;
                    newSTObj.transform.localPosition = new Vector3(0, 0, -1);
                    // Drag and scroll events on the button go to the grid's parent, and the
                    // button's message targets this panel, so a click reaches the panel with the
                    // button as sender.
                    newSTObj.GetComponent<SecretaryTypeControl>().norbtn.GetComponent<UIForwardEvents>().target = LeftScroller.transform.parent.gameObject;
                    newSTObj.GetComponent<SecretaryTypeControl>().norbtn.target = gameObject;
                }
				else
				{
					STypeList[stCt].gameObject.SetActive(true);
				}
				
                STypeList[stCt].ShowInfo(mSCI);
                stCt++;
            }
            // Requires at least one shown category. The first category is selected and its entries
            // fill the right grid before the left grid is laid out.
            STypeList[0].SetSelect(true);
            ShowSItem(STypeList[0].data);
            LeftScroller.Reposition();
        }
    }
    /// <summary>
    /// Hides every pooled entry first, then fills slots in list order. An entry is skipped when it
    /// is null, when its itemid is empty, or when its unlocklev is above PlayerData.Lv. For
    /// example, unlocklev 10 with Lv 8 is skipped, while unlocklev 8 is shown.
    /// </summary>
    void ShowSItem(SecretaryConfigItem sitem)
    {
        ClearItemList();
        int sitCt = 0;
        foreach (SecretaryItemConfigItem mSICI in sitem.SecretaryItemList)
        {
            if (mSICI == null || mSICI.itemid.Length < 1)
                continue;
            if (mSICI.unlocklev > PlayerData.Lv)
                continue;
            // Pool reuse works as on the left: clone when sitCt reaches the pool size, otherwise
            // re-activate the pooled entry.
            if (sitCt >= SItemList.Count)
            {
                GameObject newSTObj = GameObject.Instantiate(SItemControlPrefab) as GameObject;
                newSTObj.transform.parent = RightScroller.transform;
                newSTObj.transform.localScale = Vector3.one;
                newSTObj.transform.localPosition = new Vector3(0, 0, -1);
                StrongItemControl cnt_sitem = newSTObj.GetComponent<StrongItemControl>();
                cnt_sitem.gotobtn.GetComponent<UIForwardEvents>().target = RightScroller.transform.parent.gameObject;
                cnt_sitem.gotobtn.target = gameObject;
                SItemList.Add(cnt_sitem);
            }
			else
			{
				SItemList[sitCt].gameObject.SetActive(true);
			}
			// Reparenting is needed because ClearItemList detached every pooled entry. For a fresh
			// clone this repeats the parent set just above.
			SItemList[sitCt].transform.parent = RightScroller.transform;
            SItemList[sitCt].ShowInfo(mSICI);
            sitCt++;
        }
        // The grid is laid out at once, and ClearShowTown then shifts it one frame later.
        RightScroller.Reposition();
        StartCoroutine("ClearShowTown");
    }


    /// <summary>
    /// Hides the left category buttons and calls ShowMainUI before the base close. The next
    /// ShowInfo re-activates the buttons it uses.
    /// </summary>
    protected override void OnClose()
    {
        for (int cNt = 0; cNt < STypeList.Count; cNt++)
        {
            STypeList[cNt].gameObject.SetActive(false);
        }
        ShowMainUI();
        base.OnClose();
    }
    /// <summary>
    /// Detached entries are no longer children of RightScroller, so the next Reposition lays out
    /// only the entries that ShowSItem reattaches.
    /// </summary>
    void ClearItemList()
    {
        for (int cNt = 0; cNt < SItemList.Count; cNt++)
        {
            SItemList[cNt].gameObject.SetActive(false);
            SItemList[cNt].transform.parent = null;
        }
    }


    /// <summary>
    /// The sender is a category's button, and its parent holds the SecretaryTypeControl; any other
    /// sender is ignored. All categories are cleared before the clicked one is selected, so exactly
    /// one stays selected.
    /// </summary>
    public void StrongTypeSelectClick(GameObject sender)
    {
        SecretaryTypeControl cstype = sender.transform.parent.GetComponent<SecretaryTypeControl>();
        if (cstype != null)
        {
            for (int cNt = 0; cNt < STypeList.Count; cNt++)
            {
                STypeList[cNt].SetSelect(false);
            }
            cstype.SetSelect(true);
            LeftScroller.Reposition();
            ShowSItem(cstype.data);
            // Puts the right grid back at y 225 after refilling. ClearShowTown then sets y 221 one
            // frame later.
            RightScroller.transform.localPosition = new Vector3(0, 225, -1);
        }
    }

    /// <summary>
    /// Uses the same parent lookup as StrongTypeSelectClick, but for an entry's go-to button. A
    /// link field that fails to parse leaves its value at 0, and a type of 0 makes SecretaryGoTO do
    /// nothing.
    /// </summary>
    public void GotoStrongerClick(GameObject sender)
    {
        StrongItemControl cnt_sitem = sender.transform.parent.GetComponent<StrongItemControl>();
        if (cnt_sitem != null)
        {
            int gotoType = 0;
            int gotoLink = 0;
            int.TryParse(cnt_sitem.sitemdata.gotolinktype, out gotoType);
            int.TryParse(cnt_sitem.sitemdata.gotolinkid, out gotoLink);

            SecretaryGoTO(gotoType, gotoLink);
        }
    }

    /// <summary>
    /// gotoType picks a feature group and gotoLink picks the screen within it. In every group
    /// except 2 and 13, an unlisted link closes this panel, and any gotoType outside 0 to 18 also
    /// closes it. Successful jumps open their target without this method closing the panel. Type 0
    /// returns at once, and type 13 with a link other than 1 does nothing.
    /// </summary>
    public void SecretaryGoTO(int gotoType, int gotoLink)
    {
        if (gotoType == 0)
        {
            return;
        }
        if (gotoType == 1)
        {
            // Links 1 to 5 open five building level-up screens; any other link closes the panel.
            switch (gotoLink)
            {
                case 1:
                    GameUIManager.Show(EmMainUIBtnFuncType.BuildCastalLevelUpUI);//官邸
                    break;
                case 2:
                    GameUIManager.Show(EmMainUIBtnFuncType.BuildGoldMakerLevelUpUI);//铜钱
                    break;
                case 3:
                    GameUIManager.Show(EmMainUIBtnFuncType.BuildFoodMakerLevelUpUI);//屯田
                    break;
                case 4:
                    GameUIManager.Show(EmMainUIBtnFuncType.BuildCampLevelUpUI);//军营
                    break;
                case 5:
                    GameUIManager.Show(EmMainUIBtnFuncType.BuildWallLevelUpUI);//城墙
                    break;
                default:
                    OnClose();
                    break;
                    
            }
        }
        else if (gotoType == 2)
        {
            // Finds the config item whose LastID equals the current stage and uses that item's ID
            // instead. Without a match the current stage number is kept.
            int GetLevel = LocalStoreData.SLevel.CurLevel;
            MapHardConfig HardConfig = ConfigManager.GetConfigs<MapHardConfig>();
            foreach (MapHardConfigItem item in HardConfig.Datas)
            {
                if (item.LastID == GetLevel)
                {
                    GetLevel = int.Parse(item.ID);
                    break;
                }
            }
            if (GetLevel > 0)
            {
                // The reached area is read from the second and third digits of the stage number,
                // so the number needs at least three digits. For example, 10305 gives "03", which
                // is 3: gotoLink 2 then opens area 2, while gotoLink 4 falls through to the
                // message.
                int SeeLevel = int.Parse(GetLevel.ToString().Substring(1, 2));
                if (SeeLevel >= gotoLink)
                {
                    LocalStoreData.SLevel.CurAreaMap = gotoLink;
                    GameManager.LoadLevel("Game_MapS1", true, false);
                    return;
                }
            }
            
            // Reached when the stage number is zero or below, or when the requested area is beyond
            // the reached one. The panel stays open.
            GameUIManager gameUiMgr = AppRoot.GetInstance<GameUIManager>();
            gameUiMgr.ShowWord("" + LocalizationManager.Instance.GATData.Get("SecretaryPanel.cs_7") + "");
            return;
        }
        else if (gotoType == 3)
        {
            // Links 1 to 4 all open HeroUI; only the default case differs.
            switch (gotoLink)
            {
                case 1:
                    GameUIManager.Show(EmMainUIBtnFuncType.HeroUI);
                    break;
                case 2:
                    GameUIManager.Show(EmMainUIBtnFuncType.HeroUI);
                    break;
                case 3:
                    GameUIManager.Show(EmMainUIBtnFuncType.HeroUI);
                    break;
                case 4:
                    GameUIManager.Show(EmMainUIBtnFuncType.HeroUI);
                    break;
                default:
                    OnClose();
                    break;
                    
            }
            return;
        }
        else if (gotoType == 4)
        {
            // Links 1 to 4 all open StrenthUI; only the default case differs.
            switch (gotoLink) {
                case 1:
                    GameUIManager.Show(EmMainUIBtnFuncType.StrenthUI);
                    break;
                case 2:
                    GameUIManager.Show(EmMainUIBtnFuncType.StrenthUI);
                    break;
                case 3:
                    GameUIManager.Show(EmMainUIBtnFuncType.StrenthUI);
                    break;
                case 4:
                    GameUIManager.Show(EmMainUIBtnFuncType.StrenthUI);
                    break;
                default:
                    OnClose();
                    break;
                    
            }
            return;
        }
        else if (gotoType == 5)
        {
            if (gotoLink == 1)
            {

                GameUIManager.Show(EmMainUIBtnFuncType.BuildCampUI);
            }
            else
            {
                OnClose();
            }
        }
        else if (gotoType == 6)
        {
            switch (gotoLink)
            {
                case 1:
                    GameUIManager.Show(EmMainUIBtnFuncType.FriendUI);
                    break;
                case 2:
                    GameUIManager.Show(EmMainUIBtnFuncType.FriendUI);
                    break;
                case 3:
                    GameUIManager.Show(EmMainUIBtnFuncType.FriendUI);
                    break;
                default:
                    OnClose();
                    break;

            }
        }
        else if (gotoType == 7)
        {
            switch (gotoLink)
            {
                case 1:
                    GameUIManager.Show(EmMainUIBtnFuncType.BuildBarUI);
                    break;
                case 2:
                    GameUIManager.Show(EmMainUIBtnFuncType.BuildBarUI);
                    break;
                case 3:
                    GameUIManager.Show(EmMainUIBtnFuncType.BuildBarUI);
                    break;
                case 4:
                    GameUIManager.Show(EmMainUIBtnFuncType.Lottery);
                    break;
                default:
                    OnClose();
                    break;
            }
        }
        else if (gotoType == 8)
        {
            switch (gotoLink)
            {
                case 1:
                    GameUIManager.Show(EmMainUIBtnFuncType.LeagueUi);
                    break;
                case 2:
                    GameUIManager.Show(EmMainUIBtnFuncType.LeagueUi);
                    break;
                case 3:
                    GameUIManager.Show(EmMainUIBtnFuncType.LeagueUi);
                    break;
                default:
                    OnClose();
                    break;
            }
        }
        else if (gotoType == 9)
        {
            if (gotoLink == 1)
            {
                GameUIManager.Show(EmMainUIBtnFuncType.ShopUi);//商店
            }
            else
            {
                OnClose();
            }
        }
        else if (gotoType == 10)
        {
            if (gotoLink == 1)
            {
                GameUIManager.Show(EmMainUIBtnFuncType.VipUi);//vip
            }
            else if (gotoLink == 2)
            {
                // Link 2 opens the VIP level panel through the manager instance rather than
                // through GameUIManager.Show.
                GameUIManager gameUiMgr = AppRoot.GetInstance<GameUIManager>();
                gameUiMgr.ShowVipLvPanel();
            }
            else
            {
                OnClose();
            }
        }
        else if (gotoType == 11)
        {
            if (gotoLink == 1)
            {
                GameUIManager.Show(EmMainUIBtnFuncType.SpecialBattle);
            }
            else if (gotoLink == 2)
            {
                GameUIManager.Show(EmMainUIBtnFuncType.DialyBattle);
            }
            else if (gotoLink == 3)
            {
                // Loads the Game_Burning scene instead of opening a UI.
                GameManager.LoadLevel("Game_Burning", false, false);
            }
            else if (gotoLink == 4)
            {
                GameUIManager.Show(EmMainUIBtnFuncType.Piece);
            }
            else if (gotoLink == 5)
            {
                GameUIManager.Show(EmMainUIBtnFuncType.Jjc);
            }
            else if (gotoLink == 6)
            {
                GameUIManager.Show(EmMainUIBtnFuncType.Daobaozei);
            }
            else
            {
                OnClose();
            }
        }
        else if (gotoType == 12)
        {
            if (gotoLink == 1)
            {
                GameUIManager.Show(EmMainUIBtnFuncType.ToPvPScene);//pvp界面
            }
            else
            {
                OnClose();
            }
        }
        else if (gotoType == 13)
        {
            if (gotoLink == 1)
            {
                GameUIManager.Show(EmMainUIBtnFuncType.BuyEngryUI);
            }
        }
        else if (gotoType == 14)
        {
            if (gotoLink == 1)
            {
                GameUIManager.Show(EmMainUIBtnFuncType.Daily);//日常
            }
            else
            {
                OnClose();
            }
        }
        else if (gotoType == 15)
        {
            // Links 1 to 3 all open the same task UI instance.
            if (gotoLink == 1)
            {
                GameUIManager gameUiMgr = AppRoot.GetInstance<GameUIManager>();
                gameUiMgr.ShowInsUI<TaskPanel2>("taskui2", 100);
            }
            else if (gotoLink == 2)
            {
                GameUIManager gameUiMgr = AppRoot.GetInstance<GameUIManager>();
                gameUiMgr.ShowInsUI<TaskPanel2>("taskui2", 100);
            }
            else if (gotoLink == 3)
            {
                GameUIManager gameUiMgr = AppRoot.GetInstance<GameUIManager>();
                gameUiMgr.ShowInsUI<TaskPanel2>("taskui2", 100);
            }
            else
            {
                OnClose();
            }
        }
        else if (gotoType == 16)
        {
            if (gotoLink == 1)
            {
                GameUIManager.Show(EmMainUIBtnFuncType.BagUI);
            }
            else if (gotoLink == 2)
            {
                GameUIManager.Show(EmMainUIBtnFuncType.BagUI);
            }
            else if (gotoLink == 3)
            {
                GameUIManager.Show(EmMainUIBtnFuncType.BagUI);
            }
            else if (gotoLink == 4)
            {
                GameUIManager.Show(EmMainUIBtnFuncType.BagUI);
            }
            else
            {
                OnClose();
            }
        }
        else if (gotoType == 17)
        {
            if (gotoLink == 1)
            {
                // The events UI opens only when RedPointManager reports BoolHaveOperator.
                // Otherwise a localized message is shown and the panel stays open.
                RedPointManager mRD = AppRoot.GetInstance<RedPointManager>();
                if (mRD.BoolHaveOperator)
                {
                    GameUIManager.Show(EmMainUIBtnFuncType.EventsOperators);//活动一览
                }
                else
                {
                    GameUIManager gameUiMgr = AppRoot.GetInstance<GameUIManager>();
                    gameUiMgr.ShowWord("" + LocalizationManager.Instance.GATData.Get("SecretaryPanel.cs_12") + "");
                }
                
            }
            else
            {
                OnClose();
            }
        }
        else if (gotoType == 18)
        {
            // Every link of this type just closes the panel.
            if (gotoLink == 1)
            {
                OnClose();
            }
            else
            {
                OnClose();
            }
        }
        else
        {
            OnClose();
        }
    }

    /// <summary>
    /// Yielding a plain value makes Unity resume the coroutine on the next frame, and it then sets
    /// the right grid to y 221.
    /// </summary>
    public IEnumerator ClearShowTown()
    {
        yield return 5;
        RightScroller.transform.localPosition = new Vector3(0, 221, -1);
    }
}
