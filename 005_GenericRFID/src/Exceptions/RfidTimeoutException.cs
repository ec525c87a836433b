using System;

namespace Generic_RFID.Exceptions
{
    /// <summary>
    /// Exception thrown when an rfid unit does not respond in time
    /// </summary>
    internal class RfidTimeoutException : Exception
    {
        /// <summary>
        /// Internal, so callers outside this assembly cannot catch it by type.
        /// </summary>
        public RfidTimeoutException( string message ) : base(message) { }
    }
}
