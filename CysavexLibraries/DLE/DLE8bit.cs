using System.Collections.Generic;

namespace DLE
{
    /// <summary>
    /// Byte-stuffed packets of the RS485 line: DLE STX, to-unit, from-unit, data bytes, an 8-bit
    /// checksum (sum of to-unit, from-unit and data), DLE ETX. Every DLE between STX and ETX is
    /// sent twice.
    /// </summary>
    public class DLE8bit
    {
        public const byte DLE = 0x10;
        public const byte STX = 0x02;
        public const byte ETX = 0x03;

        /// <summary>
        /// Wraps data in one packet from fromUnit to toUnit (0 broadcasts to all units).
        /// </summary>
        public List<byte> PrepareRS485Packet(byte toUnit, byte fromUnit, List<byte> data)
        {
            var body = new List<byte> { toUnit, fromUnit };
            body.AddRange(data);
            body.Add(Checksum(body, body.Count));

            var packet = new List<byte> { DLE, STX };
            foreach (byte b in body)
            {
                packet.Add(b);
                if (b == DLE)
                {
                    packet.Add(DLE);
                }
            }
            packet.Add(DLE);
            packet.Add(ETX);
            return packet;
        }

        /// <summary>
        /// Fed the growing receive buffer; returns true once it holds one whole packet with a good
        /// checksum, giving the sender, the first data byte as command and the data bytes. Bytes
        /// before a DLE STX and packets that fail the checksum are removed from the buffer.
        /// </summary>
        public bool CheckDlePacket(List<byte> buffer, ref byte fromUnit, ref byte command, ref List<byte> data)
        {
            // Drop anything before the start of a packet.
            while (buffer.Count > 0 && (buffer[0] != DLE || (buffer.Count > 1 && buffer[1] != STX)))
            {
                buffer.RemoveAt(0);
            }
            if (buffer.Count < 2)
            {
                return false;
            }

            var body = new List<byte>();
            for (int i = 2; i < buffer.Count; i++)
            {
                if (buffer[i] != DLE)
                {
                    body.Add(buffer[i]);
                    continue;
                }
                if (i + 1 >= buffer.Count)
                {
                    return false; // the byte after this DLE has not arrived yet
                }
                byte next = buffer[++i];
                if (next == DLE)
                {
                    body.Add(DLE);
                }
                else if (next == ETX)
                {
                    if (body.Count < 4 || Checksum(body, body.Count - 1) != body[body.Count - 1])
                    {
                        buffer.RemoveRange(0, i + 1);
                        return false;
                    }
                    fromUnit = body[1];
                    data = body.GetRange(2, body.Count - 3);
                    command = data[0];
                    return true;
                }
                else
                {
                    // A new packet starts here (or the stuffing is broken): keep only what follows.
                    buffer.RemoveRange(0, i - 1);
                    return next == STX && CheckDlePacket(buffer, ref fromUnit, ref command, ref data);
                }
            }
            return false;
        }

        private static byte Checksum(List<byte> bytes, int count)
        {
            byte sum = 0;
            for (int i = 0; i < count; i++)
            {
                sum += bytes[i];
            }
            return sum;
        }
    }
}
