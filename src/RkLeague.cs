/*
 * Fills one ranking row from a RankingLeague (Show) or an LBRankData (Show2), both with the same
 * layout. Ranks 1 to 3 get a medal sprite and a matching background; any higher rank shows its
 * number through RkPm on the bg4 background.
 */
using UnityEngine;

public class RkLeague : MonoBehaviour
{
    public UISprite[] Spr_pm_bg;
    public UILabel[] Lab_name_lv_hyd;
    public RkPm M_rkpm;

    public RankingLeague M_RankingLeague;
    public LBRankData M_LBRankData;

    public void Show(RankingLeague obj)
    {
        M_RankingLeague = obj;
        // Example: ranking 2 uses "AllRankingList2_pm2" and "AllRankingList2_bg2"; ranking 7
        // activates M_rkpm with "7" and uses bg4.
        if (obj.ranking <= 3)
        {
            Spr_pm_bg[0].gameObject.SetActive(true);
            Spr_pm_bg[0].spriteName = "AllRankingList2_pm" + obj.ranking;
            Spr_pm_bg[1].spriteName = "AllRankingList2_bg" + obj.ranking;
        }
        else
        {
            M_rkpm.gameObject.SetActive(true);
            M_rkpm.Show(obj.ranking.ToString());
            Spr_pm_bg[1].spriteName = "AllRankingList2_bg4";
        }
        Lab_name_lv_hyd[0].text = obj.name;
        Lab_name_lv_hyd[1].text = obj.level.ToString();
        Lab_name_lv_hyd[2].text = obj.vitality.ToString();
    }

    /// <summary>
    /// Unlike Show, this does not store the object in M_LBRankData.
    /// </summary>
    public void Show2(LBRankData obj)
    {
        if (obj.ranking <= 3)
        {
            Spr_pm_bg[0].gameObject.SetActive(true);
            Spr_pm_bg[0].spriteName = "AllRankingList2_pm" + obj.ranking;
            Spr_pm_bg[1].spriteName = "AllRankingList2_bg" + obj.ranking;
        }
        else
        {
            M_rkpm.gameObject.SetActive(true);
            M_rkpm.Show(obj.ranking.ToString());
            Spr_pm_bg[1].spriteName = "AllRankingList2_bg4";
        }
        // The same three labels here show league name, win count and jf in place of name, level
        // and vitality.
        Lab_name_lv_hyd[0].text = obj.league_name;
        Lab_name_lv_hyd[1].text = obj.win_count.ToString();
        Lab_name_lv_hyd[2].text = obj.jf.ToString();
    }
}
