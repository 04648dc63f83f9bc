using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using GameData;
using Xunit;

public class AccountTests
{
    /// <summary>
    /// Returns the localized word for a key, so that assertions compare against what the screen
    /// would show for that key.
    /// </summary>
    static string Word(string key)
    {
        return LocalizationManager.GetShowWord(key);
    }

    /// <summary>
    /// A substring check on everything the host currently shows, so a word also matches when it
    /// sits inside a longer message.
    /// </summary>
    static bool Shows(Play play, string text)
    {
        return play.Host.Show().Contains(text);
    }

    /// <summary>
    /// Walks up from the test binary's folder until one holds stubs/GameServer/replies; if no
    /// ancestor does, Parent eventually becomes null and up.FullName then throws a
    /// NullReferenceException.
    /// </summary>
    static string RepliesDir()
    {
        var up = new DirectoryInfo(AppContext.BaseDirectory);
        while (!Directory.Exists(Path.Combine(up.FullName, "stubs", "GameServer", "replies")))
        {
            up = up.Parent;
        }
        return Path.Combine(up.FullName, "stubs", "GameServer", "replies");
    }

    /// <summary>Runs the play with the server stand-in's log of the requests it answered.</summary>
    static void WithRequests(Action<Play, Func<string>> run)
    {
        // The log gets everything written to the console while the play runs; the synchronized
        // wrapper lets writes from any thread go into it one at a time.
        var log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(TextWriter.Synchronized(log));
        try
        {
            using (var play = new Play())
            {
                // The getter re-reads the log on each call, so a test sees only the requests sent
                // so far, as the before and after checks in the rename test rely on; only lines
                // that begin with "GameServer: " are kept.
                run(play, () => string.Join("\n", log.ToString().Split('\n').Where(l => l.StartsWith("GameServer: "))));
            }
        }
        finally
        {
            // Restored in finally so the console is put back even when the run throws and later
            // tests print normally.
            Console.SetOut(console);
        }
    }

    [Fact]
    public void AccountAndPasswordSignInThroughTheSignInServerEntersTheGame()
    {
        // The first server entry is cloned twice with ids 2 and 3 and names Server2 and Server3,
        // so the list holds three servers.
        string dir = Play.Replies(("serverlist.json", j =>
        {
            foreach (string id in new[] { "2", "3" })
            {
                JsonNode more = j["server_list"][0].DeepClone();
                more["id"] = id;
                more["name"] = "Server" + id;
                j["server_list"].AsArray().Add(more);
            }
        }));
        using (var play = new Play(dir))
        {
            Assert.True(play.Host.Type("LabelName", "alice"));
            Assert.True(play.Host.Type("LabelPsw", "secret"));
            play.Click("LoginPanel.OnLoginClick");
            // The click waits for the sign-in answer (signin.json: the sid of the typed account name).
            Assert.Equal("sid_alice", CacheData.M_GatLoginInfo.sid);
            // The LabelID check is polled because the server list only shows after the sign-in
            // answer has been handled.
            Assert.True(play.Host.WaitUntil(() => play.Label("LabelID") == "Server 1"));

            // Server choice: the list shows the reply's servers, rows of one name; picking the second shows it as chosen.
            var login = play.Shown<LoginPanel>();
            play.Click("LoginPanel.OnServerClick");
            Assert.True(login.ServerListGo.activeSelf);
            var entries = login.Grid.GetComponentsInChildren<ServerControl>();
            // The first row keeps the reply's original name, and the two clones follow in order.
            Assert.Equal(new[] { (string)Play.Reply("serverlist")["server_list"][0]["name"], "Server2", "Server3" }, entries.Select(e => e.LbName.text));
            // All rows share one object name, so entries[0].name names any row and the index picks
            // which one is clicked.
            play.Click("LoginPanel.OnServerControlSelect:" + entries[0].name, 2);
            Assert.False(login.ServerListGo.activeSelf);
            Assert.Equal("Server2", play.Label("LabelServer"));
            // The ID label is the config's login_id format filled in with the chosen id, "2".
            Assert.Equal(string.Format(login.Config.Get("login_id"), "2"), play.Label("LabelID"));

            play.Click("LoginPanel.OnEnterGameBtnClick");
            // An account name typed at the login has no role yet (the stand-in's guest has one).
            Assert.True(play.Host.WaitUntil(() => play.Shown<RoleCreatePanel>() != null), "no role creation");
            // The account name is kept in local storage, and the chosen server is recorded among
            // the recent ones.
            Assert.Equal("alice", LocalStoreData.SGame.Account);
            Assert.Contains("2", LocalStoreData.SGame.GetRecentServers());
        }
    }

    [Fact]
    public void AFailedSignInBringsTheInputsBackWithTheNetworkErrorWord()
    {
        // The sign-in reply loses its uid and sid and gets ret "1" with a message; the test
        // expects the common network error word and not the reply's msg text.
        string dir = Play.Replies(("signin.json", j =>
        {
            j.Remove("uid");
            j.Remove("sid");
            j["ret"] = "1";
            j["msg"] = "wrong password";
        }));
        using (var play = new Play(dir))
        {
            Assert.True(play.Host.Type("LabelName", "alice"));
            Assert.True(play.Host.Type("LabelPsw", "wrong"));
            play.Click("LoginPanel.OnLoginClick");
            Assert.True(play.Says(LocalizationManager.GetCommonWord("CommonError_Net")), "no error word");
            var login = play.Shown<LoginPanel>();
            Assert.True(login.InputGo.activeSelf && login.BtnInput.activeSelf, "the inputs do not come back");
            // The typed account name is still in its field after the failure.
            Assert.Equal("alice", play.Label("LabelName"));
        }
    }

    [Fact]
    public void WithTwentyFiveServersEachAreaRowListsItsServersAndOneChosenIsEntered()
    {
        // Ids 2 to 25 are appended to the first server, giving 25 servers in all.
        string dir = Play.Replies(("serverlist.json", j =>
        {
            for (int id = 2; id <= 25; id++)
            {
                JsonNode more = j["server_list"][0].DeepClone();
                more["id"] = id.ToString();
                more["name"] = "Server" + id;
                j["server_list"].AsArray().Add(more);
            }
        }));
        using (var play = new Play(dir))
        {
            play.Click("LoginPanel.OnGuestLogin");
            var login = play.Shown<LoginPanel>();
            play.Click("LoginPanel.OnServerClick");
            // The area rows after Recent ("0"): 1-20 and 21-25, both named 997.
            play.Click("997", 1);
            // The first area row holds 20 entries: the original "Local" entry, then Range(2, 19),
            // which is Server2 through Server20.
            Assert.Equal(new[] { "Local" }.Concat(Enumerable.Range(2, 19).Select(i => "Server" + i)),
                login.Grid.GetComponentsInChildren<ServerControl>().Select(e => e.LbName.text));
            play.Click("997", 2);
            // The second area row holds Range(21, 5), which is Server21 through Server25.
            Assert.Equal(Enumerable.Range(21, 5).Select(i => "Server" + i), login.Grid.GetComponentsInChildren<ServerControl>().Select(e => e.LbName.text));
            // The third row of that page is Server23 (Server21, Server22, Server23), which the
            // next assertion checks.
            play.Click("LoginPanel.OnServerControlSelect:ServerControlPrefab(Clone)", 3);
            Assert.Equal("Server23", play.Label("LabelServer"));
            play.Click("LoginPanel.OnEnterGameBtnClick");
            // The guest account already has a role, so entering leads straight to the town and not
            // to role creation.
            Assert.True(play.Host.WaitUntil(() => play.Shown<TownMainUIPanel2>() != null), "the town does not show");
            Assert.Contains("23", LocalStoreData.SGame.GetRecentServers());
        }
    }

    [Fact]
    public void ANewAccountNameCreatesItsRoleFightsTheTutorialBattleAndTheNextSignInKeepsIt()
    {
        using (var play = new Play())
        {
            SignIn(play, "liubei");
            Assert.True(play.Host.WaitUntil(() => play.Shown<RoleCreatePanel>() != null), "no role creation");

            // An empty name is refused by the screen's own check.
            play.Click("RoleCreatePanel.OnCreateBtnClick");
            Assert.True(Shows(play, Word("UserNameNull")));
            Assert.NotNull(play.Shown<RoleCreatePanel>());

            // A random name is a first part and a second part of the name lists.
            var panel = play.Shown<RoleCreatePanel>();
            play.Click("RoleCreatePanel.OnRandomNameBtnClick");
            // The random name must equal some first-list ID joined with some second-list ID,
            // checked over every pair of the two lists.
            Assert.Contains(panel.LbName.text, panel.FirstName.Datas.SelectMany(f => panel.SecondName.Datas.Select(n => f.ID + n.ID)));

            play.Click("RoleCreatePanel.OnSexBtnClick:FSex");
            Assert.Equal("create_03", panel.SpIcon.spriteName);
            // The typed name has spaces at both ends, yet the battle label and the town show "Liu
            // Bei", so the spaces are removed before the name is used.
            Assert.True(play.Host.Type("LbName", " Liu Bei "));
            play.Click("RoleCreatePanel.OnCreateBtnClick");
            // The new role's first level is the tutorial battle (BattleManager.Tb1); its reward leads to the map, then the town.
            Assert.True(play.Host.WaitUntil(() => play.Label("Lab_atkName") == "Liu Bei Lv.1" && play.Shown<TutorialsBattleUIPanel>() != null), "no tutorial battle");
            Assert.True(play.Host.WaitUntil(() => play.Shown<BattleRewardPanel>() != null, 6000), "the tutorial battle does not end");
            play.Click("BattleRewardPanel.OnBtnClick");
            Assert.True(play.Host.WaitUntil(() => UnityEngine.Application.loadedLevelName == "Game_MapS1"), "no map after the tutorial");
            // The first stage's team screen, reached before the town fetched any hero, lists the role's two heroes.
            play.Click("10110001");
            play.Click("MapPassUI.OnAttClick");
            Assert.True(play.Host.WaitUntil(() => play.Label("Lab_count") == "2/5"), "the team screen lists no heroes");
            play.Click("HeroIntoBattlePanel.OnCloseClick");
            // Switches from the map to the town through the main UI's function type, as the map
            // screen would do.
            GameUIManager.Show(EmMainUIBtnFuncType.SwitchTownAndMap);
            Assert.True(play.Host.WaitUntil(() => play.Label("LbName") == "Liu Bei" && play.Shown<TownMainUIPanel2>() != null), "the town does not show the name");
            Assert.Equal("Liu Bei", PlayerData.RoleData.r_name);
            // The female look goes to the server as 0.
            Assert.Equal(0, PlayerData.RoleData.sex);

            // The role stays with the account: signing in again enters the town under the chosen name.
            GameUIManager.Show(EmMainUIBtnFuncType.SettingUI);
            Assert.True(play.Host.WaitUntil(() => play.Shown<SettingPanle>() != null), "no settings");
            play.Click("SettingPanle.OnLogoutBtnClick");
            // Logging out ends at the login screen, with the server label back at "Local".
            Assert.True(play.Host.WaitUntil(() => play.Label("LabelServer") == "Local"), "not back at the login");
            SignIn(play, "liubei");
            Assert.True(play.Host.WaitUntil(() => play.Label("LbName") == "Liu Bei" && play.Shown<TownMainUIPanel2>() != null), "the town does not show the role");
            // The second sign-in does not ask for a role again.
            Assert.Null(play.Shown<RoleCreatePanel>());
        }
    }

    /// <summary>Signs in under the typed account name (no password) and enters the chosen server.</summary>
    static void SignIn(Play play, string account)
    {
        Assert.True(play.Host.Type("LabelName", account));
        play.Click("LoginPanel.OnLoginClick");
        play.Click("LoginPanel.OnEnterGameBtnClick");
    }

    [Fact]
    public void TheNoticeScreenShowsTheServersNotices()
    {
        using (var play = new Play())
        {
            play.EnterTown();
            var notices = JsonNode.Parse(File.ReadAllText(Path.Combine(RepliesDir(), "GetNotice.json")))["notices"].AsArray();
            GameUIManager.Show(EmMainUIBtnFuncType.Notice);
            Assert.True(play.Host.WaitUntil(() => play.Label("Lab_title") == (string)notices[0]["title"]), "no notice shows");
            // Escaped "\n" sequences in the reply's content are shown as real line breaks.
            Assert.Equal(((string)notices[0]["content"]).Replace("\\n", "\n"), play.Label("Lab_content"));
            // A notice whose content is a notice record shows that record's title and text.
            var panel = play.Shown<NoticePanel>();
            // Sends OnClick straight to the second title row, which selects the second notice.
            UICamera.Notify(panel.TitleGrid.transform.GetChild(1).gameObject, "OnClick", null);
            // The second notice's content is itself a JSON string, parsed here for its Title and
            // Content fields.
            var record = JsonNode.Parse((string)notices[1]["content"]);
            Assert.Equal((string)record["Title"], play.Label("Lab_title"));
            Assert.Equal((string)record["Content"], play.Label("Lab_content"));
        }
    }

    [Fact]
    public void TheSettingsScreenShowsTheRoleAndLoggingOutReturnsToTheLogin()
    {
        using (var play = new Play())
        {
            play.EnterTown();
            GameUIManager.Show(EmMainUIBtnFuncType.SettingUI);
            Assert.True(play.Host.WaitUntil(() => play.Label("LbPlayerName") == PlayerData.RoleData.r_name), "no settings");
            play.Click("SettingPanle.OnLogoutBtnClick");
            // Both conditions are polled together because the login level loads before its server
            // label is filled in.
            Assert.True(play.Host.WaitUntil(() => UnityEngine.Application.loadedLevelName == GameManager.LoginLevel && play.Label("LabelServer") == "Local"), "not back at the login");
            Assert.Null(play.Shown<TownMainUIPanel2>());
        }
    }

    /// <summary>Opens the settings' switch page; its music switch is switch1 under Panel2.</summary>
    static SettingSwitchControl OpenSwitches(Play play)
    {
        GameUIManager.Show(EmMainUIBtnFuncType.SettingUI);
        Assert.True(play.Host.WaitUntil(() => play.Shown<SettingPanle>() != null), "no settings");
        play.Click("SettingPanle.OnOpenSettingBtnClick");
        return GameHost.FindShown("Panel2/switch1").GetComponent<SettingSwitchControl>();
    }

    [Fact]
    public void TheMusicAndSkillCameraSwitchesKeepTheirStateAcrossARestart()
    {
        using (var play = new Play())
        {
            play.EnterTown();
            var music = OpenSwitches(play);
            bool before = LocalStoreData.SGame.SettingMusicOff, cam = PlayerData.IsActiveBigSkillCam;
            // Per these checks, OnSwitch is not greyed exactly when SettingMusicOff is true, and
            // the same holds for switch2 and IsActiveBigSkillCam.
            Assert.Equal(before, !music.OnSwitch.Greyed);
            Assert.Equal(cam, !GameHost.FindShown("Panel2/switch2").GetComponent<SettingSwitchControl>().OnSwitch.Greyed);
            // Clicks the half that flips each switch from its current state.
            play.Click("switch1/" + (before ? "OffSwitch" : "OnSwitch"));
            play.Click("switch2/" + (cam ? "OffSwitch" : "OnSwitch"));
            Assert.Equal(!before, LocalStoreData.SGame.SettingMusicOff);
            Assert.Equal(!cam, PlayerData.IsActiveBigSkillCam); // what the battle's big skill reads

            // The program ends and starts again: the switch page shows the saved state.
            UnityEngine.EngineHost.Restart();
            Platform.PlatformSdk.Reset();
            play.Host.Boot();
            Assert.True(play.Host.WaitUntil(() => play.Label("LabelServer") != null), "no login after the restart");
            play.EnterTown();
            music = OpenSwitches(play);
            // After the restart both the stored flag and the two halves of the music switch show
            // the flipped state.
            Assert.Equal(!before, LocalStoreData.SGame.SettingMusicOff);
            Assert.Equal(!before, !music.OnSwitch.Greyed);
            Assert.Equal(before, !music.OffSwitch.Greyed);
            Assert.Equal(!cam, !GameHost.FindShown("Panel2/switch2").GetComponent<SettingSwitchControl>().OnSwitch.Greyed);
        }
    }

    [Fact]
    public void ARenameCardChangesTheNameToTheTypedOne()
    {
        WithRequests((play, requests) =>
        {
            play.EnterTown();
            GameUIManager.Show(EmMainUIBtnFuncType.BagUI);
            // The bag has to be shown before its items are counted; the poll waits until it holds
            // at least one item 5500101.
            Assert.True(play.Host.WaitUntil(() => PlayerData.GetCountByCfgID(5500101) > 0), "no rename card");
            int cards = PlayerData.GetCountByCfgID(5500101);
            string old = PlayerData.Name;
            AppRoot.GetInstance<GameUIManager>().ShowChangeName();
            Assert.True(play.Host.WaitUntil(() => play.Shown<ChangeNamePanel>() != null));

            // The same name and an empty one are refused before anything is sent.
            play.Host.Type("NewName", old);
            play.Click("ChangeNamePanel.BrtClickConfirm");
            // Typing the current name gives the cs_0 message, and an empty name gives cs_1.
            Assert.True(Shows(play, LocalizationManager.Instance.GATData.Get("ChangeNamePanel.cs_0")));
            play.Host.Type("NewName", "");
            play.Click("ChangeNamePanel.BrtClickConfirm");
            Assert.True(Shows(play, LocalizationManager.Instance.GATData.Get("ChangeNamePanel.cs_1")));
            // Neither refusal sent a CardChangeName request.
            Assert.DoesNotContain("CardChangeName", requests());

            play.Host.Type("NewName", "Cao Cao");
            play.Click("ChangeNamePanel.BrtClickConfirm");
            // Confirming only previews the change, showing the new and old names side by side; the
            // request goes out on BrtClickChangeName.
            Assert.Equal("Cao Cao", play.Label("ShowNewName"));
            Assert.Equal(old, play.Label("ShowOldName"));
            play.Click("ChangeNamePanel.BrtClickChangeName");
            Assert.True(play.Host.WaitUntil(() => PlayerData.Name == "Cao Cao"), "the name did not change");
            // With more than one card one is used, else the last; the bag is then shown again.
            Assert.True(Shows(play, LocalizationManager.Instance.GATData.Get(cards > 1 ? "ChangeNamePanel.cs_2" : "ChangeNamePanel.cs_3")));
            Assert.Null(play.Shown<ChangeNamePanel>());
            Assert.NotNull(play.Shown<TownBagPanel>());
            Assert.Contains("GameServer: CardChangeName", requests());
        });
    }

    [Fact]
    public void ACdkCodeIsSentOnlyWhenItHasSixCharacters()
    {
        WithRequests((play, requests) =>
        {
            play.EnterTown();
            play.OpenOperator("29"); // the exchange page is the events screen's tab of operator 29
            Assert.True(play.Host.WaitUntil(() => play.Shown<CdkExchangePanel>() != null), "the exchange page does not show");
            var panel = play.Shown<CdkExchangePanel>();

            // With the code field still empty the exchange is refused with CdkFail, and no
            // GetCdkey request goes out.
            play.Click("CdkExchangePanel.OnClick29");
            Assert.True(Shows(play, Word("CdkFail")));
            Assert.DoesNotContain("GetCdkey", requests());

            play.Host.Frames(90);
            // "AB12CD" has exactly six characters, the length the test's name says is required.
            play.Host.Type("lb_exchange", "AB12CD");
            play.Click("CdkExchangePanel.OnClick29");
            Assert.True(play.Host.WaitUntil(() => Shows(play, Word("CdkSuccess"))), "no success word");
            Assert.Contains("GameServer: GetCdkey", requests());
            // On success the panel turns on its completion effect and clears the code field.
            Assert.True(panel.taskCompleteEff.activeSelf);
            Assert.Equal("", play.Label("lb_exchange"));
        });
    }
}
