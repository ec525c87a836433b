/*
 * Exercises the custom-name generator through its MainFormViewModel and its windows: loading,
 * appending, editing and saving name files, and the reader jobs (connecting, tag reads, batches,
 * refused triggers, upload and download) against a ReaderServer on a link in a temp folder. The
 * nested Generator class pairs a fresh TempFolder with a view model and turns each
 * NotificationSent event into a "Type Parameter" string in a blocking queue. On Dispose it
 * disconnects, then stops the reader, then deletes the folder. Private fields and methods are
 * reached through reflection, with the Field helper imported from GeneratorRulesTests.
 */
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ApplicationShared.Controls;
using DevComponents.DotNetBar;
using Reader_CN_Generator.ViewModels;
using Reader_CN_Generator.Views;
using Reader_CN_Processor.Models;
using Reader_CN_Upload.ViewModels;
using Reader_CN_Upload.Views;
using ReaderStandIn;
using Xunit;
using static Suite.Tests.ReaderCNGenerator.GeneratorRulesTests;

namespace Suite.Tests.ReaderCNGenerator
{
    /// <summary>
    /// The generator's jobs through its view model and main window, the reader ones against the
    /// reader stand-in on a pty (needs the pty shim preloaded).
    /// </summary>
    public class GeneratorJobsTests
    {
        /// <summary>
        /// Semicolon-separated with a header; the second record has an empty custom name, which
        /// makes the file incomplete for saving.
        /// </summary>
        private const string FileA = "Transponder type;Transponder code;Custom name\nTrovan Unique;0102030405;Gate\nTrovan Unique;0A0B0C0D0E;\n";
        /// <summary>
        /// Comma-separated; its first code repeats one in FileA, so appending it adds only the PSK1
        /// record, and Gate keeps its name.
        /// </summary>
        private const string FileB = "type,code,name\nTrovan Unique,0102030405,Dup\nPSK1,1111111111,Psk\n";

        private sealed class Generator : System.IDisposable
        {
            public readonly TempFolder Folder = new TempFolder();
            public readonly MainFormViewModel Model = new MainFormViewModel(new Form());
            /// <summary>
            /// Blocking, so Note can wait for a notification raised on another thread.
            /// </summary>
            public readonly BlockingCollection<string> Notes = new BlockingCollection<string>();
            public ReaderServer Reader;
            public string Link;

            public Generator()
            {
                // A notification without a parameter still ends in a space, as the expected
                // "SEND_TAGTYPE_ENABLED " shows.
                Model.NotificationSent += (s, e) => Notes.Add(e.Type + " " + e.Parameter);
            }

            /// <summary>
            /// Starts a ReaderServer of the given model on a ttyUSB0 path inside the temp folder
            /// and connects the view model to it; the connect test passes tagType false to see the
            /// view model switch it on.
            /// </summary>
            public void Connect(ReaderModel model = ReaderModel.L57x, bool tagType = true)
            {
                Reader = new ReaderServer(model, tagType);
                // The link lives in the temp folder, so it is removed together with the folder.
                Link = Path.Combine(Folder.Path, "ttyUSB0");
                Reader.Start(Link);
                Model.Connect(Link);
            }

            public string Note()
            {
                // Waits up to 4 seconds, then fails the test with a message instead of blocking
                // forever.
                Assert.True(Notes.TryTake(out string note, 4000), "no notification");
                return note;
            }

            public string[] Names()
            {
                // Flattens the records to id=name strings in record order, with nothing after the
                // equals sign for an unnamed tag.
                return Model.CustomNameFile.CustomNameRecords.Select(r => r.TransponderID + "=" + r.CustomName).ToArray();
            }

            public void Dispose()
            {
                // Disconnects only when connected, so the view model lets go of the link before
                // the reader stops; Reader is null when a test never called Connect.
                if (Model.IsConnected())
                {
                    Model.Disconnect();
                }
                Reader?.Stop();
                Folder.Dispose();
            }
        }

        [Fact]
        public void ImportAppendEditAndNew_ChangeTheRecords()
        {
            using (var g = new Generator())
            {
                // Write returns the file's full path, which LoadFile reads.
                g.Model.LoadFile(g.Folder.Write("a.csv", FileA));
                Assert.Equal(new[] { "0102030405=Gate", "0A0B0C0D0E=" }, g.Names());

                // AppendFile returns how many records it added: the repeated code is skipped and
                // keeps its FileA name, so only 1111111111 counts.
                Assert.Equal(1, g.Model.AppendFile(g.Folder.Write("b.csv", FileB)));
                g.Model.SetCustomName("0A0B0C0D0E", "Stable");
                Assert.Equal(new[] { "0102030405=Gate", "0A0B0C0D0E=Stable", "1111111111=Psk" }, g.Names());

                g.Model.NewFile();
                // NewFile leaves no records at all.
                Assert.False(g.Model.CustomNameFile.HasAny);
            }
        }

        [Fact]
        public void Save_RefusesAnIncompleteFile_AndWritesACompleteOne()
        {
            using (var g = new Generator())
            {
                g.Model.LoadFile(g.Folder.Write("a.csv", FileA));
                // Saving fails while any record has an empty name; any exception type is accepted.
                Assert.ThrowsAny<System.Exception>(() => g.Model.SaveFile(g.Folder.Path, "out.csv"));
                g.Model.SetCustomName("0A0B0C0D0E", "Stable");
                g.Model.SaveFile(g.Folder.Path, "out.csv");
                // The saved file must equal FileA with the name filled in, line for line, so the
                // separator, the header and the order are kept.
                Assert.Equal(FileA.Replace("0D0E;", "0D0E;Stable").TrimEnd('\n').Split('\n'), File.ReadAllLines(Path.Combine(g.Folder.Path, "out.csv")));

                // The save dialog ends with No, not a crash, when the file cannot be written.
                using (var dialog = new SaveCNFileDialog(g.Model.CustomNameFile, true))
                {
                    // The private location is pointed at a folder that does not exist, so the
                    // write fails.
                    typeof(SaveCNFileDialog).GetField("location", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(dialog, Path.Combine(g.Folder.Path, "none"));
                    // SaveNow is invoked directly, so the dialog never has to be shown.
                    typeof(SaveCNFileDialog).GetMethod("SaveNow", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, null);
                    Assert.Equal(DialogResult.No, dialog.DialogResult);
                }
            }
        }

        [Fact]
        public void MainWindow_StartsNotConnectedWithTheLogCollapsed_ShowsDuplicatesInTheLog_AndSwitchesToDutch()
        {
            // Saved because the language switch below changes the thread's cultures, which would
            // leak into later tests.
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            using (var window = new Reader_CN_Generator.Views.ReaderCNGenerator())
            {
                try
                {
                    var status = Field<Label>(window, "lblStatus");
                    var log = Field<ExpandablePanel>(window, "pnlLog");
                    Assert.Equal("Not connected", status.Text);
                    Assert.False(log.Expanded);

                    // Logging a duplicate must add its text to the log and expand the collapsed
                    // log panel.
                    Field<MainFormViewModel>(window, "viewmodel").OnLogMessage(MainFormViewModel.LogMessages.DuplicateTag, "0102030405");
                    Assert.Contains("Duplicate tag on the reader: 0102030405", Field<TextBox>(window, "txtLog").Text);
                    Assert.True(log.Expanded);

                    // A double-click on a column header's content (row -1) opens no record.
                    window.GetType().GetMethod("DataGridView_CellContentDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(window, new object[] { Field<DataGridView>(window, "dataGridView"), new DataGridViewCellEventArgs(1, -1) });

                    // SetLanguage on the ribbon is expected to translate the status label at once.
                    Field<ComportRibbonControl>(window, "ribbonControl").SetLanguage(new CultureInfo("nl"));
                    Assert.Equal("Niet verbonden", status.Text);
                }
                finally
                {
                    // Both cultures are reset to the saved UI culture.
                    Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = culture;
                }
            }
        }

        [Fact]
        public void Connect_SwitchesTagTypeOn_AndTagReadsAddRowsWithADuplicateWarning()
        {
            using (var g = new Generator())
            {
                // The reader starts with tag type off, so the first notification must be the view
                // model switching it on.
                g.Connect(tagType: false);
                Assert.Equal("SEND_TAGTYPE_ENABLED ", g.Note());
                Assert.True(g.Model.IsConnected());
                Assert.True(g.Model.HasTagType);

                // The same code is fed twice: it is kept once, and the second read raises
                // TAG_ALREADY_ADDED with the code.
                g.Reader.Feed("0102030405");
                g.Reader.Feed("0102030405");
                Assert.Equal("TAG_ALREADY_ADDED 0102030405", g.Note());
                Assert.Equal(new[] { "0102030405=" }, g.Names());
            }
        }

        [Fact]
        public void Connect_ToAPortWithoutAReader_FailsAndStaysDisconnected()
        {
            using (var g = new Generator())
            {
                // A path in the temp folder where no reader was started.
                g.Model.Connect(Path.Combine(g.Folder.Path, "none"));
                // Only the note's type is checked, not its parameter.
                Assert.StartsWith("CONNECT_FAILED", g.Note());
                Assert.False(g.Model.IsConnected());
            }
        }

        [Fact]
        public void BatchOn57x_AutoScansWithTheSoftwareTrigger_NamesTheTags_AndCompletes()
        {
            using (var g = new Generator())
            {
                g.Connect();
                // Arguments come in the Batch constructor's order: start 1, size 2, the pattern
                // and step 1; on an L57x the batch turns auto-scanning on.
                g.Model.StartBatch(1, 2, "Cow-{0}", 1);
                Assert.True(g.Model.IsAutoScanning);

                g.Reader.Feed("0102030405");
                // The pause lets the first read be handled before the second; names follow read
                // order, Cow-1 then Cow-2.
                Thread.Sleep(300);
                g.Reader.Feed("0A0B0C0D0E");
                // The second read fills the batch of two.
                Assert.Equal("BATCH_COMPLETED ", g.Note());
                // Gives the last name time to reach the records after the completion note.
                Thread.Sleep(200);
                Assert.Equal(new[] { "0102030405=Cow-1", "0A0B0C0D0E=Cow-2" }, g.Names());
                Assert.False(g.Model.BatchInProgress);
            }
        }

        [Theory]
        [InlineData(0, "LOW_OR_NO_BATTERY ")]
        [InlineData(1, "BUTTON_PRESSED ")]
        [InlineData(2, "READER_NOT_READY ")]
        public void RefusedTrigger_IsReportedForTheUserToStopOrContinue(int code, string note)
        {
            using (var g = new Generator())
            {
                g.Connect();
                // Fed before StartBatch, so the reader answers the batch's trigger with the given
                // refusal code.
                g.Reader.Feed("refuse " + code);
                g.Model.StartBatch(1, 2, "Cow-{0}", 1);
                Assert.Equal(note, g.Note());

                // After a refusal the batch goes on when asked, and the next read still gets the
                // first name, Cow-1.
                g.Model.ContinueBatch();
                g.Reader.Feed("0102030405");
                Thread.Sleep(500);
                Assert.Equal(new[] { "0102030405=Cow-1" }, g.Names());
            }
        }

        [Fact]
        public void UploadThenDownload_ReplacesTheReadersNames_AndDownloadedDuplicatesAreLogged()
        {
            using (var g = new Generator())
            {
                g.Connect();
                // FileA with the second name filled in, so every record has a name to upload.
                g.Model.LoadFile(g.Folder.Write("a.csv", FileA.Replace("0D0E;", "0D0E;Stable")));
                // The port name is read while still connected; the view model then lets go of the
                // port before UploadSilent opens it.
                string port = g.Model.GetPortName();
                g.Model.Disconnect();
                Assert.True(ReaderCNUploader.UploadSilent(port, g.Model.CustomNameFile));
                g.Model.Connect(port);

                g.Model.DownloadCustomNames();
                // Gives DownloadCustomNames a second to fill the records from the reader.
                Thread.Sleep(1000);
                Assert.Equal(new[] { "0102030405=Gate", "0A0B0C0D0E=Stable" }, g.Names());

                var logged = new BlockingCollection<object>();
                g.Model.LogMessage += (s, e) => logged.Add(e.Data);
                // The private Communicator sends raw commands past the view model.
                var rfid = Field<Generic_RFID.Utilities.Communicator>(g.Model, "rfid");
                // Between the s1 and s0 commands, a name for a code already on the reader is
                // uploaded again, so the next download holds that code twice.
                rfid.DoCommand("s1");
                rfid.DoCommand(g.Model.ConnectedReader.UploadCustomName(0x20, "0102030405", "Again"));
                rfid.DoCommand("s0");
                g.Model.DownloadCustomNames();
                // The duplicate count is in the note, and the duplicated code is logged just once.
                Assert.Equal("DUPLICATE_TAG 1", g.Note());
                Assert.Equal("0102030405", Assert.Single(logged));
            }
        }

        [Fact]
        public void Upload_Fails_WhenTheReaderLeavesTheConfigOrANameUnanswered_OrIsGone()
        {
            using (var g = new Generator())
            using (var uploader = new ReaderCNUploader())
            {
                g.Connect();
                g.Model.LoadFile(g.Folder.Write("a.csv", FileA.Replace("0D0E;", "0D0E;Stable")));
                g.Model.Disconnect();
                // The uploader window's private view model is driven directly, on the link the
                // generator let go.
                var upload = Field<ReaderUploadViewModel>(uploader, "viewmodel");
                upload.Connect(g.Link);
                upload.SetFile(g.Model.CustomNameFile);

                // The feeds follow the test name's order: the config left unanswered, then a name
                // left unanswered, then the reader gone.
                g.Reader.Feed("mute C");
                Assert.False(upload.Upload(true));
                // Each name is sent 100 times, a second apart, before it counts as unanswered.
                g.Reader.Feed("mute s");
                Assert.False(upload.Upload(true));
                // With the reader stopped, Upload must also return false instead of throwing.
                g.Reader.Stop();
                Assert.False(upload.Upload(true));
                upload.Disconnect();
            }
        }

        [Fact]
        public void Reader6xx_ReadsTags_ButHasNoCustomNames()
        {
            using (var g = new Generator())
            {
                // An L6xx connects and reports tags, but it has no custom names.
                g.Connect(ReaderModel.L6xx);
                Assert.True(g.Model.IsConnected());
                Assert.False(g.Model.ConnectedReader.SupportsCustomNames);
                g.Reader.Feed("0102030405");
                Thread.Sleep(500);
                Assert.Equal(new[] { "0102030405=" }, g.Names());
            }
        }
    }
}
