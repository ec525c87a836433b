namespace Reader_CN_Generator.Views
{
    partial class ReaderCNGenerator
    {
        private DevComponents.DotNetBar.RibbonBar ribbonBarReader;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ribbonControl = new ApplicationShared.Controls.ComportRibbonControl();
            this.ribbonPanelActions = new DevComponents.DotNetBar.RibbonPanel();
            this.ribbonBarReader = new DevComponents.DotNetBar.RibbonBar();
            this.btnDownloadFromReader = new DevComponents.DotNetBar.ButtonItem();
            this.btnUploadToReader = new DevComponents.DotNetBar.ButtonItem();
            this.ribbonBarBatch = new DevComponents.DotNetBar.RibbonBar();
            this.btnStartBatch = new DevComponents.DotNetBar.ButtonItem();
            this.btnAbortBatch = new DevComponents.DotNetBar.ButtonItem();
            this.icontBatchInfo = new DevComponents.DotNetBar.ItemContainer();
            this.icontBatchStatus = new DevComponents.DotNetBar.ItemContainer();
            this.lblBatchInProgress = new DevComponents.DotNetBar.LabelItem();
            this.icontBatchStats = new DevComponents.DotNetBar.ItemContainer();
            this.icontBatchStatsLabels = new DevComponents.DotNetBar.ItemContainer();
            this.lblCurrentBatch = new DevComponents.DotNetBar.LabelItem();
            this.lblRecordCount = new DevComponents.DotNetBar.LabelItem();
            this.icontBatchStatsValues = new DevComponents.DotNetBar.ItemContainer();
            this.lblCurrentBatchValue = new DevComponents.DotNetBar.LabelItem();
            this.lblRecordCountValue = new DevComponents.DotNetBar.LabelItem();
            this.ribbonBarFile = new DevComponents.DotNetBar.RibbonBar();
            this.btnNew = new DevComponents.DotNetBar.ButtonItem();
            this.btnImportFromFile = new DevComponents.DotNetBar.ButtonItem();
            this.btnAppendFromFile = new DevComponents.DotNetBar.ButtonItem();
            this.btniRegularSave = new DevComponents.DotNetBar.ButtonItem();
            this.ribbonPanelDisplay = new DevComponents.DotNetBar.RibbonPanel();
            this.ribbonBarShowWindow = new DevComponents.DotNetBar.RibbonBar();
            this.btnShowHideLog = new DevComponents.DotNetBar.ButtonItem();
            this.appButton = new DevComponents.DotNetBar.ApplicationButton();
            this.appButtonItemContainer = new DevComponents.DotNetBar.ItemContainer();
            this.btnNew2 = new DevComponents.DotNetBar.ButtonItem();
            this.btnImportFromFile2 = new DevComponents.DotNetBar.ButtonItem();
            this.btnAppendFromFile2 = new DevComponents.DotNetBar.ButtonItem();
            this.btnSave2 = new DevComponents.DotNetBar.ButtonItem();
            this.ribbonTabActions = new DevComponents.DotNetBar.RibbonTabItem();
            this.ribbonTabDisplay = new DevComponents.DotNetBar.RibbonTabItem();
            this.styleManager = new DevComponents.DotNetBar.StyleManager(this.components);
            this.pnlBody = new System.Windows.Forms.Panel();
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.pnlLog = new DevComponents.DotNetBar.ExpandablePanel();
            this.txtLog = new System.Windows.Forms.TextBox();
            this.flowLayoutLogMenu = new System.Windows.Forms.FlowLayoutPanel();
            this.btnClearLog = new DevComponents.DotNetBar.ButtonX();
            this.btnSaveLog = new DevComponents.DotNetBar.ButtonX();
            this.pnlxFooter = new DevComponents.DotNetBar.PanelEx();
            this.pbxAutoScanOnline = new System.Windows.Forms.PictureBox();
            this.pbxAutoScanOffline = new System.Windows.Forms.PictureBox();
            this.lblAutoScanning = new System.Windows.Forms.Label();
            this.lblIncompleteCount = new System.Windows.Forms.Label();
            this.btnSave = new DevComponents.DotNetBar.ButtonX();
            this.saveContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.quickSaveContextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlStatusBar = new System.Windows.Forms.Panel();
            this.lblStatus = new System.Windows.Forms.Label();
            this.tmrAutoScanBlink = new System.Windows.Forms.Timer(this.components);
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxAutoScanOnline)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxAutoScanOffline)).BeginInit();
            this.ribbonControl.SuspendLayout();
            this.ribbonPanelActions.SuspendLayout();
            this.ribbonPanelDisplay.SuspendLayout();
            this.pnlBody.SuspendLayout();
            this.pnlLog.SuspendLayout();
            this.flowLayoutLogMenu.SuspendLayout();
            this.pnlxFooter.SuspendLayout();
            this.saveContextMenu.SuspendLayout();
            this.pnlStatusBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // ribbonControl
            // 
            this.ribbonControl.ConnectButtonTabIndex = 0;
            this.ribbonControl.Controls.Add(this.ribbonPanelActions);
            this.ribbonControl.Controls.Add(this.ribbonPanelDisplay);
            this.ribbonControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.ribbonControl.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.ribbonTabActions,
            this.ribbonTabDisplay});
            this.ribbonControl.QuickToolbarItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.appButton});
            this.ribbonControl.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl.Name = "ribbonControl";
            this.ribbonControl.Size = new System.Drawing.Size(1220, 150);
            this.ribbonControl.LanguageButtonClick += new CysavexIdTemplate.Controls.CysavexIdRibbonControl.LanguageButtonClickEventHandler(this.RibbonControl_LanguageButtonClick);
            // 
            // ribbonPanelActions
            // 
            this.ribbonPanelActions.Controls.Add(this.ribbonBarFile);
            this.ribbonPanelActions.Controls.Add(this.ribbonBarBatch);
            this.ribbonPanelActions.Controls.Add(this.ribbonBarReader);
            this.ribbonPanelActions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ribbonPanelActions.Name = "ribbonPanelActions";
            // 
            // ribbonBarFile
            // 
            this.ribbonBarFile.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnNew,
            this.btnImportFromFile,
            this.btnAppendFromFile,
            this.btniRegularSave});
            this.ribbonBarFile.Location = new System.Drawing.Point(0, 0);
            this.ribbonBarFile.Name = "ribbonBarFile";
            this.ribbonBarFile.Size = new System.Drawing.Size(300, 116);
            this.ribbonBarFile.Text = "File";
            // 
            // btnNew
            // 
            this.btnNew.Image = global::Reader_CN_Generator.Properties.Resources.document_new_8;
            this.btnNew.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnNew.Name = "btnNew";
            this.btnNew.Text = "New";
            this.btnNew.Click += new System.EventHandler(this.New_Click);
            // 
            // btnImportFromFile
            // 
            this.btnImportFromFile.Image = global::Reader_CN_Generator.Properties.Resources.document_import_3;
            this.btnImportFromFile.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnImportFromFile.Name = "btnImportFromFile";
            this.btnImportFromFile.Text = "Import";
            this.btnImportFromFile.Click += new System.EventHandler(this.ImportFromFile_Click);
            // 
            // btnAppendFromFile
            // 
            this.btnAppendFromFile.Image = global::Reader_CN_Generator.Properties.Resources.edit_append_1;
            this.btnAppendFromFile.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnAppendFromFile.Name = "btnAppendFromFile";
            this.btnAppendFromFile.Text = "Append";
            this.btnAppendFromFile.Click += new System.EventHandler(this.AppendFromFile_Click);
            // 
            // btniRegularSave
            // 
            this.btniRegularSave.Image = global::Reader_CN_Generator.Properties.Resources.document_save_5;
            this.btniRegularSave.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btniRegularSave.Name = "btniRegularSave";
            this.btniRegularSave.Text = "Save";
            this.btniRegularSave.Click += new System.EventHandler(this.Save_Click);
            // 
            // ribbonBarBatch
            // 
            this.ribbonBarBatch.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnStartBatch,
            this.btnAbortBatch,
            this.icontBatchInfo});
            this.ribbonBarBatch.Location = new System.Drawing.Point(300, 0);
            this.ribbonBarBatch.Name = "ribbonBarBatch";
            this.ribbonBarBatch.Size = new System.Drawing.Size(300, 116);
            this.ribbonBarBatch.Text = "Batch";
            // 
            // btnStartBatch
            // 
            this.btnStartBatch.Image = global::Reader_CN_Generator.Properties.Resources.start_batch;
            this.btnStartBatch.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnStartBatch.Name = "btnStartBatch";
            this.btnStartBatch.Text = "Start";
            this.btnStartBatch.Click += new System.EventHandler(this.StartBatch_Click);
            // 
            // btnAbortBatch
            // 
            this.btnAbortBatch.Image = global::Reader_CN_Generator.Properties.Resources.stop_batch;
            this.btnAbortBatch.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnAbortBatch.Name = "btnAbortBatch";
            this.btnAbortBatch.Text = "Abort";
            this.btnAbortBatch.Click += new System.EventHandler(this.AbortBatch_Click);
            // 
            // icontBatchInfo
            // 
            this.icontBatchInfo.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.icontBatchInfo.Name = "icontBatchInfo";
            this.icontBatchInfo.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.icontBatchStatus,
            this.icontBatchStats});
            // 
            // icontBatchStatus
            // 
            this.icontBatchStatus.Name = "icontBatchStatus";
            this.icontBatchStatus.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.lblBatchInProgress});
            // 
            // lblBatchInProgress
            // 
            this.lblBatchInProgress.Name = "lblBatchInProgress";
            this.lblBatchInProgress.Text = "Batch in progress";
            // 
            // icontBatchStats
            // 
            this.icontBatchStats.Name = "icontBatchStats";
            this.icontBatchStats.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.icontBatchStatsLabels,
            this.icontBatchStatsValues});
            // 
            // icontBatchStatsLabels
            // 
            this.icontBatchStatsLabels.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.icontBatchStatsLabels.Name = "icontBatchStatsLabels";
            this.icontBatchStatsLabels.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.lblCurrentBatch,
            this.lblRecordCount});
            // 
            // lblCurrentBatch
            // 
            this.lblCurrentBatch.Name = "lblCurrentBatch";
            this.lblCurrentBatch.Text = "Current batch:";
            // 
            // lblRecordCount
            // 
            this.lblRecordCount.Name = "lblRecordCount";
            this.lblRecordCount.Text = "Records:";
            // 
            // icontBatchStatsValues
            // 
            this.icontBatchStatsValues.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.icontBatchStatsValues.Name = "icontBatchStatsValues";
            this.icontBatchStatsValues.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.lblCurrentBatchValue,
            this.lblRecordCountValue});
            // 
            // lblCurrentBatchValue
            // 
            this.lblCurrentBatchValue.Name = "lblCurrentBatchValue";
            this.lblCurrentBatchValue.Text = "0 / 0";
            // 
            // lblRecordCountValue
            // 
            this.lblRecordCountValue.Name = "lblRecordCountValue";
            this.lblRecordCountValue.Text = "0";
            // 
            // ribbonBarReader
            // 
            this.ribbonBarReader.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnDownloadFromReader,
            this.btnUploadToReader});
            this.ribbonBarReader.Location = new System.Drawing.Point(600, 0);
            this.ribbonBarReader.Name = "ribbonBarReader";
            this.ribbonBarReader.Size = new System.Drawing.Size(300, 116);
            this.ribbonBarReader.Text = "Reader";
            // 
            // btnDownloadFromReader
            // 
            this.btnDownloadFromReader.Image = global::Reader_CN_Generator.Properties.Resources.LID5xx_download;
            this.btnDownloadFromReader.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnDownloadFromReader.Name = "btnDownloadFromReader";
            this.btnDownloadFromReader.Text = "Download from reader";
            this.btnDownloadFromReader.Click += new System.EventHandler(this.btnDownloadFromReader_Click);
            // 
            // btnUploadToReader
            // 
            this.btnUploadToReader.Image = global::Reader_CN_Generator.Properties.Resources.LID5xx_upload;
            this.btnUploadToReader.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnUploadToReader.Name = "btnUploadToReader";
            this.btnUploadToReader.Text = "Upload to reader";
            this.btnUploadToReader.Click += new System.EventHandler(this.btnUploadToReader_Click);
            // 
            // ribbonPanelDisplay
            // 
            this.ribbonPanelDisplay.Controls.Add(this.ribbonBarShowWindow);
            this.ribbonPanelDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ribbonPanelDisplay.Name = "ribbonPanelDisplay";
            this.ribbonPanelDisplay.Visible = false;
            // 
            // ribbonBarShowWindow
            // 
            this.ribbonBarShowWindow.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnShowHideLog});
            this.ribbonBarShowWindow.Location = new System.Drawing.Point(0, 0);
            this.ribbonBarShowWindow.Name = "ribbonBarShowWindow";
            this.ribbonBarShowWindow.Size = new System.Drawing.Size(150, 116);
            this.ribbonBarShowWindow.Text = "Windows";
            // 
            // btnShowHideLog
            // 
            this.btnShowHideLog.Image = global::Reader_CN_Generator.Properties.Resources.insert_text_2;
            this.btnShowHideLog.ImagePosition = DevComponents.DotNetBar.eImagePosition.Top;
            this.btnShowHideLog.Name = "btnShowHideLog";
            this.btnShowHideLog.Text = "Show/hide log";
            this.btnShowHideLog.Click += new System.EventHandler(this.btnShowHideLog_Click);
            // 
            // appButton
            // 
            this.appButton.Name = "appButton";
            this.appButton.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.appButtonItemContainer});
            this.appButton.Text = "File";
            // 
            // appButtonItemContainer
            // 
            this.appButtonItemContainer.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            this.appButtonItemContainer.Name = "appButtonItemContainer";
            this.appButtonItemContainer.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnNew2,
            this.btnImportFromFile2,
            this.btnAppendFromFile2,
            this.btnSave2});
            // 
            // btnNew2
            // 
            this.btnNew2.Image = global::Reader_CN_Generator.Properties.Resources.document_new_8;
            this.btnNew2.Name = "btnNew2";
            this.btnNew2.Text = "New";
            this.btnNew2.Click += new System.EventHandler(this.New_Click);
            // 
            // btnImportFromFile2
            // 
            this.btnImportFromFile2.Image = global::Reader_CN_Generator.Properties.Resources.document_import_3;
            this.btnImportFromFile2.Name = "btnImportFromFile2";
            this.btnImportFromFile2.Text = "Import from file";
            this.btnImportFromFile2.Click += new System.EventHandler(this.ImportFromFile_Click);
            // 
            // btnAppendFromFile2
            // 
            this.btnAppendFromFile2.Image = global::Reader_CN_Generator.Properties.Resources.edit_append_1;
            this.btnAppendFromFile2.Name = "btnAppendFromFile2";
            this.btnAppendFromFile2.Text = "Append from file";
            this.btnAppendFromFile2.Click += new System.EventHandler(this.AppendFromFile_Click);
            // 
            // btnSave2
            // 
            this.btnSave2.Image = global::Reader_CN_Generator.Properties.Resources.document_save_5;
            this.btnSave2.Name = "btnSave2";
            this.btnSave2.Text = "Save";
            this.btnSave2.Click += new System.EventHandler(this.Save_Click);
            // 
            // ribbonTabActions
            // 
            this.ribbonTabActions.Name = "ribbonTabActions";
            this.ribbonTabActions.Panel = this.ribbonPanelActions;
            this.ribbonTabActions.Text = "Actions";
            // 
            // ribbonTabDisplay
            // 
            this.ribbonTabDisplay.Name = "ribbonTabDisplay";
            this.ribbonTabDisplay.Panel = this.ribbonPanelDisplay;
            this.ribbonTabDisplay.Text = "Display";
            // 
            // styleManager
            // 
            this.styleManager.ManagerStyle = DevComponents.DotNetBar.eStyle.Office2007Blue;
            // 
            // pnlBody
            // 
            this.pnlBody.Controls.Add(this.dataGridView);
            this.pnlBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBody.Name = "pnlBody";
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.ReadOnly = true;
            this.dataGridView.RowHeadersVisible = false;
            this.dataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridView_CellContentDoubleClick);
            // 
            // pnlLog
            // 
            this.pnlLog.CollapseDirection = DevComponents.DotNetBar.eCollapseDirection.RightToLeft;
            this.pnlLog.Controls.Add(this.txtLog);
            this.pnlLog.Controls.Add(this.flowLayoutLogMenu);
            this.pnlLog.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlLog.Name = "pnlLog";
            this.pnlLog.Size = new System.Drawing.Size(331, 400);
            this.pnlLog.TitleText = "Log";
            // 
            // txtLog
            // 
            this.txtLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtLog.Multiline = true;
            this.txtLog.Name = "txtLog";
            this.txtLog.ReadOnly = true;
            this.txtLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            // 
            // flowLayoutLogMenu
            // 
            this.flowLayoutLogMenu.AutoSize = true;
            this.flowLayoutLogMenu.Controls.Add(this.btnClearLog);
            this.flowLayoutLogMenu.Controls.Add(this.btnSaveLog);
            this.flowLayoutLogMenu.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.flowLayoutLogMenu.Name = "flowLayoutLogMenu";
            // 
            // btnClearLog
            // 
            this.btnClearLog.Name = "btnClearLog";
            this.btnClearLog.Size = new System.Drawing.Size(100, 26);
            this.btnClearLog.Text = "Clear log";
            this.btnClearLog.Click += new System.EventHandler(this.btnClearLog_Click);
            // 
            // btnSaveLog
            // 
            this.btnSaveLog.Name = "btnSaveLog";
            this.btnSaveLog.Size = new System.Drawing.Size(100, 26);
            this.btnSaveLog.Text = "Save log";
            this.btnSaveLog.Click += new System.EventHandler(this.btnSaveLog_Click);
            // 
            // pnlxFooter
            // 
            this.pnlxFooter.Controls.Add(this.pbxAutoScanOnline);
            this.pnlxFooter.Controls.Add(this.pbxAutoScanOffline);
            this.pnlxFooter.Controls.Add(this.lblAutoScanning);
            this.pnlxFooter.Controls.Add(this.lblIncompleteCount);
            this.pnlxFooter.Controls.Add(this.btnSave);
            this.pnlxFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlxFooter.Name = "pnlxFooter";
            this.pnlxFooter.Size = new System.Drawing.Size(1220, 48);
            // 
            // pbxAutoScanOnline
            // 
            this.pbxAutoScanOnline.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pbxAutoScanOnline.Location = new System.Drawing.Point(12, 14);
            this.pbxAutoScanOnline.Name = "pbxAutoScanOnline";
            this.pbxAutoScanOnline.Size = new System.Drawing.Size(20, 20);
            // 
            // pbxAutoScanOffline
            // 
            this.pbxAutoScanOffline.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pbxAutoScanOffline.Location = new System.Drawing.Point(36, 14);
            this.pbxAutoScanOffline.Name = "pbxAutoScanOffline";
            this.pbxAutoScanOffline.Size = new System.Drawing.Size(20, 20);
            // 
            // lblAutoScanning
            // 
            this.lblAutoScanning.AutoSize = true;
            this.lblAutoScanning.Location = new System.Drawing.Point(62, 17);
            this.lblAutoScanning.Name = "lblAutoScanning";
            // 
            // lblIncompleteCount
            // 
            this.lblIncompleteCount.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lblIncompleteCount.ForeColor = System.Drawing.Color.Gray;
            this.lblIncompleteCount.Location = new System.Drawing.Point(730, 17);
            this.lblIncompleteCount.Name = "lblIncompleteCount";
            this.lblIncompleteCount.Size = new System.Drawing.Size(350, 16);
            this.lblIncompleteCount.Tag = "{0} record(s) without a custom name";
            this.lblIncompleteCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnSave
            // 
            this.btnSave.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnSave.Image = global::Reader_CN_Generator.Properties.Resources.save;
            this.btnSave.Location = new System.Drawing.Point(1092, 8);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(116, 32);
            this.btnSave.Text = "Save";
            this.btnSave.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSave.Click += new System.EventHandler(this.Save_Click);
            this.btnSave.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Save_MouseDown);
            this.btnSave.MouseEnter += new System.EventHandler(this.Save_MouseEnter);
            this.btnSave.MouseLeave += new System.EventHandler(this.Save_MouseLeave);
            // 
            // saveContextMenu
            // 
            this.saveContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.quickSaveContextMenuItem});
            this.saveContextMenu.Name = "saveContextMenu";
            // 
            // quickSaveContextMenuItem
            // 
            this.quickSaveContextMenuItem.Name = "quickSaveContextMenuItem";
            this.quickSaveContextMenuItem.Text = "Save with separator...";
            this.quickSaveContextMenuItem.Click += new System.EventHandler(this.QuickSaveContextMenuItem_Click);
            // 
            // pnlStatusBar
            // 
            this.pnlStatusBar.Controls.Add(this.lblStatus);
            this.pnlStatusBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlStatusBar.Name = "pnlStatusBar";
            this.pnlStatusBar.Size = new System.Drawing.Size(1220, 24);
            this.pnlStatusBar.Paint += new System.Windows.Forms.PaintEventHandler(this.StatusBar_Paint);
            // 
            // lblStatus
            // 
            this.lblStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Padding = new System.Windows.Forms.Padding(6, 1, 0, 0);
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tmrAutoScanBlink
            // 
            this.tmrAutoScanBlink.Interval = 500;
            this.tmrAutoScanBlink.Tick += new System.EventHandler(this.tmrAutoScanBlink_Tick);
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*";
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*";
            // 
            // ReaderCNGenerator
            // 
            this.ClientSize = new System.Drawing.Size(1220, 700);
            this.Controls.Add(this.pnlBody);
            this.Controls.Add(this.pnlLog);
            this.Controls.Add(this.pnlxFooter);
            this.Controls.Add(this.pnlStatusBar);
            this.Controls.Add(this.ribbonControl);
            this.Icon = global::Reader_CN_Generator.Properties.Resources.Soft57x_NET;
            this.Name = "ReaderCNGenerator";
            this.Text = "Reader CN Generator";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxAutoScanOnline)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxAutoScanOffline)).EndInit();
            this.ribbonControl.ResumeLayout(false);
            this.ribbonPanelActions.ResumeLayout(false);
            this.ribbonPanelDisplay.ResumeLayout(false);
            this.pnlBody.ResumeLayout(false);
            this.pnlLog.ResumeLayout(false);
            this.pnlLog.PerformLayout();
            this.flowLayoutLogMenu.ResumeLayout(false);
            this.pnlxFooter.ResumeLayout(false);
            this.pnlxFooter.PerformLayout();
            this.saveContextMenu.ResumeLayout(false);
            this.pnlStatusBar.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
