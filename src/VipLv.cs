/*
 * Shows a VIP level of one or two digits with digit sprites named "Vip2_" plus the digit. The
 * second sprite is hidden for one digit, and input of three or more characters leaves the display
 * unchanged.
 */
using UnityEngine;


/// <summary>
/// Vip类型“V”
/// </summary>
public class VipLv : MonoBehaviour
{
    /// <summary>
    /// 0位置为十位数，1为个位数（没有的时候置空）
    /// </summary>
    public UISprite[] Spr_num;

    /// <summary>
    /// 刷新Vip等级显示
    /// </summary>
    public void Show(string vipLv)
    {
        int leng = vipLv.Length;

        if (leng >= 3)
        {
            return;
        }

        if (leng == 2)
        {
            Spr_num[1].enabled = true;
            Spr_num[0].spriteName = "Vip2_" + vipLv.Substring(0, 1);
            Spr_num[1].spriteName = "Vip2_" + vipLv.Substring(1, 1);
        }
        else if (leng == 1)
        {
            Spr_num[1].enabled = false;
            Spr_num[0].spriteName = "Vip2_" + vipLv.Substring(0, 1);
        }
    }
}
