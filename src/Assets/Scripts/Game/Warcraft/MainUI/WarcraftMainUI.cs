/*
 * Drives the warcraft screen, where a hero's equipped warcraft items (left list) and the paged bag
 * of warcraft items (right list) sit beside the hero's model. Awake points the static CacheData
 * callbacks and the page control callback at this panel, and OnDestroy clears them, so server
 * replies for equip, unload, upgrade and hero change arrive here. OnUIShow starts InitData, which
 * waits for game, bag and hero data before it fills both lists and shows the current hero. Showing
 * a hero collects the ids in its Warcraft slots, asks the server for their details and fills the
 * left list from the reply. The generalId and tmpWarcraft fields carry the shown hero from that
 * request to its callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameData;
using SelleTra.Warcraft;
using UnityEngine;

namespace Assets.Scripts.Game.Warcraft.MainUI
{
    public class WarcraftMainUI : PopUIPanel
    {
        public WarcraftBookBagList mWarcraftBookListRight; 
        public WarcraftBookEqpList mWarcraftBookListLeft;

        public HeroModelShow mHeroModelShow;
        public UILabel mLblRoleName;
        public UILabel mLblRoleLv;

        public UIPageWarcraftControl mUIPageWarcraftControl;

        private NetworkManager m_net;
        /// <summary>
        /// General id of the hero shown last. Both ShowModelData variants set it, and the CacheData
        /// config add, subtract and fill calls read it.
        /// </summary>
        private int generalId;
        /// <summary>
        /// Map from slot number to item id for the shown hero. FindPosById reads it when the server
        /// reply arrives, and ShowModelData resets it to null at its start.
        /// </summary>
        private Dictionary<string, string> tmpWarcraft;

        /// <summary>
        /// Clears every callback that Awake installed, so the static CacheData hooks stop pointing
        /// into a destroyed panel.
        /// </summary>
        internal void OnDestroy()
        {
            CacheData.mHandleChangeRedHeroData = null;
            CacheData.mHandleEquipmentWarcraftNotify = null;
            CacheData.mHandleUnLoadWarcraftNotify = null;
            CacheData.mHandleUpgradeWarcraftNotify = null;
            mUIPageWarcraftControl.mHandleUIPageWarcraftControlNotify = null;
        }

        /// <summary>
        /// The hooks are single delegates that are assigned, not added, so a panel that registers
        /// later replaces this one.
        /// </summary>
        internal override void Awake()
        {
            base.Awake();
            CacheData.mHandleChangeRedHeroData = HandleChangeRedHeroData;
            CacheData.mHandleEquipmentWarcraftNotify = HandleEquipmentWarcraftNotify;
            CacheData.mHandleUnLoadWarcraftNotify = HandleUnLoadWarcraftNotify;
            CacheData.mHandleUpgradeWarcraftNotify = OnHandleUpgradeWarcraftNotifyCallBack;
            mUIPageWarcraftControl.mHandleUIPageWarcraftControlNotify = OnHandleUIPageWarcraftControlNotifyCallBack;
        }

        /// <summary>
        /// After an upgrade the current bag page is redrawn from the cache. The equipped list is
        /// redrawn only when the item shown in the info view is an equipped one.
        /// </summary>
        private void OnHandleUpgradeWarcraftNotifyCallBack()
        {
            mWarcraftBookListRight.FillData(CacheData.WarcraftUIItemDatas, mUIPageWarcraftControl.Page);
            if (CacheData.ShowInfoUIItemData != null && CacheData.ShowInfoUIItemData.mIsEqpment)
            {
                mWarcraftBookListLeft.FillData(CacheData.WarcraftUIItemDatasEqp);
            }
        }

        /// <summary>
        /// Handles the server's unload reply. The shown item goes back into the bag at the index
        /// CacheData reports, and the hero's battle data is replaced with the general in the reply.
        /// The item's config is then subtracted from the shown hero's warcraft config before the
        /// equipped list refreshes.
        /// </summary>
        private void HandleUnLoadWarcraftNotify(EquipmentWarcraftResponse r)
        {
            var warcrafItemUIData = CacheData.ShowInfoUIItemData;
            var warcraftIndex = CacheData.GetWarcraftBagNum();
            if (warcraftIndex < 0)
            {
                Debug.Log(" bag index is error");
            }
            mWarcraftBookListRight.ReflushData(warcraftIndex, warcrafItemUIData);
            RedHeroData rhd = CacheData.CurrentWarcraftRedHeroData;
            PlayerData.ChangeHero(rhd, new RedHeroBattleData(r.general));
            var generalId = CacheData.CurrentWarcraftRedHeroData.Data.GeneralID;
            CacheData.ReplaceWarcraftConfigSub(this.generalId, warcrafItemUIData.ConfigItem);
            mWarcraftBookListLeft.ReflushData(); 
        }

        /// <summary>
        /// Handles the equip reply. The right list removes the item and returns it, and CacheData
        /// gives the equipped slot for it. The hero data and config are updated, the slot is
        /// written into the equipped cache and the left list, and the model then plays its sound
        /// and victory animation through OnRotatePlayerClick.
        /// </summary>
        private void HandleEquipmentWarcraftNotify(EquipmentWarcraftResponse r)
        {
            var warcrafItemUIData = mWarcraftBookListRight.ReflushData();
            var warcraftEqpIndex = CacheData.IsWarcraftEqpFull();
            if (warcraftEqpIndex < 0)
            {
                Debug.Log(" eqp index is error");
            }
            var generalID = CacheData.CurrentWarcraftRedHeroData.Data.GeneralID;
            PlayerData.ChangeHero(CacheData.CurrentWarcraftRedHeroData, new RedHeroBattleData(r.general));
            CacheData.ReplaceWarcraftConfigAdd(this.generalId, warcrafItemUIData.ConfigItem);
            CacheData.ReplaceWarcraftEqp(warcraftEqpIndex, warcrafItemUIData);
            mWarcraftBookListLeft.ReflushData(warcraftEqpIndex ,warcrafItemUIData); 
            mHeroModelShow.OnRotatePlayerClick(null);
            var cgmanger = AppRoot.GetInstance<GameUIManager>();
            // Floats the item's description in green from (-210, 40) up to (-210, 100) as feedback
            // for the equip.
            cgmanger.ShowWord(warcrafItemUIData.ConfigItem.Desc, new Vector3(-210f, 40, 0), new Vector3(-210, 100, 0), Color.green);
        }

        /// <summary>
        /// CacheData raises this when another hero is picked; a null hero is ignored.
        /// </summary>
        private void HandleChangeRedHeroData(RedHeroData redHeroData)
        {
            if (redHeroData != null)
            {
                StartCoroutine(ShowModelDataOther(redHeroData));
            }            
        }

        public override void OnUIShow(object[] args)
        {
            base.OnUIShow(args);
            StartCoroutine(InitData());
        }

        /// <summary>
        /// The steps run in a fixed order. The equipped cache is cleared before ShowModelData,
        /// which rebuilds it only while CacheData.WarcraftUIItemDatasEqp is null. The bag list is
        /// filled only after its data exists. The left list is initialised only after the hero list
        /// has loaded, because ShowModelData reads CacheData.CurrentWarcraftRedHeroData.
        /// </summary>
        private IEnumerator InitData()
        {
            while (!GameManager.GameReady)
                yield return 1;

            CacheData.ClearWarcraftsEqp();

            if (CacheData.WarcraftUIItemDatas == null)
            {
                yield return StartCoroutine(CacheData.WaitWarcraft());
            }
            // The page count comes from CacheData.GetTotalNum, and the view always opens on page
            // 1.
            mUIPageWarcraftControl.PageMax = CacheData.GetTotalNum();
            mUIPageWarcraftControl.Page = 1;
            mWarcraftBookListRight.Init(mUIPageWarcraftControl.Page, mUIPageWarcraftControl.PageMax);
            mWarcraftBookListRight.FillData(CacheData.WarcraftUIItemDatas, mUIPageWarcraftControl.Page);
            //后面的代码要加载英雄列表
            yield return StartCoroutine(PlayerData.WaitGetHero());
            mWarcraftBookListLeft.Init();
            StartCoroutine(ShowModelData(CacheData.CurrentWarcraftRedHeroData));
            // OnClose releases the lock set here.
            CacheData.SetWarcraftLock(true);
        }
        
        /// <summary>
        /// Shows the hero's name, level and model, then builds the equipped list. The slot cache is
        /// built only while CacheData.WarcraftUIItemDatasEqp is null; otherwise the existing cache
        /// is shown unchanged.
        /// </summary>
        private IEnumerator ShowModelData(RedHeroData redHeroData)
        {
            bool isGetEqpt = false;
            tmpWarcraft = null;
            if (mHeroModelShow != null)
            {
                var cfg = ConfigManager.GetConfig<ModelConfigItem>(redHeroData.BattleData.GeneralID);
                generalId = redHeroData.BattleData.GeneralID;
                if (cfg != null)
                {
                    ShowInfo(cfg.Name, (int)redHeroData.Data.Level);
                }

                mHeroModelShow.ShowData(redHeroData);

                if (CacheData.WarcraftUIItemDatasEqp == null)
                {
                    CacheData.InitWarcraftsEqp(PlayerData.Lv);
                    CacheData.SetSyncWarcraftEqp(true);

                    if (redHeroData.BattleData.Warcraft != null)
                    {
                        tmpWarcraft = redHeroData.BattleData.Warcraft;
                        // Joins the non-empty item ids of the hero's slots with commas. For slots
                        // {"1":"a","2":"","3":"c"} the request gets "a,c". When every slot is
                        // empty, no request is sent.
                        string ids = string.Empty;
                        foreach (KeyValuePair<string, string> item in redHeroData.BattleData.Warcraft)
                        {
                            if (string.IsNullOrEmpty( item.Value))
                            {
                                continue;
                            }
                            else
                            {
                                if (string.IsNullOrEmpty(ids))
                                {
                                    ids = item.Value;
                                }
                                else
                                {
                                    ids = string.Format("{0},{1}", ids, item.Value);
                                }
                            }
                        }

                        if (!string.IsNullOrEmpty(ids))
                        {
                            // Marks that OnEqptWarcraftCallBack will fill the left list. The fill
                            // below is then skipped, so the list is not drawn twice.
                            isGetEqpt = true;
                            NetworkManager net = AppRoot.GetInstance<NetworkManager>();
                            yield return StartCoroutine(net.GetEqptWarcraftRequire(ids, OnEqptWarcraftCallBack));
                        }
                    }
                }

                if (!isGetEqpt)
                {
                    mWarcraftBookListLeft.FillData(CacheData.WarcraftUIItemDatasEqp);
                }
            }
        }

        /// <summary>
        /// Follows the same flow as ShowModelData for a newly picked hero, with two differences.
        /// The equipped cache is always reset first, and CacheData.FinshRedHeroInfo is called after
        /// the list has been filled or the request has completed.
        /// </summary>
        private IEnumerator ShowModelDataOther(RedHeroData redHeroData)
        {
            bool isGetEqpt = false;
            CacheData.ReSetWarcraftsEqp();

            if (mHeroModelShow != null)
            {
                var cfg = ConfigManager.GetConfig<ModelConfigItem>(redHeroData.BattleData.GeneralID);
                generalId = redHeroData.BattleData.GeneralID;
                if (cfg != null)
                {
                    ShowInfo(cfg.Name, (int)redHeroData.Data.Level);
                }

                mHeroModelShow.ShowData(redHeroData);

                if (redHeroData.BattleData.Warcraft != null)
                {
                    tmpWarcraft = redHeroData.BattleData.Warcraft;
                    string ids = string.Empty;
                    foreach (KeyValuePair<string, string> item in redHeroData.BattleData.Warcraft)
                    {
                        if (string.IsNullOrEmpty(item.Value))
                        {
                            continue;
                        }
                        else
                        {
                            if (string.IsNullOrEmpty(ids))
                            {
                                ids = item.Value;
                            }
                            else
                            {
                                ids = string.Format("{0},{1}", ids, item.Value);
                            }
                        }
                    }

                    if (!string.IsNullOrEmpty(ids))
                    {
                        isGetEqpt = true;
                        NetworkManager net = AppRoot.GetInstance<NetworkManager>();
                        yield return StartCoroutine(net.GetEqptWarcraftRequire(ids, OnEqptWarcraftCallBack));
                    }
                }

                if (!isGetEqpt)
                {
                    mWarcraftBookListLeft.FillData(CacheData.WarcraftUIItemDatasEqp);
                }
                CacheData.FinshRedHeroInfo();
            } 
        }

        /// <summary>
        /// Turns the server reply into two parallel arrays: the fetched items and the 0-based slot
        /// each sat in. It writes them into the equipped cache, records their config for generalId
        /// and redraws the left list. The list is redrawn even when the reply has no infos.
        /// </summary>
        private void OnEqptWarcraftCallBack(GetEqptWarcraftResponse r)
        {
            if (r.infos != null)
            {
                List<WarCraftFetch> temp1 = new List<WarCraftFetch>();
                List<int> temp2 = new List<int>();
                foreach (KeyValuePair<string, WarCraftFetch> item in r.infos)
                {
                    var cf = item.Value;
                    var index = FindPosById(cf.id);
                    if (cf != null)
                    {
                        temp2.Add(index);
                        temp1.Add(cf);
                    }
                }
                CacheData.ReplaceWarcraftsEqp(temp1.ToArray(), temp2.ToArray());
                CacheData.AddWarcraftConfig(generalId, r);
            }
            mWarcraftBookListLeft.FillData(CacheData.WarcraftUIItemDatasEqp);
        }

        /// <summary>
        /// Maps an item id back to its slot by searching tmpWarcraft. The keys are 1-based slot
        /// numbers, so key "3" gives index 2. An id that is not found, or a missing map, gives -1.
        /// </summary>
        private int FindPosById(string id)
        {
            Dictionary<string, string> temp = tmpWarcraft;
            if (temp != null)
            {
                foreach (KeyValuePair<string, string> item in temp)
                {
                    if (item.Value.Equals(id))
                    {
                        int i = Convert.ToInt32(item.Key);
                        int j = i - 1;
                        return j;
                    }
                }
            }
            return -1;
        }
        
        /// <summary>
        /// The level gets an LV prefix, so 12 shows as "LV12".
        /// </summary>
        private void ShowInfo(string name, int lv)
        {
            mLblRoleName.text = name;
            mLblRoleLv.text = string.Format("LV{0}", lv);
        }

        /// <summary>
        /// Undoes what InitData set up: it releases the lock, drops both warcraft caches and
        /// returns to the hero UI.
        /// </summary>
        protected override void OnClose()
        {
            CacheData.SetWarcraftLock(false);
            CacheData.ClearWarcrafts();
            CacheData.ClearWarcraftsEqp();
            var cgmanger = AppRoot.GetInstance<GameUIManager>();
            cgmanger.ShowHeroUIAgain(0);
            base.OnClose();
        }

        public void OnClickChangeHero(GameObject sender)
        {
            var cgmanger = AppRoot.GetInstance<GameUIManager>();
            cgmanger.ShowWarcraftHero();
        }

        /// <summary>
        /// Records the bag count in CacheData and clears both caches before switching to the
        /// adventure UI.
        /// </summary>
        private void  OnCheckAdventure(GameObject sender)
        {            
            CacheData.WarcraftBagNum();
            CacheData.ClearWarcrafts();
            CacheData.ClearWarcraftsEqp();
            var cgmanger = AppRoot.GetInstance<GameUIManager>();
            cgmanger.ShowWarcraftAdventure();
        }

        /// <summary>
        /// A page change from the page control only switches which bag page is visible; no data is
        /// refilled.
        /// </summary>
        private void OnHandleUIPageWarcraftControlNotifyCallBack(int page)
        {
            mWarcraftBookListRight.SetPageVisable(page);
        }
    }
}
