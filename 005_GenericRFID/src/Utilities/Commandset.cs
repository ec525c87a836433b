/*
 * Abstract base for a reader command set. It keeps the firmware string given at construction and
 * three flags (custom names enabled, checksum, tag type) that each subclass's DoGetConfig sets
 * from the reader's configuration reply. It also declares the command strings and capability
 * answers each reader family supplies. Communicator picks the subclass from the firmware reply,
 * calls DoGetConfig, and reads the flags when parsing tag frames.
 */
using System.Collections.Generic;
using System.Globalization;

namespace Generic_RFID.Utilities
{
    public abstract class Commandset : Interfaces.ICommandset
    {
        public string Firmware { get; private set; }

        /// <summary>
        /// Turns pairs of hex characters into bytes, a space counting as '0'; for example '0','A','
        /// ','F' gives 0x0A, 0x0F. An odd count gives an empty list, and a non-hex character makes
        /// byte.Parse throw FormatException.
        /// </summary>
        public List<byte> CharArrayToByteArray(List<char> array)
        {
            var data = new List<byte>();
            if (array.Count % 2 == 0)
            {
                for (int i = 0; i < array.Count; i += 2)
                {
                    char a = array[i];
                    char b = array[i + 1];

                    if (a == ' ') a = '0';
                    if (b == ' ') b = '0';

                    byte transponderData = byte.Parse(a + "" + b, NumberStyles.HexNumber);
                    data.Add(transponderData);
                }
            }

            return data;
        }

        public Commandset(string firmware)
        {
            Firmware = firmware;
        }

        public bool CustomNamesEnabled { get; set; }

        public bool HasChecksum { get; set; }

        public bool HasTagType { get; set; }

        #region Abstract

        public abstract bool SupportsCustomNames { get; }
        public abstract bool SupportsSoftwareTrigger { get; }

        public abstract string ClearCustomNames();
        public abstract string StartBatch();
        public abstract string UploadCustomName(byte tagType, string tagID, string customname);
        public abstract string StopBatch();
        public abstract string GetFirmware();
        public abstract string GetConfig { get; }
        public abstract string SetConfig(string config);
        public abstract string SoftwareTrigger { get; }
        public abstract string StartSoftwareTrigger(byte duration); 

        public abstract string CommandOk { get; }
        public abstract string CommandNotOk { get; }
        public abstract string DownloadCustomNames { get; }

        public abstract bool SetSendTagType(Communicator rfid, bool enable);

        public abstract void DoGetConfig(Communicator communicator);
        #endregion 
    }
}
