/*
 * Builds the command strings sent to a BLE HID module and checks the replies it sends back,
 * keeping the module's name, firmware version and key prefix/suffix settings between calls. Every
 * command starts with the escape character 'z' and ends with a carriage return. Every reply parser
 * accepts a reply only if it starts with 'z' and contains "OK" and "\r", and most also require the
 * matching command token. The prefix and suffix are held as comma-separated two-digit hex fields
 * in HID form: get-replies and the *AsciiToHid methods fill them, the set-command getters send
 * them, and the *Ascii properties turn them back into readable text. Name and firmware version are
 * exposed only after CmdGetAtModeReqResult has accepted a reply and switched AT mode on.
 */
using System;
using System.Text;
using Return;

namespace HandheldSettings
{
    class CsBle
    {
        /// <summary>
        /// Converter between characters and HID modifier/key codes, used both to encode typed
        /// prefix/suffix text and to decode the stored HID fields.
        /// </summary>
        AsciiHid m_AsciiHid = new AsciiHid();
        /// <summary>
        /// Matched with Contains, so a reported version string only has to contain one of these
        /// entries anywhere in it.
        /// </summary>
        string[] m_supportedFirmwareVersions = new string[]
            {
                "BLE-HID-V103",
                "BLE-HID-V104",
                "BLE-HID-V105",
                "BLE-HID-V106",
                "BLE-HID-V203",
                "BLE-HID-V204",
                "BLE-HID-V205",
                "BLE-HID-V206",
				"BLE-HID-V306",
                "BLE-HID-V406"
            };

        /// <summary>
        /// Any version string containing this text counts as the supported type, whatever number
        /// follows it.
        /// </summary>
        string[] m_supportedFirmwareTypes = new string[]
            {
                "BLE-HID-"
            };

        /// <summary>
        /// Module name, filled from the AT-mode reply or from BtNameModuleNewName and read by
        /// BtNameModule and strCmdSetDevName.
        /// </summary>
        string strBtNameModule = "";

        /// <summary>
        /// Prefix and suffix in HID form, for example "FF,28" for one key, with entries joined by
        /// commas; empty means none is set.
        /// </summary>
        string strBlePrefixSett = "";
        string strBleSuffixSett = "";

        bool bSupporedFirmwareType;
        public bool SupporedFirmwareType
        {
            get
            {
                return bSupporedFirmwareType;
            }
        }
        /// <summary>
        /// Returns true if the version contains any listed firmware string. A match also sets
        /// SupporedFirmwareType to true, but no match leaves that flag as it was.
        /// </summary>
        public bool BleModuleCheckSupport(string version)
        {
            bool bSupported = false;

            foreach (string s in m_supportedFirmwareVersions)
            {
                if (version.Contains(s))
                {
                    bSupporedFirmwareType = true;
                    bSupported = true;
                }
            }
            return bSupported;
        }

        /// <summary>
        /// Unlike BleModuleCheckSupport, this overwrites SupporedFirmwareType with the result, so a
        /// version that does not match clears the flag.
        /// </summary>
        public bool BleModuleCheckFirmwareType(string version)
        {
            bool val = false;

            foreach (string s in m_supportedFirmwareTypes)
            {
                if (version.Contains(s))
                {
                    val = true;
                }
            }
            bSupporedFirmwareType = val;
            return val;
        }
        /// <summary>
        /// Set by CmdGetAtModeReqResult on success; FirmwareVersion and BtNameModule return empty
        /// text while it is false.
        /// </summary>
        bool bAtModeEnabled;
        public bool AtModeEnabled
        {
            get { return bAtModeEnabled; }
            set { bAtModeEnabled = value; }
        }
        string strFirmwareVersion;
        /// <summary>
        /// Empty while AT mode is off. When it is on, this gives the text stored by
        /// CmdGetVersionResult, which is null if no version reply has been accepted yet.
        /// </summary>
        public string FirmwareVersion { get { string retVer = ""; if (bAtModeEnabled) { retVer = strFirmwareVersion; } return retVer; } }

        public string BtNameModule { get { string retName = ""; if (bAtModeEnabled) { retName = strBtNameModule; } return retName; } }

        /// <summary>
        /// Escape character that starts every command and must be the first character of every
        /// accepted reply.
        /// </summary>
        public char cReaderExpEsc { get { return 'z'; } }

        public string strEnd { get { return "\r"; } }

        public string strOk { get { return "OK"; } }

        /// <summary>
        /// Command tokens. The get and set forms differ only in case (Tp/tp, Ts/ts), and the reply
        /// checks use the case-sensitive string.Contains.
        /// </summary>
        string strAtAt { get { return "AT*"; } }
        string strAtDataMode { get { return "ADDM"; } }
        string strAtGetPrefix { get { return "Tp"; } }
        string strAtGetSuffix { get { return "Ts"; } }
        string strAtSetPrefix { get { return "tp"; } }
        string strAtSetSuffix { get { return "ts"; } }
        string strAtDevName { get { return "AGLN"; } }
        string strAtVersion { get { return "V"; } }

        /// <summary>
        /// Unlike the other commands, this one has no "AT*" part: it is the escape character, three
        /// slashes and the carriage return.
        /// </summary>
        public string strCmdGoIntoATMode
        {
            get
            {
                StringBuilder SB_GoIntoATMode = new StringBuilder();

                SB_GoIntoATMode.Clear();
                SB_GoIntoATMode.Append(cReaderExpEsc);
                SB_GoIntoATMode.Append("///");
                SB_GoIntoATMode.Append(strEnd);
                return SB_GoIntoATMode.ToString();
            }
        }

        /// <summary>
        /// Each command getter builds a new string on every read from the escape character, "AT*",
        /// the token and the carriage return, so this one is "zAT*V\r".
        /// </summary>
        public string strCmdGetVersion
        {
            get
            {
                StringBuilder SB_Stat = new StringBuilder();

                SB_Stat.Clear();
                SB_Stat.Append(cReaderExpEsc);
                SB_Stat.Append(strAtAt);
                SB_Stat.Append(strAtVersion);
                SB_Stat.Append(strEnd);
                return SB_Stat.ToString();
            }
        }

        public string strCmdGoIntoDataMode
        {
            get
            {
                StringBuilder SB_Stat = new StringBuilder();

                SB_Stat.Clear();
                SB_Stat.Append(cReaderExpEsc);
                SB_Stat.Append(strAtAt);
                SB_Stat.Append(strAtDataMode);
                SB_Stat.Append(strEnd);
                return SB_Stat.ToString();
            }
        }

        public string strCmdGetPrefix
        {
            get
            {
                StringBuilder SB_Stat = new StringBuilder();

                SB_Stat.Clear();
                SB_Stat.Append(cReaderExpEsc);
                SB_Stat.Append(strAtAt);
                SB_Stat.Append(strAtGetPrefix);
                SB_Stat.Append(strEnd);
                return SB_Stat.ToString();
            }
        }

        /// <summary>
        /// Appends the stored HID list after the token, so strBlePrefixSett must already be filled
        /// by BlePrefixSettAsciiToHid or CmdGetPrefixResult. With an empty prefix the command is
        /// just "zAT*tp\r".
        /// </summary>
        public string strCmdSetPrefix
        {
            get
            {
                StringBuilder SB_Stat = new StringBuilder();

                SB_Stat.Clear();
                SB_Stat.Append(cReaderExpEsc);
                SB_Stat.Append(strAtAt);
                SB_Stat.Append(strAtSetPrefix);
                SB_Stat.Append(strBlePrefixSett);
                SB_Stat.Append(strEnd);
                return SB_Stat.ToString();
            }
        }

        public string strCmdGetSuffix
        {
            get
            {
                StringBuilder SB_Stat = new StringBuilder();

                SB_Stat.Clear();
                SB_Stat.Append(cReaderExpEsc);
                SB_Stat.Append(strAtAt);
                SB_Stat.Append(strAtGetSuffix);
                SB_Stat.Append(strEnd);
                return SB_Stat.ToString();
            }
        }

        /// <summary>
        /// Sends strBleSuffixSett in the same way the prefix command sends the prefix.
        /// </summary>
        public string strCmdSetSuffix
        {
            get
            {
                StringBuilder SB_Stat = new StringBuilder();

                SB_Stat.Clear();
                SB_Stat.Append(cReaderExpEsc);
                SB_Stat.Append(strAtAt);
                SB_Stat.Append(strAtSetSuffix);
                SB_Stat.Append(strBleSuffixSett);
                SB_Stat.Append(strEnd);
                return SB_Stat.ToString();
            }
        }

        /// <summary>
        /// Preview of how a scan will look: readable prefix, the placeholder "&lt;code&gt;", then
        /// readable suffix. The two-character escapes from the *Ascii properties are shown as
        /// &lt;enter&gt; and &lt;tab&gt;, so prefix "\t" and suffix "\n" give
        /// "&lt;tab&gt;&lt;code&gt;&lt;enter&gt;".
        /// </summary>
        public string strExamplePreSufCode
        {
            get
            {
                StringBuilder SB_Stat = new StringBuilder();

                SB_Stat.Clear();
                SB_Stat.Append(StrBlePrefixSettAscii.Replace("\\n", "<enter>").Replace("\\t", "<tab>"));
                SB_Stat.Append("<code>");
                SB_Stat.Append(StrBleSuffixSettAscii.Replace("\\n", "<enter>").Replace("\\t", "<tab>"));
                return SB_Stat.ToString();
            }
        }

        public string strCmdGetDevName
        {
            get
            {
                StringBuilder SB_Stat = new StringBuilder();

                SB_Stat.Clear();
                SB_Stat.Append(cReaderExpEsc);
                SB_Stat.Append(strAtAt);
                SB_Stat.Append(strAtDevName);
                SB_Stat.Append(strEnd);
                return SB_Stat.ToString();
            }
        }

        /// <summary>
        /// Sends the name after '=', so the name ABC gives "zAT*AGLN=ABC\r". The name comes from
        /// BtNameModuleNewName or from the last accepted AT-mode reply.
        /// </summary>
        public string strCmdSetDevName
        {
            get
            {
                StringBuilder SB_Stat = new StringBuilder();

                SB_Stat.Clear();
                SB_Stat.Append(cReaderExpEsc);
                SB_Stat.Append(strAtAt);
                SB_Stat.Append(strAtDevName);
                SB_Stat.Append("=");
                SB_Stat.Append(strBtNameModule);
                SB_Stat.Append(strEnd);
                return SB_Stat.ToString();
            }
        }

        /// <summary>
        /// Accepts a reply of 10 to 32 characters that starts with the escape character and
        /// contains "AGLN", "OK" and "\r". The name is the text between the first and second ':'
        /// with every "OK", "\r" and double quote removed; for example, "\"ABC\"OK\r" after the
        /// colon leaves ABC. Success also turns AT mode on, which FirmwareVersion and BtNameModule
        /// depend on.
        /// </summary>
        public Return.RESULT CmdGetAtModeReqResult(string strReceived)
        {
            Return.RESULT RetVal = Return.RESULT.ERR_NG;
            if (strReceived.Length >= 10 && strReceived.Length <= 32)
            {
                if (strReceived[0] == cReaderExpEsc && strReceived.Contains(strAtDevName) && strReceived.Contains(strOk) && strReceived.Contains(strEnd))
                {
                    // Assumes the accepted reply has a ':' before the name; any text after a
                    // second ':' is dropped.
                    strBtNameModule = (strReceived.Split(':'))[1];
                    strBtNameModule = strBtNameModule.Replace(strOk, "");
                    strBtNameModule = strBtNameModule.Replace(strEnd, "");
                    strBtNameModule = strBtNameModule.Replace("\"", "");
                    bAtModeEnabled = true;
                    RetVal = Return.RESULT.ERR_NONE;
                }
            }
            return RetVal;
        }

        /// <summary>
        /// A length of at least 7 keeps Substring(4) in range. The stored prefix is everything from
        /// index 4 on with "OK\r" removed, so the reply's hex list is expected to start at index 4.
        /// </summary>
        public Return.RESULT CmdGetPrefixResult(string strReceived)
        {
            Return.RESULT RetVal = Return.RESULT.ERR_NG;
            if (strReceived.Length >= 7)
            {
                if (strReceived[0] == cReaderExpEsc && strReceived.Contains(strAtGetPrefix) && strReceived.Contains(strOk) && strReceived.Contains(strEnd))
                {
                    strBlePrefixSett = strReceived.Substring(4).Replace("OK\r", "");
                    RetVal = Return.RESULT.ERR_NONE;
                }
            }
            return RetVal;
        }
        /// <summary>
        /// Only confirms the set; the stored prefix is left as it was.
        /// </summary>
        public Return.RESULT CmdSetPrefixResult(string strReceived)
        {
            Return.RESULT RetVal = Return.RESULT.ERR_NG;
            if (strReceived.Length >= 7)
            {
                if (strReceived[0] == cReaderExpEsc && strReceived.Contains(strAtSetPrefix) && strReceived.Contains(strOk) && strReceived.Contains(strEnd))
                {
                    RetVal = Return.RESULT.ERR_NONE;
                }
            }
            return RetVal;
        }
        /// <summary>
        /// Decodes strBlePrefixSett into readable text. Each step reads two hex digits, skips them
        /// and the comma, reads two more and skips again, passing both values in that order to
        /// HidToAscii. For "FF,28,FF,2B" (length 11), reads start at 0, 3, 6 and 9, and the loop
        /// ends at 12, so the stored text must hold whole pairs of two-digit fields.
        /// </summary>
        public string StrBlePrefixSettAscii
        {
            get
            {
                StringBuilder SB_Stat = new StringBuilder();
                int nPos = 0;
                int intHidKey, intModeKey;
                char cAscii = ' ';

                if (strBlePrefixSett.Length > 0)
                {
                    while (nPos < strBlePrefixSett.Length)
                    {
                        intHidKey = Convert.ToInt16((strBlePrefixSett.Substring(nPos, 2)), 16);
                        nPos = nPos + 3;
                        intModeKey = Convert.ToInt16((strBlePrefixSett.Substring(nPos, 2)), 16);
                        nPos = nPos + 3;
                        cAscii = m_AsciiHid.HidToAscii(intHidKey, intModeKey);
                        // Newline and tab are written as the two-character escapes \n and \t, the
                        // same notation BlePreSuffixSettAsciiToHid accepts, so the text can be
                        // edited and encoded again.
                        if (cAscii == '\n')
                        {
                            SB_Stat.Append("\\n");
                        }
                        else if (cAscii == '\t')
                        {
                            SB_Stat.Append("\\t");
                        }
                        else
                        {
                            SB_Stat.Append(cAscii);
                        }
                    }
                }

                return SB_Stat.ToString();
            }
        }
        /// <summary>
        /// Same decoding as StrBlePrefixSettAscii, applied to the suffix.
        /// </summary>
        public string StrBleSuffixSettAscii
        {
            get
            {
                StringBuilder SB_Stat = new StringBuilder();
                int nPos = 0;
                int intHidKey, intModeKey;
                char cAscii = ' ';

                if (strBleSuffixSett.Length > 0)
                {
                    while (nPos < strBleSuffixSett.Length)
                    {
                        intHidKey = Convert.ToInt16((strBleSuffixSett.Substring(nPos, 2)), 16);
                        nPos = nPos + 3;
                        intModeKey = Convert.ToInt16((strBleSuffixSett.Substring(nPos, 2)), 16);
                        nPos = nPos + 3;
                        cAscii = m_AsciiHid.HidToAscii(intHidKey, intModeKey);
                        if (cAscii == '\n')
                        {
                            SB_Stat.Append("\\n");
                        }
                        else if (cAscii == '\t')
                        {
                            SB_Stat.Append("\\t");
                        }
                        else
                        {
                            SB_Stat.Append(cAscii);
                        }
                    }
                }

                return SB_Stat.ToString();
            }
        }
        /// <summary>
        /// Mirrors CmdGetPrefixResult for the suffix: the list is taken from index 4 on with "OK\r"
        /// removed.
        /// </summary>
        public Return.RESULT CmdGetSuffixResult(string strReceived)
        {
            Return.RESULT RetVal = Return.RESULT.ERR_NG;
            if (strReceived.Length >= 7)
            {
                if (strReceived[0] == cReaderExpEsc && strReceived.Contains(strAtGetSuffix) && strReceived.Contains(strOk) && strReceived.Contains(strEnd))
                {
                    strBleSuffixSett = strReceived.Substring(4).Replace("OK\r", "");
                    RetVal = Return.RESULT.ERR_NONE;
                }
            }
            return RetVal;
        }
        public Return.RESULT CmdSetSuffixResult(string strReceived)
        {
            Return.RESULT RetVal = Return.RESULT.ERR_NG;
            if (strReceived.Length >= 7)
            {
                if (strReceived[0] == cReaderExpEsc && strReceived.Contains(strAtSetSuffix) && strReceived.Contains(strOk) && strReceived.Contains(strEnd))
                {
                    RetVal = Return.RESULT.ERR_NONE;
                }
            }
            return RetVal;
        }

        /// <summary>
        /// Takes the version from index 3 on, minus "OK\r"; the length floor of 5 keeps
        /// Substring(3) in range. FirmwareVersion shows it only while AT mode is on.
        /// </summary>
        public Return.RESULT CmdGetVersionResult(string strReceived)
        {
            Return.RESULT RetVal = Return.RESULT.ERR_NG;
            if (strReceived.Length >= 5)
            {
                if (strReceived[0] == cReaderExpEsc && strReceived.Contains(strAtVersion) && strReceived.Contains(strOk) && strReceived.Contains(strEnd))
                {
                    strFirmwareVersion = strReceived.Substring(3).Replace("OK\r", "");
                    RetVal = Return.RESULT.ERR_NONE;
                }
            }
            return RetVal;
        }

        /// <summary>
        /// Same check as CmdSetDevNameResult. Neither stores anything from the reply; the name is
        /// parsed only by CmdGetAtModeReqResult.
        /// </summary>
        public Return.RESULT CmdGetDevNameResult(string strReceived)
        {
            Return.RESULT RetVal = Return.RESULT.ERR_NG;
            if (strReceived.Length >= 5)
            {
                if (strReceived[0] == cReaderExpEsc && strReceived.Contains(strAtDevName) && strReceived.Contains(strOk) && strReceived.Contains(strEnd))
                {
                    RetVal = Return.RESULT.ERR_NONE;
                }
            }
            return RetVal;
        }

        public Return.RESULT CmdSetDevNameResult(string strReceived)
        {
            Return.RESULT RetVal = Return.RESULT.ERR_NG;
            if (strReceived.Length >= 5)
            {
                if (strReceived[0] == cReaderExpEsc && strReceived.Contains(strAtDevName) && strReceived.Contains(strOk) && strReceived.Contains(strEnd))
                {
                    RetVal = Return.RESULT.ERR_NONE;
                }
            }
            return RetVal;
        }

        /// <summary>
        /// General check for replies with no parser of their own: any reply that starts with the
        /// escape character and contains "OK" and "\r". The length test keeps strReceived[0] from
        /// throwing on an empty reply.
        /// </summary>
        public Return.RESULT cmdGetOkData(string strReceived)
        {
            Return.RESULT RetVal = Return.RESULT.ERR_NG;
            if (strReceived.Length > 0)
            {
                if (strReceived[0] == cReaderExpEsc && strReceived.Contains(strOk) && strReceived.Contains(strEnd))
                {
                    RetVal = Return.RESULT.ERR_NONE;
                }
            }
            return RetVal;
        }

        /// <summary>
        /// Encodes the escaped text with BlePreSuffixSettAsciiToHid and stores the result as the
        /// new prefix.
        /// </summary>
        public Return.RESULT BlePrefixSettAsciiToHid(string strAsciiIn)
        {
            Return.RESULT retVal = Return.RESULT.ERR_NONE;
            StringBuilder SB_Stat = new StringBuilder();
            SB_Stat.Append(BlePreSuffixSettAsciiToHid(strAsciiIn));
            // Empty input clears the stored prefix. Non-empty input that produced nothing (an
            // invalid escape) leaves the old prefix in place and returns ERR_INVALID_ARGS.
            if (strAsciiIn.Length == 0 || (strAsciiIn.Length > 0 && SB_Stat.Length > 0))
            {
                strBlePrefixSett = SB_Stat.ToString();
            }
            else
            {
                retVal = Return.RESULT.ERR_INVALID_ARGS;
            }
            return retVal;
        }

        public Return.RESULT BleSuffixSettAsciiToHid(string strAsciiIn)
        {
            Return.RESULT retVal = Return.RESULT.ERR_NONE;
            StringBuilder SB_Stat = new StringBuilder();
            SB_Stat.Append(BlePreSuffixSettAsciiToHid(strAsciiIn));
            // Same rule as for the prefix: empty input clears the suffix, and a failed conversion
            // keeps the previous suffix and returns ERR_INVALID_ARGS.
            if (strAsciiIn.Length == 0 || (strAsciiIn.Length > 0 && SB_Stat.Length > 0))
            {
                strBleSuffixSett = SB_Stat.ToString();
            }
            else
            {
                retVal = Return.RESULT.ERR_INVALID_ARGS;
            }
            return retVal;
        }

        /// <summary>
        /// Encodes text to HID fields, two per character: the AsciiToHidModkey value, then the
        /// AsciiToHidKey value, each as two upper-case hex digits, with commas between all fields.
        /// A backslash followed by n or r gives "FF,28", by t gives "FF,2B", and by another
        /// backslash gives "FF,31". For example, "a\t" gives the two fields for 'a', a comma, then
        /// "FF,2B".
        /// </summary>
        public string BlePreSuffixSettAsciiToHid(string strAsciiIn)
        {
            Return.RESULT retVal = Return.RESULT.ERR_NONE;
            StringBuilder SB_Stat = new StringBuilder();
            string sAsciiIn = strAsciiIn;
            int nPos = 0;
            int asciiKey, hidKey;

            while (nPos < sAsciiIn.Length)
            {
                // A backslash as the last character has nothing to escape, so it falls through to
                // the plain conversion below.
                if (sAsciiIn[nPos] == '\\' && nPos + 1 < sAsciiIn.Length)
                {
                    nPos++;
                    switch (sAsciiIn[nPos])
                    {
                        case 'n':
                        case 'r':
                            {
                                SB_Stat.Append("FF,28");
                                break;
                            }
                        case 't':
                            {
                                SB_Stat.Append("FF,2B");
                                break;
                            }
                        case '\\':
                            {
                                SB_Stat.Append("FF,31");
                                break;
                            }
                        // Only marks the error and keeps scanning; after the loop the whole output
                        // is cleared, so the caller gets an empty string.
                        default:
                            {
                                retVal = Return.RESULT.ERR_INVALID_ARGS;
                                break;
                            }
                    }
                }
                else
                {
                    // convert
                    asciiKey = sAsciiIn[nPos];
                    hidKey = sAsciiIn[nPos];
                    SB_Stat.Append(m_AsciiHid.AsciiToHidModkey(asciiKey).ToString("X2"));
                    SB_Stat.Append(",");
                    SB_Stat.Append(m_AsciiHid.AsciiToHidKey(hidKey).ToString("X2"));
                }

                // Steps past the character, or past the escape letter, so a comma is written only
                // between entries and never after the last one.
                nPos++;
                if (nPos < sAsciiIn.Length)
                {
                    SB_Stat.Append(",");
                }
            }

            if (retVal != Return.RESULT.ERR_NONE)
            {
                SB_Stat.Clear();
            }

            return SB_Stat.ToString();
        }

        /// <summary>
        /// Only stores the name; strCmdSetDevName has to be read afterwards to send it to the
        /// module.
        /// </summary>
        public Return.RESULT BtNameModuleNewName(string strNewName)
        {
            Return.RESULT RetVal = Return.RESULT.ERR_INVALID_ARGS;
            // Accepts names of 1 to 15 characters. Anything else leaves the stored name unchanged
            // and returns ERR_INVALID_ARGS.
            if (strNewName.Length > 0 && strNewName.Length <= 15)
            {
                strBtNameModule = strNewName;
                RetVal = Return.RESULT.ERR_NONE;
            }
            return RetVal;
        }
    }
}
