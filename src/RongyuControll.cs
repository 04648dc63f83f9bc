/*
 * Renders one row of the rongyu ranking. Show stores the Rank for AllRankingList.OnClickZhangong,
 * fills name, level and rongyu, and picks a sex sprite. It also derives a tier sprite and a
 * sub-level sprite from the rongyu value via GetDuanwei and GetDuanwei2. The row's rank comes from
 * the GameObject's name, which AllRankingList sets to the row's 1-based grid position, and not
 * from the Rank data.
 */
using UnityEngine;

public class RongyuControll : MonoBehaviour
{
    public Rank M_Rank;
    public UISprite Spr_bg;
    public UISprite[] Spr_paiming;
    public UISprite Spr_jiagbei;
    public UISprite Spr_sex;
    public UISprite Spr_duanwei;
    public UISprite Spr_duanwei2;
    public UILabel Lab_name;
    public UILabel Lab_lv;
    public UILabel Lab_zhangong;
    public void Show(Rank obj)
    {
        M_Rank = obj;
        Lab_name.text = obj.name;
        Lab_lv.text = obj.level;
        Lab_zhangong.text = obj.rongyu;
        if (obj.sex == "0")
        {
            Spr_sex.spriteName = "4999000";
        }
        else
        {
            Spr_sex.spriteName = "4999001";
        }
 
        // rongyu must parse as an integer; otherwise int.Parse throws a FormatException before the
        // rank sprites are set.
        Spr_duanwei.spriteName = GetDuanwei(int.Parse(obj.rongyu));
        Spr_duanwei2.spriteName = GetDuanwei2(int.Parse(obj.rongyu));
        string duanwei = Spr_duanwei.spriteName;
        // Tier names are compared as built, as "S_" plus localized text. Three tiers place the
        // sub-level sprite 5 units below the tier sprite, two others place it 12 units below, and
        // any other tier hides it.
        if (duanwei == "S_"+LocalizationManager.Instance.GATData.Get("RongyuControll.cs_0")+""
            || duanwei == "S_"+LocalizationManager.Instance.GATData.Get("RongyuControll.cs_1")+""
            || duanwei == "S_"+LocalizationManager.Instance.GATData.Get("RongyuControll.cs_2")+"")
        {
            Spr_duanwei2.transform.localPosition = Spr_duanwei.transform.localPosition + new Vector3(2, -5, 0);
        }
        else if (duanwei == "S_"+LocalizationManager.Instance.GATData.Get("RongyuControll.cs_3")+""
            || duanwei == "S_"+LocalizationManager.Instance.GATData.Get("RongyuControll.cs_0")+LocalizationManager.Instance.GATData.Get("RongyuControll.cs_3")+"")
        {
            Spr_duanwei2.transform.localPosition = Spr_duanwei.transform.localPosition + new Vector3(2, -12, 0);
        }
        else
        {
            Spr_duanwei2.enabled = false;
        }


        // Sizes both sprites to their new sprite dimensions once names and positions are set.
        Spr_duanwei.MakePixelPerfect();  
        Spr_duanwei2.MakePixelPerfect();

        // name is this GameObject's name, the grid position set by AllRankingList. Positions 1 to
        // 3 get "bg" and "pm" sprites, and the others get digits as in ArlLeagueControll, limited
        // to the first two characters.
        if (int.Parse(name) <= 3)
        {
            Spr_bg.spriteName = "bg" + name;
            Spr_jiagbei.enabled = true;
            Spr_jiagbei.spriteName = "pm" + name;
            Spr_paiming[0].transform.parent.gameObject.SetActive(false);
        }
        else
        {
            Spr_jiagbei.enabled = false;
            Spr_paiming[0].transform.parent.gameObject.SetActive(true);
            string paiming = name;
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

            Spr_paiming[0].transform.parent.GetComponent<UIGrid>().Reposition();
        }
    }

    /// <summary>
    /// Maps rongyu to a tier sprite name by upper bounds of 249, 699, 1499, 2499 and 3999, and
    /// values of 4000 and over give the top tier. For example, 800 is above 699 and at most 1499,
    /// so the "cs_7" text is used.
    /// </summary>
    private string GetDuanwei(int rongyu)
    {
        if ( rongyu <= 249)
        {
            return "S_"+LocalizationManager.Instance.GATData.Get("RongyuControll.cs_5")+"";
        }
        if (rongyu <= 699)
        {
            return "S_"+LocalizationManager.Instance.GATData.Get("RongyuControll.cs_6")+"";
        }
        if (rongyu <= 1499)
        {
            return "S_"+LocalizationManager.Instance.GATData.Get("RongyuControll.cs_7")+"";
        }
        if (rongyu <= 2499)
        {
            return "S_"+LocalizationManager.Instance.GATData.Get("RongyuControll.cs_8")+"";
        }
        if (rongyu <= 3999)
        {
            return "S_"+LocalizationManager.Instance.GATData.Get("RongyuControll.cs_9")+"";
        }
        if (rongyu >= 4000)
        {
            return "S_"+LocalizationManager.Instance.GATData.Get("RongyuControll.cs_10")+"";
        }
        return "S_"+LocalizationManager.Instance.GATData.Get("RongyuControll.cs_11")+"";
    }

    /// <summary>
    /// Splits the rongyu range into bands of five sub-levels, S_1 to S_5, each with its own bounds;
    /// the first band ends at 130, 160, 190, 220 and 250. Values below 0 also give S_1, and
    /// anything above 4000 gives S_1. For example, 200 falls under 220 and gives S_4.
    /// </summary>
    private string GetDuanwei2(int rongyu)
    {
        if (rongyu <= 130)
        {
            return "S_1";
        }
        if (rongyu <= 160)
        {
            return "S_2";
        }
        if (rongyu <= 190)
        {
            return "S_3";
        }
        if (rongyu <= 220)
        {
            return "S_4";
        }
        if (rongyu <= 250)
        {
            return "S_5";
        }
        // Second band: 251 to 700.
        if (rongyu <= 310)
        {
            return "S_1";
        }
        if (rongyu <= 380)
        {
            return "S_2";
        }
        if (rongyu <= 460)
        {
            return "S_3";
        }
        if (rongyu <= 550)
        {
            return "S_4";
        }
        if (rongyu <= 700)
        {
            return "S_5";
        }
        // Third band: 701 to 1500; 1000, for example, falls under 1100 and gives S_3.
        if (rongyu <= 800)
        {
            return "S_1";
        }
        if (rongyu <= 950)
        {
            return "S_2";
        }
        if (rongyu <= 1100)
        {
            return "S_3";
        }
        if (rongyu <= 1250)
        {
            return "S_4";
        }
        if (rongyu <= 1500)
        {
            return "S_5";
        }
        // Fourth band: 1501 to 2500.
        if (rongyu <= 1650)
        {
            return "S_1";
        }
        if (rongyu <= 1800)
        {
            return "S_2";
        }
        if (rongyu <= 1950)
        {
            return "S_3";
        }
        if (rongyu <= 2100)
        {
            return "S_4";
        }
        if (rongyu <= 2500)
        {
            return "S_5";
        }
        // Fifth band: 2501 to 4000.
        if (rongyu <= 2700)
        {
            return "S_1";
        }
        if (rongyu <= 2950)
        {
            return "S_2";
        }
        if (rongyu <= 3200)
        {
            return "S_3";
        }
        if (rongyu <= 3500)
        {
            return "S_4";
        }
        if (rongyu <= 4000)
        {
            return "S_5";
        }
        return "S_1";
    }
}
