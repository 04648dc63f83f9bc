// Stand-in for the game's server: command-line entry (dotnet run --project stubs/GameServer -- <port> [replies dir]).
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 8686;
            if (args.Length > 0 && !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: GameServer [port] [replies dir]");
                return 2;
            }
            var server = Server.Start(port, args.Length > 1 ? args[1] : null);
            Console.WriteLine("GameServer on http://127.0.0.1:" + port + "/ (chat socket " + (port + 1) + "), replies: " + server.RepliesDir);
            var quit = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; quit.Set(); };
            AppDomain.CurrentDomain.ProcessExit += (s, e) => quit.Set();
            quit.WaitOne();
            server.Stop();
            return 0;
        }
    }
}
