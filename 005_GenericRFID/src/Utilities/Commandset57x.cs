/*
 * Command set for the 57x reader family, whose commands are single letters, some followed by hex
 * fields. DoGetConfig and SetSendTagType both send "C" through the Communicator and read the
 * configuration reply as two-digit hex fields at fixed character positions. SetSendTagType writes
 * the changed reply back with "c" and updates HasTagType only when the reader answers OK.
 */
using System;
using System.Globalization;
using System.Linq;

namespace Generic_RFID.Utilities
{
    class Commandset57x : Commandset
    {
        public override bool SupportsSoftwareTrigger { get { return true; } }
        public override bool SupportsCustomNames { get { return true; } }
        
        public override string GetConfig { get { return "C"; } }
        public override string DownloadCustomNames { get { return "S"; } }
        public override string SoftwareTrigger { get { return "Q"; } }
        
        public override string CommandOk { get { return "OK"; } }
        public override string CommandNotOk { get { return "NO"; } }
        public override string GetFirmware() 
        {
            return "V";
        }

        public Commandset57x(string firmware) : base(firmware) { }

        public override void DoGetConfig(Communicator communicator)
        {
            string command = GetConfig;
            string response = new string(communicator.DoCommand(command));

            // The field at characters 1-2: bit 0x40 set means custom names are enabled.
            byte configRandomID = byte.Parse(response.Substring(1, 2), NumberStyles.HexNumber);
            CustomNamesEnabled = ((configRandomID & 0b0100_0000) == 0b0100_0000);

            byte configSerial2 = byte.Parse(response.Substring(11, 2), NumberStyles.HexNumber);
            // The mask clears only bit 0x04, so the result equals the byte just when that bit is
            // clear; 0x00 gives a checksum, 0x04 does not.
            HasChecksum = ((configSerial2 & 0b1111_1011) == configSerial2);

            byte configSerialPlus = byte.Parse(response.Substring(15, 2), NumberStyles.HexNumber);
            // Same test on bit 0x20 of the field at characters 15-16: for example 0x3F has it set,
            // so frames carry no tag type.
            HasTagType = ((configSerialPlus & 0b1101_1111) == configSerialPlus);
        }

        public override string StartBatch()
        {
            return "s1";
        }

        public override string UploadCustomName(byte tagType, string tagID, string customname)
        {
            // For tagType 5, tagID "0A 1" and name "Bob" this gives "s05030A01Bob": type and name
            // length as two upper-case hex digits, then the ID with spaces as '0', then the name.
            return $"s{tagType:X2}{customname.Length:X2}{ tagID.Replace(" ", "0")}{customname}";
        }

        public override string StopBatch()
        {
            return "s0";
        }

        public override string ClearCustomNames()
        {
            return "E";
        }

        public override string SetConfig(string config)
        {
            return $"c{config}";
        }

        public override string StartSoftwareTrigger(byte duration)
        {
            return SoftwareTrigger + duration.ToString("x2");
        }

        public override bool SetSendTagType(Communicator communicator, bool enable)
        {
            string command = GetConfig;
            string response = new string(communicator.DoCommand(command));

            byte configSerialPlus = byte.Parse(response.Substring(15, 2), NumberStyles.HexNumber);

            if (enable)
                configSerialPlus &= 0b1101_1111;
            else
                configSerialPlus |= 0b0010_0000;

            // Rebuilds the 28 characters after the leading letter with only the field at 15-16
            // replaced, so the reply must be at least 29 characters long.
            string fromRfid = response.Substring(1, 14) + configSerialPlus.ToString("x2") + response.Substring(17, 12);

            //sets set SerialPlus - Custom
            string setCommand = SetConfig(fromRfid);

            string setResponse = new string(communicator.DoCommand(setCommand));
            bool success = setResponse.Contains("OK");

            if (success)
                HasTagType = enable;

            return success;
        }
    }
}
