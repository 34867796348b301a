using System;

namespace LibNbt.Exceptions
{
    /// <summary>
    /// Thrown when a NBT query is unable to locate the tag that it is
    /// trying to select due to an invalid query path
    /// </summary>
    public class NbtQueryException : Exception
    {
        /// <summary>
        /// Carries only a message; no inner exception or query path is kept.
        /// </summary>
        public NbtQueryException(string message) : base(message)
        {
        }
    }
}
