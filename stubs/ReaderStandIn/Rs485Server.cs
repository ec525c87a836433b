// Stands in for an RFID translator on an RS485 line and the reader units behind it: answers each
// broadcast firmware request with one packet per unit and sends typed tags as packets, all in the
// suite's DLE framing (DLE.DLE8bit).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace ReaderStandIn
{
    public class Rs485Server : IStandIn
    {
        readonly byte[] units;
        readonly DLE.DLE8bit dle = new DLE.DLE8bit();
        readonly List<byte> received = new List<byte>();
        Pty pty;

        public Rs485Server(params byte[] units)
        {
            this.units = units;
        }

        public string Help => "Type a tag as 'UNIT TYPE ID' (TYPE and ID in hex), e.g. '"
            + (units.Length > 0 ? units[0] : 1) + " 20 0102030405'; units on the line: " + string.Join(", ", units) + ".";

        public static string Firmware(byte unit) => "V485 unit " + unit + " 1.00";

        public void Start(string linkPath)
        {
            pty = new Pty(linkPath);
            pty.Received += OnReceived;
        }

        public void Stop()
        {
            pty?.Dispose();
            pty = null;
        }

        void OnReceived(byte[] bytes)
        {
            byte from = 0, command = 0;
            var data = new List<byte>();
            foreach (byte b in bytes)
            {
                received.Add(b);
                if (!dle.CheckDlePacket(received, ref from, ref command, ref data))
                    continue;
                received.Clear();
                if (command == 'V')
                    foreach (byte unit in units)
                        Send(unit, Encoding.ASCII.GetBytes(Firmware(unit)));
            }
        }

        /// <summary>
        /// Handles one typed line; returns what to tell the person typing.
        /// </summary>
        public string Feed(string typed)
        {
            string[] words = typed.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length != 3 || !byte.TryParse(words[0], out byte unit) || !byte.TryParse(words[1], NumberStyles.HexNumber, null, out byte type)
                || words[2].Length % 2 != 0 || !words[2].All(Uri.IsHexDigit))
                return Help;
            if (!units.Contains(unit)) return "No unit " + unit + " on the line.";

            var data = new List<byte> { type };
            for (int i = 0; i < words[2].Length; i += 2)
                data.Add(byte.Parse(words[2].Substring(i, 2), NumberStyles.HexNumber));
            Send(unit, data.ToArray());
            return "Sent type " + words[1] + " ID " + words[2] + " from unit " + unit;
        }

        void Send(byte unit, byte[] data)
        {
            pty?.Write(dle.PrepareRS485Packet(0, unit, data.ToList()).ToArray());
        }
    }
}
