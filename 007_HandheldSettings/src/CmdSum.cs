/*
 * Keeps a copy of the handheld's settings, builds the command strings that read and write them,
 * and parses the text the handheld sends back. A caller sends a Cmd... string and passes the
 * received text to the matching ...Result method; ERR_NG means no whole reply has arrived yet, so
 * the same text plus later bytes can be passed again. A parsed read fills the fields and sets the
 * matching ...Known flag. Config C and expansion J each keep an edited array and a reported copy,
 * so ConfigcNewSett and ExpansionNewSett tell whether edits still need writing. Prefix and suffix
 * are stored as key lists and converted to and from editable text through AsciiHid.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Return;

namespace HandheldSettings
{
    /// <summary>
    /// The handheld's settings and the commands that read and write them over its USB (CDC) port.
    /// A command is its letters, an argument and strEnd; a reply starts with the same letters and
    /// ends with strEnd. Reads: V firmware, W codesum version, C config (28 hex digits, the layout
    /// the 57x readers use), R transponder types the firmware reads, F factory options, J
    /// expansion settings, Tp/Ts HID prefix/suffix. Writes (c, j, tp, ts) are answered with "OK",
    /// or "NO" for a setting the handheld does not support.
    /// </summary>
    class CmdSum
    {
        /// <summary>
        /// Turns each prefix or suffix character into a modifier and key pair and back; it holds
        /// only constants, so one instance serves every call.
        /// </summary>
        AsciiHid m_AsciiHid = new AsciiHid();

        /// <summary>
        /// Codesum versions whose config layout this class knows.
        /// </summary>
        string[] m_supportedCodeSumVersions = new string[]
            {
                "2.10",
                "2.11"
            };

        // Config bytes (two hex digits each, after the letter C).
        const int C_GENERAL = 0;        // bit 6 custom names, as the 57x readers report it
        /// <summary>
        /// Each constant is a byte index into m_ConfigC, so that byte's hex digits start at twice
        /// the index in the C argument; C_LENGTH of 14 bytes is the 28 digits FromHex requires.
        /// </summary>
        const int C_GENERAL2 = 1;
        const int C_READLIST = 2;       // two bytes, one bit per transponder type
        const int C_ISO_DISPLAY = 4;
        const int C_SERIAL2 = 5;        // bit 2 set: no checksum, as the 57x readers report it
        const int C_SAVE = 6;
        const int C_SERIAL_PLUS = 7;    // bit 5 set: no tag type, as the 57x readers report it
        const int C_SHUTDOWN = 8;       // tenths of a minute
        const int C_SHUTDOWN_COMM = 9;  // units of 5 s
        const int C_SAVED_CODES = 10;   // two bytes, codes in memory (read only)
        const int C_LENGTH = 14;

        // Read list bits (C_READLIST, and the R reply).
        public const int RL_ISO_FDXB = 0x0001;
        /// <summary>
        /// Read-list bits are masks into a 16-bit value whose low byte is at C_READLIST;
        /// RL_TROVAN_UNIQUE and RL_TROVAN_FLEX are the only bits in the high byte.
        /// </summary>
        public const int RL_HDX_RO = 0x0002;
        public const int RL_HDX_RW = 0x0004;
        public const int RL_ASK64B = 0x0008;
        public const int RL_PSK1 = 0x0010;
        public const int RL_PSK2 = 0x0020;
        public const int RL_AVID_ENC = 0x0040;
        public const int RL_FECAVA = 0x0080;
        public const int RL_TROVAN_UNIQUE = 0x0100;
        public const int RL_TROVAN_FLEX = 0x0200;

        /// <summary>
        /// The config being edited: the Bool and Config properties change it in place,
        /// CmdSetSettingsC sends it, and each parsed C reply replaces it with a new array.
        /// </summary>
        byte[] m_ConfigC = new byte[C_LENGTH];
        /// <summary>
        /// What the handheld last reported or accepted; it is only ever assigned a clone, so edits
        /// to m_ConfigC never reach it.
        /// </summary>
        byte[] m_ConfigCReported = new byte[C_LENGTH];
        // Expansion: module class (0 none, 1 Bluetooth classic, 2 BLE) and the use flags.
        byte[] m_ConfigJ = new byte[2];
        /// <summary>
        /// Plays the same role for the J bytes; a parsed J reply or an OK to j updates it.
        /// </summary>
        byte[] m_ConfigJReported = new byte[2];

        string strFirmwareVersion = "";
        string strCodeSumVersion = "";
        /// <summary>
        /// Types the firmware can read, from the R reply; it stays zero until that reply parses, so
        /// ReadlistSupported returns false for every type before then.
        /// </summary>
        int intReadlistSupported;
        /// <summary>
        /// The two bytes of the F reply: option bits, then memory in 256-kbit steps.
        /// </summary>
        int intFactory;
        int intFactoryMemory;
        /// <summary>
        /// Prefix and suffix are held as the key list itself ("MM,KK,..."), not as text, and
        /// CmdSetUsbPrefix and CmdSetUsbSuffix send them unchanged.
        /// </summary>
        string strUsbPrefixSett = "";
        string strUsbSuffixSett = "";

        /// <summary>
        /// ConfigCknown, ReadlistKnown, FactorySettKnown and ExpansionSettKnown only ever become
        /// true, when their reply parses; FirmwareVersionKnown and CodeSumVersionKnown are set
        /// again on each reply and turn false for an empty argument.
        /// </summary>
        public bool FirmwareVersionKnown { get; private set; }
        public bool CodeSumVersionKnown { get; private set; }
        public bool ConfigCknown { get; private set; }
        public bool ReadlistKnown { get; private set; }
        public bool FactorySettKnown { get; private set; }
        public bool ExpansionSettKnown { get; private set; }

        public string FirmwareVersion { get { return strFirmwareVersion; } }
        public string StrCodeSumVersion { get { return strCodeSumVersion; } }
        /// <summary>
        /// An exact string match, so "2.1" or "2.10 " does not count as supported.
        /// </summary>
        public bool CodeSumVersionSupported { get { return m_supportedCodeSumVersions.Contains(strCodeSumVersion); } }

        /// <summary>
        /// Every command and reply ends with a carriage return; ReplyArgument looks for it to tell
        /// a whole reply from a partial one.
        /// </summary>
        public string strEnd { get { return "\r"; } }
        public string strOk { get { return "OK"; } }
        public string strNotOk { get { return "NO"; } }

        #region Settings
        /// <summary>
        /// True only when every bit of the mask is set, so a mask of several bits needs all of
        /// them.
        /// </summary>
        bool GetBit(byte[] config, int index, int mask) { return (config[index] & mask) == mask; }

        /// <summary>
        /// Sets or clears the mask bits of one byte and leaves the others alone. A mask of 0 leaves
        /// the byte unchanged either way: it ORs 0, or ANDs ~0, which the byte cast makes 0xFF.
        /// </summary>
        void SetBit(byte[] config, int index, int mask, bool value)
        {
            if (value) config[index] |= (byte)mask;
            else config[index] &= (byte)~mask;
        }

        int ReadlistBits
        {
            // Low byte first: bytes 0x01 then 0x02 give 0x0201, which is RL_ISO_FDXB plus
            // RL_TROVAN_FLEX.
            get { return m_ConfigC[C_READLIST] | (m_ConfigC[C_READLIST + 1] << 8); }
        }

        bool GetReadlist(int type) { return (ReadlistBits & type) == type; }

        /// <summary>
        /// Splits the 16-bit mask over the two bytes. For a type held in one byte only, the call
        /// for the other byte gets mask 0 and changes nothing; RL_TROVAN_FLEX (0x0200) sets bit
        /// 0x02 of the second byte.
        /// </summary>
        void SetReadlist(int type, bool value)
        {
            SetBit(m_ConfigC, C_READLIST, type & 0xFF, value);
            SetBit(m_ConfigC, C_READLIST + 1, type >> 8, value);
        }

        /// <summary>
        /// Whether the handheld's firmware reads a transponder type (RL_... bit).
        /// </summary>
        public bool ReadlistSupported(int type) { return (intReadlistSupported & type) == type; }

        /// <summary>
        /// Each property reads or writes one bit of the edited read list in m_ConfigC;
        /// ReadlistSupported answers separately whether the firmware can read that type at all.
        /// </summary>
        public bool BoolConfigReadIsoFdxb { get { return GetReadlist(RL_ISO_FDXB); } set { SetReadlist(RL_ISO_FDXB, value); } }
        public bool BoolConfigReadHdxRO { get { return GetReadlist(RL_HDX_RO); } set { SetReadlist(RL_HDX_RO, value); } }
        public bool BoolConfigReadHdxRW { get { return GetReadlist(RL_HDX_RW); } set { SetReadlist(RL_HDX_RW, value); } }
        public bool BoolConfigReadAsk64b { get { return GetReadlist(RL_ASK64B); } set { SetReadlist(RL_ASK64B, value); } }
        public bool BoolConfigReadPsk1 { get { return GetReadlist(RL_PSK1); } set { SetReadlist(RL_PSK1, value); } }
        public bool BoolConfigReadPsk2 { get { return GetReadlist(RL_PSK2); } set { SetReadlist(RL_PSK2, value); } }
        public bool BoolConfigReadAvidEnc { get { return GetReadlist(RL_AVID_ENC); } set { SetReadlist(RL_AVID_ENC, value); } }
        public bool BoolConfigReadFecava { get { return GetReadlist(RL_FECAVA); } set { SetReadlist(RL_FECAVA, value); } }
        public bool BoolConfigReadTrovanUnique { get { return GetReadlist(RL_TROVAN_UNIQUE); } set { SetReadlist(RL_TROVAN_UNIQUE, value); } }
        public bool BoolConfigReadTrovanFlex { get { return GetReadlist(RL_TROVAN_FLEX); } set { SetReadlist(RL_TROVAN_FLEX, value); } }
        /// <summary>
        /// How ISO codes are shown: 0 decimal, 1 country, 2 hexadecimal.
        /// </summary>
        public int ConfigIsoDisplayMode { get { return m_ConfigC[C_ISO_DISPLAY]; } set { m_ConfigC[C_ISO_DISPLAY] = (byte)value; } }

        /// <summary>
        /// Each flag is one bit of byte C_GENERAL or C_GENERAL2 in the edited config; changing one
        /// makes ConfigcNewSett true until the handheld reports or accepts the new config.
        /// </summary>
        public bool BoolConfigUseBuzzer { get { return GetBit(m_ConfigC, C_GENERAL, 0x01); } set { SetBit(m_ConfigC, C_GENERAL, 0x01, value); } }
        public bool BoolConfigUseBacklight { get { return GetBit(m_ConfigC, C_GENERAL, 0x02); } set { SetBit(m_ConfigC, C_GENERAL, 0x02, value); } }
        public bool BoolConfigShowLastCode { get { return GetBit(m_ConfigC, C_GENERAL, 0x04); } set { SetBit(m_ConfigC, C_GENERAL, 0x04, value); } }
        public bool BoolConfigReadOnlyNewId { get { return GetBit(m_ConfigC, C_GENERAL, 0x08); } set { SetBit(m_ConfigC, C_GENERAL, 0x08, value); } }
        public bool BoolConfigFlashLcdAfterRead { get { return GetBit(m_ConfigC, C_GENERAL, 0x10); } set { SetBit(m_ConfigC, C_GENERAL, 0x10, value); } }
        public bool BoolConfigLockList { get { return GetBit(m_ConfigC, C_GENERAL, 0x20); } set { SetBit(m_ConfigC, C_GENERAL, 0x20, value); } }
        public bool BoolConfigUseCustomNames { get { return GetBit(m_ConfigC, C_GENERAL, 0x40); } set { SetBit(m_ConfigC, C_GENERAL, 0x40, value); } }
        public bool BoolConfigDeleteLastCode { get { return GetBit(m_ConfigC, C_GENERAL, 0x80); } set { SetBit(m_ConfigC, C_GENERAL, 0x80, value); } }
        public bool BoolConfigVibAfterRead { get { return GetBit(m_ConfigC, C_GENERAL2, 0x01); } set { SetBit(m_ConfigC, C_GENERAL2, 0x01, value); } }
        public bool BoolConfigSendCustomNames { get { return GetBit(m_ConfigC, C_GENERAL2, 0x02); } set { SetBit(m_ConfigC, C_GENERAL2, 0x02, value); } }
        public bool BoolConfigBuzzerCustomNames { get { return GetBit(m_ConfigC, C_GENERAL2, 0x04); } set { SetBit(m_ConfigC, C_GENERAL2, 0x04, value); } }
        public bool BoolConfigVibCustomNames { get { return GetBit(m_ConfigC, C_GENERAL2, 0x08); } set { SetBit(m_ConfigC, C_GENERAL2, 0x08, value); } }
        /// <summary>
        /// Shut-down time in tenths of a minute (1 to 250).
        /// </summary>
        public int ConfigShutdTime { get { return m_ConfigC[C_SHUTDOWN]; } set { m_ConfigC[C_SHUTDOWN] = (byte)value; } }

        public bool BoolConfigSaveCodes { get { return GetBit(m_ConfigC, C_SAVE, 0x01); } set { SetBit(m_ConfigC, C_SAVE, 0x01, value); } }
        public bool BoolConfigSaveDateTime { get { return GetBit(m_ConfigC, C_SAVE, 0x02); } set { SetBit(m_ConfigC, C_SAVE, 0x02, value); } }
        /// <summary>
        /// The saved-code count is high byte first, unlike the read list: bytes 0x01 and 0x2C give
        /// 300. It has no setter, so the c command sends back the value last read.
        /// </summary>
        public int ConfigSavedCodes { get { return (m_ConfigC[C_SAVED_CODES] << 8) | m_ConfigC[C_SAVED_CODES + 1]; } }

        public bool BoolConfigSendCodeCDC { get { return GetBit(m_ConfigC, C_SERIAL2, 0x01); } set { SetBit(m_ConfigC, C_SERIAL2, 0x01, value); } }
        public bool BoolConfigSendCodeHidUsb { get { return GetBit(m_ConfigC, C_SERIAL2, 0x02); } set { SetBit(m_ConfigC, C_SERIAL2, 0x02, value); } }
        public bool BoolConfigDontSendChecksum { get { return GetBit(m_ConfigC, C_SERIAL2, 0x04); } set { SetBit(m_ConfigC, C_SERIAL2, 0x04, value); } }
        public bool BoolConfigSendCodeExp { get { return GetBit(m_ConfigC, C_SERIAL2, 0x08); } set { SetBit(m_ConfigC, C_SERIAL2, 0x08, value); } }
        public bool BoolConfigShutdAfterComm { get { return GetBit(m_ConfigC, C_SERIAL_PLUS, 0x01); } set { SetBit(m_ConfigC, C_SERIAL_PLUS, 0x01, value); } }
        public bool BoolConfigDontSendTagType { get { return GetBit(m_ConfigC, C_SERIAL_PLUS, 0x20); } set { SetBit(m_ConfigC, C_SERIAL_PLUS, 0x20, value); } }
        /// <summary>
        /// Shut-down time after communication in units of 5 s.
        /// </summary>
        public int ConfigShutdTAfterComm { get { return m_ConfigC[C_SHUTDOWN_COMM]; } set { m_ConfigC[C_SHUTDOWN_COMM] = (byte)value; } }

        /// <summary>
        /// True while a config setting differs from what the handheld last reported.
        /// </summary>
        public bool ConfigcNewSett { get { return !m_ConfigC.SequenceEqual(m_ConfigCReported); } }

        /// <summary>
        /// The module class is the first J byte and has no setter; the use flags that follow are
        /// bits of the second byte.
        /// </summary>
        public int ConfigExpClass { get { return m_ConfigJ[0]; } }
        public bool BoolConfigExpUseIt { get { return GetBit(m_ConfigJ, 1, 0x01); } set { SetBit(m_ConfigJ, 1, 0x01, value); } }
        public bool BoolConfigExpKeepConnected { get { return GetBit(m_ConfigJ, 1, 0x02); } set { SetBit(m_ConfigJ, 1, 0x02, value); } }
        public bool BoolConfigExpAlwaysConnected { get { return GetBit(m_ConfigJ, 1, 0x04); } set { SetBit(m_ConfigJ, 1, 0x04, value); } }
        public bool BoolConfigExpDisconAfterRead { get { return GetBit(m_ConfigJ, 1, 0x08); } set { SetBit(m_ConfigJ, 1, 0x08, value); } }

        /// <summary>
        /// Compares the edited and reported J bytes the same way ConfigcNewSett compares the
        /// config.
        /// </summary>
        public bool ExpansionNewSett { get { return !m_ConfigJ.SequenceEqual(m_ConfigJReported); } }

        /// <summary>
        /// Factory options are read-only bits of the first F byte and stay false until an F reply
        /// parses.
        /// </summary>
        public bool BoolConfigFacHidUsb { get { return (intFactory & 0x01) == 0x01; } }
        public bool BoolConfigFacBtPrinter { get { return (intFactory & 0x02) == 0x02; } }
        public bool BoolConfigFacVibration { get { return (intFactory & 0x04) == 0x04; } }
        /// <summary>
        /// Code memory in kbit (256, 512 or 1024).
        /// </summary>
        public int ConfigFacMemorySize { get { return intFactoryMemory * 256; } }
        #endregion

        #region Commands
        /// <summary>
        /// Read commands are fixed strings: their letters followed by strEnd, with no argument.
        /// </summary>
        public string CmdGetVersion { get { return "V" + strEnd; } }
        public string CmdGetCodeSumVersion { get { return "W" + strEnd; } }
        public string CmdGetSettingsC { get { return "C" + strEnd; } }
        public string CmdGetReadlist { get { return "R" + strEnd; } }
        public string CmdGetFactory { get { return "F" + strEnd; } }
        public string CmdGetSettingsJ { get { return "J" + strEnd; } }
        public string CmdGetUsbPrefix { get { return "Tp" + strEnd; } }
        public string CmdGetUsbSuffix { get { return "Ts" + strEnd; } }

        /// <summary>
        /// Write commands carry the current edited state: c with 28 upper-case hex digits of
        /// m_ConfigC, j with 4 of m_ConfigJ, tp and ts with the stored key list. Building them
        /// changes nothing; the reported copies change only when the matching Result method sees
        /// OK.
        /// </summary>
        public string CmdSetSettingsC { get { return "c" + ToHex(m_ConfigC) + strEnd; } }
        public string CmdSetSettingsJ { get { return "j" + ToHex(m_ConfigJ) + strEnd; } }
        public string CmdSetUsbPrefix { get { return "tp" + strUsbPrefixSett + strEnd; } }
        public string CmdSetUsbSuffix { get { return "ts" + strUsbSuffixSett + strEnd; } }

        /// <summary>
        /// Writes two upper-case hex digits per byte, in array order: {0x0A, 0xFF} gives "0AFF".
        /// </summary>
        static string ToHex(byte[] data)
        {
            StringBuilder SB_Hex = new StringBuilder();
            foreach (byte b in data)
            {
                SB_Hex.Append(b.ToString("X2"));
            }
            return SB_Hex.ToString();
        }

        /// <summary>
        /// Returns null unless hex has exactly two digits per byte and every pair parses. With
        /// length 2, "0AFF" gives {0x0A, 0xFF}, while "0AF" and "0AGG" both give null.
        /// </summary>
        static byte[] FromHex(string hex, int length)
        {
            byte[] data = null;
            if (hex.Length == 2 * length)
            {
                data = new byte[length];
                for (int i = 0; i < length; i++)
                {
                    if (!byte.TryParse(hex.Substring(2 * i, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out data[i]))
                    {
                        return null;
                    }
                }
            }
            return data;
        }
        #endregion

        #region Replies
        /// <summary>
        /// Finds the reply to strCmd in the received text: its argument without letters and end,
        /// or null while no whole reply has arrived.
        /// </summary>
        string ReplyArgument(string strReceived, string strCmd)
        {
            string strArg = null;
            // An ordinal search finds the first occurrence of the letters, and the end is searched
            // for only from there, so a reply whose carriage return has not yet arrived gives
            // null.
            int nStart = strReceived.IndexOf(strCmd, StringComparison.Ordinal);
            if (nStart >= 0)
            {
                int nEnd = strReceived.IndexOf(strEnd, nStart, StringComparison.Ordinal);
                if (nEnd >= 0)
                {
                    // Example: "TpFF,28\r" with "Tp" has its letters at 0 and its end at 7, so the
                    // argument is the 5 characters "FF,28".
                    strArg = strReceived.Substring(nStart + strCmd.Length, nEnd - nStart - strCmd.Length);
                }
            }
            return strArg;
        }

        /// <summary>
        /// Reply to a read: R_NO_ERROR once parsed, ERR_NG while incomplete,
        /// R_NO_FIRST_NONE_OS_VERSION_BOOT while other characters lead the buffer, ERROR for an
        /// argument that does not parse.
        /// </summary>
        RESULT ReadResult(string strReceived, string strCmd, Func<string, bool> parse)
        {
            RESULT RetVal = RESULT.ERR_NG;
            // Only the first character is compared, so for "Tp" only 'T' is checked. Received text
            // that starts "X" gives R_NO_FIRST_NONE_OS_VERSION_BOOT at once, while an empty buffer
            // skips this check and stays ERR_NG.
            if (strReceived.Length > 0 && strReceived[0] != strCmd[0])
            {
                RetVal = RESULT.R_NO_FIRST_NONE_OS_VERSION_BOOT;
            }
            else
            {
                string strArg = ReplyArgument(strReceived, strCmd);
                if (strArg != null)
                {
                    // The parse delegate stores whatever it accepts; when it returns false, a
                    // whole reply becomes ERROR instead of a wait.
                    RetVal = parse(strArg) ? RESULT.R_NO_ERROR : RESULT.ERROR;
                }
            }
            return RetVal;
        }

        public RESULT CmdGetVersionResult(string strReceived)
        {
            return ReadResult(strReceived, "V", arg =>
            {
                // The 57x readers end the version with "OK".
                strFirmwareVersion = arg.EndsWith(strOk) ? arg.Substring(0, arg.Length - strOk.Length) : arg;
                // An argument that is only "OK", or is empty, leaves the version empty, clears
                // FirmwareVersionKnown and makes the result ERROR.
                FirmwareVersionKnown = strFirmwareVersion.Length > 0;
                return FirmwareVersionKnown;
            });
        }

        public RESULT CmdGetCodeSumVersionResult(string strReceived)
        {
            return ReadResult(strReceived, "W", arg =>
            {
                strCodeSumVersion = arg;
                // Any non-empty text is kept; whether this class knows its layout is decided later
                // by CodeSumVersionSupported.
                CodeSumVersionKnown = arg.Length > 0;
                return CodeSumVersionKnown;
            });
        }

        public RESULT CmdGetSettingsCResult(string strReceived)
        {
            return ReadResult(strReceived, "C", arg =>
            {
                // The argument must be exactly 28 hex digits; otherwise the stored config and the
                // flags keep their old values and the result is ERROR.
                byte[] config = FromHex(arg, C_LENGTH);
                if (config != null)
                {
                    m_ConfigC = config;
                    // The clone keeps the edited and reported arrays separate; if they shared one
                    // array, ConfigcNewSett would stay false after every edit.
                    m_ConfigCReported = (byte[])config.Clone();
                    ConfigCknown = true;
                }
                return config != null;
            });
        }

        public RESULT CmdGetReadlistResult(string strReceived)
        {
            return ReadResult(strReceived, "R", arg =>
            {
                byte[] list = FromHex(arg, 2);
                if (list != null)
                {
                    // Low byte first, the same order as the read list in the config.
                    intReadlistSupported = list[0] | (list[1] << 8);
                    ReadlistKnown = true;
                }
                return list != null;
            });
        }

        public RESULT CmdGetFactoryResult(string strReceived)
        {
            return ReadResult(strReceived, "F", arg =>
            {
                byte[] factory = FromHex(arg, 2);
                if (factory != null)
                {
                    intFactory = factory[0];
                    // Memory is stored in 256-kbit steps, which ConfigFacMemorySize multiplies
                    // out: 2 gives 512.
                    intFactoryMemory = factory[1];
                    FactorySettKnown = true;
                }
                return factory != null;
            });
        }

        public RESULT CmdGetSettingsJResult(string strReceived)
        {
            return ReadResult(strReceived, "J", arg =>
            {
                byte[] expansion = FromHex(arg, 2);
                if (expansion != null)
                {
                    // Replaces both J arrays, the edited one and a separate reported copy, as the
                    // C reply does.
                    m_ConfigJ = expansion;
                    m_ConfigJReported = (byte[])expansion.Clone();
                    ExpansionSettKnown = true;
                }
                return expansion != null;
            });
        }

        public RESULT CmdGetUsbPrefixResult(string strReceived)
        {
            // Any argument is accepted, an empty one included, so the result is R_NO_ERROR as soon
            // as the end arrives.
            return ReadResult(strReceived, "Tp", arg => { strUsbPrefixSett = arg; return true; });
        }

        public RESULT CmdGetUsbSuffixResult(string strReceived)
        {
            return ReadResult(strReceived, "Ts", arg => { strUsbSuffixSett = arg; return true; });
        }

        /// <summary>
        /// Reply to c: R_NO_ERROR (the handheld now holds the sent config), R_SETT_NOT_SUPPORTED
        /// for "NO", R_CDC_SETT_SUM_NOT_FOUND for any other answer, ERR_NG while incomplete, and
        /// R_NO_FIRST_NONE_OS_VERSION_BOOT while other characters lead the buffer.
        /// </summary>
        public RESULT CmdSetSettingsCResult(string strReceived)
        {
            RESULT RetVal = RESULT.ERR_NG;
            // Uses the same first-character check as ReadResult, with the write's lower-case
            // letter.
            if (strReceived.Length > 0 && strReceived[0] != 'c')
            {
                RetVal = RESULT.R_NO_FIRST_NONE_OS_VERSION_BOOT;
            }
            else
            {
                string strArg = ReplyArgument(strReceived, "c");
                // Only an exact "OK" counts as accepted; "OK " or "ok" falls through to
                // R_CDC_SETT_SUM_NOT_FOUND.
                if (strArg == strOk)
                {
                    // The handheld now holds what was sent, so a clone of the sent array becomes
                    // the reported copy and ConfigcNewSett turns false.
                    m_ConfigCReported = (byte[])m_ConfigC.Clone();
                    RetVal = RESULT.R_NO_ERROR;
                }
                else if (strArg == strNotOk)
                {
                    RetVal = RESULT.R_SETT_NOT_SUPPORTED;
                }
                else if (strArg != null)
                {
                    RetVal = RESULT.R_CDC_SETT_SUM_NOT_FOUND;
                }
            }
            return RetVal;
        }

        /// <summary>
        /// Reply to a write other than c: N for "OK", ENOSUP for "NO", ERROR for any other answer
        /// and ERR_NG while incomplete.
        /// </summary>
        RESULT WriteResult(string strReceived, string strCmd)
        {
            RESULT RetVal = RESULT.ERR_NG;
            // Unlike ReadResult and CmdSetSettingsCResult, this makes no first-character check:
            // the search simply skips any text before the letters.
            string strArg = ReplyArgument(strReceived, strCmd);
            if (strArg == strOk)
            {
                RetVal = RESULT.N;
            }
            else if (strArg == strNotOk)
            {
                RetVal = RESULT.ENOSUP;
            }
            else if (strArg != null)
            {
                RetVal = RESULT.ERROR;
            }
            return RetVal;
        }

        public RESULT CmdSetSettingsJResult(string strReceived)
        {
            RESULT RetVal = WriteResult(strReceived, "j");
            if (RetVal == RESULT.N)
            {
                // An accepted j makes the edited J bytes the reported ones, so ExpansionNewSett
                // turns false.
                m_ConfigJReported = (byte[])m_ConfigJ.Clone();
            }
            return RetVal;
        }

        /// <summary>
        /// A tp or ts reply changes no state, because strUsbPrefixSett and strUsbSuffixSett already
        /// hold what was sent.
        /// </summary>
        public RESULT CmdSetUsbPrefixResult(string strReceived) { return WriteResult(strReceived, "tp"); }

        public RESULT CmdSetUsbSuffixResult(string strReceived) { return WriteResult(strReceived, "ts"); }
        #endregion

        #region Prefix_Suffix
        /// <summary>
        /// The stored prefix as editable text ("\n" and "\t" for Enter and Tab).
        /// </summary>
        public string StrUsbPrefixSettAscii { get { return UsbPreSuffixSettHidToAscii(strUsbPrefixSett); } }
        public string StrUsbSuffixSettAscii { get { return UsbPreSuffixSettHidToAscii(strUsbSuffixSett); } }

        public RESULT UsbPrefixSettAsciiToHid(string strAsciiIn)
        {
            string strHid;
            RESULT retVal = UsbPreSuffixSettAsciiToHid(strAsciiIn, out strHid);
            // On an error the stored prefix keeps its old value and only the result code reports
            // the failure.
            if (retVal == RESULT.ERR_NONE)
            {
                strUsbPrefixSett = strHid;
            }
            return retVal;
        }

        public RESULT UsbSuffixSettAsciiToHid(string strAsciiIn)
        {
            string strHid;
            RESULT retVal = UsbPreSuffixSettAsciiToHid(strAsciiIn, out strHid);
            if (retVal == RESULT.ERR_NONE)
            {
                strUsbSuffixSett = strHid;
            }
            return retVal;
        }

        /// <summary>
        /// Text to the key list the handheld stores, "MM,KK" per character (modifier, key) joined
        /// by commas, the list CsBle sends to the BLE module. "\n" (or "\r") and "\t" are Enter
        /// and Tab, "\\" a backslash. A character with no key, or another escape, gives
        /// ERR_INVALID_ARGS and no list.
        /// </summary>
        public RESULT UsbPreSuffixSettAsciiToHid(string strAsciiIn, out string strHid)
        {
            RESULT retVal = RESULT.ERR_NONE;
            StringBuilder SB_Stat = new StringBuilder();
            // nPos moves one character, or two for an escape pair, and the loop stops at the first
            // error.
            int nPos = 0;
            int modKey, hidKey;

            while (nPos < strAsciiIn.Length && retVal == RESULT.ERR_NONE)
            {
                char cAscii = strAsciiIn[nPos];
                // A backslash starts an escape only when a character follows it; a lone backslash
                // at the end is taken as the backslash key.
                if (cAscii == '\\' && nPos + 1 < strAsciiIn.Length)
                {
                    nPos++;
                    switch (strAsciiIn[nPos])
                    {
                        case 'n':
                        case 'r':
                            cAscii = '\n';
                            break;
                        case 't':
                            cAscii = '\t';
                            break;
                        case '\\':
                            break;
                        // For an unknown escape the pair is still encoded below, but the loop then
                        // stops and the list is thrown away.
                        default:
                            retVal = RESULT.ERR_INVALID_ARGS;
                            break;
                    }
                }
                // A backslash, plain or escaped, gets modifier 0xFF rather than the none modifier
                // AsciiToHidModkey would give it; HidToAscii still reads it back as a backslash,
                // because only 0x02 counts as shift.
                modKey = (cAscii == '\\') ? AsciiHid.MOD_CONTROL_KEY : m_AsciiHid.AsciiToHidModkey(cAscii);
                hidKey = m_AsciiHid.AsciiToHidKey(cAscii);
                // Characters outside the US key tables, such as non-ASCII letters, have no key and
                // stop the conversion.
                if (hidKey == AsciiHid.KEY_NONE)
                {
                    retVal = RESULT.ERR_INVALID_ARGS;
                }
                // Worked example: "A\n" encodes 'A' as 02,04 (shift, first letter key) and the
                // escape as FF,28 (control key, Enter), giving "02,04,FF,28".
                if (SB_Stat.Length > 0)
                {
                    SB_Stat.Append(",");
                }
                SB_Stat.Append(modKey.ToString("X2"));
                SB_Stat.Append(",");
                SB_Stat.Append(hidKey.ToString("X2"));
                nPos++;
            }

            // Only text that converts completely yields a list; any error returns the empty
            // string.
            strHid = (retVal == RESULT.ERR_NONE) ? SB_Stat.ToString() : "";
            return retVal;
        }

        /// <summary>
        /// Key list back to editable text; Enter and Tab become "\n" and "\t".
        /// </summary>
        public string UsbPreSuffixSettHidToAscii(string strHid)
        {
            StringBuilder SB_Stat = new StringBuilder();
            // Fields are taken in pairs: a trailing odd field is ignored, and empty entries from
            // doubled commas are dropped.
            string[] fields = strHid.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i + 1 < fields.Length; i += 2)
            {
                int modKey, hidKey;
                // A pair that does not parse as hex is skipped and the rest are still converted.
                if (int.TryParse(fields[i], NumberStyles.HexNumber, CultureInfo.InvariantCulture, out modKey) &&
                    int.TryParse(fields[i + 1], NumberStyles.HexNumber, CultureInfo.InvariantCulture, out hidKey))
                {
                    // A key that types nothing gives '\0' and is left out. Enter and Tab are
                    // written as two-character escapes so the text converts back, and '\r' never
                    // appears because HidToAscii maps Enter to '\n'.
                    char cAscii = m_AsciiHid.HidToAscii(modKey, hidKey);
                    if (cAscii == '\n')
                    {
                        SB_Stat.Append("\\n");
                    }
                    else if (cAscii == '\t')
                    {
                        SB_Stat.Append("\\t");
                    }
                    else if (cAscii != '\0')
                    {
                        SB_Stat.Append(cAscii);
                    }
                }
            }
            return SB_Stat.ToString();
        }
        #endregion
    }
}
