/*
 * Fills the VIP block of a shop tile with the end time and VIP level text, the remaining purchase
 * count, and a texture shown when none remain. Show keeps its item so that OnEnable can redraw the
 * block using entry 7 of PlayerData.AppShopData.
 */
using UnityEngine;
using System.Collections.Generic;
public class ShopVip : MonoBehaviour
{
    public UITexture M_texture;
    public UILabel Lab_count;//购买次数
    public UILabel Lab_count1;
    public UILabel Lab_count2;
    public UILabel Lab_count3;
    public UILabel Lab_time;//限时时间
    public UISprite Spr_buy;
    private ShopItems m_ShopItems;
    private bool notFirst = false;
    public void Show(ShopItems obj1, Dictionary<int, int> obj2)
    {
        m_ShopItems = obj1;
        notFirst = true;
        M_texture.transform.localPosition = new Vector3(121, 60, 0);
        Spr_buy.transform.localPosition = new Vector3(80, -44, 0);
        // An end_month of "-1.0" means there is no end time, and only the VIP level is shown.
        // Otherwise all four end fields must parse as integers.
        if (obj1.end_month != "-1.0")
        {
            int year = int.Parse(obj1.end_year);
            int month = int.Parse(obj1.end_month);
            int day = int.Parse(obj1.end_day);
            int hour = int.Parse(obj1.end_hour);
            Lab_time.text = obj1.end_month + "月" + obj1.end_day + "日" + obj1.end_hour + ":00" + " VIP" + obj1.vip_level + "开启";
            Lab_time.color = Color.white;
            Lab_time.EftOutline = true;
        }
        else
        {
            Lab_time.text = "VIP" + obj1.vip_level + "开启";
        }
        // A limit of "-1" hides every count label and the texture.
        if (obj1.buy_limit_count == "-1")
        {
            Lab_count.text = "";
            Lab_count1.enabled = false;
            Lab_count2.enabled = false;
            Lab_count3.enabled = false;
            M_texture.enabled = false;
        }
        else
        {
            // Remaining purchases are the limit minus the count stored under the shop id, so a
            // limit of 5 with 2 bought shows 3. Without a dictionary or a matching entry, the full
            // limit is shown.
            if (obj2 == null)
			{
				Lab_count.text = obj1.buy_limit_count;
			}
            else
			{
				if(!obj2.ContainsKey(int.Parse(obj1.shop_id))) {
					Lab_count.text = obj1.buy_limit_count;
				} else {
					Lab_count.text = (int.Parse(obj1.buy_limit_count) - obj2[int.Parse(obj1.shop_id)]).ToString();
				}
            }
            // The texture shows only when the count is zero or below.
            if (int.Parse(Lab_count.text) > 0)
            {
                M_texture.enabled = false;
            }
            else
            {
                M_texture.enabled = true;
            }
        }
    }
    public void OnEnable()
    {
        // Redraws only after a first Show.
        if (notFirst)
        {
            Show(m_ShopItems, PlayerData.AppShopData[7].limitInfo);
        }
    }
}
