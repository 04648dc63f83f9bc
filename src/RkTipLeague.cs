/*
 * Fills the league detail popup's labels from a RankingLeague, shortening a long notice.
 */
using UnityEngine;

public class RkTipLeague : MonoBehaviour
{
    public UILabel[] Lab_name_tz_lv_num_xy;

    public void Show(RankingLeague obj)
    {
        Lab_name_tz_lv_num_xy[0].text = obj.name;
        Lab_name_tz_lv_num_xy[2].text = obj.level.ToString();
        Lab_name_tz_lv_num_xy[1].text = obj.leader_name.ToString();
        Lab_name_tz_lv_num_xy[3].text = obj.member_count.ToString();
        Lab_name_tz_lv_num_xy[4].text = obj.notice;
        // A notice of 40 or more characters keeps its first 40 plus the ellipsis, so one of
        // exactly 40 gets the ellipsis too.
        if (Lab_name_tz_lv_num_xy[4].text.Length >= 40)
        {
            Lab_name_tz_lv_num_xy[4].text = Lab_name_tz_lv_num_xy[4].text.Substring(0, 40) + "......";
        }
    }
}
