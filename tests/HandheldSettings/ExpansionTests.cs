/*
 * Runs the settings wizard against a HandheldServer that carries a Bluetooth classic or BLE
 * expansion module, and checks what the wizard's expansion pages write to that module.
 * ToModuleTest takes each test to the communication page and selects keep-connected, which writes
 * the expansion setting, then arms the answer to the expansion-wizard question. The tests then
 * step through the module pages, read the values the module holds, and check the progress bars,
 * found-device buttons and messages the wizard shows. The workers that talk to the module run in
 * the background, so the tests wait with WaitFor and Settle before reading results.
 */
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;
using HandheldSettings;
using HandheldStandIn;
using Xunit;

namespace Suite.Tests.HandheldSettings
{
    /// <summary>
    /// The expansion module behind the handheld: Bluetooth classic and BLE set-up.
    /// </summary>
    public class ExpansionTests
    {
        /// <summary>
        /// splitPause is set on the server before any page is reached, so it affects every reply in
        /// the test; the test that passes 100 checks that replies arriving in parts are read.
        /// </summary>
        static HandheldWizard ToModuleTest(ExpansionClass expansion, int splitPause = 0)
        {
            var w = new HandheldWizard(expansion);
            w.Handheld.SplitPause = splitPause;
            w.Next("wizPagSelecReadList");
            w.Next("wizPagSelectGeneralSettings");
            w.Next("wizPagSelecSave");
            w.Next("wizPagSelecCommSett");
            w.Get<RadioButton>("rbSettCommExpKeepConnected").PerformClick();
            w.Settle();
            // Keep-connected sets expansion byte 1 to 0x03, the same value CmdSum builds as
            // "j0103".
            Assert.Equal(0x03, w.Handheld.Expansion[1]);
            // The chosen mode clicked again changes nothing and leaves the wizard usable.
            w.Get<RadioButton>("rbSettCommExpKeepConnected").PerformClick();
            Assert.True(w.Wizard.Enabled);
            // Only the expansion-wizard question is answered Yes; every other box is acknowledged
            // with OK.
            w.Answer = text => text.Contains("Start expansion wizard?") ? DialogResult.Yes : DialogResult.OK;
            return w;
        }

        [Fact]
        public void BluetoothClassic_NamePinSecurityAndASearchedDevice_AreWrittenToTheModule()
        {
            using (HandheldWizard w = ToModuleTest(ExpansionClass.BluetoothClassic))
            {
                var module = (BtClassicModule)w.Handheld.Module;
                w.Next("wizPagSelectExpOptions");
                // Clearing easy setup makes the next page the device-name page instead of the
                // device search.
                w.Get<CheckBoxX>("cbSettExpEasySetup").Checked = false;
                w.Next("wizPagExpBtclassicSetup1DevName");
                Assert.Equal("LID57x-BT", w.Get<TextBoxX>("tbBlueClassic1DeviceNameInput").Text);
                w.Get<TextBoxX>("tbBlueClassic1DeviceNameInput").Text = "Desk-Reader";
                w.Next("wizPagExpBlueClassicPin");
                var pin = w.Get<TextBoxX>("tbExpBlueClassicPin");
                pin.Text = "12a4";
                // A PIN containing a non-digit is replaced by "0000" instead of being kept.
                Assert.Equal("0000", pin.Text);
                pin.Text = "4321";
                w.Next("wizPagExpBlueClassicSecuritySett");
                w.Get<SwitchButton>("sbExpBlueClassicSecuAuthEnaDis").Value = false;
                w.Next("wizPagExpBlueClassicMacOtherDev");

                w.Get<Button>("btExpBlueClassicMacOtherDevSearch").PerformClick();
                var second = w.Get<Button>("btExpBlueClassicMacOtherDevFound2");
                // The search fills the found-device buttons in the background. The second button
                // becomes visible once two devices are known, and each button shows the quoted
                // name before the address.
                Assert.True(w.WaitFor(() => second.Visible));
                Assert.Equal("\"Office-PC\" 0012F3A1B2C4", w.Get<Button>("btExpBlueClassicMacOtherDevFound1").Text);
                // Picking a found device moves straight to the update page, which writes the
                // settings and reaches 100 when done.
                second.PerformClick();
                Assert.True(w.Shows("wizPagExpBlueClassicUpdateSettings"));
                Assert.True(w.WaitFor(() => w.Get<ProgressBarX>("pbwizPagExpBlueClassicUpdateSettings").Value == 100));
                w.Settle();

                Assert.Equal("Desk-Reader", module.Name);
                Assert.Equal("4321", module.Pin);
                // Security 1 goes with the authentication switch turned off, and the module is
                // left with one pair, the chosen printer.
                Assert.Equal(1, module.Security);
                Assert.Equal(3, module.Discoverability);
                Assert.Equal("001A7DDA7113,4,0,\"Label-Printer\"", module.RemotePeer);
                Assert.Equal(1, module.Pairs);
                w.Next("wizPagFinish");
                w.WizardButton("Finish").PerformClick();
                Assert.True(w.WaitFor(() => w.Ended));
            }
        }

        [Fact]
        public void Ble_VersionShows_AndPrefixSuffixAndNameAreWritten()
        {
            using (HandheldWizard w = ToModuleTest(ExpansionClass.Ble))
            {
                var module = (BleModule)w.Handheld.Module;
                w.Next("wizPagExpBlePreSuf");
                // The version read from the module is shown on entry, together with the suffix
                // "\n" the module holds.
                Assert.Equal("Current firmware version: BLE-HID-V206", w.Get<Label>("lblExpBleVersion").Text);
                Assert.Equal("\\n", w.Get<TextBoxX>("tbExpBleHidSuffix").Text);

                w.Get<TextBoxX>("tbExpBleHidPrefix").Text = "ID";
                // The handler is called directly instead of through a click. The tab button adds
                // "\t", and the prefix written is 02,0C (shift I), 02,07 (shift D) and FF,2B.
                w.Call("butExpBleHidPrefixTab_Click", null, null);
                w.Settle();
                w.Get<TextBoxX>("tbExpBleDevName").Text = "Gate-1";
                // Leaving the name box writes the name to the module.
                w.Call("tbExpBleDevName_Leave", null, null);
                w.Settle();
                Assert.Equal("02,0C,02,07,FF,2B", module.Prefix);
                Assert.Equal("FF,28", module.Suffix);
                Assert.Equal("Gate-1", module.Name);
                Assert.Equal("ID<tab><code><enter>", w.Get<Label>("lblExpBleExampleStringShow").Text);
                w.Next("wizPagFinish");
            }
        }

        [Fact]
        public void RepliesInParts_AreReadOnce_UpToTheDevicesFound()
        {
            // With a 100 ms split pause, replies arrive in parts. Both devices must still be found
            // once each, with the names taken from name discovery.
            using (HandheldWizard w = ToModuleTest(ExpansionClass.BluetoothClassic, splitPause: 100))
            {
                w.Next("wizPagSelectExpOptions");
                w.Next("wizPagExpBlueClassicMacOtherDev");
                w.Get<Button>("btExpBlueClassicMacOtherDevSearch").PerformClick();
                Assert.True(w.WaitFor(() => w.Get<ProgressBarX>("pbwizPagExpBlueClassicBtSearch").Value == 100));
                Assert.Equal("\"Office-PC\" 0012F3A1B2C4", w.Get<Button>("btExpBlueClassicMacOtherDevFound1").Text);
                Assert.Equal("\"Label-Printer\" 001A7DDA7113", w.Get<Button>("btExpBlueClassicMacOtherDevFound2").Text);
            }
        }

        [Fact]
        public void BleModuleNewerThanTheWizard_IsReported_AndTheWizardStaysOnTheTestPage()
        {
            using (HandheldWizard w = ToModuleTest(ExpansionClass.Ble))
            {
                ((BleModule)w.Handheld.Module).Version = "BLE-HID-V999";
                // The wizard is advanced without the Next helper because the page is expected not
                // to change.
                w.Wizard.NavigateNext();
                // The 1500 ms wait returning false shows that the test page stayed for that whole
                // time.
                Assert.True(w.WaitFor(() => w.Said("firmware is newer then wizard")));
                Assert.False(w.WaitFor(() => !w.Shows("wizPagTestCommExp"), 1500));
            }
        }

        [Fact]
        public void BackDuringTheModuleTest_GoesBack_AndStaysThere()
        {
            using (HandheldWizard w = ToModuleTest(ExpansionClass.BluetoothClassic))
            {
                w.Wizard.NavigateNext();
                // The test waits until the module has answered the AT-mode request, so Back is
                // pressed while the module test is running.
                Assert.True(w.WaitFor(() => w.Get<CmdSumExpBT>("m_CmdSumExpBt").AtModeEnabled));
                w.WizardButton("< Back").PerformClick();
                Assert.True(w.Shows("wizPagSelecCommSett"));
                // Four seconds on the same page show that the running test does not move the
                // wizard forward afterwards.
                Assert.False(w.WaitFor(() => !w.Shows("wizPagSelecCommSett"), 4000));
            }
        }

        [Fact]
        public void NoToTheExpansionWizard_Finishes()
        {
            using (HandheldWizard w = ToModuleTest(ExpansionClass.BluetoothClassic))
            {
                // With No as the answer, Next skips the expansion pages and goes to the finish
                // page, but the question is still asked.
                w.Answer = text => DialogResult.No;
                w.Next("wizPagFinish");
                Assert.True(w.Said("Start expansion wizard?"));
            }
        }
    }
}
