/*
 * Shows one prop's icon, name and grade frame from its PropConfigItem, and when clicked reports
 * its own numeric GameObject name, prop ID and equip flag to the PropChildCompound in Pcc. Show
 * must run before OnClick, or PropID is still null.
 */
using UnityEngine;

public class PropChildTop : MonoBehaviour
{
        public PropChildCompound Pcc;
        public UISprite Spr_icon;
        public UISprite Spr_arrow;
        public UISprite Spr_kuang;
        public GameObject Spr;
        public UILabel ItemName;
        public string PropID { get; private set; }
        public bool IsEquip { get; private set; }

        public void Show(string propId, bool isEquip)
        {
                PropID = propId;
                IsEquip = isEquip;
                PropConfigItem cfg = ConfigManager.GetConfig<PropConfigItem>(propId);
                Spr_icon.spriteName = cfg.Icon;
                ItemName.text = cfg.Name;
                Spr_kuang.spriteName = "frame" + cfg.Grade;
                // The arrow is hidden only on the object named "0", and every other sibling shows
                // it.
                Spr_arrow.enabled = name != "0";
        }

        public void OnClick()
        {
                // The GameObject's name must parse as an integer, or int.Parse throws before the
                // callback runs.
                Pcc.OnClickTop(int.Parse(name), PropID, IsEquip);
        }

        public void SprShow()
        {
                Spr.SetActive(true);
        }
}
