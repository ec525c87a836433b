/*
 * Drives the handheld settings wizard through a HandheldWizard helper to check its first steps:
 * finding a connected handheld, waiting on the connection page until one is plugged in, the
 * communication test that fills the read-list page, and the ways the program ends after a failed
 * test, a second handheld, an unplugged handheld or Cancel. Each test builds its own wizard in a
 * using block, so the window and the handheld it talks to are torn down even when an assertion
 * fails. States the wizard reaches on its own timing are awaited with WaitFor and a condition, not
 * with fixed sleeps.
 */
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;
using HandheldStandIn;
using Xunit;

namespace Suite.Tests.HandheldSettings
{
    /// <summary>
    /// Start, detection of the handheld and the communication test (issue: the wizard starts,
    /// finds the handheld and tests communication).
    /// </summary>
    public class WizardStartTests
    {
        [Fact]
        public void HandheldPresent_NextSkipsTheConnectionPage_AndTheTestFillsTheReadListFromIt()
        {
            // With no arguments the handheld starts connected, as the wait on m_deviceConnected
            // below expects.
            using (var w = new HandheldWizard())
            {
                // Set before Next is pressed, so the communication test reads this byte when it
                // fills the read-list page.
                w.Handheld.Config[2] = 0x11;   // ISO FDXb and PSK1
                // Next is pressed only after the wizard's private m_deviceConnected turns true;
                // without a handheld, Next stops on the connection page instead, as the next test
                // shows.
                Assert.True(w.WaitFor(() => w.Get<bool>("m_deviceConnected")));
                // Next names the page it expects to land on, here the read-list page, so the
                // connection page is skipped.
                w.Next("wizPagSelecReadList");

                // A full progress bar shows that the communication test ran to its end before the
                // page was filled.
                Assert.Equal(100, w.Get<ProgressBarX>("pbTestingCommunication").Value);
                Assert.Equal("Reader version: L575H 3.12", w.Get<Label>("lbReadlistReaderVersion").Text);
                // The two types set through Config[2] come back checked, and a type not set there,
                // such as HDX RO, stays unchecked.
                Assert.True(w.Get<CheckBoxX>("cbReadlistIsoFdxb").Checked);
                Assert.True(w.Get<CheckBoxX>("cbReadlistPsk1").Checked);
                Assert.False(w.Get<CheckBoxX>("cbReadlistHdxRO").Checked);
                // The stand-in's firmware does not read Trovan flex.
                Assert.False(w.Get<CheckBoxX>("cbReadlistTrovanFlex").Enabled);
            }
        }

        [Fact]
        public void NoHandheld_NextWaitsOnTheConnectionPage_UntilOneIsPluggedIn_ThenTestsIt()
        {
            // Started unplugged, so the first Next cannot skip the connection page.
            using (var w = new HandheldWizard(plugged: false))
            {
                w.Next("wizPagCommunication");
                // Next stays disabled on the connection page while no handheld is present.
                Assert.False(w.WizardButton("Next >").Enabled);
                // Going back and forward again checks that re-entering the page still waits
                // instead of moving on.
                w.WizardButton("< Back").PerformClick();
                w.Next("wizPagCommunication");
                // WaitFor is expected to time out here, so the page must still be showing after
                // 1500 ms with no handheld.
                Assert.False(w.WaitFor(() => !w.Shows("wizPagCommunication"), 1500));
                // Plugging in alone, with no click, is expected to run the test and move on to the
                // read-list page.
                w.Plug();
                Assert.True(w.WaitFor(() => w.Shows("wizPagSelecReadList")));
                Assert.Equal("Reader version: L575H 3.12", w.Get<Label>("lbReadlistReaderVersion").Text);

                // The settings sent with a new read-list type are the handheld's own.
                w.Get<CheckBoxX>("cbReadlistAsk64b").Checked = true;
                // Settle gives the wizard time to send the new settings before the handheld's
                // Config bytes are compared.
                w.Settle();
                Assert.Equal(new byte[] { 0x07, 0x00 }, new[] { w.Handheld.Config[0], w.Handheld.Config[1] });
                Assert.Equal(50, w.Handheld.Config[8]);
            }
        }

        [Theory]
        [InlineData(true, "2.11", "Timeout on receiving version")]
        [InlineData(false, "1.05", "Unsupported codesum version: 1.05")]
        public void FailedTest_ShowsWhy_AndEndsTheProgram(bool mute, string codeSum, string message)
        {
            // Each case fails the communication test in one way: a mute handheld times out waiting
            // for the version, and an old code sum is refused with its number in the message.
            using (var w = new HandheldWizard(mute: mute, codeSum: codeSum))
            {
                // Answer gives the reply to each message box the wizard shows; Cancel lets the
                // failure end the program.
                w.Answer = text => DialogResult.Cancel;
                Assert.True(w.WaitFor(() => w.Get<bool>("m_deviceConnected")));
                // NavigateNext is called on the wizard control directly, not through Next with a
                // page name, because a failed test reaches no next page.
                w.Wizard.NavigateNext();
                // Ended turns true once the program has closed; WaitFor gives the failure time to
                // get there.
                Assert.True(w.WaitFor(() => w.Ended));
                Assert.True(w.Said(message));
                Assert.False(w.Shows("wizPagSelecReadList"));
            }
        }

        [Fact]
        public void SecondHandheld_AsksToConnectJustOne_AndEndsTheProgram()
        {
            // Created outside the wizard's using and stopped in finally, so it shuts down whether
            // or not the asserts pass, before the wizard is disposed.
            var second = new HandheldServer();
            using (var w = new HandheldWizard())
            {
                try
                {
                    Assert.True(w.WaitFor(() => w.Get<bool>("m_deviceConnected")));
                    // Started on its own device path with two ID strings, but only after the first
                    // handheld is connected.
                    second.Start("/dev/ttyACM58", "16D0", "0690");
                    Assert.True(w.WaitFor(() => w.Ended));
                    Assert.True(w.Said("Please connect just one LID57x"));
                }
                finally
                {
                    second.Stop();
                }
            }
        }

        [Fact]
        public void UnpluggedHandheld_GivesTheDisconnectedMessage_AndEndsTheProgram()
        {
            using (var w = new HandheldWizard())
            {
                w.Next("wizPagSelecReadList");
                // Stopping the connected handheld's server once the read-list page shows plays the
                // unplugging.
                w.Handheld.Stop();
                Assert.True(w.WaitFor(() => w.Ended));
                Assert.True(w.Said("The LID57X was disconnected."));
            }
        }

        [Fact]
        public void Cancel_AsksBeforeQuitting()
        {
            using (var w = new HandheldWizard())
            {
                // A No to the quit question must leave the wizard running; Ended is read at once,
                // without waiting.
                w.Answer = text => DialogResult.No;
                w.WizardButton("Cancel").PerformClick();
                Assert.True(w.Said("Are you sure to quit"));
                Assert.False(w.Ended);

                // A Yes to the same question ends the program.
                w.Answer = text => DialogResult.Yes;
                w.WizardButton("Cancel").PerformClick();
                Assert.True(w.WaitFor(() => w.Ended));
            }
        }
    }
}
