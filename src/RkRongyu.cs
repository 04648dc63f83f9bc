/*
 * Fills one row of the rongyu ranking, taking the row's position from its object name rather than
 * from the data.
 */
using UnityEngine;

public class RkRongyu : MonoBehaviour
{
    public UISprite Spr_gz;

    public UISprite[] Spr_pm_icon_bg;

    public UILabel[] Lab_name_lv_zg;

    public RkPm M_rkpm;

    public Rank M_rank;

    public void Show(Rank obj)
    {
        M_rank = obj;
        // rongyu is parsed as an int to look up its config item, and that item's ID plus 200 picks
        // the badge sprite.
        RankConfigItem rankConfigItem = PlayerData.GetRankConfigItem(int.Parse(obj.rongyu));
        Spr_gz.spriteName = "AllRankingList2_" + (200 + int.Parse(rankConfigItem.ID));
        Spr_gz.MakePixelPerfect();

        // Position is the name set by RkPanel.AddPrefabRongyu minus one. A row named 3 gets 2 and
        // uses the league sprites ending in 2, while a row named 6 gets 5 and shows 5 through
        // RkPm.
        if ((int.Parse(gameObject.name) - 1) <= 3)
        {
            Spr_pm_icon_bg[0].gameObject.SetActive(true);
            Spr_pm_icon_bg[0].spriteName = "AllRankingList2_league" + (int.Parse(gameObject.name) - 1);
            Spr_pm_icon_bg[2].spriteName = "AllRankingList2_leagueBg" + (int.Parse(gameObject.name) - 1);
        }
        else
        {
            M_rkpm.gameObject.SetActive(true);
            M_rkpm.Show((int.Parse(gameObject.name) - 1).ToString());
            Spr_pm_icon_bg[2].spriteName = "AllRankingList2_leagueBg4";
        }
        Spr_pm_icon_bg[1].spriteName = (4999000 + int.Parse(obj.sex)).ToString();
        Lab_name_lv_zg[0].text = obj.name;
        Lab_name_lv_zg[1].text = obj.level;
        Lab_name_lv_zg[2].text = obj.rongyu;
    }
}
