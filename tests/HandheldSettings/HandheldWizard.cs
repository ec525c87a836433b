/*
 * Hosts the settings form on the calling thread with a WindowsFormsSynchronizationContext, so
 * BackgroundWorker events raised by the form come back to that thread and run only while WaitFor
 * pumps messages. Tests reach private controls, pages and handlers by reflection through Get and
 * Call, step through pages with Next, and wait for workers with Settle. A background thread
 * records each message box and closes it with the result Answer gives. Dispose stops that thread,
 * closes the form and stops the HandheldServer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using HandheldSettings;
using HandheldStandIn;
using Xunit;

namespace Suite.Tests.HandheldSettings
{
    /// <summary>
    /// The settings wizard on the test's thread against the handheld stand-in on a pty (needs the
    /// pty shim preloaded). Message boxes are read and answered by a background thread.
    /// </summary>
    sealed class HandheldWizard : IDisposable
    {
        /// <summary>
        /// The device path the server is started on through Plug.
        /// </summary>
        public const string Link = "/dev/ttyACM57";
        public readonly HandheldServer Handheld;
        public readonly frmAsciiSettings Form;
        /// <summary>
        /// "caption: text" of every message box shown.
        /// </summary>
        public readonly List<string> Messages = new List<string>();
        /// <summary>
        /// Called on the form's thread for each message box with "caption: text"; tests replace it
        /// to choose Yes or No.
        /// </summary>
        public Func<string, DialogResult> Answer = message => DialogResult.OK;

        public bool Said(string part)
        {
            lock (Messages) return Messages.Any(m => m.Contains(part));
        }
        volatile bool disposed;

        public HandheldWizard(ExpansionClass expansion = ExpansionClass.None, string codeSum = "2.11", bool mute = false, bool plugged = true)
        {
            // This is set before the form exists so that the form's workers capture this context.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            Handheld = new HandheldServer(expansion, codeSum, mute);
            // With plugged false, the form starts with no handheld until a test calls Plug.
            if (plugged)
                Plug();
            Form = new frmAsciiSettings();
            Form.Show();
            new Thread(AnswerMessageBoxes) { IsBackground = true }.Start();
        }

        public void Plug() => Handheld.Start(Link, "306A", "6002");

        /// <summary>
        /// A missing field name makes GetField return null, so the call fails with
        /// NullReferenceException; a wrong type fails the cast.
        /// </summary>
        public T Get<T>(string field) => (T)typeof(frmAsciiSettings).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);

        public void Call(string method, params object[] args) =>
            typeof(frmAsciiSettings).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Form, args);

        public Wizard Wizard => Get<Wizard>("wizSettings57x");

        public bool Shows(string page) => Wizard.SelectedPage == Get<WizardPage>(page);

        public bool Ended => Form.IsDisposed || !Form.Visible;

        /// <summary>
        /// Runs the window until the condition holds or the time is up.
        /// </summary>
        public bool WaitFor(Func<bool> condition, int milliseconds = 10000)
        {
            // The wait is measured by the clock, not by a count of rounds, so slow rounds do not
            // stretch it; each round pumps the form's messages and then sleeps 10 ms.
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!condition())
            {
                if (DateTime.Now > end)
                    return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        public void Next(string page)
        {
            Wizard.NavigateNext();
            // Fails with the page name if the page does not show within the default ten seconds.
            Assert.True(WaitFor(() => Shows(page)), "the wizard does not show " + page);
        }

        /// <summary>
        /// Waits until every worker that sends settings has finished.
        /// </summary>
        public void Settle()
        {
            Assert.True(WaitFor(() => new[] { "bgwUpdateSetting", "bgwUpdateSettingExp", "bgwUpdatePrefSuffix", "bgwUpdateBleExp", "bgwUpdateBtExp", "bgwSearchBtDevices" }
                .All(worker => !Get<BackgroundWorker>(worker).IsBusy)), "a worker is still busy");
            // Pumps messages for another 100 ms so that work posted when a worker finished can run
            // before the test reads results.
            WaitFor(() => false, 100);
        }

        /// <summary>
        /// Single throws unless exactly one button among all nested controls has this text.
        /// </summary>
        public Button WizardButton(string text) => Controls(Wizard).OfType<Button>().Single(b => b.Text == text);

        /// <summary>
        /// Depth-first: each control is followed by all of its descendants.
        /// </summary>
        static IEnumerable<Control> Controls(Control parent) => parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));

        void AnswerMessageBoxes()
        {
            // Holds the boxes already handled, so a box still open on the next round is neither
            // logged nor answered twice.
            var answered = new HashSet<Form>();
            while (!disposed)
            {
                Thread.Sleep(50);
                Form[] forms;
                // The form list can change on the form's thread while it is being copied; if it
                // does, the copy is tried again on the next round.
                try { forms = Application.OpenForms.Cast<Form>().ToArray(); }
                catch (InvalidOperationException) { continue; }
                foreach (Form box in forms.Where(f => f.GetType().Name == "MessageBoxForm" && answered.Add(f)))
                {
                    // The text comes from a private field read by reflection; if the field is
                    // absent, only the caption and ": " are logged.
                    string message = box.Text + ": " + box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(box);
                    lock (Messages) Messages.Add(message);
                    // DialogResult must be set on the form's thread, so it is posted there;
                    // setting it closes the modal box.
                    box.BeginInvoke((Action)(() => box.DialogResult = Answer(message)));
                }
            }
        }

        public void Dispose()
        {
            // The answering loop sees this flag and stops within one 50 ms round.
            disposed = true;
            try
            {
                if (!Form.IsDisposed)
                    Form.Close();
            }
            finally
            {
                // Runs even if closing the form throws, so the server is stopped in that case too.
                Handheld.Stop();
            }
        }
    }
}
