using System;
using System.Text;
using Return;

namespace HandheldSettings
{
    /// <summary>
    /// Builds the AT commands for the handheld's Bluetooth classic expansion module and parses its
    /// replies. As for CsBle, every command starts with cReaderExpEsc (the handheld passes the
    /// rest to the module) and ends with strEnd; the handheld sends the module's answer back after
    /// the same escape character. A read is answered "*CMD:value" and "OK", a write "OK" or
    /// "ERROR", each line ended by CR LF.
    /// </summary>
    class CmdSumExpBT
    {
        public enum CONNECTABLE_MODE
        {
            GAP_NON_CONNECTABLE_MODE = 1,
            GAP_CONNECTABLE_MODE = 2
        }

        public enum CONNECT_SCHEME
        {
            CONNECT_ON_DATA = 1,
            ALWAYS_CONNECTED = 2,
            EXTERNAL_CONNECT = 4
        }

        public enum DISCOVERABILITY_MODE
        {
            GAP_NON_DISCOVERABLE_MODE = 1,
            GAP_LIMITED_DISCOVERABLE_MODE = 2,
            GAP_GENERAL_DISCOVERABLE_MODE = 3
        }

        public enum DSR_CFG
        {
            DSR_ALWAYS_ACTIVE = 1,
            DSR_ACTIVE_WHEN_BT_CONNECTED = 2
        }

        public enum DTR_CFG
        {
            DTR_IGNORED = 1,
            DTR_ACTIVATED_AT_CONNECTION = 2
        }

        public enum ROLE_AND_PROFILE
        {
            SERIAL_PORT = 0
        }

        public enum SECURITY_MODE
        {
            LINK_LEVEL_AUTH_ENC_DISABLED = 1,
            LINK_LEVEL_AUTH_ENC_ENABLED = 2
        }

        bool bAtModeEnabled;
        public bool AtModeEnabled
        {
            get { return bAtModeEnabled; }
            set { bAtModeEnabled = value; }
        }

        string strBtNameModule = "";
        public string BtNameModule { get { return strBtNameModule; } }

        /// <summary>
        /// Address of the remote peer the module was paired with, as read from it.
        /// </summary>
        string strRemotePairBt = "";
        public string RemotePairBt { get { return strRemotePairBt; } }

        public DISCOVERABILITY_MODE dmDiscoverabilityMode = DISCOVERABILITY_MODE.GAP_GENERAL_DISCOVERABLE_MODE;
        public SECURITY_MODE scSecurityMode = SECURITY_MODE.LINK_LEVEL_AUTH_ENC_ENABLED;

        /// <summary>
        /// The peer to pair with: its address, its name as the pair command carries it (quoted)
        /// and its device type.
        /// </summary>
        public string strRemotePeer = "";
        public string strRemotePeerName = "";
        public string strRemotePeerDeviceType = "";

        // Up to two devices found by an inquiry; names are kept quoted, as the module reports them.
        public bool InqFoundBtAddr1 { get; private set; }
        public bool InqFoundBtAddr2 { get; private set; }
        public string InqBtAddr1 { get; private set; } = "";
        public string InqBtAddr2 { get; private set; } = "";
        public string InqBtName1 { get; private set; } = "";
        public string InqBtName2 { get; private set; } = "";

        public char cReaderExpEsc { get { return 'z'; } }

        public string strEnd { get { return "\r"; } }

        public string strOk { get { return "OK"; } }

        string strAtAt { get { return "AT*"; } }
        string strAtDevName { get { return "AGLN"; } }
        string strAtDiscoverability { get { return "AGDM"; } }
        string strAtConnectability { get { return "AGCM"; } }
        string strAtSecurity { get { return "AGSM"; } }
        string strAtFixedPin { get { return "AGFP"; } }
        string strAtInquiry { get { return "AGI"; } }
        string strAtNameDiscovery { get { return "AGND"; } }
        string strAtClientProfile { get { return "ADDCP"; } }
        string strAtServerProfile { get { return "ADDSP"; } }
        string strAtNumberOfPairs { get { return "ADNRP"; } }
        string strAtWriteRemotePair { get { return "ADWDRP"; } }
        string strAtReadRemotePair { get { return "ADRDRP"; } }
        string strAtDtrDsr { get { return "AMDS"; } }
        /// <summary>
        /// Every write is stored in the module's start-up settings.
        /// </summary>
        string strStore { get { return ",1"; } }

        string AtCommand(string strCmd, string strArgs)
        {
            StringBuilder SB_Cmd = new StringBuilder();
            SB_Cmd.Append(cReaderExpEsc);
            SB_Cmd.Append(strAtAt);
            SB_Cmd.Append(strCmd);
            SB_Cmd.Append(strArgs);
            SB_Cmd.Append(strEnd);
            return SB_Cmd.ToString();
        }

        #region Commands
        public string strCmdGoIntoATMode
        {
            get
            {
                // "///" after the escape character switches the module into AT command mode; the
                // handheld answers with the module's name.
                return cReaderExpEsc + "///" + strEnd;
            }
        }

        public string strCmdReadDiscoverabilityMode { get { return AtCommand(strAtDiscoverability, "?"); } }
        public string strCmdReadSecurityMode { get { return AtCommand(strAtSecurity, "?"); } }
        public string strCmdReadRemotePair { get { return AtCommand(strAtReadRemotePair, "=0"); } }

        /// <summary>
        /// General inquiry of about 10 s for at most two devices.
        /// </summary>
        public string strCmdInquiryToFindDevices { get { return AtCommand(strAtInquiry, "=1,8,2"); } }

        public string NameDiscoveryStrFormat(string strBtAddr)
        {
            return AtCommand(strAtNameDiscovery, "=" + strBtAddr);
        }

        public string WriteDeviceNameStrFormat(string strName)
        {
            return AtCommand(strAtDevName, "=\"" + strName + "\"" + strStore);
        }

        public string WritePinStrFormat(string strPin)
        {
            return AtCommand(strAtFixedPin, "=\"" + strPin + "\"" + strStore);
        }

        public string WriteDiscoveryModeStrFormat(DISCOVERABILITY_MODE mode)
        {
            return AtCommand(strAtDiscoverability, "=" + (int)mode + strStore);
        }

        public string WriteSecurityModeStrFormat(SECURITY_MODE mode)
        {
            return AtCommand(strAtSecurity, "=" + (int)mode + strStore);
        }

        public string WriteConnectabilityModeStrFormat(CONNECTABLE_MODE mode)
        {
            return AtCommand(strAtConnectability, "=" + (int)mode + strStore);
        }

        public string WriteClientProfileStrFormat(ROLE_AND_PROFILE profile)
        {
            return AtCommand(strAtClientProfile, "=" + (int)profile + strStore);
        }

        public string WriteDefaultServerProfile(ROLE_AND_PROFILE profile)
        {
            return AtCommand(strAtServerProfile, "=" + (int)profile + strStore);
        }

        public string WriteNumberOfPairsStrFormat(int numberOfPairs)
        {
            return AtCommand(strAtNumberOfPairs, "=" + numberOfPairs + strStore);
        }

        /// <summary>
        /// Pair entry pairId: address, connect scheme, whether an incoming connection updates the
        /// entry, and the name as given (quoted by the caller).
        /// </summary>
        public string WriteRemotePairStrFormat(int pairId, string strBtAddr, CONNECT_SCHEME scheme, bool updateOnIncoming, string strName)
        {
            return AtCommand(strAtWriteRemotePair, "=" + pairId + "," + strBtAddr + "," + (int)scheme + "," +
                (updateOnIncoming ? "1" : "0") + "," + strName + strStore);
        }

        public string WriteDtrDsrSettingsStrFormat(DTR_CFG dtr, DSR_CFG dsr)
        {
            return AtCommand(strAtDtrDsr, "=" + (int)dtr + "," + (int)dsr + strStore);
        }
        #endregion

        #region Replies
        /// <summary>
        /// The value after "*CMD:" of a complete reply ("OK" received), or null.
        /// </summary>
        string ReadValue(string strReceived, string strCmd)
        {
            string strValue = null;
            if (strReceived.Length > 0 && strReceived[0] == cReaderExpEsc && strReceived.Contains(strOk + strEnd))
            {
                int nStart = strReceived.IndexOf("*" + strCmd + ":", StringComparison.Ordinal);
                if (nStart >= 0)
                {
                    nStart += strCmd.Length + 2;
                    int nEnd = strReceived.IndexOf(strEnd, nStart, StringComparison.Ordinal);
                    if (nEnd >= 0)
                    {
                        strValue = strReceived.Substring(nStart, nEnd - nStart);
                    }
                }
            }
            return strValue;
        }

        /// <summary>
        /// Answer to strCmdGoIntoATMode: the module's name. R_NO_ERROR once the name is read
        /// (AtModeEnabled is then set), R_CNT_STRING_RECEIVED while other characters lead the
        /// buffer, ERR_NG while incomplete.
        /// </summary>
        public RESULT CmdGetAtModeReqResult(string strReceived)
        {
            RESULT RetVal = RESULT.ERR_NG;
            if (strReceived.Length > 0 && strReceived[0] != cReaderExpEsc)
            {
                RetVal = RESULT.R_CNT_STRING_RECEIVED;
            }
            else
            {
                int nStart = strReceived.IndexOf(strAtDevName + ":", StringComparison.Ordinal);
                int nOk = (nStart < 0) ? -1 : strReceived.IndexOf(strOk + strEnd, nStart, StringComparison.Ordinal);
                if (nOk >= 0)
                {
                    nStart += strAtDevName.Length + 1;
                    strBtNameModule = strReceived.Substring(nStart, nOk - nStart).Replace("\"", "").Trim();
                    bAtModeEnabled = true;
                    RetVal = RESULT.R_NO_ERROR;
                }
            }
            return RetVal;
        }

        public RESULT CmdGetDiscoModeReqResult(string strReceived)
        {
            RESULT RetVal = RESULT.ERR_NG;
            int mode;
            string strValue = ReadValue(strReceived, strAtDiscoverability);
            if (strValue != null && int.TryParse(strValue, out mode))
            {
                dmDiscoverabilityMode = (DISCOVERABILITY_MODE)mode;
                RetVal = RESULT.R_NO_ERROR;
            }
            return RetVal;
        }

        public RESULT CmdGetSecuModeReqResult(string strReceived)
        {
            RESULT RetVal = RESULT.ERR_NG;
            int mode;
            string strValue = ReadValue(strReceived, strAtSecurity);
            if (strValue != null && int.TryParse(strValue, out mode))
            {
                scSecurityMode = (SECURITY_MODE)mode;
                RetVal = RESULT.R_NO_ERROR;
            }
            return RetVal;
        }

        /// <summary>
        /// Answer to strCmdReadRemotePair: "address,scheme,update,name"; keeps the address.
        /// </summary>
        public RESULT CmdGetReadRemotePair(string strReceived)
        {
            RESULT RetVal = RESULT.ERR_NG;
            string strValue = ReadValue(strReceived, strAtReadRemotePair);
            if (strValue != null)
            {
                strRemotePairBt = strValue.Split(',')[0];
                RetVal = RESULT.R_NO_ERROR;
            }
            return RetVal;
        }

        /// <summary>
        /// Generic acknowledgement of a write: the escape character and "OK" with its end.
        /// </summary>
        public RESULT cmdGetOkData(string strReceived)
        {
            RESULT RetVal = RESULT.ERR_NG;
            if (strReceived.Length > 0 && strReceived[0] == cReaderExpEsc && strReceived.Contains(strOk + strEnd))
            {
                RetVal = RESULT.OK;
            }
            return RetVal;
        }

        /// <summary>
        /// Answer to the inquiry: one "*AGI:address,class,..." line a device, then "OK". The first
        /// two addresses are kept.
        /// </summary>
        public RESULT cmdGetInquiryFoundDevices(string strReceived)
        {
            RESULT RetVal = RESULT.ERR_NG;
            if (strReceived.Length > 0 && strReceived[0] == cReaderExpEsc && strReceived.Contains(strOk + strEnd))
            {
                InqFoundBtAddr1 = false;
                InqFoundBtAddr2 = false;
                string strLine = "*" + strAtInquiry + ":";
                foreach (string s in strReceived.Split(new string[] { strEnd + "\n" }, StringSplitOptions.RemoveEmptyEntries))
                {
                    int nPos = s.IndexOf(strLine, StringComparison.Ordinal);
                    if (nPos < 0)
                    {
                        continue;
                    }
                    string strAddr = s.Substring(nPos + strLine.Length).Split(',')[0];
                    if (!InqFoundBtAddr1)
                    {
                        InqBtAddr1 = strAddr;
                        InqFoundBtAddr1 = true;
                    }
                    else if (!InqFoundBtAddr2)
                    {
                        InqBtAddr2 = strAddr;
                        InqFoundBtAddr2 = true;
                    }
                }
                RetVal = RESULT.OK;
            }
            return RetVal;
        }

        /// <summary>
        /// Answer to NameDiscoveryStrFormat: the quoted name, kept for found device 1 or 2.
        /// </summary>
        public RESULT cmdGetNameDiscoveryResult(string strReceived, int device)
        {
            RESULT RetVal = RESULT.ERR_NG;
            string strValue = ReadValue(strReceived, strAtNameDiscovery);
            if (strValue != null)
            {
                if (device == 1)
                {
                    InqBtName1 = strValue;
                }
                else
                {
                    InqBtName2 = strValue;
                }
                RetVal = RESULT.OK;
            }
            return RetVal;
        }
        #endregion
    }
}
