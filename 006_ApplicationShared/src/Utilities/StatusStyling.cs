/*
 * Keeps named color pairs for one control and applies the pair that matches a status string. Names
 * are compared case-insensitively via ToLower. A style named default, taken from the control's
 * colors at construction, is the fallback for unknown statuses.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ApplicationShared.Utilities
{
    public class StatusStyling
    {
        private Control theControl;
        private List<StatusStyle> styles;

        public StatusStyling(Control theControl)
        {
            this.theControl = theControl;
            this.styles = new List<StatusStyle>();
            SetDefaultStyle(theControl.ForeColor, theControl.BackColor);
        }

        /// <summary>
        /// The first style added under a name wins, and later adds with the same name in any case
        /// are ignored. The default colors can therefore only be changed through SetDefaultStyle.
        /// </summary>
        public void AddStyle(string status, Color foreColor, Color backColor)
        {
            bool foundStyle = false;
            for (int i = 0; i < styles.Count && !foundStyle; i++)
            {
                if (styles[i].StatusName.ToLower() == status.ToLower())
                {
                    foundStyle = true;
                }
            }
            if (!foundStyle)
            {
                this.styles.Add(new StatusStyle(status, foreColor, backColor));
            }
        }

        public void SetDefaultStyle(Color foreColor, Color backColor)
        {
            StatusStyle defaultStyle = GetDefaultStyle();
            if (defaultStyle == null)
            {
                AddStyle("default", foreColor, backColor);
            } else
            {
                defaultStyle.SetStyle(foreColor, backColor);
            }
        }

        /// <summary>
        /// status must not be null, since ToLower is called on it. Example: with styles default and
        /// Error, Update("error") applies Error, while Update("busy") applies default.
        /// </summary>
        public void Update(string status)
        {
            StatusStyle s = null;
            for (int i = 0; i < styles.Count && s == null; i++)
            {
                if (styles[i].StatusName.ToLower() == status.ToLower())
                {
                    s = styles[i];
                }
            }
            if (s == null)
            {
                s = GetDefaultStyle();
            }

            if (s != null)
            {
                s.ApplyStyle(theControl);
                theControl.Refresh();
            }
        }

        /// <summary>
        /// Applies the default colors without the explicit control Refresh that Update(status)
        /// performs.
        /// </summary>
        public void Update()
        {
            GetDefaultStyle().ApplyStyle(theControl);
        }

        private StatusStyle GetDefaultStyle()
        {
            StatusStyle ds = null;
            for (int i = 0; i < styles.Count && ds == null; i++)
            {
                if (styles[i].StatusName.ToLower() == "default")
                {
                    ds = styles[i];
                }
            }
            return ds;
        }
    }

    /// <summary>
    /// A status name fixed at creation, with a fore/back color pair that SetStyle can replace.
    /// </summary>
    class StatusStyle
    {
        public string StatusName { get; private set; }
        public Color BackColor { get; private set; }
        public Color ForeColor { get; private set; }

        public StatusStyle(string statusName, Color foreColor, Color backColor)
        {
            this.StatusName = statusName;
            this.BackColor = backColor;
            this.ForeColor = foreColor;
        }

        public void SetStyle(Color foreColor, Color backColor)
        {
            this.ForeColor = foreColor;
            this.BackColor = backColor;
        }

        public void ApplyStyle(Control c)
        {
            c.ForeColor = ForeColor;
            c.BackColor = BackColor;
        }
    }
}
