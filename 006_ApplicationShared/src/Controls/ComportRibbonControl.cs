/*
 * Adds a Connect/Disconnect ribbon bar to one tab of the host ribbon and drives it from an
 * IConnectionModel. PostInitialize picks the tab by ConnectButtonTabIndex and builds the bar. It
 * then sorts the tab's existing controls left to right, lays them out after the new bar, and fills
 * the Connect drop-down with one item per serial port. Picking a port calls model.Connect with the
 * port name, Disconnect calls model.Disconnect, and the model's ConnectionChanged event leads back
 * to Refresh. Refresh sets which button is enabled and reloads localized texts. PostInitialize
 * must run before Refresh, because the buttons and the controls array are created there.
 */
using DevComponents.DotNetBar;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO.Ports;
using System.Threading;
using System.Drawing;
using ApplicationShared.Resources;
using System.Resources;
using System.Windows.Forms;
using ApplicationShared.Models;
using CysavexIdTemplate.Controls;


namespace ApplicationShared.Controls
{
    public class ComportRibbonControl : CysavexIdRibbonControl
    {
        /// <summary>
        /// Tab panel controls in display order: slot 0 holds the connection bar, and the remaining
        /// slots hold the panel's earlier controls sorted by Left, in the order FixLayout places
        /// them.
        /// </summary>
        Control[] controls;
        const string StringsResx = "ApplicationShared.Controls.ComportRibbonControl_Strings";

        /// <summary>
        /// Horizontal spacing that FixLayout gives each entry of controls: entry i goes to Left = i
        /// * 300.
        /// </summary>
        const int ribbonBarWidth = 300;
        /// <summary>
        /// Two-letter language whose texts are currently on the buttons; it is null until the first
        /// Refresh, so that first call always loads them.
        /// </summary>
        string currentLanguage;

        private const string LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
        private RibbonTabItem theTab;
        /// <summary>
        /// Port items currently in the Connect drop-down, kept so GetPorts can remove and dispose
        /// them before rebuilding.
        /// </summary>
        private List<ButtonItem> comportMenuItems = new List<ButtonItem>();
        private IConnectionModel model;
        private ButtonItem btnConnect;
        private ButtonItem btnRefresh;
        private ButtonItem btnDisconnect;

        [Browsable(true)]
        public int ConnectButtonTabIndex { get; set; }
        private RibbonBar ribbonBarConnection;
        /// <summary>
        /// Set at the end of PostInitialize; SetModel checks it because Refresh needs the buttons
        /// that PostInitialize creates.
        /// </summary>
        private bool initialized;

        public ComportRibbonControl()
        {
            
        }

        public override void PostInitialize()
        {
            base.PostInitialize();

            RibbonTabItem tab = null;
            // An IndexOutOfRangeException from the lookup is reported as a design-time
            // configuration error.
            try
            {
                tab = this.Items[ConnectButtonTabIndex] as RibbonTabItem;
            }
            catch (IndexOutOfRangeException)
            {
                throw new InvalidPropertyValueException("ConnectButtonTabIndex is not configured properly. A proper value must be assigned at design-time.");
            }

            // The index may point at an item that is not a tab, or at a tab without a panel; both
            // cases are rejected the same way.
            if (tab == null || tab.Panel == null)
            {
                throw new InvalidPropertyValueException("ConnectButtonTabIndex is not configured properly. A proper value must be assigned at design-time.");
            }

            this.theTab = tab;

            tab.Panel.SuspendLayout();
            // Sized from the panel's count before the new bar is added; slot 0 stays empty until
            // that bar is created.
            controls = new Control[tab.Panel.Controls.Count + 1];

            for (int i = 0; i < tab.Panel.Controls.Count; i++)
            {
                controls[i + 1] = tab.Panel.Controls[i];
            }
            // Sorts slots 1 onward by ascending Left: each slot is swapped with any later control
            // lying further left, so it ends up holding the leftmost remaining control. Example:
            // Lefts 400 and 100 become 100, 400.
            for (int i = 1; i < controls.Length; i++)
            {
                Control ctrl1 = controls[i];
                for (int j = i + 1; j < controls.Length; j++)
                {
                    Control ctrl2 = controls[j];
                    if (ctrl1 != null && ctrl2 != null && ctrl2.Left < ctrl1.Left)
                    {
                        controls[i] = ctrl2;
                        controls[j] = ctrl1;
                        ctrl1 = ctrl2;
                    }
                }
            }

            ribbonBarConnection = new RibbonBar
            {
                Left = 0,
                Dock = DockStyle.Left,
                LicenseKey = LicenseKey,
                AutoOverflowEnabled = false,
                AutoSize = false,
                AutoSizeItems = false,
                Name = "ribbonBarConnection"
            };

            tab.Panel.Controls.Add(ribbonBarConnection);
            // The new bar takes slot 0, so FixLayout places it at Left 0 ahead of the sorted
            // controls.
            controls[0] = ribbonBarConnection;


            // Initialize ribbon controls
            btnConnect = new ButtonItem("btniConnect", "Connect")
            {
                AutoExpandOnClick = true,
                Image = ApplicationShared.Properties.Resources.network_connect_2,
                ImagePosition = eImagePosition.Top,
                FixedSize = new Size(80, 90)
            };
            btnDisconnect = new ButtonItem("btniDisconnect", "Disconnect")
            {
                Image = ApplicationShared.Properties.Resources.network_disconnect_2,
                ImagePosition = eImagePosition.Top,
                FixedSize = new Size(80, 90)
            };
            btnRefresh = new ButtonItem("btniRefresh", "Refresh...")
            {
                Image = ApplicationShared.Properties.Resources.view_refresh_7
            };

            // Refresh stays as the first drop-down entry; GetPorts adds port items after it and
            // removes only those.
            btnConnect.SubItems.Add(btnRefresh);

            ribbonBarConnection.Items.Add(btnConnect);
            ribbonBarConnection.Items.Add(btnDisconnect);
            ribbonBarConnection.SendToBack();

            btnRefresh.Click += MenuItemRefresh_Click;
            btnDisconnect.Click += MenuItemDisconnect_Click;

            tab.Panel.ResumeLayout();
            tab.Panel.PerformLayout();

            FixLayout();
            GetPorts();
            initialized = true;
            Refresh();
        }

        public void SetModel(IConnectionModel model)
        {
            this.model = model;
            this.model.ConnectionChanged += Model_ConnectionChanged;
            // Before PostInitialize the buttons do not exist yet, so the refresh is left to
            // PostInitialize itself.
            if (initialized)
            {
                Refresh();
            }
        }

        private void MenuItemRefresh_Click(object sender, EventArgs e)
        {
            GetPorts();
        }

        private void GetPorts()
        {
            // Remove all the old menu items
            foreach (ButtonItem mi in comportMenuItems)
            {
                if (btnConnect.SubItems.Contains(mi))
                {
                    btnConnect.SubItems.Remove(mi);
                }
                mi.Dispose();
            }
            comportMenuItems.Clear();

            // Create a menu item for each available port
            string[] portnames = SerialPort.GetPortNames();
            // With no ports found, only the Refresh entry remains in the drop-down. Each item's
            // text is the port name, which ComportMenuItem_Click passes to the model.
            for (int i = 0; i < portnames.Length; i++)
            {
                string pn = portnames[i];
                ButtonItem bi = new ButtonItem("btnConnect_" + pn, pn)
                {
                    Image = ApplicationShared.Properties.Resources.network_disconnect_3
                };
                bi.Click += ComportMenuItem_Click;
                comportMenuItems.Add(bi);
                btnConnect.SubItems.Add(bi);
            }
        }

        private void ComportMenuItem_Click(object sender, EventArgs e)
        {
            // Port item texts are never localized, so Text is still the name GetPorts read.
            string port = (sender as ButtonItem).Text;
            model.Connect(port);
        }

        private void MenuItemDisconnect_Click(object sender, EventArgs e)
        {
            model.Disconnect();
        }

        private void Model_ConnectionChanged(object sender, EventArgs e)
        {
            Refresh();
        }

        public override void Refresh()
        {
            base.Refresh();

            // Handle enable-disable for connect/disconnect buttons
            if (model != null)
            {
                // While a model is set, exactly one of the two buttons is enabled; with no model,
                // both are off.
                bool connected = model.IsConnected();
                btnConnect.Enabled = !(connected);
                btnDisconnect.Enabled = connected;
            } else
            {
                btnConnect.Enabled = false;
                btnDisconnect.Enabled = false;
            }

            // Texts are reloaded only when the thread culture's language has changed since the
            // last load.
            if (currentLanguage != Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName)
            {
                ResourceManager res = CysavexFormsLocalization.ResourceProvider.Get(StringsResx, GetType().Assembly);
                btnConnect.Text = res.GetString("btnConnect_Text");
                btnDisconnect.Text = res.GetString("btnDisconnect_Text");
                btnRefresh.Text = res.GetString("btnRefresh_Text");
                ribbonBarConnection.Text = res.GetString("ribbonBarConnection_Text");

                currentLanguage = Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName;
            }
            FixLayout();
        }

        private void FixLayout()
        {
            SuspendLayout();

            // Example: with the bar plus two sorted controls, the Lefts become 0, 300 and 600.
            for (int i = 0; i < controls.Length; i++)
            {
                controls[i].Left = i * ribbonBarWidth;
            }

            ResumeLayout();
            RecalcLayout();
        }
    }
}
