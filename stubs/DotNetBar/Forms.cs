// Stand-in for DevComponents.DotNetBar (commercial UI library, not served by any registry): the
// styled forms, the style manager, message boxes and the library's exception.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar.Metro.ColorTables;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// A form in the Office 2007 look; here a plain Form.
    /// </summary>
    public class Office2007Form : Form
    {
        public bool EnableGlass { get; set; }
        public bool RenderFormIcon { get; set; }
        public bool RenderFormText { get; set; }
        public bool CloseBoxVisible { get; set; } = true;
        public string TitleText { get; set; }
    }

    /// <summary>
    /// A form that hosts a ribbon; here a plain Form.
    /// </summary>
    public class Office2007RibbonForm : Office2007Form
    {
    }

    /// <summary>
    /// Sets the application-wide style; the values are stored only.
    /// </summary>
    public class StyleManager : Component
    {
        public StyleManager() { }

        public StyleManager(IContainer container)
        {
            container?.Add(this);
        }

        public eStyle ManagerStyle { get; set; }
        public Color ManagerColorTint { get; set; }
        public MetroColorGeneratorParameters MetroColorParameters { get; set; }
    }

    /// <summary>
    /// Message boxes; shown with the standard MessageBox.
    /// </summary>
    public static class MessageBoxEx
    {
        public static bool EnableGlass { get; set; }
        public static bool UseSystemLocalizedString { get; set; }

        public static DialogResult Show(string text)
        {
            return MessageBox.Show(text);
        }

        public static DialogResult Show(string text, string caption)
        {
            return MessageBox.Show(text, caption);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            return MessageBox.Show(text, caption, buttons);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(text, caption, buttons, icon);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(owner, text, caption, buttons, icon);
        }
    }

    /// <summary>
    /// Thrown when a control's property holds a value it cannot work with.
    /// </summary>
    public class InvalidPropertyValueException : Exception
    {
        public InvalidPropertyValueException(string message) : base(message) { }
    }
}
