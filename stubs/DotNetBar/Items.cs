// Stand-in for DevComponents.DotNetBar (commercial UI library, not served by any registry): the
// ribbon items. An item is a component shown through a plain Windows Forms control (its View)
// inside the bar or container that holds it; sub-items of a button open as a drop-down menu.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// Base of every item: name, text, state, sub-items and the Click event.
    /// </summary>
    [ToolboxItem(false)]
    public class BaseItem : Component
    {
        private string text = "";
        private bool enabled = true;
        private bool visible = true;
        private Control view;

        public BaseItem()
        {
            SubItems = new SubItemsCollection(this);
        }

        public BaseItem(string name, string text) : this()
        {
            Name = name;
            Text = text;
        }

        public string Name { get; set; } = "";
        public object Tag { get; set; }
        public string Tooltip { get; set; }
        public string GlobalName { get; set; }
        public bool Stretch { get; set; }
        public bool BeginGroup { get; set; }
        public string ItemAlignment { get; set; }
        public SubItemsCollection SubItems { get; }
        public BaseItem Parent { get; internal set; }

        /// <summary>
        /// The bar, ribbon or container item that shows this item, for layout refreshes.
        /// </summary>
        internal object Owner { get; set; }

        public virtual string Text
        {
            get { return text; }
            set { text = value ?? ""; Refresh(); }
        }

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; Refresh(); }
        }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; Refresh(); }
        }

        public event EventHandler Click;

        /// <summary>
        /// Clicks the item as the user would: raises Click, and opens the sub-items as a menu.
        /// </summary>
        public virtual void RaiseClick()
        {
            if (!enabled)
            {
                return;
            }
            Click?.Invoke(this, EventArgs.Empty);
            if (view != null && HasVisibleSubItems())
            {
                ItemMenu.Build(SubItems).Show(view, new Point(0, view.Height));
            }
        }

        internal bool HasVisibleSubItems()
        {
            foreach (BaseItem item in SubItems)
            {
                if (item.Visible)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The control that shows the item, created on first use.
        /// </summary>
        internal Control View
        {
            get
            {
                if (view == null)
                {
                    view = CreateView();
                    UpdateView(view);
                }
                return view;
            }
        }

        protected virtual Control CreateView()
        {
            return new Label { AutoSize = true };
        }

        protected virtual void UpdateView(Control control)
        {
            control.Text = text;
            control.Enabled = enabled;
            control.Visible = visible;
        }

        /// <summary>
        /// Shows the item's current text and state.
        /// </summary>
        public virtual void Refresh()
        {
            if (view != null)
            {
                UpdateView(view);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && view != null)
            {
                view.Dispose();
                view = null;
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Items of a bar, ribbon or item; adding or removing one updates what shows them.
    /// </summary>
    public class SubItemsCollection : Collection<BaseItem>
    {
        private readonly object owner;

        internal SubItemsCollection(object owner)
        {
            this.owner = owner;
        }

        public event EventHandler Changed;

        public BaseItem this[string name]
        {
            get
            {
                foreach (BaseItem item in this)
                {
                    if (item.Name == name)
                    {
                        return item;
                    }
                }
                return null;
            }
        }

        public bool Contains(string name)
        {
            return this[name] != null;
        }

        public void AddRange(BaseItem[] items)
        {
            foreach (BaseItem item in items)
            {
                Add(item);
            }
        }

        protected override void InsertItem(int index, BaseItem item)
        {
            base.InsertItem(index, item);
            item.Parent = owner as BaseItem;
            item.Owner = owner;
            Changed?.Invoke(this, EventArgs.Empty);
        }

        protected override void RemoveItem(int index)
        {
            this[index].Parent = null;
            base.RemoveItem(index);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        protected override void SetItem(int index, BaseItem item)
        {
            base.SetItem(index, item);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// A clickable item, shown as a button; its sub-items open as a drop-down menu.
    /// </summary>
    public class ButtonItem : BaseItem
    {
        private Image image;

        public ButtonItem() { }

        public ButtonItem(string name) : base(name, "") { }

        public ButtonItem(string name, string text) : base(name, text) { }

        public Image Image
        {
            get { return image; }
            set { image = value; Refresh(); }
        }

        public eImagePosition ImagePosition { get; set; }
        public Size FixedSize { get; set; }
        public bool AutoExpandOnClick { get; set; }
        public eButtonStyle ButtonStyle { get; set; }
        public bool Checked { get; set; }
        public eDotNetBarStyle ColorTable { get; set; }
        public Image ImageSmall { get; set; }
        public int SubItemsExpandWidth { get; set; }

        protected override Control CreateView()
        {
            var button = new Button { AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, Margin = new Padding(2) };
            button.Click += (s, e) => RaiseClick();
            return button;
        }

        protected override void UpdateView(Control control)
        {
            base.UpdateView(control);
            var button = (Button)control;
            if (image != null)
            {
                button.Image = image;
                button.TextImageRelation = ImagePosition == eImagePosition.Top ? TextImageRelation.ImageAboveText : TextImageRelation.ImageBeforeText;
            }
            if (!FixedSize.IsEmpty)
            {
                button.AutoSize = false;
                button.Size = FixedSize;
            }
        }
    }

    /// <summary>
    /// The ribbon's application button: a button whose sub-items form the application menu.
    /// </summary>
    public class ApplicationButton : ButtonItem
    {
        public bool CanCustomize { get; set; }
        public bool HotTrackingStyle { get; set; }
        public bool ShowSubItems { get; set; }
    }

    /// <summary>
    /// A text item, shown as a label.
    /// </summary>
    public class LabelItem : BaseItem
    {
        public Color ForeColor { get; set; }
        public StringAlignment TextAlignment { get; set; }
        public bool WordWrap { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public Image Image { get; set; }
    }

    /// <summary>
    /// Groups items in a row or column, shown as a flow panel of their views.
    /// </summary>
    public class ItemContainer : BaseItem
    {
        public ItemContainer()
        {
            SubItems.Changed += (s, e) => Relayout();
        }

        public eOrientation LayoutOrientation { get; set; }
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public int ItemSpacing { get; set; }
        public Size MinimumSize { get; set; }
        public bool MultiLine { get; set; }
        public eDotNetBarStyle Style { get; set; }
        public string HorizontalItemAlignment { get; set; }
        public string VerticalItemAlignment { get; set; }

        protected override Control CreateView()
        {
            return new FlowLayoutPanel { AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, WrapContents = false, Margin = new Padding(1) };
        }

        protected override void UpdateView(Control control)
        {
            control.Enabled = Enabled;
            control.Visible = Visible;
            ((FlowLayoutPanel)control).FlowDirection = LayoutOrientation == eOrientation.Vertical ? FlowDirection.TopDown : FlowDirection.LeftToRight;
        }

        private void Relayout()
        {
            var panel = (FlowLayoutPanel)View;
            panel.Controls.Clear();
            foreach (BaseItem item in SubItems)
            {
                panel.Controls.Add(item.View);
            }
        }

        public override void Refresh()
        {
            base.Refresh();
            foreach (BaseItem item in SubItems)
            {
                item.Refresh();
            }
            View.PerformLayout();
        }
    }

    /// <summary>
    /// A container of gallery items; shown like an ItemContainer.
    /// </summary>
    public class GalleryContainer : ItemContainer
    {
        public bool EnableGalleryPopup { get; set; }
        public int PopupUsesStandardScrollbars { get; set; }
        public bool StretchGallery { get; set; }
        public Size DefaultSize { get; set; }
    }

    /// <summary>
    /// Turns items into a drop-down menu: buttons become menu entries that click the item,
    /// labels become label entries, containers are flattened.
    /// </summary>
    internal static class ItemMenu
    {
        public static ContextMenuStrip Build(SubItemsCollection items)
        {
            var menu = new ContextMenuStrip();
            Add(menu.Items, items);
            return menu;
        }

        private static void Add(ToolStripItemCollection target, SubItemsCollection items)
        {
            foreach (BaseItem item in items)
            {
                if (!item.Visible)
                {
                    continue;
                }
                if (item is ItemContainer)
                {
                    Add(target, item.SubItems);
                }
                else if (item is ButtonItem)
                {
                    BaseItem source = item;
                    var entry = new ToolStripMenuItem(item.Text, ((ButtonItem)item).Image) { Name = item.Name, Enabled = item.Enabled };
                    if (item.SubItems.Count > 0)
                    {
                        Add(entry.DropDownItems, item.SubItems);
                    }
                    else
                    {
                        entry.Click += (s, e) => source.RaiseClick();
                    }
                    target.Add(entry);
                }
                else
                {
                    target.Add(new ToolStripLabel(item.Text));
                }
            }
        }
    }
}
