/*
 * Detail popup for a clicked ranking row: Show fills five labels from a league, and Show2 fills
 * four labels and a sex icon from a player.
 */
using UnityEngine;

public class RankingTip : MonoBehaviour {
    public UILabel[] Lab_show;
    public UILabel[] Lab_show2;
    public UISprite Spr_icon;
   public void Show(RankingLeague obj)
    {
        Lab_show[0].text = obj.name;
        Lab_show[2].text = obj.level.ToString();
        // By index, the labels hold name (0), leader (1), level (2), member count (3) and notice
        // (4), which differs from the order of assignment.
        Lab_show[1].text = obj.leader_name.ToString();
        Lab_show[3].text = obj.member_count.ToString();
        Lab_show[4].text = obj.notice;
    }
   public void Show2(Rank rk)
   {
       Lab_show2[1].text = rk.name;
       Lab_show2[0].text = rk.level;
       Lab_show2[2].text = rk.rongyu;
       Lab_show2[3].text = rk.league;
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
