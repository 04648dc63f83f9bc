using UnityEngine;

/// <summary>
/// The VIP bonus badge on reward screens: the player's VIP level and the extra percent it gives.
/// </summary>
public class VIPIcon : MonoBehaviour
{
    public UISprite Spr_vip;
    public UISprite Spr_vip2;
    public UILabel Lab_add;

    /// <summary>
    /// Levels of 10 or more are drawn as VIPIcon_1 plus the last digit, as in MyJieYuan.
    /// </summary>
    public void Show(int vipLevel, int addPercent)
    {
        if (Spr_vip != null)
        {
            Spr_vip.spriteName = "VIPIcon_" + (vipLevel < 10 ? vipLevel : 1);
        }
        if (Spr_vip2 != null)
        {
            Spr_vip2.enabled = vipLevel >= 10;
            Spr_vip2.spriteName = "VIPIcon_" + vipLevel % 10;
        }
        if (Lab_add != null)
        {
            Lab_add.text = "+" + addPercent + "%";
        }
    }
}
