/*
 * Walks the settings wizard with no expansion module and checks, after each control change, the
 * bytes the HandheldServer holds in Config and its prefix and suffix. Each change starts a send in
 * a background worker, so every step is followed by Settle before the next change or check.
 * Without it, the assertion could read the handheld before the send has finished.
 */
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;
using HandheldStandIn;
using Xunit;

namespace Suite.Tests.HandheldSettings
{
    /// <summary>
    /// The read-list, general, save and communication pages send each change to the handheld.
    /// </summary>
    public class SettingsPagesTests
    {
        [Fact]
        public void ReadList_TypesAndIsoDisplayReachTheHandheld_AndBackAndNextReadThemBack()
        {
            using (var w = new HandheldWizard())
            {
                w.Next("wizPagSelecReadList");
                w.Get<CheckBoxX>("cbReadlistHdxRO").Checked = false;
                w.Settle();
                w.Get<ComboBox>("cmbxReadlistIsoApp").SelectedIndex = 2;
                w.Settle();
                // After these two changes, read-list byte 2 is 0x05 and byte 4 holds the combo
                // index 2.
                Assert.Equal(0x05, w.Handheld.Config[2]);
                Assert.Equal(2, w.Handheld.Config[4]);

                // Changing the handheld directly, not through the form, checks that going back
                // reads the config again instead of showing the form's earlier values.
                w.Handheld.Config[2] |= 0x10;   // PSK1 set on the handheld itself
                w.Wizard.NavigateBack();
                Assert.True(w.WaitFor(() => w.Shows("wizPagSelecReadList") && w.Get<CheckBoxX>("cbReadlistPsk1").Checked));
                // The change made earlier through the form is still unchecked after the re-read.
                Assert.False(w.Get<CheckBoxX>("cbReadlistHdxRO").Checked);
            }
        }

        [Fact]
        public void GeneralSettings_ReachTheHandheld()
        {
            using (var w = new HandheldWizard())
            {
                w.Next("wizPagSelecReadList");
                w.Next("wizPagSelectGeneralSettings");
                w.Get<CheckBoxX>("cbSettGenUseBuzzer").Checked = false;
                w.Settle();
                w.Get<CheckBoxX>("cbSettGenUseCustomNames").Checked = true;
                w.Settle();
                w.Get<CheckBoxX>("cbSettGenSendCustomNames").Checked = true;
                w.Settle();
                // The spin box value 7.5 arrives as 75 in byte 8. The change handler is called
                // directly to send the value.
                w.Get<NumericUpDown>("numSettGenShutDownTime").Value = 7.5m;
                w.Call("numSettGenShutDownTime_Changed", null, null);
                w.Settle();
                Assert.Equal(0x46, w.Handheld.Config[0]);
                Assert.Equal(0x02, w.Handheld.Config[1]);
                Assert.Equal(75, w.Handheld.Config[8]);
                // Vibration needs the motor, which the stand-in has.
                Assert.True(w.Get<CheckBoxX>("cbSettGenVibAfterRead").Enabled);
            }
        }

        [Fact]
        public void SaveSettings_ReachTheHandheld_AndTheMemoryFiguresShow()
        {
            using (var w = new HandheldWizard())
            {
                w.Next("wizPagSelecReadList");
                w.Next("wizPagSelectGeneralSettings");
                w.Next("wizPagSelecSave");
                Assert.Equal("512 kbit", w.Get<Label>("lblSettSaveMemorySizeValue").Text);
                Assert.Equal("42", w.Get<Label>("lblSettSaveSavedCodesValue").Text);
                w.Get<CheckBoxX>("cbSettSaveDateTime").Checked = true;
                w.Settle();
                // Date/time saving sets byte 6 to 0x03, and the capacity label changes to its
                // date/time figure.
                Assert.Equal(0x03, w.Handheld.Config[6]);
                Assert.Equal("Number of codes with date/time: 4369", w.Get<Label>("lblSaveSettMemInd").Text);
            }
        }

        [Fact]
        public void CommunicationSettings_ReachTheHandheld_AnUnmappablePrefixIsRefused_AndNextFinishes()
        {
            using (var w = new HandheldWizard())
            {
                w.Next("wizPagSelecReadList");
                w.Next("wizPagSelectGeneralSettings");
                w.Next("wizPagSelecSave");
                w.Next("wizPagSelecCommSett");
                w.Get<RadioButton>("rbSettCommSendIdHid").PerformClick();
                w.Settle();
                // Sending the ID as HID sets byte 5 to 0x02.
                Assert.Equal(0x02, w.Handheld.Config[5]);

                w.Get<TextBoxX>("tbSettCommHidUsbPrefix").Text = "AB";
                w.Call("btSettCommUsbPrTab_Click", null, null);   // the Enter/Tab buttons take no focus, so no PerformClick
                w.Settle();
                // "AB" plus tab gives 02,04 (shift A), 02,05 (shift B) and FF,2B.
                Assert.Equal("02,04,02,05,FF,2B", w.Handheld.Prefix);
                w.Get<TextBoxX>("tbSettCommHidUsbSuffix").Text = "é";
                w.Call("tbSettCommHidUsbSuffix_Leave", null, null);
                w.Settle();
                // 'é' has no key, so the suffix is refused and the handheld keeps FF,28.
                Assert.Equal("FF,28", w.Handheld.Suffix);

                w.Get<CheckBoxX>("cbSettCommSendTagtype").Checked = false;
                w.Settle();
                w.Get<CheckBoxX>("cbSettCommShutDownTime").Checked = true;
                w.Settle();
                // Turning the tag type off and shutdown-after-communication on leaves byte 7 at
                // 0x21.
                Assert.Equal(0x21, w.Handheld.Config[7]);

                // No expansion module: Next goes to the end.
                w.Next("wizPagFinish");
            }
        }
    }
}
