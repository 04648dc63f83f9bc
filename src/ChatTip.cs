/*
 * Shows a popup for another player with name, level, league and portrait, and hides the add-friend
 * button when the uid is already in the cached friend list. Show must run first, because it stores
 * the uid and the object that the send-chat button notifies.
 */
using LinKingLib;
using UnityEngine;

/// <summary>
/// Scripts for ChatTip
/// </summary>
public class ChatTip : SUIMaskPanel
{
    public UILabel name;
    public UILabel lv;
    public UILabel juntuan;
    public UISprite imgRole;

    public GameObject friendBtn;
    public GameObject talkBtn;

    NetworkManager m_net;
    GameObject sendMessageObj;

    string RoleId;

    internal override void Awake()
    {
        base.Awake();

        m_net = AppRoot.GetInstance<NetworkManager>();
    }

    public void Show(string l, string n, string j, string imgname, string uid, GameObject sendMessage)
    {
        name.text = n;
        lv.text = l;
        juntuan.text = j;
        imgRole.spriteName = imgname;

        sendMessageObj = sendMessage;

        RoleId = uid;

        // A null friend list counts as not a friend.
        bool isFriend = false;
        CacheData cd = AppRoot.GetInstance<CacheData>();
        if (cd.FriendUidDatas.list != null)
        {
            foreach (string temp in cd.FriendUidDatas.list)
            {
                if (temp == uid)
                {
                    isFriend = true;
                    break;
                }
            }
        }

        friendBtn.SetActive(!isFriend);
    }

    void AddFriendBtnClick()
    {
        StartCoroutine(m_net.AddFriend(RoleId, OnAddSuccess));
        // The button is hidden right away, before the request completes.
        friendBtn.SetActive(false);
    }

    void OnAddSuccess(GameResponseBase obj)
    {
        CacheData cd = AppRoot.GetInstance<CacheData>();
        if (cd.FriendUidDatas.list != null)
        {
            // Caches the new friend so that later Show calls hide the button; skipped when the
            // list is null.
            cd.FriendUidDatas.list.Add(RoleId);
        }
    }

    void SendChatBtnClick()
    {
        if (sendMessageObj)
        {
            // Calls TargetTalkClick with this tip on the stored object, which ChatPanel handles,
            // then closes.
            sendMessageObj.SendMessage("TargetTalkClick", this, SendMessageOptions.DontRequireReceiver);
            OnClose();
        }
    }
}
