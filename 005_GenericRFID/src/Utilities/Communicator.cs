/*
 * Talks to one reader over a serial port using carriage-return terminated text lines. Connect
 * opens the port, sends "V", picks a Commandset from the firmware reply and has it read the
 * reader's configuration; only then is ConnectedReader set. Requests and replies meet in
 * pendingRequests: Write adds a null slot keyed by the command's first letter, DataReceived fills
 * it when a line starting with that letter arrives, and DoCommand waits for the slot and removes
 * it. Lines starting with another character are parsed as tag frames using ConnectedReader's
 * checksum and tag-type flags and raise TagRead.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Ports;
using System.ComponentModel;
using System.Threading;

namespace Generic_RFID.Utilities
{
    public class Communicator : Interfaces.ICommunicator, IDisposable, INotifyPropertyChanged
    {
        public delegate void DataReceivedEventHandler(object sender, char[] data);

        public delegate void TagReadEventHandler(object sender, Interfaces.TagReadEventArgs e);
        public event TagReadEventHandler TagRead;

        public event PropertyChangedEventHandler PropertyChanged;
        public event DataReceivedEventHandler ResponseReceived;

        void OnPropertyChanged(string property)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
        }

        private Commandset __connectedReader;
        public Commandset ConnectedReader
        {
            get => __connectedReader;
            private set
            {
                __connectedReader = value;
                OnPropertyChanged(nameof(ConnectedReader));
            }
        }

        /// <summary>
        /// Reads through ConnectedReader, so it is only usable after Connect has succeeded and
        /// before Disconnect.
        /// </summary>
        public bool HasChecksum
        {
            get
            {
                return ConnectedReader.HasChecksum;
            }
         }

        public bool HasTagType
        {
            get
            {
                return ConnectedReader.HasTagType;

            }
        }

        /// <summary>
        /// Number of 10 ms polls in WaitForReplyOrTimeout, so a reply is awaited for about one
        /// second.
        /// </summary>
        private const int REQUEST_TIMEOUT = 100;

        private SerialPort port;

        public string Portname { get; private set; }

        private bool isConnected;
        public bool IsConnected
        {
            get { return isConnected; }
            set
            { isConnected = value;
                OnPropertyChanged(nameof(IsConnected));
            }
        }

        private bool isConnecting;
        public bool IsConnecting
        {
            get { return isConnecting; }
            set
            {
                isConnecting = value;
                OnPropertyChanged(nameof(IsConnecting));
            }
        }

        /// <summary>
        /// Keyed by the first letter of a command; the value stays null until a matching reply line
        /// arrives. It is touched by the caller's thread and by DataReceived. Because Write uses
        /// Add, a second command with the same first letter while one is still pending throws
        /// ArgumentException.
        /// </summary>
        Dictionary<String, char[]> pendingRequests = new Dictionary<String, char[]>();

        /// <summary>
        /// Returns null when a port already exists or no firmware reply arrives. Throws, with the
        /// port closed again, when the firmware has no command set or the config cannot be read.
        /// </summary>
        public Commandset Connect(string portname)
        {
            Commandset commandset = null;

            // With a port already present nothing is sent and null is returned.
            if (port == null)
            {
                Portname = portname;
                IsConnecting = true;

                port = new SerialPort(portname)
                {
                    NewLine = "\r"
                };
                port.DataReceived += DataReceived;
                try
                {
                    port.Open();
                    MonoDataReceivedPoller.Start(port, DataReceived);

                    Write("V");
                    WaitForReplyOrTimeout("V");

                    // If no reply came the slot is still null, and new string on a null array
                    // gives an empty string, which leads to the no-reader branch below.
                    string firmware = new string(pendingRequests["V"]);
                    pendingRequests.Remove("V");

                    if (!string.IsNullOrEmpty(firmware))
                    {
                        // The last two characters of the reply are dropped before the firmware
                        // string is matched and stored.
                        firmware = firmware.Substring(0, firmware.Length - 2);

                        //57x
                        if (firmware.Contains("L573") || firmware.Contains("L575") || firmware.Contains("K573") || firmware.Contains("K575"))
                            commandset = new Commandset57x(firmware);

                        //6xx
                        if (firmware.Contains("L650665"))
                        {
                            if (firmware.Contains("L650665N"))
                            {
                                //not supported
                            }
                            else
                            {
                                // A firmware string ending in "m" selects the multi variant, whose
                                // frames carry a tag type; "L650665N" leaves commandset null and
                                // so throws below.
                                if (firmware.EndsWith("m"))
                                    commandset = new CommandSet6xx_multi_232(firmware);
                                else
                                    commandset = new Commandset6xx_232(firmware);
                            }

                        }

                        if (commandset == null)
                            throw new NotSupportedException("No command set for reader firmware '" + firmware + "'.");

                        // Runs before ConnectedReader is set, so tag frames arriving during the
                        // configuration read are ignored by DataReceived.
                        commandset.DoGetConfig(this);

                        ConnectedReader = commandset;

                        IsConnecting = false;
                        IsConnected = true;
                    }
                    else
                    {
                        // No firmware reply: the port is released and Connect returns null without
                        // throwing.
                        port.Close();
                        port.Dispose();
                        port = null;

                        IsConnecting = false;
                        IsConnected = false;
                    }
                }
                catch
                {
                    // Whatever fails once the port exists (opening it, a firmware with no command
                    // set, a config reply that does not come) releases it again, so that a later
                    // Connect starts afresh.
                    port.Close();
                    port.Dispose();
                    port = null;

                    IsConnecting = false;
                    throw;
                }
            }
            return commandset;
        }

        /// <summary>
        /// Nothing is read until more than three bytes are waiting; then whole lines are read until
        /// the buffer is empty. ReadLine blocks until the next carriage return, so a partial line
        /// is completed from later bytes.
        /// </summary>
        public void DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            if (port.BytesToRead > 3)
            {
                while (port.BytesToRead > 0)
                {
                    string data = port.ReadLine();
                    // An empty line carries nothing.
                    if (data.Length == 0)
                        continue;
                    var chars = new List<char>();  

                    foreach (char ch in data.ToCharArray())
                    {
                        chars.Add(ch);
                    }

                    // A line is a reply when its first character is one of the command letters
                    // below; anything else is taken as a tag frame.
                    switch (chars[0])
                    {
                        case 'C':
                        case 'E':
                        case 'Q':
                        case 'S':
                        case 'V':
                        case 'c':
                        case 's':

                            // The reply fills the slot only when a request with that letter is
                            // waiting; either way ResponseReceived is raised, so reader processes
                            // see every reply line, including those DoCommand also returns.
                            if (pendingRequests.ContainsKey(chars[0].ToString()))
                                pendingRequests[chars[0].ToString()] = chars.ToArray();
                                
                            ResponseReceived?.Invoke(this, chars.ToArray());
                          
                            break;

                        default:

                            byte[] tagID = new byte[0];
                            byte tagType = 0;
                            bool valid = false;
                            // Frames are parsed only once the config is read (ConnectedReader is
                            // set). A frame too short for its type and checksum, or with a
                            // character that is not a hex digit, is no tag.
                            try
                            {
                                valid = ConnectedReader != null && IsValidFrame(chars, out tagType, out tagID);
                            }
                            catch (Exception ex) when (ex is FormatException || ex is ArgumentOutOfRangeException)
                            {
                            }
                            if (valid)
                                TagRead?.Invoke(this, new Interfaces.TagReadEventArgs(tagID, tagType));
                            break;
                    }
                }
            }
        }

        public bool Write(string data)
        {
            if (port.IsOpen)
            {
                // The slot is added before the bytes are sent, so a reply that arrives quickly
                // still finds it.
                pendingRequests.Add(data[0].ToString(), null);
                port.Write(data + "\r");

                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns the reply line, or null when none came within about a second; the slot is
        /// removed either way so the same letter can be used again. Throws
        /// InvalidOperationException when the port is not open.
        /// </summary>
        public char[] DoCommand(string data)
        {
            if (Write(data))
            {
                WaitForReplyOrTimeout(data[0].ToString());
                var result = pendingRequests[data[0].ToString()];
                pendingRequests.Remove(data[0].ToString());
                return result;
            }else
                throw new InvalidOperationException("Cannot write data to SerialPort handle '" + Portname + "'; the port handle is in an invalid state.");
        }

        /// <summary>
        /// Stops as soon as DataReceived fills the slot; the key must already be present, which
        /// Write ensures.
        /// </summary>
        void WaitForReplyOrTimeout(string command)
        {
            for (int i = 0; i < REQUEST_TIMEOUT && pendingRequests[command] == null; i++)
            {
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Acts only on an open port; clearing ConnectedReader also makes HasChecksum and
        /// HasTagType unusable until the next Connect.
        /// </summary>
        public void Disconnect()
        {
            if (port != null)
            {
                if (port.IsOpen)
                {
                    port.Close();
                    port.DataReceived -= DataReceived;
                    port = null;

                    IsConnected = false;
                    ConnectedReader = null;
                }
            }
        }

        public void Dispose()
        {
            Disconnect();
        }

        /// <summary>
        /// Worked example without tag type, with checksum, hex data: the frame "0A3FC" splits into
        /// data "0A3F" and received digit 'C'; the digits sum to 0+10+3+15 = 28 = 0x1C, whose low
        /// digit 'C' matches, so the frame is valid and tagID is 0x0A, 0x3F.
        /// </summary>
        public bool IsValidFrame(List<char> theFrame, out byte tagType, out byte[] tagID)
        {
            bool valid = false;
            List<char> data = new List<char>();
            bool theDataIsInDecimalInsteadOfHex = false;

            if (HasTagType)
            {
                char tagTypeFirst = theFrame[0];
                char tagTypeSecond = theFrame[1];

                tagType = byte.Parse(tagTypeFirst + "" + tagTypeSecond, NumberStyles.HexNumber);

                // For types that IsHex rejects, the checksum digits are read as decimal.
                theDataIsInDecimalInsteadOfHex = !Models.TransponderType.IsHex(tagType);

                data = theFrame.GetRange(2, theFrame.Count - 2);
            }
            else
            {
                // Frames without a tag type are reported with type 32.
                tagType = 32;
                data = theFrame;
            }

            if (HasChecksum)
            {
                
                byte checksumReceived = byte.Parse(data[data.Count - 1] + "", NumberStyles.HexNumber);

                data = data.GetRange(0, data.Count - 1);//Removes the checksum for now

                byte checksumCalculated = GetChecksum(data, theDataIsInDecimalInsteadOfHex);

                // Only the low hex digit is compared, as the frame carries one checksum character.
                char receivedLowerByte = checksumReceived.ToString("X2")[1];
                char receivedCalculatedByte = checksumCalculated.ToString("X2")[1];

                if (receivedLowerByte == receivedCalculatedByte)
                    valid = true;
            }
            else
                valid = true;

            // The ID is built from the data without the checksum; data with an odd number of
            // characters gives an empty ID.
            tagID = CharArrayToByteArray(data).ToArray();

            return valid;
        }

        /// <summary>
        /// Same conversion as Commandset.CharArrayToByteArray: hex pairs to bytes, spaces as '0',
        /// an odd count giving an empty list.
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

        /// <summary>
        /// Sums the value of each single digit, a space counting as 0. In decimal mode only 0-9
        /// parse, so a letter throws FormatException, which DataReceived catches and treats as no
        /// tag.
        /// </summary>
        public byte GetChecksum(List<char> characters, bool isDecimal)
        {
            byte checksum = 0;
            foreach (char ch in characters)
            {
                char test = ch;
                if (test == ' ')
                {
                    test = '0';
                }

                NumberStyles style = isDecimal ? NumberStyles.None : (NumberStyles.HexNumber | NumberStyles.AllowLeadingWhite);

                byte toConvert = byte.Parse(test.ToString(), style);

                checksum += toConvert;
            }

            return checksum;
        }
    }
}
