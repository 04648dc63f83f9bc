/*
 * Fills one member row from a member record and its info record, stores both in public fields, and
 * toggles the row's selection frame.
 */
using UnityEngine;
using LinKingLib;

public class MemberControl : MonoBehaviour
{
    public GameObject Spr_frame;
    public UILabel Lab_uid;
    public UILabel Lab_lv;
    public UILabel Lab_zhiwei;
    public UILabel Lab_gx;
    public Member M_member;
    public MemberInfos M_MemberInfos;
    #region
    /// <summary>
    /// Both arguments are read without null checks, so callers must pass both even though each
    /// defaults to null.
    /// </summary>
    public void Show(Member member = null, MemberInfos memberinfo = null)
    {
        Lab_uid.text = memberinfo.r_name;
        Lab_lv.text = memberinfo.level.ToString();
        Lab_zhiwei.text = GetPositionLab(member.position);
        Lab_gx.text = member.contribute.ToString() + "/" + member.all_contribute.ToString();

        M_member = member;
        M_MemberInfos = memberinfo;
    }

    public void Select(bool select)
    {
        Spr_frame.SetActive(select);
    }

    /// <summary>
    /// Maps position codes 9, 8 and 1 to localized titles; any other code gives an empty string.
    /// </summary>
    private string GetPositionLab(int pos)
    {
        string posLab = string.Empty;
        switch (pos)
        {
            case 9:
                posLab = "" + LocalizationManager.Instance.GATData.Get("MemberControl.cs_0") + "";
                break;
            case 8:
                posLab = "" + LocalizationManager.Instance.GATData.Get("MemberControl.cs_1") + "";
                break;
            case 1:
                posLab = "" + LocalizationManager.Instance.GATData.Get("MemberControl.cs_2") + "";
                break;
            default: break;
        }
        return posLab;
    }
    #endregion
}
