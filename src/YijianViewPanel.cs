using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The buy-several dialog of the shops: the item, how many and the total price. A stackable
/// item may be bought up to the row's limit (99 without one), others one at a time. Confirm
/// hands the count to the shop screen that opened it (YjTure), which sends the purchase.
/// </summary>
public class YijianViewPanel : MonoBehaviour
{
    public const int NoLimitMax = 99;

    public UILabel Lab_name;
    public UILabel Lab_count;
    public UILabel Lab_price;
    public UISprite Spr_icon;

    private ShopControl m_shop;
    private int m_count = 1;
    private int m_max = 1;

    /// <summary>
    /// limit is the most the row allows; -1 means no limit, 0 (sold out) opens no dialog.
    /// </summary>
    public void Show(ShopControl shop, bool overlayable, int limit)
    {
        if (limit == 0)
        {
            gameObject.SetActive(false);
            return;
        }
        m_shop = shop;
        m_count = 1;
        if (!overlayable)
        {
            m_max = 1;
        }
        else
        {
            m_max = limit < 0 ? NoLimitMax : limit;
        }
        if (Lab_name != null)
        {
            Lab_name.text = shop.m_name;
        }
        if (Spr_icon != null)
        {
            Spr_icon.spriteName = string.IsNullOrEmpty(shop.m_item_id) ? shop.m_shop_id : shop.m_item_id;
        }
        Refresh();
    }

    public void OnPress(int delta)
    {
        m_count = Mathf.Clamp(m_count + delta, 1, m_max);
        Refresh();
    }

    /// <summary>
    /// The price of one, in whichever currency the row asks for (ingots first).
    /// </summary>
    private int UnitPrice()
    {
        if (m_shop == null)
        {
            return 0;
        }
        foreach (var s in new[] { m_shop.m_gold_bond, m_shop.m_gold, m_shop.m_tokens })
        {
            int v;
            if (int.TryParse(s, out v) && v > 0)
            {
                return v;
            }
        }
        return 0;
    }

    private void Refresh()
    {
        if (Lab_count != null)
        {
            Lab_count.text = m_count.ToString();
        }
        if (Lab_price != null)
        {
            Lab_price.text = (UnitPrice() * m_count).ToString();
        }
    }

    public void OnConfirmClick()
    {
        if (m_shop == null)
        {
            return;
        }
        var dic = new Dictionary<string, string>
        {
            { "shop_id", m_shop.m_shop_id },
            { "tag_id", m_shop.m_tag_id },
            { "count", m_count.ToString() },
        };
        var shop = GetComponentInParent<ShopPanel>();
        var events = GetComponentInParent<EventsOperators>();
        if (shop != null)
        {
            shop.YjTure(dic, m_count);
        }
        else if (events != null)
        {
            events.YjTure(dic, m_count);
        }
        gameObject.SetActive(false);
    }

    public void OnCancelClick()
    {
        gameObject.SetActive(false);
    }
}
