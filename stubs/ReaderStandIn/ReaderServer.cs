// Stands in for a LID57x reader, or a 6xx reader (plain or multi-type firmware), on a serial line:
// answers the ASCII commands the suite sends and sends the tags typed into it as tag frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;

namespace ReaderStandIn
{
    public enum ReaderModel { L57x, L6xx, L6xxMulti }

    /// <summary>
    /// Lines end in '\r'. A 57x keeps a 14-byte config ("C" gives it as 28 hex digits, "c" sets it):
    /// byte 0 bit 6 custom names, byte 5 bit 2 no checksum, byte 7 bit 5 no tag type. A 6xx answers
    /// "C3" with its config page, bit 6 = checksum. Commands a model lacks are answered "xNO".
    /// </summary>
    public class ReaderServer : IStandIn
    {
        readonly ReaderModel model;
        readonly byte[] config = new byte[14];
        readonly byte page3;
        /// <summary>Uploaded records as sent after 's': type, name length, ID, name.</summary>
        readonly List<string> names = new List<string>();
        readonly Timer triggerWindow;
        bool triggerArmed;
        int? refusal;
        /// <summary>Letters of the commands left unanswered, as a reader that stops answering.</summary>
        string muted = "";
        Pty pty;

        public ReaderServer(ReaderModel model = ReaderModel.L57x, bool tagType = true, bool checksum = true)
        {
            this.model = model;
            config[0] = 0x40;
            if (!checksum) config[5] |= 0x04;
            if (!tagType) config[7] |= 0x20;
            page3 = (byte)(checksum ? 0x40 : 0x00);
            triggerWindow = new Timer(_ => EndTriggerWindow());
        }

        public string Firmware => model == ReaderModel.L57x ? "L573 1.00" : model == ReaderModel.L6xx ? "L650665 1.00" : "L650665 1.00m";
        bool Is57x => model == ReaderModel.L57x;
        bool SendsTagType => model == ReaderModel.L6xxMulti || Is57x && (config[7] & 0x20) == 0;
        bool SendsChecksum => Is57x ? (config[5] & 0x04) == 0 : (page3 & 0x40) != 0;

        public string Help => "Type a tag as [TT ]ID in hex (TT = type, default 20), e.g. '0102030405' or '09 999 000000012345'; "
            + "'refuse N' makes the next software trigger answer QNO0N (0 battery, 1 button, 2 not ready); "
            + "'mute LETTERS' leaves the commands starting with them unanswered ('mute -' answers all again).";

        public void Start(string linkPath)
        {
            pty = new Pty(linkPath);
            pty.LineReceived += command => { lock (this) if (muted.IndexOf(command[0]) < 0) Send(Answer(command)); };
        }

        public void Stop()
        {
            pty?.Dispose();
            pty = null;
            triggerWindow.Dispose();
        }

        string Answer(string command)
        {
            char letter = command[0];
            switch (letter)
            {
                case 'V':
                    return "V" + Firmware + "OK";
                case 'C':
                    if (Is57x) return "C" + string.Concat(config.Select(b => b.ToString("X2")));
                    if (command == "C3") return "C3" + page3.ToString("X2");
                    break;
                case 'c':
                    if (Is57x && command.Length == 29)
                    {
                        for (int i = 0; i < config.Length; i++)
                            config[i] = byte.Parse(command.Substring(1 + 2 * i, 2), NumberStyles.HexNumber);
                        return "cOK";
                    }
                    break;
                case 'E':
                    if (!Is57x) break;
                    names.Clear();
                    return "EOK";
                case 's':
                    if (!Is57x) break;
                    if (command != "s1" && command != "s0")
                    {
                        // s<type><name length><ID><name>: the name must fit behind the ID.
                        if (command.Length < 5 || command.Length - 5 < byte.Parse(command.Substring(3, 2), NumberStyles.HexNumber))
                            break;
                        names.Add(command.Substring(1));
                    }
                    return "sOK";
                case 'S':
                    if (!Is57x) break;
                    foreach (string name in names)
                        Send("S" + name);
                    return "SOK";
                case 'Q':
                    if (!Is57x) break;
                    if (refusal.HasValue)
                    {
                        string refused = "QNO" + refusal.Value.ToString("D2");
                        refusal = null;
                        return refused;
                    }
                    // The duration counts in 10 ms steps: "Qff" waits 2.55 s for a tag.
                    triggerArmed = true;
                    triggerWindow.Change(10 * int.Parse(command.Substring(1), NumberStyles.HexNumber), Timeout.Infinite);
                    return "QOK";
            }
            return letter + "NO";
        }

        void EndTriggerWindow()
        {
            lock (this)
            {
                if (!triggerArmed) return;
                triggerArmed = false;
                Send("QNO");
            }
        }

        /// <summary>
        /// Handles one typed line; returns what to tell the person typing.
        /// </summary>
        public string Feed(string typed)
        {
            typed = typed.Trim();
            if (typed.Length == 0 || typed == "help") return Help;
            string[] words = typed.Split(new[] { ' ' }, 2);
            if (words[0] == "refuse" && words.Length == 2 && int.TryParse(words[1], out int code))
            {
                lock (this) refusal = code;
                return "The next software trigger is refused with code " + code + ".";
            }
            if (words[0] == "mute" && words.Length == 2)
            {
                lock (this) muted = words[1];
                return "Commands starting with one of '" + words[1] + "' go unanswered.";
            }

            byte type = 0x20;
            string id = typed;
            if (words.Length == 2 && words[0].Length == 2 && byte.TryParse(words[0], NumberStyles.HexNumber, null, out type))
                id = words[1];
            else
                type = 0x20;
            if (!id.All(ch => ch == ' ' || Uri.IsHexDigit(ch))) return "Not a tag. " + Help;
            if (pty == null || !pty.IsAttached) return "No program has the port open; tag not sent.";

            // The checksum is the low hex digit of the sum of the ID's digit values (space = 0).
            int sum = id.Sum(ch => ch == ' ' ? 0 : Convert.ToInt32(ch.ToString(), 16));
            string frame = (SendsTagType ? type.ToString("X2") : "") + id.ToUpperInvariant() + (SendsChecksum ? (sum & 0xF).ToString("X") : "");
            lock (this)
            {
                Send(frame);
                if (triggerArmed)
                {
                    triggerArmed = false;
                    triggerWindow.Change(Timeout.Infinite, Timeout.Infinite);
                }
            }
            return "Sent " + frame;
        }

        void Send(string text)
        {
            pty?.Write(Encoding.ASCII.GetBytes(text + "\r"));
        }
    }
}
