/*
 * Checks that DLE8bit frames RS485 packets correctly: PrepareRS485Packet builds one, and
 * CheckDlePacket parses bytes gathered in a buffer that the caller owns. Feed adds bytes one at a
 * time and calls the parser after each byte, the way a serial reader would, so a packet can arrive
 * across several calls that share one buffer.
 */
using System.Collections.Generic;
using DLE;
using Xunit;

namespace Suite.Tests.GenericRFID
{
    public class DleTests
    {
        /// <summary>
        /// Only the result of the last byte's call is returned; from and data are filled by the
        /// parser through ref.
        /// </summary>
        private static bool Feed(DLE8bit dle, List<byte> buffer, IEnumerable<byte> bytes, out byte from, out List<byte> data)
        {
            from = 0;
            byte command = 0;
            data = new List<byte>();
            bool complete = false;
            foreach (byte b in bytes)
            {
                buffer.Add(b);
                complete = dle.CheckDlePacket(buffer, ref from, ref command, ref data);
            }
            return complete;
        }

        [Fact]
        public void Packet_RoundTrips_WithADleByteInItsData()
        {
            var dle = new DLE8bit();
            List<byte> packet = dle.PrepareRS485Packet(0, 5, new List<byte> { 0x20, 0x10, 0xAB });

            // Layout: 0x10 0x02, then 0x00 and 0x05 from the first two arguments, then the data
            // with its 0x10 doubled, then 0xE0, then 0x10 0x03; parsing reports 5, the second
            // argument, as from, and gives back the data with the doubled 0x10 undone.
            Assert.Equal(new List<byte> { 0x10, 0x02, 0x00, 0x05, 0x20, 0x10, 0x10, 0xAB, 0xE0, 0x10, 0x03 }, packet);
            Assert.True(Feed(dle, new List<byte>(), packet, out byte from, out List<byte> data));
            Assert.Equal(5, from);
            Assert.Equal(new List<byte> { 0x20, 0x10, 0xAB }, data);
        }

        [Fact]
        public void PacketSplitAcrossReads_CompletesOnlyWithItsLastByte_AfterLeadingNoise()
        {
            var dle = new DLE8bit();
            List<byte> packet = dle.PrepareRS485Packet(0, 3, new List<byte> { (byte)'V', (byte)'1' });
            var buffer = new List<byte>();

            // Stray bytes 0x55 and a lone 0x10 come first, and nothing completes until the
            // packet's last byte arrives.
            Assert.False(Feed(dle, buffer, new byte[] { 0x55, 0x10 }, out _, out _));
            Assert.False(Feed(dle, buffer, packet.GetRange(0, packet.Count - 1), out _, out _));
            Assert.True(Feed(dle, buffer, new[] { packet[packet.Count - 1] }, out byte from, out List<byte> data));
            Assert.Equal(3, from);
            Assert.Equal((byte)'V', data[0]);
        }

        [Fact]
        public void BadChecksum_IsRejected_AndTheNextPacketStillParses()
        {
            var dle = new DLE8bit();
            List<byte> bad = dle.PrepareRS485Packet(0, 3, new List<byte> { (byte)'V' });
            // Changes the byte just before the closing 0x10 0x03; the bad packet is rejected, and
            // a new packet in the same buffer still parses with from 4.
            bad[bad.Count - 3]++;
            var buffer = new List<byte>();

            Assert.False(Feed(dle, buffer, bad, out _, out _));
            Assert.True(Feed(dle, buffer, dle.PrepareRS485Packet(0, 4, new List<byte> { (byte)'V' }), out byte from, out _));
            Assert.Equal(4, from);
        }
    }
}
