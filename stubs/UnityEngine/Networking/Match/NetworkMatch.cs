// Stand-in of the Unity engine: UnityEngine.Networking.Match.NetworkMatch. Unity's matchmaker is a server that is not
// rebuilt: this one keeps each room as a file in the folder flexi_rooms under the system's temp folder, so every process
// of the start on this machine sees it, and answers one frame later. A room is known by the port its server listens
// on; its file goes when that server stops or its process is gone. Not the engine.
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using UnityEngine.Networking.Types;

namespace UnityEngine.Networking.Match
{
    public class NetworkMatch : MonoBehaviour
    {
        public delegate void DataResponseDelegate<T>(bool success, string extendedInfo, T responseData);

        // One file a room, its lines: the owner process, name, max size, current size, password, address, port.
        class Room
        {
            public int pid;
            public MatchInfoSnapshot snapshot;
            public string password, address;
            public int port;
        }

        static readonly string s_Folder = Path.Combine(Path.GetTempPath(), "flexi_rooms");
        static readonly int s_Pid = System.Environment.ProcessId;

        // The match's host listens where this process's NetworkManager does. A dedicated server listens before it
        // lists its room; a host lists first and is its room's first player.
        public Coroutine CreateMatch(string matchName, uint matchSize, bool matchAdvertise, string matchPassword, string publicClientAddress,
            string privateClientAddress, int eloScoreForMatch, int requestDomain, DataResponseDelegate<MatchInfo> callback)
        {
            NetworkManager manager = NetworkManager.singleton;
            Room room = new Room
            {
                pid = s_Pid,
                snapshot = new MatchInfoSnapshot { name = matchName, maxSize = (int)matchSize, currentSize = NetworkServer.active ? 0 : 1, isPrivate = !string.IsNullOrEmpty(matchPassword) },
                address = manager.networkAddress,
                port = manager.networkPort,
                password = matchPassword ?? ""
            };
            room.snapshot.networkId = (NetworkID)room.port;
            Save(room);
            return StartCoroutine(Answer(() => callback(true, "", InfoOf(room))));
        }

        public Coroutine ListMatches(int startPageNumber, int resultPageSize, string matchNameFilter, bool filterOutPrivateMatchesFromResults,
            int eloScoreTarget, int requestDomain, DataResponseDelegate<List<MatchInfoSnapshot>> callback)
        {
            List<MatchInfoSnapshot> found = new List<MatchInfoSnapshot>();
            foreach (Room room in Rooms())
            {
                if (!string.IsNullOrEmpty(matchNameFilter) && !room.snapshot.name.Contains(matchNameFilter)) continue;
                if (filterOutPrivateMatchesFromResults && room.snapshot.isPrivate) continue;
                found.Add(room.snapshot);
            }
            int skip = System.Math.Max(0, startPageNumber) * resultPageSize;
            List<MatchInfoSnapshot> page = found.GetRange(System.Math.Min(skip, found.Count), System.Math.Max(0, System.Math.Min(resultPageSize, found.Count - skip)));
            return StartCoroutine(Answer(() => callback(true, "", page)));
        }

        public Coroutine JoinMatch(NetworkID netId, string matchPassword, string publicClientAddress, string privateClientAddress,
            int eloScoreForClient, int requestDomain, DataResponseDelegate<MatchInfo> callback)
        {
            Room room = Find(netId);
            if (room == null) return StartCoroutine(Answer(() => callback(false, "Match not found", null)));
            if (room.password != (matchPassword ?? "")) return StartCoroutine(Answer(() => callback(false, "Wrong password", null)));
            if (room.snapshot.currentSize >= room.snapshot.maxSize) return StartCoroutine(Answer(() => callback(false, "Match is full", null)));
            room.snapshot.currentSize++;
            Save(room);
            return StartCoroutine(Answer(() => callback(true, "", InfoOf(room))));
        }

        static IEnumerator Answer(System.Action answer)
        {
            yield return null;
            answer();
        }

        static string FileOf(NetworkID netId)
        {
            return Path.Combine(s_Folder, (ulong)netId + ".room");
        }

        static void Save(Room room)
        {
            Directory.CreateDirectory(s_Folder);
            MatchInfoSnapshot s = room.snapshot;
            File.WriteAllLines(FileOf(s.networkId), new[] { room.pid.ToString(), s.name, s.maxSize.ToString(), s.currentSize.ToString(), room.password, room.address, room.port.ToString() });
        }

        // The rooms whose process still runs (a file left by an ended process is removed).
        static List<Room> Rooms()
        {
            List<Room> rooms = new List<Room>();
            if (!Directory.Exists(s_Folder)) return rooms;
            foreach (string file in Directory.GetFiles(s_Folder, "*.room"))
            {
                string[] l;
                try { l = File.ReadAllLines(file); }
                catch (IOException) { continue; }
                if (l.Length < 7) continue;
                Room room = new Room { pid = int.Parse(l[0]), password = l[4], address = l[5], port = int.Parse(l[6]) };
                room.snapshot = new MatchInfoSnapshot { networkId = (NetworkID)room.port, name = l[1], maxSize = int.Parse(l[2]), currentSize = int.Parse(l[3]), isPrivate = l[4] != "" };
                if (Running(room.pid)) rooms.Add(room);
                else File.Delete(file);
            }
            return rooms;
        }

        static bool Running(int pid)
        {
            try { return !Process.GetProcessById(pid).HasExited; }
            catch (System.ArgumentException) { return false; }
        }

        static Room Find(NetworkID netId)
        {
            return Rooms().Find(r => r.snapshot.networkId == netId);
        }

        static MatchInfo InfoOf(Room room)
        {
            return new MatchInfo { address = room.address, port = room.port, networkId = room.snapshot.networkId };
        }

        // The host stopped: its match goes.
        internal static void RemoveRoom(NetworkID netId)
        {
            Room room = Find(netId);
            if (room != null && room.pid == s_Pid) File.Delete(FileOf(netId));
        }

        // A joined client left.
        internal static void LeaveRoom(NetworkID netId)
        {
            Room room = Find(netId);
            if (room != null && room.snapshot.currentSize > 0)
            {
                room.snapshot.currentSize--;
                Save(room);
            }
        }

        // This process's rooms go (Host.Reset).
        internal static void ClearRooms()
        {
            foreach (Room room in Rooms()) if (room.pid == s_Pid) File.Delete(FileOf(room.snapshot.networkId));
        }
    }
}
