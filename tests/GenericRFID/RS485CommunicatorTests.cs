using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;
using Generic_RFID.Utilities;
using ReaderStandIn;
using Xunit;

namespace Suite.Tests.GenericRFID
{
    /// <summary>
    /// RS485Communicator against the translator-line stand-in on a pty (needs the pty shim preloaded).
    /// </summary>
    public class RS485CommunicatorTests
    {
        [Fact]
        public void Connect_FindsTheUnits_AndTagsArriveWithTheirUnit_InvalidTypesDropped()
        {
            using (var folder = new TempFolder())
            using (var line = new RS485Communicator())
            {
                var standIn = new Rs485Server(3, 7);
                string link = Path.Combine(folder.Path, "ttyUSB1");
                standIn.Start(link);
                var tags = new BlockingCollection<string>();
                // The format is the unit, the type as two hex digits, then the id as hex, for
                // example "7 20 0102030405".
                line.TagRead += (id, type, unit) => tags.Add($"{unit} {type:X2} {string.Concat(id.Select(b => b.ToString("X2")))}");
                try
                {
                    line.Connect(link);
                    Assert.True(SpinWait.SpinUntil(() => !line.IsInitializing, 7000));
                    Assert.True(line.Working);
                    Assert.Equal(2, line.NumReadersFound);
                    Assert.Equal(Rs485Server.Firmware(3), line.FirstFirmwareVersion);

                    // Type 0x55 with a 2-byte id is dropped, so the first tag taken is the 0x20
                    // one from unit 7.
                    standIn.Feed("7 55 0A0B");
                    standIn.Feed("7 20 0102030405");
                    Assert.True(tags.TryTake(out string tag, 3000));
                    Assert.Equal("7 20 0102030405", tag);
                }
                finally
                {
                    line.Disconnect();
                    standIn.Stop();
                }
            }
        }

        [Fact]
        public void Checks_KeepALineWhoseUnitsAnswerConnected_AndEndOneWhoseUnitsWentOff()
        {
            using (var folder = new TempFolder())
            using (var healthy = new RS485Communicator())
            using (var goneOff = new RS485Communicator())
            {
                // healthy uses units 3 and 7 on ttyUSB1, and goneOff uses unit 5 on ttyUSB2.
                var standIns = new[] { new Rs485Server(3, 7), new Rs485Server(5) };
                var tags = new BlockingCollection<byte>();
                int initializingChanges = 0;
                healthy.TagRead += (id, type, unit) => tags.Add(unit);
                // Counts IsInitializing changes on the healthy line only.
                healthy.PropertyChanged += (s, e) => { if (e.PropertyName == nameof(healthy.IsInitializing)) initializingChanges++; };
                try
                {
                    standIns[0].Start(Path.Combine(folder.Path, "ttyUSB1"));
                    standIns[1].Start(Path.Combine(folder.Path, "ttyUSB2"));
                    healthy.Connect(Path.Combine(folder.Path, "ttyUSB1"));
                    goneOff.Connect(Path.Combine(folder.Path, "ttyUSB2"));
                    Assert.True(SpinWait.SpinUntil(() => !healthy.IsInitializing && !goneOff.IsInitializing, 7000));
                    standIns[1].Stop();

                    // Five checks five seconds apart without an answer end the connection; the line
                    // whose units answer stays connected past its own fifth check and reads tags.
                    Assert.True(SpinWait.SpinUntil(() => !goneOff.IsConnected, 40000));
                    // The healthy line is still connected for six more seconds.
                    Assert.False(SpinWait.SpinUntil(() => !healthy.IsConnected, 6000));
                    standIns[0].Feed("7 20 0102030405");
                    Assert.True(tags.TryTake(out byte unit, 3000));
                    Assert.Equal(7, unit);
                    // Exactly two changes, on and then off during connect, so the later checks do
                    // not set IsInitializing again.
                    Assert.Equal(2, initializingChanges);

                    // Once its units are back, the ended line connects again.
                    standIns[1] = new Rs485Server(5);
                    standIns[1].Start(Path.Combine(folder.Path, "ttyUSB2"));
                    // The same instance that ended on its own connects again and finds the one
                    // unit.
                    goneOff.Connect(Path.Combine(folder.Path, "ttyUSB2"));
                    Assert.True(SpinWait.SpinUntil(() => !goneOff.IsInitializing, 7000));
                    Assert.Equal(1, goneOff.NumReadersFound);
                }
                finally
                {
                    healthy.Disconnect();
                    foreach (var standIn in standIns)
                        standIn.Stop();
                }
            }
        }

        [Fact]
        public void Connect_AfterDisconnect_FindsTheUnitsAgain_AndReadsTags()
        {
            using (var folder = new TempFolder())
            using (var line = new RS485Communicator())
            {
                var standIn = new Rs485Server(3, 7);
                string link = Path.Combine(folder.Path, "ttyUSB1");
                standIn.Start(link);
                var tags = new BlockingCollection<byte>();
                line.TagRead += (id, type, unit) => tags.Add(unit);
                try
                {
                    line.Connect(link);
                    Assert.True(SpinWait.SpinUntil(() => !line.IsInitializing, 7000));
                    // Disconnect and Connect on the same instance run discovery again: it finds
                    // both units, and tags from unit 3 arrive.
                    line.Disconnect();

                    line.Connect(link);
                    Assert.True(SpinWait.SpinUntil(() => !line.IsInitializing, 7000));
                    Assert.True(line.Working);
                    Assert.Equal(2, line.NumReadersFound);
                    standIn.Feed("3 20 0102030405");
                    Assert.True(tags.TryTake(out byte unit, 3000));
                    Assert.Equal(3, unit);
                }
                finally
                {
                    line.Disconnect();
                    standIn.Stop();
                }
            }
        }

        [Fact]
        public void Connect_WithNothingAnswering_EndsNotWorking_AfterTheWindow()
        {
            using (var folder = new TempFolder())
            using (var silent = new Pty(Path.Combine(folder.Path, "ttyUSB1")))
            using (var line = new RS485Communicator())
            {
                // Nothing ever answers, yet IsInitializing is already true when Connect returns,
                // so discovery runs after Connect has returned.
                line.Connect(silent.LinkPath);
                Assert.True(line.IsInitializing);

                Assert.True(SpinWait.SpinUntil(() => !line.IsInitializing, 7000));
                // Once the window closes with no answer, Working is false and no readers are
                // found.
                Assert.False(line.Working);
                Assert.Equal(0, line.NumReadersFound);
                // The window clears IsInitializing just before it closes the port.
                Assert.True(SpinWait.SpinUntil(() => !line.IsConnected, 2000));
            }
        }
    }
}
