/*
 * Shows a shop row's VIP offer: the remaining purchase limit, the VIP level needed, and whether
 * the buy sprite appears. Show takes the item and a dictionary of purchases so far keyed by shop
 * id; OnEnable redraws with the counts cached under local tag 4 once Show has stored an item.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopVip : MonoBehaviour
{
    public UITexture M_texture;
    public UILabel Lab_count;
    public UILabel Lab_vip1;
    public UILabel Lab_vip2;
    public UISprite Spr_buy;
    public UILabel Lab_xianliang;

    private ShopItems m_ShopItems;
    /// <summary>
    /// Keeps OnEnable from drawing before Show has supplied an item.
    /// </summary>
    private bool notFirst = false;
    public void Show(ShopItems obj1, Dictionary<int, int> obj2)
    {
        UIForwardEvents ufe3 = M_texture.GetComponent<UIForwardEvents>();
        // Texture clicks go to the same target as the parent's forwarder.
        ufe3.target = transform.parent.GetComponent<UIForwardEvents>().target;

        m_ShopItems = obj1;
        notFirst = true;
        Spr_buy.transform.localPosition = new Vector3(80, -44, 0);
        // "-1" means no limit; the count label is emptied, which ShopPanel.OnClickBuy reads as -1.
        if (obj1.buy_limit_count == "-1")
        {
            Lab_count.text = string.Empty;
            M_texture.gameObject.SetActive(false);
            Lab_xianliang.enabled = false;
        }
        else
        {
            if (obj2 == null)
                Lab_count.text = obj1.buy_limit_count;
            else
            {
                // Remaining equals limit minus recorded purchases, e.g. limit 5 with 2 bought
                // shows 3; no entry shows the full limit.
                if (!obj2.ContainsKey(int.Parse(obj1.shop_id)))
                    Lab_count.text = obj1.buy_limit_count;
                else
                    Lab_count.text = (int.Parse(obj1.buy_limit_count) - obj2[int.Parse(obj1.shop_id)]).ToString();
            }
            // At zero or below the texture is shown.
            if (int.Parse(Lab_count.text) > 0)
                M_texture.gameObject.SetActive(false);
            else
                M_texture.gameObject.SetActive(true);
        }
        Lab_vip2.text = "V" + m_ShopItems.vip_level + "" + LocalizationManager.Instance.GATData.Get("ShopVip.cs_0") + "";

        // Below the required VIP level the buy sprite and count are hidden and a notice is shown.
        if (PlayerData.VipLevel < int.Parse(m_ShopItems.vip_level))//vip
        {
            Lab_vip1.gameObject.SetActive(true);
            Lab_vip1.text = LocalizationManager.Instance.GATData.Get("ShopVip.cs_1");
            Spr_buy.gameObject.SetActive(false);
            Lab_xianliang.enabled = false;
            Lab_count.enabled = false;
        }
        else
        {
            Lab_vip1.gameObject.SetActive(false);
            Spr_buy.gameObject.SetActive(true);
            Lab_xianliang.enabled = obj1.buy_limit_count != "-1";
            Lab_count.enabled = true;
        }
    }
    /// <summary>
    /// Public so ShopPanel can call it after a purchase.
    /// </summary>
    public void OnEnable()
    {
        if (notFirst)
        {
            if (PlayerData.AppShopData != null)
            {
                if (PlayerData.AppShopData.ContainsKey(4))
                {
                    Show(m_ShopItems, PlayerData.AppShopData[4].limitInfo);
                }
            }
        }
    }
}
