/*
 * Plays mail, chat, friends and the horn through a Play session that reaches the town. It checks
 * shown UI components, PlayerData and the managers from AppRoot.GetInstance. All gathers live
 * components, and Open brings up one main-UI function once the town is ready. Chat tests build on
 * OpenChat and Send, and friend tests on OpenFriends, Row and FriendUids. Where a second player is
 * needed, a raw TcpClient joins the chat socket at the server URL's port plus one, logs in with a
 * cmd 1 frame, pushes cmd 5 lines and reads the game's frames back with Next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using GameData;
using UnityEngine;
using Xunit;

/// <summary>Mail, chat and friends, played from the town.</summary>
public class SocialTests : RequestLog
{
    /// <summary>
    /// Every T on objects active in the hierarchy, skipping null entries of EngineHost.AllObjects;
    /// the list keeps AllObjects order, which Cell and Row rely on when they take the last match.
    /// </summary>
    static List<T> All<T>() where T : Component
    {
        return EngineHost.AllObjects.Where(o => o != null && o.activeInHierarchy).SelectMany(o => o.GetComponents<T>()).ToList();
    }

    /// <summary>
    /// The last shown mail row with this id, or null when none shows, so one call serves both as
    /// the wait for the list filling and as the wait for a deleted row going away.
    /// </summary>
    static EmailPageOneUi Cell(string id)
    {
        return All<EmailPageOneUi>().LastOrDefault(m => m.Id == id);
    }

    /// <summary>
    /// Enters the town and waits until three things hold: the loaded level is the town,
    /// GameManager.GameReady is set and the game manager is not loading. It then gives ten more
    /// frames, shows func and fails the test if no T appears. The value returned is whatever
    /// play.Shown finds after that wait.
    /// </summary>
    static T Open<T>(Play play, EmMainUIBtnFuncType func) where T : Component
    {
        play.EnterTown();
        var game = AppRoot.GetInstance<GameManager>();
        Assert.True(play.Host.WaitUntil(() => Application.loadedLevelName == Const.TOWNLEVEL && GameManager.GameReady && !game.Loading), "the town level does not load");
        play.Host.Frames(10);
        GameUIManager.Show(func);
        Assert.True(play.Host.WaitUntil(() => play.Shown<T>() != null), func + " does not show");
        return play.Shown<T>();
    }

    [Fact]
    public void MailIsListedReadItsAttachmentTakenAndTheTickedOnesDeleted()
    {
        using (var play = new Play())
        {
            Open<EmailPanel>(play, EmMainUIBtnFuncType.EmailUI);
            // Both mails of the reply must be listed before any row is read.
            Assert.True(play.Host.WaitUntil(() => Cell("1001") != null && Cell("1002") != null), "the mail list is empty");
            var red = AppRoot.GetInstance<RedPointManager>();
            Assert.True(play.Host.WaitUntil(() => red.BoolEmailRed), "an unread mail shows no red point");
            EmailPageOneUi welcome = Cell("1001");
            // The row text joins the localized prefix, a colon and the mail title.
            Assert.Equal(Play.Word("EmailPageOneUi.cs_0") + ":Welcome", welcome.lab_neirong.text);
            // Mail 1001 is unread and carries its row's red point; 1002 carries none.
            Assert.True(welcome.Spr_redPoint.enabled);
            Assert.False(Cell("1002").Spr_redPoint.enabled);

            // Gold and the attachment are read before the mail opens so the take below can be
            // checked as a difference; gold.Value throws if the attachment has no gold.
            Mail mail = PlayerData.Mails.Single(m => m.mail_id == "1001");
            int gold = PlayerData.Gold;
            ItemId item = mail.attachment.items[0];
            int attached = mail.attachment.gold.Value;
            // The click reaches the row through UICamera.Notify, as an NGUI tap would.
            UICamera.Notify(welcome.gameObject, "OnClick", null);
            Assert.True(play.Host.WaitUntil(() => play.Label("Lab_title") == "Welcome"), "the mail does not open");
            Assert.Equal(mail.content, play.Label("lab_neirong"));
            // Opening the mail marks its PlayerData entry read.
            Assert.Equal(1, mail.is_read);

            // Taking must raise gold by exactly the attached amount and put the item in the bag
            // with the mail's string count parsed, e.g. a count of "5" needs a bag prop of Count
            // 5.
            play.Click("EmailPanel.ShouquWp");
            Assert.True(play.Host.WaitUntil(() => PlayerData.Gold == gold + attached), "the attached gold is not taken");
            Assert.Contains(PlayerData.GetBagProps(), p => p.RealID == item.item_id && p.Count == int.Parse(item.count));
            // The mail red point clears only once no mail is left unread or untaken.
            Assert.True(play.Host.WaitUntil(() => !red.BoolEmailRed), "the red point stays after reading and taking all");

            // Ticking all marks both mails, so the counter reads 2; ticking the welcome mail's own
            // box afterwards leaves only mail 1002 ticked.
            play.Click("EmailPanel.TottleAllMails");
            Assert.Equal("2", play.Label("Lab_count1"));
            UICamera.Notify(welcome.transform.Find("btn_gou").gameObject, "OnClick", null);
            // Clear asks for a confirmation and BrtDel gives it; only the ticked mail goes, from
            // the list and from PlayerData.Mails alike.
            play.Click("EmailPanel.OnClickClearMailsBtn");
            play.Click("EmailPanel.BrtDel");
            Assert.True(play.Host.WaitUntil(() => Cell("1002") == null), "the ticked mail stays");
            Assert.Equal(new[] { "1001" }, PlayerData.Mails.Select(m => m.mail_id));
            Assert.NotNull(Cell("1001"));
        }
    }

    /// <summary>
    /// Opens the chat panel and waits for NetworkManager's socket to connect, then thirty frames
    /// more, before any line is sent.
    /// </summary>
    static ChatPanel OpenChat(Play play)
    {
        var chat = Open<ChatPanel>(play, EmMainUIBtnFuncType.ChatUi);
        Assert.True(play.Host.WaitUntil(() => AppRoot.GetInstance<NetworkManager>().SocketConnected), "the chat socket does not connect");
        play.Host.Frames(30);
        return chat;
    }

    /// <summary>
    /// Types text into LabelMsg and presses send, then waits with the limit 60 for a row whose text
    /// is exactly text. It returns the result rather than asserting, so callers can expect false
    /// for a refused line.
    /// </summary>
    static bool Send(Play play, string text)
    {
        Assert.True(play.Host.Type("LabelMsg", text));
        play.Click("ChatPanel.OnSendMessageClick");
        return play.Host.WaitUntil(() => All<ChatDataPanel>().Any(r => r.labTalkData.text == text), 60);
    }

    [Fact]
    public void ATypedLineGoesOutAndComesBackWithItsSender()
    {
        using (var play = new Play())
        {
            OpenChat(play);
            Assert.True(Send(play, "Hello all"), "the line does not come back");
            // Exactly one row shows, with the player's own name and "Lv" plus the level, e.g.
            // "Lv1" for a level-1 role.
            ChatDataPanel row = All<ChatDataPanel>().Single();
            Assert.Equal(PlayerData.Name, row.labName.text);
            Assert.Equal("Lv" + PlayerData.Lv, row.labLv.text);
            // ChatManager keeps the line as the first world message, and the input is emptied
            // after sending.
            Assert.Equal("Hello all", AppRoot.GetInstance<ChatManager>().chatMessages.message[0].msg);
            Assert.Equal(string.Empty, play.Label("LabelMsg"));
        }
    }

    [Fact]
    public void EmptyMaskedAndTooEarlyLinesAreNotSent()
    {
        using (var play = new Play())
        {
            OpenChat(play);
            var chat = AppRoot.GetInstance<ChatManager>();
            // An empty line shows no row at all.
            Assert.False(Send(play, string.Empty));
            Assert.Empty(All<ChatDataPanel>());

            // A line with a masked word shows only here: it never reaches the world list.
            Assert.True(Send(play, "damn it"));
            play.Host.Frames(30);
            // The masked line's row showed locally, but thirty frames on the world message list is
            // still null or empty.
            Assert.True(chat.chatMessages.message == null || chat.chatMessages.message.Count == 0);

            // Neither started the wait, so this goes at once; the next one must wait.
            Assert.True(Send(play, "One"));
            // Typed straight after "One", "Two" is refused with the ChatPanel.cs_5 notice. Sixty
            // frames later the text is still in the input and the world list holds only "One".
            Assert.True(play.Host.Type("LabelMsg", "Two"));
            play.Click("ChatPanel.OnSendMessageClick");
            Assert.True(play.Says(Play.Word("ChatPanel.cs_5")), "no word about the wait");
            play.Host.Frames(60);
            Assert.Equal("Two", play.Label("LabelMsg"));
            Assert.Equal(new[] { "One" }, chat.chatMessages.message.Select(m => m.msg));
        }
    }

    /// <summary>
    /// Wraps json with GameServer.Server.Frame and writes the whole frame to the other client's
    /// stream in one call.
    /// </summary>
    static void Frame(NetworkStream s, string json)
    {
        byte[] f = GameServer.Server.Frame(json);
        s.Write(f, 0, f.Length);
    }

    [Fact]
    public void APrivateLineLightsTheChatRedPointUntilItsTalkOpens()
    {
        using (var play = new Play())
        {
            ChatPanel panel = OpenChat(play);
            var red = AppRoot.GetInstance<RedPointManager>();
            Assert.False(red.BoolChatRed);
            var url = new Uri(NetworkManager.ServerUrl);
            // The second client logs in as another player with cmd 1, then sends a cmd 5 line of
            // code 2 addressed to the player's own name.
            using (var other = new TcpClient(url.Host, url.Port + 1))
            {
                NetworkStream s = other.GetStream();
                Frame(s, "{\"cmd\":1,\"deviceId\":\"u_GuanYu\",\"sessionToken\":\"s_GuanYu\",\"name\":\"GuanYu\"}");
                Frame(s, "{\"cmd\":5,\"code\":2,\"targetName\":\"" + PlayerData.Name + "\",\"msg\":\"Hi, lord\"}");
                // The red point must light while the sender is connected, and it is still checked
                // after the client is disposed.
                Assert.True(play.Host.WaitUntil(() => red.BoolChatRed), "a private line lights no red point");
            }
            // The panel's own red point is checked two frames after the manager's flag.
            play.Host.Frames(2);
            Assert.True(panel.RedPoint.activeSelf);
            // Checkboxs/1 shows the tab where the private talk is the only row, marked with its
            // own red point.
            play.Click("Checkboxs/1");
            ChatDataPanel row = All<ChatDataPanel>().Single();
            Assert.True(row.RedPoint.activeSelf);
            Assert.Equal("GuanYu", row.labName.text);
            Assert.Equal("Hi, lord", row.labTalkData.text);

            // Tapping the sender's head opens ChatTip, and its send button opens the talk. That
            // clears both the manager's flag and the panel's red point.
            play.Click("ChatDataPanel.OnClickHeroImg");
            Assert.True(play.Host.WaitUntil(() => play.Shown<ChatTip>() != null), "no tip for the sender");
            play.Click("ChatTip.SendChatBtnClick");
            Assert.False(red.BoolChatRed);
            Assert.False(panel.RedPoint.activeSelf);
        }
    }

    /// <summary>The next frame the chat socket sends to a client.</summary>
    static JsonNode Next(NetworkStream s)
    {
        // Each frame is a two-byte big-endian length and then the JSON body, e.g. head bytes 0x01
        // 0x2C give a 300-byte body; ReadExactly throws if the stream ends first.
        var head = new byte[2];
        s.ReadExactly(head);
        var body = new byte[(head[0] << 8) | head[1]];
        s.ReadExactly(body);
        return JsonNode.Parse(body);
    }

    [Fact]
    public void ATalkOpenedFromTheWorldListSendsAPrivateLine()
    {
        using (var play = new Play())
        {
            OpenChat(play);
            var url = new Uri(NetworkManager.ServerUrl);
            using (var other = new TcpClient(url.Host, url.Port + 1))
            {
                NetworkStream s = other.GetStream();
                // Reads give up after ten seconds, so the loop below fails rather than blocking
                // when the line never comes.
                s.ReadTimeout = 10000;
                Frame(s, "{\"cmd\":1,\"deviceId\":\"u_GuanYu\",\"sessionToken\":\"s_GuanYu\",\"name\":\"GuanYu\"}");
                // Code 1 is a world line, so it shows in the world list under the sender's name.
                Frame(s, "{\"cmd\":5,\"code\":1,\"msg\":\"Hi all\"}");
                Assert.True(play.Host.WaitUntil(() => All<ChatDataPanel>().Any(r => r.labName.text == "GuanYu")), "the world line does not show");
                play.Click("ChatDataPanel.OnClickHeroImg");
                Assert.True(play.Host.WaitUntil(() => play.Shown<ChatTip>() != null), "no tip for the sender");
                play.Click("ChatTip.SendChatBtnClick");
                Assert.True(Send(play, "Just you"));
                JsonNode line;
                // Frames this client receives are skipped until the one carrying "Just you". Its
                // code of 2 shows that the talk opened from the tip made the line private.
                do line = Next(s); while ((string)line["msg"] != "Just you");
                Assert.Equal(2, (int)line["code"]);
            }
        }
    }

    [Fact]
    public void AHornMessageIsSentForItsIngotsAndAnEmptyOneRefused()
    {
        // Play.Replies returns a directory of edited replies, deleted only after the Play has been
        // disposed.
        string replies = Play.Replies(("Login.json", j => j["vip_level"] = 1)); // the horn opens at VIP 1
        using (var play = new Play(replies))
        {
            Open<ChatPanel>(play, EmMainUIBtnFuncType.ChatUi);
            play.Click("ChatPanel.OnSpeakerClick");
            // Sending with an empty input is refused with the Suona.cs_0 notice.
            play.Click("Suona.BrtClickSend");
            Assert.True(play.Says(Play.Word("Suona.cs_0")));
            int ingot = PlayerData.Ingot;
            Assert.True(play.Host.Type("Input", "Hello all"));
            play.Click("Suona.BrtClickSend");
            // A horn line costs 100 ingots and sends exactly one SendNotice request carrying the
            // text.
            Assert.True(play.Host.WaitUntil(() => PlayerData.Ingot == ingot - 100), "the horn is not paid");
            Assert.Equal(new[] { "Hello all" }, Sent("SendNotice").Select(r => (string)r["msg"]));
        }
        System.IO.Directory.Delete(replies, true);
    }

    /// <summary>The friend screen opens on its first tab, the friend list.</summary>
    static FriendFindPanel OpenFriends(Play play)
    {
        // Exactly two FriendUI rows must show, the two friends of the reply.
        var panel = Open<FriendFindPanel>(play, EmMainUIBtnFuncType.FriendUI);
        Assert.True(play.Host.WaitUntil(() => All<FriendUI>().Count == 2), "the friend list does not show");
        return panel;
    }

    /// <summary>
    /// The last shown row of type T with that Uid, or null.
    /// </summary>
    static T Row<T>(string uid) where T : FriendUIControl
    {
        return All<T>().LastOrDefault(f => f.Uid == uid);
    }

    /// <summary>
    /// The friend uids as CacheData keeps them, which adding and deleting update.
    /// </summary>
    static List<string> FriendUids()
    {
        return AppRoot.GetInstance<CacheData>().FriendUidDatas.list;
    }

    [Fact]
    public void FriendsAreListedFoundAddedAndDeleted()
    {
        using (var play = new Play())
        {
            OpenFriends(play);
            // The rows keep the reply's order.
            Assert.Equal(new[] { "GuanYu", "ZhangFei" }, All<FriendUI>().Select(f => f.LabName.text));
            UICamera.Notify(Row<FriendUI>("u_GuanYu").gameObject, "OnClick", null);
            play.Host.Frames(10);
            var info = play.Shown<FriendChildInfo>();
            Assert.Equal("GuanYu", info.Name.text);
            // The progress line joins a localized word, the name of map stage config 10110002, a
            // spaced dash and a second localized word.
            Assert.Equal(Play.Word("FriendChildInfo.cs_6") + " " + ConfigManager.GetConfig<MapHardConfigItem>(10110002).Name + "  -  " + Play.Word("FriendChildInfo.cs_5"), info.Rate.text);

            // Deleting needs a confirmation; then the row goes and the cache keeps only the other
            // friend.
            play.Click("FriendChildInfo.OnBrtClickDel");
            play.Click("ConfirmPanel.OnConfirmBtnClick");
            Assert.True(play.Host.WaitUntil(() => Row<FriendUI>("u_GuanYu") == null), "the deleted friend stays");
            Assert.Equal(new[] { "u_ZhangFei" }, FriendUids());

            // A search by name lists the found player as a RandFriendUI row. Adding it puts the
            // uid in the cache and shows the RandFriendUI.cs_0 notice.
            play.Click("FriendFindPanel.Search");
            Assert.True(play.Host.Type("iptname", "ZhaoYun"));
            play.Click("FriendFindPanel.OnSearchClick");
            Assert.True(play.Host.WaitUntil(() => Row<RandFriendUI>("u_ZhaoYun") != null), "no search result");
            Assert.Equal("ZhaoYun", Row<RandFriendUI>("u_ZhaoYun").LabName.text);
            play.Click("RandFriendUI.OnAddBtnClick");
            Assert.True(play.Host.WaitUntil(() => FriendUids().Contains("u_ZhaoYun")), "the found player is not added");
            Assert.True(play.Says(Play.Word("RandFriendUI.cs_0")));
        }
    }

    [Fact]
    public void OfferedAndFoundPlayersLeaveOutFriends()
    {
        using (var play = new Play())
        {
            OpenFriends(play);
            // btn_2 is the tab of random players; rows without a uid are empty slots and are left
            // out of both the wait and the check.
            play.Click("btn_2");
            Assert.True(play.Host.WaitUntil(() => All<RandFriendUI>().Count(r => !string.IsNullOrEmpty(r.Uid)) >= 2), "no random players");
            // Sorted by uid, the offered players are exactly the two non-friends.
            Assert.Equal(new[] { "u_XiaoQiao", "u_ZhaoYun" }, All<RandFriendUI>().Select(r => r.Uid).Where(u => !string.IsNullOrEmpty(u)).OrderBy(u => u));

            play.Click("FriendFindPanel.Search");
            Assert.True(play.Host.Type("iptname", "GuanYu"));
            play.Click("FriendFindPanel.OnSearchClick");
            // Searching a friend's name gives the FriendFindPanel.cs_0 notice within 3000 and no
            // row.
            Assert.True(play.Says(Play.Word("FriendFindPanel.cs_0"), 3000), "a friend is offered again");
            Assert.Null(Row<RandFriendUI>("u_GuanYu"));
        }
    }

    [Fact]
    public void EnergyIsSentAndAGiftTakenClearsTheRedPoint()
    {
        using (var play = new Play())
        {
            OpenFriends(play);
            var red = AppRoot.GetInstance<RedPointManager>();
            // A gift is waiting in the friend data, so the red point lights on opening.
            Assert.True(play.Host.WaitUntil(() => red.BoolFriendRed), "a gift waiting lights no red point");
            play.Click("FriendUI.OnEnergyBtnClick");
            Assert.True(play.Says(Play.Word("FriendUI.cs_0"), 3000), "sending energy is not told");
            // After sending, the u_ZhangFei row's energy button has its single sprite greyed.
            Assert.True(Row<FriendUI>("u_ZhangFei").BtnEnergy.GetComponents<UISprite>().Single().Greyed);

            int energy = PlayerData.RoleData.energy;
            // The gift list names its sender. Taking the gift adds exactly 2 energy and clears the
            // friend red point.
            play.Click("FriendFindPanel.OnEnergyClick");
            Assert.Equal("GuanYu", play.Label("namelab"));
            play.Click("EnergyListUI.OnGetEnergyClick");
            Assert.True(play.Host.WaitUntil(() => PlayerData.RoleData.energy == energy + 2), "the gift adds no energy");
            Assert.True(play.Host.WaitUntil(() => !red.BoolFriendRed), "the red point stays");
        }
    }

    [Fact]
    public void AFriendIsFoughtWithTheChosenHeroes()
    {
        using (var play = new Play())
        {
            OpenFriends(play);
            UICamera.Notify(Row<FriendUI>("u_ZhangFei").gameObject, "OnClick", null);
            // Fighting opens the plunder set-up with EmPVPType.Friend's name as target, and
            // attacking must load the battle level and show its UI within 600.
            play.Click("FriendChildInfo.OnBrtClickFight");
            Assert.True(play.Host.WaitUntil(() => play.Shown<PlunderControl>() != null), "no battle set-up");
            Assert.Equal(EmPVPType.Friend.ToString(), play.Label("Lab_target"));
            play.Click("PlunderControl.OnAttackClick");
            Assert.True(play.Host.WaitUntil(() => Application.loadedLevelName == Const.BATTLELEVEL && play.Shown<BattleUIPanel>() != null, 600), "the battle does not start");
        }
    }

    [Fact]
    public void AFriendRowsChatTalksToThatFriend()
    {
        using (var play = new Play())
        {
            OpenFriends(play);
            // Each round clicks the chat button of friend row 1 or 2, matched through LabName, and
            // expects a chat holding exactly that friend's talk with name and level. It then
            // closes the chat and shows the friend screen again for the next round.
            foreach (var (row, friend) in new[] { (1, ("GuanYu", "Lv5")), (2, ("ZhangFei", "Lv4")) })
            {
                Assert.True(play.Host.WaitUntil(() => All<FriendUI>().Count == 2), "the friend list does not show");
                play.Click("FriendUI.OnChatBtnClick:LabName", row);
                Assert.True(play.Host.WaitUntil(() => All<ChatDataPanel>().Count == 1), "the chat opens with no talk");
                Assert.Equal(friend, (All<ChatDataPanel>()[0].labName.text, All<ChatDataPanel>()[0].labLv.text));
                play.Click("ChatPanel.Close");
                GameUIManager.Show(EmMainUIBtnFuncType.FriendUI);
            }
        }
    }
}
