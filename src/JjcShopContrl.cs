/*
 * Holds one shop entry's server fields as strings and draws the entry. SetStageEquipInfo stores
 * every field and clears m_style; updateUiInfo then writes the name with the item count and the
 * token price, and sets the icon. changeSpr_icon looks up the item config by item id to pick the
 * icon and frame sprites. JjcShop reads m_shop_id, m_tag_id and m_tokens from here when a buy is
 * clicked.
 */
using UnityEngine;

public class JjcShopContrl : MonoBehaviour
{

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

    /// <summary>
    /// Price in honor: JjcShop fills it from the entry's honor value and converts it to an integer
    /// when buying.
    /// </summary>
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

    public bool m_style
    {
        get;
        set;
    }

    /// <summary>
    /// Must run before updateUiInfo, which reads m_name, m_item_count, m_tokens and m_item_id.
    /// </summary>
    public void SetStageEquipInfo(string shop_id, string tag_id, string name, string info, string des, string start_year,
        string start_month, string start_day, string start_hour, string end_year, string end_month,
        string end_day, string end_hour, string gold_bond, string tokens, string gold, string type, string item_id,
        string item_count, string item_state)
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
        m_type = type;
        m_item_id = item_id;
        m_item_count = item_count;
        m_state = item_state;
        m_style = false;
    }

    public void updateUiInfo(bool isLeagueShop = false)
    {
        Transform mTra = transform;
        // The name and the count are joined with an X, so name "A" with count "3" shows as "AX3".
        mTra.GetChildComponent<UILabel>("lab_name").text = m_name + "X" + m_item_count;
        mTra.GetChildComponent<UILabel>("lab_yb_num").text = m_tokens;
        changeSpr_icon();
    }

    private void changeSpr_icon()
    {
        UISprite sp = transform.GetChildComponent<UISprite>("spr_icon");
        // int.Parse throws if m_item_id is not numeric; the config is looked up by that integer.
        PropConfigItem Item = ConfigManager.GetConfig<PropConfigItem>(int.Parse(m_item_id));
        sp.spriteName = Item.Icon;
        // GameObject.Find searches the scene for this path on each call, and the icon's button
        // messages go to the object it finds.
        sp.GetComponent<UIButtonMessage>().target = GameObject.Find("UI/Camera/Panel/stage");
        // PropType 6 uses the fixed framepis frame; any other type uses "frame" plus the item's
        // Grade, so Grade 4 gives frame4.
        if (Item.PropType != 6)
        {
            transform.GetChildComponent<UISprite>("spr_frame").spriteName = "frame" + Item.Grade;
        }
        else
        {
            transform.GetChildComponent<UISprite>("spr_frame").spriteName = "framepis";
        }
    }

    private void OnClick()
    {
        JjcShopContrl btn_sp = transform.parent.parent.parent.parent.parent.parent.GetComponent<JjcShopContrl>();
    }
}
