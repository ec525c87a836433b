namespace Return
{
    /// <summary>
    /// Result of building or parsing one command of the handheld and its modules. Success has
    /// several names, one per helper family (ERR_NONE, R_NO_ERROR, OK, N), that all share one
    /// value, so a caller may compare any helper's result with any of them.
    /// </summary>
    public enum RESULT
    {
        ERR_NONE = 0,
        R_NO_ERROR = ERR_NONE,
        OK = ERR_NONE,
        N = ERR_NONE,

        /// <summary>
        /// The reply is not (yet) the one expected: keep waiting.
        /// </summary>
        ERR_NG = 1,
        ERR_INVALID_ARGS = 2,

        /// <summary>
        /// The device rejected the command as not understood.
        /// </summary>
        ERROR = 3,
        /// <summary>
        /// The device understood the command but does not support the setting.
        /// </summary>
        ENOSUP = 4,
        R_SETT_NOT_SUPPORTED = 5,
        R_CDC_SETT_SUM_NOT_FOUND = 6,

        /// <summary>
        /// Characters that cannot start the reply lead the buffer: drop the first one.
        /// </summary>
        R_CNT_STRING_RECEIVED = 7,
        R_NO_FIRST_NONE_OS_VERSION_BOOT = 8,
    }
}
