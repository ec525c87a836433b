/*
 * Signals that a record's tag ID is already present when adding it.
 */
using System;

namespace CN_Processor.Exceptions {
    class DuplicateTagException : Exception {
        public DuplicateTagException(String message) : base(message) { }
    }
}
