/*
 * Renders one league row in AllRankingList's grid and keeps the RankingLeague it shows, which
 * OnClickLeague reads to fill the tip.
 */
using UnityEngine;

public class ArlLeagueControll : MonoBehaviour
{
    public RankingLeague M_RankingLeague;
    public UISprite Spr_bg;
    public UISprite[] Spr_paiming;
    public UISprite Spr_jiagbei;
    public UILabel Lab_name;
    public UILabel Lab_lv;
    public UILabel Lab_action;
    public void Show(RankingLeague obj)
    {
        M_RankingLeague = obj;
        Lab_name.text = obj.name;
        Lab_lv.text = obj.level.ToString();
        Lab_action.text = obj.vitality.ToString();
      
        // Ranks of 3 and below use the sprites "bg"+rank and "pm"+rank instead of digits; rank 2,
        // for example, gives "bg2" and "pm2".
        if (obj.ranking <= 3)
        {
           
            Spr_bg.spriteName = "bg" + obj.ranking;
            Spr_jiagbei.enabled = true;
   
            Spr_jiagbei.spriteName = "pm" + obj.ranking;
            Spr_paiming[0].transform.parent.gameObject.SetActive(false);
        }
        else
        {
           
            Spr_jiagbei.enabled = false;
            Spr_paiming[0].transform.parent.gameObject.SetActive(true);
            // Other ranks are drawn as digit sprites named by each character: 7 uses only the
            // first slot, and 42 uses "4" and "2". Only the first two characters are drawn.
            string paiming = obj.ranking.ToString();
            if (paiming.Length == 1)
            {
                Spr_paiming[0].gameObject.SetActive(true);
                Spr_paiming[1].gameObject.SetActive(false);
                Spr_paiming[0].spriteName = paiming;
            }
            else
            {
                Spr_paiming[0].gameObject.SetActive(true);
                Spr_paiming[1].gameObject.SetActive(true);
                Spr_paiming[0].spriteName = paiming.Substring(0, 1);
                Spr_paiming[1].spriteName = paiming.Substring(1, 1);
            }
            // The digit grid is laid out again after the second slot is shown or hidden.
            Spr_paiming[0].transform.parent.GetComponent<UIGrid>().Reposition();
        }
    }
}
