using UnityEngine;

/// <summary>
/// One reward slot of a VIP level's gift: its image, frame and count.
/// </summary>
public class VipRewardChild : MonoBehaviour
{
    public UISprite Spr_icon;
    public UISprite Spr_frame;
    public UILabel Lab_count;

    public void Show(VipDataConfigItem.VipRes2 res)
    {
        if (Spr_icon != null)
        {
            Spr_icon.spriteName = string.IsNullOrEmpty(res.img) ? res.id : res.img;
        }
        if (Spr_frame != null && !string.IsNullOrEmpty(res.frame))
        {
            Spr_frame.spriteName = res.frame;
        }
        if (Lab_count != null)
        {
            Lab_count.text = res.count;
        }
    }
}
