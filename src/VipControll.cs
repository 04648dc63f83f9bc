/*
 * Fills one entry of the VIP shop grid from a ShopInfo record and an optional price string. Show
 * sets the name, amount, price, description, icon, frame and hot marker. For shop types 2, 3 and 4
 * it then looks up the matching key in PlayerData.vip_monthCard and shows the days left. Days left
 * are the stored expiry minus the current time from RedPointManager, rounded up to whole days. The
 * count is drawn red for 1 to 3 days and green above that. VipPanel2 creates these entries, calls
 * Show, and reads M_shopinfo back to find an entry by shop id.
 */
using System;
using UnityEngine;
using GameData;

/// <summary>
/// 每条Vip的信息
/// </summary>
public class VipControll : MonoBehaviour
{
    public UILabel lab_name;
    public UILabel Lab_count;
    public UILabel Lab_cost;
    public UILabel Lab_des;
    public UILabel Lab_time;
    public UISprite Spr_icon;
    public UISprite Spr_frame;
    public UISprite Spr_hot;

    /// <summary>
    /// The record last passed to Show. VipPanel2 reads its shop_id to buy the item and to look the
    /// entry up again, and its shop_type to extend card time after payment.
    /// </summary>
    public ShopInfo M_shopinfo;

    /// <summary>
    /// 展现Icon上的信息
    /// </summary>
    /// <param name="shopinfo">商品信息</param>
    /// <param name="cost">费用</param>
    public void Show(ShopInfo shopinfo, string cost, bool shouchong=false)
    {
        // Only the timed branches below use this, to get the current time.
        RedPointManager manager = AppRoot.GetInstance<RedPointManager>();
        this.M_shopinfo = shopinfo;
        lab_name.text = shopinfo.name;
        Lab_count.text = shopinfo.goldb2.ToString();
        // An empty cost leaves Lab_cost as it was, so an entry redrawn after payment keeps its
        // price. Entries built without SDK prices keep the prefab's text.
        if (cost != string.Empty)
        {
            // Only the text before the first '.' is shown: "6.00" becomes "6", and a string with
            // no dot is shown whole.
            string[] cosst = cost.Split('.');
            Lab_cost.text = cosst[0];
        }

        // shouchong picks des_first over des. VipPanel2 passes true for items whose id is not in
        // melvofen_first.
        if (shouchong)
        {
            Lab_des.text = shopinfo.des_first;
        }
        else
        {
            Lab_des.text = shopinfo.des;
        }
        Spr_icon.spriteName = shopinfo.icon.ToString();
        Spr_frame.spriteName = "frame" + shopinfo.quality;
        if (shopinfo.is_hot == 1)
        {
            Spr_hot.enabled = true;
        }
        else
        {
            Spr_hot.enabled = false;
        }
        // A type 1 item has no expiry, so the time label is cleared and nothing more is done.
        if (this.M_shopinfo.shop_type == 1)//永久
        {
            Lab_time.text = string.Empty;
            return;
        }
        else if (this.M_shopinfo.shop_type == 2)//周卡
        {
            // If the dictionary or the "2" key is missing, the player holds no such card, so no
            // time is shown.
            if (PlayerData.vip_monthCard == null)
            {
                Lab_time.text = string.Empty;
                return;
            }
            if (!PlayerData.vip_monthCard.ContainsKey("2"))
            {
                Lab_time.text = string.Empty;
                return;
            }
            // The current time goes through a string to a DateTime and then to the integer scale
            // of the stored expiry. The division below treats that scale as seconds.
            DateTime current_time = MathHelp.GetTime(manager.current_time.ToString());
            int current_time_int = MathHelp.ConvertDateTimeInt(current_time);
            int cell = PlayerData.vip_monthCard["2"] - current_time_int;
            if (cell <= 0)
            {
                Lab_time.text = string.Empty;
                return;
            }
            // Rounds up to whole days. For example, cell = 90000 gives 90000 / 3600 / 24 ≈ 1.04,
            // which becomes 2.
            int time = Mathf.CeilToInt(cell/3600f/24);
            if (time > 0 && time <=3)
            {
                Lab_time.color = Color.red;
                // The text is a localized prefix, ':', the day count, then a localized suffix.
                Lab_time.text = string.Empty + LocalizationManager.Instance.GATData.Get("VipControll.cs_1") + ":" + time + string.Empty + LocalizationManager.Instance.GATData.Get("VipControll.cs_2") + string.Empty;
            }
            else if (time > 3)
            {
                Lab_time.color = Color.green;
                Lab_time.text = string.Empty + LocalizationManager.Instance.GATData.Get("VipControll.cs_3") + ":" + time + string.Empty + LocalizationManager.Instance.GATData.Get("VipControll.cs_4") + string.Empty;
            }
            else
            {
                Lab_time.text = string.Empty;
            }
        }
        else if (this.M_shopinfo.shop_type == 3)//月基金
        {
            // Same steps as the type 2 branch, but with key "3" and its own localization keys.
            if (PlayerData.vip_monthCard == null)
            {
                Lab_time.text = string.Empty;
                return;
            }
            if (!PlayerData.vip_monthCard.ContainsKey("3"))
            {
                Lab_time.text = string.Empty;
                return;
            }
            DateTime current_time = MathHelp.GetTime(manager.current_time.ToString());
            int current_time_int = MathHelp.ConvertDateTimeInt(current_time);
            int cell = PlayerData.vip_monthCard["3"] - current_time_int;
            if (cell <= 0)
            {
                Lab_time.text = string.Empty;
                return;
            }
            int time = Mathf.CeilToInt(cell / 3600f / 24);
            if (time > 0 && time <= 3)
            {
                Lab_time.color = Color.red;
                Lab_time.text = string.Empty + LocalizationManager.Instance.GATData.Get("VipControll.cs_5") + ":" + time + string.Empty + LocalizationManager.Instance.GATData.Get("VipControll.cs_6") + string.Empty;
            }
            else if (time > 3)
            {
                Lab_time.color = Color.green;
                Lab_time.text = string.Empty + LocalizationManager.Instance.GATData.Get("VipControll.cs_7") + ":" + time + string.Empty + LocalizationManager.Instance.GATData.Get("VipControll.cs_8") + string.Empty;
            }
            else
            {
                Lab_time.text = string.Empty;
            }
        }
        else if (this.M_shopinfo.shop_type == 4)//特权卡
        {
            // Same steps again, with key "4" and its own localization keys.
            if (PlayerData.vip_monthCard == null)
            {
                Lab_time.text = string.Empty;
                return;
            }
            if (!PlayerData.vip_monthCard.ContainsKey("4"))
            {
                Lab_time.text = string.Empty;
                return;
            }
            DateTime current_time = MathHelp.GetTime(manager.current_time.ToString());
            int current_time_int = MathHelp.ConvertDateTimeInt(current_time);
            int cell = PlayerData.vip_monthCard["4"] - current_time_int;
            if (cell <= 0)
            {
                Lab_time.text = string.Empty;
                return;
            }
            int time = Mathf.CeilToInt(cell / 3600f / 24);
            if (time > 0 && time <= 3)
            {
                Lab_time.color = Color.red;
                Lab_time.text = string.Empty + LocalizationManager.Instance.GATData.Get("VipControll.cs_9") + ":" + time + string.Empty + LocalizationManager.Instance.GATData.Get("VipControll.cs_10") + string.Empty;
            }
            else if (time > 3)
            {
                Lab_time.color = Color.green;
                Lab_time.text = string.Empty + LocalizationManager.Instance.GATData.Get("VipControll.cs_11") + ":" + time + string.Empty + LocalizationManager.Instance.GATData.Get("VipControll.cs_12") + string.Empty;
            }
            else
            {
                Lab_time.text = string.Empty;
            }
        }
    }
}
