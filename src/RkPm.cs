/*
 * Shows a rank number as one digit sprite per character, with up to three sprites; SetPmShow
 * activates only as many as there are digits.
 */
using UnityEngine;

public class RkPm : MonoBehaviour
{
    public UIGrid M_grid;

    public UISprite[] Spr_pm;

    public void Show(string rank)
    {
        // The sprite name is the prefix plus the character, so "47" uses sprites ending in 4 and
        // 7. Strings longer than three characters show only their first three. An empty string
        // falls into the last branch, where Substring throws.
        if (rank.Length == 1)
        {
            SetPmShow(1);
            Spr_pm[0].spriteName = "AllRankingList2_" + rank;
        }
        else if (rank.Length == 2)
        {
            SetPmShow(2);
            Spr_pm[0].spriteName = "AllRankingList2_" + rank.Substring(0, 1);
            Spr_pm[1].spriteName = "AllRankingList2_" + rank.Substring(1, 1);
        }
        else
        {
            SetPmShow(3);
            Spr_pm[0].spriteName = "AllRankingList2_" + rank.Substring(0, 1);
            Spr_pm[1].spriteName = "AllRankingList2_" + rank.Substring(1, 1);
            Spr_pm[2].spriteName = "AllRankingList2_" + rank.Substring(2, 1);
        }
        // All three sprites are resized, hidden ones included.
        Spr_pm[0].MakePixelPerfect();
        Spr_pm[1].MakePixelPerfect();
        Spr_pm[2].MakePixelPerfect();
    }

    private void SetPmShow(int num)
    {
        for (int i = 0; i < 3; i++)
        {
            if (i < num)
            {
                Spr_pm[i].gameObject.SetActive(true);
            }
            else
            {
                Spr_pm[i].gameObject.SetActive(false);
            }
        }
    }
}
