// Stand-in for DevComponents.DotNetBar (commercial UI library, not served by any registry): the
// styled controls, each a plain Windows Forms control with the style values stored.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// A panel that can show text.
    /// </summary>
    public class PanelEx : Panel
    {
        public PanelEx()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        /// <summary>
        /// Style, StyleMouseDown and StyleMouseOver are only stored in this stub and OnPaint never
        /// reads them; DotNetBar paints the panel's background and border from these styles.
        /// </summary>
        public ItemStyle Style { get; } = new ItemStyle();
        public ItemStyle StyleMouseDown { get; } = new ItemStyle();
        public ItemStyle StyleMouseOver { get; } = new ItemStyle();
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
        public Color CanvasColor { get; set; }
        public bool DisabledBackColor { get; set; }

        [Browsable(true)]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!string.IsNullOrEmpty(Text))
            {
                TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, ForeColor,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter | TextFormatFlags.WordBreak);
            }
        }
    }

    /// <summary>
    /// A panel with a title bar whose button collapses it to the title bar (or, for a sideways
    /// collapse direction, to the title bar's height in width) and expands it again.
    /// </summary>
    public class ExpandablePanel : PanelEx
    {
        private const int CollapsedSize = 26;
        private readonly Panel titleBar = new Panel { Dock = DockStyle.Top, Height = CollapsedSize };
        private readonly Label titleLabel = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft };
        private readonly Button expandButton = new Button { Dock = DockStyle.Right, Width = CollapsedSize, Text = "-" };
        private bool expanded = true;
        private Size expandedSize;

        public ExpandablePanel()
        {
            titleBar.Controls.Add(titleLabel);
            titleBar.Controls.Add(expandButton);
            Controls.Add(titleBar);
            expandButton.Click += (s, e) => Expanded = !Expanded;
        }

        public ItemStyle TitleStyle { get; } = new ItemStyle();
        public ItemStyle TitleStyleMouseOver { get; } = new ItemStyle();
        public eCollapseDirection CollapseDirection { get; set; }
        /// <summary>
        /// AnimationTime is stored but unused here, so Expanded resizes the panel at once, whereas
        /// DotNetBar animates the collapse and expand over this many milliseconds.
        /// </summary>
        public int AnimationTime { get; set; } = 100;
        /// <summary>
        /// In this stub HideControlsWhenCollapsed is ignored: the Expanded setter hides every child
        /// except the title bar whatever this holds.
        /// </summary>
        public bool HideControlsWhenCollapsed { get; set; }
        /// <summary>
        /// ExpandOnTitleClick is stored only, so clicking the title bar does nothing in this stub;
        /// in DotNetBar a title click then toggles Expanded. Here only the expand button toggles
        /// it.
        /// </summary>
        public bool ExpandOnTitleClick { get; set; }
        public int TitleHeight
        {
            get { return titleBar.Height; }
            set { titleBar.Height = value; }
        }

        public bool ExpandButtonVisible
        {
            get { return expandButton.Visible; }
            set { expandButton.Visible = value; }
        }

        public string TitleText
        {
            get { return titleLabel.Text; }
            set { titleLabel.Text = value; }
        }

        public event EventHandler ExpandedChanged;

        public bool Expanded
        {
            get { return expanded; }
            set
            {
                if (value == expanded)
                {
                    return;
                }
                bool sideways = CollapseDirection == eCollapseDirection.LeftToRight || CollapseDirection == eCollapseDirection.RightToLeft;
                if (!value)
                {
                    expandedSize = Size;
                }
                expanded = value;
                foreach (Control child in Controls)
                {
                    if (child != titleBar)
                    {
                        child.Visible = value;
                    }
                }
                titleLabel.Visible = value || !sideways;
                expandButton.Text = value ? "-" : "+";
                if (sideways)
                {
                    Width = value ? Math.Max(expandedSize.Width, CollapsedSize) : CollapsedSize;
                }
                else
                {
                    Height = value ? Math.Max(expandedSize.Height, TitleHeight) : TitleHeight;
                }
                ExpandedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            titleBar.SendToBack();
        }
    }

    /// <summary>
    /// A button.
    /// </summary>
    public class ButtonX : Button
    {
        public eButtonColor ColorTable { get; set; }
        public eDotNetBarStyle Style { get; set; }
        public eImagePosition ImagePosition { get; set; }
        public eCornerType Shape { get; set; }
        public bool FocusCuesEnabled { get; set; }
        public string Tooltip { get; set; }
    }

    /// <summary>
    /// A label.
    /// </summary>
    public class LabelX : Label
    {
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public StringAlignment TextLineAlignment { get; set; }

        /// <summary>
        /// Horizontal alignment of the text, kept on the label's own alignment.
        /// </summary>
        public StringAlignment TextAlignment
        {
            get { return TextAlign == ContentAlignment.MiddleCenter ? StringAlignment.Center : TextAlign == ContentAlignment.MiddleRight ? StringAlignment.Far : StringAlignment.Near; }
            set { TextAlign = value == StringAlignment.Center ? ContentAlignment.MiddleCenter : value == StringAlignment.Far ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft; }
        }
        public bool WordWrap { get; set; }
        public bool SingleLineColor { get; set; }
        public int PaddingLeft { get; set; }
    }
}

namespace DevComponents.DotNetBar.Controls
{
    /// <summary>
    /// A group box. As in DotNetBar the title lies outside the area the controls are placed in:
    /// controls added to it go onto an inner panel below the title.
    /// </summary>
    public class GroupPanel : GroupBox
    {
        private readonly Panel inner = new Panel { Dock = DockStyle.Fill };

        public GroupPanel()
        {
            Controls.Add(inner);
        }

        protected override ControlCollection CreateControlsInstance()
        {
            return new InnerControls(this);
        }

        private class InnerControls : ControlCollection
        {
            private readonly GroupPanel owner;

            public InnerControls(GroupPanel owner) : base(owner)
            {
                this.owner = owner;
            }

            public override void Add(Control value)
            {
                if (value == owner.inner)
                {
                    base.Add(value);
                }
                else
                {
                    owner.inner.Controls.Add(value);
                }
            }
        }

        public eDotNetBarStyle ColorSchemeStyle { get; set; }
        public Color CanvasColor { get; set; }
        public ElementStyle Style { get; } = new ElementStyle();
        public ElementStyle StyleMouseDown { get; } = new ElementStyle();
        public ElementStyle StyleMouseOver { get; } = new ElementStyle();
        public bool DrawTitleBox { get; set; }
        public bool IsShadowEnabled { get; set; }
    }

    /// <summary>
    /// A text box.
    /// </summary>
    public class TextBoxX : TextBox
    {
        public ElementStyle Border { get; } = new ElementStyle();
        public string WatermarkText { get; set; }
        public Color DisabledBackColor { get; set; }
        public bool ButtonCustomVisible { get; set; }
        public bool PreventEnterBeep { get; set; }
    }

    /// <summary>
    /// A check box.
    /// </summary>
    public class CheckBoxX : CheckBox
    {
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public eDotNetBarStyle Style { get; set; }
        public string CheckBoxStyle { get; set; }
        /// <summary>
        /// The checked state as a value: "Y" (or true) checked, anything else unchecked.
        /// </summary>
        public object CheckValue { get { return Checked ? "Y" : "N"; } set { Checked = Equals(value, "Y") || Equals(value, true); } }
    }

    /// <summary>
    /// A progress bar.
    /// </summary>
    public class ProgressBarX : ProgressBar
    {
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public bool TextVisible { get; set; }
        public eDotNetBarStyle ColorTable { get; set; }
    }

    /// <summary>
    /// An on/off switch, shown as a toggle button with the on or off text.
    /// </summary>
    public class SwitchButton : CheckBox
    {
        private string onText = "ON";
        private string offText = "OFF";

        public SwitchButton()
        {
            Appearance = Appearance.Button;
            TextAlign = ContentAlignment.MiddleCenter;
            UpdateText();
            CheckedChanged += (s, e) =>
            {
                UpdateText();
                ValueChanged?.Invoke(this, EventArgs.Empty);
            };
        }

        public event EventHandler ValueChanged;

        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public eDotNetBarStyle Style { get; set; }
        public Color OnBackColor { get; set; }
        public Color OffBackColor { get; set; }
        public Color OnTextColor { get; set; }
        public Color OffTextColor { get; set; }
        public Color SwitchBackColor { get; set; }
        public Color SwitchBorderColor { get; set; }

        public bool Value
        {
            get { return Checked; }
            set { Checked = value; }
        }

        /// <summary>
        /// The switch's state as a value: "Y" on, anything else off.
        /// </summary>
        public object ValueObject
        {
            get { return Checked ? "Y" : "N"; }
            set { Checked = Equals(value, "Y"); }
        }

        public string OnText
        {
            get { return onText; }
            set { onText = value; UpdateText(); }
        }

        public string OffText
        {
            get { return offText; }
            set { offText = value; UpdateText(); }
        }

        private void UpdateText()
        {
            Text = Checked ? onText : offText;
        }
    }
}
