// Stand-in of the Unity engine: UnityEngine.Networking.Match.NetworkMatch. Unity's matchmaker is a server that is not
// rebuilt: this one keeps the matches created in this process and answers with them, one frame later. Not the engine.
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking.Types;

namespace UnityEngine.Networking.Match
{
    public class NetworkMatch : MonoBehaviour
    {
        public delegate void DataResponseDelegate<T>(bool success, string extendedInfo, T responseData);

        class Room
        {
            public MatchInfoSnapshot snapshot;
            public string address;
            public int port;
            public string password;
        }

        static readonly List<Room> s_Rooms = new List<Room>();
        static ulong s_NextId = 1;

        // The match's host listens where this process's NetworkManager does.
        public Coroutine CreateMatch(string matchName, uint matchSize, bool matchAdvertise, string matchPassword, string publicClientAddress,
            string privateClientAddress, int eloScoreForMatch, int requestDomain, DataResponseDelegate<MatchInfo> callback)
        {
            NetworkManager manager = NetworkManager.singleton;
            Room room = new Room
            {
                snapshot = new MatchInfoSnapshot { networkId = (NetworkID)s_NextId++, name = matchName, maxSize = (int)matchSize, currentSize = 1, isPrivate = !string.IsNullOrEmpty(matchPassword) },
                address = manager != null ? manager.networkAddress : "127.0.0.1",
                port = manager != null ? manager.networkPort : 7777,
                password = matchPassword ?? ""
            };
            s_Rooms.Add(room);
            return StartCoroutine(Answer(() => callback(true, "", InfoOf(room))));
        }

        public Coroutine ListMatches(int startPageNumber, int resultPageSize, string matchNameFilter, bool filterOutPrivateMatchesFromResults,
            int eloScoreTarget, int requestDomain, DataResponseDelegate<List<MatchInfoSnapshot>> callback)
        {
            List<MatchInfoSnapshot> found = new List<MatchInfoSnapshot>();
            foreach (Room room in s_Rooms)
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
            return StartCoroutine(Answer(() => callback(true, "", InfoOf(room))));
        }

        static IEnumerator Answer(System.Action answer)
        {
            yield return null;
            answer();
        }

        static Room Find(NetworkID netId)
        {
            foreach (Room room in s_Rooms) if (room.snapshot.networkId == netId) return room;
            return null;
        }

        static MatchInfo InfoOf(Room room)
        {
            return new MatchInfo { address = room.address, port = room.port, networkId = room.snapshot.networkId };
        }

        // The host stopped: its match goes.
        internal static void RemoveRoom(NetworkID netId)
        {
            Room room = Find(netId);
            if (room != null) s_Rooms.Remove(room);
        }

        // A joined client left.
        internal static void LeaveRoom(NetworkID netId)
        {
            Room room = Find(netId);
            if (room != null && room.snapshot.currentSize > 0) room.snapshot.currentSize--;
        }

        internal static void ClearRooms() { s_Rooms.Clear(); }
    }
}
