using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game started as host/ starts it, in this process, against the server stand-in on a free port.
/// </summary>
public sealed class Play : IDisposable
{
    public readonly GameHost Host = new GameHost();
    private readonly GameServer.Server m_server;

    /// <param name="repliesDir">the server stand-in's reply files (default: stubs/GameServer/replies)</param>
    public Play(string repliesDir = null)
    {
        EngineHost.Reset();
        Platform.PlatformSdk.Reset();
        int port = Program.FreePort();
        m_server = GameServer.Server.Start(port, repliesDir);
        NetworkManager.ServerUrl = "http://127.0.0.1:" + port + "/";
        Host.Boot();
        Assert.True(Host.WaitUntil(() => Label("LabelServer") == "Local"), "the login screen shows no server");
    }

    /// <summary>The server stand-in's reply files (stubs/GameServer/replies).</summary>
    public static readonly string ReplyDir;

    static Play()
    {
        var up = new DirectoryInfo(AppContext.BaseDirectory);
        while (!Directory.Exists(Path.Combine(up.FullName, "stubs", "GameServer", "replies")))
        {
            up = up.Parent;
        }
        ReplyDir = Path.Combine(up.FullName, "stubs", "GameServer", "replies");
    }

    /// <summary>The reply of that api in dir (default: ReplyDir).</summary>
    public static JsonNode Reply(string api, string dir = null)
    {
        return JsonNode.Parse(File.ReadAllText(Path.Combine(dir ?? ReplyDir, api + ".json")));
    }

    /// <summary>The word of that key in the GAT table.</summary>
    public static string Word(string key)
    {
        return LocalizationManager.Instance.GATData.Get(key);
    }

    /// <summary>A copy of the server stand-in's reply files with some files' JSON edited.</summary>
    public static string Replies(params (string file, Action<JsonObject> edit)[] edits)
    {
        string dir = Path.Combine(Path.GetTempPath(), "replies-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        foreach (string f in Directory.GetFiles(ReplyDir))
        {
            File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
        }
        foreach (var (file, edit) in edits)
        {
            var json = JsonNode.Parse(File.ReadAllText(Path.Combine(dir, file))).AsObject();
            edit(json);
            File.WriteAllText(Path.Combine(dir, file), json.ToJsonString());
        }
        return dir;
    }

    /// <summary>Guest sign-in, then enter the game on the chosen server, until the town shows and has loaded the bag.</summary>
    public TownMainUIPanel2 EnterTown()
    {
        Click("LoginPanel.OnGuestLogin");
        Click("LoginPanel.OnEnterGameBtnClick");
        var bagLoaded = typeof(GameData.PlayerData).GetField("s_bagLoaded", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
        Assert.True(Host.WaitUntil(() => Application.loadedLevelName == Const.TOWNLEVEL && Shown<TownMainUIPanel2>() != null
            && !string.IsNullOrEmpty(Label("LbName")) && (bool)bagLoaded.GetValue(null)), "the town does not show, or without the bag");
        return Shown<TownMainUIPanel2>();
    }

    /// <summary>The events screen (EventsOperators) on that operator's tab, chosen as its button is.</summary>
    public EventsOperators OpenOperator(string id)
    {
        if (Shown<EventsOperators>() == null)
        {
            GameUIManager.Show(EmMainUIBtnFuncType.EventsOperators);
            Assert.True(Host.WaitUntil(() => Shown<OperatorBtn>() != null), "the events list no operator");
            Host.Frames(10); // the first operator's button checks itself as it starts
        }
        Click("EventsOperators.OnOperationSelect:" + ConfigManager.GetConfig<OperatorConfigItem>(id).Paixu);
        return Shown<EventsOperators>();
    }

    /// <summary>Whether a [RiseWord] line holding the text shows within 120 frames.</summary>
    public bool Says(string text, int frames = 120)
    {
        return Host.WaitUntil(() => Host.Show().Split('\n').Any(l => l.StartsWith("[RiseWord]") && l.Contains(text)), frames);
    }

    public void Click(string name, int nth = 0)
    {
        Assert.True(Host.Click(name, nth), name + " is not shown");
        Host.Frames(10);
    }

    public T Shown<T>() where T : Component
    {
        return EngineHost.AllObjects.Where(o => o != null && o.activeInHierarchy)
            .SelectMany(o => o.GetComponents<Component>().OfType<T>()).LastOrDefault();
    }

    /// <summary>The text of the shown label of that name, null when none shows.</summary>
    public string Label(string name)
    {
        GameObject go = GameHost.FindShown(name);
        UILabel label = go != null ? go.GetComponents<Component>().OfType<UILabel>().FirstOrDefault() : null;
        return label != null ? label.text : null;
    }

    public void Dispose()
    {
        m_server.Stop();
        EngineHost.Reset();
    }
}

/// <summary>
/// A test class that reads the requests the game sends: NetworkManager logs each one as "EncryptMsg:" and the
/// encrypted request.
/// </summary>
public abstract class RequestLog : IDisposable
{
    private readonly TextWriter m_out = Console.Out;
    private readonly StringWriter m_log = new StringWriter();

    protected RequestLog()
    {
        Console.SetOut(TextWriter.Synchronized(m_log));
    }

    public void Dispose()
    {
        Console.SetOut(m_out);
    }

    /// <summary>The requests of that api sent so far.</summary>
    protected JsonNode[] Sent(string api)
    {
        return m_log.ToString().Split('\n').Where(l => l.StartsWith("EncryptMsg:"))
            .Select(l => JsonNode.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(l.Substring(11).Trim()))))
            .Where(r => (string)r["api"] == api).ToArray();
    }
}
