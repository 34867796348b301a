// Written for this project in place of the missing part of the Unity Thread Helper: the base of Channel.
namespace UnityThreading
{
    /// <summary>
    /// Only declared as the base of Channel (Extensions.cs); nothing in the game sends or receives
    /// through a channel.
    /// </summary>
    public class Channel<T>
    {
    }
}
