/*
 * Builds the resonance rows of the gem info panel from the whole suit config table. The serialized
 * template object serves as row 0, and every further config entry gets an instantiated copy
 * parented under a position transform. The copies are tracked so UnInit can destroy them. Init
 * must run before FillData, because it hides the template's widgets and creates the tracking list
 * that FillData appends to.
 */
using Assets.Scripts.Game.Gem.Data;
using Assets.Scripts.Game.Gem.Data.GemCacheData;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Game.Gem.UI.ShowInfoUI
{
    public class GemSymPathizeList : MonoBehaviour
    {
        public GameObject mGoGemSymPathizeItem;

        public List<Transform> mTfGemSymPosList;

        /// <summary>
        /// Holds only the clones, not the template; it is null before Init and after UnInit.
        /// </summary>
        private List<GameObject> mGoGemSymPathizeList;

        internal void Init()
        {
            var gemSymPathizeItem = mGoGemSymPathizeItem.GetComponent<GemSymPathizeItem>();
            gemSymPathizeItem.HideUI();
            mGoGemSymPathizeList = new List<GameObject>();
        }

        /// <summary>
        /// uiItemData is not read. The rows depend only on the config table and on the resonance
        /// results computed from it.
        /// </summary>
        internal void FillData(GemUIItemData uiItemData, bool isShow)
        {
            if (isShow)
            {
                var gemSuitConfig = ConfigManager.GetConfigs<GemSuitConfig>();
                // A missing or empty table creates no clones and leaves the template hidden, as
                // Init left it.
                if (gemSuitConfig == null || gemSuitConfig.Datas == null || gemSuitConfig.Datas.Count <= 0)
                {
                    return;
                }
                var gemSymPathizeItem = mGoGemSymPathizeItem.GetComponent<GemSymPathizeItem>();
                mGoGemSymPathizeItem.name = "GemSymPathizeItem0";
                var itemData = gemSuitConfig.Datas[0];
                // The results are indexed in step with Datas, so symPathizes[i] must exist for
                // every config index used below.
                var symPathizes = CacheData.IsGemEqpSymPathizes(gemSuitConfig.Datas);
                gemSymPathizeItem.FillData(itemData, symPathizes[0]);

                var gemItemSize = gemSuitConfig.Datas.Count;
                // Row i goes under mTfGemSymPosList[i - 1] because the template already fills row
                // 0. With 4 entries, clones 1 to 3 use positions 0 to 2, so the list needs at
                // least Count - 1 transforms.
                for (int i = 1; i < gemItemSize; i++)
                {
                    var itemObject = GameObject.Instantiate(mGoGemSymPathizeItem);
                    itemObject.name = string.Format("GemSymPathizeItem{0}", i);
                    itemObject.transform.SetParent(mTfGemSymPosList[i - 1]);
                    // The local transform is reset after reparenting so the clone sits exactly on
                    // its slot transform.
                    itemObject.transform.localEulerAngles = Vector3.zero;
                    itemObject.transform.localPosition = Vector3.zero;
                    itemObject.transform.localScale = Vector3.one;
                    gemSymPathizeItem = itemObject.GetComponent<GemSymPathizeItem>();
                    itemData = gemSuitConfig.Datas[i];
                    gemSymPathizeItem.FillData(itemData, symPathizes[i]);
                    mGoGemSymPathizeList.Add(itemObject);
                }
            }
        }

        internal void UnInit()
        {
            var gemSymPathizeItem = mGoGemSymPathizeItem.GetComponent<GemSymPathizeItem>();
            if (gemSymPathizeItem != null)
            {
                gemSymPathizeItem.UnInit();
            }
            if (mGoGemSymPathizeList != null)
            {
                // Walks the clones backwards and calls UnInit and then Destroy on each one. The
                // template itself is only UnInit'd and never destroyed here.
                for (int i = mGoGemSymPathizeList.Count - 1; i >= 0; i--)
                {
                    var itemObject = mGoGemSymPathizeList[i];
                    gemSymPathizeItem = itemObject.GetComponent<GemSymPathizeItem>();
                    if (gemSymPathizeItem != null)
                    {
                        gemSymPathizeItem.UnInit();
                    }
                    Destroy(itemObject);
                }
                mGoGemSymPathizeList.Clear();
                // Once the list is null, FillData needs another Init before it can add clones.
                mGoGemSymPathizeList = null;
            }
        }
    }
}
