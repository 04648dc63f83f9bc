/*
 * Shows one hero card: an icon named by heroId, with "_" appended when god_general_id is nonzero,
 * a frame by quality, a level label and star_level of five stars switched on, then the star grid
 * laid out again.
 */
using UnityEngine;

public class RkHeros : MonoBehaviour
{
    public UISprite Spr_icon;
    public UISprite Spr_frame;
    public UILabel Lab_lv;
    public GameObject[] Stars;
    public UIGrid GridStar;

    public void Show(string heroId, GeneralInfo obj)
    {
        Spr_icon.spriteName = heroId;
        if (obj.god_general_id != 0)
        {
            Spr_icon.spriteName += "_";
        }
        Spr_frame.spriteName = "frame" + obj.quality;
        Lab_lv.text = obj.level.ToString();
        // Stars needs five elements; a star_level of 5 or more lights all five, and 0 or less
        // lights none.
        for (int i = 0; i < 5; i++)
        {
            if (i < obj.star_level)
            {
                Stars[i].SetActive(true);
            }
            else
            {
                Stars[i].SetActive(false);
            }
        }
        GridStar.Reposition();
    }
    /// <summary>
    /// Hides every star when disabled, so a reused card starts with none lit.
    /// </summary>
    public void OnDisable()
    {
        for (int i = 0; i < 5; i++)
        {
            Stars[i].SetActive(false);
        }
    }
}
