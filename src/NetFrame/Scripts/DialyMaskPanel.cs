/*
 * Fills a detail popup for one sign-in item. ShowInfo clears the name, description and value
 * labels, then loads the PropConfigItem for the item's RealID. From that config it sets the frame,
 * icon, name color, type text, level requirement and a day line built from index.
 */
using UnityEngine;

using GameData;

namespace NetFrame.Scripts
{
    public class DialyMaskPanel : SUIMaskPanel
    {
        public UISprite SpIcon;
        public UISprite SpFrame;
        public UILabel LbName;
        public UILabel GoldValue;
        public UILabel LbLimitLv;
        public UILabel LbLimitLvDes;
        public UILabel LbDes;
        public UILabel LbtypeDes;

        public void ShowInfo(IProp data, int index)
        {
            this.ShowData(data, index);
        }

        #region privatemethod


        private void ShowData(IProp data, int index)
        {
            this.InitControls();
            string id = data.RealID;
            var config = ConfigManager.GetConfig<PropConfigItem>(id);
            // Same frame rule as DailyDay: either id prefix gets the fixed frame sprite, and any
            // other id uses "frame" plus the config grade.
            if (config.ID.Substring(0, 4) == "4200" || config.ID.Substring(0, 5) == "49990")
			{
                SpFrame.spriteName = "framepis";
			}
			else
			{
                SpFrame.spriteName = "frame" + config.Grade;
			}
			LbName.color = GameManager.GetPropColor((EmPropColor)data.Grade);
			// Only this one id appends PlayerData.Sex to the icon name.
			if(config.ID == "4999000")
			{
			SpIcon.spriteName = config.Icon  + PlayerData.Sex; 
			}else
			{
          	  SpIcon.spriteName = config.Icon;
			}
            LbtypeDes.text = config.TypeDes;
            LbName.text = config.Name;
            GoldValue.text = string.Format(Local.Get("Dialy_SignItemDes"), index);
            LbDes.text = config.Des;
            LbLimitLv.text = config.Level.ToString();
            // The level text and its caption turn red when the player's level is below the
            // required level. Otherwise they are green, including when the levels are equal.
            LbLimitLv.color = PlayerData.Lv < config.Level ? Color.red : Color.green;
            LbLimitLvDes.color = LbLimitLv.color;
        }
               

        private void InitControls()
        {
            LbName.text = string.Empty;
            LbDes.text = string.Empty;
            GoldValue.text = string.Empty;
        }

        #endregion
    }
}
