namespace Reader_CN_Generator.Views {
    public class AddSingleCustomNameForm : DevComponents.DotNetBar.Office2007Form {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblTagID;
        private System.Windows.Forms.GroupBox groupTagInfo;
        private System.Windows.Forms.Label lblTagType;
        private System.Windows.Forms.Label lblCustomName;
        private System.Windows.Forms.Panel pnlBody;
        private System.Windows.Forms.TextBox txtCustomName;
        private DevComponents.DotNetBar.PanelEx pnlxHeader;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblSubtitle;
        private System.Windows.Forms.PictureBox pbxLogo;
        private DevComponents.DotNetBar.PanelEx pnlxFooter;
        private DevComponents.DotNetBar.ButtonX btnCancel;
        private DevComponents.DotNetBar.ButtonX btnOk;
        public string CustomName {
            get {
                return txtCustomName.Text;
            }
        }

        public AddSingleCustomNameForm(string tagID, string tagType, string customname) {
            InitializeComponent();
            lblTagID.Text = string.Format(lblTagID.Tag.ToString(), tagID);
            lblTagType.Text = string.Format(lblTagType.Tag.ToString(), tagType);
            txtCustomName.Text = customname;
        }

        void Header_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            e.Graphics.DrawLine(System.Drawing.Pens.Gray, 0, e.ClipRectangle.Height, e.ClipRectangle.Width, e.ClipRectangle.Height);
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddSingleCustomNameForm));
            this.lblTagID = new System.Windows.Forms.Label();
            this.groupTagInfo = new System.Windows.Forms.GroupBox();
            this.lblTagType = new System.Windows.Forms.Label();
            this.lblCustomName = new System.Windows.Forms.Label();
            this.pnlBody = new System.Windows.Forms.Panel();
            this.txtCustomName = new System.Windows.Forms.TextBox();
            this.pnlxHeader = new DevComponents.DotNetBar.PanelEx();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblSubtitle = new System.Windows.Forms.Label();
            this.pbxLogo = new System.Windows.Forms.PictureBox();
            this.pnlxFooter = new DevComponents.DotNetBar.PanelEx();
            this.btnCancel = new DevComponents.DotNetBar.ButtonX();
            this.btnOk = new DevComponents.DotNetBar.ButtonX();
            this.groupTagInfo.SuspendLayout();
            this.pnlBody.SuspendLayout();
            this.pnlxHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxLogo)).BeginInit();
            this.pnlxFooter.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTagID
            // 
            resources.ApplyResources(this.lblTagID, "lblTagID");
            this.lblTagID.Name = "lblTagID";
            this.lblTagID.Tag = "Tag ID: {0}";
            // 
            // groupTagInfo
            // 
            this.groupTagInfo.Controls.Add(this.lblTagType);
            this.groupTagInfo.Controls.Add(this.lblTagID);
            resources.ApplyResources(this.groupTagInfo, "groupTagInfo");
            this.groupTagInfo.Name = "groupTagInfo";
            this.groupTagInfo.TabStop = false;
            // 
            // lblTagType
            // 
            resources.ApplyResources(this.lblTagType, "lblTagType");
            this.lblTagType.Name = "lblTagType";
            this.lblTagType.Tag = "Tag type: {0}";
            // 
            // lblCustomName
            // 
            resources.ApplyResources(this.lblCustomName, "lblCustomName");
            this.lblCustomName.Name = "lblCustomName";
            // 
            // pnlBody
            // 
            this.pnlBody.Controls.Add(this.txtCustomName);
            this.pnlBody.Controls.Add(this.lblCustomName);
            this.pnlBody.Controls.Add(this.groupTagInfo);
            resources.ApplyResources(this.pnlBody, "pnlBody");
            this.pnlBody.Name = "pnlBody";
            // 
            // txtCustomName
            // 
            resources.ApplyResources(this.txtCustomName, "txtCustomName");
            this.txtCustomName.Name = "txtCustomName";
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
            // lblTitle
            // 
            resources.ApplyResources(this.lblTitle, "lblTitle");
            this.lblTitle.Name = "lblTitle";
            // 
            // lblSubtitle
            // 
            resources.ApplyResources(this.lblSubtitle, "lblSubtitle");
            this.lblSubtitle.Name = "lblSubtitle";
            // 
            // pbxLogo
            // 
            this.pbxLogo.BackgroundImage = global::Reader_CN_Generator.Properties.Resources.insert_text_2;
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
            // AddSingleCustomNameForm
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
            this.Name = "AddSingleCustomNameForm";
            this.groupTagInfo.ResumeLayout(false);
            this.groupTagInfo.PerformLayout();
            this.pnlBody.ResumeLayout(false);
            this.pnlBody.PerformLayout();
            this.pnlxHeader.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbxLogo)).EndInit();
            this.pnlxFooter.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
