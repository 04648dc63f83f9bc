/*
 * Shows the gem resonance level badge and decides when a level change should be announced. Init
 * reads CacheData's suit results, keeps the level of the last satisfied suit, and compares it with
 * mPreLevel. Callers check IsNeedPlayEffect and then call PlayEffect, which waits two seconds and
 * spawns a GemTips listing the suit's bonuses.
 */
using UnityEngine;
using System.Collections;
using Assets.Scripts.Game.Gem.Data;
using GemCacheData = Assets.Scripts.Game.Gem.Data.GemCacheData;
using System.Collections.Generic;

namespace Assets.Scripts.Game.Gem.UI.MainUI
{
    public class GemSypathizeShowItemUI : MonoBehaviour
    {
        public UISprite mSypathizeNum;
        public GemNumEffect mGemNumEffect;
        /// <summary>
        /// -1 means Init has not run yet, so the first Init always counts as a change but skips the
        /// number pulse.
        /// </summary>
        private int mPreLevel = -1;
        public GemCacheData.GemSuitResult mGemSuitResult;
        private bool mIsNeedPlayEffect = false;

        internal void Init()
        {
            List<GemCacheData.GemSuitResult> gemSuitResult = CacheData.IsGemEqpSymPathizes();
            int level = 0;
            // A later satisfied suit overwrites an earlier one, so the last one in list order sets
            // the level.
            foreach (var item in gemSuitResult)
            {
                if (item.IsGemSuit)
                {
                    level = item.Level;
                    mGemSuitResult = item;
                }
            }

            if (level == mPreLevel)
            {
                mIsNeedPlayEffect = false;
                return;
            }
            mIsNeedPlayEffect = true;
            if (level > 0)
            {
                gameObject.SetActive(true);
                mSypathizeNum.spriteName = level.ToString();
                mSypathizeNum.MakePixelPerfect();

                if (mPreLevel != -1)
                {
                    mGemNumEffect.PlayEffect(mGemNumEffect.gameObject);
                }
                mGemNumEffect.gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            }
            else
            {
                mSypathizeNum.spriteName = level.ToString();
                mSypathizeNum.MakePixelPerfect();
                mGemNumEffect.gameObject.transform.localScale = Vector3.one;
            }
            mPreLevel = level;
        }

        internal void PlayEffect()
        {
            // A sprite name of "0" means no resonance, so no tips are shown.
            if (mGemNumEffect != null && mSypathizeNum != null && mSypathizeNum.spriteName.Equals("0") == false)
            {
                StartCoroutine(_PlayEffect());
            }
        }

        IEnumerator _PlayEffect()
        {
            yield return new WaitForSeconds(2f);
            GameObject goGemTips = new GameObject("GoGemSypathizeTips");
            GemTips gemTips = goGemTips.AddComponent<GemTips>();
            gemTips.ShowSypathizeSuitInfo(mGemSuitResult);
        }

        internal bool IsNeedPlayEffect()
        {
            return mIsNeedPlayEffect;
        }
    }
}
