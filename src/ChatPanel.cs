/*
 * Runs a chat window with three tabs. The tabs, the grids and the per-grid counters all share the
 * indices 0, 1 (private) and 2 (league). Each frame, Update polls ChatManager's dirty flags, turns
 * each pending message into a row in the matching grid and clears the flag; private messages are
 * also cached in pchatDic under the partner's name. OnWaitStart connects first and, when
 * ChatMessageF carries a non-zero level, opens a private chat with that name straight away.
 * Sending goes through OnSendMessageClick, which checks the connection, a cooldown and a mask-word
 * filter, and ChatTip reaches TargetTalkClick by SendMessage to open a private conversation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

/// <summary>
/// 新聊天界面
/// </summary>
public class ChatPanel : PopUIPanel {

    public GameObject LeftChatPref;

    public GameObject RightChatPref;

    public UILabel LabelMsg;

    public UICheckbox[] Checkboxs;

    public UIGrid[] Grids;

    public GameObject ChatObj;

    public GameObject ChatObjTip;

    public GameObject ChatCloseTip;

    public GameObject RedPoint;

    /// <summary>
    /// Active tab: 0, 1 (private) or 2 (league). It is also the channel index, sent to the server
    /// as panelIndex + 1.
    /// </summary>
    private int panelIndex;

    /// <summary>
    /// Rows added to each grid since its last reset; CreateChatData uses these counts for the
    /// 20-row cap and the upward scroll.
    /// </summary>
    private int[] chatIndexs = new int[3];

    private bool bPanelDirty;

    /// <summary>
    /// Starting y of the private grid, which ReSetPGrid restores to scroll the grid back.
    /// </summary>
    private float defY = 255;

    private NetworkManager Net;

    private bool isHaveLeague;

    /// <summary>
    /// Seconds left before another send is allowed; set to 5 after a send and counted down in
    /// Update.
    /// </summary>
    private float waitTalkTime = 0;

    /// <summary>
    /// Name of the current private-chat partner, used as the key into pchatDic.
    /// </summary>
    private string TargetName = string.Empty;

    /// <summary>
    /// Last ChatTip that opened a private chat; CreateChatData takes that partner's level and
    /// portrait from it.
    /// </summary>
    private ChatTip ct = null;

    private FriendUI fd = null;

    private ChatManager chatManager;

    private RedPointManager redPointManager;

    private int Index;

    public UISprite LaBa;//喇叭sprite

    public UILabel Num;//喇叭数量

    protected override System.Collections.IEnumerator OnWaitStart()
    {
        //连接服务器
        if (Net)
        {
            yield return StartCoroutine(chatManager.LineServer());
        }
        CheckLeague();
        // Must be recorded before CreateChatPData below, because ReSetPGrid moves the grid back to
        // this y.
        defY = Grids[1].transform.position.y;
        // Forces the next Update to fill the league grid from chatMessageGs.
        chatManager.isDirtyGs = true;
        // A non-zero level marks a pending private-chat request; it is reset to 0 at the end so
        // the request is handled only once.
        if (chatManager.ChatMessageF.level != 0)
        {
            panelIndex = 1;
            Checkboxs[0].isChecked = false;
            Checkboxs[1].gameObject.SetActive(false);
            Checkboxs[1].isChecked = false;
            ChatObj.SetActive(true);
            ChatObjTip.SetActive(false);
            CheckLvActiveChat();
            TargetName = chatManager.ChatMessageF.name;
            // Clears the partner's unread entry before the red point is rechecked below.
            PlayerData.RemoveChat(TargetName);
            CreateChatPData(chatManager.ChatMessageF.level);
            redPointManager.CheckChatRed();
            chatManager.ChatMessageF.level = 0;
        }
        yield return 1;
    }

    internal override void Awake()
    {
        Net = AppRoot.GetInstance<NetworkManager>();
        chatManager = AppRoot.GetInstance<ChatManager>();
        redPointManager = AppRoot.GetInstance<RedPointManager>();
        CheckLaBa();
        // First reconnect attempt after 5 seconds, then one every 3 seconds until OnClose cancels
        // it.
        InvokeRepeating("ReConnected", 5, 3);
    }
    /// <summary>
    /// 断线重连
    /// </summary>
    void ReConnected()
    {
        StartCoroutine(chatManager.ReConnected());
    }
    void CheckLeague()
    {
        // The league tab appears, and isHaveLeague becomes true, only when the role has a league
        // name; OnOperationSelect uses the flag to refuse tab 2.
        if (!string.IsNullOrEmpty(PlayerData.RoleData.league_name))
        {
            isHaveLeague = true;
            Checkboxs[2].gameObject.SetActive(true);
        }
    }

    public void Update()
    {
        if (redPointManager)
        {
            // Mirrors the chat red-point flag every frame.
            RedPoint.SetActive(redPointManager.BoolChatRed);
        }
        if (chatManager.isDirtyCM)
        {
            CreateChatData(chatManager.chatMessage);
            chatManager.isDirtyCM = false;
        }
        // An incoming private message is stored under its sender's name, and the list is created
        // on first contact.
        if (chatManager.isDirtyP)
        {
            chatManager.isDirtyP = false;
            // A message with no name is dropped after its flag is cleared, and the return also
            // skips the rest of this frame's Update.
            if (chatManager.chatMessageP.name == null)
                return;
            if (chatManager.pchatDic.ContainsKey(chatManager.chatMessageP.name))
            {
                chatManager.pchatDic[chatManager.chatMessageP.name].Add(chatManager.chatMessageP);
            }
            else
            {
                List<ChatMessage> cm = new List<ChatMessage>();
                cm.Add(chatManager.chatMessageP);
                chatManager.pchatDic.Add(chatManager.chatMessageP.name, cm);
            }
            //选择私聊时才能添加已读
            if (panelIndex != 1)
                CreateChatData(chatManager.chatMessageP, 1);
            else
            {
                // While the private tab is showing, the conversation list is rebuilt so that the
                // sender's row shows the new message.
                CreateChatPAll();
            }
        }
        // 自己发的消息
        if (chatManager.isDirtyCMS)
        {
            // The batch is added from the last index down to 0.
            if (chatManager.chatMessages != null && chatManager.chatMessages.message != null)
            {
                int cmcount = chatManager.chatMessages.message.Count;
                for (int n = cmcount - 1; n >= 0; n--)
                {
                    CreateChatData(chatManager.chatMessages.message[n]);
                }
            }
            chatManager.isDirtyCMS = false;
        }
        if (chatManager.isDirtyG)
        {
            CreateChatData(chatManager.chatMessageG, 2);
            chatManager.isDirtyG = false;
        }
        if (chatManager.isDirtyGs)
        {
            if (chatManager.chatMessageGs != null && chatManager.chatMessageGs.message != null)
            {
                int gmcount = chatManager.chatMessageGs.message.Count;
                for (int n = gmcount - 1; n >= 0; n--)
                {
                    CreateChatData(chatManager.chatMessageGs.message[n], 2);
                }
            }
            chatManager.isDirtyGs = false;
        }
        // The countdown can drop below zero, which OnSendMessageClick treats the same as zero.
        if (waitTalkTime > 0)
        {
            waitTalkTime -= Time.deltaTime;
        }
    }

    private void ReSetPGrid()
    {
        Grids[1].gameObject.SetActive(true);
        Transform mGrid = Grids[1].transform;
        ChatDataPanel[] datapanel = mGrid.GetComponentsInChildren<ChatDataPanel>();
        foreach (ChatDataPanel pSource in datapanel)
        {
            // DestroyImmediate removes rows within this call, so the rows added next by
            // CreateChatPData or CreateChatPAll are the only children when the grid repositions.
            DestroyImmediate(pSource.gameObject);
        }
        mGrid.position = new Vector3(mGrid.position.x, defY, mGrid.position.z);
        // Resetting the counter restarts both the 20-row cap and the scroll offset.
        chatIndexs[1] = 0;
    }

    /// <summary>
    /// Rebuilds the private grid with the whole stored history for TargetName; lv matters only when
    /// there is no history.
    /// </summary>
    private void CreateChatPData(int lv = 1)
    {
        ReSetPGrid();
        if (chatManager.pchatDic.ContainsKey(TargetName))
        {
            List<ChatMessage> cmList = new List<ChatMessage>();
            cmList = chatManager.pchatDic[TargetName];
            foreach (ChatMessage cm in cmList)
            {
                CreateChatData(cm, 1);
            }
        }
        else
        {
            // Uses the short-time format and drops anything after the first space, so "3:05 PM"
            // becomes "3:05".
            string time = DateTime.Now.ToString("t");
            int timeIndex = time.IndexOf(' ');
            if (timeIndex > 0)
                time = time.Substring(0, timeIndex);
            // With no history, a placeholder row with localized text is shown under the partner's
            // name; it is not stored in pchatDic.
            ChatMessage cm = new ChatMessage();
            cm.level = lv;
            cm.name = TargetName;
            cm.sex = 1;
            cm.msg = "[" + "FFBB00FF"+ "]" + LocalizationManager.Instance.GATData.Get("ChatPanel.cs_1") + "[" + "443322FF" + "]" + LocalizationManager.Instance.GATData.Get("ChatPanel.cs_0") + LocalizationManager.Instance.GATData.Get("ChatPanel.cs_2");
            cm.time = time;
            CreateChatData(cm, 1);
        }
    }

    /// <summary>
    /// Shows one row per conversation in the private grid: the newest message from someone other
    /// than the player.
    /// </summary>
    private void CreateChatPAll()
    {
        ReSetPGrid();
        ChatMessage cm = null;
        string tName = string.Empty;
        int count;
        List<ChatMessage> children;
        foreach (var pair in chatManager.pchatDic)
        {
            cm = null;
            children = pair.Value;
            count = children.Count;
            for (int n = count - 1; n >= 0; n--)
            {
                // Scans from the newest message backward, so a conversation holding only the
                // player's own messages gets no row.
                if (children[n].name != PlayerData.Name)
                {
                    tName = children[n].name;
                    cm = children[n];
                    break;
                }
            }
            if (cm != null)
            {
                // The red marker shows when the partner still has an unread entry in
                // PlayerData.ChatList.
                CreateChatData(cm, 1, PlayerData.ChatList.ContainsKey(tName));
            }
        }
    }

    /// <summary>
    /// The player's own messages use the right-side prefab and all others the left. Every row is
    /// parented to Grids[pIndex] and counted in chatIndexs[pIndex].
    /// </summary>
    private void CreateChatData(ChatMessage cm, int pIndex = 0, bool isShowRed = false)
    {
        Index = pIndex;
        // A null message returns after Index is set but before any row is made or counted.
        if (cm == null)
            return;
        GameObject go;
        if (PlayerData.Name == cm.name)
        {
            go = Instantiate(RightChatPref) as GameObject;
        }
        else
        {
            go = Instantiate(LeftChatPref) as GameObject;
        }
        go.transform.parent = Grids[pIndex].gameObject.transform;
        go.name = "1";
        Grids[pIndex].Reposition();
        chatIndexs[pIndex]++;
        ChatDataPanel dataPanel = go.GetComponent<ChatDataPanel>();
        // Once a ChatTip has been opened, messages from that tip's target take their level
        // text and portrait from that tip. Otherwise, level comes from the message.
        if (ct != null && cm.name == ct.name.text)
        {
            if (cm.name == PlayerData.Name)
            {
                string s;
                // The portrait sprite is one of two names chosen by sex: 0 gives the first, any
                // other value the second.
                if (cm.sex == 0)
                {
                    s = "4999000";
                }
                else
                {
                    s = "4999001";
                }
                dataPanel.SetChatData(cm, "Lv" + cm.level, s.ToString(), gameObject, cm.vip_level, isShowRed);
            }
            else
            {
                // The partner's messages take their level text and portrait sprite from the open
                // ChatTip, not from the message.
                dataPanel.SetChatData(cm, ct.lv.text, ct.imgRole.spriteName, gameObject, cm.vip_level, isShowRed);
            }
        }

        else
        {
            string s;
            if (cm.sex == 0)
            {
                s = "4999000";
            }
            else
            {
                s = "4999001";
            }
            dataPanel.SetChatData(cm, "Lv" + cm.level, s.ToString(), gameObject, cm.vip_level, isShowRed);
        }

        // Past 20 rows, each new row removes the oldest child, so the grid keeps at most 20. The
        // counter keeps growing, so the 25th message also trims one row and no longer scrolls.
        if (chatIndexs[pIndex] > 20)
        {
            DestroyImmediate(Grids[pIndex].transform.GetChild(0).gameObject);
            Grids[pIndex].Reposition();
        }
        // Rows 4 to 20 each push the grid up 115 units so the newest row stays in view; the first
        // 3 rows fit without scrolling.
        if (chatIndexs[pIndex] > 3 && chatIndexs[pIndex] <= 20)
        {
            Transform mGrid = Grids[pIndex].transform;
            mGrid.position = new Vector3(mGrid.position.x, mGrid.position.y + 115, mGrid.position.z);
        }
    }

    /// <summary>
    /// Handles the tab checkboxes, matched by object name "0", "1" or "2". All grids are hidden
    /// first, then the grid for the resulting panelIndex is shown.
    /// </summary>
    void OnOperationSelect(UICheckbox sender)
    {
        if (sender.isChecked)
        {
            foreach (UIGrid grid in Grids)
            {
                grid.gameObject.SetActive(false);
            }
            switch (sender.name)
            {
                case "0":
                    panelIndex = 0;
                    ChatObj.SetActive(true);
                    ChatObjTip.SetActive(false);
                    break;
                case "1"://私聊
                    panelIndex = 1;
                    // Level 0 means no partner is selected, so the tip object and the conversation
                    // list are shown instead of the input area.
                    if (chatManager.ChatMessageF.level == 0)
                    {
                        ChatObj.SetActive(false);
                        ChatObjTip.SetActive(true);
                        CreateChatPAll();
                    }
                    else
                    {
                        ChatObj.SetActive(true);
                        ChatObjTip.SetActive(false);
                    }
                    break;
                case "2"://军团聊天
                    ChatObj.SetActive(true);
                    ChatObjTip.SetActive(false);
                    // Without a league the switch is refused: the previous tab's checkbox is
                    // checked again and panelIndex stays unchanged, so that tab's grid is shown
                    // again below.
                    if (!isHaveLeague)
                    {
                        ChatObj.SetActive(false);
                        ChatObjTip.SetActive(true);
                        Checkboxs[panelIndex].isChecked = true;
                    }
                    else
                    {
                        panelIndex = 2;
                    }
                    break;
                default:
                    break;
            }
            CheckLvActiveChat();
            Grids[panelIndex].gameObject.SetActive(true);
            Grids[panelIndex].Reposition();
        }
    }

    void CheckLvActiveChat()
    {
    }

    /// <summary>
    /// Checks run in this order: connection, cooldown, empty text, mask words. A failed connection
    /// or cooldown check keeps the typed text.
    /// </summary>
    internal void OnSendMessageClick()
    {
        // 验证连接
        if (!chatManager.CheckConnected())
        {
            GameUIManager gui = AppRoot.GetInstance<GameUIManager>();
            gui.ShowWord("[" + "FFFBD6FF"+ "]" + LocalizationManager.Instance.GATData.Get("ChatPanel.cs_3") + "[" + "FFBB00FF"+ "]" + LocalizationManager.Instance.GATData.Get("ChatPanel.cs_1") + LocalizationManager.Instance.GATData.Get("ChatPanel.cs_4") + "[-]");
            return;
        }

        // Sending is blocked while more than 1 second remains; the shown count is truncated, so
        // 3.7 seconds displays as 3.
        if (waitTalkTime > 1)
        {
            GameUIManager gui = AppRoot.GetInstance<GameUIManager>();
            int sSecond = (int)waitTalkTime;
            string sST = "[" + "FFFBD6FF" + "]" + LocalizationManager.Instance.GATData.Get("ChatPanel.cs_5") + "[" + "FFBB00FF" + "]" + sSecond.ToString() + "[" + "FFFBD6FF" + "]" + LocalizationManager.Instance.GATData.Get("ChatPanel.cs_6") + "[-]";
            gui.ShowWord(sST);
            return;
        }

        if (!string.IsNullOrEmpty(LabelMsg.text))
        {
            // A message containing a mask word is only shown locally, stamped with the server
            // clock from RedPointManager, and is never sent; the cooldown does not start.
            if (CheckMaskWord(LabelMsg.text))
            {
                Debug.Log("[" + "FFFFFFFF" + "]" + LocalizationManager.Instance.GATData.Get("ChatPanel.cs_2") + "[-]");
                RedPointManager rpm = AppRoot.GetInstance<RedPointManager>();
                System.DateTime cTime = MathHelp.GetTime(rpm.current_time.ToString());
                // The parts are not zero-padded, so 9:05:03 becomes "9:5:3".
                string time = cTime.Hour + ":" + cTime.Minute + ":" + cTime.Second;
                ChatMessage cmsg = new ChatMessage()
                {
                    name = PlayerData.RoleData.r_name,
                    sex = PlayerData.RoleData.sex,
                    msg = LabelMsg.text,
                    vip_level = PlayerData.VipLevel,
                    level = PlayerData.RoleData.level,
                    leagueName = PlayerData.RoleData.league_name,
                    time = time
                };
                CreateChatData(cmsg, panelIndex);
                LabelMsg.text = string.Empty;
                return;
            }
            // Public and league messages are only sent; no local row is added here.
            if (panelIndex != 1)
            {
                if (Net)
                {
                    Net.NetSendMsg(new ChatSendMsg() { code = panelIndex + 1, msg = LabelMsg.text });
                }
            }
            else
            {
                if (Net)
                {
                    // Private messages carry the partner's name, and a local copy is added to
                    // pchatDic and to the private grid at once.
                    Net.NetSendMsg(new ChatSendMsg() { code = panelIndex + 1, targetName = TargetName, msg = LabelMsg.text });
                }
                string time = DateTime.Now.ToString("t");
                int timeIndex = time.IndexOf(' ');
                if (timeIndex > 0)
                    time = time.Substring(0, timeIndex);
                ChatMessage cm = new ChatMessage();
                cm.level = PlayerData.Lv;
                cm.name = PlayerData.Name;
                cm.sex = PlayerData.Sex;
                cm.msg = LabelMsg.text;
                cm.time = time;
                if (chatManager.pchatDic.ContainsKey(TargetName))
                {
                    chatManager.pchatDic[TargetName].Add(cm);
                }
                else
                {
                    List<ChatMessage> cmList = new List<ChatMessage>();
                    cmList.Add(cm);
                    chatManager.pchatDic.Add(TargetName, cmList);
                }
                CreateChatData(cm, 1);
            }
            // Starts the cooldown for any message that reached a send branch.
            waitTalkTime = 5;
        }
        LabelMsg.text = string.Empty;
    }

    /// <summary>
    /// Returns true on the first config word found in the upper-cased input. Contains is
    /// case-sensitive, so only upper-case mask words can match.
    /// </summary>
    bool CheckMaskWord(string str)
    {
        string strs = str.ToUpper();

        MaskWordConfig pConfig = ConfigManager.GetConfigs<MaskWordConfig>();
        foreach (MaskWordConfigItem item in pConfig.Datas)
        {
            if (strs.Contains(item.MaskWord))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Rechecks the red point, drops any pending private-chat request and stops the reconnect timer
    /// before the base close runs.
    /// </summary>
    protected override void OnClose()
    {
        ShowMainUI();
        AppRoot.GetInstance<RedPointManager>().CheckChatRed();
        chatManager.ChatMessageF.level = 0;
        CancelInvoke("ReConnected");
        base.OnClose();
    }

    /// <summary>
    /// Uses the first VIP config row with OpenLaba == 1; its ID, parsed as an integer, is the
    /// minimum VIP level. Players at or above it get the speaker dialog, and others get a message
    /// naming that level. If no row qualifies, nothing happens.
    /// </summary>
    void OnSpeakerClick()
    {
        VipDataConfig vdc = ConfigManager.GetConfigs<VipDataConfig>();
        if (vdc != null)
        {
            foreach (VipDataConfigItem vcdi in vdc.Datas)
            {
                if (vcdi.OpenLaba == 1)
                {
                    if (PlayerData.VipLevel >= int.Parse(vcdi.ID))
                    {
                        GameUIManager ui_manager = AppRoot.GetInstance<GameUIManager>();
                        ui_manager.ShowSuona();
                    }
                    else
                    {
                        GameUIManager ui_manager = AppRoot.GetInstance<GameUIManager>();
                        string st = "[" + "FFFFFF" + "]" + LocalizationManager.Instance.GATData.Get("ChatPanel.cs_7") + "VIP" + vcdi.ID + "[" + "FFBB00FF" + "]" + LocalizationManager.Instance.GATData.Get("ChatPanel.cs_8") + "[-]";
                        ui_manager.ShowWord(st);
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Applies the same threshold as OnSpeakerClick, this time to the speaker icon and count label
    /// when the panel wakes.
    /// </summary>
    void CheckLaBa()
    {
        VipDataConfig vdc = ConfigManager.GetConfigs<VipDataConfig>();
        if (vdc != null)
        {
            foreach (VipDataConfigItem vcdi in vdc.Datas)
            {
                if (vcdi.OpenLaba == 1)
                {
                    if (PlayerData.VipLevel >= int.Parse(vcdi.ID))
                    {
                        LaBa.spriteName = "1_0011";
                        LaBa.MakePixelPerfect();
                        Num.text = "100";
                    }
                    else
                    {
                        LaBa.spriteName = "q5";
                        LaBa.MakePixelPerfect();
                        Num.text = string.Empty;
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Receives a ChatTip by SendMessage, switches to the private tab and opens the conversation
    /// with the tip's name. Keeping ct makes later rows from that partner use the tip's level and
    /// portrait.
    /// </summary>
    void TargetTalkClick(ChatTip chat)
    {
        Checkboxs[1].isChecked = true;
        ChatObj.SetActive(true);
        ChatObjTip.SetActive(false);
        TargetName = chat.name.text;
        ct = chat;
        PlayerData.RemoveChat(TargetName);
        CreateChatPData();
        redPointManager.CheckChatRed();
        CheckLvActiveChat();
    }
    /// <summary>
    /// Does the same as TargetTalkClick for a FriendUI row, but does not set ct.
    /// </summary>
    void TalkClick(FriendUI chat)
    {
        Checkboxs[1].isChecked = true;
        ChatObj.SetActive(true);
        ChatObjTip.SetActive(false);
        TargetName = chat.LabName.text;
        fd = chat;
        PlayerData.RemoveChat(TargetName);
        CreateChatPData();
        redPointManager.CheckChatRed();
        CheckLvActiveChat();
    }
}
