/*
 * The gem main screen shows the current hero's model, name and level, the owned gems in the right
 * list and the hero's equipped gems in the left list, plus a resonance level badge. Awake
 * registers this panel's handlers as delegates on CacheData and OnDestroy clears them, so equip,
 * unload, upgrade and decompose notifications reach it only while it exists. CacheData holds the
 * shared gem state: the bag, the equipped slots and ShowGemInfoUIItemData, the gem being acted on.
 * OnUIShow starts InitData, which waits for game readiness, bag props, gem data and hero data, in
 * that order, before it fills the lists and shows the hero. The isclick flag blocks repeated close
 * or change-hero clicks until the GameUIManager callback clears it.
 */
using System.Collections;
using GameData;
using UnityEngine;
using Assets.Scripts.Game.Gem.Data;

namespace Assets.Scripts.Game.Gem.UI.MainUI
{
    public class GemMainUI : PopUIPanel
    {
        public GemBookBagList mGemBookListRight;
        public GemBookEqpList mGemBookListLeft;
        public HeroModelShow mHeroModelShow;
        public UILabel mLblRoleName;
        public UILabel mLblRoleLv;
        public GemSypathizeShowItemUI mGemSypathizeShowItemUi;
        private NetworkManager m_net;
        /// <summary>
        /// General ID of the hero now shown; ShowModelData and ShowModelDataOther set it, and it
        /// keys the CacheData config updates and the equipped-gem server request.
        /// </summary>
        private int generalId = 0;

        /// <summary>
        /// True while a close or hero-change transition is pending; only the GameUIManager
        /// completion callbacks reset it.
        /// </summary>
        private bool isclick = false;

        /// <summary>
        /// Clears each delegate set in Awake so CacheData keeps no handler pointing into a
        /// destroyed panel, and releases the gem model lock.
        /// </summary>
        internal void OnDestroy()
        {
            CacheData.mHandleChangeRedHeroData = null;
            CacheData.mHandleEquipmentGemNotify = null;
            CacheData.mHandleGemDecomposeNotify = null;
            CacheData.mHandleGemUpgradeNotify = null;
            CacheData.mHandleUnLoadGemNotify = null;
            CacheData.IsLockGemModel = false;
        }

        internal override void Awake()
        {
            base.Awake();
            CacheData.mHandleChangeRedHeroData = HandleChangeRedHeroData;
            CacheData.mHandleEquipmentGemNotify = HandleEquipmentGemNotify;
            CacheData.mHandleGemDecomposeNotify = HandleGemDecomoposeNotify;
            CacheData.mHandleGemUpgradeNotify = HandleUpgradeGemNotifyCallBack;
            CacheData.mHandleUnLoadGemNotify = HandleUnLoadGemNotify;
            CacheData.IsLockGemModel = true;
        }

        /// <summary>
        /// Runs after the gem in CacheData.ShowGemInfoUIItemData is upgraded. The message uses
        /// ConfigItem.GemLevel + 1 because the item still holds the old config here, so a level-3
        /// gem shows 4. An equipped gem is switched in place to its GemNextId config and the left
        /// list and badge are refreshed. A bag gem goes through ReFlushGemBag and the right list is
        /// refilled.
        /// </summary>
        private void HandleUpgradeGemNotifyCallBack()
        {
            GemUIItemData currentGemInfo = CacheData.ShowGemInfoUIItemData;
            AppRoot.GetInstance<GameUIManager>().ShowWord(string.Format("宝石はレベル{0}になりました", currentGemInfo.ConfigItem.GemLevel + 1));
            if (currentGemInfo.mGemPosType != GemConfigItem.GemPosType.E_GEMPOS_NONE)
            {
                int currentGemId = currentGemInfo.ConfigItem.GemNextId;
                int preGemId = currentGemInfo.ConfigItem.GemId;
                // The slot enum value minus one is the index into the equipped array. For example,
                // slot value 2 gives index 1, and eqpGemId+1 below turns it back into the slot
                // value.
                int eqpGemId = ((int)currentGemInfo.mGemPosType) - 1;
                GemConfigItem gemconfig = ConfigManager.GetConfig<GemConfigItem>(currentGemId);
                currentGemInfo.ConfigItem = gemconfig;
                currentGemInfo.mIsNew = true;
                CacheData.ReplaceGemEqp(eqpGemId, currentGemInfo);
                mGemBookListLeft.FillData(CacheData.GemUIItemDatasEqp);
                // Init recomputes the resonance level and records whether it changed, so
                // PlayEffect only fires on a change.
                mGemSypathizeShowItemUi.Init();
                if (mGemSypathizeShowItemUi.IsNeedPlayEffect())
                {
                    mGemSypathizeShowItemUi.PlayEffect();
                }

                // If any equipped suit is satisfied, the left list plays its resonance effect
                // once; break stops after the first match.
                var gemSuitResult = CacheData.IsGemEqpSymPathizes();
                foreach (var item in gemSuitResult)
                {
                    if (item.IsGemSuit)
                    {
                        mGemBookListLeft.ShowSypathizeEffect();
                        break;
                    }
                }

                int currentHeroID = CacheData.CurrentWarcraftRedHeroData.BattleData.GeneralID;
                CacheData.ReplaceGemConfigReflush(generalId, currentGemId, eqpGemId+1);
            }
            else
            {
                CacheData.ReFlushGemBag(currentGemInfo);
                mGemBookListRight.ReFillData(CacheData.GetGemControlDataBase());
            }
        }

        /// <summary>
        /// Moves the gem in ShowGemInfoUIItemData from a slot back into the bag. AddGemBag returns
        /// either a row index, in which case only that right-list row is updated using the gem's
        /// id, or -1, in which case the whole right list is refilled from the bag data.
        /// </summary>
        private void HandleUnLoadGemNotify(GemConfigItem.GemPosType gemPosType)
        {
            GemUIItemData currentGemInfo = CacheData.ShowGemInfoUIItemData;
            int preGemId = currentGemInfo.ConfigItem.GemId;
            int ind = CacheData.AddGemBag(currentGemInfo);
            if (ind != -1)
            {
                mGemBookListRight.ReflushData(ind, preGemId);
            }
            else
            {
                mGemBookListRight.ReFillData(CacheData.GetGemControlDataBase());
            }
            int eqpGemId = ((int)gemPosType);
            int currentHeroID = CacheData.CurrentWarcraftRedHeroData.BattleData.GeneralID;
            CacheData.ReplaceGemConfigSub(generalId, currentGemInfo.ConfigItem, (int)gemPosType);
            mGemBookListLeft.ReflushData();
            mGemSypathizeShowItemUi.Init();
            if (mGemSypathizeShowItemUi.IsNeedPlayEffect())
            {
                mGemSypathizeShowItemUi.PlayEffect();
            }
            var gemSuitResult = CacheData.IsGemEqpSymPathizes();
            foreach (var item in gemSuitResult)
            {
                if (item.IsGemSuit)
                {
                    mGemBookListLeft.ShowSypathizeEffect();
                    break;
                }
            }
        }

        /// <summary>
        /// Equips the gem picked in the right list into gemPosType. The right list's ReflushData
        /// returns the picked item, and ReplaceGemEqp returns whatever held that slot index before.
        /// If a gem was displaced, it goes back into the bag. Either way, the hero's GemEquipments
        /// maps the slot value to the new gem id and is saved through PlayerData.ChangeHero, then a
        /// GemTips object floats the gem's attributes.
        /// </summary>
        private void HandleEquipmentGemNotify(GemConfigItem.GemPosType gemPosType)
        {
            int gemEqpPos = ((int)gemPosType) - 1;
            GemUIItemData gemUIItemDataRight = mGemBookListRight.ReflushData();
            gemUIItemDataRight.mGemPosType = gemPosType;

            // Created on demand so the slot writes below can index it.
            if (CacheData.CurrentWarcraftRedHeroData.BattleData.GemEquipments == null)
            {
                CacheData.CurrentWarcraftRedHeroData.BattleData.GemEquipments = new System.Collections.Generic.Dictionary<int, int>();
            }

            CacheData.ReplaceGemConfigAdd(generalId, gemUIItemDataRight.ConfigItem, (int)gemPosType);
            GemUIItemData gemUIItemDataLeft = CacheData.ReplaceGemEqp(gemEqpPos, gemUIItemDataRight);
            mGemBookListLeft.ReflushData(gemEqpPos, gemUIItemDataRight);
            // A non-null ConfigItem on the returned item means the slot was occupied, so that gem
            // returns to the bag.
            if (gemUIItemDataLeft.ConfigItem != null)
            {
                GemUIItemData newGemuiItemdata = gemUIItemDataLeft;
                int newGemconfigID = newGemuiItemdata.ConfigItem.GemId;
                int index = CacheData.AddGemBag(newGemuiItemdata);
                if (index != -1)
                {
                    mGemBookListRight.ReflushData(index, newGemconfigID);
                }
                else
                {
                    mGemBookListRight.ReFillData(CacheData.GetGemControlDataBase());
                }

                int newGemPostype = (int)gemPosType;
                if (CacheData.CurrentWarcraftRedHeroData.GemEquipments != null)
                {
                    var Gemequipments = CacheData.CurrentWarcraftRedHeroData.BattleData.GemEquipments;
                    if (Gemequipments != null && Gemequipments.ContainsKey(newGemPostype))
                    {
                        Gemequipments.Remove(newGemPostype);
                    }
                }
                CacheData.CurrentWarcraftRedHeroData.BattleData.GemEquipments[newGemPostype] = gemUIItemDataRight.ConfigItem.GemId;
            }
            else
            {
                int gempostype = (int)gemPosType;
                // The key is removed before Add because Dictionary.Add throws when the key already
                // exists.
                if (CacheData.CurrentWarcraftRedHeroData.BattleData.GemEquipments.ContainsKey(gempostype))
                {
                    CacheData.CurrentWarcraftRedHeroData.BattleData.GemEquipments.Remove(gempostype);
                }
                CacheData.CurrentWarcraftRedHeroData.BattleData.GemEquipments.Add(gempostype, gemUIItemDataRight.ConfigItem.GemId);
            }
            PlayerData.ChangeHero(CacheData.CurrentWarcraftRedHeroData, CacheData.CurrentWarcraftRedHeroData.BattleData);
            mHeroModelShow.OnRotatePlayerClick(null);
            // GemTips destroys its own GameObject after its last line, so nothing here has to
            // clean it up.
            GameObject goGemTips = new GameObject("GoGemTips");
            GemTips gemTips = goGemTips.AddComponent<GemTips>();
            gemTips.ShowAttrInfo(gemUIItemDataRight);
            mGemSypathizeShowItemUi.Init();
            if (mGemSypathizeShowItemUi.IsNeedPlayEffect())
            {
                mGemSypathizeShowItemUi.PlayEffect();
            }
            var gemSuitResult = CacheData.IsGemEqpSymPathizes();
            foreach (var item in gemSuitResult)
            {
                if (item.IsGemSuit)
                {
                    mGemBookListLeft.ShowSypathizeEffect();
                    break;
                }
            }
        }

        /// <summary>
        /// After decomposition, refreshes the bag list, passing true when the decomposed gem's
        /// count has dropped to zero.
        /// </summary>
        private void HandleGemDecomoposeNotify()
        {
            GemUIItemData currentGemInfo = CacheData.ShowGemInfoUIItemData;
            mGemBookListRight.ReflushData(currentGemInfo.GemNum == 0);
        }

        /// <summary>
        /// Called when another hero is chosen; a null hero is ignored.
        /// </summary>
        private void HandleChangeRedHeroData(RedHeroData redHeroData)
        {
            if (redHeroData != null)
            {
                StartCoroutine(ShowModelDataOther(redHeroData));
            }
        }

        public override void OnUIShow(params object[] args)
        {
            base.OnUIShow(args);
            StartCoroutine(InitData());
        }

        /// <summary>
        /// Each wait supplies data the next step needs: bag props and gem data must exist before
        /// the right list is built, and hero data before the left list and model are shown.
        /// </summary>
        IEnumerator InitData()
        {
            while (GameManager.GameReady == false)
            {
                // Yielding 1 resumes next frame, so this polls GameReady once per frame.
                yield return 1;
            }

            yield return StartCoroutine(PlayerData.WaitGetBagProps());

            // Gem data is requested only when nothing is cached yet.
            if (CacheData.GemUIItemDatas == null)
            {
                yield return StartCoroutine(CacheData.WaitGem());
            }
           
            CacheData.ClearGemsEqp();
            mGemBookListRight.Init(CacheData.GetGemControlDataBase());
            mGemBookListRight.FillData(CacheData.GetGemControlDataBase());
            yield return StartCoroutine(PlayerData.WaitGetHero());

            mGemBookListLeft.Init();

            StartCoroutine(ShowModelData(CacheData.CurrentWarcraftRedHeroData));
            Debug.Log("[GemMainUI][InitData]end");
        }

        /// <summary>
        /// The equipped cache is built only when GemUIItemDatasEqp is null. If the hero then has
        /// any GemEquipments entries, the server request runs and OnEqptGemCallBack fills the left
        /// list. Otherwise, including when the cache already existed, isGetEqpt stays false and the
        /// cached slots are shown directly.
        /// </summary>
        IEnumerator ShowModelData(RedHeroData redHeroData)
        {
            bool isGetEqpt = false;
            if (mHeroModelShow != null)
            {
                ModelConfigItem cfg = ConfigManager.GetConfig<ModelConfigItem>(redHeroData.BattleData.GeneralID);
                generalId = redHeroData.BattleData.GeneralID;

                if (cfg != null)
                {
                    ShowInfo(cfg.Name, (int)redHeroData.Data.Level);
                }

                mHeroModelShow.ShowData(redHeroData);
                if (CacheData.GemUIItemDatasEqp == null)
                {
                    CacheData.InitGemsEqp();
                    CacheData.SetSyncGemEqp(true);
                    if (redHeroData.BattleData.GemEquipments != null && redHeroData.BattleData.GemEquipments.Count > 0)
                    {
                        isGetEqpt = true;
                        NetworkManager net = AppRoot.GetInstance<NetworkManager>();
                        yield return StartCoroutine(net.GetEquipmentGemRequire(generalId, (r) => OnEqptGemCallBack(r)));
                    }
                }
                if (!isGetEqpt)
                {
                    mGemBookListLeft.FillData(CacheData.GemUIItemDatasEqp);
                    mGemSypathizeShowItemUi.Init();
                }
            }
        }

        /// <summary>
        /// Follows the same flow for a newly chosen hero, but it resets the equipped cache first
        /// and requests from the server whenever the hero has gem equipments.
        /// CacheData.FinshRedHeroInfo runs at the end, and only inside the mHeroModelShow check.
        /// </summary>
        IEnumerator ShowModelDataOther(RedHeroData redHeroData)
        {
            bool isGetEqpt = false;
            CacheData.ReSetGemsEqp();
            if (mHeroModelShow != null)
            {
                ModelConfigItem cfg = ConfigManager.GetConfig<ModelConfigItem>(redHeroData.BattleData.GeneralID);
                generalId = redHeroData.BattleData.GeneralID;

                if (cfg != null)
                {
                    ShowInfo(cfg.Name, (int)redHeroData.Data.Level);
                }

                mHeroModelShow.ShowData(redHeroData);
                if (redHeroData.BattleData.GemEquipments != null && redHeroData.BattleData.GemEquipments.Count > 0)
                {
                    isGetEqpt = true;
                    NetworkManager net = AppRoot.GetInstance<NetworkManager>();
                    yield return StartCoroutine(net.GetEquipmentGemRequire(generalId, (r) => OnEqptGemCallBack(r)));
                }
                if (!isGetEqpt)
                {
                    mGemBookListLeft.FillData(CacheData.GemUIItemDatasEqp);
                    mGemSypathizeShowItemUi.Init();
                }
                CacheData.FinshRedHeroInfo();
            }
        }

        /// <summary>
        /// Handles the equipped-gem response. A null item leaves the cache unchanged, but the left
        /// list and badge are still refreshed.
        /// </summary>
        void OnEqptGemCallBack(SelleTra.Gem.GemEquipmentResponse r)
        {
            if (r.item != null)
            {
                CacheData.ReplaceGemsEqp(r);
                CacheData.AddGemConfig(generalId, r);
            }
            mGemBookListLeft.FillData(CacheData.GemUIItemDatasEqp);
            mGemSypathizeShowItemUi.Init();
        }

        private void ShowInfo(string name, int lv)
        {
            mLblRoleName.text = name;
            // For example, level 12 displays as LV12.
            mLblRoleLv.text = string.Format("LV{0}", lv);
        }

        /// <summary>
        /// A second close is ignored while ShowHeroUIAgain is pending. Bag and equipped caches are
        /// cleared before the hero UI is shown again.
        /// </summary>
        protected override void OnClose()
        {
            if (isclick)
            {
                return;
            }
            isclick = true;
            CacheData.ClearGems();
            CacheData.ClearGemsEqp();
            GameUIManager gameui = AppRoot.GetInstance<GameUIManager>();
            gameui.ShowHeroUIAgain(0, delegate()
            {
                isclick = false;
            });
            base.OnClose();
        }

        /// <summary>
        /// Uses the same isclick guard as OnClose; the flag is reset only by the ShowGemHero
        /// callback.
        /// </summary>
        public void OnClickChangeHero(GameObject sender)
        {
            if (isclick)
            {
                return;
            }
            isclick = true;
            GameUIManager gameui = AppRoot.GetInstance<GameUIManager>();
            if (gameui != null)
            {
                gameui.ShowGemHero(delegate()
                {
                    isclick = false;
                });
            }
        }

        public void OnClickSypathize(GameObject sender)
        {
            GameUIManager gameui = AppRoot.GetInstance<GameUIManager>();
            gameui.ShowGemSypathize();
        }
    }
}
