// Stand-in of the Barebones MasterServer package: Barebones.MasterServer.BmArgs (the command line of a game server the
// master server started). Not the package.
using System;

namespace Barebones.MasterServer
{
    public class BmArgs
    {
        // True when this process was started as a room's game server (-bmStartSpawned on the command line).
        public static readonly bool StartSpawned = Array.IndexOf(Environment.GetCommandLineArgs(), "-bmStartSpawned") >= 0;
    }
}
