/*
 * Renders one resonance row of the gem info panel. FillData shows the four widgets and writes a
 * title from the config's level and required count plus the count already held. It joins the
 * description texts of the suit slots whose value is nonzero, and picks one colour and sprite pair
 * when the suit result is active and another when it is not. HideUI hides the same widgets; the
 * list component calls it on its template before any filling.
 */
using Assets.Scripts.Game.Gem.Data;
using Assets.Scripts.Game.Gem.Data.GemCacheData;
using UnityEngine;

namespace Assets.Scripts.Game.Gem.UI.ShowInfoUI
{
    public class GemSymPathizeItem : MonoBehaviour
    {
        public UILabel mLblSympathizeDes;

        public UILabel mLblsympathizeTitle;

        public UISprite mSpriteItem;

        public UISprite mSpHadActived;

        internal void HideUI()
        {
            mLblsympathizeTitle.gameObject.SetActive(false);
            mLblSympathizeDes.gameObject.SetActive(false);
            mSpriteItem.gameObject.SetActive(false);
            mSpHadActived.gameObject.SetActive(false);
        }

        internal void UnInit()
        {
        }

        /// <summary>
        /// The title follows the format string, so GemLevel 3, HadNum 2 and GemNeedNum 4 give
        /// "lv3共鳴(2/4):".
        /// </summary>
        internal void FillData(GemSuitConfigItem itemData, GemSuitResult gemSymPathize)
        {
            ShowUI();
            mLblsympathizeTitle.text = string.Format("lv{0}共鳴({1}/{2}):",
                itemData.GemLevel,
                gemSymPathize.HadNum,
                itemData.GemNeedNum);
            // Descriptions are appended in slot order 01 to 04 with no separator. A slot whose
            // GemSuit value is 0 adds nothing, so four zero slots leave the label empty.
            string tmpSymPathizeDes = string.Empty;
            if (itemData.GemSuit01 != 0)
            {
                tmpSymPathizeDes += itemData.GemSuitDesc01;
            }
            if (itemData.GemSuit02 != 0)
            {
                tmpSymPathizeDes += itemData.GemSuitDesc02;
            }
            if (itemData.GemSuit03 != 0)
            {
                tmpSymPathizeDes += itemData.GemSuitDesc03;
            }
            if (itemData.GemSuit04 != 0)
            {
                tmpSymPathizeDes += itemData.GemSuitDesc04;
            }
            mLblSympathizeDes.text = tmpSymPathizeDes;
            // Both labels get the same colour, so the title, the description and the two sprites
            // always switch together between the two states.
            if (gemSymPathize.IsGemSuit)
            {
                mLblSympathizeDes.color = new Color(25f / 255, 127f / 255, 214f / 255);
                mLblsympathizeTitle.color = new Color(25f / 255, 127f / 255, 214f / 255);
                mSpriteItem.spriteName = "GemItemInfo_06";
                mSpHadActived.spriteName = "GemItemInfo_05";
            }
            else
            {
                mLblSympathizeDes.color = new Color(150f / 255, 143f / 255, 136f / 255);
                mLblsympathizeTitle.color = new Color(150f / 255, 143f / 255, 136f / 255);
                mSpriteItem.spriteName = "GemItemInfo_07";
                mSpHadActived.spriteName = "GemItemInfo_04";
            }
        }

        /// <summary>
        /// Reverses HideUI; FillData calls it first, so a row hidden earlier becomes visible again
        /// when filled.
        /// </summary>
        private void ShowUI()
        {
            mLblsympathizeTitle.gameObject.SetActive(true);
            mLblSympathizeDes.gameObject.SetActive(true);
            mSpriteItem.gameObject.SetActive(true);
            mSpHadActived.gameObject.SetActive(true);
        }
    }
}
