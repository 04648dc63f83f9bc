/*
 * Fills the bottom bar with the player's own standing from a RankingListRes: rank, name, tokens, a
 * tier title and two tier sprites. All three tier lookups take obj.tokens and share the same band
 * boundaries, with text and sprite names taken from LocalizationManager keys. GetDuanwei picks one
 * of six major tiers and GetDuanwei2 a step from 1 to 5 inside it. Show then places the second
 * sprite below the first for some major tiers and hides it for the rest.
 */
using UnityEngine;

public class rlButtomRy : MonoBehaviour
{
    public UILabel Lab_paiming;
    public UILabel Lab_duanwei;
    public UILabel Lab_name;
    public UILabel Lab_zhangong;
    public UISprite Spr_duanwei;
    public UISprite Spr_duanwei2;

    public void Show(RankingListRes obj)
    {
        // A myRank of -1 shows the localized text for key rlButtomRy.cs_0 in place of a number.
        if (obj.myRank != -1)
        {
            Lab_paiming.text = obj.myRank.ToString();
        }
        else
        {
            Lab_paiming.text = "" + LocalizationManager.Instance.GATData.Get("rlButtomRy.cs_0") + "";
        }
        Lab_duanwei.text = GetMyDuanwei(obj.tokens);
        Lab_name.text = PlayerData.Name;
        Lab_zhangong.text = obj.tokens.ToString();

        Spr_duanwei.spriteName = GetDuanwei(obj.tokens);
        Spr_duanwei2.spriteName = GetDuanwei2(obj.tokens);

        string name = Spr_duanwei.spriteName;
        // The match is on resolved localized text, so it depends on those values equalling what
        // GetDuanwei returned.
        if (name == "S_" + LocalizationManager.Instance.GATData.Get("rlButtomRy.cs_1") + "" ||
            name == "S_" + LocalizationManager.Instance.GATData.Get("rlButtomRy.cs_2") + "" ||
            name == "S_" + LocalizationManager.Instance.GATData.Get("rlButtomRy.cs_3") + "")
        {
            // The offset is taken from the first sprite's position and not the current one, so
            // calling Show again does not move it further.
            Spr_duanwei2.transform.localPosition = Spr_duanwei.transform.localPosition + new Vector3(2, -5, 0);
        }
        else if (name == "S_" + LocalizationManager.Instance.GATData.Get("rlButtomRy.cs_4") + "" ||
            name == "S_" + LocalizationManager.Instance.GATData.Get("rlButtomRy.cs_0") + LocalizationManager.Instance.GATData.Get("rlButtomRy.cs_4") + "")
        {
            Spr_duanwei2.transform.localPosition = Spr_duanwei.transform.localPosition + new Vector3(2, -12, 0);
        }
        else
        {
            // Any other major tier hides the step sprite.
            Spr_duanwei2.enabled = false;
        }
        // Resizes both sprites to the images just assigned.
        Spr_duanwei.MakePixelPerfect();
        Spr_duanwei2.MakePixelPerfect();
    }

    /// <summary>
    /// Twenty-six bands with inclusive upper bounds are tested in ascending order, and the first
    /// match wins; 300 fails the 249 test and passes 309, giving key cs_11. Negative values fall
    /// into the first band.
    /// </summary>
    private string GetMyDuanwei(int token)
    {
        if (token <= 129)
        {
            return "" + LocalizationManager.Instance.GATData.Get("rlButtomRy.cs_6") + "";
        }
        else if (token <= 159)
        {
            return "" + LocalizationManager.Instance.GATData.Get("rlButtomRy.cs_7") + "";
        }
        else if (token <= 189)
        {
            return "" + LocalizationManager.Instance.GATData.Get("rlButtomRy.cs_8") + "";
        }
        else if (token <= 219)
        {
            return "" + LocalizationManager.Instance.GATData.Get("rlButtomRy.cs_9") + "";
        }
        else if (token <= 249)
        {
            return "" + LocalizationManager.Instance.GATData.Get("rlButtomRy.cs_10") + "";
        }
        else if (token <= 309)
        {
            return "" + LocalizationManager.Instance.GATData.Get("rlButtomRy.cs_11") + "";
        }
        else if (token <= 379)
        {
            return "" + LocalizationManager.Instance.GATData.Get("rlButtomRy.cs_12") + "";
        }
        else if (token <= 459)
        {
            return "" + LocalizationManager.Instance.GATData.Get("rlButtomRy.cs_13") + "";
        }
        else if (token <= 549)
        {
            return "" + LocalizationManager.Instance.GATData.Get("rlButtomRy.cs_14") + "";
        }
        else if (token <= 699)
        {
            return "" + LocalizationManager.Instance.GATData.Get("rlButtomRy.cs_15") + "";
        }
        else if (token <= 799)
        {
            return "" + LocalizationManager.Instance.GATData.Get("rlButtomRy.cs_16") + "";
        }
        else if (token <= 949)
        {
            return "" + LocalizationManager.Instance.GATData.Get("rlButtomRy.cs_17") + "";
        }
        else if (token <= 1099)
        {
            return "" + LocalizationManager.Instance.GATData.Get("rlButtomRy.cs_18") + "";
        }
        else if (token <= 1249)
        {
            return "" + LocalizationManager.Instance.GATData.Get("rlButtomRy.cs_19") + "";
        }
        else if (token <= 1499)
        {
            return "" + LocalizationManager.Instance.GATData.Get("rlButtomRy.cs_20") + "";
        }
        else if (token <= 1649)
        {
            return "" + LocalizationManager.Instance.GATData.Get("rlButtomRy.cs_21") + "";
        }
        else if (token <= 1799)
        {
            return "" + LocalizationManager.Instance.GATData.Get("rlButtomRy.cs_22") + "";
        }
        else if (token <= 1949)
        {
            return "" + LocalizationManager.Instance.GATData.Get("rlButtomRy.cs_23") + "";
        }
        else if (token <= 2099)
        {
            return "" + LocalizationManager.Instance.GATData.Get("rlButtomRy.cs_24") + "";
        }
        else if (token <= 2499)
        {
            return "" + LocalizationManager.Instance.GATData.Get("rlButtomRy.cs_25") + "";
        }
        else if (token <= 2699)
        {
            return "" + LocalizationManager.Instance.GATData.Get("rlButtomRy.cs_26") + "";
        }
        else if (token <= 2949)
        {
            return "" + LocalizationManager.Instance.GATData.Get("rlButtomRy.cs_27") + "";
        }
        else if (token <= 3199)
        {
            return "" + LocalizationManager.Instance.GATData.Get("rlButtomRy.cs_28") + "";
        }
        else if (token <= 3499)
        {
            return "" + LocalizationManager.Instance.GATData.Get("rlButtomRy.cs_29") + "";
        }
        else if (token <= 3999)
        {
            return "" + LocalizationManager.Instance.GATData.Get("rlButtomRy.cs_30") + "";
        }
        else
        {
            return "" + LocalizationManager.Instance.GATData.Get("rlButtomRy.cs_31") + "";
        }
    }
    /// <summary>
    /// Six bands end at 249, 699, 1499, 2499 and 3999, with 4000 and above last; 1500 passes the
    /// 2499 test, giving cs_35.
    /// </summary>
    private string GetDuanwei(int rongyu)
    {
        if (rongyu <= 249)
        {
            return "S_" + LocalizationManager.Instance.GATData.Get("rlButtomRy.cs_32") + "";
        }
        else if (rongyu <= 699)
        {
            return "S_" + LocalizationManager.Instance.GATData.Get("rlButtomRy.cs_33") + "";
        }
        else if (rongyu <= 1499)
        {
            return "S_" + LocalizationManager.Instance.GATData.Get("rlButtomRy.cs_34") + "";
        }
        else if (rongyu <= 2499)
        {
            return "S_" + LocalizationManager.Instance.GATData.Get("rlButtomRy.cs_35") + "";
        }
        else if (rongyu <= 3999)
        {
            return "S_" + LocalizationManager.Instance.GATData.Get("rlButtomRy.cs_36") + "";
        }
        else if (rongyu >= 4000)
        {
            return "S_" + LocalizationManager.Instance.GATData.Get("rlButtomRy.cs_37") + "";
        }
        else
        {
            return "S_" + LocalizationManager.Instance.GATData.Get("rlButtomRy.cs_38") + "";
        }
    }
    /// <summary>
    /// The step number restarts at S_1 at each GetDuanwei boundary (250, 700, 1500, 2500, 4000) and
    /// rises through five sub-bands; 1000 fails 799 and 949 and passes 1099, giving S_3.
    /// </summary>
    private string GetDuanwei2(int rongyu)
    {
        if (rongyu <= 129)
        {
            return "S_1";
        }
        else if (rongyu <= 159)
        {
            return "S_2";
        }
        else if (rongyu <= 189)
        {
            return "S_3";
        }
        else if (rongyu <= 219)
        {
            return "S_4";
        }
        else if (rongyu <= 249)
        {
            return "S_5";
        }
        else if (rongyu <= 309)
        {
            // 250 to 309 is the first step of the second major tier.
            return "S_1";
        }
        else if (rongyu <= 379)
        {
            return "S_2";
        }
        else if (rongyu <= 459)
        {
            return "S_3";
        }
        else if (rongyu <= 549)
        {
            return "S_4";
        }
        else if (rongyu <= 699)
        {
            return "S_5";
        }
        else if (rongyu <= 799)
        {
            return "S_1";
        }
        else if (rongyu <= 949)
        {
            return "S_2";
        }
        else if (rongyu <= 1099)
        {
            return "S_3";
        }
        else if (rongyu <= 1249)
        {
            return "S_4";
        }
        else if (rongyu <= 1499)
        {
            return "S_5";
        }
        else if (rongyu <= 1649)
        {
            return "S_1";
        }
        else if (rongyu <= 1799)
        {
            return "S_2";
        }
        else if (rongyu <= 1949)
        {
            return "S_3";
        }
        else if (rongyu <= 2099)
        {
            return "S_4";
        }
        else if (rongyu <= 2499)
        {
            return "S_5";
        }
        else if (rongyu <= 2699)
        {
            // 2500 to 2699 is the first step of the fifth major tier.
            return "S_1";
        }
        else if (rongyu <= 2949)
        {
            return "S_2";
        }
        else if (rongyu <= 3199)
        {
            return "S_3";
        }
        else if (rongyu <= 3499)
        {
            return "S_4";
        }
        else if (rongyu <= 3999)
        {
            return "S_5";
        }
        else
        {
            // From 4000 up the step is always S_1.
            return "S_1";
        }
    }
}
