/*
 * Shows one prop's icon, grade frame and name from its config entry and keeps its id and equip
 * flag; BrtRetrun forwards to the PropChildCompound method of the same name.
 */
using UnityEngine;

public class IconShow : MonoBehaviour
{
    public PropChildCompound Pcc;
    public UISprite Spr_icon; //道具图标
    public UISprite Spr_kuang; //道具框
    public UILabel Name;  //物品名称

    public string PropID { get; private set; }
    public bool IsEquip { get; private set; }

    public void Show(string propId, bool isEquip)
    {
        PropID = propId;
        IsEquip = isEquip;
        PropConfigItem config = ConfigManager.GetConfig<PropConfigItem>(propId);
        Spr_icon.spriteName = config.Icon;
        Spr_kuang.spriteName = "frame" + config.Grade;
        Name.text = config.Name;
    }

    public void BrtRetrun()
    {
        Pcc.BrtRetrun();
    }
}
