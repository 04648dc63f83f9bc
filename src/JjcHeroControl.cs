/*
 * Sets one hero slot's portrait, frame and level label; portrait key 4999000 becomes 4999001
 * whenever sex is not 0, and the frame sprite is "frame" plus the icon string.
 */
using UnityEngine;

public class JjcHeroControl : MonoBehaviour
{
    public UISprite Img;
    public UISprite Icon;
    public UILabel Lv;

    public void Show(string img, string icon, string lv, int sex)
    {
        if (img == "4999000")
        {
            img = sex == 0 ? "4999000" : "4999001";
        }
        Img.spriteName = img;
        Icon.spriteName = "frame"+ icon;
        Lv.text = lv;
    }
}
