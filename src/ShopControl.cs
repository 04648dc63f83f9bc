/*
 * Represents one shop tile. SetShopEquipInfo copies the item's string fields and optional limit
 * data, and updateUiInfo then draws the name, prices, icon, frame and badge from them. A normal
 * tile shows price labels and, when it carries ShopItems with tag 8 or 9, the limited-time or VIP
 * block. A league tile shows gold, count and a league-level lock tip checked against
 * my_LeaguePanel. A click walks up the hierarchy to the ShopPanel, which receives this tile.
 */
using UnityEngine;
using System.Collections.Generic;


public class ShopControl : MonoBehaviour
{
    public LeaguePanel my_LeaguePanel;
    /// <summary>
    /// The m_ fields hold raw strings. m_price, m_item_id and m_tag_id are parsed with int.Parse
    /// where they are used, so they must hold integers there.
    /// </summary>
    public string m_shop_id
    {
        get;
        set;
    }
    public string m_tag_id
    {
        get;
        set;
    }
    public string m_name
    {
        get;
        set;
    }
    public string m_info
    {
        get;
        set;
    }
    public string m_des
    {
        get;
        set;
    }
    public string m_start_year
    {
        get;
        set;
    }
    public string m_start_month
    {
        get;
        set;
    }
    public string m_start_day
    {
        get;
        set;
    }
    public string m_start_hour
    {
        get;
        set;
    }
    public string m_end_year
    {
        get;
        set;
    }
    public string m_end_month
    {
        get;
        set;
    }
    public string m_end_day
    {
        get;
        set;
    }
    public string m_end_hour
    {
        get;
        set;
    }
    public string m_gold_bond
    {
        get;
        set;
    }
    public string m_tokens
    {
        get;
        set;
    }
    public string m_gold
    {
        get;
        set;
    }
    public string m_vip_level
    {
        get;
        set;
    }
    public string m_type
    {
        get;
        set;
    }
    public string m_item_id
    {
        get;
        set;
    }
    public string m_item_count
    {
        get;
        set;
    }
    public string m_state
    {
        get;
        set;
    }
    public string m_price
    {
        get;
        set;
    }
    public UILabel Lab_tip;
    public UILabel Lab_name;
    public UILabel Lab_yb_num;
    public UILabel Lab_count;
    public UISprite Spr_style;
    public ShopItems m_ShopItems;//限时商店，vip商店需要model，一般购买不需要
    public Dictionary<int,int> m_limitinfo;//同上
    public UILabel[] Lab_yuanjia_xianjia_xd;
    public UISprite Spr_tiao;
    public ShopLimitTime M_ShopLimitTime;
    public ShopVip M_ShopVip;
    public UILabel Lab_vip1;
    public UILabel Lab_vip2;
    public UISprite Spr_buy;
    /// <summary>
    /// Only stores the values; nothing is drawn until updateUiInfo is called.
    /// </summary>
    public void SetShopEquipInfo(string shop_id, string tag_id, string name, string info, string des, string start_year, string start_month, string start_day, string start_hour, string end_year, string end_month, string end_day, string end_hour, string gold_bond, string tokens, string gold, string vipLv, string type, string item_id, string item_count, string item_state, string item_price,ShopItems shopItems = null,Dictionary<int,int> limitinfo = null)
    {
        m_shop_id = shop_id;
        m_tag_id = tag_id;
        m_name = name;
        m_info = info;
        m_des = des;
        m_start_year = start_year;
        m_start_month = start_month;
        m_start_day = start_day;
        m_start_hour = start_hour;
        m_end_year = end_year;
        m_end_month = end_month;
        m_end_day = end_day;
        m_end_hour = end_hour;
        m_gold_bond = gold_bond;
        m_tokens = tokens;
        m_gold = gold;
        m_vip_level = vipLv;
        m_type = type;
        m_item_id = item_id;
        m_item_count = item_count;
        m_state = item_state;
        m_price = item_price;
        m_ShopItems = shopItems;
        m_limitinfo = limitinfo;
    }

    public void updateUiInfo(bool isLeagueShop = false)
    {
        Lab_name.text = m_name;
        if (!isLeagueShop)
        {
            // A price of -1 hides the original-price group, shows gold_bond under the
            // ShopControl.cs_0 caption and moves that group. A price of 0 or more shows both price
            // and gold_bond and enables Spr_tiao. Prices below -1 leave the labels as they were.
            if (int.Parse(m_price) == -1)
            {
                Lab_yuanjia_xianjia_xd[0].transform.parent.gameObject.SetActive(false);
                Lab_yuanjia_xianjia_xd[1].text = m_gold_bond;
                Lab_yuanjia_xianjia_xd[2].text = "" + LocalizationManager.Instance.GATData.Get("ShopControl.cs_0") + "" + ":";
                Spr_tiao.enabled = false;
                Lab_yuanjia_xianjia_xd[2].transform.parent.localPosition = new Vector3(-12.5f, 13, 0);
            }
            else if (int.Parse(m_price) >= 0)
            {
                Lab_yuanjia_xianjia_xd[0].text = m_price;
                Lab_yuanjia_xianjia_xd[1].text = m_gold_bond;
                Lab_yuanjia_xianjia_xd[2].text = "" + LocalizationManager.Instance.GATData.Get("ShopControl.cs_1") + "" + ":";
                Spr_tiao.enabled = true;
            }
            // Tag "8" shows the limited-time block and tag "9" the VIP block. Tiles without
            // m_ShopItems show neither.
            if (m_ShopItems != null && m_ShopItems.tag_id == "8")
            {
                M_ShopLimitTime.gameObject.SetActive(true);
                M_ShopLimitTime.Show(m_ShopItems, m_limitinfo);
            }
            else if (m_ShopItems != null && m_ShopItems.tag_id == "9")
            {
                M_ShopVip.gameObject.SetActive(true);
                M_ShopVip.Show(m_ShopItems, m_limitinfo);
            }

        }
        else
        {
            // In this branch isLeagueShop is true, so the label gets m_gold.
            Lab_yb_num.text = ((!isLeagueShop) ? m_gold_bond : m_gold);
            Lab_count.text = m_item_count;
            // The lock tip is refreshed only on tiles that have Lab_tip.
            if (Lab_tip != null)
            {
                CheckMaskShow();
            }
        }
         

         changeSpr_icon();
        changeSpr_style(base.transform,m_state);

    }

    /// <summary>
    /// Type "2" items use WarcraftConfigItem keyed by the id plus "_1", so id 305 looks up "305_1",
    /// with a frame named after its Quality; nothing changes if that item is missing. Other items
    /// use PropConfigItem by numeric id. Ids starting with "4200" get the framepis frame, and
    /// others get a frame named after Grade. Both paths need child sprites named spr_icon and
    /// spr_frame.
    /// </summary>
    private void changeSpr_icon()
    {
        UISprite Spr_icon = ObjectHelp.GetChildComponent<UISprite>(this.transform, "spr_icon");
        if (m_type == "2")//兵种icon
        {
            WarcraftConfigItem efi = ConfigManager.GetConfig<WarcraftConfigItem>(m_item_id + "_1");
            if (efi != null)
            {

                Spr_icon.spriteName = efi.Icon;
                ObjectHelp.GetChildComponent<UISprite>(this.transform, "spr_frame").spriteName = "frame" + efi.Quality;
            }
        }
        else
        {
            PropConfigItem pci = ConfigManager.GetConfig<PropConfigItem>(int.Parse(m_item_id));
            Spr_icon.spriteName = pci.Icon;
            // Substring(0, 4) needs an id of at least four characters.
            if (m_item_id.Substring(0, 4) == "4200")
            {
                ObjectHelp.GetChildComponent<UISprite>(this.transform, "spr_frame").spriteName = "framepis";
            }
            else
            {
                ObjectHelp.GetChildComponent<UISprite>(this.transform, "spr_frame").spriteName = "frame" + pci.Grade;
            }

        }
    }
    /// <summary>
    /// 0是没有
    /// 1是限时
    /// 2是热卖
    /// 3是超值
    /// 4是惊喜
    /// 5是隆重推出
    /// </summary>
    /// <param name="trs"></param>
    private void changeSpr_style(Transform trs, string state)
    {
        // States 1 to 5 pick sprites ts1 to ts5, and state 0 hides the badge. Any other state
        // keeps the badge visible with its previous sprite. The position and pixel-perfect size
        // are reset on every call.
        Spr_style.enabled = true;
        if (state == "0")
        {
            Spr_style.enabled = false;
        }
        else if (state == "1")
        {
            Spr_style.spriteName = "ts1";
        }
        else if (state == "2")
        {
            Spr_style.spriteName = "ts2";
        }
        else if (state == "3")
        {
            Spr_style.spriteName = "ts3";
        }
        else if (state == "4")
        {
            Spr_style.spriteName = "ts4";
        }
        else if (state == "5")
        {
            Spr_style.spriteName = "ts5";
        }
        Spr_style.transform.localPosition = new Vector3(-118, 43, -3);
        Spr_style.MakePixelPerfect();
    }


    private void OnClick()
    {
        // The ShopPanel must sit exactly six parents up; if it is not there, the click does
        // nothing.
        ShopPanel sPanel = this.transform.parent.parent.parent.parent.parent.parent.GetComponent<ShopPanel>();
        if (sPanel != null)
        {
            sPanel.OnClickItem(GetComponent<ShopControl>());
        }
    }
    /// <summary>
    /// Re-checks the league lock whenever the tile is enabled again.
    /// </summary>
    public void OnEnable()
    {
        if (Lab_tip!=null)
        {
           CheckMaskShow();
        }
    }
    void CheckMaskShow()
    {
        // m_tag_id holds the required league level plus 100. For example, tag 105 hides the tip
        // from league level 5 upward and otherwise names level 5 in the text. An empty or null tag
        // leaves the tip as it was.
        if (m_tag_id != null && m_tag_id != "")
        {
            
            int maskvalue = int.Parse(m_tag_id);
            if (my_LeaguePanel.my_LeagueInfoRes.league.level + 100 >= maskvalue)
            {
                Lab_tip.enabled = false;
            }
            else
            {
                Lab_tip.enabled = true;
                Lab_tip.text = "軍団 lv" + (maskvalue - 100) + "必要";
            }
        }
    }

}
