/*
 * Lists the goods of one shop tag and buys one at a time. OnWaitStart asks for the list, and
 * OnShopList keeps each good in m_items by shop id and adds a row of the same name. OnBuyClick
 * looks the clicked row's name up again to send the purchase, and OnBought applies the reply.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The gem exchange shop: the goods of shop tag TagId with their price; a good's buy button
/// (named by shop id) buys one, which joins the bag while its price is paid.
/// </summary>
public class ExchangeShopPanel : PopUIPanel
{
    public int TagId = 10;
    public UIGrid ItemGrid;
    public GameObject ItemPrefab;

    private readonly Dictionary<string, ShopItems> m_items = new Dictionary<string, ShopItems>();

    protected override System.Collections.IEnumerator OnWaitStart()
    {
        var net = AppRoot.GetInstance<NetworkManager>();
        yield return StartCoroutine(net.GetShopEquipList(OnShopList, TagId));
    }

    private void OnShopList(ShopEquipRes res)
    {
        // Rows and the lookup are rebuilt together, so each button's name matches a key in
        // m_items.
        m_items.Clear();
        ObjectHelp.ClearRows(ItemGrid);
        if (res.shopItems != null)
        {
            foreach (var item in res.shopItems.Values)
            {
                m_items[item.shop_id] = item;
                GameObject go = ObjectHelp.AddRow(ItemGrid, ItemPrefab, item.shop_id, gameObject, "OnBuyClick");
                var label = go.GetComponentInChildren<UILabel>() ?? go.AddComponent<UILabel>();
                label.text = item.name + " " + item.gold_bond;
                var icon = ObjectHelp.GetChildComponent<UISprite>(go, "icon");
                if (icon != null)
                {
                    icon.spriteName = item.item_id;
                }
            }
        }
        ItemGrid.Reposition();
    }

    public void OnBuyClick(GameObject sender)
    {
        ShopItems item;
        if (!m_items.TryGetValue(sender.name, out item))
        {
            return;
        }
        // Only the ingot price is checked; a price that isn't a number counts as 0 and passes.
        if (PlayerData.Ingot < ToInt(item.gold_bond))
        {
            Gui.ShowBuyGold2();
            return;
        }
        var net = AppRoot.GetInstance<NetworkManager>();
        // The lambda keeps the chosen good, so OnBought charges its prices without a second
        // lookup.
        StartCoroutine(net.GetbuyShopItem(res => OnBought(item, res), item.shop_id, item.tag_id, 1));
    }

    private void OnBought(ShopItems item, BuyShopRes res)
    {
        if (res.bagItem != null)
        {
            PlayerData.AddProp(res.bagItem);
        }
        // All three prices are charged, each counting as 0 when empty or not numeric.
        PlayerData.Cost(new PlayerCost
        {
            Gold = ToInt(item.gold),
            Ingot = ToInt(item.gold_bond),
            Honor = ToInt(item.tokens),
        });
        Gui.ShowWord(LocalizationManager.Instance.GATData.Get("ExchangeShopPanel.cs_0"));
    }

    private static int ToInt(string s)
    {
        int v;
        return int.TryParse(s, out v) ? v : 0;
    }

    public void OnCloseClick()
    {
        Close();
    }
}
