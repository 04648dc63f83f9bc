/*
 * Shows one prop as a clickable cell: Show stores the prop id and equip flag and sets the icon and
 * grade frame from the prop config, and OnClick passes both to the PropChildCompound.
 */
using UnityEngine;

public class CompoundChild : MonoBehaviour
{
    public PropChildCompound Pcc;
    public UISprite Spr_icon;
    public UISprite Spr_frame;

    public string PropId { get; private set; }
    public bool IsEquip { get; private set; }

    public void Show(string propId, bool isEquip)
    {
        PropId = propId;
        IsEquip = isEquip;
        PropConfigItem config = ConfigManager.GetConfig<PropConfigItem>(propId);
        Spr_icon.spriteName = config.Icon;
        // The frame sprite name is built from the grade, so grade 3 gives frame3.
        Spr_frame.spriteName = "frame" + config.Grade;
    }

    public void OnClick()
    {
        Pcc.OnClickPf(PropId, IsEquip);
    }
}
