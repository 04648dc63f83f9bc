/*
 * Fills one hero slot with its portrait, level, star and quality frame. A hero whose GetRedHero
 * entry has a positive God_general_id gets the portrait name with an underscore added.
 */
using UnityEngine;

public class JjcWujiangControl : MonoBehaviour
{
    public UILabel Lbname;
    public UILabel Lblv;
    public UISprite Frame2;
    public GameObject[] Stars;
    public UISprite Spicon;
    public UISprite Frame;
    public GameObject MaskDead;

    public void ShowData(int sex, string iconKey, string level, int quality, int starlevel)
    {
        // int.Parse throws if iconKey is not numeric, before any sprite is set.
        bool godHero = IsGodHero(int.Parse(iconKey));
        // Key 4999000 is shown as 4999001 for any sex other than 0, and either key can still get
        // the underscore suffix.
        if (iconKey == "4999000")
        {
            if (sex == 0)
            {
                Spicon.spriteName = !godHero ? "4999000" : "4999000_";
                Spicon.MakePixelPerfect();

            }
            else
            {
                Spicon.spriteName = !godHero ? "4999001" : "4999001_";
                Spicon.MakePixelPerfect();
            }
        }
        else
        {
            Spicon.spriteName = !godHero ? iconKey : iconKey + "_";
            Spicon.MakePixelPerfect();
        }

        Lblv.text = level;
        // starlevel counts from 1, so 3 turns on Stars[2]; other stars are left unchanged, and
        // values outside 1 to Stars.Length throw IndexOutOfRangeException.
        Stars[starlevel - 1].SetActive(true);
        // The frame sprite is "frame" plus the quality number, so quality 5 gives frame5.
        Frame2.spriteName = "frame" + quality;
    }

    private static bool IsGodHero(int id)
    {
        var hero = PlayerData.GetRedHero(id);
        if (hero != null && hero.God_general_id > 0)
        {
            return true;
        }
        return false;
    }
}
