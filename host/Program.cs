// The start: runs the server stand-in (unless GAME_SERVER_URL names one) and the game, then reads the
// player's commands from standard input.
using System;
using System.Net;
using System.Net.Sockets;

public static class Program
{
    public static int Main(string[] args)
    {
        GameServer.Server server = null;
        if (Environment.GetEnvironmentVariable("GAME_SERVER_URL") == null)
        {
            int port = FreePort();
            server = GameServer.Server.Start(port);
            NetworkManager.ServerUrl = "http://127.0.0.1:" + port + "/";
        }
        var host = new GameHost();
        host.Boot();
        host.Frames(120);
        string line;
        while ((line = Console.ReadLine()) != null && host.Command(line))
        {
        }
        if (server != null)
        {
            server.Stop();
        }
        return 0;
    }

    /// <summary>A free port whose next one (the chat socket) is free too.</summary>
    public static int FreePort()
    {
        while (true)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            try
            {
                var next = new TcpListener(IPAddress.Loopback, port + 1);
                next.Start();
                next.Stop();
                return port;
            }
            catch (SocketException)
            {
            }
        }
    }
}
