/*
 * Shows a borderless message box that slides open, stays briefly and slides shut, then closes and
 * disposes itself. ShowPopup either shows it top-level or places it as a child control centered in
 * a parent form. tmrSlide grows or shrinks the height in 5-pixel steps every 10 ms, and
 * tmrCloseDelay switches from opening to closing after 1400 ms. The Resize handler recenters the
 * form after every height change.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;



namespace ApplicationShared.Views
{
    public class PopupForm : Office2007RibbonForm
    {
        private Form parent = null;
        private string message = "";

        /// <summary>
        /// True while sliding open; CloseDelay_Tick sets it false, and nothing sets it back.
        /// </summary>
        private bool opening = true;


        const int SLIDE_STEP_SIZE = 5;


        private IContainer components;

        private System.Windows.Forms.Timer tmrCloseDelay;
        private Label lblMessage;
        private System.Windows.Forms.Timer tmrSlide;
        private PanelEx pnlxHeader;
        private PanelEx pnlxFooter;
        private TableLayoutPanel tableLayoutPanel1;

        public PopupForm(string message)
        {
            InitializeComponent();
            this.message = message;
            lblMessage.Text = this.message;
        }


        public static void ShowPopup(string message, Form parent = null)
        {
            PopupForm popup = new PopupForm(message);
            if (parent != null)
            {
                // As a child control the popup must not be top-level; it is placed above the
                // parent's other controls.
                popup.TopLevel = false;
                popup.TopMost = true;
                parent.Controls.Add(popup);
                popup.BringToFront();
                popup.parent = parent;
            }
            popup.StartPopup();

            
            // Runs when Slide_Tick closes the form: it detaches the popup from its parent and
            // releases it.
            popup.FormClosed += delegate 
            {
                if (popup.parent != null)
                {
                    popup.parent.Controls.Remove(popup);
                }
                popup.Dispose();
            };
        }

        public void StartPopup()
        {
            Show();
            // Starts collapsed; the slide timer then grows it toward MaximumSize.
            Height = 0;
            Center();

            tmrCloseDelay.Start();
            tmrSlide.Start();
        }


        private void CloseDelay_Tick(object sender, EventArgs e)
        {
            opening = false;
            tmrSlide.Start();
        }

        private void Slide_Tick(object sender, EventArgs e)
        {
            // The last step snaps to the maximum so the height never passes it: at 118, one more
            // step would give 123, so the height is set to 121. At full height neither branch
            // runs, and the form waits for the close delay.
            if (opening && Height < this.MaximumSize.Height)
            {
                if (Height > this.MaximumSize.Height - SLIDE_STEP_SIZE)
                {
                    Height = this.MaximumSize.Height;
                } else
                {
                    Height += SLIDE_STEP_SIZE;
                    tmrSlide.Start();
                }
            } else if (!opening)
            {
                // Shrinks down to MinimumSize.Height (56) and closes once at or below it.
                if (Height <= this.MinimumSize.Height)
                {
                    this.Close();
                } else
                {
                    Height -= SLIDE_STEP_SIZE;
                    tmrSlide.Start();
                }
            }
        }

        private void Center_Resize(object sender, EventArgs e)
        {
            Center();
        }

        private void Center()
        {
            if (parent != null)
            {
                // Coordinates are relative to the parent's client area. Example: a parent of
                // 800x600 and a popup of 300x56 give (250, 272).
                this.Location = new Point(parent.Width / 2 - this.Width / 2, parent.Height / 2 - this.Height / 2);
            } else
            {
                this.CenterToScreen();
            }
        }


        protected override void Dispose(bool disposing)
        {
            // components owns both timers, so disposing it stops them.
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
            this.tmrCloseDelay = new System.Windows.Forms.Timer(this.components);
            this.lblMessage = new System.Windows.Forms.Label();
            this.tmrSlide = new System.Windows.Forms.Timer(this.components);
            this.pnlxHeader = new DevComponents.DotNetBar.PanelEx();
            this.pnlxFooter = new DevComponents.DotNetBar.PanelEx();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tmrCloseDelay
            // 
            this.tmrCloseDelay.Interval = 1400;
            this.tmrCloseDelay.Tick += new System.EventHandler(this.CloseDelay_Tick);
            // 
            // lblMessage
            // 
            this.lblMessage.BackColor = System.Drawing.Color.Gainsboro;
            this.lblMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMessage.Location = new System.Drawing.Point(3, 30);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(284, 56);
            this.lblMessage.TabIndex = 2;
            this.lblMessage.Text = "Message.";
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tmrSlide
            // 
            this.tmrSlide.Interval = 10;
            this.tmrSlide.Tick += new System.EventHandler(this.Slide_Tick);
            // 
            // pnlxHeader
            // 
            this.pnlxHeader.CanvasColor = System.Drawing.SystemColors.Control;
            this.pnlxHeader.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.pnlxHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlxHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlxHeader.Margin = new System.Windows.Forms.Padding(0);
            this.pnlxHeader.Name = "pnlxHeader";
            this.pnlxHeader.Size = new System.Drawing.Size(290, 30);
            this.pnlxHeader.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.pnlxHeader.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.pnlxHeader.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.pnlxHeader.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.pnlxHeader.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.pnlxHeader.Style.BorderWidth = 0;
            this.pnlxHeader.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.pnlxHeader.Style.GradientAngle = -90;
            this.pnlxHeader.TabIndex = 3;
            // 
            // pnlxFooter
            // 
            this.pnlxFooter.CanvasColor = System.Drawing.SystemColors.Control;
            this.pnlxFooter.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.pnlxFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlxFooter.Location = new System.Drawing.Point(0, 86);
            this.pnlxFooter.Margin = new System.Windows.Forms.Padding(0);
            this.pnlxFooter.Name = "pnlxFooter";
            this.pnlxFooter.Size = new System.Drawing.Size(290, 30);
            this.pnlxFooter.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.pnlxFooter.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.pnlxFooter.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.pnlxFooter.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.pnlxFooter.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.pnlxFooter.Style.BorderWidth = 0;
            this.pnlxFooter.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.pnlxFooter.Style.GradientAngle = 90;
            this.pnlxFooter.TabIndex = 4;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Gainsboro;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.lblMessage, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.pnlxFooter, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.pnlxHeader, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(5, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 56F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(290, 116);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // PopupForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Gray;
            this.ClientSize = new System.Drawing.Size(300, 119);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximumSize = new System.Drawing.Size(300, 121);
            this.MinimumSize = new System.Drawing.Size(2, 56);
            this.Name = "PopupForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FileSavedPopupForm";
            this.Resize += new System.EventHandler(this.Center_Resize);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
