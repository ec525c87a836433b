using System.ComponentModel;
using System.Windows.Forms;
using EasyResult = Return.RESULT;
using DevComponents.DotNetBar;
using System.Diagnostics;

namespace HandheldSettings
{
    public partial class frmAsciiSettings : Office2007Form
    {
        /// <summary>
        /// Runs on the search worker thread as a polling state machine. Each send state clears the
        /// receive buffers, sends one command and restarts the stopwatch. The wait state that
        /// follows polls the accumulated text until the parser reports OK or the step's timeout
        /// runs out. The loop spins without sleeping, so it keeps a core busy until it reaches DONE
        /// or ERROR.
        /// </summary>
        private void bgwSearchBtDevices_DoWork(object sender, DoWorkEventArgs e)
        {
            // Every run starts from the first state, so the module is always put into AT mode
            // again before an inquiry.
            SEARCH_BT_DEVICES sbtdStep = SEARCH_BT_DEVICES.TEST_AND_OPEN_COMPORT;
            string strReceivedData = "";
            Stopwatch sw = new Stopwatch();

            // The loop ends as soon as a state becomes ERROR or DONE, so the DONE and ERROR cases
            // below are never reached from inside it.
            while ((bgwTestCommExp.CancellationPending == false) &&
                (sbtdStep != SEARCH_BT_DEVICES.ERROR) &&
                (sbtdStep != SEARCH_BT_DEVICES.DONE)) {

                // take the data accumulated since the last send, for the check below
                strReceivedData = m_receivedData;

                // Each pass through the loop runs exactly one state, then the buffer is read again
                // at the top of the loop.
                switch (sbtdStep) {

                case SEARCH_BT_DEVICES.TEST_AND_OPEN_COMPORT:
                    bgwSearchBtDevices.ReportProgress(10);
                    sbtdStep = SEARCH_BT_DEVICES.SEND_ATMODE_REQUEST;
                    break;

                case SEARCH_BT_DEVICES.SEND_ATMODE_REQUEST:
                    // clear data
                    strReceivedData = "";
                    // Both the local accumulator and the shared field are cleared before sending.
                    // This way the parser only sees bytes that arrived after this command, and a
                    // leftover reply from an earlier step cannot be taken as the answer.
                    m_receivedData = "";

                    // send command
                    m_usbCdc.SendData(m_CmdSumExpBt.strCmdGoIntoATMode);

                    // setup stop-watch, used to determine how long it takes before a response is received
                    sw.Reset();
                    // The stopwatch is reset and started for each command, so every timeout counts
                    // from its own send and not from the start of the search.
                    sw.Start();

                    // update bg worker
                    bgwSearchBtDevices.ReportProgress(20);
                    sbtdStep = SEARCH_BT_DEVICES.WAIT_ATMODE_REQUEST;
                    break;

                // The module gets 10 s to enter AT mode. On timeout, and only here, the user is
                // told to reconnect, because no reply at all means the reader is not answering.
                case SEARCH_BT_DEVICES.WAIT_ATMODE_REQUEST:
                    EasyResult erWait1 = m_CmdSumExpBt.CmdGetAtModeReqResult(strReceivedData);
                    if (erWait1 == EasyResult.OK) {
                        sbtdStep = SEARCH_BT_DEVICES.AT_MODE_AND_NAME_OK;
                    } else if (sw.ElapsedMilliseconds > 10000) {
                        // no successful response, stop stopwatch, cancel and print a message 
                        sw.Stop();
                        // MessageBox.Show blocks this worker thread until the user closes it. The
                        // loop then exits because the state is ERROR.
                        bgwTestCommExp.CancelAsync();
                        sbtdStep = SEARCH_BT_DEVICES.ERROR;
                        MessageBox.Show(textWizard.Lid57xDisconnected + textWizard.UsbPleaseReconnect,
                            textWizard.Error, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    break;

                // The inquiry command is sent only after AT mode is confirmed. Progress stays at
                // 20, so the label changes from the test text to the search text without the bar
                // moving.
                case SEARCH_BT_DEVICES.AT_MODE_AND_NAME_OK:
                    // clear data
                    strReceivedData = "";
                    m_receivedData = "";

                    string strCmd1 = "";
                    
                    // create command
                    strCmd1 = m_CmdSumExpBt.strCmdInquiryToFindDevices;

                    // send command
                    m_usbCdc.SendData(strCmd1);

                    // setup stop-watch, used to determine how long it takes before a response is received
                    sw.Reset();
                    sw.Start();

                    // update bg worker
                    bgwSearchBtDevices.ReportProgress(20);
                    sbtdStep = SEARCH_BT_DEVICES.WAIT_BT_SEARCH;
                    break;

                // The inquiry gets 20 s, twice the other waits, because the module scans the air
                // before it replies. On timeout the worker ends with no message and no
                // found-device buttons are set up.
                case SEARCH_BT_DEVICES.WAIT_BT_SEARCH:
                    EasyResult erWaitBts = m_CmdSumExpBt.cmdGetInquiryFoundDevices(strReceivedData);
                    if (erWaitBts == EasyResult.OK) {
                        sbtdStep = SEARCH_BT_DEVICES.BT_SEARCH_DONE;
                    } else if (sw.ElapsedMilliseconds > 20000) {
                        // no successful response, stop stopwatch and flag an error
                        sw.Stop();
                        sbtdStep = SEARCH_BT_DEVICES.ERROR;
                    }
                    break;

                // Only two inquiry results are handled. If no first device was found, the worker
                // goes straight to DONE without reporting 100, so the bar and label stay at the
                // search step.
                case SEARCH_BT_DEVICES.BT_SEARCH_DONE:
                    // The name request for device 1 is built from the address the inquiry parser
                    // stored.
                    if (true == m_CmdSumExpBt.InqFoundBtAddr1) {
                        // clear data
                        strReceivedData = "";
                        m_receivedData = "";

                        // send command
                        m_usbCdc.SendData(m_CmdSumExpBt.NameDiscoveryStrFormat(m_CmdSumExpBt.InqBtAddr1));

                        // setup stop-watch, used to determine how long it takes before a response is received
                        sw.Reset();
                        sw.Start();

                        // update bg worker
                        bgwSearchBtDevices.ReportProgress(40);
                        sbtdStep = SEARCH_BT_DEVICES.BT_NAME_DISCOVERY_WAIT_1;
                    } else {
                        sbtdStep = SEARCH_BT_DEVICES.DONE;
                    }
                    break;

                case SEARCH_BT_DEVICES.BT_NAME_DISCOVERY_WAIT_1:
                    // The second argument selects which found-device slot receives the parsed
                    // name.
                    EasyResult erWaitBtsNameDisc1 = m_CmdSumExpBt.cmdGetNameDiscoveryResult(strReceivedData, 1);
                    if (erWaitBtsNameDisc1 == EasyResult.OK) {
                        sbtdStep = SEARCH_BT_DEVICES.BT_NAME_DISCOVERY_DONE_1;
                    } else if (sw.ElapsedMilliseconds > 10000) {
                        // no successful response, stop stopwatch and flag an error
                        sw.Stop();
                        sbtdStep = SEARCH_BT_DEVICES.ERROR;
                    }
                    break;

                // If there is no second device, the state skips directly to the final report, so
                // one device still finishes at 100.
                case SEARCH_BT_DEVICES.BT_NAME_DISCOVERY_DONE_1:
                    if (true == m_CmdSumExpBt.InqFoundBtAddr2) {
                        // clear data
                        strReceivedData = "";
                        m_receivedData = "";

                        // send command
                        m_usbCdc.SendData( m_CmdSumExpBt.NameDiscoveryStrFormat( m_CmdSumExpBt.InqBtAddr2 ) );

                        // setup stop-watch, used to determine how long it takes before a response is received
                        sw.Reset();
                        sw.Start();

                        // update bg worker
                        bgwSearchBtDevices.ReportProgress(60);
                        sbtdStep = SEARCH_BT_DEVICES.BT_NAME_DISCOVERY_WAIT_2;
                    } else {
                        sbtdStep = SEARCH_BT_DEVICES.BT_NAME_DISCOVERY_DONE_2;
                    }
                    break;

                case SEARCH_BT_DEVICES.BT_NAME_DISCOVERY_WAIT_2:
                    EasyResult erWaitBtsNameDisc2 = m_CmdSumExpBt.cmdGetNameDiscoveryResult(strReceivedData, 2);
                    if (erWaitBtsNameDisc2 == EasyResult.OK) {
                        sbtdStep = SEARCH_BT_DEVICES.BT_NAME_DISCOVERY_DONE_2;
                    } else if (sw.ElapsedMilliseconds > 10000) {
                        // no successful response, stop stopwatch and flag an error
                        sw.Stop();
                        sbtdStep = SEARCH_BT_DEVICES.ERROR;
                    }
                    break;

                // This state is the only one that reports 100, so "Bluetooth search done" only
                // appears when at least one device was found.
                case SEARCH_BT_DEVICES.BT_NAME_DISCOVERY_DONE_2:
                    bgwSearchBtDevices.ReportProgress(100);
                    sbtdStep = SEARCH_BT_DEVICES.DONE;
                    break;

                case SEARCH_BT_DEVICES.DONE:
                    sbtdStep = SEARCH_BT_DEVICES.DONE;
                    break;

                case SEARCH_BT_DEVICES.ERROR:
                    break;
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread, so it may touch controls. Every value is written to the bar, but
        /// only 10, 20, 40 and 100 change the label. At 60 the label keeps its 40 text.
        /// </summary>
        private void bgwSearchBtDevices_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // update progressbar based on event parameter
            pbwizPagExpBlueClassicBtSearch.Value = e.ProgressPercentage;

            // update text
            switch (e.ProgressPercentage) {
            case 10:
                lblExpBlueClassicBtSearchState.Text = "Test communication with module...";
                break;
            case 20:
                lblExpBlueClassicBtSearchState.Text = "Search for bluetooth devices...";
                break;
            case 40:
                lblExpBlueClassicBtSearchState.Text = "Get names of bluetooth devices...";
                break;
            case 60:
            case 80:
                break;
            case 100:
                lblExpBlueClassicBtSearchState.Text = "Bluetooth search done";
                break;
            }
        }

        /// <summary>
        /// Runs on the UI thread after DoWork returns, whether the search ended in DONE or ERROR.
        /// The found-device buttons are shown only for slots that the inquiry filled.
        /// </summary>
        private void bgwSearchBtDevices_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // go to next step if worker thread has completed and not been aborted
            if (false == bgwTestCommExp.CancellationPending) {

                // enable components
                btExpBlueClassicMacOtherDevSearch.Enabled = true;
                // Manual entry is enabled again even when nothing was found, so the user can still
                // type an address.
                tbExpBlueClassicMacManual.Enabled = true;

                // let the wizard manage the step buttons
                wizPagExpBlueClassicMacOtherDev.NextButtonEnabled = eWizardButtonState.Auto;
                wizPagExpBlueClassicMacOtherDev.BackButtonEnabled = eWizardButtonState.Auto;

                // update buttons
                if (true == m_CmdSumExpBt.InqFoundBtAddr1) {
                    lblExpBlueClassicMacPleaseSelect.Visible = true;
                    btExpBlueClassicMacOtherDevFound1.Visible = true;
                    btExpBlueClassicMacOtherDevFound1.Enabled = true;
                    // The button text is the discovered name, one space, then the address, for
                    // example a name "Reader" and its address give "Reader" followed by that
                    // address.
                    btExpBlueClassicMacOtherDevFound1.Text = m_CmdSumExpBt.InqBtName1 + ' ' + m_CmdSumExpBt.InqBtAddr1;
                }

                if (true == m_CmdSumExpBt.InqFoundBtAddr2) {
                    btExpBlueClassicMacOtherDevFound2.Visible = true;
                    btExpBlueClassicMacOtherDevFound2.Enabled = true;
                    btExpBlueClassicMacOtherDevFound2.Text = m_CmdSumExpBt.InqBtName2 + ' ' + m_CmdSumExpBt.InqBtAddr2;
                }
            }
        }

        /// <summary>
        /// Fills the summary page from the wizard inputs, then starts the worker that writes them
        /// to the module.
        /// </summary>
        private void updatewizPagExpBlueClassicUpdateSett()
        {
            // An empty remote peer means no found device was picked, so the typed address is used.
            // The name is set to a quoted single space because the pair command carries a name
            // field.
            if (m_CmdSumExpBt.strRemotePeer.Length == 0) {
                m_CmdSumExpBt.strRemotePeer = tbExpBlueClassicMacManual.Text;
                m_CmdSumExpBt.strRemotePeerName = "\" \"";
            }

            // enable next step button
            wizPagExpBlueClassicUpdateSettings.NextButtonEnabled = eWizardButtonState.True;
            wizPagExpBlueClassicUpdateSettings.BackButtonEnabled = eWizardButtonState.True;

            // update label
            lblExpBlueClassicUpdateSettDeviceNameValue.Text = tbBlueClassic1DeviceNameInput.Text;
            lblExpBlueClassicUpdateSettPinCodeValue.Text = tbExpBlueClassicPin.Text;
            // Shows the same name and address pair that the pair command will send.
            lblExpBlueClassicUpdateSettConnetToValue.Text = m_CmdSumExpBt.strRemotePeerName + " " + m_CmdSumExpBt.strRemotePeer;

            // update labels based on chozen settings
            switch( m_CmdSumExpBt.dmDiscoverabilityMode ) {
            // Any discoverability value without a case leaves the label empty, but the value is
            // still written to the module unchanged.
            case CmdSumExpBT.DISCOVERABILITY_MODE.GAP_NON_DISCOVERABLE_MODE:
                lblExpBlueClassicUpdateSettOperationModeValue.Text = "Non discoverable";
                break;

            case CmdSumExpBT.DISCOVERABILITY_MODE.GAP_LIMITED_DISCOVERABLE_MODE:
                lblExpBlueClassicUpdateSettOperationModeValue.Text = "Limited discoverable";
                break;

            case CmdSumExpBT.DISCOVERABILITY_MODE.GAP_GENERAL_DISCOVERABLE_MODE:
                lblExpBlueClassicUpdateSettOperationModeValue.Text = "Discoverable";
                break;

            default:
                lblExpBlueClassicUpdateSettOperationModeValue.Text = "";
                break;
            }

            switch( m_CmdSumExpBt.scSecurityMode ) {
            // Any security value without a case leaves the label empty.
            case CmdSumExpBT.SECURITY_MODE.LINK_LEVEL_AUTH_ENC_DISABLED:
                lblExpBlueClassicUpdateSettSecurtiyModeValue.Text = "Encryption disabled";
                break;

            case CmdSumExpBT.SECURITY_MODE.LINK_LEVEL_AUTH_ENC_ENABLED:
                lblExpBlueClassicUpdateSettSecurtiyModeValue.Text = "Encryption enabled";
                break;

            default:
                lblExpBlueClassicUpdateSettSecurtiyModeValue.Text = "";
                break;
            }


            // start worker thread to check connection; it gets the name and PIN read here
            bgwUpdateBtExp.RunWorkerAsync(new string[] { tbBlueClassic1DeviceNameInput.Text, tbExpBlueClassicPin.Text });
        }

        /// <summary>
        /// Writes the settings in a fixed order: name, PIN, discoverability, security, client
        /// profile, connectability, number of pairs, remote pair, DTR/DSR, and server profile. Each
        /// write must be acknowledged within 2 s before the next is sent. The first missing
        /// acknowledgement ends the worker in ERROR, and the writes already accepted stay in the
        /// module.
        /// </summary>
        private void bgwUpdateBtExp_DoWork(object sender, DoWorkEventArgs e)
        {
            // Starts at the first write state every time, so a rerun after an error writes all
            // settings again from the beginning.
            UPDATE_EXP_BT_SETTINGS uebtStep = UPDATE_EXP_BT_SETTINGS.TEST_AND_OPEN_COMPORT;
            string strReceivedData = "";
            Stopwatch sw = new Stopwatch();
            string[] strNamePin = (string[])e.Argument;

            while ((bgwTestCommExp.CancellationPending == false) &&
                (uebtStep != UPDATE_EXP_BT_SETTINGS.ERROR) &&
                (uebtStep != UPDATE_EXP_BT_SETTINGS.DONE)) {

                // take the data accumulated since the last send, for the check below
                strReceivedData = m_receivedData;

                switch (uebtStep) {

                case UPDATE_EXP_BT_SETTINGS.TEST_AND_OPEN_COMPORT:
                    bgwUpdateBtExp.ReportProgress(10);
                    uebtStep = UPDATE_EXP_BT_SETTINGS.SEND_DEVICE_NAME;
                    break;

                // The device name is the text box's text when the update was started.
                case UPDATE_EXP_BT_SETTINGS.SEND_DEVICE_NAME:
                    // clear data
                    strReceivedData = "";
                    m_receivedData = "";
                    
                    // create command
                    string strCmd1 = m_CmdSumExpBt.WriteDeviceNameStrFormat(strNamePin[0]);

                    // send command
                    m_usbCdc.SendData(strCmd1);

                    // setup stop-watch, used to determine how long it takes before a response is received
                    sw.Reset();
                    sw.Start();

                    // update bg worker
                    bgwUpdateBtExp.ReportProgress(20);
                    uebtStep = UPDATE_EXP_BT_SETTINGS.WAIT_DEVICE_NAME;
                    break;

                case UPDATE_EXP_BT_SETTINGS.WAIT_DEVICE_NAME:
                    // Every write step uses the same plain OK check. Only the send states differ.
                    EasyResult erWait1 = m_CmdSumExpBt.cmdGetOkData(strReceivedData);
                    if (erWait1 == EasyResult.OK) {
                        uebtStep = UPDATE_EXP_BT_SETTINGS.DEVICE_NAME_OK;
                    } else if (sw.ElapsedMilliseconds > 2000) {
                        // no successful response, stop stopwatch and flag an error
                        sw.Stop();
                        uebtStep = UPDATE_EXP_BT_SETTINGS.ERROR;
                    }
                    break;

                case UPDATE_EXP_BT_SETTINGS.DEVICE_NAME_OK:
                    // clear data
                    strReceivedData = "";
                    m_receivedData = "";

                    // create command
                    string strCmd2 = m_CmdSumExpBt.WritePinStrFormat(strNamePin[1]);

                    // send command
                    m_usbCdc.SendData(strCmd2);

                    // setup stop-watch, used to determine how long it takes before a response is received
                    sw.Reset();
                    sw.Start();

                    // update bg worker
                    bgwUpdateBtExp.ReportProgress(30);
                    uebtStep = UPDATE_EXP_BT_SETTINGS.WAIT_PIN_OK;
                    break;

                case UPDATE_EXP_BT_SETTINGS.WAIT_PIN_OK:
                    EasyResult erWait2 = m_CmdSumExpBt.cmdGetOkData(strReceivedData);
                    if (erWait2 == EasyResult.OK) {
                        uebtStep = UPDATE_EXP_BT_SETTINGS.PIN_OK;
                    } else if (sw.ElapsedMilliseconds > 2000) {
                        // no successful response, stop stopwatch and flag an error
                        sw.Stop();
                        uebtStep = UPDATE_EXP_BT_SETTINGS.ERROR;
                    }
                    break;

                case UPDATE_EXP_BT_SETTINGS.PIN_OK:
                    // clear data
                    strReceivedData = "";
                    m_receivedData = "";

                    // create command
                    string strCmd3 = m_CmdSumExpBt.WriteDiscoveryModeStrFormat( m_CmdSumExpBt.dmDiscoverabilityMode );

                    // send command
                    m_usbCdc.SendData(strCmd3);

                    // setup stop-watch, used to determine how long it takes before a response is received
                    sw.Reset();
                    sw.Start();

                    // update bg worker
                    bgwUpdateBtExp.ReportProgress(40);
                    uebtStep = UPDATE_EXP_BT_SETTINGS.WAIT_DISCO_SETT;
                    break;

                case UPDATE_EXP_BT_SETTINGS.WAIT_DISCO_SETT:
                    EasyResult erWait3 = m_CmdSumExpBt.cmdGetOkData(strReceivedData);
                    if (erWait3 == EasyResult.OK) {
                        uebtStep = UPDATE_EXP_BT_SETTINGS.DISCO_SETT_OK;
                    } else if (sw.ElapsedMilliseconds > 2000) {
                        // no successful response, stop stopwatch and flag an error
                        sw.Stop();
                        uebtStep = UPDATE_EXP_BT_SETTINGS.ERROR;
                    }
                    break;

                case UPDATE_EXP_BT_SETTINGS.DISCO_SETT_OK:
                    // clear data
                    strReceivedData = "";
                    m_receivedData = "";

                    // create command
                    string strCmd4 = m_CmdSumExpBt.WriteSecurityModeStrFormat( m_CmdSumExpBt.scSecurityMode );

                    // send command
                    m_usbCdc.SendData(strCmd4);

                    // setup stop-watch, used to determine how long it takes before a response is received
                    sw.Reset();
                    sw.Start();

                    // update bg worker
                    bgwUpdateBtExp.ReportProgress(40);
                    uebtStep = UPDATE_EXP_BT_SETTINGS.WAIT_SECU_SETT;
                    break;

                case UPDATE_EXP_BT_SETTINGS.WAIT_SECU_SETT:
                    EasyResult erWait4 = m_CmdSumExpBt.cmdGetOkData(strReceivedData);
                    if (erWait4 == EasyResult.OK) {
                        uebtStep = UPDATE_EXP_BT_SETTINGS.SECU_SETT_OK;
                    } else if (sw.ElapsedMilliseconds > 2000) {
                        // no successful response, stop stopwatch and flag an error
                        sw.Stop();
                        uebtStep = UPDATE_EXP_BT_SETTINGS.ERROR;
                    }
                    break;

                case UPDATE_EXP_BT_SETTINGS.SECU_SETT_OK:
                    // clear data
                    strReceivedData = "";
                    m_receivedData = "";

                    // create command
                    string strCmd5 = m_CmdSumExpBt.WriteClientProfileStrFormat(CmdSumExpBT.ROLE_AND_PROFILE.SERIAL_PORT);

                    // send command
                    m_usbCdc.SendData(strCmd5);

                    // setup stop-watch, used to determine how long it takes before a response is received
                    sw.Reset();
                    sw.Start();

                    // update bg worker
                    bgwUpdateBtExp.ReportProgress(50);
                    uebtStep = UPDATE_EXP_BT_SETTINGS.WAIT_DEFAULT_CLIENT_PROFILE;
                    break;

                case UPDATE_EXP_BT_SETTINGS.WAIT_DEFAULT_CLIENT_PROFILE:
                    EasyResult erWait5 = m_CmdSumExpBt.cmdGetOkData(strReceivedData);
                    if (erWait5 == EasyResult.OK) {
                        uebtStep = UPDATE_EXP_BT_SETTINGS.DEFAULT_CLIENT_PROFILE_OK;
                    } else if (sw.ElapsedMilliseconds > 2000) {
                        // no successful response, stop stopwatch and flag an error
                        sw.Stop();
                        uebtStep = UPDATE_EXP_BT_SETTINGS.ERROR;
                    }
                    break;

                case UPDATE_EXP_BT_SETTINGS.DEFAULT_CLIENT_PROFILE_OK:
                    // clear data
                    strReceivedData = "";
                    m_receivedData = "";

                    // create command
                    string strCmd6 = m_CmdSumExpBt.WriteConnectabilityModeStrFormat(CmdSumExpBT.CONNECTABLE_MODE.GAP_CONNECTABLE_MODE);

                    // send command
                    m_usbCdc.SendData(strCmd6);

                    // setup stop-watch, used to determine how long it takes before a response is received
                    sw.Reset();
                    sw.Start();

                    // update bg worker
                    bgwUpdateBtExp.ReportProgress(60);
                    uebtStep = UPDATE_EXP_BT_SETTINGS.WAIT_CONNECTABILITY_MODE;
                    break;

                case UPDATE_EXP_BT_SETTINGS.WAIT_CONNECTABILITY_MODE:
                    EasyResult erWait6 = m_CmdSumExpBt.cmdGetOkData(strReceivedData);
                    if (erWait6 == EasyResult.OK) {
                        uebtStep = UPDATE_EXP_BT_SETTINGS.CONNECTABILITY_MODE_OK;
                    } else if (sw.ElapsedMilliseconds > 2000) {
                        // no successful response, stop stopwatch and flag an error
                        sw.Stop();
                        uebtStep = UPDATE_EXP_BT_SETTINGS.ERROR;
                    }
                    break;

                case UPDATE_EXP_BT_SETTINGS.CONNECTABILITY_MODE_OK:
                    // clear data
                    strReceivedData = "";
                    m_receivedData = "";

                    // create command
                    string strCmd7 = m_CmdSumExpBt.WriteNumberOfPairsStrFormat(1);

                    // send command
                    m_usbCdc.SendData(strCmd7);

                    // setup stop-watch, used to determine how long it takes before a response is received
                    sw.Reset();
                    sw.Start();

                    // update bg worker
                    bgwUpdateBtExp.ReportProgress(70);
                    uebtStep = UPDATE_EXP_BT_SETTINGS.WAIT_NUMBER_OF_PAIRS;
                    break;

                case UPDATE_EXP_BT_SETTINGS.WAIT_NUMBER_OF_PAIRS:
                    EasyResult erWait7 = m_CmdSumExpBt.cmdGetOkData(strReceivedData);
                    if (erWait7 == EasyResult.OK) {
                        uebtStep = UPDATE_EXP_BT_SETTINGS.NUMBER_OF_PAIRS_OK;
                    } else if (sw.ElapsedMilliseconds > 2000) {
                        // no successful response, stop stopwatch and flag an error
                        sw.Stop();
                        uebtStep = UPDATE_EXP_BT_SETTINGS.ERROR;
                    }
                    break;

                case UPDATE_EXP_BT_SETTINGS.NUMBER_OF_PAIRS_OK:
                    // clear data
                    strReceivedData = "";
                    m_receivedData = "";

                    // create command
                    string strCmd8 = m_CmdSumExpBt.WriteRemotePairStrFormat(0, m_CmdSumExpBt.strRemotePeer, 
                        CmdSumExpBT.CONNECT_SCHEME.EXTERNAL_CONNECT, false, m_CmdSumExpBt.strRemotePeerName);

                    // send command
                    m_usbCdc.SendData(strCmd8);

                    // setup stop-watch, used to determine how long it takes before a response is received
                    sw.Reset();
                    sw.Start();

                    // update bg worker
                    bgwUpdateBtExp.ReportProgress(80);
                    uebtStep = UPDATE_EXP_BT_SETTINGS.WAIT_REMOTE_PAIR;
                    break;

                case UPDATE_EXP_BT_SETTINGS.WAIT_REMOTE_PAIR:
                    EasyResult erWait8 = m_CmdSumExpBt.cmdGetOkData(strReceivedData);
                    if (erWait8 == EasyResult.OK) {
                        uebtStep = UPDATE_EXP_BT_SETTINGS.REMOTE_PAIR_OK;
                    } else if (sw.ElapsedMilliseconds > 2000) {
                        // no successful response, stop stopwatch and flag an error
                        sw.Stop();
                        uebtStep = UPDATE_EXP_BT_SETTINGS.ERROR;
                    }
                    break;

                case UPDATE_EXP_BT_SETTINGS.REMOTE_PAIR_OK:
                    // clear data
                    strReceivedData = "";
                    m_receivedData = "";

                    // create command
                    string strCmd9 = m_CmdSumExpBt.WriteDtrDsrSettingsStrFormat(
                        CmdSumExpBT.DTR_CFG.DTR_ACTIVATED_AT_CONNECTION,
                        CmdSumExpBT.DSR_CFG.DSR_ACTIVE_WHEN_BT_CONNECTED );

                    // send command
                    m_usbCdc.SendData(strCmd9);

                    // setup stop-watch, used to determine how long it takes before a response is received
                    sw.Reset();
                    sw.Start();

                    // update bg worker
                    bgwUpdateBtExp.ReportProgress(90);
                    uebtStep = UPDATE_EXP_BT_SETTINGS.WAIT_DTR_DSR;
                    break;

                case UPDATE_EXP_BT_SETTINGS.WAIT_DTR_DSR:
                    EasyResult erWait9 = m_CmdSumExpBt.cmdGetOkData(strReceivedData);
                    if (erWait9 == EasyResult.OK) {
                        uebtStep = UPDATE_EXP_BT_SETTINGS.DTR_DSR_OK;
                    } else if (sw.ElapsedMilliseconds > 2000) {
                        // no successful response, stop stopwatch and flag an error
                        sw.Stop();
                        uebtStep = UPDATE_EXP_BT_SETTINGS.ERROR;
                    }
                    break;

                case UPDATE_EXP_BT_SETTINGS.DTR_DSR_OK:
                    // clear data
                    strReceivedData = "";
                    m_receivedData = "";

                    // create command
                    string strCmd10 = m_CmdSumExpBt.WriteDefaultServerProfile(CmdSumExpBT.ROLE_AND_PROFILE.SERIAL_PORT);

                    // send command
                    m_usbCdc.SendData(strCmd10);

                    // setup stop-watch, used to determine how long it takes before a response is received
                    sw.Reset();
                    sw.Start();

                    // update bg worker
                    bgwUpdateBtExp.ReportProgress(95);
                    uebtStep = UPDATE_EXP_BT_SETTINGS.WAIT_DEFAULT_SERVER_PROFILE;
                    break;

                case UPDATE_EXP_BT_SETTINGS.WAIT_DEFAULT_SERVER_PROFILE:
                    EasyResult erWait10 = m_CmdSumExpBt.cmdGetOkData(strReceivedData);
                    if (erWait10 == EasyResult.OK) {
                        uebtStep = UPDATE_EXP_BT_SETTINGS.DEFAULT_SERVER_PROFILE_OK;
                    } else if (sw.ElapsedMilliseconds > 2000) {
                        // no successful response, stop stopwatch and flag an error
                        sw.Stop();
                        uebtStep = UPDATE_EXP_BT_SETTINGS.ERROR;
                    }
                    break;

                // Only full success reaches 100. On error the bar stays at the last step that was
                // sent.
                case UPDATE_EXP_BT_SETTINGS.DEFAULT_SERVER_PROFILE_OK:

                    // update bg worker
                    bgwUpdateBtExp.ReportProgress(100);
                    uebtStep = UPDATE_EXP_BT_SETTINGS.DONE;
                    break;

                case UPDATE_EXP_BT_SETTINGS.DONE:
                    break;

                case UPDATE_EXP_BT_SETTINGS.ERROR:
                    break;

                // An unexpected state value stops the loop as an error instead of spinning
                // forever.
                default:
                    uebtStep = UPDATE_EXP_BT_SETTINGS.ERROR;
                    break;
                }

            }
        }

        private void bgwUpdateBtExp_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // update progressbar based on event parameter
            pbwizPagExpBlueClassicUpdateSettings.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Runs on the UI thread after either DONE or ERROR, and hands the buttons back to the
        /// wizard in both cases.
        /// </summary>
        private void bgwUpdateBtExp_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // go to next step if worker thread has completed and not been aborted
            if (false == bgwUpdateBtExp.CancellationPending) {

                // next step
                wizPagExpBlueClassicUpdateSettings.NextButtonEnabled = eWizardButtonState.Auto;
                wizPagExpBlueClassicUpdateSettings.BackButtonEnabled = eWizardButtonState.Auto;
            } 
        }

        private void llWebsiteCysavex_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("https://www.vendor.example/identification/");
        }


        /// <summary>
        /// Disposes the designer-created components before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
