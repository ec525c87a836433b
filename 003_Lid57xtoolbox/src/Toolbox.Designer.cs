namespace Lid57x_toolbox
{
    partial class Toolbox
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Toolbox));
            this.tlbPanel = new System.Windows.Forms.TableLayoutPanel();
            this.pcbReaders = new System.Windows.Forms.PictureBox();
            this.btnHistoryExtractor = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.chkAutoCheckUpdates = new System.Windows.Forms.CheckBox();
            this.pnlDownloadFile = new System.Windows.Forms.Panel();
            this.lblProgress = new System.Windows.Forms.Label();
            this.lblDownloadFile = new System.Windows.Forms.Label();
            this.progressBarFileDownload = new System.Windows.Forms.ProgressBar();
            this.btnCheckForUpdates = new System.Windows.Forms.Button();
            this.grpInformation = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.lblInformation = new System.Windows.Forms.Label();
            this.pictureBoxDid = new System.Windows.Forms.PictureBox();
            this.btnMenuCreator = new System.Windows.Forms.Button();
            this.btnSoft57x = new System.Windows.Forms.Button();
            this.webbrowserReleasenotes = new System.Windows.Forms.WebBrowser();
            this.btnWizSett57x = new System.Windows.Forms.Button();
            this.tmrChangePicture = new System.Windows.Forms.Timer(this.components);
            this.imglReaders = new System.Windows.Forms.ImageList(this.components);
            this.backgroundWorkerDownloadFile = new System.ComponentModel.BackgroundWorker();
            this.saveDownloadFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.styleManager = new DevComponents.DotNetBar.StyleManager(this.components);
            this.tlbPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pcbReaders)).BeginInit();
            this.panel1.SuspendLayout();
            this.pnlDownloadFile.SuspendLayout();
            this.grpInformation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDid)).BeginInit();
            this.SuspendLayout();
            // 
            // tlbPanel
            // 
            this.tlbPanel.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Outset;
            this.tlbPanel.ColumnCount = 3;
            this.tlbPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tlbPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tlbPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tlbPanel.Controls.Add(this.pcbReaders, 1, 1);
            this.tlbPanel.Controls.Add(this.btnHistoryExtractor, 2, 1);
            this.tlbPanel.Controls.Add(this.panel1, 1, 2);
            this.tlbPanel.Controls.Add(this.grpInformation, 1, 0);
            this.tlbPanel.Controls.Add(this.pictureBoxDid, 2, 0);
            this.tlbPanel.Controls.Add(this.btnMenuCreator, 2, 2);
            this.tlbPanel.Controls.Add(this.btnSoft57x, 0, 2);
            this.tlbPanel.Controls.Add(this.webbrowserReleasenotes, 0, 0);
            this.tlbPanel.Controls.Add(this.btnWizSett57x, 0, 1);
            this.tlbPanel.Location = new System.Drawing.Point(12, 12);
            this.tlbPanel.Name = "tlbPanel";
            this.tlbPanel.RowCount = 3;
            this.tlbPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tlbPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tlbPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tlbPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlbPanel.Size = new System.Drawing.Size(568, 542);
            this.tlbPanel.TabIndex = 0;
            // 
            // pcbReaders
            // 
            this.pcbReaders.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pcbReaders.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pcbReaders.Location = new System.Drawing.Point(193, 185);
            this.pcbReaders.Name = "pcbReaders";
            this.pcbReaders.Size = new System.Drawing.Size(180, 172);
            this.pcbReaders.TabIndex = 8;
            this.pcbReaders.TabStop = false;
            this.pcbReaders.Click += new System.EventHandler(this.pcbReaders_Click);
            // 
            // btnHistoryExtractor
            // 
            this.btnHistoryExtractor.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.btnHistoryExtractor.ForeColor = System.Drawing.Color.Black;
            this.btnHistoryExtractor.Image = global::Lid57x_toolbox.Properties.Resources.HistoryExtractor;
            this.btnHistoryExtractor.Location = new System.Drawing.Point(381, 185);
            this.btnHistoryExtractor.Name = "btnHistoryExtractor";
            this.btnHistoryExtractor.Size = new System.Drawing.Size(182, 172);
            this.btnHistoryExtractor.TabIndex = 4;
            this.btnHistoryExtractor.Text = "HistoryExtractor";
            this.btnHistoryExtractor.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnHistoryExtractor.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnHistoryExtractor.UseVisualStyleBackColor = true;
            this.btnHistoryExtractor.Click += new System.EventHandler(this.btnHistoryExtractor_Click);
            this.btnHistoryExtractor.MouseEnter += new System.EventHandler(this.btnHistoryExtractor_MouseEnter);
            this.btnHistoryExtractor.MouseLeave += new System.EventHandler(this.SetIdleInformation);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.chkAutoCheckUpdates);
            this.panel1.Controls.Add(this.pnlDownloadFile);
            this.panel1.Controls.Add(this.btnCheckForUpdates);
            this.panel1.Location = new System.Drawing.Point(193, 365);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(180, 172);
            this.panel1.TabIndex = 11;
            // 
            // chkAutoCheckUpdates
            // 
            this.chkAutoCheckUpdates.AutoSize = true;
            this.chkAutoCheckUpdates.ForeColor = System.Drawing.Color.Black;
            this.chkAutoCheckUpdates.Location = new System.Drawing.Point(3, 84);
            this.chkAutoCheckUpdates.Name = "chkAutoCheckUpdates";
            this.chkAutoCheckUpdates.Size = new System.Drawing.Size(177, 17);
            this.chkAutoCheckUpdates.TabIndex = 4;
            this.chkAutoCheckUpdates.Text = "Automatically check for updates";
            this.chkAutoCheckUpdates.UseVisualStyleBackColor = true;
            this.chkAutoCheckUpdates.Visible = false;
            this.chkAutoCheckUpdates.MouseEnter += new System.EventHandler(this.chkAutoCheckUpdates_MouseEnter);
            this.chkAutoCheckUpdates.MouseLeave += new System.EventHandler(this.SetIdleInformation);
            // 
            // pnlDownloadFile
            // 
            this.pnlDownloadFile.Controls.Add(this.lblProgress);
            this.pnlDownloadFile.Controls.Add(this.lblDownloadFile);
            this.pnlDownloadFile.Controls.Add(this.progressBarFileDownload);
            this.pnlDownloadFile.Location = new System.Drawing.Point(0, 3);
            this.pnlDownloadFile.Name = "pnlDownloadFile";
            this.pnlDownloadFile.Size = new System.Drawing.Size(180, 75);
            this.pnlDownloadFile.TabIndex = 3;
            this.pnlDownloadFile.Visible = false;
            // 
            // lblProgress
            // 
            this.lblProgress.AutoSize = true;
            this.lblProgress.ForeColor = System.Drawing.Color.Navy;
            this.lblProgress.Location = new System.Drawing.Point(6, 56);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(0, 13);
            this.lblProgress.TabIndex = 5;
            // 
            // lblDownloadFile
            // 
            this.lblDownloadFile.AutoSize = true;
            this.lblDownloadFile.ForeColor = System.Drawing.Color.Black;
            this.lblDownloadFile.Location = new System.Drawing.Point(6, 4);
            this.lblDownloadFile.Name = "lblDownloadFile";
            this.lblDownloadFile.Size = new System.Drawing.Size(131, 13);
            this.lblDownloadFile.TabIndex = 4;
            this.lblDownloadFile.Text = "Downloading file progress:";
            // 
            // progressBarFileDownload
            // 
            this.progressBarFileDownload.Location = new System.Drawing.Point(3, 41);
            this.progressBarFileDownload.Name = "progressBarFileDownload";
            this.progressBarFileDownload.Size = new System.Drawing.Size(174, 12);
            this.progressBarFileDownload.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBarFileDownload.TabIndex = 3;
            // 
            // btnCheckForUpdates
            // 
            this.btnCheckForUpdates.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCheckForUpdates.ForeColor = System.Drawing.Color.Black;
            this.btnCheckForUpdates.Image = global::Lid57x_toolbox.Properties.Resources.check_updatesupdate;
            this.btnCheckForUpdates.Location = new System.Drawing.Point(3, 107);
            this.btnCheckForUpdates.Name = "btnCheckForUpdates";
            this.btnCheckForUpdates.Size = new System.Drawing.Size(174, 58);
            this.btnCheckForUpdates.TabIndex = 0;
            this.btnCheckForUpdates.Text = "Check for updates";
            this.btnCheckForUpdates.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnCheckForUpdates.UseVisualStyleBackColor = true;
            this.btnCheckForUpdates.Visible = false;
            this.btnCheckForUpdates.Click += new System.EventHandler(this.btnCheckForUpdates_Click);
            this.btnCheckForUpdates.MouseEnter += new System.EventHandler(this.btnCheckForUpdates_MouseEnter);
            this.btnCheckForUpdates.MouseLeave += new System.EventHandler(this.SetIdleInformation);
            // 
            // grpInformation
            // 
            this.grpInformation.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.grpInformation.CanvasColor = System.Drawing.SystemColors.Control;
            this.grpInformation.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.grpInformation.Controls.Add(this.lblInformation);
            this.grpInformation.Location = new System.Drawing.Point(193, 5);
            this.grpInformation.Name = "grpInformation";
            this.grpInformation.Size = new System.Drawing.Size(180, 172);
            // 
            // 
            // 
            this.grpInformation.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.grpInformation.Style.BackColorGradientAngle = 90;
            this.grpInformation.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.grpInformation.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.grpInformation.Style.BorderBottomWidth = 1;
            this.grpInformation.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.grpInformation.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.grpInformation.Style.BorderLeftWidth = 1;
            this.grpInformation.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.grpInformation.Style.BorderRightWidth = 1;
            this.grpInformation.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.grpInformation.Style.BorderTopWidth = 1;
            this.grpInformation.Style.CornerDiameter = 4;
            this.grpInformation.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.grpInformation.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.grpInformation.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.grpInformation.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            // 
            // 
            // 
            this.grpInformation.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.grpInformation.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.grpInformation.TabIndex = 7;
            this.grpInformation.Text = "Information:";
            // 
            // lblInformation
            // 
            this.lblInformation.AutoSize = true;
            this.lblInformation.ForeColor = System.Drawing.Color.Black;
            this.lblInformation.Location = new System.Drawing.Point(3, 0);
            this.lblInformation.Name = "lblInformation";
            this.lblInformation.Size = new System.Drawing.Size(58, 13);
            this.lblInformation.TabIndex = 0;
            this.lblInformation.Text = "information";
            // 
            // pictureBoxDid
            // 
            this.pictureBoxDid.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxDid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBoxDid.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxDid.Image")));
            this.pictureBoxDid.Location = new System.Drawing.Point(381, 5);
            this.pictureBoxDid.Name = "pictureBoxDid";
            this.pictureBoxDid.Size = new System.Drawing.Size(182, 172);
            this.pictureBoxDid.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxDid.TabIndex = 12;
            this.pictureBoxDid.TabStop = false;
            // 
            // btnMenuCreator
            // 
            this.btnMenuCreator.AllowDrop = true;
            this.btnMenuCreator.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.btnMenuCreator.ForeColor = System.Drawing.Color.Black;
            this.btnMenuCreator.Image = global::Lid57x_toolbox.Properties.Resources.MenuCreatorIcon;
            this.btnMenuCreator.Location = new System.Drawing.Point(381, 365);
            this.btnMenuCreator.Name = "btnMenuCreator";
            this.btnMenuCreator.Size = new System.Drawing.Size(180, 172);
            this.btnMenuCreator.TabIndex = 2;
            this.btnMenuCreator.Text = "MenuCreator";
            this.btnMenuCreator.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnMenuCreator.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnMenuCreator.UseVisualStyleBackColor = true;
            this.btnMenuCreator.Click += new System.EventHandler(this.btnMenuCreator_Click);
            this.btnMenuCreator.MouseEnter += new System.EventHandler(this.btnMenuCreator_MouseEnter);
            this.btnMenuCreator.MouseLeave += new System.EventHandler(this.SetIdleInformation);
            // 
            // btnSoft57x
            // 
            this.btnSoft57x.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSoft57x.ForeColor = System.Drawing.Color.Black;
            this.btnSoft57x.Image = global::Lid57x_toolbox.Properties.Resources.soft57xIcon;
            this.btnSoft57x.Location = new System.Drawing.Point(5, 365);
            this.btnSoft57x.Name = "btnSoft57x";
            this.btnSoft57x.Size = new System.Drawing.Size(180, 172);
            this.btnSoft57x.TabIndex = 0;
            this.btnSoft57x.Text = "Soft57x\r\n up to V6xx\r\n";
            this.btnSoft57x.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnSoft57x.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnSoft57x.UseVisualStyleBackColor = true;
            this.btnSoft57x.Click += new System.EventHandler(this.btnSoft57x_Click);
            this.btnSoft57x.MouseEnter += new System.EventHandler(this.btnSoft57x_MouseEnter);
            this.btnSoft57x.MouseLeave += new System.EventHandler(this.SetIdleInformation);
            // 
            // webbrowserReleasenotes
            // 
            this.webbrowserReleasenotes.AllowNavigation = false;
            this.webbrowserReleasenotes.IsWebBrowserContextMenuEnabled = false;
            this.webbrowserReleasenotes.Location = new System.Drawing.Point(5, 5);
            this.webbrowserReleasenotes.MinimumSize = new System.Drawing.Size(20, 20);
            this.webbrowserReleasenotes.Name = "webbrowserReleasenotes";
            this.webbrowserReleasenotes.ScrollBarsEnabled = false;
            this.webbrowserReleasenotes.Size = new System.Drawing.Size(180, 172);
            this.webbrowserReleasenotes.TabIndex = 13;
            this.webbrowserReleasenotes.Visible = false;
            // 
            // btnWizSett57x
            // 
            this.btnWizSett57x.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.btnWizSett57x.ForeColor = System.Drawing.Color.Black;
            this.btnWizSett57x.Image = global::Lid57x_toolbox.Properties.Resources.WizSettings57x;
            this.btnWizSett57x.Location = new System.Drawing.Point(5, 185);
            this.btnWizSett57x.Name = "btnWizSett57x";
            this.btnWizSett57x.Size = new System.Drawing.Size(180, 172);
            this.btnWizSett57x.TabIndex = 6;
            this.btnWizSett57x.Text = "LID57x settings writer\r\n from V6xx\r\n";
            this.btnWizSett57x.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnWizSett57x.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnWizSett57x.UseVisualStyleBackColor = true;
            this.btnWizSett57x.Click += new System.EventHandler(this.btnWizSett57x_Click);
            this.btnWizSett57x.MouseEnter += new System.EventHandler(this.btnWizSett57x_MouseEnter);
            this.btnWizSett57x.MouseLeave += new System.EventHandler(this.SetIdleInformation);
            // 
            // tmrChangePicture
            // 
            this.tmrChangePicture.Enabled = true;
            this.tmrChangePicture.Interval = 5000;
            this.tmrChangePicture.Tick += new System.EventHandler(this.tmrChangePicture_Tick);
            // 
            // imglReaders
            // 
            this.imglReaders.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglReaders.ImageStream")));
            this.imglReaders.TransparentColor = System.Drawing.Color.Transparent;
            this.imglReaders.Images.SetKeyName(0, "572.png");
            this.imglReaders.Images.SetKeyName(1, "572key.png");
            this.imglReaders.Images.SetKeyName(2, "575.png");
            // 
            // backgroundWorkerDownloadFile
            // 
            this.backgroundWorkerDownloadFile.WorkerReportsProgress = true;
            this.backgroundWorkerDownloadFile.WorkerSupportsCancellation = true;
            this.backgroundWorkerDownloadFile.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerDownloadFile_DoWork);
            this.backgroundWorkerDownloadFile.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorkerDownloadFile_ProgressChanged);
            this.backgroundWorkerDownloadFile.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerDownloadFile_RunWorkerCompleted);
            // 
            // saveDownloadFileDialog
            // 
            this.saveDownloadFileDialog.DefaultExt = "*.exe";
            this.saveDownloadFileDialog.Filter = "Executable|*.exe";
            this.saveDownloadFileDialog.Title = "Save setup";
            this.saveDownloadFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.saveDownloadFileDialog_FileOk);
            // 
            // styleManager
            // 
            this.styleManager.ManagerStyle = DevComponents.DotNetBar.eStyle.Metro;
            this.styleManager.MetroColorParameters = new DevComponents.DotNetBar.Metro.ColorTables.MetroColorGeneratorParameters(System.Drawing.Color.White, System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(87)))), ((int)(((byte)(154))))));
            // 
            // Toolbox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightGray;
            this.ClientSize = new System.Drawing.Size(584, 561);
            this.Controls.Add(this.tlbPanel);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(600, 600);
            this.MinimumSize = new System.Drawing.Size(600, 600);
            this.Name = "Toolbox";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "LID57x toolbox V";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Toolbox_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Toolbox_FormClosed);
            this.Load += new System.EventHandler(this.Toolbox_Load);
            this.Shown += new System.EventHandler(this.Toolbox_Shown);
            this.tlbPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pcbReaders)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.pnlDownloadFile.ResumeLayout(false);
            this.pnlDownloadFile.PerformLayout();
            this.grpInformation.ResumeLayout(false);
            this.grpInformation.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDid)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tlbPanel;
        private System.Windows.Forms.Button btnSoft57x;
        private System.Windows.Forms.Button btnMenuCreator;
        private System.Windows.Forms.Button btnHistoryExtractor;
        private System.Windows.Forms.Label lblInformation;
        private System.Windows.Forms.PictureBox pcbReaders;
        private System.Windows.Forms.Timer tmrChangePicture;
        private System.Windows.Forms.ImageList imglReaders;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnCheckForUpdates;
        private System.ComponentModel.BackgroundWorker backgroundWorkerDownloadFile;
        private System.Windows.Forms.Panel pnlDownloadFile;
        private System.Windows.Forms.Label lblDownloadFile;
        private System.Windows.Forms.ProgressBar progressBarFileDownload;
        private System.Windows.Forms.SaveFileDialog saveDownloadFileDialog;
        private System.Windows.Forms.Label lblProgress;
        private System.Windows.Forms.CheckBox chkAutoCheckUpdates;
        private DevComponents.DotNetBar.StyleManager styleManager;
        private DevComponents.DotNetBar.Controls.GroupPanel grpInformation;
        private System.Windows.Forms.PictureBox pictureBoxDid;
        private System.Windows.Forms.WebBrowser webbrowserReleasenotes;
        private System.Windows.Forms.Button btnWizSett57x;


    }
}
