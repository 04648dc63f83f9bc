/*
 * Shows a queue of floating green text lines, one every mGemSpace seconds, through
 * GameUIManager.ShowWord, then destroys its own GameObject. Callers create a new GameObject, add
 * this component and call ShowAttrInfo or ShowSypathizeSuitInfo. Each of these fills mAttrInfoList
 * and starts InvokeRepeating on ShowAttrItem.
 */
using Assets.Scripts.Game.Gem.Data;
using GemCacheData = Assets.Scripts.Game.Gem.Data.GemCacheData;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Game.Gem.UI.MainUI
{
    public class GemTips : MonoBehaviour
    {
        private List<string> mAttrInfoList;
        private int mCurrentIndex = 0;
        private float mGemSpace = 0.3f;

        internal void ShowAttrInfo(GemUIItemData configItemData)
        {
            GemConfigItem configItem = configItemData.ConfigItem;
            mAttrInfoList = new List<string>();

            // Combat power is a weighted sum: attack×6, HP×0.3, crit, defense, hit and dodge each
            // ×2, plus FightPower. For example, attack 10 and HP 100 give 60 + 30 = 90, plus
            // FightPower.
            double attriPower = 0f;

            if (configItem.GemAttack > 0)
            {
                mAttrInfoList.Add(string.Format("攻撃+{0}", configItem.GemAttack));
                attriPower = configItem.GemAttack * 6;
            }

            if (configItem.GemLife > 0)
            {
                mAttrInfoList.Add(string.Format("HP+{0}", configItem.GemLife));
                attriPower += configItem.GemLife * 0.3;
            }
            if (configItem.GemCrit > 0)
            {
                mAttrInfoList.Add(string.Format("会心+{0}", configItem.GemCrit));
                attriPower += configItem.GemCrit * 2;
            }
            if (configItem.GemDefense > 0)
            {
                mAttrInfoList.Add(string.Format("防御+{0}", configItem.GemDefense));
                attriPower += configItem.GemDefense * 2;
            }

            if (configItem.GemHit > 0)
            {
                mAttrInfoList.Add(string.Format("命中+{0}", configItem.GemHit));
                attriPower += configItem.GemHit * 2;
            }
            if (configItem.GemDodge > 0)
            {
                mAttrInfoList.Add(string.Format("回避+{0}", configItem.GemDodge));
                attriPower += configItem.GemDodge * 2;
            }
            attriPower += configItem.FightPower;

            if (attriPower > 0)
            {
                // Truncated for display, so 90.9 shows as 90.
                mAttrInfoList.Add(string.Format("戦闘力+{0}", (int)attriPower));
            }

            // Descriptions of buffs above zero are joined into one line with no separator.
            string str = string.Empty;
            if (configItem.GemBuff01 > 0)
            {
                str = string.Format("{0}", configItem.GemDesc01);
            }

            if (configItem.GemBuff02 > 0)
            {
                str += configItem.GemDesc02;
            }
            if (configItem.GemBuff03 > 0)
            {
                str += configItem.GemDesc03;
            }
            if (string.IsNullOrEmpty(str) == false)
            {
                mAttrInfoList.Add(str);
            }


            // The first line appears at once because the delay is 0, and the rest follow every 0.3
            // s.
            InvokeRepeating("ShowAttrItem", 0f, mGemSpace);
        }

        private void ShowAttrItem()
        {
            // The tick after the last line destroys the object, which also stops the repeating
            // invoke.
            if (mAttrInfoList.Count <= mCurrentIndex)
            {
                Destroy(gameObject);
                return;
            }
            GameUIManager gameUIManager = AppRoot.GetInstance<GameUIManager>();
            gameUIManager.ShowWord(mAttrInfoList[mCurrentIndex], new Vector3(0, 80f, -400f), new Vector3(0, 160f, -400f), Color.green);

            mCurrentIndex++;
        }

        /// <summary>
        /// Queues a heading with the suit's level, then each suit description whose value is above
        /// zero.
        /// </summary>
        internal void ShowSypathizeSuitInfo(GemCacheData.GemSuitResult mGemSuitResult)
        {
            GemSuitConfigItem configItem = mGemSuitResult.CurrentGemSuitConfigItem;
            mAttrInfoList = new List<string>();
            mAttrInfoList.Add(string.Format("レベル{0}宝石共鳴に達成しました。", configItem.GemLevel));

            if (configItem.GemSuit01 > 0)
            {
                mAttrInfoList.Add(configItem.GemSuitDesc01);
            }
            if (configItem.GemSuit02 > 0)
            {
                mAttrInfoList.Add(configItem.GemSuitDesc02);
            }
            if (configItem.GemSuit03 > 0)
            {
                mAttrInfoList.Add(configItem.GemSuitDesc03);
            }
            if (configItem.GemSuit04 > 0)
            {
                mAttrInfoList.Add(configItem.GemSuitDesc04);
            }
            
            InvokeRepeating("ShowAttrItem", 0f, mGemSpace);
        }
    }
}
