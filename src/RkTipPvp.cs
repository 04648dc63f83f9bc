/*
 * Fills the PvP player popup from the RankGeneral reply plus the clicked row's RankList, showing
 * up to five generals; hiding it clears those slots.
 */
using System.Collections.Generic;
using UnityEngine;

public class RkTipPvp : MonoBehaviour
{
    public UILabel[] Lab_lv_name_league_power;

    public UISprite Spr_icon;

    public RkHeros[] R_heros;

    public void Show(PvpInfo obj, RankList obj2)
    {
        // Sex 0 picks one portrait and any other value the other; a non-zero god_general_id
        // appends an underscore, as in RkPvp rows.
        if (obj2.sex == 0)
        {
            Spr_icon.spriteName = "4999000";
        }
        else
        {
            Spr_icon.spriteName = "4999001";
        }
        if (obj2.god_general_id != 0)
        {
            Spr_icon.spriteName += "_";
        }
        Lab_lv_name_league_power[0].text = obj.info.level.ToString();
        Lab_lv_name_league_power[1].text = obj.info.r_name;
        Lab_lv_name_league_power[2].text = obj.info.league_name;
        Lab_lv_name_league_power[3].text = obj.info.fihgting.ToString();
        if (obj.generalInfo != null)
        {
            int num = 0;
            foreach (KeyValuePair<string, GeneralInfo> item in obj.generalInfo)
            {
                // Only the first five generals, in the dictionary's enumeration order, get a slot;
                // R_heros needs five entries.
                if (num <= 4)
                {
                    R_heros[num].gameObject.SetActive(true);
                    R_heros[num].Show(item.Key, item.Value);
                }
                num++;
            }
        }
    }

    /// <summary>
    /// Hides all five slots when the popup closes, so a later player with fewer generals shows no
    /// leftovers.
    /// </summary>
    public void OnDisable()
    {
        for (int i = 0; i < 5; i++)
        {
            R_heros[i].gameObject.SetActive(false);
        }
    }
}
