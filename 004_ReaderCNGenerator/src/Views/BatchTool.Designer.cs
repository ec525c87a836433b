namespace Reader_CN_Generator.Views
{
    partial class BatchTool
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBoxNamePattern;
        private System.Windows.Forms.Label lblExampleCustomName;
        private System.Windows.Forms.Label lblFixedLength;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblStartValue;
        private System.Windows.Forms.GroupBox groupBoxBatchSettings;
        private System.Windows.Forms.Label lblNumberOfRecordsInBatch;
        private System.Windows.Forms.TextBox txtPrefix;
        private System.Windows.Forms.Label lblPrefix;
        private System.Windows.Forms.Label lblStartValueRestricted;
        private System.Windows.Forms.Label lblBatchSizeRestricted;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Panel pnlBody;
        private System.Windows.Forms.Label lblSubtitle;
        private System.Windows.Forms.Panel pnlStartValueWarning;
        private System.Windows.Forms.Label lblStartValueWarningIcon;
        private System.Windows.Forms.Panel pnlBatchSizeWarning;
        private System.Windows.Forms.Label lblBatchSizeWarningIcon;
        private DevComponents.DotNetBar.PanelEx pnlxHeader;
        private System.Windows.Forms.PictureBox pbxLogo;
        private DevComponents.DotNetBar.PanelEx pnlxFooter;
        private DevComponents.DotNetBar.ButtonX btnCancel;
        private System.Windows.Forms.Timer tmrValidatePattern;
        protected internal System.Windows.Forms.NumericUpDown numberFixedLength;
        protected internal System.Windows.Forms.CheckBox checkBoxUseFixedLength;
        protected internal System.Windows.Forms.NumericUpDown numberStepSize;
        protected internal System.Windows.Forms.NumericUpDown numberStartValue;
        protected internal System.Windows.Forms.NumericUpDown numberOfRecordsInBatch;
        protected internal DevComponents.DotNetBar.ButtonX btnOk;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BatchTool));
            this.groupBoxNamePattern = new System.Windows.Forms.GroupBox();
            this.pnlStartValueWarning = new System.Windows.Forms.Panel();
            this.lblStartValueWarningIcon = new System.Windows.Forms.Label();
            this.lblStartValueRestricted = new System.Windows.Forms.Label();
            this.lblExampleCustomName = new System.Windows.Forms.Label();
            this.txtPrefix = new System.Windows.Forms.TextBox();
            this.lblPrefix = new System.Windows.Forms.Label();
            this.numberFixedLength = new System.Windows.Forms.NumericUpDown();
            this.lblFixedLength = new System.Windows.Forms.Label();
            this.checkBoxUseFixedLength = new System.Windows.Forms.CheckBox();
            this.numberStepSize = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.lblStartValue = new System.Windows.Forms.Label();
            this.numberStartValue = new System.Windows.Forms.NumericUpDown();
            this.groupBoxBatchSettings = new System.Windows.Forms.GroupBox();
            this.pnlBatchSizeWarning = new System.Windows.Forms.Panel();
            this.lblBatchSizeWarningIcon = new System.Windows.Forms.Label();
            this.lblBatchSizeRestricted = new System.Windows.Forms.Label();
            this.numberOfRecordsInBatch = new System.Windows.Forms.NumericUpDown();
            this.lblNumberOfRecordsInBatch = new System.Windows.Forms.Label();
            this.lblSubtitle = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.pnlBody = new System.Windows.Forms.Panel();
            this.pnlxHeader = new DevComponents.DotNetBar.PanelEx();
            this.pbxLogo = new System.Windows.Forms.PictureBox();
            this.pnlxFooter = new DevComponents.DotNetBar.PanelEx();
            this.btnCancel = new DevComponents.DotNetBar.ButtonX();
            this.btnOk = new DevComponents.DotNetBar.ButtonX();
            this.tmrValidatePattern = new System.Windows.Forms.Timer(this.components);
            this.groupBoxNamePattern.SuspendLayout();
            this.pnlStartValueWarning.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numberFixedLength)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numberStepSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numberStartValue)).BeginInit();
            this.groupBoxBatchSettings.SuspendLayout();
            this.pnlBatchSizeWarning.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numberOfRecordsInBatch)).BeginInit();
            this.pnlBody.SuspendLayout();
            this.pnlxHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxLogo)).BeginInit();
            this.pnlxFooter.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxNamePattern
            // 
            this.groupBoxNamePattern.Controls.Add(this.pnlStartValueWarning);
            this.groupBoxNamePattern.Controls.Add(this.lblExampleCustomName);
            this.groupBoxNamePattern.Controls.Add(this.txtPrefix);
            this.groupBoxNamePattern.Controls.Add(this.lblPrefix);
            this.groupBoxNamePattern.Controls.Add(this.numberFixedLength);
            this.groupBoxNamePattern.Controls.Add(this.lblFixedLength);
            this.groupBoxNamePattern.Controls.Add(this.checkBoxUseFixedLength);
            this.groupBoxNamePattern.Controls.Add(this.numberStepSize);
            this.groupBoxNamePattern.Controls.Add(this.label1);
            this.groupBoxNamePattern.Controls.Add(this.lblStartValue);
            this.groupBoxNamePattern.Controls.Add(this.numberStartValue);
            resources.ApplyResources(this.groupBoxNamePattern, "groupBoxNamePattern");
            this.groupBoxNamePattern.Name = "groupBoxNamePattern";
            this.groupBoxNamePattern.TabStop = false;
            // 
            // pnlStartValueWarning
            // 
            this.pnlStartValueWarning.Controls.Add(this.lblStartValueWarningIcon);
            this.pnlStartValueWarning.Controls.Add(this.lblStartValueRestricted);
            resources.ApplyResources(this.pnlStartValueWarning, "pnlStartValueWarning");
            this.pnlStartValueWarning.Name = "pnlStartValueWarning";
            // 
            // lblStartValueWarningIcon
            // 
            resources.ApplyResources(this.lblStartValueWarningIcon, "lblStartValueWarningIcon");
            this.lblStartValueWarningIcon.ForeColor = System.Drawing.Color.DarkRed;
            this.lblStartValueWarningIcon.Name = "lblStartValueWarningIcon";
            // 
            // lblStartValueRestricted
            // 
            resources.ApplyResources(this.lblStartValueRestricted, "lblStartValueRestricted");
            this.lblStartValueRestricted.ForeColor = System.Drawing.Color.DarkRed;
            this.lblStartValueRestricted.Name = "lblStartValueRestricted";
            this.lblStartValueRestricted.Tag = "";
            // 
            // lblExampleCustomName
            // 
            resources.ApplyResources(this.lblExampleCustomName, "lblExampleCustomName");
            this.lblExampleCustomName.Name = "lblExampleCustomName";
            this.lblExampleCustomName.Tag = "Example custom name: {0}";
            // 
            // txtPrefix
            // 
            resources.ApplyResources(this.txtPrefix, "txtPrefix");
            this.txtPrefix.Name = "txtPrefix";
            this.txtPrefix.TextChanged += new System.EventHandler(this.UserChangedPrefix);
            // 
            // lblPrefix
            // 
            resources.ApplyResources(this.lblPrefix, "lblPrefix");
            this.lblPrefix.Name = "lblPrefix";
            // 
            // numberFixedLength
            // 
            resources.ApplyResources(this.numberFixedLength, "numberFixedLength");
            this.numberFixedLength.Maximum = new decimal(new int[] { 5, 0, 0, 0 });
            this.numberFixedLength.Name = "numberFixedLength";
            this.numberFixedLength.Value = new decimal(new int[] { 4, 0, 0, 0 });
            this.numberFixedLength.ValueChanged += new System.EventHandler(this.UserChangedFixedLength);
            // 
            // lblFixedLength
            // 
            resources.ApplyResources(this.lblFixedLength, "lblFixedLength");
            this.lblFixedLength.Name = "lblFixedLength";
            // 
            // checkBoxUseFixedLength
            // 
            resources.ApplyResources(this.checkBoxUseFixedLength, "checkBoxUseFixedLength");
            this.checkBoxUseFixedLength.Name = "checkBoxUseFixedLength";
            this.checkBoxUseFixedLength.UseVisualStyleBackColor = true;
            this.checkBoxUseFixedLength.CheckedChanged += new System.EventHandler(this.UserChangedUseFixedLength);
            // 
            // numberStepSize
            // 
            resources.ApplyResources(this.numberStepSize, "numberStepSize");
            this.numberStepSize.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.numberStepSize.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numberStepSize.Name = "numberStepSize";
            this.numberStepSize.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numberStepSize.ValueChanged += new System.EventHandler(this.UserChangedStepSize);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // lblStartValue
            // 
            resources.ApplyResources(this.lblStartValue, "lblStartValue");
            this.lblStartValue.Name = "lblStartValue";
            // 
            // numberStartValue
            // 
            resources.ApplyResources(this.numberStartValue, "numberStartValue");
            this.numberStartValue.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.numberStartValue.Name = "numberStartValue";
            this.numberStartValue.ValueChanged += new System.EventHandler(this.UserChangedStartValue);
            // 
            // groupBoxBatchSettings
            // 
            this.groupBoxBatchSettings.Controls.Add(this.pnlBatchSizeWarning);
            this.groupBoxBatchSettings.Controls.Add(this.numberOfRecordsInBatch);
            this.groupBoxBatchSettings.Controls.Add(this.lblNumberOfRecordsInBatch);
            resources.ApplyResources(this.groupBoxBatchSettings, "groupBoxBatchSettings");
            this.groupBoxBatchSettings.Name = "groupBoxBatchSettings";
            this.groupBoxBatchSettings.TabStop = false;
            // 
            // pnlBatchSizeWarning
            // 
            this.pnlBatchSizeWarning.Controls.Add(this.lblBatchSizeWarningIcon);
            this.pnlBatchSizeWarning.Controls.Add(this.lblBatchSizeRestricted);
            resources.ApplyResources(this.pnlBatchSizeWarning, "pnlBatchSizeWarning");
            this.pnlBatchSizeWarning.Name = "pnlBatchSizeWarning";
            // 
            // lblBatchSizeWarningIcon
            // 
            resources.ApplyResources(this.lblBatchSizeWarningIcon, "lblBatchSizeWarningIcon");
            this.lblBatchSizeWarningIcon.ForeColor = System.Drawing.Color.DarkRed;
            this.lblBatchSizeWarningIcon.Name = "lblBatchSizeWarningIcon";
            // 
            // lblBatchSizeRestricted
            // 
            resources.ApplyResources(this.lblBatchSizeRestricted, "lblBatchSizeRestricted");
            this.lblBatchSizeRestricted.ForeColor = System.Drawing.Color.DarkRed;
            this.lblBatchSizeRestricted.Name = "lblBatchSizeRestricted";
            this.lblBatchSizeRestricted.Tag = "";
            // 
            // numberOfRecordsInBatch
            // 
            resources.ApplyResources(this.numberOfRecordsInBatch, "numberOfRecordsInBatch");
            this.numberOfRecordsInBatch.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.numberOfRecordsInBatch.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numberOfRecordsInBatch.Name = "numberOfRecordsInBatch";
            this.numberOfRecordsInBatch.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numberOfRecordsInBatch.ValueChanged += new System.EventHandler(this.UserChangedBatchSize);
            // 
            // lblNumberOfRecordsInBatch
            // 
            resources.ApplyResources(this.lblNumberOfRecordsInBatch, "lblNumberOfRecordsInBatch");
            this.lblNumberOfRecordsInBatch.Name = "lblNumberOfRecordsInBatch";
            // 
            // lblSubtitle
            // 
            resources.ApplyResources(this.lblSubtitle, "lblSubtitle");
            this.lblSubtitle.Name = "lblSubtitle";
            // 
            // lblTitle
            // 
            resources.ApplyResources(this.lblTitle, "lblTitle");
            this.lblTitle.Name = "lblTitle";
            // 
            // pnlBody
            // 
            this.pnlBody.Controls.Add(this.groupBoxBatchSettings);
            this.pnlBody.Controls.Add(this.groupBoxNamePattern);
            resources.ApplyResources(this.pnlBody, "pnlBody");
            this.pnlBody.Name = "pnlBody";
            // 
            // pnlxHeader
            // 
            this.pnlxHeader.CanvasColor = System.Drawing.SystemColors.Control;
            this.pnlxHeader.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.pnlxHeader.Controls.Add(this.lblTitle);
            this.pnlxHeader.Controls.Add(this.lblSubtitle);
            this.pnlxHeader.Controls.Add(this.pbxLogo);
            resources.ApplyResources(this.pnlxHeader, "pnlxHeader");
            this.pnlxHeader.Name = "pnlxHeader";
            this.pnlxHeader.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.pnlxHeader.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.pnlxHeader.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.pnlxHeader.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.pnlxHeader.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.pnlxHeader.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.pnlxHeader.Style.GradientAngle = 90;
            // 
            // pbxLogo
            // 
            this.pbxLogo.BackgroundImage = global::Reader_CN_Generator.Properties.Resources.archive_play;
            resources.ApplyResources(this.pbxLogo, "pbxLogo");
            this.pbxLogo.Name = "pbxLogo";
            this.pbxLogo.TabStop = false;
            // 
            // pnlxFooter
            // 
            this.pnlxFooter.CanvasColor = System.Drawing.SystemColors.Control;
            this.pnlxFooter.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.pnlxFooter.Controls.Add(this.btnCancel);
            this.pnlxFooter.Controls.Add(this.btnOk);
            resources.ApplyResources(this.pnlxFooter, "pnlxFooter");
            this.pnlxFooter.Name = "pnlxFooter";
            this.pnlxFooter.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.pnlxFooter.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.pnlxFooter.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.pnlxFooter.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.pnlxFooter.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.pnlxFooter.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.pnlxFooter.Style.GradientAngle = 90;
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Image = global::Reader_CN_Generator.Properties.Resources.dialog_cancel_5;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            // 
            // btnOk
            // 
            this.btnOk.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnOk.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Image = global::Reader_CN_Generator.Properties.Resources.dialog_ok_apply_2;
            this.btnOk.Name = "btnOk";
            this.btnOk.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            // 
            // tmrValidatePattern
            // 
            this.tmrValidatePattern.Interval = 500;
            this.tmrValidatePattern.Tick += new System.EventHandler(this.tmrValidatePattern_Tick);
            // 
            // BatchTool
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ControlBox = false;
            this.Controls.Add(this.pnlBody);
            this.Controls.Add(this.pnlxFooter);
            this.Controls.Add(this.pnlxHeader);
            this.DoubleBuffered = true;
            this.EnableGlass = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "BatchTool";
            this.groupBoxNamePattern.ResumeLayout(false);
            this.groupBoxNamePattern.PerformLayout();
            this.pnlStartValueWarning.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numberFixedLength)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numberStepSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numberStartValue)).EndInit();
            this.groupBoxBatchSettings.ResumeLayout(false);
            this.groupBoxBatchSettings.PerformLayout();
            this.pnlBatchSizeWarning.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numberOfRecordsInBatch)).EndInit();
            this.pnlBody.ResumeLayout(false);
            this.pnlxHeader.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbxLogo)).EndInit();
            this.pnlxFooter.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
