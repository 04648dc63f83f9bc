/*
 * Shop item cell. SetShopEquipInfo stores the id, name and gold, and updateUiInfo writes them into
 * named child widgets. changeSpr_icon sets the icon and frame from the item's PropConfigItem.
 */
using UnityEngine;
 
public class Stage : MonoBehaviour
{
    public string m_shop_id { get; set; }

    public string m_name { get; set; }

    public string m_gold { get; set; }

	public void SetShopEquipInfo(string id, string name, string gold)
    {
        m_gold = gold;
        m_name = name;
        m_shop_id = id;
    }

    /// <summary>
    /// The gold label is written only for the league shop; otherwise it keeps whatever it showed
    /// before.
    /// </summary>
    public void updateUiInfo(bool isLeagueShop = false)
    {
        Transform item = transform;
        ObjectHelp.GetChildComponent<UILabel>(item, "lab_name").text = m_name;
        if (isLeagueShop)
        {
            ObjectHelp.GetChildComponent<UILabel>(item, "lab_yb_num").text = m_gold;
        }
        changeSpr_icon();
    }

    private void changeSpr_icon()
    {
        UISprite spr_icon = ObjectHelp.GetChildComponent<UISprite>(transform, "spr_icon");
        // m_shop_id must parse as an int. The frame sprite is "frame" plus the item's Grade, the
        // same naming BcPriceUI uses.
        PropConfigItem config = ConfigManager.GetConfig<PropConfigItem>(int.Parse(m_shop_id));
        spr_icon.spriteName = config.Icon;
        ObjectHelp.GetChildComponent<UISprite>(transform, "spr_frame").spriteName = "frame" + config.Grade;
    }
}
