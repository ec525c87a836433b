/*
 * Byte-sized states of a software trigger, from ToBeSent up to the Finished codes.
 */
namespace Generic_RFID.Utilities
{
    enum SoftwareTriggerStates
    {
        ToBeSent = 0x00,
        Sent = 0x10,
        Denied = 0x20,
        Confirmed = 0x30,
        Finished = 0xF0,
        FinishedNotFound = 0xFE,
        FinishedWithId = 0xFF
    }
}
