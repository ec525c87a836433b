/*
 * Raised when a custom name file's headers or records break the file rules.
 */
using System;

namespace Reader_CN_Processor.Exceptions {
    public class CustomNameFileInvalidException : Exception {
        public CustomNameFileInvalidException() { }

        public CustomNameFileInvalidException(String message) : base(message) { }
    }
}
