/*
 * Refreshes the main form from its view model and handles the form's button, menu, grid and timer
 * events. Update pulls everything in one pass: the status text and its styling, the batch info,
 * the grid's data source, the auto-scan indicators and the buttons that depend on the reader
 * connection. Handlers edit one record through a dialog, start a new file, append records from a
 * file, save the log and download custom names from the reader. Upload releases the port by
 * disconnecting, then two one-shot one-second timers run a silent upload on that port and
 * reconnect afterwards. While auto scanning is on, the blink timer and the led_on flag toggle the
 * green LED.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Config;
using DevComponents.DotNetBar;
using CysavexFormsLocalization.Controls;
using CysavexIdTemplate;
using Reader_CN_Generator.Resources;
using Reader_CN_Generator.ViewModels;
using Reader_CN_Processor.Models;
using Reader_CN_Upload.Views;


namespace Reader_CN_Generator.Views
{
    public partial class ReaderCNGenerator : Office2007RibbonForm
    {
        /// <summary>
        /// Calls base.Update first, then rebuilds every view-derived piece of state from the view
        /// model. Re-assigning DataSource rebinds the grid to whatever record list the view model
        /// holds at this moment.
        /// </summary>
        private void Update()
        {
            base.Update();

            UpdateStatus();
            UpdateBatchInfo();
            dataGridView.DataSource = viewmodel.CustomNameFile.CustomNameRecords;
            dataGridView.Update();
            UpdateAutoScanning();
            UpdateConnectionDependentButton();
        }

        /// <summary>
        /// Update auto-scanning state and indicators.
        /// </summary>
        private void UpdateAutoScanning()
        {
            // When viewmodel is null, this method shows the disabled indicators instead of reading
            // from it.
            if (viewmodel != null && viewmodel.IsAutoScanning)
            {
                // Checking the timer's Enabled flag makes the switch-on branch run once per
                // transition. Later Update calls during scanning do not reset the images or pop up
                // the message again, and the tick handler owns the green image from then on.
                if (!tmrAutoScanBlink.Enabled)
                {
                    pbxAutoScanOffline.BackgroundImage =
                        global::Reader_CN_Generator.Properties.Resources.led_red_off;
                    pbxAutoScanOnline.BackgroundImage =
                        global::Reader_CN_Generator.Properties.Resources.led_green_on;
                    lblAutoScanning.Text = MyStrings.Instance.AutoscanEnabled;
                    tmrAutoScanBlink.Start();
                    ApplicationShared.Views.PopupForm.ShowPopup("Auto scanning enabled.");
                    led_on = true;
                }
            } else
            {
                // This branch runs on every Update while scanning is off. Stopping the timer here
                // also re-arms the switch-on branch for the next time scanning starts.
                pbxAutoScanOffline.BackgroundImage =
                    global::Reader_CN_Generator.Properties.Resources.led_red_on;
                pbxAutoScanOnline.BackgroundImage =
                    global::Reader_CN_Generator.Properties.Resources.led_green_off;
                lblAutoScanning.Text = MyStrings.Instance.AutoscanDisabled;
                tmrAutoScanBlink.Stop();
            }
        }

        /// <summary>
        /// Download needs only a connected reader that supports custom names. Upload also needs at
        /// least one record and no incomplete records. For example, with 5 records and 1
        /// incomplete, download is enabled and upload is not.
        /// </summary>
        private void UpdateConnectionDependentButton()
        {
            btnDownloadFromReader.Enabled
                = viewmodel.IsConnected() && viewmodel.ConnectedReader.SupportsCustomNames;
            btnUploadToReader.Enabled
                = viewmodel.IsConnected() && viewmodel.ConnectedReader.SupportsCustomNames
                    && viewmodel.CustomNameFile.HasAny
                    && viewmodel.CustomNameFile.NumberOfRecordsIncomplete == 0;
        }

        /// <summary>
        /// Update colors and texts of status label.
        /// </summary>
        private void UpdateStatus()
        {
            // When there is no connection, firmware, checksum and tag type fall back to an empty
            // string and false, so the reader-specific view model values are not read.
            bool connected = viewmodel.IsConnected();
            string firmwareVersion = connected ? viewmodel.RfidFirmware : "";
            bool hasChecksum = connected ? viewmodel.HasChecksum : false;
            bool hasTagType = connected ? viewmodel.HasTagType : false;

            StringBuilder sb = new StringBuilder();

            // The status text is a chain of segments joined by StatusSeparator: an optional batch
            // size, then the port, firmware, safe or unsafe mode (from the checksum flag) and the
            // tag-type source; without a connection, only the not-connected text follows the batch
            // segment.
            if (viewmodel.BatchInProgress)
            {
                string batchInfo = MyStrings.Instance.StatusBatchInProgress;
                sb.Append(string.Format(batchInfo, viewmodel.CurrentBatch.Size));
                sb.Append(StatusSeparator);
            }

            if (connected)
            {
                string connectedTo = MyStrings.Instance.StatusConnectedTo;
                string firmware = MyStrings.Instance.StatusFirmwareVersion;
                string safeMode = MyStrings.Instance.StatusSafeMode;
                string unsafeMode = MyStrings.Instance.StatusUnsafeMode;
                string tagType = MyStrings.Instance.StatusTagTypeByReader;
                string default_tagType = MyStrings.Instance.StatusTagTypeDefault;
                sb.Append(string.Format(connectedTo, viewmodel.GetPortName()));
                sb.Append(StatusSeparator);
                sb.Append(string.Format(firmware, firmwareVersion));
                sb.Append(StatusSeparator);
                if (hasChecksum)
                {
                    sb.Append(safeMode);
                }
                else
                {
                    sb.Append(unsafeMode);
                }
                sb.Append(StatusSeparator);
                if (hasTagType)
                {
                    sb.Append(tagType);
                }
                else
                {
                    sb.Append(default_tagType);
                }

            }
            else
            {
                sb.Append(MyStrings.Instance.StatusNotConnected);
            }

            lblStatus.Text = sb.ToString();

            // Determine the styling for the status bar
            string styling = "";
            // The styling key combines the two flags, so there are four keys; for example, a batch
            // running while disconnected gives "disconnected_batch". If statusBarStyle is null, no
            // styling is applied.
            if (viewmodel.BatchInProgress)
            {
                if (connected) { styling = "connected_batch"; }
                else           { styling = "disconnected_batch"; }
            } else
            {
                if (connected) { styling = "connected_no_batch"; }
                else           { styling = "disconnected_no_batch"; }
            }

            statusBarStyle?.Update(styling);
        }

        private void DataGridView_CellContentDoubleClick(
            object sender, DataGridViewCellEventArgs e
        )
        {
            // A double-click on a column header's content comes with row index -1: no record.
            if (e.RowIndex < 0)
            {
                return;
            }
            // The bound item is cast with "as", and the fields are read from it directly on the
            // next lines.
            CustomNameRecordDTO selectedRecord
                = dataGridView.Rows[e.RowIndex].DataBoundItem as CustomNameRecordDTO;
            string transponderId = selectedRecord.TransponderID;
            string transponderType = selectedRecord.TransponderType.ToString();
            string customName = selectedRecord.CustomName;

            using (AddSingleCustomNameForm dialog
                    = new AddSingleCustomNameForm(transponderId, transponderType, customName)
            )
            {
                // On any result other than OK, customName keeps the record's current name, so
                // SetCustomName below writes back the unchanged value. Refresh then repaints the
                // grid with the stored name.
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    customName = dialog.CustomName;
                }
            }

            viewmodel.SetCustomName(transponderId, customName);
            dataGridView.Refresh();
        }

        private void Save_MouseEnter(object sender, EventArgs e)
        {
            // Hovering over Save turns the incomplete count dark red only when there are
            // incomplete records to warn about.
            if (viewmodel.CustomNameFile.NumberOfRecordsIncomplete > 0)
            {
                lblIncompleteCount.ForeColor = Color.DarkRed;
            }
        }

        private void Save_MouseLeave(object sender, EventArgs e)
        {
            // Gray is restored only if the enter handler turned the label red, so any other color
            // is left alone.
            if (lblIncompleteCount.ForeColor
                == Color.DarkRed
            )
            {
                lblIncompleteCount.ForeColor = Color.Gray;
            }
        }

        private void New_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show(
                MyStrings.Instance.ConfirmationNewFile,
                MyStrings.Instance.ConfirmationNewFileTitle,
                MessageBoxButtons.YesNo);
            // Any answer other than Yes leaves the current file untouched.
            if (result == DialogResult.Yes)
            {
                // Handle the user's choice to create a new file
                viewmodel.NewFile();
            }
        }

        private void Save_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // Only a right click opens the menu; the point (-150, -20) is relative to the
                // button, so the menu appears to its left and above it.
                saveContextMenu.Show(btnSave, new Point(-150, -20));
            }
        }
        private void QuickSaveContextMenuItem_Click(object sender, EventArgs e)
        {
            // Quick save hands the current file straight to CustomSave.
            SaveCNFileDialog.CustomSave(viewmodel.CustomNameFile);
        }

        private void AppendFromFile_Click(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                string fileName = openFileDialog.FileName;
                try {
                    // AppendFile returns how many tags from the chosen file already existed. A
                    // count of 0 shows nothing, 1 shows the single-tag message, and 3, for
                    // example, fills 3 into the multiple-tag message. Any exception thrown while
                    // appending is reported with its message.
                    int numberOfExistingTags = viewmodel.AppendFile(fileName);
                    if (numberOfExistingTags == 1)
                    {
                        MessageBox.Show(
                            MyStrings.Instance.ErrorAppendFileTagExistsSingle,
                            MyStrings.Instance.NotificationAppendFileSuccessTitle,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Asterisk
                        );
                    } else if (numberOfExistingTags > 1)
                    {
                        MessageBox.Show(
                            string.Format(
                                MyStrings.Instance.ErrorAppendFileTagExistsMultiple,
                                numberOfExistingTags
                            ),
                            MyStrings.Instance.NotificationAppendFileSuccessTitle,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Asterisk
                        );
                    }
                } catch (Exception ex) {
                    MessageBox.Show(string.Format(
                        MyStrings.Instance.ErrorAppendFileFailed, ex.Message
                    ));
                }
            }
        }

        /// <summary>
        /// Refresh info such as status bar when new language has been selected.
        /// </summary>
        private void RibbonControl_LanguageButtonClick(object sender, LanguageEventArgs e)
        {
            // Rebuilds the status text from MyStrings so it appears in the newly chosen language.
            UpdateStatus();

            // Updating status bar messed up the size and position of the expandable panel,
            // so re-set it here
            int animationTime = pnlLog.AnimationTime;
            // With animation time set to 0, collapsing and re-expanding the panel at width 331
            // makes it lay out again at once. The saved animation time is restored whether or not
            // the panel was expanded.
            if (pnlLog.Expanded)
            {
                pnlLog.Size = new Size(331, pnlLog.Size.Height);
                pnlLog.AnimationTime = 0;
                pnlLog.Expanded = false;
                pnlLog.Expanded = true;
            }
            pnlLog.AnimationTime = animationTime;

        }

        private void tmrAutoScanBlink_Tick(object sender, EventArgs e)
        { 
            // Each tick flips led_on and shows the matching green image. Because enabling sets
            // led_on to true, the first tick shows the LED off.
            led_on = !led_on;
            tmrAutoScanBlink.Start();
            pbxAutoScanOnline.BackgroundImage =
                (led_on) ?
                        global::Reader_CN_Generator.Properties.Resources.led_green_on
                        : global::Reader_CN_Generator.Properties.Resources.led_green_off;
        }

        private void btnDownloadFromReader_Click(object sender, EventArgs e)
        {
            // Confirmation is asked only when the file already holds records; any answer other
            // than Yes cancels the download.
            if (viewmodel.CustomNameFile.CustomNameRecords.Count > 0)
            {
                DialogResult answeredNo = MessageBox.Show(
                    MyStrings.Instance.ConfirmationDownloadCustomNames,
                    ApplicationShared.Resources.MyStrings.Instance.GenericWarningTitle,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Warning);
                if (answeredNo != DialogResult.Yes) { return; }
            }

            viewmodel.DownloadCustomNames();
        }

        private void btnShowHideLog_Click(object sender, EventArgs e)
        {
            pnlLog.Expanded = !pnlLog.Expanded;
        }

        private void btnClearLog_Click(object sender, EventArgs e)
        {
            txtLog.Clear();
        }

        private void btnSaveLog_Click(object sender, EventArgs e)
        {
            // The default name holds the current time with literal H, M and S markers; for
            // example, 14:05:09 becomes the time part 14H05M09S.
            SaveFileDialog saveFileDialog = new SaveFileDialog()
            {
                FileName = "Log_" + DateTime.Now.ToString("yyyy-MM-dd_HH'H'mm'M'ss'S'") + ".txt",
            };

            DialogResult result = saveFileDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                // The "saved to" line is appended before the write, so the saved file already
                // contains it.
                txtLog.AppendText(string.Format(
                    MyStrings.Instance.LogSavedTo,
                    saveFileDialog.FileName
                ));
                try
                {
                    viewmodel.SaveLogFile(saveFileDialog.FileName, txtLog.Text);
                }
                catch (Exception ex) when (ex is System.IO.IOException || ex is UnauthorizedAccessException)
                {
                    // The chosen place cannot be written (no such folder, no access).
                    MessageBox.Show(ex.Message, ApplicationShared.Resources.MyStrings.Instance.GenericErrorTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            saveFileDialog.Dispose();
        }

        /// <summary>
        /// The port name is captured before Disconnect, so the upload and the reconnect both use
        /// the port that was in use.
        /// </summary>
        private void btnUploadToReader_Click(object sender, EventArgs e)
        {
            // Disconnect so the upload app can take over
            string port = viewmodel.GetPortName();
            viewmodel.Disconnect();

            // Open the upload viewmodel
            Timer tmr1 = new Timer()
            {
                Interval = 1000
            };
            Timer tmr2 = new Timer()
            {
                Interval = 1000
            };

            // About one second after the disconnect, the first tick uploads silently. It then
            // starts tmr2, which reconnects about one second after the upload call returns.
            tmr1.Tick += delegate {
                // Stopping first makes each timer fire only once; it is then disposed.
                tmr1.Stop();
                tmr1.Dispose();
                // The file is read when the tick fires, so the upload sends the view model's file
                // as it is at that moment.
                CustomNameFileDTO cnFile = viewmodel.CustomNameFile;
                ReaderCNUploader.UploadSilent(port, cnFile);
                tmr2.Start();
            };
            tmr2.Tick += delegate {
                tmr2.Stop();
                tmr2.Dispose();
                viewmodel.Connect(port);
            };

            tmr1.Start();
        }

        protected override void Dispose(bool disposing)
        {
            // The designer's components container is disposed only on an explicit dispose, not
            // during finalization.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
