namespace Reader_CN_Generator.Views
{
    partial class SaveCNFileDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SaveCNFileDialog));
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.lblTitle = new System.Windows.Forms.Label();
            this.cbxOverrideSeparator = new System.Windows.Forms.ComboBox();
            this.lblOverrideSeparator = new System.Windows.Forms.Label();
            this.pnlxHeader = new DevComponents.DotNetBar.PanelEx();
            this.pbxLogo = new System.Windows.Forms.PictureBox();
            this.pnlxFooter = new DevComponents.DotNetBar.PanelEx();
            this.buttonX1 = new DevComponents.DotNetBar.ButtonX();
            this.btnOk = new DevComponents.DotNetBar.ButtonX();
            this.pnlxHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxLogo)).BeginInit();
            this.pnlxFooter.SuspendLayout();
            this.SuspendLayout();
            // 
            // saveFileDialog
            // 
            resources.ApplyResources(this.saveFileDialog, "saveFileDialog");
            // 
            // lblTitle
            // 
            resources.ApplyResources(this.lblTitle, "lblTitle");
            this.lblTitle.Name = "lblTitle";
            // 
            // cbxOverrideSeparator
            // 
            resources.ApplyResources(this.cbxOverrideSeparator, "cbxOverrideSeparator");
            this.cbxOverrideSeparator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxOverrideSeparator.FormattingEnabled = true;
            this.cbxOverrideSeparator.Items.AddRange(new object[] {
            resources.GetString("cbxOverrideSeparator.Items"),
            resources.GetString("cbxOverrideSeparator.Items1"),
            resources.GetString("cbxOverrideSeparator.Items2")});
            this.cbxOverrideSeparator.Name = "cbxOverrideSeparator";
            this.cbxOverrideSeparator.SelectedIndexChanged += new System.EventHandler(this.OverrideSeparator_SelectedIndexChanged);
            // 
            // lblOverrideSeparator
            // 
            resources.ApplyResources(this.lblOverrideSeparator, "lblOverrideSeparator");
            this.lblOverrideSeparator.Name = "lblOverrideSeparator";
            // 
            // pnlxHeader
            // 
            resources.ApplyResources(this.pnlxHeader, "pnlxHeader");
            this.pnlxHeader.CanvasColor = System.Drawing.SystemColors.Control;
            this.pnlxHeader.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.pnlxHeader.Controls.Add(this.lblTitle);
            this.pnlxHeader.Controls.Add(this.pbxLogo);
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
            resources.ApplyResources(this.pbxLogo, "pbxLogo");
            this.pbxLogo.BackgroundImage = global::Reader_CN_Generator.Properties.Resources.document_save_5;
            this.pbxLogo.Name = "pbxLogo";
            this.pbxLogo.TabStop = false;
            // 
            // pnlxFooter
            // 
            resources.ApplyResources(this.pnlxFooter, "pnlxFooter");
            this.pnlxFooter.CanvasColor = System.Drawing.SystemColors.Control;
            this.pnlxFooter.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.pnlxFooter.Controls.Add(this.buttonX1);
            this.pnlxFooter.Controls.Add(this.btnOk);
            this.pnlxFooter.Name = "pnlxFooter";
            this.pnlxFooter.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.pnlxFooter.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.pnlxFooter.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.pnlxFooter.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.pnlxFooter.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.pnlxFooter.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.pnlxFooter.Style.GradientAngle = 90;
            // 
            // buttonX1
            // 
            resources.ApplyResources(this.buttonX1, "buttonX1");
            this.buttonX1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonX1.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonX1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonX1.Image = global::Reader_CN_Generator.Properties.Resources.dialog_cancel_5;
            this.buttonX1.Name = "buttonX1";
            this.buttonX1.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnOk.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnOk.Image = global::Reader_CN_Generator.Properties.Resources.dialog_ok_apply_2;
            this.btnOk.Name = "btnOk";
            this.btnOk.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnOk.Click += new System.EventHandler(this.Save_Click);
            // 
            // SaveCNFileDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlxFooter);
            this.Controls.Add(this.pnlxHeader);
            this.Controls.Add(this.lblOverrideSeparator);
            this.Controls.Add(this.cbxOverrideSeparator);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "SaveCNFileDialog";
            this.pnlxHeader.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbxLogo)).EndInit();
            this.pnlxFooter.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.ComboBox cbxOverrideSeparator;
        private System.Windows.Forms.Label lblOverrideSeparator;
        private DevComponents.DotNetBar.PanelEx pnlxHeader;
        private System.Windows.Forms.PictureBox pbxLogo;
        private DevComponents.DotNetBar.PanelEx pnlxFooter;
        private DevComponents.DotNetBar.ButtonX buttonX1;
        private DevComponents.DotNetBar.ButtonX btnOk;
    }
}
