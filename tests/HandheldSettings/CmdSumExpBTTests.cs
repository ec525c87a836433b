/*
 * Exercises CmdSumExpBT, which builds the AT command strings for a Bluetooth expansion module and
 * parses the module's replies into public fields. Each Cmd...Result or cmdGet... method takes one
 * raw reply and returns a RESULT, and on success it fills state such as the module name, modes,
 * paired peer and found devices. Replies are written as the module sends them: a leading 'z',
 * answer lines starting with '*', and a closing OK.
 */
using HandheldSettings;
using Return;
using Xunit;
using BT = HandheldSettings.CmdSumExpBT;

namespace Suite.Tests.HandheldSettings
{
    public class CmdSumExpBTTests
    {
        [Fact]
        public void Commands_CarryTheEscapeTheAtCommandAndItsArguments()
        {
            var bt = new BT();
            // Every command checked here starts with 'z' and ends with a carriage return; only the
            // text between them differs.
            Assert.Equal("z///\r", bt.strCmdGoIntoATMode);
            Assert.Equal("zAT*AGDM?\r", bt.strCmdReadDiscoverabilityMode);
            Assert.Equal("zAT*AGI=1,8,2\r", bt.strCmdInquiryToFindDevices);
            Assert.Equal("zAT*AGND=0012F3A1B2C4\r", bt.NameDiscoveryStrFormat("0012F3A1B2C4"));
            Assert.Equal("zAT*AGLN=\"Desk\",1\r", bt.WriteDeviceNameStrFormat("Desk"));
            Assert.Equal("zAT*AGFP=\"4321\",1\r", bt.WritePinStrFormat("4321"));
            // The enum's number comes first and a trailing ",1" follows it, as in the security and
            // connectability writes.
            Assert.Equal("zAT*AGDM=1,1\r", bt.WriteDiscoveryModeStrFormat(BT.DISCOVERABILITY_MODE.GAP_NON_DISCOVERABLE_MODE));
            Assert.Equal("zAT*AGSM=2,1\r", bt.WriteSecurityModeStrFormat(BT.SECURITY_MODE.LINK_LEVEL_AUTH_ENC_ENABLED));
            Assert.Equal("zAT*AGCM=2,1\r", bt.WriteConnectabilityModeStrFormat(BT.CONNECTABLE_MODE.GAP_CONNECTABLE_MODE));
            Assert.Equal("zAT*ADDCP=0,1\r", bt.WriteClientProfileStrFormat(BT.ROLE_AND_PROFILE.SERIAL_PORT));
            // After the pair index, the address, the connect scheme's number, 0 for the false flag
            // and the given quoted name are joined with commas.
            Assert.Equal("zAT*ADWDRP=0,001A7DDA7113,4,0,\" \",1\r",
                bt.WriteRemotePairStrFormat(0, "001A7DDA7113", BT.CONNECT_SCHEME.EXTERNAL_CONNECT, false, "\" \""));
            Assert.Equal("zAT*AMDS=2,2,1\r", bt.WriteDtrDsrSettingsStrFormat(BT.DTR_CFG.DTR_ACTIVATED_AT_CONNECTION, BT.DSR_CFG.DSR_ACTIVE_WHEN_BT_CONNECTED));
        }

        [Theory]
        [InlineData("z\r\n*AGLN:\"LID57x-BT\"\r\nOK\r\n", RESULT.R_NO_ERROR, "LID57x-BT")]
        [InlineData("zAGLN:\"LID57x-BLE\"OK\r", RESULT.R_NO_ERROR, "LID57x-BLE")]
        [InlineData("z\r\n*AGLN:\"LID57x-BT\"\r\n", RESULT.ERR_NG, "")]
        [InlineData("\r\nz*AGLN:\"x\"OK\r", RESULT.R_CNT_STRING_RECEIVED, "")]
        public void AtModeReply_GivesTheModulesName(string reply, RESULT result, string name)
        {
            var bt = new BT();
            Assert.Equal(result, bt.CmdGetAtModeReqResult(reply));
            Assert.Equal(name, bt.BtNameModule);
            Assert.Equal(result == RESULT.R_NO_ERROR, bt.AtModeEnabled);
        }

        [Fact]
        public void Readings_FillTheModesThePeerAndTheFoundDevices()
        {
            var bt = new BT();
            Assert.Equal(RESULT.R_NO_ERROR, bt.CmdGetDiscoModeReqResult("z\r\n*AGDM:2\r\nOK\r\n"));
            Assert.Equal(BT.DISCOVERABILITY_MODE.GAP_LIMITED_DISCOVERABLE_MODE, bt.dmDiscoverabilityMode);
            Assert.Equal(RESULT.R_NO_ERROR, bt.CmdGetSecuModeReqResult("z\r\n*AGSM:1\r\nOK\r\n"));
            Assert.Equal(BT.SECURITY_MODE.LINK_LEVEL_AUTH_ENC_DISABLED, bt.scSecurityMode);
            // The same reply without its final OK is refused, so the peer is set only once the
            // reply is complete.
            Assert.Equal(RESULT.ERR_NG, bt.CmdGetReadRemotePair("z\r\n*ADRDRP:0012F3A1B2C4,4,0,\"PC\"\r\n"));
            Assert.Equal(RESULT.R_NO_ERROR, bt.CmdGetReadRemotePair("z\r\n*ADRDRP:0012F3A1B2C4,4,0,\"PC\"\r\nOK\r\n"));
            Assert.Equal("0012F3A1B2C4", bt.RemotePairBt);

            // Two *AGI lines fill the first and second address slots in order.
            Assert.Equal(RESULT.OK, bt.cmdGetInquiryFoundDevices("z\r\n*AGI:0012F3A1B2C4,5A020C,0,\"\",0,0\r\n*AGI:001A7DDA7113,5A020C,0,\"\",0,0\r\nOK\r\n"));
            Assert.True(bt.InqFoundBtAddr1 && bt.InqFoundBtAddr2);
            Assert.Equal("001A7DDA7113", bt.InqBtAddr2);
            // Index 2 stores the discovered name in the second slot, with its quotes kept.
            Assert.Equal(RESULT.OK, bt.cmdGetNameDiscoveryResult("z\r\n*AGND:\"Label-Printer\"\r\nOK\r\n", 2));
            Assert.Equal("\"Label-Printer\"", bt.InqBtName2);

            // A reply with no *AGI lines clears the found flags, so the results of an earlier
            // search do not stay.
            Assert.Equal(RESULT.OK, bt.cmdGetInquiryFoundDevices("z\r\nOK\r\n"));
            Assert.False(bt.InqFoundBtAddr1);
        }

        [Theory]
        [InlineData("z\r\nOK\r\n", RESULT.OK)]
        [InlineData("z\r\nERROR\r\n", RESULT.ERR_NG)]
        [InlineData("z\r\nOK", RESULT.ERR_NG)]
        public void WriteReply_IsAcknowledgedOnlyByOk(string reply, RESULT result)
        {
            Assert.Equal(result, new BT().cmdGetOkData(reply));
        }
    }
}
