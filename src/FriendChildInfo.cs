/*
 * Shows a friend's detail panel and routes its buttons. Show fills the labels and must run first,
 * because it stores the uid, level, name, sex and the two GameObjects that the button handlers
 * read. Fight requests the friend's battle data and opens the plunder screen in friend mode on
 * reply. Talk copies the friend into the chat manager before notifying the sender object. Delete
 * asks for confirmation before sending OnDelFriendBtnClick with the friend's UI object.
 */
using UnityEngine;
using GameData;

public class FriendChildInfo : SUIMaskPanel
{
    public UILabel Name;
    public UILabel Lv;
    public UILabel Rate;
    public UILabel League;
    public UISprite Icon;
    private GameObject m_sendMsgObj;
    private string m_uid;
    private int m_lv;
    private string m_name;
    private int m_sex;

    GameObject m_friendUi;

    CacheData m_cacheData;
    public void Show(string name, int lv, int sex, GameObject obj, string uid, GameObject obj2, int maxCpid, int cpStar, string leagueName, int god_id)
    {
        Name.text = name;
        m_name = name;
        Lv.text = "フレンドレベル   " + lv;
        Icon.spriteName = "499900" + sex;

        // A maxCpid of -1 shows a fixed two-part text. Otherwise the stage name from
        // MapHardConfigItem is shown with a star text for cpStar 1 to 3, and any other cpStar
        // leaves the star part empty.
        if(maxCpid==-1)
        {
            Rate.text = LocalizationManager.Instance.GATData.Get("FriendChildInfo.cs_1")+" "+ LocalizationManager.Instance.GATData.Get("FriendChildInfo.cs_2")+string.Empty;
        }
        else
        {
            string star = string.Empty;
            if(cpStar==1)
            {
                star = string.Empty+LocalizationManager.Instance.GATData.Get("FriendChildInfo.cs_3")+string.Empty;
            }
            else if(cpStar==2)
            {
                star = string.Empty+LocalizationManager.Instance.GATData.Get("FriendChildInfo.cs_4")+string.Empty;
            }
            else if(cpStar==3)
            {
                star = string.Empty+LocalizationManager.Instance.GATData.Get("FriendChildInfo.cs_5")+string.Empty;
            }
            MapHardConfigItem item = ConfigManager.GetConfig<MapHardConfigItem>(maxCpid);
            // If no config item exists for maxCpid, Rate keeps whatever text it had before.
            if (item!=null)
            {
                Rate.text = string.Empty+LocalizationManager.Instance.GATData.Get("FriendChildInfo.cs_6")+" " + item.Name + "  -  " + star;
            }
        }

        // Only an exact empty string takes the first branch, so a null leagueName goes to the else
        // branch.
        if (leagueName == string.Empty)
        {
            League.text = "所属軍団 :   なし";
        }
        else
        {
            League.text = "所属軍団:  " + leagueName;
        }

        m_sendMsgObj = obj;
        m_uid = uid;
        m_lv = lv;
        m_sex = sex;
        m_friendUi = obj2;
    }

    public void OnBrtClickFight()
    {
        NetworkManager netMgr = AppRoot.GetInstance<NetworkManager>();
        StartCoroutine(netMgr.GetRoleBattleDataRequire (m_uid, OnGetInfo));

        m_cacheData = AppRoot.GetInstance<CacheData>();
        // After the request starts, the cached employ list is emptied and set to null.
        if (m_cacheData.EmployDatas.employs != null)
        {
            m_cacheData.EmployDatas.employs.Clear();
            m_cacheData.EmployDatas.employs = null;
        }

    }

    public void OnBrtClickGoHome()
    {
        GameManager.EnterFriendHome(m_uid);
    }

    public void OnBrtClickTalk()
    {
        ChatManager mgr = AppRoot.GetInstance<ChatManager>();

        // ChatMessageF is filled before the message is sent, so a receiver of OnChatClick can read
        // this friend from the chat manager.
        mgr.ChatMessageF.level = m_lv;
        mgr.ChatMessageF.name = m_name;
        mgr.ChatMessageF.sex = m_sex;
        mgr.ChatMessageF.uid = m_uid;

        m_sendMsgObj.SendMessage("OnChatClick", gameObject, SendMessageOptions.DontRequireReceiver);
    }

    //delFriendBtn
    public void OnBrtClickDel()
    {
        string text = string.Empty+LocalizationManager.Instance.GATData.Get("FriendChildInfo.cs_10")+string.Empty;
        GameUIManager guiMgr = AppRoot.GetInstance<GameUIManager>();
        // Confirming calls OnYes. Cancelling calls OnBrtClickBack, which requires the sender
        // object to carry a FriendFindPanel.
        guiMgr.ShowConfirm(text, OnYes, OnBrtClickBack);
    }
    public void OnBrtClickBack()
    {
        m_sendMsgObj.GetComponent<FriendFindPanel>().OnBackClick();
    }

    void OnYes()
    {
        // The message argument is m_friendUi, the second GameObject given to Show.
        m_sendMsgObj.SendMessage("OnDelFriendBtnClick", m_friendUi, SendMessageOptions.DontRequireReceiver);
    }

    void OnGetInfo(SerData.PvPSearchRes obj)
    {
        GameUIManager gameUiMgr = AppRoot.GetInstance<GameUIManager>();
        gameUiMgr.ShowPlunder(obj, EmPVPType.Friend, null);
    }
}
