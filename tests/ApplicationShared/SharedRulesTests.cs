/*
 * Checks three shared application rules with xUnit: the separator properties of ProgramSettings
 * and how they are stored through Config.Settings, how StatusStyling picks label colours by status
 * name, and how ComportRibbonControl lays out its bars and enables its buttons. The settings test
 * writes to stored settings, so it saves the old values first and puts them back in finally,
 * whatever the asserts do. The ribbon test drives the ribbon through a private Model whose Connect
 * and Disconnect raise ConnectionChanged, so the button states follow the model without any real
 * serial port.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using ApplicationShared.Controls;
using ApplicationShared.Models;
using ApplicationShared.Settings;
using ApplicationShared.Utilities;
using DevComponents.DotNetBar;
using Xunit;

namespace Suite.Tests.ApplicationShared
{
    public class SharedRulesTests
    {
        [Fact]
        public void DefaultSeparator_FallsBackToCommaAndStoresIt_OverrideSeparatorRoundTrips()
        {
            // The raw stored value is read, not the property, so the finally block can write back
            // exactly what was stored before the test.
            string oldDefault = new Config.Settings().GetSetting("DefaultSeparator", "");
            string oldOverride = ProgramSettings.OverrideSeparator;
            try
            {
                // "|" is refused as a default separator: the property and the stored setting both
                // read "," afterwards, while ";" below is kept.
                ProgramSettings.DefaultSeparator = "|";
                Assert.Equal(",", ProgramSettings.DefaultSeparator);
                Assert.Equal(",", new Config.Settings().GetSetting("DefaultSeparator", ""));
                ProgramSettings.DefaultSeparator = ";";
                Assert.Equal(";", ProgramSettings.DefaultSeparator);

                ProgramSettings.OverrideSeparator = ";";
                Assert.Equal(";", ProgramSettings.OverrideSeparator);
                // The override even round-trips a NUL character, checked as the first char of the
                // returned string.
                ProgramSettings.OverrideSeparator = "\0";
                Assert.Equal('\0', ProgramSettings.OverrideSeparator[0]);
            }
            finally
            {
                new Config.Settings().PutSetting("DefaultSeparator", oldDefault);
                ProgramSettings.OverrideSeparator = oldOverride;
            }
        }

        [Fact]
        public void StatusStyling_PicksAStyleByNameIgnoringCase_AndFallsBackToTheDefault()
        {
            var label = new Label { ForeColor = Color.Black, BackColor = Color.WhiteSmoke };
            var styling = new StatusStyling(label);
            // Two style names that differ only in case: "CONNECTED_batch" is expected to pick
            // Lime, so the first style added wins and the later Red one does not replace it.
            styling.AddStyle("connected_batch", Color.Black, Color.Lime);
            styling.AddStyle("Connected_Batch", Color.Red, Color.Red);

            styling.Update("CONNECTED_batch");
            Assert.Equal(Color.Lime, label.BackColor);
            // An unknown name gives WhiteSmoke, the back colour the label had when it was handed
            // to StatusStyling.
            styling.Update("unknown");
            Assert.Equal(Color.WhiteSmoke, label.BackColor);
        }

        /// <summary>
        /// Each method sets its state before raising ConnectionChanged, so a handler that calls
        /// IsConnected already sees the new value.
        /// </summary>
        private class Model : IConnectionModel
        {
            public bool Connected;
            public string Port;
            public event ConnectionChangedEventHandler ConnectionChanged;
            public void Connect(string port) { Port = port; Connected = true; ConnectionChanged?.Invoke(this, EventArgs.Empty); }
            public void Disconnect() { Connected = false; ConnectionChanged?.Invoke(this, EventArgs.Empty); }
            public bool IsConnected() { return Connected; }
        }

        [Fact]
        public void ComportRibbon_KeepsTheTabsBarsInOrderRightOfIt_ListsThePortsUnderConnect_AndEnablesConnectOrDisconnectFromTheModel()
        {
            var ribbon = new ComportRibbonControl { ConnectButtonTabIndex = 0 };
            var panel = new RibbonPanel();
            // Worked example: the bars sorted by Left are 10, 300 and 600, and after EndInit they
            // are expected at 300, 600 and 900, which keeps their order to the right of the
            // connection bar.
            var bars = new[] { new RibbonBar { Left = 600 }, new RibbonBar { Left = 300 }, new RibbonBar { Left = 10 } };
            panel.Controls.AddRange(bars);
            ribbon.Controls.Add(panel);
            ribbon.Items.Add(new RibbonTabItem { Panel = panel, Text = "Actions" });
            ribbon.EndInit();
            Assert.Equal(new[] { 900, 600, 300 }, bars.Select(b => b.Left));

            var bar = panel.Controls.OfType<RibbonBar>().Single(b => b.Name == "ribbonBarConnection");
            var connect = (ButtonItem)bar.Items[0];
            var disconnect = (ButtonItem)bar.Items[1];
            // The connect button lists "Refresh..." and then each port name from
            // SerialPort.GetPortNames in that order, so the expected list follows the machine's
            // ports; with no model set, the button stays disabled.
            Assert.Equal(new[] { "Refresh..." }.Concat(SerialPort.GetPortNames()), connect.SubItems.Cast<BaseItem>().Select(i => i.Text));
            Assert.False(connect.Enabled);

            var model = new Model();
            ribbon.SetModel(model);
            Assert.True(connect.Enabled);
            Assert.False(disconnect.Enabled);

            // Connecting through the model and not the button still flips both buttons, so the
            // ribbon reacts to ConnectionChanged.
            model.Connect("COM9");
            Assert.False(connect.Enabled);
            Assert.True(disconnect.Enabled);
            // Clicking disconnect has to reach the model's Disconnect, which clears Connected and
            // enables connect again.
            disconnect.RaiseClick();
            Assert.False(model.Connected);
            Assert.True(connect.Enabled);
        }
    }
}
