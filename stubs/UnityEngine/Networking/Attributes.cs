// Stand-in of the Unity engine: UNet's attributes. There is no weaver: NetworkBehaviour reads them by reflection (a
// [SyncVar] is synced by comparing, a [Command]/[ClientRpc]/[TargetRpc] method hands off with its first line). Not the engine.
using System;

namespace UnityEngine.Networking
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SyncVarAttribute : Attribute
    {
        public string hook;
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class CommandAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Method)]
    public class ClientRpcAttribute : Attribute
    {
        public int channel = Channels.DefaultReliable;
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class TargetRpcAttribute : Attribute { }
}
