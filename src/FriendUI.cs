using UnityEngine;

/// <summary>
/// One row of the friend list: name, level, league and icon of the friend, and the buttons to
/// select him, chat, give points or delete him. The buttons report to the screen that made the
/// row (OnFriendClick, OnChatClick, OnDelFriendBtnClick with this row).
/// </summary>
public class FriendUI : FriendUIControl
{
    public UILabel LabName;
    public UILabel LabLv;
    public UILabel LabLeague;
    public UISprite SprIcon;
    public GameObject SelectFrame;
    public GameObject BtnEnergy;

    private GameObject m_owner;
    private int m_sex;
    private int m_level;
    private int m_maxCpid;
    private int m_cpStar;
    private int m_godId;
    private string m_league;

    /// <summary>
    /// canSendEnergy false greys the points button: points were given to him today.
    /// </summary>
    public void SetFriendUI(string name, int level, string uid, int sex, bool canSendEnergy, GameObject owner,
        int maxCpid, int cpStar, string leagueName, int godId)
    {
        Uid = uid;
        m_owner = owner;
        m_sex = sex;
        m_level = level;
        m_maxCpid = maxCpid;
        m_cpStar = cpStar;
        m_godId = godId;
        m_league = leagueName;
        LabName.text = name;
        if (LabLv != null)
        {
            LabLv.text = level.ToString();
        }
        if (LabLeague != null)
        {
            LabLeague.text = leagueName ?? string.Empty;
        }
        if (SprIcon != null)
        {
            // Same icon rule as the ranking rows: 4999000 plus sex, "_" for a god general.
            SprIcon.spriteName = (4999000 + sex) + (godId != 0 ? "_" : string.Empty);
        }
        SetEnergyBtn(canSendEnergy);
        SetSelect(false);
    }

    public void SetSelect(bool select)
    {
        if (SelectFrame != null)
        {
            SelectFrame.SetActive(select);
        }
    }

    private void SetEnergyBtn(bool enable)
    {
        if (BtnEnergy == null)
        {
            return;
        }
        var box = BtnEnergy.GetComponent<BoxCollider>();
        if (box != null)
        {
            box.enabled = enable;
        }
        var sp = BtnEnergy.GetComponent<UISprite>();
        if (sp != null)
        {
            sp.Greyed = !enable;
        }
    }

    private void Tell(string method)
    {
        if (m_owner != null)
        {
            m_owner.SendMessage(method, gameObject, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Selecting a row shows the friend's details on the friend screen.
    /// </summary>
    public void OnClick()
    {
        Tell("OnFriendClick");
        var panel = m_owner != null ? m_owner.GetComponent<FriendFindPanel>() : null;
        if (panel != null)
        {
            panel.ShowInfo(LabName.text, m_level, m_sex, Uid, gameObject, m_maxCpid, m_cpStar, m_league, m_godId);
        }
    }

    public void OnChatBtnClick()
    {
        ChatManager mgr = AppRoot.GetInstance<ChatManager>();
        mgr.ChatMessageF.level = m_level;
        mgr.ChatMessageF.name = LabName.text;
        mgr.ChatMessageF.sex = m_sex;
        mgr.ChatMessageF.uid = Uid;
        Tell("OnChatClick");
    }

    public void OnDelBtnClick()
    {
        Tell("OnDelFriendBtnClick");
    }

    /// <summary>
    /// Gives today's points to this friend; the button stays grey once the server took it.
    /// </summary>
    public void OnEnergyBtnClick()
    {
        SetEnergyBtn(false);
        var net = AppRoot.GetInstance<NetworkManager>();
        StartCoroutine(net.Post<GameResponseBase>("SendEnergy", OnSendEnergy, "uid", Uid));
    }

    private void OnSendEnergy(GameResponseBase res)
    {
        AppRoot.GetInstance<GameUIManager>().ShowWord(LocalizationManager.Instance.GATData.Get("FriendUI.cs_0"));
    }
}
