/*
 * Drives CmdSum through the replies a handheld gives to its read commands. The tests check the
 * settings decoded from those replies, the set commands built back from changed settings, and how
 * set replies map to RESULT values. ReadHandheld feeds the version, code-sum version, C config,
 * read list, factory, J expansion and USB prefix and suffix replies in that order, and the tests
 * that change settings start from its result. Change flags such as ConfigcNewSett compare the
 * current settings with those last read or accepted: reverting a change clears its flag, and an
 * accepted set reply makes the new values the baseline. CsBle uses the same HID key mapping for
 * BLE prefixes.
 */
using HandheldSettings;
using Return;
using Xunit;

namespace Suite.Tests.HandheldSettings
{
    public class CmdSumTests
    {
        /// <summary>
        /// The default config is 14 hex bytes: 47 00 17 00 00 05 01 20 32 0C 00 2A 00 00.
        /// </summary>
        static CmdSum ReadHandheld(string config = "4700170000050120320C002A0000")
        {
            var cs = new CmdSum();
            Assert.Equal(RESULT.R_NO_ERROR, cs.CmdGetVersionResult("VL575H 3.12OK\r"));
            Assert.Equal(RESULT.R_NO_ERROR, cs.CmdGetCodeSumVersionResult("W2.11\r"));
            Assert.Equal(RESULT.R_NO_ERROR, cs.CmdGetSettingsCResult("C" + config + "\r"));
            Assert.Equal(RESULT.R_NO_ERROR, cs.CmdGetReadlistResult("RFF01\r"));
            Assert.Equal(RESULT.R_NO_ERROR, cs.CmdGetFactoryResult("F0304\r"));
            Assert.Equal(RESULT.R_NO_ERROR, cs.CmdGetSettingsJResult("J0101\r"));
            Assert.Equal(RESULT.R_NO_ERROR, cs.CmdGetUsbPrefixResult("Tp02,0C,FF,2B\r"));
            Assert.Equal(RESULT.R_NO_ERROR, cs.CmdGetUsbSuffixResult("TsFF,28\r"));
            return cs;
        }

        [Fact]
        public void Reads_FillTheSettings_WithTheBitsThe57xReadersUse()
        {
            CmdSum cs = ReadHandheld();
            Assert.True(cs.FirmwareVersionKnown && cs.ConfigCknown && cs.FactorySettKnown && cs.ExpansionSettKnown);
            // The leading 'V' and the trailing "OK" are stripped from the version reply.
            Assert.Equal("L575H 3.12", cs.FirmwareVersion);
            Assert.True(cs.CodeSumVersionSupported);
            // Byte 0 is 0x47 with bit 6 (0x40) set, byte 5 is 0x05 with bit 2 (0x04) set, and byte
            // 7 is 0x20 with bit 5 set.
            Assert.True(cs.BoolConfigUseCustomNames);       // byte 0 bit 6
            Assert.True(cs.BoolConfigDontSendChecksum);     // byte 5 bit 2
            Assert.True(cs.BoolConfigDontSendTagType);      // byte 7 bit 5
            Assert.True(cs.BoolConfigReadPsk1 && !cs.BoolConfigReadPsk2);
            Assert.True(cs.ReadlistSupported(CmdSum.RL_TROVAN_UNIQUE) && !cs.ReadlistSupported(CmdSum.RL_TROVAN_FLEX));
            // 42 is byte 11 (0x2A) and 12 is byte 9 (0x0C).
            Assert.Equal(42, cs.ConfigSavedCodes);
            Assert.Equal(12, cs.ConfigShutdTAfterComm);
            Assert.True(cs.BoolConfigFacHidUsb && cs.BoolConfigFacBtPrinter && !cs.BoolConfigFacVibration);
            Assert.Equal(1024, cs.ConfigFacMemorySize);
            Assert.Equal(1, cs.ConfigExpClass);
            Assert.True(cs.BoolConfigExpUseIt);
            // Prefix pair 02,0C reads back as 'I' and FF,2B as the escape "\t"; the suffix FF,28
            // becomes "\n".
            Assert.Equal("I\\t", cs.StrUsbPrefixSettAscii);
            Assert.Equal("\\n", cs.StrUsbSuffixSettAscii);
            Assert.False(cs.ConfigcNewSett || cs.ExpansionNewSett);
        }

        [Theory]
        [InlineData("", RESULT.ERR_NG)]
        [InlineData("C0700", RESULT.ERR_NG)]
        [InlineData("\nC4700170000050120320C002A0000\r", RESULT.R_NO_FIRST_NONE_OS_VERSION_BOOT)]
        [InlineData("C47001700\r", RESULT.ERROR)]
        [InlineData("CZZ00170000050120320C002A0000\r", RESULT.ERROR)]
        public void ConfigReply_WaitsWhileIncomplete_SkipsLeadingNoise_AndRejectsABadConfig(string reply, RESULT result)
        {
            var cs = new CmdSum();
            Assert.Equal(result, cs.CmdGetSettingsCResult(reply));
            Assert.False(cs.ConfigCknown);
        }

        [Fact]
        public void UnknownCodeSumVersion_IsNotSupported()
        {
            var cs = new CmdSum();
            Assert.Equal(RESULT.R_NO_ERROR, cs.CmdGetCodeSumVersionResult("W1.05\r"));
            Assert.False(cs.CodeSumVersionSupported);
            // The version text is kept even when the version is unsupported, so it can still be
            // shown.
            Assert.Equal("1.05", cs.StrCodeSumVersion);
        }

        [Theory]
        [InlineData("cOK\r", RESULT.R_NO_ERROR)]
        [InlineData("cNO\r", RESULT.R_SETT_NOT_SUPPORTED)]
        [InlineData("c?\r", RESULT.R_CDC_SETT_SUM_NOT_FOUND)]
        [InlineData("cO", RESULT.ERR_NG)]
        [InlineData("VcOK\r", RESULT.R_NO_FIRST_NONE_OS_VERSION_BOOT)]
        public void SetConfigReply_MapsTheHandheldsAnswer(string reply, RESULT result)
        {
            Assert.Equal(result, new CmdSum().CmdSetSettingsCResult(reply));
        }

        [Theory]
        [InlineData("OK\r", RESULT.N)]
        [InlineData("NO\r", RESULT.ENOSUP)]
        [InlineData("??\r", RESULT.ERROR)]
        [InlineData("OK", RESULT.ERR_NG)]
        public void OtherSetReplies_MapTheHandheldsAnswer(string answer, RESULT result)
        {
            var cs = new CmdSum();
            Assert.Equal(result, cs.CmdSetSettingsJResult("j" + answer));
            Assert.Equal(result, cs.CmdSetUsbPrefixResult("tp" + answer));
            Assert.Equal(result, cs.CmdSetUsbSuffixResult("ts" + answer));
        }

        [Fact]
        public void ChangedSettings_BuildTheSetCommands_AndAreNewUntilTheHandheldAcceptsThem()
        {
            CmdSum cs = ReadHandheld();
            cs.BoolConfigReadTrovanUnique = true;
            cs.BoolConfigUseBuzzer = false;
            cs.BoolConfigDontSendTagType = false;
            cs.ConfigShutdTime = 75;
            Assert.True(cs.ConfigcNewSett);
            // Compared with the read config, byte 0 drops 0x01 (0x47 to 0x46) for the buzzer, byte
            // 3 gains 0x01 for Trovan Unique, byte 7 drops 0x20 for the tag type, and byte 8
            // becomes 0x4B, which is 75.
            Assert.Equal("c46001701000501004B0C002A0000\r", cs.CmdSetSettingsC);
            cs.BoolConfigReadTrovanUnique = false;
            // The flag stays set after this revert because the buzzer, tag-type and shutdown
            // changes remain.
            Assert.True(cs.ConfigcNewSett);
            Assert.Equal(RESULT.R_NO_ERROR, cs.CmdSetSettingsCResult("cOK\r"));
            Assert.False(cs.ConfigcNewSett);

            cs.BoolConfigExpKeepConnected = true;
            Assert.True(cs.ExpansionNewSett);
            Assert.Equal("j0103\r", cs.CmdSetSettingsJ);
            // Byte 1 goes from 01 to 03. A NO reply leaves the change pending, while undoing the
            // change clears the flag.
            Assert.Equal(RESULT.ENOSUP, cs.CmdSetSettingsJResult("jNO\r"));
            Assert.True(cs.ExpansionNewSett);
            cs.BoolConfigExpKeepConnected = false;
            Assert.False(cs.ExpansionNewSett);
        }

        [Fact]
        public void PrefixText_BecomesHidKeys_AndBack_AndAnUnmappableCharacterIsRefused()
        {
            var cs = new CmdSum();
            Assert.Equal(RESULT.ERR_NONE, cs.UsbPrefixSettAsciiToHid("aB1 ?\\t"));
            // Each character becomes a modifier,key pair: 'a' is 00,04, 'B' with shift is 02,05,
            // '1' is 00,1E, space is 00,2C and '?' is 02,38. The escape "\t" uses modifier FF with
            // key 2B.
            Assert.Equal("tp00,04,02,05,00,1E,00,2C,02,38,FF,2B\r", cs.CmdSetUsbPrefix);
            Assert.Equal("aB1 ?\\t", cs.StrUsbPrefixSettAscii);
            // The text is an escaped backslash followed by "\n", which gives FF,31 and FF,28.
            Assert.Equal(RESULT.ERR_NONE, cs.UsbSuffixSettAsciiToHid("\\\\\\n"));
            Assert.Equal("tsFF,31,FF,28\r", cs.CmdSetUsbSuffix);

            // A character with no key, or an unknown escape, is refused, and the earlier command
            // is left as it was.
            Assert.Equal(RESULT.ERR_INVALID_ARGS, cs.UsbPrefixSettAsciiToHid("é"));
            Assert.Equal(RESULT.ERR_INVALID_ARGS, cs.UsbPrefixSettAsciiToHid("\\q"));
            Assert.Equal("tp00,04,02,05,00,1E,00,2C,02,38,FF,2B\r", cs.CmdSetUsbPrefix);
        }

        [Fact]
        public void BlePrefix_UsesTheSameKeys_BothWays()
        {
            var ble = new CsBle();
            // The BLE reply has a colon after "Tp" and ends with OK; 00,07 reads back as a
            // lowercase 'd'.
            Assert.Equal(RESULT.ERR_NONE, ble.CmdGetPrefixResult("zTp:02,0C,00,07,FF,28OK\r"));
            Assert.Equal("Id\\n", ble.StrBlePrefixSettAscii);
            ble.BlePrefixSettAsciiToHid("Id\\t");
            Assert.Equal("zAT*tp02,0C,00,07,FF,2B\r", ble.strCmdSetPrefix);
        }
    }
}
