using System;
using System.Linq;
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

    /// <summary>Guest sign-in, then enter the game on the chosen server, until the town shows.</summary>
    public TownMainUIPanel2 EnterTown()
    {
        Click("LoginPanel.OnGuestLogin");
        Click("LoginPanel.OnEnterGameBtnClick");
        Assert.True(Host.WaitUntil(() => Application.loadedLevelName == Const.TOWNLEVEL && Shown<TownMainUIPanel2>() != null
            && !string.IsNullOrEmpty(Label("LbName"))), "the town does not show");
        return Shown<TownMainUIPanel2>();
    }

    public void Click(string name)
    {
        Assert.True(Host.Click(name), name + " is not shown");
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
