/*
 * A FormatException for tag IDs, so handlers of FormatException also catch it.
 */
using System;

namespace Reader_CN_Processor.Exceptions {
    class TagIDFormatException : FormatException {
        public TagIDFormatException() : base() { }

        public TagIDFormatException(string message) : base(message) { }
    }
}
