/*
 * Drives the settings wizard's pages for the handheld: on load it fills every label and page title
 * from textWizard. On the test page a background worker walks TEST_COMM_STATEMACHINE, sending each
 * request over m_usbCdc and parsing the shared buffer m_receivedData with m_CS211's result
 * methods. The update methods copy the values m_CS211 holds into the controls while those controls
 * are disabled, so no handler sends anything. Each user change writes one field into m_CS211 and
 * calls SendSettingsC, which starts bgwUpdateSetting when m_CS211 reports a new setting. m_Error,
 * set on a quit, makes the worker's completion end the program.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using Return;

namespace HandheldSettings
{
    public partial class frmAsciiSettings : Office2007Form
    {
        #region Form
        /// <summary>
        /// Takes the texts TextWizard57x holds for the pages and their controls, in the language
        /// set in the constructor.
        /// </summary>
        private void frmAsciiBootloader_Load(object sender, EventArgs e)
        {
            lblWelcomeTop.Text = textWizard.lblWelcomeTop;
            lblWelcomeMid.Text = textWizard.lblWelcomeMid;
            lblWelcomeContinue.Text = textWizard.lblWelcomeContinue;

            // Each page gets its title and description through SetPageText, so a new wizard page
            // needs its own pair of textWizard texts added here.
            SetPageText(wizPagCommunication, textWizard.wizPagCommunicationPageT, textWizard.wizPagCommunicationDesc);
            SetPageText(wizPagTestCommunication, textWizard.wizPagTestCommunicationPageT, textWizard.wizPagTestCommunicationDesc);
            SetPageText(wizPagSelecReadList, textWizard.wizPagSelecReadListPageT, textWizard.wizPagSelecReadListDesc);
            SetPageText(wizPagSelectGeneralSettings, textWizard.wizPagSelectGeneralSettingsPageT, textWizard.wizPagSelectGeneralSettingsDesc);
            SetPageText(wizPagSelecSave, textWizard.wizPagSelecSaveT, textWizard.wizPagSelecSaveDesc);
            SetPageText(wizPagSelecCommSett, textWizard.wizPagSelecCommSettT, textWizard.wizPagSelecCommSettDesc);
            SetPageText(wizPagTestCommExp, textWizard.wizPagTestCommExpT, textWizard.wizPagTestCommExpDesc);
            SetPageText(wizPagSelectExpOptions, textWizard.wizPagSelectExpOptionsT, textWizard.wizPagSelectExpOptionsDesc);

            cbReadlistPsk1.Text = textWizard.cbReadlistPsk1;
            cbReadListPsk2.Text = textWizard.cbReadlistPsk2;
            cbReadlistTrovanUnique.Text = textWizard.cbReadlistTrovanUnique;
            cbReadlistTrovanFlex.Text = textWizard.cbReadlistTrovanFlex;
            cbReadlistFecava.Text = textWizard.cbReadlistFecava;
            cbReadlistAvidEnc.Text = textWizard.cbReadlistAvidEnc;
            cbReadlistAsk64b.Text = textWizard.cbReadlistAsk64b;
            cbReadlistIsoFdxb.Text = textWizard.cbReadlistIsoFdxb;
            cbReadlistHdxRO.Text = textWizard.cbReadlistHdxRO;
            cbReadlistHdxRW.Text = textWizard.cbReadlistHdxRW;
            // The list is cleared first so that a repeated load does not add the items twice. The
            // item order is the ISO display mode: updateReadlistPage selects item
            // ConfigIsoDisplayMode and the change handler stores SelectedIndex back, so mode 0
            // shows itmCmbxIsoDec, 1 itmCmbxIsoCountry and 2 itmCmbxIsoHexadecimal.
            cmbxReadlistIsoApp.Items.Clear();
            cmbxReadlistIsoApp.Items.AddRange(new object[] { textWizard.itmCmbxIsoDec, textWizard.itmCmbxIsoCountry, textWizard.itmCmbxIsoHexadecimal });

            cbSettGenUseBuzzer.Text = textWizard.cbSettGenUseBuzzer;
            cbSettGenShowLastCode.Text = textWizard.cbSettGenShowLastCode;
            cbSettGenReadOnlyNewId.Text = textWizard.cbSettGenReadOnlyNewId;
            cbSettGenFlashLcdAfterRead.Text = textWizard.cbSettGenFlashLcdAfterRead;
            cbSettGenLockList.Text = textWizard.cbSettGenLockList;
            cbSettGenUseLcdBacklight.Text = textWizard.cbSettGenUseLcdBacklight;
            cbSettGenDeleteLastCode.Text = textWizard.cbSettGenDeleteLastCode;

            cbSettSaveCodes.Text = textWizard.cbSettSaveCodes;
            cbSettSaveDateTime.Text = textWizard.cbSettSaveDateTime;
            lblSettSaveMemorySize.Text = textWizard.lblSettSaveMemorySize;
            lblSettSaveMemoryState.Text = textWizard.lblSettSaveMemoryState;
            lblSettSaveSavedCodes.Text = textWizard.lblSettSaveSavedCodes;

            cbSettCommSendChecksum.Text = textWizard.cbSettCommSendChecksum;
            cbSettCommSendIdComm.Text = textWizard.cbSettCommSendIdComm;
            cbSettCommSendIdHidUsb.Text = textWizard.cbSettCommSendIdHidUsb;
            cbSettCommExp.Text = textWizard.cbSettCommExp;
            cbSettCommSendTagtype.Text = textWizard.cbSettCommSendTagtype;
            lblSettCommHidUsbPrefix.Text = textWizard.lblSettCommHidUsbPrefix;
            lblSettCommHidUsbSuffix.Text = textWizard.lblSettCommHidUsbSuffix;

            lblTestCommExp.Text = textWizard.lblTestCommExp;
            cbSettExpUseIt.Text = textWizard.cbSettExpUseIt;
            lblSettExpInfoExpModule.Text = textWizard.lblSettExpInfoExpModule;
            cbSettExpEasySetup.Text = textWizard.cbSettExpEasySetup;

            // The Enter and Tab buttons send their box's text themselves, "because focus may
            // never leave the box": a click that took the focus would send the text (on Leave)
            // before the button adds its key, and the button's own send would find the worker busy.
            MethodInfo setStyle = typeof(Control).GetMethod("SetStyle", BindingFlags.NonPublic | BindingFlags.Instance);
            // SetStyle is protected on Control, hence the reflection lookup above. Clearing
            // Selectable keeps a click on these buttons from taking the focus out of the text box.
            // Another button that must leave the focus in its box has to be added to this array.
            foreach (Button button in new Button[] { btSettCommUsbPrEnter, btSettCommUsbPrTab, btSettCommUsbSfEnter, btSettCommUsbSfTab,
                butExpBleHidPrefixEnter, butExpBleHidPrefixTab, butExpBleHidSuffixEnter, butExpBleHidSuffixTab })
            {
                setStyle.Invoke(button, new object[] { ControlStyles.Selectable, false });
            }
        }

        private static void SetPageText(WizardPage page, string title, string description)
        {
            page.PageTitle = title;
            page.PageDescription = description;
        }

        /// <summary>
        /// Stops the workers and the USB monitoring, and closes the handheld's port.
        /// </summary>
        private void frmAsciiBootloader_FormClosing(object sender, FormClosingEventArgs e)
        {
            // CancelAsync only sets CancellationPending, and each worker stops at its next loop
            // check. A worker still running after m_usbCdc.Close() finds the port closed, and
            // SendData then writes nothing, since it checks for an open port first.
            bgwTestCommuncation.CancelAsync();
            bgwUpdateSetting.CancelAsync();
            bgwTestCommExp.CancelAsync();
            bgwUpdateSettingExp.CancelAsync();
            bgwUpdatePrefSuffix.CancelAsync();
            bgwUpdateBleExp.CancelAsync();
            m_usbCdc.Close();
        }

        private void wizBootloader_CancelButtonClick(object sender, CancelEventArgs e)
        {
            // Yes closes the form, which runs FormClosing and so stops the workers and the port;
            // No sets e.Cancel, so the wizard stays where it is.
            if (MessageBox.Show(textWizard.QuitWizardQuistion, textWizard.Question, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                this.Close();
            }
            else
            {
                e.Cancel = true;
            }
        }

        private void wizBootloader_FinishButtonClick(object sender, CancelEventArgs e)
        {
            // Closing goes through FormClosing, so Finish releases the workers and the port the
            // same way Cancel does.
            this.Close();
        }

        private void label2_Click(object sender, EventArgs e)
        {
        }

        private void lblExpBlueSecuEnaDis_Click(object sender, EventArgs e)
        {
        }

        private void wizPagDifferentFirmware_Click(object sender, EventArgs e)
        {
        }

        private void openBootloaderFileDialog_FileOk(object sender, CancelEventArgs e)
        {
        }
        #endregion

        #region Test_Communication    // bgwTestCommuncation
        /// <summary>
        /// Reads everything the settings pages show; Next stays off until the test has passed.
        /// </summary>
        private void wizPagTestCommunication_AfterPageDisplayed(object sender, WizardPageChangeEventArgs e)
        {
            // Next is turned off before the worker starts, so the page cannot be left until
            // RunWorkerCompleted turns it back on after a passed test; the bar restarts at 0.
            wizPagTestCommunication.NextButtonEnabled = eWizardButtonState.False;
            pbTestingCommunication.Value = 0;
            // RunWorkerAsync throws while the worker is busy, hence the IsBusy check; with no
            // device connected nothing starts here and Next stays off.
            if (m_deviceConnected && !bgwTestCommuncation.IsBusy)
            {
                bgwTestCommuncation.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Polling state machine: each SEND state clears the receive buffer and sends one request,
        /// each WAIT state parses what has arrived until its reply is read or 1000 ms pass. A
        /// timeout asks to retry (from the first request) or to quit. An unsupported codesum
        /// version ends the program.
        /// </summary>
        private void bgwTestCommuncation_DoWork(object sender, DoWorkEventArgs e)
        {
            TEST_COMM_STATEMACHINE state_machine = TEST_COMM_STATEMACHINE.TEST_AND_OPEN_COMPORT;
            Stopwatch CTestRequest = new Stopwatch(); // to calculate and check the time of sending request data
            int skip = 0;   // characters that lead the buffer but start no reply

            // Each pass runs one state. A WAIT state that is still waiting returns itself, so the
            // loop runs it again at once, with no pause, until the reply is parsed, the 1000 ms
            // run out or the worker is cancelled.
            while ((!bgwTestCommuncation.CancellationPending) &&
                (state_machine != TEST_COMM_STATEMACHINE.ERROR) &&
                (state_machine != TEST_COMM_STATEMACHINE.DONE))
            {
                switch (state_machine)
                {
                    case TEST_COMM_STATEMACHINE.TEST_AND_OPEN_COMPORT:
                        // Progress 0 also clears the bar on a retry, before the requests are sent
                        // again from the version request.
                        bgwTestCommuncation.ReportProgress(0);
                        state_machine = TEST_COMM_STATEMACHINE.SEND_VERSION;
                        break;

                    case TEST_COMM_STATEMACHINE.SEND_VERSION:
                        // A SEND state cannot fail here: SendData writes nothing when the port is
                        // not open, and the following WAIT state then runs into its timeout.
                        SendTestRequest(m_CS211.CmdGetVersion, CTestRequest, ref skip);
                        state_machine = TEST_COMM_STATEMACHINE.WAIT_VERSION;
                        break;

                    case TEST_COMM_STATEMACHINE.WAIT_VERSION:
                        // The last argument is the progress reported once this reply is read. The
                        // values rise 10, 20, 35, 50, 65, 80, 90 and 100 through the eight
                        // replies, so the bar is full only once the suffix has arrived.
                        state_machine = WaitTestReply(m_CS211.CmdGetVersionResult, textWizard.TimeoutReceiveVersionString,
                            CTestRequest, ref skip, state_machine, TEST_COMM_STATEMACHINE.SEND_CODESUM_VERSION, 10);
                        break;

                    case TEST_COMM_STATEMACHINE.SEND_CODESUM_VERSION:
                        SendTestRequest(m_CS211.CmdGetCodeSumVersion, CTestRequest, ref skip);
                        state_machine = TEST_COMM_STATEMACHINE.WAIT_CODESUM_VERSION;
                        break;

                    case TEST_COMM_STATEMACHINE.WAIT_CODESUM_VERSION:
                        // The version check runs only when WaitTestReply has just moved on to
                        // SEND_CONFIG_C, right after the codesum reply was parsed; while waiting
                        // or after a timeout the state is something else and the check is skipped.
                        state_machine = WaitTestReply(m_CS211.CmdGetCodeSumVersionResult, textWizard.TimeoutReceiveCodeSumString,
                            CTestRequest, ref skip, state_machine, TEST_COMM_STATEMACHINE.SEND_CONFIG_C, 20);
                        // The settings are laid out as the codesum version says; an unknown one ends here.
                        if (state_machine == TEST_COMM_STATEMACHINE.SEND_CONFIG_C && !m_CS211.CodeSumVersionSupported)
                        {
                            MessageBox.Show(textWizard.Lid57xCodeSumUnsupported + m_CS211.StrCodeSumVersion,
                                textWizard.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            // m_Error makes RunWorkerCompleted end the whole program instead of
                            // leaving the wizard on this page.
                            m_Error = true;
                            state_machine = TEST_COMM_STATEMACHINE.ERROR;
                        }
                        break;

                    case TEST_COMM_STATEMACHINE.SEND_CONFIG_C:
                        SendTestRequest(m_CS211.CmdGetSettingsC, CTestRequest, ref skip);
                        state_machine = TEST_COMM_STATEMACHINE.WAIT_CONFIG_C;
                        break;

                    case TEST_COMM_STATEMACHINE.WAIT_CONFIG_C:
                        state_machine = WaitTestReply(m_CS211.CmdGetSettingsCResult, textWizard.TimeoutReceiveConfigString,
                            CTestRequest, ref skip, state_machine, TEST_COMM_STATEMACHINE.SEND_READLIST, 35);
                        break;

                    case TEST_COMM_STATEMACHINE.SEND_READLIST:
                        SendTestRequest(m_CS211.CmdGetReadlist, CTestRequest, ref skip);
                        state_machine = TEST_COMM_STATEMACHINE.WAIT_READLIST;
                        break;

                    case TEST_COMM_STATEMACHINE.WAIT_READLIST:
                        state_machine = WaitTestReply(m_CS211.CmdGetReadlistResult, textWizard.TimeoutReadlistString,
                            CTestRequest, ref skip, state_machine, TEST_COMM_STATEMACHINE.SEND_FACTORY, 50);
                        break;

                    case TEST_COMM_STATEMACHINE.SEND_FACTORY:
                        SendTestRequest(m_CS211.CmdGetFactory, CTestRequest, ref skip);
                        state_machine = TEST_COMM_STATEMACHINE.WAIT_FACTORY;
                        break;

                    case TEST_COMM_STATEMACHINE.WAIT_FACTORY:
                        state_machine = WaitTestReply(m_CS211.CmdGetFactoryResult, textWizard.TimeoutFactoryString,
                            CTestRequest, ref skip, state_machine, TEST_COMM_STATEMACHINE.SEND_EXPANSION, 65);
                        break;

                    case TEST_COMM_STATEMACHINE.SEND_EXPANSION:
                        SendTestRequest(m_CS211.CmdGetSettingsJ, CTestRequest, ref skip);
                        state_machine = TEST_COMM_STATEMACHINE.WAIT_EXPANSION;
                        break;

                    case TEST_COMM_STATEMACHINE.WAIT_EXPANSION:
                        state_machine = WaitTestReply(m_CS211.CmdGetSettingsJResult, textWizard.TimeoutExpansionString,
                            CTestRequest, ref skip, state_machine, TEST_COMM_STATEMACHINE.SEND_PREFIX, 80);
                        break;

                    case TEST_COMM_STATEMACHINE.SEND_PREFIX:
                        SendTestRequest(m_CS211.CmdGetUsbPrefix, CTestRequest, ref skip);
                        state_machine = TEST_COMM_STATEMACHINE.WAIT_PREFIX;
                        break;

                    case TEST_COMM_STATEMACHINE.WAIT_PREFIX:
                        state_machine = WaitTestReply(m_CS211.CmdGetUsbPrefixResult, textWizard.TimeoutReceivePrefixString,
                            CTestRequest, ref skip, state_machine, TEST_COMM_STATEMACHINE.SEND_SUFFIX, 90);
                        break;

                    case TEST_COMM_STATEMACHINE.SEND_SUFFIX:
                        SendTestRequest(m_CS211.CmdGetUsbSuffix, CTestRequest, ref skip);
                        state_machine = TEST_COMM_STATEMACHINE.WAIT_SUFFIX;
                        break;

                    case TEST_COMM_STATEMACHINE.WAIT_SUFFIX:
                        state_machine = WaitTestReply(m_CS211.CmdGetUsbSuffixResult, textWizard.TimeoutReceiveSuffixString,
                            CTestRequest, ref skip, state_machine, TEST_COMM_STATEMACHINE.DONE, 100);
                        break;

                    default:
                        // Every state but ERROR and DONE has a case, and those two end the loop
                        // first. Any other state would stop the test in ERROR without m_Error, so
                        // the wizard would stay on the page.
                        state_machine = TEST_COMM_STATEMACHINE.ERROR;
                        break;
                }
            }

            // Ending in ERROR keeps the wizard on this page.
            if (state_machine == TEST_COMM_STATEMACHINE.ERROR)
            {
                // CancelAsync sets CancellationPending, which RunWorkerCompleted reads to keep
                // Next off when m_Error is not set; it stays set until the worker is started
                // again.
                bgwTestCommuncation.CancelAsync();
            }
        }

        private void SendTestRequest(string strCmd, Stopwatch CTestRequest, ref int skip)
        {
            // skip and the buffer are reset before the request goes out. Nothing left from the
            // previous reply is then parsed as this one, and bytes of the new reply that come back
            // at once are not wiped afterwards.
            skip = 0;
            m_receivedData = "";
            m_usbCdc.SendData(strCmd);
            CTestRequest.Reset();
            CTestRequest.Start();
        }

        /// <summary>
        /// One WAIT step: the next state once the reply is read, the same state while waiting,
        /// the first state for a retry after a timeout, ERROR when the user quits.
        /// </summary>
        private TEST_COMM_STATEMACHINE WaitTestReply(Func<string, RESULT> parse, string timeoutText, Stopwatch CTestRequest,
            ref int skip, TEST_COMM_STATEMACHINE waiting, TEST_COMM_STATEMACHINE next, int progress)
        {
            // The buffer is read once into a local, so the length check and Substring below see
            // the same string even if m_receivedData is replaced meanwhile; null counts as nothing
            // received.
            string received = m_receivedData ?? "";
            // Only the part after skip is parsed. Once skip reaches the buffer's length the parser
            // gets an empty string, since Substring would fail past the end.
            RESULT result = parse(skip < received.Length ? received.Substring(skip) : "");
            if (result == RESULT.R_NO_ERROR)
            {
                bgwTestCommuncation.ReportProgress(progress);
                return next;
            }
            // This result means the buffer starts with a character no reply begins with: skip
            // grows by one, and the next pass parses one character further on. With two stray
            // characters before the reply, two passes raise skip to 2 and the third parses from
            // the reply's first character. The timeout is not checked on such a pass.
            if (result == RESULT.R_NO_FIRST_NONE_OS_VERSION_BOOT)
            {
                skip++;
            }
            else if (CTestRequest.ElapsedMilliseconds > 1000)
            {
                // The watch is stopped so the time the message box stays open does not count;
                // SendTestRequest resets it on the next request.
                CTestRequest.Stop();
                if (MessageBox.Show(timeoutText + "\n" + textWizard.UsbDriverCheck, textWizard.Error,
                    MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Retry)
                {
                    // A retry restarts at the first state, so every reply already read is asked
                    // for again.
                    return TEST_COMM_STATEMACHINE.TEST_AND_OPEN_COMPORT;
                }
                // Quitting sets m_Error, which ends the program when the worker completes.
                m_Error = true;
                return TEST_COMM_STATEMACHINE.ERROR;
            }
            return waiting;
        }

        private void bgwTestCommuncation_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // ReportProgress raises this on the UI thread, where the bar may be set.
            pbTestingCommunication.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// A passed test moves on to the read-list page; a quit ends the program.
        /// </summary>
        private void bgwTestCommuncation_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // In the test worker, m_Error is set only by a quit or by an unsupported codesum
            // version, and both end the program here.
            if (m_Error)
            {
                Application.Exit();
            }
            else if (!bgwTestCommuncation.CancellationPending)
            {
                // Without a pending cancel the loop ended in DONE, since every ERROR path cancels;
                // Next is turned on and the wizard moves to the next page itself.
                wizPagTestCommunication.NextButtonEnabled = eWizardButtonState.True;
                wizSettings57x.NavigateNext();
            }
        }
        #endregion

        #region Settings_Pages
        /// <summary>
        /// Shows a setting without sending it: handlers act only while their control is enabled.
        /// </summary>
        private static void ShowSetting(CheckBox checkBox, bool value, bool allowed)
        {
            // The order matters. Disabling first makes the CheckedChanged handler skip this
            // change, so showing the handheld's value sends nothing back; allowed then decides
            // whether the user may change it. Setting Checked while enabled would store the same
            // value and call SendSettingsC.
            checkBox.Enabled = false;
            checkBox.Checked = value;
            checkBox.Enabled = allowed;
        }

        private static void ShowSetting(NumericUpDown number, decimal value, bool allowed)
        {
            number.Enabled = false;
            // NumericUpDown.Value throws outside Minimum..Maximum, so the handheld's value is
            // clamped for display only. A value above Maximum shows as Maximum, while m_CS211
            // keeps its own value, because the handler does not act while the control is disabled.
            number.Value = Math.Max(number.Minimum, Math.Min(number.Maximum, value));
            number.Enabled = allowed;
        }

        /// <summary>
        /// Sends the config when a setting differs from the handheld's.
        /// </summary>
        private void SendSettingsC()
        {
            // While a send is running this does nothing; the calling handler has already set the
            // changed value on m_CS211.
            if ((bgwUpdateSetting.IsBusy != true) && (m_CS211.ConfigcNewSett))
            {
                bgwUpdateSetting.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Types the firmware does not read stay greyed out. At least one type must be read: the
        /// warning shows and Next stays off until one is ticked.
        /// </summary>
        private void updateReadlistPage()
        {
            lbReadlistReaderVersion.Text = textWizard.lblReadlistReaderVersion + m_CS211.FirmwareVersion;
            // Each type shows the handheld's setting and can be changed only if ReadlistSupported
            // reports it; an unsupported type still shows its stored tick.
            ShowSetting(cbReadlistIsoFdxb, m_CS211.BoolConfigReadIsoFdxb, m_CS211.ReadlistSupported(CmdSum.RL_ISO_FDXB));
            ShowSetting(cbReadlistHdxRO, m_CS211.BoolConfigReadHdxRO, m_CS211.ReadlistSupported(CmdSum.RL_HDX_RO));
            ShowSetting(cbReadlistHdxRW, m_CS211.BoolConfigReadHdxRW, m_CS211.ReadlistSupported(CmdSum.RL_HDX_RW));
            ShowSetting(cbReadlistAsk64b, m_CS211.BoolConfigReadAsk64b, m_CS211.ReadlistSupported(CmdSum.RL_ASK64B));
            ShowSetting(cbReadlistPsk1, m_CS211.BoolConfigReadPsk1, m_CS211.ReadlistSupported(CmdSum.RL_PSK1));
            ShowSetting(cbReadListPsk2, m_CS211.BoolConfigReadPsk2, m_CS211.ReadlistSupported(CmdSum.RL_PSK2));
            ShowSetting(cbReadlistAvidEnc, m_CS211.BoolConfigReadAvidEnc, m_CS211.ReadlistSupported(CmdSum.RL_AVID_ENC));
            ShowSetting(cbReadlistFecava, m_CS211.BoolConfigReadFecava, m_CS211.ReadlistSupported(CmdSum.RL_FECAVA));
            ShowSetting(cbReadlistTrovanUnique, m_CS211.BoolConfigReadTrovanUnique, m_CS211.ReadlistSupported(CmdSum.RL_TROVAN_UNIQUE));
            ShowSetting(cbReadlistTrovanFlex, m_CS211.BoolConfigReadTrovanFlex, m_CS211.ReadlistSupported(CmdSum.RL_TROVAN_FLEX));

            // The box is disabled while its index is set, so SelectedIndexChanged sends nothing; a
            // mode of 3 or more leaves the selection as it was.
            cmbxReadlistIsoApp.Enabled = false;
            if (m_CS211.ConfigIsoDisplayMode < cmbxReadlistIsoApp.Items.Count)
            {
                cmbxReadlistIsoApp.SelectedIndex = m_CS211.ConfigIsoDisplayMode;
            }
            // The display mode can be chosen only when ReadlistSupported reports RL_ISO_FDXB or
            // RL_HDX_RO.
            cmbxReadlistIsoApp.Enabled = m_CS211.ReadlistSupported(CmdSum.RL_ISO_FDXB) || m_CS211.ReadlistSupported(CmdSum.RL_HDX_RO);

            // readsAny is taken from the boxes just filled, that is from the handheld's own
            // values: with all ten unticked the warning shows and Next is off.
            bool readsAny = cbReadlistIsoFdxb.Checked || cbReadlistHdxRO.Checked || cbReadlistHdxRW.Checked || cbReadlistAsk64b.Checked ||
                cbReadlistPsk1.Checked || cbReadListPsk2.Checked || cbReadlistAvidEnc.Checked || cbReadlistFecava.Checked ||
                cbReadlistTrovanUnique.Checked || cbReadlistTrovanFlex.Checked;
            lblReadlistWarning.Visible = !readsAny;
            wizPagSelecReadList.NextButtonEnabled = readsAny ? eWizardButtonState.True : eWizardButtonState.False;
        }

        /// <summary>
        /// Vibration needs the motor the factory options report; the custom-name options apply
        /// only with custom names on.
        /// </summary>
        private void updateGeneralSettingsPage()
        {
            ShowSetting(cbSettGenUseBuzzer, m_CS211.BoolConfigUseBuzzer, true);
            ShowSetting(cbSettGenUseLcdBacklight, m_CS211.BoolConfigUseBacklight, true);
            ShowSetting(cbSettGenShowLastCode, m_CS211.BoolConfigShowLastCode, true);
            ShowSetting(cbSettGenReadOnlyNewId, m_CS211.BoolConfigReadOnlyNewId, true);
            ShowSetting(cbSettGenFlashLcdAfterRead, m_CS211.BoolConfigFlashLcdAfterRead, true);
            ShowSetting(cbSettGenLockList, m_CS211.BoolConfigLockList, true);
            ShowSetting(cbSettGenDeleteLastCode, m_CS211.BoolConfigDeleteLastCode, true);
            // Vibration after a read can be changed only when BoolConfigFacVibration is set;
            // otherwise the stored value is shown greyed out.
            ShowSetting(cbSettGenVibAfterRead, m_CS211.BoolConfigVibAfterRead, m_CS211.BoolConfigFacVibration);
            ShowSetting(cbSettGenUseCustomNames, m_CS211.BoolConfigUseCustomNames, true);
            // The custom-name options are open only while custom names are on, and vibration for
            // them also needs BoolConfigFacVibration; cbSettGenUseCustomNames_CheckedChanged keeps
            // the same rules when the user changes it.
            ShowSetting(cbSettGenSendCustomNames, m_CS211.BoolConfigSendCustomNames, m_CS211.BoolConfigUseCustomNames);
            ShowSetting(cbSettGenUseBuzzerCustomNames, m_CS211.BoolConfigBuzzerCustomNames, m_CS211.BoolConfigUseCustomNames);
            ShowSetting(cbSettGenUseVibCustomNames, m_CS211.BoolConfigVibCustomNames, m_CS211.BoolConfigUseCustomNames && m_CS211.BoolConfigFacVibration);
            // The handheld keeps tenths of a minute and the box shows minutes: 25 divided by 10m
            // is 2.5. Dividing by a decimal keeps the fraction, where integer division would show
            // 2.
            ShowSetting(numSettGenShutDownTime, m_CS211.ConfigShutdTime / 10m, true);
            wizPagSelectGeneralSettings.NextButtonEnabled = eWizardButtonState.True;
        }

        /// <summary>
        /// Also shows the memory: its size, how many codes fit (with or without date/time), how
        /// full it is, and a warning when it is full.
        /// </summary>
        private void UpdateSaveSettings()
        {
            ShowSetting(cbSettSaveCodes, m_CS211.BoolConfigSaveCodes, true);
            // Date and time can be saved only together with the codes, as
            // cbSettSaveCodes_CheckedChanged also enforces.
            ShowSetting(cbSettSaveDateTime, m_CS211.BoolConfigSaveDateTime, m_CS211.BoolConfigSaveCodes);

            string capacity;
            // The memory size picks the capacity text: 256 and 1024 have their own, and every
            // other size, 512 among them, uses the 512 texts. Each comes as a with-date/time and a
            // without-date/time variant.
            switch (m_CS211.ConfigFacMemorySize)
            {
                case 256:
                    capacity = m_CS211.BoolConfigSaveDateTime ? textWizard.lblSettSaveMemInd256DateTime : textWizard.lblSettSaveMemInd256NoDateTime;
                    break;
                case 1024:
                    capacity = m_CS211.BoolConfigSaveDateTime ? textWizard.lblSettSaveMemInd1024DateTime : textWizard.lblSettSaveMemInd1024NoDateTime;
                    break;
                default:
                    capacity = m_CS211.BoolConfigSaveDateTime ? textWizard.lblSettSaveMemInd512DateTime : textWizard.lblSettSaveMemInd512NoDateTime;
                    break;
            }
            // The capacity text is both shown and used as a number, so these textWizard texts must
            // hold plain integers; int.Parse throws otherwise.
            int codes = int.Parse(capacity);
            lblSaveSettMemInd.Text = (m_CS211.BoolConfigSaveDateTime ? textWizard.lblSettSaveMemIndDateTime : textWizard.lblSettSaveMemIndNoDateTime) + capacity;
            lblSettSaveMemorySizeValue.Text = m_CS211.ConfigFacMemorySize + " kbit";
            lblSettSaveSavedCodesValue.Text = m_CS211.ConfigSavedCodes.ToString();
            // The percentage is an integer, multiplied before dividing so that small counts are
            // not lost first. 250 codes of 1000 give 25 %, 5 of 512 give 0 %, and 1200 of 1000 are
            // capped at 100 %.
            lblSettSaveMemoryStateValue.Text = Math.Min(100, 100 * m_CS211.ConfigSavedCodes / codes) + " % used";
            // The warning shows once the saved codes reach the capacity, e.g. 1000 of 1000.
            lblSaveSettWarning.Visible = m_CS211.ConfigSavedCodes >= codes;
        }

        /// <summary>
        /// HID needs the factory option; the expansion choices need a module. Re-enables the
        /// wizard that an expansion change disabled.
        /// </summary>
        private void updateCommSettingsPage()
        {
            // One box covers USB output over either channel; the two radio buttons then tell CDC
            // from HID.
            bool usb = m_CS211.BoolConfigSendCodeCDC || m_CS211.BoolConfigSendCodeHidUsb;
            ShowSetting(cbSettCommSendIdUsb, usb, true);
            rbSettCommSendIdComUsb.Checked = m_CS211.BoolConfigSendCodeCDC;
            rbSettCommSendIdHid.Checked = m_CS211.BoolConfigSendCodeHidUsb;
            rbSettCommSendIdComUsb.Enabled = usb;
            // HID can be chosen only when USB output is on and BoolConfigFacHidUsb is set.
            rbSettCommSendIdHid.Enabled = usb && m_CS211.BoolConfigFacHidUsb;
            ShowSetting(cbSettCommSendIdComm, m_CS211.BoolConfigSendCodeCDC, true);
            ShowSetting(cbSettCommSendIdHidUsb, m_CS211.BoolConfigSendCodeHidUsb, m_CS211.BoolConfigFacHidUsb);

            tbSettCommHidUsbPrefix.Text = m_CS211.StrUsbPrefixSettAscii;
            tbSettCommHidUsbSuffix.Text = m_CS211.StrUsbSuffixSettAscii;
            // Prefix and suffix apply to HID output only, so their labels, boxes and group follow
            // BoolConfigSendCodeHidUsb.
            bool hid = m_CS211.BoolConfigSendCodeHidUsb;
            lblSettCommHidUsbPrefix.Enabled = hid;
            lblSettCommHidUsbSuffix.Enabled = hid;
            tbSettCommHidUsbPrefix.Enabled = hid;
            tbSettCommHidUsbSuffix.Enabled = hid;
            gbSettCommUsbHidPreSuf.Enabled = hid;

            // The handheld stores "don't send" flags while the boxes ask whether to send, so the
            // values are inverted here, as cbSettCommSendChecksum_CheckedChanged inverts its flag
            // back.
            ShowSetting(cbSettCommSendTagtype, !m_CS211.BoolConfigDontSendTagType, true);
            ShowSetting(cbSettCommSendChecksum, !m_CS211.BoolConfigDontSendChecksum, true);

            // A ConfigExpClass of 0 disables the expansion group and its checkbox.
            bool expansion = m_CS211.ConfigExpClass != 0;
            gbSettCommSendCodeExp.Enabled = expansion;
            ShowSetting(cbSettCommExp, m_CS211.BoolConfigSendCodeExp, expansion);
            // The four connection radios are derived from BoolConfigExpUseIt plus three flags, and
            // with UseIt set exactly one is checked. KeepConnected picks the first; otherwise
            // AlwaysConnected with DisconAfterRead picks ConnectBootDisconSent, AlwaysConnected
            // alone picks AlwaysConnect, and neither picks SentAfterFound. With UseIt clear, none
            // is checked.
            rbSettCommExpKeepConnected.Checked = m_CS211.BoolConfigExpUseIt && m_CS211.BoolConfigExpKeepConnected;
            rbSettCommExpConnectBootDisconSent.Checked = m_CS211.BoolConfigExpUseIt && !m_CS211.BoolConfigExpKeepConnected &&
                m_CS211.BoolConfigExpAlwaysConnected && m_CS211.BoolConfigExpDisconAfterRead;
            rbSettCommExpAlwaysConnect.Checked = m_CS211.BoolConfigExpUseIt && !m_CS211.BoolConfigExpKeepConnected &&
                m_CS211.BoolConfigExpAlwaysConnected && !m_CS211.BoolConfigExpDisconAfterRead;
            rbSettCommExpSentAfterFound.Checked = m_CS211.BoolConfigExpUseIt && !m_CS211.BoolConfigExpKeepConnected &&
                !m_CS211.BoolConfigExpAlwaysConnected;

            ShowSetting(cbSettCommShutDownTime, m_CS211.BoolConfigShutdAfterComm, true);
            // The box shows five times the stored value, e.g. 3 shows as 15, and can be changed
            // only while shutdown after communication is on.
            ShowSetting(numSettCommShutDownTime, m_CS211.ConfigShutdTAfterComm * 5, m_CS211.BoolConfigShutdAfterComm);

            wizSettings57x.Enabled = true;
        }

        /// <summary>
        /// The page is filled once shown, so its buttons may be used.
        /// </summary>
        private void wizPagBootload_AfterPageDisplayed(object sender, WizardPageChangeEventArgs e)
        {
            wizPagSelecCommSett.NextButtonEnabled = eWizardButtonState.True;
            wizPagSelecCommSett.BackButtonEnabled = eWizardButtonState.True;
        }
        #endregion

        #region Wiz2_Readlist_Events
        private void cbReadlistIsoFdxb_CheckedChanged(object sender, EventArgs e)
        {
            // Every handler in this region follows one pattern. It acts only while its control is
            // enabled, so values shown by updateReadlistPage are not sent back; it then copies the
            // tick into m_CS211 and calls SendSettingsC.
            if (cbReadlistIsoFdxb.Enabled) { m_CS211.BoolConfigReadIsoFdxb = cbReadlistIsoFdxb.Checked; SendSettingsC(); }
        }

        private void cbReadlistHdxRO_CheckedChanged(object sender, EventArgs e)
        {
            if (cbReadlistHdxRO.Enabled) { m_CS211.BoolConfigReadHdxRO = cbReadlistHdxRO.Checked; SendSettingsC(); }
        }

        private void cbReadlistHdxRW_CheckedChanged(object sender, EventArgs e)
        {
            if (cbReadlistHdxRW.Enabled) { m_CS211.BoolConfigReadHdxRW = cbReadlistHdxRW.Checked; SendSettingsC(); }
        }

        private void cbReadlistAsk64b_CheckedChanged(object sender, EventArgs e)
        {
            if (cbReadlistAsk64b.Enabled) { m_CS211.BoolConfigReadAsk64b = cbReadlistAsk64b.Checked; SendSettingsC(); }
        }

        private void cbReadlistPsk1_CheckedChanged(object sender, EventArgs e)
        {
            if (cbReadlistPsk1.Enabled) { m_CS211.BoolConfigReadPsk1 = cbReadlistPsk1.Checked; SendSettingsC(); }
        }

        private void cbReadListPsk2_CheckedChanged(object sender, EventArgs e)
        {
            if (cbReadListPsk2.Enabled) { m_CS211.BoolConfigReadPsk2 = cbReadListPsk2.Checked; SendSettingsC(); }
        }

        private void cbReadlistAvidEnc_CheckedChanged(object sender, EventArgs e)
        {
            if (cbReadlistAvidEnc.Enabled) { m_CS211.BoolConfigReadAvidEnc = cbReadlistAvidEnc.Checked; SendSettingsC(); }
        }

        private void cbReadlistFecava_CheckedChanged(object sender, EventArgs e)
        {
            if (cbReadlistFecava.Enabled) { m_CS211.BoolConfigReadFecava = cbReadlistFecava.Checked; SendSettingsC(); }
        }

        private void cbReadlistTrovanUnique_CheckedChanged(object sender, EventArgs e)
        {
            if (cbReadlistTrovanUnique.Enabled) { m_CS211.BoolConfigReadTrovanUnique = cbReadlistTrovanUnique.Checked; SendSettingsC(); }
        }

        private void cbReadlistTrovanFlex_CheckedChanged(object sender, EventArgs e)
        {
            if (cbReadlistTrovanFlex.Enabled) { m_CS211.BoolConfigReadTrovanFlex = cbReadlistTrovanFlex.Checked; SendSettingsC(); }
        }

        private void cmbxReadlistIsoApp_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A SelectedIndex of -1 means nothing is selected and is not stored as a mode.
            if (cmbxReadlistIsoApp.Enabled && cmbxReadlistIsoApp.SelectedIndex >= 0)
            {
                // The index is stored as the mode, which is why the items' order in the Load
                // handler must stay as it is.
                m_CS211.ConfigIsoDisplayMode = cmbxReadlistIsoApp.SelectedIndex;
                SendSettingsC();
            }
        }
        #endregion

        #region Wiz2_General_Save_Events
        private void cbSettGenUseBuzzer_CheckedChanged(object sender, EventArgs e)
        {
            // Same pattern as the read-list handlers: only a change the user makes while the box
            // is enabled is stored and sent.
            if (cbSettGenUseBuzzer.Enabled) { m_CS211.BoolConfigUseBuzzer = cbSettGenUseBuzzer.Checked; SendSettingsC(); }
        }

        private void cbSettGenUseLcdBacklight_CheckedChanged(object sender, EventArgs e)
        {
            if (cbSettGenUseLcdBacklight.Enabled) { m_CS211.BoolConfigUseBacklight = cbSettGenUseLcdBacklight.Checked; SendSettingsC(); }
        }

        private void cbSettGenShowLastCode_CheckedChanged(object sender, EventArgs e)
        {
            if (cbSettGenShowLastCode.Enabled) { m_CS211.BoolConfigShowLastCode = cbSettGenShowLastCode.Checked; SendSettingsC(); }
        }

        private void cbSettGenReadOnlyNewId_CheckedChanged(object sender, EventArgs e)
        {
            if (cbSettGenReadOnlyNewId.Enabled) { m_CS211.BoolConfigReadOnlyNewId = cbSettGenReadOnlyNewId.Checked; SendSettingsC(); }
        }

        private void cbSettGenFlashLcdAfterRead_CheckedChanged(object sender, EventArgs e)
        {
            if (cbSettGenFlashLcdAfterRead.Enabled) { m_CS211.BoolConfigFlashLcdAfterRead = cbSettGenFlashLcdAfterRead.Checked; SendSettingsC(); }
        }

        private void cbSettGenLockList_CheckedChanged(object sender, EventArgs e)
        {
            if (cbSettGenLockList.Enabled) { m_CS211.BoolConfigLockList = cbSettGenLockList.Checked; SendSettingsC(); }
        }

        private void cbSettGenDeleteLastCode_CheckedChanged(object sender, EventArgs e)
        {
            if (cbSettGenDeleteLastCode.Enabled) { m_CS211.BoolConfigDeleteLastCode = cbSettGenDeleteLastCode.Checked; SendSettingsC(); }
        }

        private void cbSettGenVibAfterRead_CheckedChanged(object sender, EventArgs e)
        {
            if (cbSettGenVibAfterRead.Enabled) { m_CS211.BoolConfigVibAfterRead = cbSettGenVibAfterRead.Checked; SendSettingsC(); }
        }

        private void cbSettGenUseCustomNames_CheckedChanged(object sender, EventArgs e)
        {
            // Besides storing the setting, the dependent boxes are enabled or disabled by the same
            // rules as in updateGeneralSettingsPage; unticking leaves their stored values as they
            // were.
            if (cbSettGenUseCustomNames.Enabled)
            {
                m_CS211.BoolConfigUseCustomNames = cbSettGenUseCustomNames.Checked;
                cbSettGenSendCustomNames.Enabled = cbSettGenUseCustomNames.Checked;
                cbSettGenUseBuzzerCustomNames.Enabled = cbSettGenUseCustomNames.Checked;
                cbSettGenUseVibCustomNames.Enabled = cbSettGenUseCustomNames.Checked && m_CS211.BoolConfigFacVibration;
                SendSettingsC();
            }
        }

        private void cbSettGenSendCustomNames_CheckedChanged(object sender, EventArgs e)
        {
            if (cbSettGenSendCustomNames.Enabled) { m_CS211.BoolConfigSendCustomNames = cbSettGenSendCustomNames.Checked; SendSettingsC(); }
        }

        private void cbSettGenUseBuzzerCustomNames_CheckedChanged(object sender, EventArgs e)
        {
            if (cbSettGenUseBuzzerCustomNames.Enabled) { m_CS211.BoolConfigBuzzerCustomNames = cbSettGenUseBuzzerCustomNames.Checked; SendSettingsC(); }
        }

        private void cbSettGenUseVibCustomNames_CheckedChanged(object sender, EventArgs e)
        {
            if (cbSettGenUseVibCustomNames.Enabled) { m_CS211.BoolConfigVibCustomNames = cbSettGenUseVibCustomNames.Checked; SendSettingsC(); }
        }

        /// <summary>
        /// Minutes with one decimal, stored in tenths of a minute.
        /// </summary>
        private void numSettGenShutDownTime_Changed(object sender, EventArgs e)
        {
            if (numSettGenShutDownTime.Enabled)
            {
                // Converts back to tenths with a decimal product: 2.5 minutes give 25. The cast
                // drops any further fraction, so 2.55 would give 25, not 26.
                m_CS211.ConfigShutdTime = (int)(numSettGenShutDownTime.Value * 10);
                SendSettingsC();
            }
        }

        private void cbSettSaveCodes_CheckedChanged(object sender, EventArgs e)
        {
            if (cbSettSaveCodes.Enabled)
            {
                m_CS211.BoolConfigSaveCodes = cbSettSaveCodes.Checked;
                // Date/time saving is open only while codes are saved, matching
                // UpdateSaveSettings.
                cbSettSaveDateTime.Enabled = cbSettSaveCodes.Checked;
                SendSettingsC();
            }
        }

        private void cbSettSaveDateTime_CheckedChanged(object sender, EventArgs e)
        {
            if (cbSettSaveDateTime.Enabled) { m_CS211.BoolConfigSaveDateTime = cbSettSaveDateTime.Checked; SendSettingsC(); }
        }
        #endregion

        #region Wiz2_Comm_Events
        private void cbSettCommSendChecksum_CheckedChanged(object sender, EventArgs e)
        {
            if (cbSettCommSendChecksum.Enabled) { m_CS211.BoolConfigDontSendChecksum = !cbSettCommSendChecksum.Checked; SendSettingsC(); }
        }

        private void cbSettCommSendIdComm_CheckedChanged(object sender, EventArgs e)
        {
            if (cbSettCommSendIdComm.Enabled) { m_CS211.BoolConfigSendCodeCDC = cbSettCommSendIdComm.Checked; SendSettingsC(); }
        }

        private void cbSettCommShutDownTime_CheckedChanged(object sender, EventArgs e)
        {
            if (cbSettCommShutDownTime.Enabled)
            {
                m_CS211.BoolConfigShutdAfterComm = cbSettCommShutDownTime.Checked;
                // The time box is usable only while shutdown after communication is on, as in
                // updateCommSettingsPage.
                numSettCommShutDownTime.Enabled = cbSettCommShutDownTime.Checked;
                SendSettingsC();
            }
        }
        #endregion
    }
}
