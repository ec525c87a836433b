/*
 * Command set for 6xx RS-232 readers, which here only reads the configuration. Both capability
 * answers are false, SetSendTagType returns false without talking to the reader, and apart from
 * GetConfig, CommandOk and CommandNotOk the command strings and builders throw
 * NotImplementedException. CustomNameDownload and SoftwareTrigger check the capability answers
 * before using those commands.
 */
using System;
using System.Globalization;

namespace Generic_RFID.Utilities
{
    class Commandset6xx_232 : Commandset
    {
        public Commandset6xx_232(string firmware) : base(firmware) { }

        public override bool SupportsSoftwareTrigger { get { return false; } }
        public override bool SupportsCustomNames { get { return false; } }

        public override string GetConfig { get { return "C"; } }
        public override string DownloadCustomNames { get { throw new NotImplementedException(); } }
        public override string SoftwareTrigger { get { throw new NotImplementedException(); } }

        public override string CommandOk { get { return "OK"; } }
        public override string CommandNotOk { get { return "NO"; } }

        public override string ClearCustomNames()
        {
            throw new NotImplementedException();
        }

        public override void DoGetConfig(Communicator communicator)
        {
            // Sends "C3" and reads the hex pair at characters 2-3 of the reply; bit 0x40 set there
            // means frames end in a checksum digit.
            string cmd = GetConfig + "3";
            string response = new string(communicator.DoCommand(cmd));

            byte configChecksum = byte.Parse(response.Substring(2, 2), NumberStyles.HexNumber);
            HasChecksum = ((configChecksum & 0b0100_0000) == 0b0100_0000);
            // Frames from this reader carry no tag type; CommandSet6xx_multi_232 sets it to true
            // after calling this.
            HasTagType = false;
        }

        public override string GetFirmware()
        {
            throw new NotImplementedException();
        }

        public override string SetConfig(string config)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returning false leaves HasTagType as it is.
        /// </summary>
        public override bool SetSendTagType(Communicator rfid, bool enable)
        {
            return false;
        }

        public override string StartBatch()
        {
            throw new NotImplementedException();
        }

        public override string StartSoftwareTrigger(byte duration)
        {
            throw new NotImplementedException();
        }

        public override string StopBatch()
        {
            throw new NotImplementedException();
        }

        public override string UploadCustomName(byte tagType, string tagID, string customname)
        {
            throw new NotImplementedException();
        }
    }
}
