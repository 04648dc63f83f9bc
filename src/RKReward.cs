/*
 * Fills one reward row from a RankConfigItem: an RkDuanwei badge for its level, level and money
 * labels, and two sprites named from its ID and img.
 */
using UnityEngine;

public class RKReward : MonoBehaviour
{
    public UISprite[] Spr_guanzhi_bg;
    public UILabel[] Lab_zg_fl;
    public RkDuanwei RankDw;

    public void Show(RankConfigItem rc)
    {
        RankDw.Show(rc.level);
        Lab_zg_fl[0].text = rc.level.ToString();
        Lab_zg_fl[1].text = rc.money.ToString();
        // rc.ID must parse as an integer; ID "3" gives "AllRankingList2_203".
        Spr_guanzhi_bg[0].spriteName = "AllRankingList2_" + (200 + int.Parse(rc.ID));
        Spr_guanzhi_bg[1].spriteName = "AllRankingList2_bg" + rc.img;
        Spr_guanzhi_bg[0].MakePixelPerfect();
        Spr_guanzhi_bg[1].MakePixelPerfect();
    }
}
