using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Generic_RFID.Interfaces;
using Generic_RFID.Models;
using Generic_RFID.Utilities;
using ReaderStandIn;
using Xunit;

namespace Suite.Tests.GenericRFID
{
    /// <summary>
    /// Communicator against the reader stand-in on a pty (needs the pty shim preloaded).
    /// </summary>
    public class CommunicatorTests
    {
        sealed class ReaderOnPty : IDisposable
        {
            readonly TempFolder folder = new TempFolder();
            public readonly ReaderServer Reader;
            public readonly Communicator Rfid = new Communicator();
            public readonly Commandset Commandset;
            /// <summary>
            /// TagRead may be raised on another thread; TryTake with a timeout hands the tag over
            /// to the test thread.
            /// </summary>
            public readonly BlockingCollection<TagReadEventArgs> Tags = new BlockingCollection<TagReadEventArgs>();

            public ReaderOnPty(ReaderModel model = ReaderModel.L57x, bool tagType = true, bool checksum = true)
            {
                Reader = new ReaderServer(model, tagType, checksum);
                string link = Path.Combine(folder.Path, "ttyUSB0");
                Reader.Start(link);
                Commandset = Rfid.Connect(link);
                // The handler is added after Connect returns, so only tags read after connecting
                // are queued.
                Rfid.TagRead += (s, e) => Tags.Add(e);
            }

            public TagReadEventArgs Read(string typed)
            {
                Assert.StartsWith("Sent", Reader.Feed(typed));
                Assert.True(Tags.TryTake(out TagReadEventArgs tag, 3000), "no tag read");
                return tag;
            }

            public void Dispose()
            {
                Rfid.Disconnect();
                Reader.Stop();
                folder.Dispose();
            }
        }

        [Theory]
        [InlineData(ReaderModel.L57x, typeof(Commandset57x), true)]
        [InlineData(ReaderModel.L6xx, typeof(Commandset6xx_232), false)]
        [InlineData(ReaderModel.L6xxMulti, typeof(CommandSet6xx_multi_232), true)]
        public void Connect_ChoosesTheCommandSetByFirmware_AndReadsItsConfig(ReaderModel model, Type commandset, bool hasTagType)
        {
            using (var line = new ReaderOnPty(model))
            {
                Assert.IsType(commandset, line.Commandset);
                Assert.Same(line.Commandset, line.Rfid.ConnectedReader);
                Assert.True(line.Rfid.IsConnected);
                Assert.Equal("V" + line.Reader.Firmware, line.Commandset.Firmware);
                Assert.True(line.Rfid.HasChecksum);
                Assert.Equal(hasTagType, line.Rfid.HasTagType);
                Assert.Equal(model == ReaderModel.L57x, line.Commandset.CustomNamesEnabled);
            }
        }

        /// <summary>
        /// The ISO number 999 000000012345 comes back as id bytes whose hex digits spell
        /// 9990000000012345; with the type turned off, or on an L6xx, the tag gets type 32; the
        /// multi model keeps 0x13 with the checksum off.
        /// </summary>
        [Theory]
        [InlineData(ReaderModel.L57x, true, true, "09 999 000000012345", 0x09, "9990000000012345")]
        [InlineData(ReaderModel.L57x, false, false, "0102030405", 32, "0102030405")]
        [InlineData(ReaderModel.L6xx, true, true, "13 AB00CD", 32, "AB00CD")]
        [InlineData(ReaderModel.L6xxMulti, true, false, "13 AB00CD", 0x13, "AB00CD")]
        public void TypedTag_IsRead_WithTheTypeAndChecksumTheConfigSets(ReaderModel model, bool tagType, bool checksum, string typed, byte type, string id)
        {
            using (var line = new ReaderOnPty(model, tagType, checksum))
            {
                Transponder tag = line.Read(typed).TagInfo;
                Assert.Equal((int)type, (int)tag.Type.Type);
                Assert.Equal(id, string.Concat(tag.ID.Select(b => b.ToString("X2"))));
            }
        }

        [Fact]
        public void Frame_WithABadChecksum_IsNotValid()
        {
            using (var line = new ReaderOnPty())
            {
                // The frame is type "20", id "0102030405" and a final check character; changing
                // "F" to "E" makes it invalid.
                Assert.True(line.Rfid.IsValidFrame("200102030405F".ToList(), out byte type, out byte[] id));
                Assert.False(line.Rfid.IsValidFrame("200102030405E".ToList(), out type, out id));
                // The id is still filled from the rejected frame.
                Assert.Equal(new byte[] { 1, 2, 3, 4, 5 }, id);
            }
        }

        [Fact]
        public void SoftwareTrigger_FinishesWithTheNextTag_OrWithoutOneWhenNoneComes()
        {
            using (var line = new ReaderOnPty())
            using (var trigger = new SoftwareTrigger(line.Rfid))
            {
                var results = new BlockingCollection<SoftwareTriggerResult>();
                trigger.Finished += (s, result) => results.Add(result);

                // The first Start ends with the tag fed after it; the second gets no tag and still
                // raises Finished with TagRead false, so the trigger ends on its own timeout, and
                // the 5-second wait has to be longer than that timeout.
                trigger.Start();
                line.Reader.Feed("0A0B0C0D0E");
                Assert.True(results.TryTake(out SoftwareTriggerResult read, 3000));
                Assert.True(read.TagRead);
                Assert.Equal(new byte[] { 0x0A, 0x0B, 0x0C, 0x0D, 0x0E }, read.TagInfo.ID);

                trigger.Start();
                Assert.True(results.TryTake(out SoftwareTriggerResult none, 5000));
                Assert.False(none.TagRead);
            }
        }

        [Theory]
        [InlineData(ErrorReasons.NoOrLowBattery)]
        [InlineData(ErrorReasons.ButtonPressed)]
        [InlineData(ErrorReasons.ReaderIsNotReady)]
        public void SoftwareTrigger_Refused_RaisesErrorWithTheReason(ErrorReasons reason)
        {
            using (var line = new ReaderOnPty())
            using (var trigger = new SoftwareTrigger(line.Rfid))
            {
                var errors = new BlockingCollection<ErrorReasons>();
                trigger.Error += (s, e) => errors.Add(e.Reason);
                line.Reader.Feed("refuse " + (int)reason);

                trigger.Start();
                Assert.True(errors.TryTake(out ErrorReasons raised, 3000));
                Assert.Equal(reason, raised);
            }
        }

        [Fact]
        public void UploadedNames_AreDownloadedAgain()
        {
            using (var line = new ReaderOnPty())
            {
                Commandset reader = line.Commandset;
                // Inside a batch each upload answers "sOK"; ClearCustomNames answers "EOK" and
                // wipes "Gate", so the download below is expected to give only Stable and Cow 7,
                // in upload order, with the ISO id in its spaced form and type 9.
                Assert.Equal("sOK", new string(line.Rfid.DoCommand(reader.StartBatch())));
                Assert.Equal("sOK", new string(line.Rfid.DoCommand(reader.UploadCustomName(0x20, "0102030405", "Gate"))));
                Assert.Equal("EOK", new string(line.Rfid.DoCommand(reader.ClearCustomNames())));
                Assert.Equal("sOK", new string(line.Rfid.DoCommand(reader.UploadCustomName(0x20, "0A0B0C0D0E", "Stable"))));
                Assert.Equal("sOK", new string(line.Rfid.DoCommand(reader.UploadCustomName(0x09, "999 000000012345", "Cow 7"))));
                Assert.Equal("sOK", new string(line.Rfid.DoCommand(reader.StopBatch())));

                using (var download = new CustomNameDownload(line.Rfid))
                {
                    var done = new BlockingCollection<List<Transponder>>();
                    download.Finished += (s, names) => done.Add(names);
                    download.Start();
                    Assert.True(done.TryTake(out List<Transponder> names, 3000));
                    Assert.Equal(new[] { "Stable 0A0B0C0D0E 32", "Cow 7 999 000000012345 9" },
                        names.Select(t => $"{t.CustomName} {t.FriendlyString} {(int)t.Type.Type}"));
                }
            }
        }

        [Fact]
        public void DownloadStartedAgain_GivesEachNameOnce_AndANameWithOKDoesNotEndIt()
        {
            using (var line = new ReaderOnPty())
            using (var download = new CustomNameDownload(line.Rfid))
            {
                Commandset reader = line.Commandset;
                line.Rfid.DoCommand(reader.StartBatch());
                // "BOOK" contains "OK" and must not end the download early; running the download
                // twice gives both names exactly once each time, so nothing is left over from the
                // first run.
                line.Rfid.DoCommand(reader.UploadCustomName(0x20, "0102030405", "BOOK"));
                line.Rfid.DoCommand(reader.UploadCustomName(0x20, "0A0B0C0D0E", "Stable"));
                line.Rfid.DoCommand(reader.StopBatch());

                var done = new BlockingCollection<List<Transponder>>();
                download.Finished += (s, names) => done.Add(names);
                for (int i = 0; i < 2; i++)
                {
                    download.Start();
                    Assert.True(done.TryTake(out List<Transponder> names, 3000));
                    Assert.Equal(new[] { "BOOK", "Stable" }, names.Select(t => t.CustomName));
                }
            }
        }

        [Fact]
        public void Connect_AfterNoFirmwareReply_OrAnUnsupportedModel_WorksAgainOnTheSameCommunicator()
        {
            using (var folder = new TempFolder())
            {
                string link = Path.Combine(folder.Path, "ttyUSB0");
                var rfid = new Communicator();
                string firmware = null;
                using (var pty = new Pty(link))
                {
                    // Each line the Communicator sends is answered with the firmware text plus
                    // "\r" once firmware is set; before that, nothing is answered.
                    pty.LineReceived += command => { if (firmware != null) pty.Write(Encoding.ASCII.GetBytes(firmware + "\r")); };
                    // No answer makes Connect return null; the unsupported firmware then throws,
                    // and IsConnecting is false again, so a failed attempt leaves the Communicator
                    // ready to retry.
                    Assert.Null(rfid.Connect(link));
                    firmware = "VL650665N 1.00OK";
                    Assert.Throws<NotSupportedException>(() => rfid.Connect(link));
                    Assert.False(rfid.IsConnecting);
                }
                var reader = new ReaderServer();
                reader.Start(link);
                try
                {
                    Assert.IsType<Commandset57x>(rfid.Connect(link));
                }
                finally
                {
                    rfid.Disconnect();
                    reader.Stop();
                }
            }
        }

        [Fact]
        public void TagDuringConfig_AndMalformedLines_AreNoTags_AndReadingGoesOn()
        {
            using (var folder = new TempFolder())
            using (var pty = new Pty(Path.Combine(folder.Path, "ttyUSB0")))
            {
                // A 57x (type and checksum on) that sends a tag just before its config reply.
                pty.LineReceived += command => pty.Write(Encoding.ASCII.GetBytes(command == "V"
                    ? "VL573 1.00OK\r" : "200102030405F\rC40" + new string('0', 26) + "\r"));
                // TagRead is subscribed before Connect here, so the valid frame sent during the
                // config exchange would be queued if it were reported as a tag.
                var rfid = new Communicator();
                var tags = new BlockingCollection<TagReadEventArgs>();
                rfid.TagRead += (s, e) => tags.Add(e);
                try
                {
                    Assert.IsType<Commandset57x>(rfid.Connect(pty.LinkPath));
                    // An empty line, the non-hex "20XYZ" and the short "2" come before the valid
                    // frame; the first tag taken has to be 0A..0E, so none of the earlier lines
                    // raised TagRead.
                    pty.Write(Encoding.ASCII.GetBytes("\r20XYZ\r2\r200A0B0C0D0EC\r"));
                    Assert.True(tags.TryTake(out TagReadEventArgs tag, 3000), "no tag read");
                    Assert.Equal(new byte[] { 0x0A, 0x0B, 0x0C, 0x0D, 0x0E }, tag.TagInfo.ID);
                }
                finally
                {
                    rfid.Disconnect();
                }
            }
        }

        [Fact]
        public void SetSendTagType_RewritesOnlyItsConfigByte()
        {
            using (var line = new ReaderOnPty(tagType: false))
            {
                // The raw "C" reply holds the config; characters 15 and 16 go from "20" to "00"
                // after SetSendTagType(true), everything else stays the same, and a typed tag then
                // keeps its 0x13 type.
                string before = new string(line.Rfid.DoCommand("C"));
                Assert.False(line.Rfid.HasTagType);

                Assert.True(line.Commandset.SetSendTagType(line.Rfid, true));

                string after = new string(line.Rfid.DoCommand("C"));
                Assert.True(line.Rfid.HasTagType);
                Assert.Equal(("20", "00"), (before.Substring(15, 2), after.Substring(15, 2)));
                Assert.Equal(before.Remove(15, 2), after.Remove(15, 2));
                Assert.Equal(0x13, (int)line.Read("13 AB00CD").TagInfo.Type.Type);
            }
        }
    }
}
