/*
 * Copies wizard control states into the m_CS211 and m_CsBle configuration objects, then starts
 * background workers that push each change to the device over the USB CDC link. A further worker
 * probes an attached expansion module to decide whether it is Bluetooth Classic or BLE. Each
 * worker runs as a polling state machine over m_receivedData, the shared text received from the
 * device. A state clears that text before sending a command, then rereads it on every pass until a
 * result method accepts the reply or a Stopwatch timeout fires. The settings handlers start
 * bgwUpdateSetting only when it is idle and m_CS211.ConfigcNewSett is true, so a change that
 * arrives while an update is running is not queued here. When the probe succeeds the wizard moves
 * to its next page, and each finished settings update refreshes the other wizard pages.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Management;
using System.Threading;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Return;

namespace HandheldSettings
{
    public partial class frmAsciiSettings : Office2007Form
    {
        #region Wiz2_Settings_Events
        /// <summary>
        /// Handles clicks on both USB output radio buttons and keeps the CDC and HID flags in step
        /// with the USB checkbox. With the checkbox unchecked, both flags are cleared and the
        /// radios and prefix/suffix controls are greyed out. With it checked and neither flag set,
        /// HID is chosen and the controls are enabled.
        /// </summary>
        private void rbSettCommSendIdComHid_Click(object sender, EventArgs e)
        {
            // The handler does nothing while the USB checkbox is disabled, so no flags change and
            // nothing is sent.
            if (cbSettCommSendIdUsb.Enabled == true)
            {
                // The flags are written only when either one differs from its radio button, so
                // clicking the radio that is already selected leaves m_CS211 as it was.
                if ((m_CS211.BoolConfigSendCodeCDC != rbSettCommSendIdComUsb.Checked) ||
                    m_CS211.BoolConfigSendCodeHidUsb != rbSettCommSendIdHid.Checked)
                {
                    m_CS211.BoolConfigSendCodeCDC = rbSettCommSendIdComUsb.Checked;
                    m_CS211.BoolConfigSendCodeHidUsb = rbSettCommSendIdHid.Checked;
                }

                // An unchecked USB box overrides the radios: both flags end false even if a radio
                // still shows checked.
                if (!cbSettCommSendIdUsb.Checked)
                {
                    m_CS211.BoolConfigSendCodeCDC = false;
                    m_CS211.BoolConfigSendCodeHidUsb = false;
                    
                    rbSettCommSendIdComUsb.Enabled = false;
                    rbSettCommSendIdHid.Enabled = false;
                    lblSettCommHidUsbPrefix.Enabled = false;
                    lblSettCommHidUsbSuffix.Enabled = false;
                    tbSettCommHidUsbPrefix.Enabled = false;
                    tbSettCommHidUsbSuffix.Enabled = false;
                }
                else
                {
                    // at least 1 com port is checked
                    if ((m_CS211.BoolConfigSendCodeCDC == false) && (m_CS211.BoolConfigSendCodeHidUsb == false))
                    {
                        // default is HID
                        rbSettCommSendIdComUsb.Enabled = true;
                        // Reached only when the box is checked but neither radio gave a flag, for
                        // example both radios unchecked.
                        rbSettCommSendIdHid.Enabled = true;
                        // Forces the default: CDC=false, HID=true.
                        m_CS211.BoolConfigSendCodeCDC = false;
                        m_CS211.BoolConfigSendCodeHidUsb = true;
                        // prefix and suffix boxes
                        lblSettCommHidUsbPrefix.Enabled = true;
                        lblSettCommHidUsbSuffix.Enabled = true;
                        tbSettCommHidUsbPrefix.Enabled = true;
                        tbSettCommHidUsbSuffix.Enabled = true;
                    }
                }

                // send command
                if ((bgwUpdateSetting.IsBusy != true) && (m_CS211.ConfigcNewSett))
                {
                    // run all background tasks here
                    bgwUpdateSetting.RunWorkerAsync();
                }
            }
        }

        /// <summary>
        /// Mirrors the HID checkbox into BoolConfigSendCodeHidUsb and starts a settings update if
        /// one is needed. It then enables or disables the prefix/suffix editing to match the box.
        /// </summary>
        private void cbSettCommSendIdHidUsb_CheckedChanged(object sender, EventArgs e)
        {
            if(cbSettCommSendIdHidUsb.Enabled == true)
            {
                if (m_CS211.BoolConfigSendCodeHidUsb != cbSettCommSendIdHidUsb.Checked)
                {
                    m_CS211.BoolConfigSendCodeHidUsb = cbSettCommSendIdHidUsb.Checked;
                }

                // send command
                if ((bgwUpdateSetting.IsBusy != true) && (m_CS211.ConfigcNewSett))
                {
                    // run all background tasks here
                    bgwUpdateSetting.RunWorkerAsync();
                }
                // These four controls follow the checkbox on every enabled change, even when no
                // update was started because the worker was busy or nothing was new.
                lblSettCommHidUsbPrefix.Enabled = cbSettCommSendIdHidUsb.Checked;
                lblSettCommHidUsbSuffix.Enabled = cbSettCommSendIdHidUsb.Checked;
                tbSettCommHidUsbPrefix.Enabled = cbSettCommSendIdHidUsb.Checked;
                tbSettCommHidUsbSuffix.Enabled = cbSettCommSendIdHidUsb.Checked;
            }
        }

        /// <summary>
        /// The control is cbSettCommSendTagtype, and the flag it drives is stored inverted, as
        /// "don't send".
        /// </summary>
        private void cbSettCommSendTagType_CheckedChanged(object sender, EventArgs e)
        {
            if(cbSettCommSendTagtype.Enabled == true)
            {
                // on default TagType is send
                if(m_CS211.BoolConfigDontSendTagType == cbSettCommSendTagtype.Checked)
                {
                    // Because the flag is the negation, equality with Checked means they disagree.
                    // For example, Checked=true and DontSendTagType=true becomes
                    // DontSendTagType=false.
                    m_CS211.BoolConfigDontSendTagType = (!cbSettCommSendTagtype.Checked);
                }

                // send command
                if ((bgwUpdateSetting.IsBusy != true) && (m_CS211.ConfigcNewSett))
                {
                    // run all background tasks here
                    bgwUpdateSetting.RunWorkerAsync();
                }
            }
        }

        /// <summary>
        /// Converts the prefix text through m_CS211 and sends it only when the conversion returns
        /// R_NO_ERROR. The Enter and Tab buttons also call it directly, with null arguments that it
        /// never reads.
        /// </summary>
        private void tbSettCommHidUsbPrefix_Leave(object sender, EventArgs e)
        {
            // Check for invalid characters
            Return.RESULT retResult = m_CS211.UsbPrefixSettAsciiToHid(tbSettCommHidUsbPrefix.Text.ToString());

            // Any other result sends nothing and shows no message here, so the text box keeps text
            // that was not applied.
            if (retResult == Return.RESULT.R_NO_ERROR)
            {
                // send command
                if (bgwUpdatePrefSuffix.IsBusy != true)
                {
                    // run all background tasks here
                    bgwUpdatePrefSuffix.RunWorkerAsync();
                }
            }
        }

        /// <summary>
        /// Appends the two-character text backslash-n, not a newline character, then reuses the
        /// Leave handler to convert and send it.
        /// </summary>
        private void btSettCommUsbPrEnter_Click(object sender, EventArgs e)
        {
            // The limit is checked before appending, so a 4-character prefix becomes 6 characters
            // after the two-character escape is added.
            if (tbSettCommHidUsbPrefix.Text.Length < 5)
            {
                tbSettCommHidUsbPrefix.AppendText("\\n");
                // Calling the handler directly sends at once, without waiting for focus to leave
                // the box.
                tbSettCommHidUsbPrefix_Leave(this, null);
            }
        }

        /// <summary>
        /// Same as the Enter button, but appends the two-character text backslash-t.
        /// </summary>
        private void btSettCommUsbPrTab_Click(object sender, EventArgs e)
        {
            if (tbSettCommHidUsbPrefix.Text.Length < 5)
            {
                tbSettCommHidUsbPrefix.AppendText("\\t");
                tbSettCommHidUsbPrefix_Leave(this, null);
            }
        }

        /// <summary>
        /// Suffix counterpart of the prefix Enter button: appends backslash-n when the text is
        /// shorter than 5 characters, then converts and sends.
        /// </summary>
        private void btSettCommUsbSfEnter_Click(object sender, EventArgs e)
        {
            if (tbSettCommHidUsbSuffix.Text.Length < 5)
            {
                tbSettCommHidUsbSuffix.AppendText("\\n");
                tbSettCommHidUsbSuffix_Leave(this, null);
            }
        }

        /// <summary>
        /// Suffix counterpart of the prefix Tab button.
        /// </summary>
        private void btSettCommUsbSfTab_Click(object sender, EventArgs e)
        {
            if (tbSettCommHidUsbSuffix.Text.Length < 5)
            {
                tbSettCommHidUsbSuffix.AppendText("\\t");
                tbSettCommHidUsbSuffix_Leave(this, null);
            }
        }

        /// <summary>
        /// Converts the suffix through m_CS211.UsbSuffixSettAsciiToHid and starts
        /// bgwUpdatePrefSuffix only on R_NO_ERROR when that worker is idle.
        /// </summary>
        private void tbSettCommHidUsbSuffix_Leave(object sender, EventArgs e)
        {
            // Check for invalid characters
            Return.RESULT retResult = m_CS211.UsbSuffixSettAsciiToHid(tbSettCommHidUsbSuffix.Text.ToString());

            if (retResult == Return.RESULT.R_NO_ERROR)
            {
                // send command
                if (bgwUpdatePrefSuffix.IsBusy != true)
                {
                    // run all background tasks here
                    bgwUpdatePrefSuffix.RunWorkerAsync();
                }
            }
        }

        /// <summary>
        /// Mirrors the expansion checkbox into BoolConfigSendCodeExp and starts a settings update
        /// when one is pending.
        /// </summary>
        private void cbSettCommExp_CheckedChanged(object sender, EventArgs e)
        {
            if(cbSettCommExp.Enabled == true)
            {
                if (m_CS211.BoolConfigSendCodeExp != cbSettCommExp.Checked)
                {
                    m_CS211.BoolConfigSendCodeExp = cbSettCommExp.Checked;
                }

                // send command
                if ((bgwUpdateSetting.IsBusy != true) && (m_CS211.ConfigcNewSett))
                {
                    // run all background tasks here
                    bgwUpdateSetting.RunWorkerAsync();
                }
            }
        }

        /// <summary>
        /// Maps the four expansion radio buttons to flags, each setting UseIt=true. KeepConnected
        /// sets Keep=1. AlwaysConnect sets Always=1. ConnectBootDisconSent sets Always=1 and
        /// DisconAfterRead=1. SentAfterFound clears all three. If none is checked, the flags are
        /// left unchanged.
        /// </summary>
        private void rbSettCommExp_Click(object sender, EventArgs e)
        {
            // The wizard stays disabled while the new mode is applied. It is re-enabled below only
            // when no update is started, and it stays disabled here if the expansion worker is
            // already busy.
            wizSettings57x.Enabled = false; // to prevent calling before data changed

            if (rbSettCommExpKeepConnected.Checked)
            {
                m_CS211.BoolConfigExpUseIt = true;
                m_CS211.BoolConfigExpKeepConnected = true;
                m_CS211.BoolConfigExpAlwaysConnected = false;
                m_CS211.BoolConfigExpDisconAfterRead = false;
            }
            else if (rbSettCommExpAlwaysConnect.Checked)
            {
                m_CS211.BoolConfigExpUseIt = true;
                m_CS211.BoolConfigExpKeepConnected = false;
                m_CS211.BoolConfigExpAlwaysConnected = true;
                m_CS211.BoolConfigExpDisconAfterRead = false;
            }
            else if (rbSettCommExpConnectBootDisconSent.Checked)
            {
                m_CS211.BoolConfigExpUseIt = true;
                m_CS211.BoolConfigExpKeepConnected = false;
                m_CS211.BoolConfigExpAlwaysConnected = true;
                m_CS211.BoolConfigExpDisconAfterRead = true;
            }
            else if (rbSettCommExpSentAfterFound.Checked)
            {
                m_CS211.BoolConfigExpUseIt = true;
                m_CS211.BoolConfigExpKeepConnected = false;
                m_CS211.BoolConfigExpAlwaysConnected = false;
                m_CS211.BoolConfigExpDisconAfterRead = false;
            }

            // The expansion update runs on its own worker, bgwUpdateSettingExp, and is gated by
            // ExpansionNewSett instead of ConfigcNewSett.
            if ((bgwUpdateSettingExp.IsBusy != true) && (m_CS211.ExpansionNewSett))
            {
                // run all background tasks here
                bgwUpdateSettingExp.RunWorkerAsync();
            }
            else if (bgwUpdateSettingExp.IsBusy != true)
            {
                // Nothing changed (the chosen mode clicked again): no update re-enables the wizard.
                wizSettings57x.Enabled = true;
            }
        }

        /// <summary>
        /// Stores the shutdown time in 5-second units, clamped to 6..100. The decimal value is
        /// divided and then cast, which truncates: 47 gives 9, 20 gives 4 and is raised to 6, and
        /// 600 gives 120 and is capped at 100. The send check below runs even when the control is
        /// disabled.
        /// </summary>
        private void numSettCommShutDownTime_Changed(object sender, EventArgs e)
        {
            if(numSettCommShutDownTime.Enabled == true)
            {
                // min=30sec, max=300s, step=5
                // MAX value = 100
                // MIN value = 6
                // value = xxx/5
                m_CS211.ConfigShutdTAfterComm = (int)(numSettCommShutDownTime.Value / 5);
                // Lower clamp: 6 units.
                if (m_CS211.ConfigShutdTAfterComm < 6)
                {
                    m_CS211.ConfigShutdTAfterComm = 6;
                }
                // Upper clamp: 100 units.
                if (m_CS211.ConfigShutdTAfterComm > 100)
                {
                    m_CS211.ConfigShutdTAfterComm = 100;
                }
            }

            // send command
            if ((bgwUpdateSetting.IsBusy != true) && (m_CS211.ConfigcNewSett))
            {
                // run all background tasks here
                bgwUpdateSetting.RunWorkerAsync();
            }
        }
        #endregion

        #region Ascii_Settings_BackgroundWorker    // bgwUpdateSetting
        /// <summary>
        /// Polling state machine that sends the C settings string and waits for the reply. Each
        /// pass takes m_receivedData, which gathers everything received since the send, so a reply
        /// split over several reads is still matched as one string. The loop ends on DONE, ERROR or
        /// cancellation.
        /// </summary>
        private void bgwUpdateSetting_DoWork(object sender, DoWorkEventArgs e)
        {
            // The first state does no port work and only forwards to the send state. A Retry after
            // a timeout comes back here, so the command is sent again.
            UPDATE_POCKET_SETTINGS_STATEMACHINE state_machine = UPDATE_POCKET_SETTINGS_STATEMACHINE.TEST_AND_OPEN_COMPORT;
            string szCheckDataReturned = "";
            // Restarted at each send. A reply must be accepted within 500 ms of it, or the timeout
            // prompt appears.
            Stopwatch CConfigRequest = new Stopwatch(); // to calculate and check the time of sending request data

            // The loop polls continuously with no pause. Cancellation is seen only at the top of
            // each pass.
            while ((!bgwUpdateSetting.CancellationPending) &&
                (state_machine != UPDATE_POCKET_SETTINGS_STATEMACHINE.ERROR) &&
                (state_machine != UPDATE_POCKET_SETTINGS_STATEMACHINE.DONE))
            {
                // gather new received data
                szCheckDataReturned = m_receivedData;

                switch (state_machine)
                {
                    case UPDATE_POCKET_SETTINGS_STATEMACHINE.TEST_AND_OPEN_COMPORT:
                        // trigger next status
                        state_machine = UPDATE_POCKET_SETTINGS_STATEMACHINE.SEND_NEW_CONFIG_C;
                        break;

                    // Both the local copy and the shared buffer are cleared before sending, so the
                    // reply check sees only data that arrives after this command.
                    case UPDATE_POCKET_SETTINGS_STATEMACHINE.SEND_NEW_CONFIG_C:
                        szCheckDataReturned = "";
                        m_receivedData = "";
                        // Sends the settings string held by m_CS211.CmdSetSettingsC.
                        m_usbCdc.SendData(m_CS211.CmdSetSettingsC);
                        // Reset and then Start makes the 500 ms window count from this send.
                        CConfigRequest.Reset();
                        CConfigRequest.Start();

                        state_machine = UPDATE_POCKET_SETTINGS_STATEMACHINE.WAIT_NEW_CONFIG_C;
                        break;

                    case UPDATE_POCKET_SETTINGS_STATEMACHINE.WAIT_NEW_CONFIG_C:
                        // R_NO_ERROR and R_SETT_NOT_SUPPORTED both lead to DONE.
                        // R_NO_FIRST_NONE_OS_VERSION_BOOT drops the first received character and
                        // waits again. R_CDC_SETT_SUM_NOT_FOUND exits the application. Any other
                        // result keeps waiting until 500 ms have passed.
                        RESULT cResult = m_CS211.CmdSetSettingsCResult(szCheckDataReturned);
                        if (cResult == RESULT.R_NO_ERROR)
                        {
                            // reset for future communication
                            szCheckDataReturned = "";
                            // Clearing the buffer leaves it empty for the next command sent by any
                            // worker that reads m_receivedData.
                            m_receivedData = "";
                            CConfigRequest.Reset();

                            // done
                            state_machine = UPDATE_POCKET_SETTINGS_STATEMACHINE.DONE;
                        }
                        // Unsupported setting
                        else if (cResult == RESULT.R_SETT_NOT_SUPPORTED)
                        {
                            // An unsupported setting still ends in DONE, so the completed handler
                            // refreshes the pages as it does after a success.
                            szCheckDataReturned = "";
                            m_receivedData = "";
                            CConfigRequest.Reset();

                            // The message box blocks this loop until it is dismissed.
                            MessageBox.Show("Unsupported setting",
                                "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                            // done
                            state_machine = UPDATE_POCKET_SETTINGS_STATEMACHINE.DONE;
                        }
                        // Send new date again, no /r found, but might be in bootload
                        else if (cResult == RESULT.R_NO_FIRST_NONE_OS_VERSION_BOOT) // maybe detect missing 0d0a in reply
                        {
                            // remove none os OS start characters from stream
                            m_receivedData = m_receivedData.Substring(1);
                        }
                        // Unsupported setting
                        else if (cResult == RESULT.R_CDC_SETT_SUM_NOT_FOUND)
                        {
                            // Shows the version text from StrCodeSumVersion, then sets m_Error,
                            // cancels the connection test worker and asks the application to exit.
                            MessageBox.Show("Unsupported setting: " + m_CS211.StrCodeSumVersion,
                                            "Error",
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Error);
                            
                            // sentinel
                            m_Error = true;
                            // stop background task
                            bgwTestCommuncation.CancelAsync();
                            // close application
                            Application.Exit();
                            // ERROR fails the loop condition, so the worker ends after this pass.
                            state_machine = UPDATE_POCKET_SETTINGS_STATEMACHINE.ERROR;
                        }
                        // timeout
                        else if (CConfigRequest.ElapsedMilliseconds > 500)
                        {
                            // reset for future communication
                            CConfigRequest.Stop();

                            // The prompt offers Retry or Cancel. The stopwatch was stopped just
                            // above, so it does not keep running while the user decides.
                            System.Windows.Forms.DialogResult result = MessageBox.Show("Timeout on sending config string, please check the USB connection and driver",
                                                        "Error",
                                                        MessageBoxButtons.RetryCancel,
                                                        MessageBoxIcon.Error);
                            switch (result)
                            {
                                // Cancel takes the same exit path as the missing code-sum case.
                                case System.Windows.Forms.DialogResult.Cancel:
                                    // sentinel
                                    m_Error = true;
                                    // stop background task
                                    bgwTestCommuncation.CancelAsync();
                                    // close application
                                    Application.Exit();
                                    state_machine = UPDATE_POCKET_SETTINGS_STATEMACHINE.ERROR;
                                    break;

                                // Retry returns to the first state, which leads straight back to a
                                // new send with a fresh 500 ms window.
                                case System.Windows.Forms.DialogResult.Retry:
                                    // reselect new port, if selected
                                    state_machine = UPDATE_POCKET_SETTINGS_STATEMACHINE.TEST_AND_OPEN_COMPORT;
                                    break;

                                // Any other dialog result cancels the connection test worker and
                                // closes the form, leaving the state unchanged.
                                default:
                                    // on abort do same as closing
                                    bgwTestCommuncation.CancelAsync();
                                    this.Close();
                                    break;
                            }
                        }
                        break;

                    case UPDATE_POCKET_SETTINGS_STATEMACHINE.ERROR:
                        // NOT USED
                        // direct to exit
                        bgwTestCommuncation.CancelAsync();
                        break;

                    case UPDATE_POCKET_SETTINGS_STATEMACHINE.DONE:
                        // stop background task
                        // workbutton is online
                        // background application is running - Status on
                        // back to start the application
                        break;

                    default:
                        // direct to exit
                        bgwTestCommuncation.CancelAsync();
                        break;
                }
            }
        }

        /// <summary>
        /// Refreshes the readlist, general, save and comm pages in that order, but only when no
        /// cancellation was requested of bgwUpdateSetting.
        /// </summary>
        private void bgwUpdateSetting_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (!bgwUpdateSetting.CancellationPending)
            {
                updateReadlistPage();
                updateGeneralSettingsPage();
                UpdateSaveSettings();
                updateCommSettingsPage();
            }
        }
        #endregion Ascii_Settings_BackgroundWorker

        #region hardwareExpPage
        /// <summary>
        /// Starts the expansion probe with no IsBusy check. BackgroundWorker.RunWorkerAsync throws
        /// InvalidOperationException while the worker is running, so callers must start it only
        /// when it is idle.
        /// </summary>
        private void updateExpTestConnectionPage()
        {
            bgwTestCommExp.RunWorkerAsync();
        }

        /// <summary>
        /// Probes the expansion module. It first requests AT mode, with up to three sends of 2 s
        /// each. A BOOTMODE reply ends the run as an error. Otherwise it asks for a BLE version: a
        /// reply within 2 s leads to the BLE prefix and suffix reads, and no reply leads to the
        /// Bluetooth Classic discoverability, security and remote-pair reads, with 1 s each.
        /// </summary>
        private void bgwTestCommExp_DoWork(object sender, DoWorkEventArgs e)
        {
            TEST_COMM_EXP_BT_STATEMACHINE state_machine = TEST_COMM_EXP_BT_STATEMACHINE.TEST_AND_OPEN_COMPORT;
            string szCheckDataReturned = "";
            Stopwatch CExpRequest = new Stopwatch(); // to calculate and check the time of sending request data
            // Counts retries after the first send. It starts at 2, so sends go out at 0 s, about 2
            // s and about 4 s, and the module is reported not found after about 6 s.
            int CntRequestATMode = 2;   // try mutliple times first

            while ((bgwTestCommExp.CancellationPending != true) &&
                (state_machine != TEST_COMM_EXP_BT_STATEMACHINE.ERROR) &&
                (state_machine != TEST_COMM_EXP_BT_STATEMACHINE.DONE))
            {
                // gather new received data
                szCheckDataReturned = m_receivedData;

                switch (state_machine)
                {
                    // No port work happens here. It only reports the first progress step.
                    case TEST_COMM_EXP_BT_STATEMACHINE.TEST_AND_OPEN_COMPORT:
                        // bt module found
                        bgwTestCommExp.ReportProgress(10);
                        // trigger next status
                        state_machine = TEST_COMM_EXP_BT_STATEMACHINE.SEND_ATMODE_REQUEST;
                        break;

                    case TEST_COMM_EXP_BT_STATEMACHINE.SEND_ATMODE_REQUEST:
                        // The buffer is cleared before the AT-mode command, so the reply check
                        // starts from empty.
                        szCheckDataReturned = "";
                        m_receivedData = "";

                        // Check for expansion module type
                        // BLE "AT_MODE_AND_NAME_OK" AT mode enabled and BLE module found
                        // BT "bt_expansion_found" Is not answering with OK, but with some info (31/03/2021)
                        m_usbCdc.SendData(m_CmdSumExpBt.strCmdGoIntoATMode);

                        // The 2 s window starts at this send.
                        CExpRequest.Reset();
                        CExpRequest.Start();
                        bgwTestCommExp.ReportProgress(20);
                        state_machine = TEST_COMM_EXP_BT_STATEMACHINE.WAIT_ATMODE_REQUEST;
                        break;

                    case TEST_COMM_EXP_BT_STATEMACHINE.WAIT_ATMODE_REQUEST:
                        // On R_NO_ERROR, the module label shows the printer or classic text
                        // depending on BoolConfigFacBtPrinter, and the same reply is passed to the
                        // BLE object's AT-mode parser. On R_CNT_STRING_RECEIVED, the first
                        // character of the shared buffer is dropped and the wait goes on.
                        RESULT atResult = m_CmdSumExpBt.CmdGetAtModeReqResult(szCheckDataReturned);
                        // 31/03/2021, BLE module answering OK, but we can be BT
                        if (atResult == RESULT.R_NO_ERROR)
                        {
                            // Module found
                            if (m_CS211.BoolConfigFacBtPrinter)
            				    lblSettExpInfoExpModule.Text = "Bluetooth Classic Printer";
            		        else
                                lblSettExpInfoExpModule.Text = "Bluetooth Classic";

                            // Start BLE test, maybe BLE AT mode is already open:
                            m_CsBle.CmdGetAtModeReqResult(szCheckDataReturned);
                            
                            // check for BLE module in bootmode
                            if(szCheckDataReturned.Contains("\"BOOTMODE\"OK"))
                            {
                                // A BOOTMODE OK reply sends the run to the bootmode error instead
                                // of the version query.
                                state_machine = TEST_COMM_EXP_BT_STATEMACHINE.BLE_IN_BOOTMODE;
                                // This break leaves the switch at once, so the BT state set below
                                // is skipped.
                                break;
                            }
                            
                            // The reply was accepted without bootmode, so the next step asks
                            // whether the module also answers a BLE version query.
                            state_machine = TEST_COMM_EXP_BT_STATEMACHINE.BT_AT_MODE_AND_NAME_OK;
                        }
                        // BLE part, wrong reply ignore till AT mode
                        else if (atResult == RESULT.R_CNT_STRING_RECEIVED)
                        {
                            // remove first character from stream
                            m_receivedData = m_receivedData.Substring(1);
                        }
                        // timeout
                        else if (CExpRequest.ElapsedMilliseconds >= 2000)
                        {
                            // reset for new period
                            CExpRequest.Reset();
                            // The window restarts so each retry gets its own 2 s.
                            CExpRequest.Start();
                            
                            // For example, with 1 retry left the count drops to 0 and the request
                            // is sent again. With 0 left the run ends.
                            if (CntRequestATMode > 0)
                            {
                                // re-try
                                CntRequestATMode--;
                                m_receivedData = "";
                                szCheckDataReturned = "";
                                state_machine = TEST_COMM_EXP_BT_STATEMACHINE.SEND_ATMODE_REQUEST;
                            }
                            else
                            {
                                CExpRequest.Stop();

                                // Cancelling its own worker sets CancellationPending, so the loop
                                // ends and the run is reported as cancelled.
                                bgwTestCommExp.CancelAsync();
                                MessageBox.Show("No bluetooth classic expansion found.\nBLE connected with other device?",
                                    textWizard.Error,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);

                                state_machine = TEST_COMM_EXP_BT_STATEMACHINE.ERROR;

                                // Clears the BT object's AT-mode flag once no module has answered.
                                m_CmdSumExpBt.AtModeEnabled = false;
                            }
                        }
                        break;

                    // The module answered the AT-mode request. The BLE version query decides which
                    // of the two paths follows.
                    case TEST_COMM_EXP_BT_STATEMACHINE.BT_AT_MODE_AND_NAME_OK:
                        // BT mode and BT module found
                        // Check if BLE is supported

                        // send ble cmd AT+VER?
                        szCheckDataReturned = "";
                        m_receivedData = "";
                        // Sends the version query held by m_CsBle.strCmdGetVersion.
                        m_usbCdc.SendData(m_CsBle.strCmdGetVersion);
                        CExpRequest.Reset();
                        CExpRequest.Start();
                        bgwTestCommExp.ReportProgress(40);
                        state_machine = TEST_COMM_EXP_BT_STATEMACHINE.BT_WAIT_BLE_VERSION;
                        break;

                    case TEST_COMM_EXP_BT_STATEMACHINE.BT_WAIT_BLE_VERSION:
                        // check BLE version in reply

                        RESULT cmdGetAtVer = m_CsBle.CmdGetVersionResult(szCheckDataReturned);
                        // A version reply within 2 s means a BLE module, which is checked next.
                        if (cmdGetAtVer == RESULT.R_NO_ERROR)
                        {
                            state_machine = TEST_COMM_EXP_BT_STATEMACHINE.BT_BLE_VERSION_OK;
                        }
                        else if (CExpRequest.ElapsedMilliseconds <= 2000)
                        {
                            // wait ignore
                        }
                        else
                        {
                            // probably a BT NT_AT_MODE_AND_NAME_OK module
                            // send next command
                            szCheckDataReturned = "";
                            // With no version reply after 2 s, the module is treated as Bluetooth
                            // Classic and the discoverability read starts. Progress stays at 40.
                            m_receivedData = "";
                            m_usbCdc.SendData(m_CmdSumExpBt.strCmdReadDiscoverabilityMode);
                            CExpRequest.Reset();
                            CExpRequest.Start();
                            bgwTestCommExp.ReportProgress(40);
                            state_machine = TEST_COMM_EXP_BT_STATEMACHINE.BT_WAIT_DISCO_MODE;

                        }
                        break;

                    // The BT object's AT-mode flag is cleared before the BLE firmware is
                    // classified.
                    case TEST_COMM_EXP_BT_STATEMACHINE.BT_BLE_VERSION_OK:
                        // exit BT AT mode
                        m_CmdSumExpBt.AtModeEnabled = false;
                        bgwTestCommExp.ReportProgress(60);

                        // The firmware version text is checked twice. A supported version reads
                        // prefix and suffix. A known type with an unsupported version shows one
                        // message. Anything else shows the "no setup needed" message. Both
                        // messages end the run as an error.
                        if(m_CsBle.BleModuleCheckSupport(m_CsBle.FirmwareVersion))
                        {
                            // BLE module found, supported version
                            state_machine = TEST_COMM_EXP_BT_STATEMACHINE.BLE_AT_MODE_AND_NAME_OK;
                        } 
                        else if(m_CsBle.BleModuleCheckFirmwareType(m_CsBle.FirmwareVersion))
                        {
                            // BLE module supported, but wrong version (less then v2.00)
                            state_machine = TEST_COMM_EXP_BT_STATEMACHINE.BLE_NOT_SUPPORTED_VERSION;
                        }
                        else
                        {
                            // BLE module not supported
                            state_machine = TEST_COMM_EXP_BT_STATEMACHINE.BLE_NOT_SUPPORTED_VESION_AND_TYPE;
                        }
                        break;

                    case TEST_COMM_EXP_BT_STATEMACHINE.BT_WAIT_DISCO_MODE:
                        // Waits up to 1 s for the discoverability reply.
                        RESULT resultDisco = m_CmdSumExpBt.CmdGetDiscoModeReqResult(szCheckDataReturned);
                        if (resultDisco == RESULT.R_NO_ERROR)
                        {
                            state_machine = TEST_COMM_EXP_BT_STATEMACHINE.BT_DISCO_MODE_OK;
                        }
                        else if (CExpRequest.ElapsedMilliseconds <= 1000)
                        {
                            // wait ignore
                        }
                        else
                        {
                            CExpRequest.Stop();

                            // A timeout cancels the worker and closes the form. The state is left
                            // as it is, and the loop ends through CancellationPending.
                            bgwTestCommExp.CancelAsync();
                            this.Close();
                        }
                        break;

                    case TEST_COMM_EXP_BT_STATEMACHINE.BT_DISCO_MODE_OK:
                        // send next command
                        szCheckDataReturned = "";
                        m_receivedData = "";
                        // Sends the security-mode read and starts a new 1 s window.
                        m_usbCdc.SendData(m_CmdSumExpBt.strCmdReadSecurityMode);
                        CExpRequest.Reset();
                        CExpRequest.Start();
                        bgwTestCommExp.ReportProgress(60);
                        state_machine = TEST_COMM_EXP_BT_STATEMACHINE.BT_WAIT_SECU_MODE;
                        break;

                    case TEST_COMM_EXP_BT_STATEMACHINE.BT_WAIT_SECU_MODE:
                        // A timeout cancels the worker and closes the form, as with the
                        // discoverability read.
                        RESULT resultSecu = m_CmdSumExpBt.CmdGetSecuModeReqResult(szCheckDataReturned);
                        if (resultSecu == RESULT.R_NO_ERROR)
                        {
                            state_machine = TEST_COMM_EXP_BT_STATEMACHINE.BT_SECU_MODE_OK;
                        }
                        else if (CExpRequest.ElapsedMilliseconds <= 1000)
                        {
                            // wait ignore
                        }
                        else
                        {
                            CExpRequest.Stop();

                            bgwTestCommExp.CancelAsync();
                            this.Close();
                        }
                        break;

                    case TEST_COMM_EXP_BT_STATEMACHINE.BT_SECU_MODE_OK:
                        // send next command
                        szCheckDataReturned = "";
                        m_receivedData = "";
                        // Sends the remote-pair read.
                        m_usbCdc.SendData(m_CmdSumExpBt.strCmdReadRemotePair);
                        CExpRequest.Reset();
                        CExpRequest.Start();
                        bgwTestCommExp.ReportProgress(80);
                        state_machine = TEST_COMM_EXP_BT_STATEMACHINE.BT_REMOTE_PAIR_TO_WAIT;
                        break;

                    case TEST_COMM_EXP_BT_STATEMACHINE.BT_REMOTE_PAIR_TO_WAIT:
                        // Unlike the two previous reads, a timeout here does not end the run.
                        RESULT resultPair = m_CmdSumExpBt.CmdGetReadRemotePair(szCheckDataReturned);
                        if (resultPair == RESULT.R_NO_ERROR)
                        {
                            state_machine = TEST_COMM_EXP_BT_STATEMACHINE.BT_REMOTE_PAIR_OK;
                        }
                        else if (CExpRequest.ElapsedMilliseconds <= 1000)
                        {
                            // wait ignore
                        }
                        else
                        {
                            // After 1 s without an accepted reply, the run goes on as if the read
                            // succeeded.
                            state_machine = TEST_COMM_EXP_BT_STATEMACHINE.BT_REMOTE_PAIR_OK;    // skip this check, seems not to work
                        }
                        break;

                    // This is the success end of the Classic path. DONE makes the run complete
                    // without cancellation.
                    case TEST_COMM_EXP_BT_STATEMACHINE.BT_REMOTE_PAIR_OK:
                        // workbutton is online
                        // background application is running - Status on
                        bgwTestCommExp.ReportProgress(100);
                        state_machine = TEST_COMM_EXP_BT_STATEMACHINE.DONE;
                        break;

                    // Supported BLE firmware: the prefix query is sent and given 1 s.
                    case TEST_COMM_EXP_BT_STATEMACHINE.BLE_AT_MODE_AND_NAME_OK:
                        // BLE mode (supported or not) and BLE module found, 
                        // BLE mode with AT command possible (v2.00 and higher)

                        // send ble cmd AT+PRE?
                        szCheckDataReturned = "";
                        m_receivedData = "";
                        m_usbCdc.SendData(m_CsBle.strCmdGetPrefix);
                        CExpRequest.Reset();
                        CExpRequest.Start();
                        bgwTestCommExp.ReportProgress(80);
                        state_machine = TEST_COMM_EXP_BT_STATEMACHINE.BLE_HID_WAIT_PREFIX;
                        break;

                    case TEST_COMM_EXP_BT_STATEMACHINE.BLE_HID_WAIT_PREFIX:
                        // A timeout cancels the worker and closes the form.
                        RESULT ble_cmd_pre = m_CsBle.CmdGetPrefixResult(szCheckDataReturned);
                        if (ble_cmd_pre == RESULT.R_NO_ERROR)
                        {
                            state_machine = TEST_COMM_EXP_BT_STATEMACHINE.BLE_HID_PREFIX_OK;
                        }
                        else if (CExpRequest.ElapsedMilliseconds <= 1000)
                        {
                            // wait ignore
                        }
                        else
                        {
                            CExpRequest.Stop();
                            
                            // timeout error
                            bgwTestCommExp.CancelAsync();
                            this.Close();
                        }
                        break;

                    // Prefix accepted, so the suffix query goes out next with its own 1 s window.
                    case TEST_COMM_EXP_BT_STATEMACHINE.BLE_HID_PREFIX_OK:
                        // send ble cmd AT+SUF?
                        szCheckDataReturned = "";
                        m_receivedData = "";
                        m_usbCdc.SendData(m_CsBle.strCmdGetSuffix);
                        CExpRequest.Reset();
                        CExpRequest.Start();
                        bgwTestCommExp.ReportProgress(90);
                        state_machine = TEST_COMM_EXP_BT_STATEMACHINE.BLE_HID_WAIT_SUFFIX;
                        break;

                    case TEST_COMM_EXP_BT_STATEMACHINE.BLE_HID_WAIT_SUFFIX:
                        // A timeout cancels the worker and closes the form.
                        RESULT ble_cmd_suf = m_CsBle.CmdGetSuffixResult(szCheckDataReturned);
                        if (ble_cmd_suf == RESULT.R_NO_ERROR)
                        {
                            state_machine = TEST_COMM_EXP_BT_STATEMACHINE.BLE_HID_SUFFIX_OK;
                        }
                        else if (CExpRequest.ElapsedMilliseconds <= 1000)
                        {
                            // wait ignore
                        }
                        else
                        {
                            CExpRequest.Stop();
                            
                            // timeout error
                            bgwTestCommExp.CancelAsync();
                            this.Close();
                        }
                        break;

                    // This is the success end of the BLE path.
                    case TEST_COMM_EXP_BT_STATEMACHINE.BLE_HID_SUFFIX_OK:
                        // progress bar filled
                        bgwTestCommExp.ReportProgress(100);
                        state_machine = TEST_COMM_EXP_BT_STATEMACHINE.DONE;
                        break;

                    // Ends as ERROR, so the wizard stays on the test page.
                    case TEST_COMM_EXP_BT_STATEMACHINE.BLE_NOT_SUPPORTED_VERSION:
                        MessageBox.Show("BLE firmware version type supported, firmware is newer then wizard",
                                        "Module version",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);

                        state_machine = TEST_COMM_EXP_BT_STATEMACHINE.ERROR;
                        break;

                    // Also ends as ERROR, even though a module was found, so the wizard does not
                    // advance.
                    case TEST_COMM_EXP_BT_STATEMACHINE.BLE_NOT_SUPPORTED_VESION_AND_TYPE:
                        MessageBox.Show("Expansion module found, no setup needed or not possible with this tool",
                                        "Expansion module found",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);

                        state_machine = TEST_COMM_EXP_BT_STATEMACHINE.ERROR;
                        break;

                    // "\r" is the line break in this message text.
                    case TEST_COMM_EXP_BT_STATEMACHINE.BLE_IN_BOOTMODE:
                        MessageBox.Show("Module in bootmode\rPlease contact your supplier",
                                        textWizard.Error,
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);

                        // Both the BT and BLE AT-mode flags are cleared before the run ends.
                        m_CmdSumExpBt.AtModeEnabled = false;
                        m_CsBle.AtModeEnabled = false;

                        state_machine = TEST_COMM_EXP_BT_STATEMACHINE.ERROR;
                        break;

                    case TEST_COMM_EXP_BT_STATEMACHINE.ERROR:
                        // NOT USED
                        // direct to exit
                        bgwTestCommExp.CancelAsync();
                        break;

                    case TEST_COMM_EXP_BT_STATEMACHINE.DONE:
                        // stop background task
                        // workbutton is online
                        // background application is running - Status on
                        // back to start the application
                        break;

                    // Any state without its own case cancels the worker, which ends the loop.
                    default:
                        // direct to exit
                        bgwTestCommExp.CancelAsync();
                        break;
                }
            }

            // Anything but DONE (an error, a timeout or a cancel) is a cancelled run, so the
            // completed handler keeps the wizard on this page.
            e.Cancel = (state_machine != TEST_COMM_EXP_BT_STATEMACHINE.DONE);
        }

        /// <summary>
        /// Receives the values the probe reports: 10, 20, 40, 60, 80, 90 and 100.
        /// </summary>
        private void bgwTestCommExp_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            pbTestCommExp.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// The wizard moves to the next page only if the run was not cancelled. Timeouts, "not
        /// found" and the ERROR end state all end the run as cancelled and so stay on this page.
        /// </summary>
        private void bgwTestCommExp_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (!e.Cancelled)
            {
                // Next is enabled before NavigateNext is called, so the wizard can leave the page.
                wizPagTestCommExp.NextButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
                wizSettings57x.NavigateNext();
            }
        }
        #endregion

        #region BLE_Settings

        /// <summary>
        /// Fills the BLE page from m_CsBle's current firmware version, module name, prefix and
        /// suffix texts. The version label is prefixed with textWizard.Lid57xFirmwareVersion.
        /// </summary>
        private void updatewizPagExpBlePreSuf()
        {
            lblExpBleVersion.Text = textWizard.Lid57xFirmwareVersion + m_CsBle.FirmwareVersion;
            tbExpBleDevName.Text = m_CsBle.BtNameModule;
            tbExpBleHidPrefix.Text = m_CsBle.StrBlePrefixSettAscii;
            tbExpBleHidSuffix.Text = m_CsBle.StrBleSuffixSettAscii;

            /* example string, no '\r' shown, otherwise is unclear if '\r' in string or \r from string width*/
            lblExpBleExampleStringShow.Text = m_CsBle.strExamplePreSufCode;
        }

        /// <summary>
        /// Converts the BLE prefix through m_CsBle and starts bgwUpdateBleExp only on R_NO_ERROR
        /// while that worker is idle.
        /// </summary>
        private void tbExpBleHidPrefix_Leave(object sender, EventArgs e)
        {
            // Check for invalid characters
            Return.RESULT retResult = m_CsBle.BlePrefixSettAsciiToHid(this.tbExpBleHidPrefix.Text.ToString());

            if (retResult == Return.RESULT.R_NO_ERROR)
            {
                // check for background tasks
                if (bgwUpdateBleExp.IsBusy != true)
                {
                    // run all background tasks here
                    bgwUpdateBleExp.RunWorkerAsync();
                }
            }
        }

        /// <summary>
        /// Unlike the prefix, the conversion result is not checked, so bgwUpdateBleExp starts
        /// whenever it is idle.
        /// </summary>
        private void tbExpBleHidSuffix_Leave(object sender, EventArgs e)
        {
            // Check for invalid characters
            m_CsBle.BleSuffixSettAsciiToHid(this.tbExpBleHidSuffix.Text.ToString());
            // suffix could be empty (without "\r"), so dont check for wrong chars

            if (bgwUpdateBleExp.IsBusy != true)
            {
                // run all background tasks here
                bgwUpdateBleExp.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Appends backslash-n to the BLE prefix while it is shorter than 5 characters, then
        /// converts and sends it through the Leave handler.
        /// </summary>
        private void butExpBleHidPrefixEnter_Click(object sender, EventArgs e)
        {
            if (this.tbExpBleHidPrefix.Text.Length < 5)
            {
                this.tbExpBleHidPrefix.AppendText("\\n");
                tbExpBleHidPrefix_Leave(this, null);
            }
        }

        /// <summary>
        /// Appends backslash-t to the BLE prefix under the same length rule.
        /// </summary>
        private void butExpBleHidPrefixTab_Click(object sender, EventArgs e)
        {
            if (this.tbExpBleHidPrefix.Text.Length < 5)
            {
                this.tbExpBleHidPrefix.AppendText("\\t");
                tbExpBleHidPrefix_Leave(this, null);
            }
        }

        /// <summary>
        /// Appends backslash-n to the BLE suffix, then sends it through the suffix Leave handler,
        /// which does not check the conversion result.
        /// </summary>
        private void butExpBleHidSuffixEnter_Click(object sender, EventArgs e)
        {
            if (this.tbExpBleHidSuffix.Text.Length < 5)
            {
                this.tbExpBleHidSuffix.AppendText("\\n");
                tbExpBleHidSuffix_Leave(this, null);
            }
        }

        /// <summary>
        /// Appends backslash-t to the BLE suffix under the same length rule.
        /// </summary>
        private void butExpBleHidSuffixTab_Click(object sender, EventArgs e)
        {
            if (this.tbExpBleHidSuffix.Text.Length < 5)
            {
                this.tbExpBleHidSuffix.AppendText("\\t");
                tbExpBleHidSuffix_Leave(this, null);
            }
        }

        /// <summary>
        /// Stores the name in m_CsBle and sends it only when it has 15 characters or fewer and the
        /// BLE worker is idle. For example, a 16-character name, or any name typed during a running
        /// update, is neither stored nor sent.
        /// </summary>
        private void tbExpBleDevName_Leave(object sender, EventArgs e)
        {
            // check for max 15 characters
            if ((tbExpBleDevName.Text.Length <= 15) && (!bgwUpdateBleExp.IsBusy))
            {
                // ASCII only allowed
                m_CsBle.BtNameModuleNewName(tbExpBleDevName.Text);
                // run all background tasks here
                bgwUpdateBleExp.RunWorkerAsync();
            }
        }
        #endregion
    }
}
