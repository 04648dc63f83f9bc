using UnityEngine;

/// <summary>
/// One request to join the league: the player's name and level, and the accept and refuse
/// buttons (Ufe[0], Ufe[1]) that ConfirmApplyPanel points at its own handlers. The row's name
/// is the applicant's uid, so those handlers know whom it is about.
/// </summary>
public class ApplyControll : MonoBehaviour
{
    public UILabel LabName;
    public UILabel LabLv;
    public UIForwardEvents[] Ufe;

    public string Uid { get; private set; }

    public void Show(string uid, MemberInfos info)
    {
        Uid = uid;
        gameObject.name = uid;
        LabName.text = info.r_name;
        LabLv.text = info.level.ToString();
    }
}
