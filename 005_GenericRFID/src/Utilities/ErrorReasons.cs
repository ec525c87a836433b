/*
 * Three error reasons numbered 0 to 2, such as low battery.
 */
namespace Generic_RFID.Utilities
{
    public enum ErrorReasons
    {
        NoOrLowBattery = 0,
        ButtonPressed = 1,
        ReaderIsNotReady = 2
    }
}
