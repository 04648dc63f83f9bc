/*
 * Fills the league page's bottom bar with the player's own league: its level, rank and rank
 * change, or localized placeholder text when there is no entry.
 */
using UnityEngine;

public class ArlButtom : MonoBehaviour {
    public GameObject M_change;
    public UISprite[] Spr_change;
    public UILabel Lab_change;
    public UILabel Lab_lv;
    public UILabel Lab_paiming;

    public void Show(RankingLeague mine)
    {
        if (mine == null)
        {
            M_change.SetActive(false);
            Lab_lv.text = ""+LocalizationManager.Instance.GATData.Get("ArlButtom.cs_0")+"";
            Lab_paiming.text = ""+LocalizationManager.Instance.GATData.Get("ArlButtom.cs_1")+"";
        }
        else
        {
            Lab_lv.text = mine.level.ToString();
            Lab_paiming.text = mine.ranking.ToString();
            M_change.SetActive(false);
            // The label shows the size of the change, and its sign picks one of three sprites and
            // nudges the label. Positive uses sprite 0 at y = 5, zero uses sprite 1 at y = 0, and
            // negative uses sprite 2 at y = -5. For example, a change of -3 shows "3" with sprite
            // 2.
            Lab_change.text = Mathf.Abs(mine.change).ToString();
            if (mine.change > 0)
            {
                Lab_change.transform.localPosition = new Vector3(-105, 5, -5);
                Spr_change[0].enabled = true;
                Spr_change[1].enabled = false;
                Spr_change[2].enabled = false;
            }
            else if (mine.change == 0)
            {
                Lab_change.transform.localPosition = new Vector3(-105, 0, -5);
                Spr_change[0].enabled = false;
                Spr_change[1].enabled = true;
                Spr_change[2].enabled = false;
            }else
            {
                Lab_change.transform.localPosition = new Vector3(-105, -5, -5);
                Spr_change[0].enabled = false;
                Spr_change[1].enabled = false;
                Spr_change[2].enabled = true;
            }
        }
    }
}
