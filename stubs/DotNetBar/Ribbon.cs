// Stand-in for DevComponents.DotNetBar (commercial UI library, not served by any registry): the
// ribbon. A strip of tab buttons (with the quick-access items and any non-tab items) sits above the
// panel of the selected tab; each panel holds ribbon bars that show their items in a row.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// The ribbon: tab items in Items, their panels in Controls.
    /// </summary>
    public class RibbonControl : Control, ISupportInitialize
    {
        private readonly FlowLayoutPanel header = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 30, WrapContents = false };
        private RibbonTabItem selectedTab;

        public RibbonControl()
        {
            Items = new SubItemsCollection(this);
            QuickToolbarItems = new SubItemsCollection(this);
            Items.Changed += (s, e) => RecalcLayout();
            QuickToolbarItems.Changed += (s, e) => RecalcLayout();
            Controls.Add(header);
            Dock = DockStyle.Top;
            Height = 150;
        }

        public SubItemsCollection Items { get; }
        public SubItemsCollection QuickToolbarItems { get; }
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public ElementStyle TitleStyle { get; } = new ElementStyle();
        public ElementStyle TitleStyleNotMaximized { get; } = new ElementStyle();
        public bool AutoExpand { get; set; }
        public bool CanCustomize { get; set; }
        /// <summary>
        /// Expanded is only stored here, so setting it to false leaves the selected panel showing;
        /// in the library a ribbon that is not expanded collapses to its tab strip.
        /// </summary>
        public bool Expanded { get; set; } = true;
        public bool CaptionVisible { get; set; }
        public string KeyTipsFont { get; set; }
        public string LicenseKey { get; set; }
        public Padding CaptionPadding { get; set; }
        public string SystemText { get; set; }
        public int TabGroupHeight { get; set; }
        public eDotNetBarStyle Style { get; set; }
        public bool MdiSystemItemVisible { get; set; }

        public RibbonTabItem SelectedRibbonTabItem
        {
            get { return selectedTab; }
            set { Select(value); }
        }

        internal void Select(RibbonTabItem tab)
        {
            selectedTab = tab;
            foreach (BaseItem item in Items)
            {
                var other = item as RibbonTabItem;
                if (other != null && other.Panel != null)
                {
                    other.Panel.Visible = other == tab;
                    other.Refresh();
                }
            }
            tab?.Panel?.BringToFront();
        }

        /// <summary>
        /// Shows the quick-access items and every item of Items in the header, then the panel of
        /// the selected tab (the first tab when none was chosen).
        /// </summary>
        public void RecalcLayout()
        {
            header.Controls.Clear();
            foreach (BaseItem item in QuickToolbarItems)
            {
                header.Controls.Add(item.View);
            }
            RibbonTabItem firstTab = null;
            foreach (BaseItem item in Items)
            {
                header.Controls.Add(item.View);
                if (firstTab == null && item is RibbonTabItem)
                {
                    firstTab = (RibbonTabItem)item;
                }
            }
            foreach (Control control in Controls)
            {
                if (control is RibbonPanel)
                {
                    control.Dock = DockStyle.Fill;
                }
            }
            Select(selectedTab != null && Items.Contains(selectedTab) ? selectedTab : firstTab);
            PerformLayout();
        }

        public void BeginInit() { }

        public virtual void EndInit()
        {
            RecalcLayout();
        }
    }

    /// <summary>
    /// A tab of the ribbon: a header button that selects its panel.
    /// </summary>
    public class RibbonTabItem : BaseItem
    {
        public RibbonPanel Panel { get; set; }
        public bool Checked { get; set; }
        /// <summary>
        /// KeyTips is only stored and nothing in this stub shows it; the library shows an item's
        /// key tips when the Alt key is pressed.
        /// </summary>
        public string KeyTips { get; set; }

        protected override Control CreateView()
        {
            var button = new Button { AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, FlatStyle = FlatStyle.Flat };
            button.Click += (s, e) => RaiseClick();
            return button;
        }

        public override void RaiseClick()
        {
            (Owner as RibbonControl)?.Select(this);
            base.RaiseClick();
        }

        protected override void UpdateView(Control control)
        {
            base.UpdateView(control);
            bool selected = Owner is RibbonControl && ((RibbonControl)Owner).SelectedRibbonTabItem == this;
            control.Font = new Font(SystemFonts.DefaultFont, selected ? FontStyle.Bold : FontStyle.Regular);
        }
    }

    /// <summary>
    /// The area under a tab, holding its ribbon bars.
    /// </summary>
    public class RibbonPanel : Panel
    {
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
        public ElementStyle Style { get; } = new ElementStyle();
        public ElementStyle StyleMouseDown { get; } = new ElementStyle();
        public ElementStyle StyleMouseOver { get; } = new ElementStyle();
        public bool CanvasColor { get; set; }
    }

    /// <summary>
    /// A group of items in a row, with its title underneath.
    /// </summary>
    public class RibbonBar : Control
    {
        private readonly FlowLayoutPanel itemPanel = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false };
        private readonly Label title = new Label { Dock = DockStyle.Bottom, Height = 16, TextAlign = ContentAlignment.MiddleCenter };

        public RibbonBar()
        {
            Items = new SubItemsCollection(this);
            Items.Changed += (s, e) => RecalcLayout();
            Controls.Add(itemPanel);
            Controls.Add(title);
            Width = 300;
        }

        public SubItemsCollection Items { get; }
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public ElementStyle BackgroundMouseOverStyle { get; } = new ElementStyle();
        public ElementStyle TitleStyle { get; } = new ElementStyle();
        public ElementStyle TitleStyleMouseOver { get; } = new ElementStyle();
        /// <summary>
        /// AutoOverflowEnabled is only stored, so items that do not fit the bar's width are cut off
        /// by the non-wrapping row; the library folds a bar that is too narrow into a single
        /// overflow button.
        /// </summary>
        public bool AutoOverflowEnabled { get; set; }
        public bool AutoSizeItems { get; set; }
        public bool ContainerControlProcessDialogKey { get; set; }
        public bool DragDropSupport { get; set; }
        public string LicenseKey { get; set; }
        public eDotNetBarStyle Style { get; set; }
        public bool ResizeItemsToFit { get; set; }

        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; title.Text = value; }
        }

        public void RecalcLayout()
        {
            itemPanel.Controls.Clear();
            foreach (BaseItem item in Items)
            {
                itemPanel.Controls.Add(item.View);
            }
            PerformLayout();
        }
    }
}
