/*
 * Fills the limited-time block of a shop tile. It writes the end time, or an expired text in red
 * once the end has passed, and shows the remaining purchase count, with a texture shown once none
 * remain. Show keeps its ShopItems so that OnEnable can redraw the block with limits from
 * PlayerData.AppShopData entry 6.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class ShopLimitTime : MonoBehaviour
{
    public UITexture M_texture;
    public UILabel Lab_count;//购买次数
    public UILabel Lab_time;//限时时间
    public UISprite Spr_buy;
    public UILabel Lab_xianliang;
    ShopItems m_ShopItems;
    private bool notFirst = false;
    /// <summary>
    /// Steps the given hour back 3600 units through MathHelp and returns that date with the hour
    /// fixed at 24. An end at hour 0 is therefore shown as hour 24 of the previous day.
    /// </summary>
    Dictionary<string, int> GetYesterday(int aa, int bb, int cc, int dd)
    {
        DateTime time = new DateTime(aa, bb, cc, dd, 0, 0);
        int time_value = MathHelp.ConvertDateTimeInt(time);
        int yesterday_value = time_value - 3600;
        DateTime dt = MathHelp.GetTime(yesterday_value.ToString());
        Dictionary<string, int> DicTime = new Dictionary<string, int>();
        DicTime.Add("year", dt.Year);
        DicTime.Add("month", dt.Month);
        DicTime.Add("day", dt.Day);
        DicTime.Add("hour", 24);
        return DicTime;
    }

    public void Show(ShopItems obj1, Dictionary<int, int> obj2)
    {
        // Events on the texture go to the same target as the parent's UIForwardEvents.
        var _foward = M_texture.GetComponent<UIForwardEvents>();
        _foward.target = transform.parent.GetComponent<UIForwardEvents>().target;
        m_ShopItems = obj1;
        notFirst = true;
        Spr_buy.transform.localPosition = new Vector3(80, -44, 0);
        bool tooLate = false;
        // These parses sit outside the try block, so a non-integer end field throws. An invalid
        // date or a failure in the time comparison falls into the catch instead.
        int year = int.Parse(obj1.end_year);
        int month = int.Parse(obj1.end_month);
        int day = int.Parse(obj1.end_day);
        int hour = int.Parse(obj1.end_hour);
        try
        {
            DateTime time = new DateTime(year, month, day, hour, 0, 0);
            int time_value = MathHelp.ConvertDateTimeInt(time);
            RedPointManager mRM = AppRoot.GetInstance<RedPointManager>();
            DateTime dt_now = MathHelp.GetTime(mRM.current_time.ToString());
            int now_value = MathHelp.ConvertDateTimeInt(dt_now);
            // The end counts as passed when its MathHelp value is below the value built from
            // RedPointManager.current_time. An invalid date, such as hour 24, is also treated as
            // passed.
            if (time_value < now_value)
            {
                tooLate = true;
            }
        }
        catch
        {
            tooLate = true;
        }

        if (tooLate)
        {
            Lab_time.text = "" + LocalizationManager.Instance.GATData.Get("ShopLimitTime.cs_0") + "";
            Lab_time.color = Color.red;
            Lab_time.EftOutline = false;
        }
        else
        {
            if (hour == 0)
            {
                Dictionary<string, int> Yesterday = GetYesterday(year, month, day, hour);
                Lab_time.text = Yesterday["month"] + "" + LocalizationManager.Instance.GATData.Get("ShopLimitTime.cs_1") + "" + Yesterday["day"] + "" + LocalizationManager.Instance.GATData.Get("ShopLimitTime.cs_2") + "" + Yesterday["hour"] + ":00";
            }
            else
            {
                Lab_time.text = obj1.end_month + "" + LocalizationManager.Instance.GATData.Get("ShopLimitTime.cs_3") + "" + obj1.end_day + "" + LocalizationManager.Instance.GATData.Get("ShopLimitTime.cs_4") + "" + obj1.end_hour + ":00";
            }
            Lab_time.color = Color.white;
            Lab_time.EftOutline = true;
        }
        if (obj1.buy_limit_count == "-1")
        {
            Lab_count.text = "";//购买次数
            M_texture.gameObject.SetActive(false);
            Lab_xianliang.enabled = false;
        }
        else
        {
            // Remaining purchases are the limit minus the count stored under the shop id, so a
            // limit of 3 with 1 bought shows 2. Without a dictionary or a matching entry, the full
            // limit is shown.
            if(obj2 == null) {
				Lab_count.text = obj1.buy_limit_count;
			} else if(!obj2.ContainsKey(int.Parse(obj1.shop_id))) {
				Lab_count.text = obj1.buy_limit_count;
			} else {
				Lab_count.text = (int.Parse(obj1.buy_limit_count) - obj2[int.Parse(obj1.shop_id)]).ToString();
			}
            // The texture shows only when no purchases remain.
            if (int.Parse(Lab_count.text) > 0)
            {
                M_texture.gameObject.SetActive(false);

            }
            else
            {
                M_texture.gameObject.SetActive(true);
            }
        }
    }
    public void OnEnable()
    {
        // Redraws only after a first Show and only if entry 6 exists.
        if (notFirst && PlayerData.AppShopData != null && PlayerData.AppShopData.ContainsKey(6))
        {
            Show(m_ShopItems, PlayerData.AppShopData[6].limitInfo);
        }
    }
}
