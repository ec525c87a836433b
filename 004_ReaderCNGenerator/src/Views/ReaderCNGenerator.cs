/*
 * Runs a ribbon window on top of a MainFormViewModel. The constructor builds the view model,
 * subscribes to its notification, property-change, connection and log events, and gives it to the
 * ribbon control. Handlers that may be raised off the UI thread re-enter themselves through Invoke
 * before they touch any control. Notifications become message boxes or a popup, and some ask the
 * user whether the running batch should stop or continue. The ribbon buttons start or abort
 * batches, import files and quick-save by calling the view model or shared dialogs, and
 * UpdateBatchInfo keeps button states and batch labels in step with the view model.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using ApplicationShared.Models;
using ApplicationShared.Controls;
using ApplicationShared.Utilities;
using Reader_CN_Generator.Resources;
using Reader_CN_Generator.ViewModels;
using ApplicationShared.Interfaces;

namespace Reader_CN_Generator.Views
{
    public partial class ReaderCNGenerator : Office2007RibbonForm
    {
        /// <summary>
        /// Wraps lblStatus. The constructor registers four named styles, one for each pairing of
        /// connected or disconnected with batch or no batch, so the status label can be recoloured
        /// by name.
        /// </summary>
        private StatusStyling statusBarStyle;
        /// <summary>
        /// Created in the constructor right after InitializeComponent, and disposed when the form
        /// closes. Every button handler and notification handler reaches the batch and the custom
        /// name file through it.
        /// </summary>
        private MainFormViewModel viewmodel;
        private bool led_on = false;

        private const string StatusSeparator = " | ";

        /// <summary>
        /// Designer-owned container for components such as the timer and dialogs. It stays null
        /// until the designer code creates it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The fields from here on are designer controls. Numbered names like buttonItem12 or
        /// galleryContainer3 are used as they stand. The members with a 2 suffix (btnNew2,
        /// btnImportFromFile2, btnAppendFromFile2, btnSave2) are second copies that UpdateBatchInfo
        /// enables and disables together with their ribbon counterparts.
        /// </summary>
        private System.Windows.Forms.DataGridView dataGridView;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.Panel pnlStatusBar;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Panel pnlBody;
        private System.Windows.Forms.Label lblIncompleteCount;
        private System.Windows.Forms.ContextMenuStrip saveContextMenu;
        private System.Windows.Forms.ToolStripMenuItem quickSaveContextMenuItem;
        /// <summary>
        /// Shared ribbon control that gets the view model through SetModel in the constructor,
        /// after all the view-model handlers on this form are attached.
        /// </summary>
        private ApplicationShared.Controls.ComportRibbonControl ribbonControl;
        private DevComponents.DotNetBar.ApplicationButton appButton;
        private DevComponents.DotNetBar.ItemContainer appButtonItemContainer;
        private DevComponents.DotNetBar.ButtonItem btnNew2;
        private DevComponents.DotNetBar.ButtonItem btnImportFromFile2;
        private DevComponents.DotNetBar.ButtonItem btnAppendFromFile2;
        private DevComponents.DotNetBar.StyleManager styleManager;
        private DevComponents.DotNetBar.RibbonPanel ribbonPanelActions;
        private DevComponents.DotNetBar.RibbonTabItem ribbonTabActions;
        private DevComponents.DotNetBar.RibbonBar ribbonBarBatch;
        private DevComponents.DotNetBar.ButtonItem btnStartBatch;
        private DevComponents.DotNetBar.ButtonItem btnAbortBatch;
        private DevComponents.DotNetBar.RibbonBar ribbonBarFile;
        private DevComponents.DotNetBar.ButtonItem btnNew;
        private DevComponents.DotNetBar.ButtonItem btnImportFromFile;
        private DevComponents.DotNetBar.ButtonItem btnAppendFromFile;
        private DevComponents.DotNetBar.ItemContainer icontBatchStats;
        private DevComponents.DotNetBar.ItemContainer icontBatchStatsLabels;
        private DevComponents.DotNetBar.LabelItem lblCurrentBatch;
        private DevComponents.DotNetBar.LabelItem lblRecordCount;
        private DevComponents.DotNetBar.ItemContainer icontBatchStatsValues;
        private DevComponents.DotNetBar.LabelItem lblCurrentBatchValue;
        private DevComponents.DotNetBar.LabelItem lblRecordCountValue;
        private DevComponents.DotNetBar.ItemContainer icontBatchInfo;
        private DevComponents.DotNetBar.ItemContainer icontBatchStatus;
        private DevComponents.DotNetBar.LabelItem lblBatchInProgress;
        private DevComponents.DotNetBar.ItemContainer itemContainer1;
        private DevComponents.DotNetBar.ItemContainer itemContainer4;
        private DevComponents.DotNetBar.ButtonItem buttonItem12;
        private DevComponents.DotNetBar.ButtonItem buttonItem13;
        private DevComponents.DotNetBar.ButtonItem buttonItem4;
        private DevComponents.DotNetBar.ButtonItem buttonItem5;
        private DevComponents.DotNetBar.ButtonItem buttonItem6;
        private DevComponents.DotNetBar.ButtonItem buttonItem7;
        private DevComponents.DotNetBar.GalleryContainer galleryContainer1;
        private DevComponents.DotNetBar.LabelItem labelItem8;
        private DevComponents.DotNetBar.ButtonItem buttonItem8;
        private DevComponents.DotNetBar.ButtonItem buttonItem9;
        private DevComponents.DotNetBar.ButtonItem buttonItem10;
        private DevComponents.DotNetBar.ButtonItem buttonItem11;
        private DevComponents.DotNetBar.ItemContainer itemContainer5;
        private DevComponents.DotNetBar.ButtonItem buttonItem14;
        private DevComponents.DotNetBar.ButtonItem buttonItem15;
        private DevComponents.DotNetBar.ButtonItem buttonItem16;
        private DevComponents.DotNetBar.ButtonItem buttonItem17;
        private DevComponents.DotNetBar.GalleryContainer galleryContainer2;
        private DevComponents.DotNetBar.LabelItem labelItem1;
        private DevComponents.DotNetBar.ItemContainer itemContainer6;
        private DevComponents.DotNetBar.ButtonItem buttonItem18;
        private DevComponents.DotNetBar.ButtonItem buttonItem19;
        private DevComponents.DotNetBar.ButtonItem buttonItem20;
        private DevComponents.DotNetBar.ButtonItem buttonItem21;
        private DevComponents.DotNetBar.GalleryContainer galleryContainer3;
        private DevComponents.DotNetBar.LabelItem labelItem2;
        private DevComponents.DotNetBar.PanelEx pnlxFooter;
        /// <summary>
        /// Footer save button. It shares its Enabled state with btnSave2, and both are enabled only
        /// while the custom name file holds at least one record.
        /// </summary>
        private DevComponents.DotNetBar.ButtonX btnSave;
        private DevComponents.DotNetBar.ButtonItem btnSave2;
        private DevComponents.DotNetBar.ButtonItem btniCustomSave;
        private DevComponents.DotNetBar.ButtonItem btniRegularSave;
        private DevComponents.DotNetBar.ItemContainer itemContainer7;
        private DevComponents.DotNetBar.ButtonItem buttonItem2;
        private DevComponents.DotNetBar.ButtonItem buttonItem3;
        private DevComponents.DotNetBar.ButtonItem buttonItem22;
        private DevComponents.DotNetBar.ButtonItem buttonItem23;
        private DevComponents.DotNetBar.ButtonItem buttonItem24;
        private DevComponents.DotNetBar.ButtonItem buttonItem25;
        private DevComponents.DotNetBar.GalleryContainer galleryContainer4;
        private DevComponents.DotNetBar.LabelItem labelItem3;
        private DevComponents.DotNetBar.ItemContainer itemContainer8;
        private DevComponents.DotNetBar.ButtonItem buttonItem26;
        private DevComponents.DotNetBar.ButtonItem buttonItem27;
        private DevComponents.DotNetBar.ButtonItem buttonItem28;
        private DevComponents.DotNetBar.ButtonItem buttonItem29;
        private DevComponents.DotNetBar.ButtonItem buttonItem30;
        private DevComponents.DotNetBar.ButtonItem buttonItem31;
        private DevComponents.DotNetBar.GalleryContainer galleryContainer5;
        private DevComponents.DotNetBar.LabelItem labelItem4;
        private DevComponents.DotNetBar.ItemContainer itemContainer9;
        private DevComponents.DotNetBar.ButtonItem buttonItem32;
        private DevComponents.DotNetBar.ButtonItem buttonItem33;
        private DevComponents.DotNetBar.ButtonItem buttonItem34;
        private DevComponents.DotNetBar.ButtonItem buttonItem35;
        private DevComponents.DotNetBar.ButtonItem buttonItem36;
        private DevComponents.DotNetBar.ButtonItem buttonItem37;
        private DevComponents.DotNetBar.GalleryContainer galleryContainer6;
        private DevComponents.DotNetBar.LabelItem labelItem5;
        private DevComponents.DotNetBar.ItemContainer itemContainer10;
        private DevComponents.DotNetBar.ButtonItem buttonItem38;
        private DevComponents.DotNetBar.ButtonItem buttonItem39;
        private DevComponents.DotNetBar.ButtonItem buttonItem40;
        private DevComponents.DotNetBar.ButtonItem buttonItem41;
        private DevComponents.DotNetBar.ButtonItem buttonItem42;
        private DevComponents.DotNetBar.ButtonItem buttonItem43;
        private DevComponents.DotNetBar.GalleryContainer galleryContainer7;
        private DevComponents.DotNetBar.LabelItem labelItem6;
        private DevComponents.DotNetBar.ItemContainer itemContainer11;
        private DevComponents.DotNetBar.ButtonItem buttonItem44;
        private DevComponents.DotNetBar.ButtonItem buttonItem45;
        private DevComponents.DotNetBar.ButtonItem buttonItem46;
        private DevComponents.DotNetBar.ButtonItem buttonItem47;
        private DevComponents.DotNetBar.ButtonItem buttonItem48;
        private DevComponents.DotNetBar.ButtonItem buttonItem49;
        private DevComponents.DotNetBar.GalleryContainer galleryContainer8;
        private DevComponents.DotNetBar.LabelItem labelItem7;
        private DevComponents.DotNetBar.ItemContainer itemContainer12;
        private DevComponents.DotNetBar.ButtonItem buttonItem50;
        private DevComponents.DotNetBar.ButtonItem buttonItem51;
        private DevComponents.DotNetBar.ButtonItem buttonItem52;
        private DevComponents.DotNetBar.ButtonItem buttonItem53;
        private DevComponents.DotNetBar.ButtonItem buttonItem54;
        private DevComponents.DotNetBar.ButtonItem buttonItem55;
        private DevComponents.DotNetBar.GalleryContainer galleryContainer9;
        private DevComponents.DotNetBar.LabelItem labelItem9;
        private DevComponents.DotNetBar.ItemContainer itemContainer13;
        private DevComponents.DotNetBar.ButtonItem buttonItem56;
        private DevComponents.DotNetBar.ButtonItem buttonItem57;
        private DevComponents.DotNetBar.ButtonItem buttonItem58;
        private DevComponents.DotNetBar.ButtonItem buttonItem59;
        private DevComponents.DotNetBar.ButtonItem buttonItem60;
        private DevComponents.DotNetBar.ButtonItem buttonItem61;
        private DevComponents.DotNetBar.GalleryContainer galleryContainer10;
        private DevComponents.DotNetBar.LabelItem labelItem10;
        private DevComponents.DotNetBar.ItemContainer itemContainer14;
        private DevComponents.DotNetBar.ButtonItem buttonItem62;
        private DevComponents.DotNetBar.ButtonItem buttonItem63;
        private DevComponents.DotNetBar.ButtonItem buttonItem64;
        private DevComponents.DotNetBar.ButtonItem buttonItem65;
        private DevComponents.DotNetBar.ButtonItem buttonItem66;
        private DevComponents.DotNetBar.ButtonItem buttonItem67;
        private DevComponents.DotNetBar.GalleryContainer galleryContainer11;
        private DevComponents.DotNetBar.LabelItem labelItem11;
        private DevComponents.DotNetBar.ItemContainer itemContainer15;
        private DevComponents.DotNetBar.ButtonItem buttonItem68;
        private DevComponents.DotNetBar.ButtonItem buttonItem69;
        private DevComponents.DotNetBar.ButtonItem buttonItem70;
        private DevComponents.DotNetBar.ButtonItem buttonItem71;
        private DevComponents.DotNetBar.ButtonItem buttonItem72;
        private DevComponents.DotNetBar.ButtonItem buttonItem73;
        private DevComponents.DotNetBar.GalleryContainer galleryContainer12;
        private DevComponents.DotNetBar.LabelItem labelItem12;
        private DevComponents.DotNetBar.ItemContainer itemContainer16;
        private DevComponents.DotNetBar.ButtonItem buttonItem74;
        private DevComponents.DotNetBar.ButtonItem buttonItem75;
        private DevComponents.DotNetBar.ButtonItem buttonItem76;
        private DevComponents.DotNetBar.ButtonItem buttonItem77;
        private DevComponents.DotNetBar.ButtonItem buttonItem78;
        private DevComponents.DotNetBar.ButtonItem buttonItem79;
        private DevComponents.DotNetBar.GalleryContainer galleryContainer13;
        private DevComponents.DotNetBar.LabelItem labelItem13;
        private DevComponents.DotNetBar.ItemContainer itemContainer17;
        private DevComponents.DotNetBar.ButtonItem buttonItem80;
        private DevComponents.DotNetBar.ButtonItem buttonItem81;
        private DevComponents.DotNetBar.ButtonItem buttonItem82;
        private DevComponents.DotNetBar.ButtonItem buttonItem83;
        private DevComponents.DotNetBar.ButtonItem buttonItem84;
        private DevComponents.DotNetBar.ButtonItem buttonItem85;
        private DevComponents.DotNetBar.GalleryContainer galleryContainer14;
        private DevComponents.DotNetBar.LabelItem labelItem14;
        private DevComponents.DotNetBar.ItemContainer itemContainer18;
        private DevComponents.DotNetBar.ButtonItem buttonItem86;
        private DevComponents.DotNetBar.ButtonItem buttonItem87;
        private DevComponents.DotNetBar.ButtonItem buttonItem88;
        private DevComponents.DotNetBar.ButtonItem buttonItem89;
        private DevComponents.DotNetBar.ButtonItem buttonItem90;
        private DevComponents.DotNetBar.ButtonItem buttonItem91;
        private DevComponents.DotNetBar.GalleryContainer galleryContainer15;
        private DevComponents.DotNetBar.LabelItem labelItem15;
        private DevComponents.DotNetBar.ItemContainer itemContainer19;
        private DevComponents.DotNetBar.ButtonItem buttonItem92;
        private DevComponents.DotNetBar.ButtonItem buttonItem93;
        private DevComponents.DotNetBar.ButtonItem buttonItem94;
        private DevComponents.DotNetBar.ButtonItem buttonItem95;
        private DevComponents.DotNetBar.ButtonItem buttonItem96;
        private DevComponents.DotNetBar.ButtonItem buttonItem97;
        private DevComponents.DotNetBar.GalleryContainer galleryContainer16;
        private DevComponents.DotNetBar.LabelItem labelItem16;
        private DevComponents.DotNetBar.ItemContainer itemContainer20;
        private DevComponents.DotNetBar.ButtonItem buttonItem98;
        private DevComponents.DotNetBar.ButtonItem buttonItem99;
        private DevComponents.DotNetBar.ButtonItem buttonItem100;
        private DevComponents.DotNetBar.ButtonItem buttonItem101;
        private DevComponents.DotNetBar.ButtonItem buttonItem102;
        private DevComponents.DotNetBar.ButtonItem buttonItem103;
        private DevComponents.DotNetBar.GalleryContainer galleryContainer17;
        private DevComponents.DotNetBar.LabelItem labelItem17;
        private DevComponents.DotNetBar.ItemContainer itemContainer21;
        private DevComponents.DotNetBar.ButtonItem buttonItem104;
        private DevComponents.DotNetBar.ButtonItem buttonItem105;
        private DevComponents.DotNetBar.ButtonItem buttonItem106;
        private DevComponents.DotNetBar.ButtonItem buttonItem107;
        private DevComponents.DotNetBar.ButtonItem buttonItem108;
        private DevComponents.DotNetBar.ButtonItem buttonItem109;
        private DevComponents.DotNetBar.GalleryContainer galleryContainer18;
        private DevComponents.DotNetBar.LabelItem labelItem18;
        private DevComponents.DotNetBar.ItemContainer itemContainer22;
        private DevComponents.DotNetBar.ButtonItem buttonItem110;
        private DevComponents.DotNetBar.ButtonItem buttonItem111;
        private DevComponents.DotNetBar.ButtonItem buttonItem112;
        private DevComponents.DotNetBar.ButtonItem buttonItem113;
        private DevComponents.DotNetBar.ButtonItem buttonItem114;
        private DevComponents.DotNetBar.ButtonItem buttonItem115;
        private DevComponents.DotNetBar.GalleryContainer galleryContainer19;
        private DevComponents.DotNetBar.LabelItem labelItem19;
        private DevComponents.DotNetBar.GalleryContainer galleryContainer20;
        private DevComponents.DotNetBar.LabelItem labelItem20;
        private DevComponents.DotNetBar.GalleryContainer galleryContainer21;
        private DevComponents.DotNetBar.LabelItem labelItem21;
        private DevComponents.DotNetBar.GalleryContainer galleryContainer22;
        private DevComponents.DotNetBar.LabelItem labelItem22;
        private DevComponents.DotNetBar.GalleryContainer galleryContainer23;
        private DevComponents.DotNetBar.LabelItem labelItem23;
        private DevComponents.DotNetBar.GalleryContainer galleryContainer24;
        private DevComponents.DotNetBar.LabelItem labelItem24;
        private DevComponents.DotNetBar.GalleryContainer galleryContainer25;
        private DevComponents.DotNetBar.LabelItem labelItem25;
        private System.Windows.Forms.PictureBox pbxAutoScanOnline;
        private System.Windows.Forms.PictureBox pbxAutoScanOffline;
        private System.Windows.Forms.Label lblAutoScanning;
        private System.Windows.Forms.Timer tmrAutoScanBlink;
        private DevComponents.DotNetBar.ButtonItem btnDownloadFromReader;
        private DevComponents.DotNetBar.GalleryContainer galleryContainer26;
        private DevComponents.DotNetBar.LabelItem labelItem26;
        private DevComponents.DotNetBar.GalleryContainer galleryContainer27;
        private DevComponents.DotNetBar.LabelItem labelItem27;
        private DevComponents.DotNetBar.GalleryContainer galleryContainer28;
        private DevComponents.DotNetBar.LabelItem labelItem28;
        /// <summary>
        /// Receives formatted log lines from ViewModel_LogMessage. A newline is added after each
        /// handled message.
        /// </summary>
        private System.Windows.Forms.TextBox txtLog;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutLogMenu;
        private DevComponents.DotNetBar.ButtonX btnClearLog;
        private DevComponents.DotNetBar.ButtonX btnSaveLog;
        /// <summary>
        /// Collapsible log panel. It starts collapsed with a fixed width of 331, and a
        /// duplicate-tag log entry expands it so the user sees the entry.
        /// </summary>
        private DevComponents.DotNetBar.ExpandablePanel pnlLog;
        private DevComponents.DotNetBar.RibbonPanel ribbonPanelDisplay;
        private DevComponents.DotNetBar.RibbonBar ribbonBarShowWindow;
        private DevComponents.DotNetBar.ButtonItem btnShowHideLog;
        private DevComponents.DotNetBar.RibbonTabItem ribbonTabDisplay;
        private DevComponents.DotNetBar.ButtonItem btnUploadToReader;
        private DevComponents.DotNetBar.GalleryContainer galleryContainer29;
        private DevComponents.DotNetBar.LabelItem labelItem29;
        private DevComponents.DotNetBar.GalleryContainer galleryContainer30;
        private DevComponents.DotNetBar.LabelItem labelItem30;

        #region Initialization
        /// <summary>
        /// Order matters here. InitializeComponent must run first because the view model receives
        /// this form and every later line refers to designer controls. The handlers are attached
        /// before the ribbon gets the model, so no event raised during SetModel is missed.
        /// </summary>
        public ReaderCNGenerator()
        {
            InitializeComponent();
            viewmodel = new MainFormViewModel(this);
            viewmodel.NotificationSent += new NotifyEventHandler(ViewModel_NotificationSent);
            viewmodel.PropertyChanged += new PropertyChangedEventHandler(ViewModel_PropertyChanged);
            viewmodel.LogMessage += new MainFormViewModel.LogMessageHandler(ViewModel_LogMessage);
            // The lambda ignores both sender and arguments and simply calls Update whenever the
            // view model reports a change in connection.
            viewmodel.ConnectionChanged += (s, e) =>
                {
                    Update();
                };
            ribbonControl.SetModel(viewmodel);

            // All four styles use black text and differ only in background: WhiteSmoke when
            // disconnected with no batch, the same yellow (255, 255, 63) for the two mixed states,
            // and green (127, 255, 127) only when connected with a batch loaded.
            statusBarStyle = new StatusStyling(lblStatus);
            statusBarStyle.AddStyle("disconnected_no_batch", Color.Black, Color.WhiteSmoke);
            statusBarStyle.AddStyle("disconnected_batch", Color.Black, Color.FromArgb(255, 255, 63));
            statusBarStyle.AddStyle("connected_no_batch", Color.Black, Color.FromArgb(255, 255, 63));
            statusBarStyle.AddStyle("connected_batch", Color.Black, Color.FromArgb(127, 255, 127));

            // Keeps the designer height but forces the width to 331, then collapses the panel, so
            // the log is hidden until something is written to it.
            pnlLog.Size = new Size(331, pnlLog.Size.Height);
            pnlLog.Expanded = false;

            Update();
        }

        /// <summary>
        /// Turns a view-model notification, keyed by the string in e.Type, into user feedback. A
        /// call from another thread is re-sent through Invoke with the same arguments, and the
        /// return stops this thread from also showing the dialog. Any type that has no case below
        /// is dropped without feedback.
        /// </summary>
        private void ViewModel_NotificationSent(object sender, NotifyEventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new NotifyEventHandler(ViewModel_NotificationSent), new object[] { sender, e });
                return;
            }

            switch (e.Type)
            {
                // A plain message box, with no title or icon, tells the user the batch has
                // finished.
                case "BATCH_COMPLETED":
                    MessageBox.Show(MyStrings.Instance.NotificationBatchCompleted);
                    break;
                // These three types share one handler because each concerns a software trigger
                // during a batch, and the user's answer decides whether the batch goes on.
                case "BUTTON_PRESSED":
                case "LOW_OR_NO_BATTERY":
                case "READER_NOT_READY":
                    HandleSoftwareTriggerError(e);
                    break;
                case "TAG_ALREADY_ADDED":
                    // e.Parameter fills the placeholder in the resource string. This uses a bare
                    // message box, whereas DUPLICATE_TAG below goes through Notify and so gets a
                    // title and a level-based icon.
                    MessageBox.Show(String.Format(MyStrings.Instance.WarningTagAlreadyAdded, e.Parameter));
                    break;
                case "CONNECT_FAILED":
                    // Title and format strings come from the shared application resources, not the
                    // local ones. e.Level picks the icon through Notify.
                    Notify(String.Format(ApplicationShared.Resources.MyStrings.Instance.ErrorConnectFailed, e.Parameter), ApplicationShared.Resources.MyStrings.Instance.GenericErrorTitle, MessageBoxButtons.OK, e.Level);
                    break;
                case "SEND_TAGTYPE_ENABLED":
                    // A non-modal popup owned by this form is used, not a message box.
                    ApplicationShared.Views.PopupForm.ShowPopup(MyStrings.Instance.NotificationSendTagTypeEnabled, this);
                    break;
                case "DUPLICATE_TAG":
                    Notify(string.Format(MyStrings.Instance.WarningDuplicateTag, e.Parameter), ApplicationShared.Resources.MyStrings.Instance.GenericWarningTitle, MessageBoxButtons.OK, e.Level);
                    break;
            }
        }

        /// <summary>
        /// Maps each trigger problem to a dialog and then to StopBatch or ContinueBatch on the view
        /// model. BUTTON_PRESSED always stops once the box is dismissed. LOW_OR_NO_BATTERY
        /// continues on OK and stops on Cancel, and closing that box with the window close button
        /// also returns Cancel, so it stops. READER_NOT_READY reverses the polarity: Yes stops and
        /// No continues.
        /// </summary>
        private void HandleSoftwareTriggerError(NotifyEventArgs e)
        {
            switch (e.Type)
            {
                case "BUTTON_PRESSED":
                    Notify(MyStrings.Instance.ErrorSoftwareTriggerButtonPressed, ApplicationShared.Resources.MyStrings.Instance.GenericErrorTitle, MessageBoxButtons.OK, e.Level);
                    viewmodel.StopBatch();
                    break;
                case "LOW_OR_NO_BATTERY":
                    DialogResult lowOrNoBatteryResult = Notify(MyStrings.Instance.ErrorSoftwareTriggerLowOrNoBattery, ApplicationShared.Resources.MyStrings.Instance.GenericErrorTitle, MessageBoxButtons.OKCancel, e.Level);
                    if (lowOrNoBatteryResult == DialogResult.Cancel)
                    {
                        viewmodel.StopBatch();
                    }
                    else
                    {
                        viewmodel.ContinueBatch();
                    }
                    break;
                case "READER_NOT_READY":
                    DialogResult result = Notify(MyStrings.Instance.ErrorSoftwareTriggerReaderNotReady, ApplicationShared.Resources.MyStrings.Instance.GenericErrorTitle, MessageBoxButtons.YesNo, e.Level);
                    if (result == DialogResult.Yes)
                    {
                        viewmodel.StopBatch();
                    }
                    else
                    {
                        viewmodel.ContinueBatch();
                    }
                    break;
            }
        }

        /// <summary>
        /// Shows a message box and returns the user's choice so callers can branch on it.
        /// Information, Warning and Error each map to the matching MessageBoxIcon, and any other
        /// level value shows the box with no icon.
        /// </summary>
        private DialogResult Notify(string message, string title, MessageBoxButtons buttons, NotificationLevel level)
        {
            switch (level)
            {
                case NotificationLevel.Information:
                    return MessageBox.Show(message, title, buttons, MessageBoxIcon.Information);
                case NotificationLevel.Warning:
                    return MessageBox.Show(message, title, buttons, MessageBoxIcon.Warning);
                case NotificationLevel.Error:
                    return MessageBox.Show(message, title, buttons, MessageBoxIcon.Error);
                default:
                    return MessageBox.Show(message, title, buttons);
            }
        }

        /// <summary>
        /// The BatchTool dialog is shown modally and disposed by the using block. Its values are
        /// read only when the dialog ends with OK, so cancelling or closing it leaves the view
        /// model untouched. Start value, batch size, name pattern and step size go to StartBatch in
        /// that order.
        /// </summary>
        private void StartBatch_Click(object sender, EventArgs e)
        {
            using (BatchTool batchTool = new BatchTool())
            {
                batchTool.ShowDialog();
                if (batchTool.DialogResult == DialogResult.OK)
                {
                    viewmodel.StartBatch(batchTool.StartValue, batchTool.BatchSize, batchTool.CustomNamePattern, batchTool.StepSize);
                }
            }
        }
        
        /// <summary>
        /// Rebuilds the enabled and visible state of the batch and file controls from the view
        /// model. Start and Abort are always opposite, so exactly one of them is usable. Import and
        /// Append are locked while a batch runs, New depends on whether the custom name file has
        /// any content, and Save needs at least one record.
        /// </summary>
        private void UpdateBatchInfo()
        {
            btnStartBatch.Enabled = !viewmodel.BatchInProgress;
            btnAbortBatch.Enabled = viewmodel.BatchInProgress;

            btnNew.Enabled = viewmodel.CustomNameFile.HasAny;
            // Chained assignment gives the ribbon button and its application-menu copy the same
            // value from a single evaluation.
            btnImportFromFile.Enabled = btnImportFromFile2.Enabled = !viewmodel.BatchInProgress;
            btnAppendFromFile.Enabled = btnAppendFromFile2.Enabled = !viewmodel.BatchInProgress;
            btnNew.Enabled = btnNew2.Enabled = viewmodel.CustomNameFile.HasAny;
            btnSave.Enabled = btnSave2.Enabled = viewmodel.CustomNameFile.CustomNameRecords.Count > 0;
            
            // The in-progress label and the current-batch label and value are all shown only while
            // a batch runs.
            lblBatchInProgress.Visible = viewmodel.BatchInProgress;
            lblCurrentBatch.Visible = viewmodel.BatchInProgress;
            lblCurrentBatchValue.Visible = viewmodel.BatchInProgress;

            // The label is hidden when nothing is incomplete, but its text is still rebuilt every
            // time.
            lblIncompleteCount.Visible = viewmodel.CustomNameFile.NumberOfRecordsIncomplete > 0;
            // The label's Tag holds the format string. For example, a Tag of "{0} incomplete" with
            // 3 incomplete records gives "3 incomplete". Tag must not be null, or ToString throws.
            lblIncompleteCount.Text = String.Format(lblIncompleteCount.Tag.ToString(), viewmodel.CustomNameFile.NumberOfRecordsIncomplete);

            lblRecordCountValue.Text = string.Format("{0}", viewmodel.CustomNameFile.CustomNameRecords.Count);
            // The progress text is refreshed only during a batch, so once a batch ends the hidden
            // label keeps its last value. For example, CurrentIndex 12 and Size 50 produce "12 /
            // 50".
            if (viewmodel.BatchInProgress)
            {
                lblCurrentBatchValue.Text = String.Format("{0} / {1}", viewmodel.CurrentBatch.CurrentIndex, viewmodel.CurrentBatch.Size);
            }

            // Labels changed their width and visibility above, so the ribbon is laid out again and
            // the batch info container repainted to show the new sizes.
            ribbonControl.PerformLayout();
            icontBatchInfo.Refresh();
        }

        /// <summary>
        /// The batch is stopped only if the user answers Yes to the confirmation. No leaves it
        /// running.
        /// </summary>
        private void AbortBatch_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(MyStrings.Instance.ConfirmationAbortBatch, MyStrings.Instance.ConfirmationAbortBatchTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                viewmodel.StopBatch();
            }
        }

        private void Save_Click(object sender, EventArgs e)
        {
            // Delegates the whole save to SaveCNFileDialog.QuickSave, passing the current custom
            // name file and this form as owner.
            SaveCNFileDialog.QuickSave(viewmodel.CustomNameFile, this);
        }

        /// <summary>
        /// When the current file already has content, the user must confirm with Yes before the
        /// open dialog appears. Any other answer returns with nothing loaded. With an empty file
        /// the dialog opens directly.
        /// </summary>
        private void ImportFromFile_Click(object sender, EventArgs e)
        {
            if (viewmodel.CustomNameFile.HasAny)
            {
                if (MessageBox.Show(MyStrings.Instance.ConfirmationImportFile, MyStrings.Instance.ConfirmationImportFileTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                {
                    return;
                }
            }

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                string fileName = this.openFileDialog.FileName;
                // Any exception from LoadFile is caught and its message shown in a box, so a bad
                // file leaves the form running instead of ending the process.
                try
                {
                    viewmodel.LoadFile(fileName);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(String.Format(MyStrings.Instance.ErrorImportFileFailed, ex.Message));
                }
            }
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The null-conditional operator covers a form that closes without a view model having
            // been assigned.
            viewmodel?.Dispose();
        }

        private void StatusBar_Paint(object sender, PaintEventArgs e)
        {
            // Draws a one-pixel black line along the top edge of the status bar, at y = 0 across
            // its full width, to separate it from the body above.
            e.Graphics.DrawLine(Pens.Black, 0, 0, pnlStatusBar.Width, 0);
        }

        /// <summary>
        /// Every property change, whatever its name, leads to the same Update call once the handler
        /// is back on the UI thread.
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new PropertyChangedEventHandler(ViewModel_PropertyChanged), new object[] { sender, e });
                return;
            }

            Update();
        }

        /// <summary>
        /// Writes view-model log events into txtLog on the UI thread. e.Message is cast to the
        /// LogMessages enum, and DuplicateTag is the only type that gets text.
        /// </summary>
        private void ViewModel_LogMessage(object sender, MainFormViewModel.LogMessageEventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new MainFormViewModel.LogMessageHandler(ViewModel_LogMessage), new object[] { sender, e });
                return;
            }

            MainFormViewModel.LogMessages messageType = (MainFormViewModel.LogMessages)e.Message;

            switch (messageType)
            {
                // The duplicate tag's data is formatted into the resource string, so e.Data must
                // not be null here. The log panel is expanded if it was collapsed so the entry
                // becomes visible.
                case MainFormViewModel.LogMessages.DuplicateTag:
                    txtLog.AppendText(String.Format(MyStrings.Instance.LogDuplicateTag, e.Data.ToString()));
                    if (!pnlLog.Expanded)
                    {
                        pnlLog.Expanded = true;
                    }
                    break;
            }
            // Runs for every message type, including ones with no case above, so an unhandled type
            // still adds an empty line to the log.
            txtLog.AppendText(Environment.NewLine);
        }
        #endregion
    }
}
