/*
 * Fills one PvP ranking row from a RankList entry and keeps that entry for the details popup
 * opened by RkPanel.
 */
using UnityEngine;

public class RkPvp : MonoBehaviour
{
    public UISprite[] Spr_pm_icon_bg;

    public UILabel[] Lab_name_lv;

    public RkPm M_rkpm;

    public RankList M_AthleticRank;

    public void Show(RankList obj)
    {
        M_AthleticRank = obj;
        // Ranks of 3 or less use dedicated icon and background sprites; higher ranks show their
        // number through RkPm on the shared background.
        if (obj.rank <= 3)
        {
            Spr_pm_icon_bg[0].gameObject.SetActive(true);
            Spr_pm_icon_bg[0].spriteName = "AllRankingList2_pm" + obj.rank;
            Spr_pm_icon_bg[2].spriteName = "AllRankingList2_bg" + obj.rank;
        }
        else
        {
            M_rkpm.gameObject.SetActive(true);
            M_rkpm.Show(obj.rank.ToString());
            Spr_pm_icon_bg[2].spriteName = "AllRankingList2_bg4";
        }
        // 4999000 plus sex gives, for sex 1, "4999001"; a non-zero god_general_id appends an
        // underscore.
        Spr_pm_icon_bg[1].spriteName = (4999000 + obj.sex).ToString();
        if (M_AthleticRank.god_general_id != 0)
        {
            Spr_pm_icon_bg[1].spriteName += "_";
        }
        Lab_name_lv[0].text = obj.r_name;
        Lab_name_lv[1].text = obj.level.ToString();
    }
}
