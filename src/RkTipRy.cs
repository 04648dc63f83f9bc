/*
 * Fills the rongyu detail popup from a Rank; the portrait is picked by whether the sex string is
 * exactly "0".
 */
using UnityEngine;

public class RkTipRy : MonoBehaviour
{
    public UILabel[] Lab_lv_name_zg_league;

    public UISprite Spr_icon;

    public void Show(Rank rk)
    {
        Lab_lv_name_zg_league[0].text = rk.level;
        Lab_lv_name_zg_league[1].text = rk.name;
        Lab_lv_name_zg_league[2].text = rk.rongyu;
        Lab_lv_name_zg_league[3].text = rk.league;
        if (rk.sex == "0")
        {
            Spr_icon.spriteName = "4999000";
        }
        else
        {
            Spr_icon.spriteName = "4999001";
        }
    }
}
