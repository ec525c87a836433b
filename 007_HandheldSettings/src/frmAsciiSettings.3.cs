/*
 * Sends device configuration over the USB CDC link from background workers, and handles the
 * settings and Bluetooth classic wizard controls that feed those commands. UI handlers write
 * choices into the model objects m_CS211 and m_CmdSumExpBt, and the expansion-setting handlers
 * also start bgwUpdateSettingExp. Each DoWork method is a polling state machine: it empties the
 * shared m_receivedData buffer, sends a command string through m_usbCdc, and re-parses
 * m_receivedData with the model's result method until the reply is accepted or a time limit
 * passes. Two of the three also react to ENOSUP and ERROR results. Each RunWorkerCompleted handler
 * refreshes a wizard page unless its own worker was asked to cancel.
 */
namespace HandheldSettings
{
    using DevComponents.DotNetBar;
    using DevComponents.DotNetBar.Controls;
    using HandheldSettings.Properties;
    using Microsoft.Win32;
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO.Ports;
    using System.Linq;
    using System.Management;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Windows.Forms;

    public partial class frmAsciiSettings : DevComponents.DotNetBar.Office2007Form
    {
        /// <summary>
        /// Runs on the bgwUpdateBleExp worker and sends three BLE commands from m_CsBle in a fixed
        /// order: prefix, suffix, then device name. Each SEND state clears the buffers, sends its
        /// command, restarts the stopwatch and moves to its WAIT state. Each WAIT state re-parses
        /// the accumulated reply on every loop pass until the matching result method returns N,
        /// which moves on to the next SEND. The loop ends on DONE, ERROR or a cancellation request.
        /// </summary>
        private void bgwUpdateExpBleSettings_DoWork(object sender, EventArgs e)
        {
            // TEST_AND_OPEN_COMPORT sends nothing and only leads into SEND_NEW_PREFIX. A Retry
            // that jumps back here therefore restarts the whole three-command sequence, prefix
            // first.
            UPDATE_EXP_BLE_STATEMACHINE state = UPDATE_EXP_BLE_STATEMACHINE.TEST_AND_OPEN_COMPORT;
            string response = "";
            Stopwatch stopwatch = new Stopwatch();
            // A WAIT state that gets neither N nor a timeout leaves state unchanged, so the loop
            // keeps polling m_receivedData without a pause until a reply parses or the time limit
            // passes.
            while (!bgwUpdateBleExp.CancellationPending && state != UPDATE_EXP_BLE_STATEMACHINE.ERROR && state != UPDATE_EXP_BLE_STATEMACHINE.DONE)
            {
                // Takes whatever the receive side has stored since the last send. The SEND
                // states clear both buffers before sending, so a reply is only matched against
                // data that arrived after its own command.
                response = m_receivedData;
                switch (state)
                {
                    case UPDATE_EXP_BLE_STATEMACHINE.TEST_AND_OPEN_COMPORT:
                        {
                            state = UPDATE_EXP_BLE_STATEMACHINE.SEND_NEW_PREFIX;
                            break;
                        }
                    case UPDATE_EXP_BLE_STATEMACHINE.SEND_NEW_PREFIX:
                        {
                            // Both the local copy and the shared buffer are emptied before
                            // sending, so leftover text from an earlier command cannot be taken as
                            // this command's reply.
                            response = "";
                            m_receivedData = "";
                            m_usbCdc.SendData(m_CsBle.strCmdSetPrefix);
                            // Reset followed by Start gives each command its own 1000 ms window,
                            // measured from its own send.
                            stopwatch.Reset();
                            stopwatch.Start();
                            state = UPDATE_EXP_BLE_STATEMACHINE.WAIT_NEW_PREFIX;
                            break;
                        }
                    case UPDATE_EXP_BLE_STATEMACHINE.WAIT_NEW_PREFIX:
                        {
                            // Any result other than N falls through to the timeout check below,
                            // including a reply that has not fully arrived yet. N moves on to the
                            // suffix.
                            Return.RESULT result = m_CsBle.CmdSetPrefixResult(response);
                            if (result == Return.RESULT.N)
                            {
                                state = UPDATE_EXP_BLE_STATEMACHINE.SEND_NEW_SUFFIX;
                            }
                            else
                            {
                                // Example: if no N has been parsed and more than 1000 ms have
                                // passed since the prefix was sent, the Retry/Cancel dialog
                                // appears on this pass.
                                if (stopwatch.ElapsedMilliseconds > 1000)
                                {
                                    stopwatch.Stop();
                                    // MessageBox.Show blocks this worker thread until the user
                                    // answers, so no polling happens while the dialog is open.
                                    DialogResult dialogResult = MessageBox.Show("Timeout on sending config string, please check the USB connection and driver", "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Hand);
                                    switch (dialogResult)
                                    {
                                        case System.Windows.Forms.DialogResult.Cancel:
                                            {
                                                // Cancel sets m_Error, stops the communication-test
                                                // worker and asks the application to exit. It also
                                                // sets ERROR so this loop ends.
                                                m_Error = true;
                                                bgwTestCommuncation.CancelAsync();
                                                System.Windows.Forms.Application.Exit();
                                                state = UPDATE_EXP_BLE_STATEMACHINE.ERROR;
                                                break;
                                            }
                                        case System.Windows.Forms.DialogResult.Retry:
                                            {
                                                // Retry goes back through TEST_AND_OPEN_COMPORT,
                                                // which resends the prefix with a fresh stopwatch.
                                                state = UPDATE_EXP_BLE_STATEMACHINE.TEST_AND_OPEN_COMPORT;
                                                break;
                                            }
                                        default:
                                            {
                                                bgwTestCommuncation.CancelAsync();
                                                Close();
                                                break;
                                            }
                                    }
                                }
                            }
                            break;
                        }
                    case UPDATE_EXP_BLE_STATEMACHINE.SEND_NEW_SUFFIX:
                        {
                            response = "";
                            m_receivedData = "";
                            m_usbCdc.SendData(m_CsBle.strCmdSetSuffix);
                            // The suffix gets its own fresh 1000 ms window, independent of how
                            // long the prefix took.
                            stopwatch.Reset();
                            stopwatch.Start();
                            state = UPDATE_EXP_BLE_STATEMACHINE.WAIT_NEW_SUFFIX;
                            break;
                        }
                    case UPDATE_EXP_BLE_STATEMACHINE.WAIT_NEW_SUFFIX:
                        {
                            // Same pattern as the prefix wait; an N here leads on to the
                            // device-name command.
                            Return.RESULT result2 = m_CsBle.CmdSetSuffixResult(response);
                            if (result2 == Return.RESULT.N)
                            {
                                state = UPDATE_EXP_BLE_STATEMACHINE.SEND_NEW_DEV_NAME;
                            }
                            else
                            {
                                if (stopwatch.ElapsedMilliseconds > 1000)
                                {
                                    stopwatch.Stop();
                                    DialogResult dialogResult2 = MessageBox.Show("Timeout on sending config string, please check the USB connection and driver", "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Hand);
                                    switch (dialogResult2)
                                    {
                                        case System.Windows.Forms.DialogResult.Cancel:
                                            {
                                                m_Error = true;
                                                bgwTestCommuncation.CancelAsync();
                                                System.Windows.Forms.Application.Exit();
                                                state = UPDATE_EXP_BLE_STATEMACHINE.ERROR;
                                                break;
                                            }
                                        case System.Windows.Forms.DialogResult.Retry:
                                            {
                                                // Retry from the suffix step also resends the
                                                // prefix, because the sequence restarts at its first
                                                // command.
                                                state = UPDATE_EXP_BLE_STATEMACHINE.TEST_AND_OPEN_COMPORT;
                                                break;
                                            }
                                        default:
                                            {
                                                bgwTestCommuncation.CancelAsync();
                                                Close();
                                                break;
                                            }
                                    }
                                }
                            }
                            break;
                        }
                    case UPDATE_EXP_BLE_STATEMACHINE.SEND_NEW_DEV_NAME:
                        {
                            response = "";
                            m_receivedData = "";
                            m_usbCdc.SendData(m_CsBle.strCmdSetDevName);
                            stopwatch.Reset();
                            stopwatch.Start();
                            state = UPDATE_EXP_BLE_STATEMACHINE.WAIT_NEW_DEV_NAME;
                            break;
                        }
                    case UPDATE_EXP_BLE_STATEMACHINE.WAIT_NEW_DEV_NAME:
                        {
                            // N on the device name is the last step. It sets DONE, which ends the
                            // loop normally.
                            Return.RESULT result3 = m_CsBle.CmdSetDevNameResult(response);
                            if (result3 == Return.RESULT.N)
                            {
                                state = UPDATE_EXP_BLE_STATEMACHINE.DONE;
                            }
                            else
                            {
                                if (stopwatch.ElapsedMilliseconds > 1000)
                                {
                                    stopwatch.Stop();
                                    DialogResult dialogResult3 = MessageBox.Show("Timeout on sending config string, please check the USB connection and driver", "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Hand);
                                    switch (dialogResult3)
                                    {
                                        case System.Windows.Forms.DialogResult.Cancel:
                                            {
                                                m_Error = true;
                                                bgwTestCommuncation.CancelAsync();
                                                System.Windows.Forms.Application.Exit();
                                                state = UPDATE_EXP_BLE_STATEMACHINE.ERROR;
                                                break;
                                            }
                                        case System.Windows.Forms.DialogResult.Retry:
                                            {
                                                // A Retry here resends all three commands, starting
                                                // with the prefix.
                                                state = UPDATE_EXP_BLE_STATEMACHINE.TEST_AND_OPEN_COMPORT;
                                                break;
                                            }
                                        default:
                                            {
                                                bgwTestCommuncation.CancelAsync();
                                                Close();
                                                break;
                                            }
                                    }
                                }
                            }
                            break;
                        }
                    case UPDATE_EXP_BLE_STATEMACHINE.ERROR:
                        {
                            bgwUpdateBleExp.CancelAsync();
                            break;
                        }
                    default:
                        {
                            if (state != UPDATE_EXP_BLE_STATEMACHINE.DONE)
                            {
                                bgwUpdateBleExp.CancelAsync();
                            }
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Refreshes the BLE prefix/suffix page only when no cancellation was requested on
        /// bgwUpdateBleExp. The dialog's Cancel path stops bgwTestCommuncation rather than this
        /// worker, so on its own it does not suppress this refresh.
        /// </summary>
        private void bgwUpdateExpBleSettings_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (!bgwUpdateBleExp.CancellationPending)
            {
                updatewizPagExpBlePreSuf();
            }
        }

        private void UpdateSelectExpOptions()
        {
        }

        /// <summary>
        /// Acts only while the checkbox is enabled. BoolConfigExpUseIt is written only when it
        /// differs from the box. The worker then starts only if bgwUpdateSettingExp is idle and
        /// m_CS211.ExpansionNewSett is true; if the worker is still running, this change starts no
        /// second run.
        /// </summary>
        private void cbSettExpUseIt_CheckedChanged(object sender, EventArgs e)
        {
            if (cbSettExpUseIt.Enabled)
            {
                if (m_CS211.BoolConfigExpUseIt != cbSettExpUseIt.Checked)
                {
                    m_CS211.BoolConfigExpUseIt = cbSettExpUseIt.Checked;
                }
                if (!bgwUpdateSettingExp.IsBusy && m_CS211.ExpansionNewSett)
                {
                    bgwUpdateSettingExp.RunWorkerAsync();
                }
            }
        }

        /// <summary>
        /// Acts only while the combo box is visible. Each time, it copies the checkbox state into
        /// BoolConfigExpUseIt before mapping the selected index to the two connection flags.
        /// </summary>
        private void cmbxSettExpMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbxSettExpMode.Visible)
            {
                int selectedIndex = cmbxSettExpMode.SelectedIndex;
                m_CS211.BoolConfigExpUseIt = cbSettExpUseIt.Checked;
                // Index 0 clears both flags, 1 sets only AlwaysConnected, and 2 sets only
                // KeepConnected. Any other index, such as -1 with nothing selected, leaves both
                // flags unchanged but still reaches the worker start below.
                switch (selectedIndex)
                {
                    case 0:
                        {
                            m_CS211.BoolConfigExpKeepConnected = false;
                            m_CS211.BoolConfigExpAlwaysConnected = false;
                            break;
                        }
                    case 1:
                        {
                            m_CS211.BoolConfigExpKeepConnected = false;
                            m_CS211.BoolConfigExpAlwaysConnected = true;
                            break;
                        }
                    case 2:
                        {
                            m_CS211.BoolConfigExpKeepConnected = true;
                            m_CS211.BoolConfigExpAlwaysConnected = false;
                            break;
                        }
                }
                // Uses the same start rule as the checkbox handler: the worker must be idle and
                // ExpansionNewSett must be true.
                if (!bgwUpdateSettingExp.IsBusy && m_CS211.ExpansionNewSett)
                {
                    bgwUpdateSettingExp.RunWorkerAsync();
                }
            }
        }

        /// <summary>
        /// Sends the single CmdSetSettingsJ command from m_CS211 and classifies the reply with
        /// CmdSetSettingsJResult. There are four outcomes: N (accepted), ENOSUP, ERROR, and
        /// anything else, which counts as still waiting until the 15000 ms limit.
        /// </summary>
        private void bgwUpdateSettingExp_DoWork(object sender, DoWorkEventArgs e)
        {
            UPDATE_POCKET_SETTINGS_EXP_STATEMACHINE state = UPDATE_POCKET_SETTINGS_EXP_STATEMACHINE.TEST_AND_OPEN_COMPORT;
            string response = "";
            Stopwatch stopwatch = new Stopwatch();
            while (!bgwUpdateSettingExp.CancellationPending && state != UPDATE_POCKET_SETTINGS_EXP_STATEMACHINE.ERROR && state != UPDATE_POCKET_SETTINGS_EXP_STATEMACHINE.DONE)
            {
                response = m_receivedData;
                switch (state)
                {
                    case UPDATE_POCKET_SETTINGS_EXP_STATEMACHINE.TEST_AND_OPEN_COMPORT:
                        {
                            state = UPDATE_POCKET_SETTINGS_EXP_STATEMACHINE.SEND_NEW_CONFIG_J;
                            break;
                        }
                    case UPDATE_POCKET_SETTINGS_EXP_STATEMACHINE.SEND_NEW_CONFIG_J:
                        {
                            response = "";
                            m_receivedData = "";
                            m_usbCdc.SendData(m_CS211.CmdSetSettingsJ);
                            stopwatch.Reset();
                            stopwatch.Start();
                            state = UPDATE_POCKET_SETTINGS_EXP_STATEMACHINE.WAIT_NEW_CONFIG_J;
                            break;
                        }
                    case UPDATE_POCKET_SETTINGS_EXP_STATEMACHINE.WAIT_NEW_CONFIG_J:
                        {
                            Return.RESULT result = m_CS211.CmdSetSettingsJResult(response);
                            // On N, both buffers are emptied and the stopwatch zeroed before DONE,
                            // so no reply text is left for the next worker that reads
                            // m_receivedData.
                            if (result == Return.RESULT.N)
                            {
                                response = "";
                                m_receivedData = "";
                                stopwatch.Reset();
                                state = UPDATE_POCKET_SETTINGS_EXP_STATEMACHINE.DONE;
                            }
                            else
                            {
                                // ENOSUP ends the run as finished rather than failed. The user
                                // gets a warning and the loop ends with DONE, so the completion
                                // handler still refreshes the page.
                                if (result == Return.RESULT.ENOSUP)
                                {
                                    response = "";
                                    m_receivedData = "";
                                    stopwatch.Reset();
                                    MessageBox.Show("Unsupported setting", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    state = UPDATE_POCKET_SETTINGS_EXP_STATEMACHINE.DONE;
                                }
                                else
                                {
                                    // ERROR shows StrCodeSumVersion in the message, sets m_Error
                                    // and shuts the application down without offering a retry.
                                    if (result == Return.RESULT.ERROR)
                                    {
                                        MessageBox.Show("Unsupported setting: " + m_CS211.StrCodeSumVersion, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                        m_Error = true;
                                        bgwTestCommuncation.CancelAsync();
                                        // The application exits and the ERROR state ends the loop.
                                        System.Windows.Forms.Application.Exit();
                                        state = UPDATE_POCKET_SETTINGS_EXP_STATEMACHINE.ERROR;
                                    }
                                    else
                                    {
                                        // This wait allows 15000 ms before offering Retry or
                                        // Cancel, fifteen times the per-command limit used by the
                                        // BLE worker.
                                        if (stopwatch.ElapsedMilliseconds > 15000)
                                        {
                                            stopwatch.Stop();
                                            DialogResult dialogResult = MessageBox.Show("Timeout on sending config string, please check the USB connection and driver", "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Hand);
                                            switch (dialogResult)
                                            {
                                                case System.Windows.Forms.DialogResult.Cancel:
                                                    {
                                                        m_Error = true;
                                                        bgwTestCommuncation.CancelAsync();
                                                        System.Windows.Forms.Application.Exit();
                                                        state = UPDATE_POCKET_SETTINGS_EXP_STATEMACHINE.ERROR;
                                                        break;
                                                    }
                                                case System.Windows.Forms.DialogResult.Retry:
                                                    {
                                                        // Retry passes through TEST_AND_OPEN_COMPORT and
                                                        // resends CmdSetSettingsJ with a fresh stopwatch.
                                                        state = UPDATE_POCKET_SETTINGS_EXP_STATEMACHINE.TEST_AND_OPEN_COMPORT;
                                                        break;
                                                    }
                                                default:
                                                    {
                                                        bgwTestCommuncation.CancelAsync();
                                                        Close();
                                                        break;
                                                    }
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        }
                    case UPDATE_POCKET_SETTINGS_EXP_STATEMACHINE.ERROR:
                        {
                            bgwTestCommuncation.CancelAsync();
                            break;
                        }
                    default:
                        {
                            if (state != UPDATE_POCKET_SETTINGS_EXP_STATEMACHINE.DONE)
                            {
                                bgwTestCommuncation.CancelAsync();
                            }
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Refreshes the communication settings page unless cancellation was requested on
        /// bgwUpdateSettingExp. The error paths cancel bgwTestCommuncation instead, so by
        /// themselves they do not suppress this refresh.
        /// </summary>
        private void bgwUpdateSettingExp_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (!bgwUpdateSettingExp.CancellationPending)
            {
                updateCommSettingsPage();
            }
        }

        /// <summary>
        /// Sends the USB prefix and then the USB suffix from m_CS211. The state names follow the
        /// sends rather than the waits. SEND_NEW_PREFIX sends the prefix; SEND_NEW_SUFFIX waits for
        /// the prefix result and sends the suffix once it is N; WAIT_NEW_PRESUF waits for the
        /// suffix result. Each command has a 500 ms limit measured from its own send.
        /// </summary>
        private void bgwUpdatePrefSuffix_DoWork(object sender, DoWorkEventArgs e)
        {
            UPDATE_POCKET_PRE_SUF_STATEMACHINE state = UPDATE_POCKET_PRE_SUF_STATEMACHINE.TEST_AND_OPEN_COMPORT;
            string response = "";
            Stopwatch stopwatch = new Stopwatch();
            while (!bgwUpdatePrefSuffix.CancellationPending && state != UPDATE_POCKET_PRE_SUF_STATEMACHINE.ERROR && state != UPDATE_POCKET_PRE_SUF_STATEMACHINE.DONE)
            {
                response = m_receivedData;
                switch (state)
                {
                    case UPDATE_POCKET_PRE_SUF_STATEMACHINE.TEST_AND_OPEN_COMPORT:
                        {
                            state = UPDATE_POCKET_PRE_SUF_STATEMACHINE.SEND_NEW_PREFIX;
                            break;
                        }
                    case UPDATE_POCKET_PRE_SUF_STATEMACHINE.SEND_NEW_PREFIX:
                        {
                            response = "";
                            m_receivedData = "";
                            m_usbCdc.SendData(m_CS211.CmdSetUsbPrefix);
                            stopwatch.Reset();
                            stopwatch.Start();
                            // There is no separate wait state for the prefix. The next state both
                            // checks the prefix reply and, on N, sends the suffix.
                            state = UPDATE_POCKET_PRE_SUF_STATEMACHINE.SEND_NEW_SUFFIX;
                            break;
                        }
                    case UPDATE_POCKET_PRE_SUF_STATEMACHINE.SEND_NEW_SUFFIX:
                        {
                            Return.RESULT result = m_CS211.CmdSetUsbPrefixResult(response);
                            if (result == Return.RESULT.N)
                            {
                                // The buffers are cleared and the stopwatch restarted before the
                                // suffix goes out, so the suffix reply is parsed on its own within
                                // a fresh 500 ms window.
                                response = "";
                                m_receivedData = "";
                                m_usbCdc.SendData(m_CS211.CmdSetUsbSuffix);
                                stopwatch.Reset();
                                stopwatch.Start();
                                state = UPDATE_POCKET_PRE_SUF_STATEMACHINE.WAIT_NEW_PRESUF;
                            }
                            else
                            {
                                // ENOSUP on the prefix ends the run with DONE, so in that case the
                                // suffix is never sent.
                                if (result == Return.RESULT.ENOSUP)
                                {
                                    response = "";
                                    m_receivedData = "";
                                    stopwatch.Reset();
                                    MessageBox.Show("Unsupported setting", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    state = UPDATE_POCKET_PRE_SUF_STATEMACHINE.DONE;
                                }
                                else
                                {
                                    if (result == Return.RESULT.ERROR)
                                    {
                                        // An ERROR on the prefix exits the application the same
                                        // way as the expansion-settings worker, showing
                                        // StrCodeSumVersion.
                                        MessageBox.Show("Unsupported setting: " + m_CS211.StrCodeSumVersion, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                        m_Error = true;
                                        bgwTestCommuncation.CancelAsync();
                                        System.Windows.Forms.Application.Exit();
                                        state = UPDATE_POCKET_PRE_SUF_STATEMACHINE.ERROR;
                                    }
                                    else
                                    {
                                        // Example: if there is still no N, ENOSUP or ERROR more
                                        // than 500 ms after the prefix was sent, the Retry/Cancel
                                        // dialog appears, and Retry resends the prefix.
                                        if (stopwatch.ElapsedMilliseconds > 500)
                                        {
                                            stopwatch.Stop();
                                            DialogResult dialogResult = MessageBox.Show("Timeout on sending config string, please check the USB connection and driver", "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Hand);
                                            switch (dialogResult)
                                            {
                                                case System.Windows.Forms.DialogResult.Cancel:
                                                    {
                                                        m_Error = true;
                                                        bgwTestCommuncation.CancelAsync();
                                                        System.Windows.Forms.Application.Exit();
                                                        state = UPDATE_POCKET_PRE_SUF_STATEMACHINE.ERROR;
                                                        break;
                                                    }
                                                case System.Windows.Forms.DialogResult.Retry:
                                                    {
                                                        state = UPDATE_POCKET_PRE_SUF_STATEMACHINE.TEST_AND_OPEN_COMPORT;
                                                        break;
                                                    }
                                                default:
                                                    {
                                                        bgwTestCommuncation.CancelAsync();
                                                        Close();
                                                        break;
                                                    }
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        }
                    case UPDATE_POCKET_PRE_SUF_STATEMACHINE.WAIT_NEW_PRESUF:
                        {
                            // Checks the suffix reply with CmdSetUsbSuffixResult; N ends the run
                            // with DONE.
                            Return.RESULT result2 = m_CS211.CmdSetUsbSuffixResult(response);
                            if (result2 == Return.RESULT.N)
                            {
                                response = "";
                                m_receivedData = "";
                                stopwatch.Reset();
                                state = UPDATE_POCKET_PRE_SUF_STATEMACHINE.DONE;
                            }
                            else
                            {
                                // ENOSUP on the suffix also ends with DONE after the warning. The
                                // prefix already sent is not resent or undone.
                                if (result2 == Return.RESULT.ENOSUP)
                                {
                                    response = "";
                                    m_receivedData = "";
                                    stopwatch.Reset();
                                    MessageBox.Show("Unsupported setting", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    state = UPDATE_POCKET_PRE_SUF_STATEMACHINE.DONE;
                                }
                                else
                                {
                                    if (result2 == Return.RESULT.ERROR)
                                    {
                                        MessageBox.Show("Unsupported setting: " + m_CS211.StrCodeSumVersion, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                        m_Error = true;
                                        bgwTestCommuncation.CancelAsync();
                                        System.Windows.Forms.Application.Exit();
                                        state = UPDATE_POCKET_PRE_SUF_STATEMACHINE.ERROR;
                                    }
                                    else
                                    {
                                        if (stopwatch.ElapsedMilliseconds > 500)
                                        {
                                            stopwatch.Stop();
                                            DialogResult dialogResult2 = MessageBox.Show("Timeout on sending config string, please check the USB connection and driver", "Error", MessageBoxButtons.RetryCancel, MessageBoxIcon.Hand);
                                            switch (dialogResult2)
                                            {
                                                case System.Windows.Forms.DialogResult.Cancel:
                                                    {
                                                        m_Error = true;
                                                        bgwTestCommuncation.CancelAsync();
                                                        System.Windows.Forms.Application.Exit();
                                                        state = UPDATE_POCKET_PRE_SUF_STATEMACHINE.ERROR;
                                                        break;
                                                    }
                                                case System.Windows.Forms.DialogResult.Retry:
                                                    {
                                                        // Retry after a suffix timeout restarts at the
                                                        // prefix, so both strings are sent again.
                                                        state = UPDATE_POCKET_PRE_SUF_STATEMACHINE.TEST_AND_OPEN_COMPORT;
                                                        break;
                                                    }
                                                default:
                                                    {
                                                        bgwTestCommuncation.CancelAsync();
                                                        Close();
                                                        break;
                                                    }
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        }
                    case UPDATE_POCKET_PRE_SUF_STATEMACHINE.ERROR:
                        {
                            bgwTestCommuncation.CancelAsync();
                            break;
                        }
                    default:
                        {
                            if (state != UPDATE_POCKET_PRE_SUF_STATEMACHINE.DONE)
                            {
                                bgwTestCommuncation.CancelAsync();
                            }
                            break;
                        }
                }
            }
        }

        private void bgwUpdatePrefSuffix_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Refreshes the same page as the expansion update.
            if (!bgwUpdatePrefSuffix.CancellationPending)
            {
                updateCommSettingsPage();
            }
        }

        /// <summary>
        /// Copies the module name from m_CmdSumExpBt into the name box. When this changes the text,
        /// the box's TextChanged check applies to it.
        /// </summary>
        private void updateExpBtClassicDevName()
        {
            tbBlueClassic1DeviceNameInput.Text = m_CmdSumExpBt.BtNameModule;
        }

        /// <summary>
        /// Keeps the name between 1 and 16 characters by replacing any other length with the
        /// default. Example: a 17-character entry becomes "LID57x-BT". Setting Text raises
        /// TextChanged again, but the 9-character default passes the check, so there is no further
        /// change.
        /// </summary>
        private void tbBlueClassic1DeviceNameInput_TextChanged(object sender, EventArgs e)
        {
            if (tbBlueClassic1DeviceNameInput.Text.Length == 0 || tbBlueClassic1DeviceNameInput.Text.Length > 16)
            {
                tbBlueClassic1DeviceNameInput.Text = "LID57x-BT";
            }
        }

        /// <summary>
        /// Accepts 1 to 16 characters, all of which must satisfy char.IsDigit; otherwise the box is
        /// reset to "0000". Example: "12a4" fails on 'a' and becomes "0000", while "123456" stays
        /// as typed.
        /// </summary>
        private void tbExpBlueClassicPin_TextChanged(object sender, EventArgs e)
        {
            char[] chars = tbExpBlueClassicPin.Text.ToCharArray();
            bool allDigits = true;
            char[] source = chars;
            // Walks every character. A single non-digit clears allDigits, and nothing sets it back
            // to true.
            for (int i = 0; i < System.Linq.Enumerable.Count<char>(source); i++)
            {
                char c = source[i];
                if (!char.IsDigit(c))
                {
                    allDigits = false;
                }
            }
            if (tbExpBlueClassicPin.Text.Length == 0 || tbExpBlueClassicPin.Text.Length > 16 || !allDigits)
            {
                // Resetting the text raises TextChanged again, and "0000" passes every check, so
                // the handler makes no further change.
                tbExpBlueClassicPin.Text = "0000";
            }
        }

        /// <summary>
        /// Turns both Bluetooth classic security switches on. Their ValueChanged handlers below map
        /// switch states onto the modes held in m_CmdSumExpBt.
        /// </summary>
        private void updateExpBlueClassicSecuritySett()
        {
            sbExpBlueClassicSecuAuthEnaDis.Value = true;
            sbExpBlueClassicSecuDiscoveryEnaDis.Value = true;
        }

        /// <summary>
        /// On selects GAP general discoverable mode, off selects non-discoverable. Only
        /// m_CmdSumExpBt is updated; nothing is sent to the device here.
        /// </summary>
        private void sbExpBlueClassicSecuDiscoveryEnaDis_ValueChanged(object sender, EventArgs e)
        {
            if (sbExpBlueClassicSecuDiscoveryEnaDis.Value)
            {
                m_CmdSumExpBt.dmDiscoverabilityMode = CmdSumExpBT.DISCOVERABILITY_MODE.GAP_GENERAL_DISCOVERABLE_MODE;
            }
            else
            {
                m_CmdSumExpBt.dmDiscoverabilityMode = CmdSumExpBT.DISCOVERABILITY_MODE.GAP_NON_DISCOVERABLE_MODE;
            }
        }

        /// <summary>
        /// On enables link-level authentication and encryption, off disables it. Like the discovery
        /// switch, this only records the mode.
        /// </summary>
        private void sbExpBlueClassicSecuAuthEnaDis_ValueChanged(object sender, EventArgs e)
        {
            if (sbExpBlueClassicSecuAuthEnaDis.Value)
            {
                m_CmdSumExpBt.scSecurityMode = CmdSumExpBT.SECURITY_MODE.LINK_LEVEL_AUTH_ENC_ENABLED;
            }
            else
            {
                m_CmdSumExpBt.scSecurityMode = CmdSumExpBT.SECURITY_MODE.LINK_LEVEL_AUTH_ENC_DISABLED;
            }
        }

        /// <summary>
        /// Fills the easy-setup defaults. A device name is supplied only if the box is empty, while
        /// the PIN is always reset to "0000" and discoverability always set to general.
        /// </summary>
        private void updatewizPagExpBlueClassicEasySetup()
        {
            if (tbBlueClassic1DeviceNameInput.Text.Length == 0)
            {
                tbBlueClassic1DeviceNameInput.Text = "LID57x-BT";
            }
            tbExpBlueClassicPin.Text = "0000";
            m_CmdSumExpBt.dmDiscoverabilityMode = CmdSumExpBT.DISCOVERABILITY_MODE.GAP_GENERAL_DISCOVERABLE_MODE;
            // When m_CS211.BoolConfigFacBtPrinter is true, security is disabled; otherwise it is
            // enabled. Both modes are written to m_CmdSumExpBt directly, not through the switches.
            if (m_CS211.BoolConfigFacBtPrinter)
            {
                m_CmdSumExpBt.scSecurityMode = CmdSumExpBT.SECURITY_MODE.LINK_LEVEL_AUTH_ENC_DISABLED;
            }
            else
            {
                m_CmdSumExpBt.scSecurityMode = CmdSumExpBT.SECURITY_MODE.LINK_LEVEL_AUTH_ENC_ENABLED;
            }
            updatewizPagExpBlueClassicMacOtherDev();
        }

        /// <summary>
        /// Returns the MAC page to its pre-search state: both result buttons, the prompt label, the
        /// search status and the progress bar are hidden. The manual box shows the stored
        /// RemotePairBt address.
        /// </summary>
        private void updatewizPagExpBlueClassicMacOtherDev()
        {
            btExpBlueClassicMacOtherDevFound1.Visible = false;
            btExpBlueClassicMacOtherDevFound2.Visible = false;
            lblExpBlueClassicMacPleaseSelect.Visible = false;
            lblExpBlueClassicBtSearchState.Visible = false;
            pbwizPagExpBlueClassicBtSearch.Visible = false;
            tbExpBlueClassicMacManual.Text = m_CmdSumExpBt.RemotePairBt;
        }

        /// <summary>
        /// Locks the search button, both result buttons and the manual MAC box while
        /// bgwSearchBtDevices runs, and shows the status label and progress bar. Disabling the
        /// search button first keeps a second click from calling RunWorkerAsync on a busy worker,
        /// which BackgroundWorker rejects with an exception. Next and Back stay enabled during the
        /// search.
        /// </summary>
        private void btExpBlueClassicMacOtherDevSearch_Click(object sender, EventArgs e)
        {
            btExpBlueClassicMacOtherDevSearch.Enabled = false;
            btExpBlueClassicMacOtherDevFound1.Enabled = false;
            btExpBlueClassicMacOtherDevFound2.Enabled = false;
            tbExpBlueClassicMacManual.Enabled = false;
            btExpBlueClassicMacOtherDevFound1.Visible = false;
            btExpBlueClassicMacOtherDevFound2.Visible = false;
            lblExpBlueClassicMacPleaseSelect.Visible = false;
            lblExpBlueClassicBtSearchState.Visible = true;
            pbwizPagExpBlueClassicBtSearch.Visible = true;
            wizPagExpBlueClassicMacOtherDev.NextButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
            wizPagExpBlueClassicMacOtherDev.BackButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
            bgwSearchBtDevices.RunWorkerAsync();
        }

        /// <summary>
        /// Takes the first inquiry result's address and name as the remote peer, clears the peer
        /// device type, and moves the wizard to its next page.
        /// </summary>
        private void btExpBlueClassicMacOtherDevFound1_Click(object sender, EventArgs e)
        {
            m_CmdSumExpBt.strRemotePeer = m_CmdSumExpBt.InqBtAddr1;
            m_CmdSumExpBt.strRemotePeerName = m_CmdSumExpBt.InqBtName1;
            m_CmdSumExpBt.strRemotePeerDeviceType = "";
            wizSettings57x.NavigateNext();
        }

        /// <summary>
        /// Same as the first result button, but uses the second inquiry result's address and name.
        /// </summary>
        private void btExpBlueClassicMacOtherDevFound2_Click(object sender, EventArgs e)
        {
            m_CmdSumExpBt.strRemotePeer = m_CmdSumExpBt.InqBtAddr2;
            m_CmdSumExpBt.strRemotePeerName = m_CmdSumExpBt.InqBtName2;
            m_CmdSumExpBt.strRemotePeerDeviceType = "";
            wizSettings57x.NavigateNext();
        }

    }
}
