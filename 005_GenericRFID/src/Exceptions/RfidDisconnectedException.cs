using System;

namespace Generic_RFID.Exceptions
{
    /// <summary>
    /// Exception thrown when being disconnected from an rfid unit
    /// </summary>
    internal class RfidDisconnectedException : Exception
    {
        /// <summary>
        /// Internal, so callers outside this assembly cannot catch it by type.
        /// </summary>
        public RfidDisconnectedException( string message ) : base(message) { }
    }
}
