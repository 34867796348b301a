using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace Flexi.Tests
{
    public class Rules_DedicatedServer : GameTest
    {
        // hf_dedicated_server reads its options in any order, each value right after its option (-nog has none; it
        // stands last, as the start takes every other dash word for an option with a value):
        // the server listens on -port, is named -name, takes -maxp players (one here: a second is refused) and
        // plays map -mapi (2 is base_ROCK) with rule -rule (3, team deathmatch: a PvP round that first waits).
        [Fact]
        public void DedicatedServer_EveryOptionReachesTheServer()
        {
            int port = FreePort();
            ConcurrentQueue<string> log = new ConcurrentQueue<string>();
            using (Process server = StartServer(log, "menu_dedicated_server", "--frames", "100000",
                "-port", port.ToString(), "-passwd", "pw", "-name", "Alpha", "-mrot", "False", "-maxp", "1", "-mapi", "2", "-rule", "3", "-nog"))
            {
                try
                {
                    Assert.True(WaitFor(() => log.Contains("start_pvp_waiting / ready_time 10"), 30000), "no PvP round waiting");
                    Assert.Contains("Starting dedicated server Alpha on port " + port, log);
                    Assert.Contains("NetworkServer listens on 127.0.0.1:" + port, log);
                    Assert.Contains("base_ROCK.fm", log);

                    using (TcpClient first = new TcpClient())
                    using (TcpClient second = new TcpClient())
                    {
                        first.Connect(IPAddress.Loopback, port);
                        Assert.True(WaitFor(() => log.Contains("OnServerConnect"), 30000), "the first player was not taken");
                        second.Connect(IPAddress.Loopback, port);
                        Assert.True(WaitFor(() => log.Contains("NetworkServer: connection refused, 1 of 1 connections in use"), 30000), "the second player was not refused");
                    }
                }
                finally
                {
                    if (!server.HasExited) server.Kill(true);
                }
            }
        }
    }
}
