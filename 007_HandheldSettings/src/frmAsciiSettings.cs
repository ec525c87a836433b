/*
 * Runs a settings wizard for a handheld device attached over USB CDC. The constructor registers a
 * fixed list of vendor and product ID pairs with a UsbCdcCommunication monitor and subscribes to
 * its events. The add handler sets m_deviceConnected and creates the three command objects when
 * exactly one device is present; removing a device, adding a second one, or losing a connected
 * device ends the application. While the communication page is shown, a timer polls that flag and
 * moves the wizard on once it becomes true. Every page change passes through
 * wiz57xSetup_WizardPageChanging, which fills the target page, may redirect navigation based on
 * the device flags, the command objects' state and user choices, and stops USB monitoring once the
 * finish page is reached.
 */
using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using System.IO.Ports;
using System.Collections.Generic;
using System.Threading;
using System.Security.Cryptography;
using System.Globalization;
using System.Management;

namespace HandheldSettings
{
    public partial class frmAsciiSettings : DevComponents.DotNetBar.Office2007Form
    {
        /// <summary>
        /// Set to a fixed en-US culture in the constructor, not taken from the system. Only its
        /// two-letter language code is used, to choose the wizard's text language.
        /// </summary>
        private CultureInfo currentCulture;
        
        /// <summary>
        /// Supplies the caption and message strings for every error and question box in this form,
        /// in the language selected in the constructor.
        /// </summary>
        private TextWizard57x textWizard = new TextWizard57x();
        
        bool m_Error = false;
        /// <summary>
        /// Command objects for the device and its expansion modules. They are null until the add
        /// handler sees exactly one device, and are cleared again on removal. The page-changing
        /// handler reads their known flags and AtModeEnabled state to decide which pages to fill
        /// and where to redirect.
        /// </summary>
        private CmdSum m_CS211;
        CmdSumExpBT m_CmdSumExpBt;
        CsBle m_CsBle;
        
        /// <summary>
        /// USB CDC monitor. It is created and started once in the constructor and stopped when
        /// navigation reaches the finish page. Its events drive m_deviceConnected and the lifetime
        /// of the command objects.
        /// </summary>
        UsbCdcCommunication m_usbCdc;
        /// <summary>
        /// True only while the add handler has reported exactly one matching device. Adding a
        /// second device sets it to false before the application exits. Both the polling timer and
        /// almost every branch of the page-changing handler test it first. Because those conditions
        /// short-circuit, m_CS211 is not dereferenced when this flag is false.
        /// </summary>
        bool m_deviceConnected = false;
        /// <summary>
        /// Text appended by m_usbCdc_OnDataReceived. Each chunk is added to the end, so a reply
        /// split across several receive events builds up here in arrival order.
        /// </summary>
        string m_receivedData;

        System.Resources.ResourceManager LocRM = new System.Resources.ResourceManager("Bootloader.frmAsciiSettings", typeof(frmAsciiSettings).Assembly);

        /// <summary>
        /// Polling timer for the communication page. A new instance is created each time that page
        /// is displayed. It is stopped both by its own tick handler and when that page is left.
        /// </summary>
        private System.Windows.Forms.Timer checkDeviceConnected;
        private System.ComponentModel.IContainer components;
        private DevComponents.DotNetBar.StyleManager styleManager;
        private System.ComponentModel.BackgroundWorker bgwTestCommuncation;
        private System.Windows.Forms.OpenFileDialog openBootloaderFileDialog;
        private System.ComponentModel.BackgroundWorker bgwUpdateSetting;
        /// <summary>
        /// The page-changing handler cancels this worker when the user goes back from the module
        /// test page.
        /// </summary>
        private System.ComponentModel.BackgroundWorker bgwTestCommExp;
        private System.ComponentModel.BackgroundWorker bgwSearchBtDevices;
        private System.ComponentModel.BackgroundWorker bgwUpdateBtExp;
        private System.ComponentModel.BackgroundWorker bgwUpdateSettingExp;
        private DevComponents.DotNetBar.WizardPage wizPagFinish;
        private DevComponents.DotNetBar.WizardPage wizPagExpBlueClassicUpdateSettings;
        private System.Windows.Forms.Label lblExpBlueClassicUpdateSettSecurtiyModeValue;
        private System.Windows.Forms.Label lblExpBlueClassicUpdateSettOperationModeValue;
        private System.Windows.Forms.Label lblExpBlueClassicUpdateSettPinCodeValue;
        private System.Windows.Forms.Label lblExpBlueClassicUpdateSettDeviceNameValue;
        private System.Windows.Forms.Label lblExpBlueClassicUpdateSettConnetToValue;
        private System.Windows.Forms.Label lblExpBlueClassicUpdateSettConnectTo;
        private System.Windows.Forms.Label lblExpBlueClassicUpdateSettPinCode;
        private System.Windows.Forms.Label lblExpBlueClassicUpdateSettSecurityMode;
        private System.Windows.Forms.Label lblExpBlueClassicUpdateSettOperationMode;
        private System.Windows.Forms.Label lblExpBlueClassicUpdateSettDeviceName;
        private DevComponents.DotNetBar.LabelX lblwizPagExpBlueClassicUpdateSettState;
        private DevComponents.DotNetBar.Controls.ProgressBarX pbwizPagExpBlueClassicUpdateSettings;
        private DevComponents.DotNetBar.WizardPage wizPagExpBlueClassicMacOtherDev;
        private DevComponents.DotNetBar.LabelX lblExpBlueClassicBtSearchState;
        private DevComponents.DotNetBar.Controls.ProgressBarX pbwizPagExpBlueClassicBtSearch;
        private System.Windows.Forms.Button btExpBlueClassicMacOtherDevFound2;
        private System.Windows.Forms.Button btExpBlueClassicMacOtherDevFound1;
        private System.Windows.Forms.Button btExpBlueClassicMacOtherDevSearch;
        private System.Windows.Forms.Label lblExpBlueClassicMacOtherDev;
        private DevComponents.DotNetBar.Controls.TextBoxX tbExpBlueClassicMacManual;
        private DevComponents.DotNetBar.WizardPage wizPagExpBlueClassicSecuritySett;
        private DevComponents.DotNetBar.Controls.SwitchButton sbExpBlueClassicSecuDiscoveryEnaDis;
        private DevComponents.DotNetBar.LabelX lblExpBlueSecuaDiscoveryEnaDis;
        private DevComponents.DotNetBar.LabelX lblExpBlueSecuaAuthEnaDis;
        private DevComponents.DotNetBar.Controls.SwitchButton sbExpBlueClassicSecuAuthEnaDis;
        private DevComponents.DotNetBar.WizardPage wizPagExpBlueClassicPin;
        private DevComponents.DotNetBar.Controls.TextBoxX tbExpBlueClassicPin;
        private DevComponents.DotNetBar.LabelX lblExpBlueClassicPin2;
        private DevComponents.DotNetBar.LabelX lblExpBlueClassicPin1;
        private DevComponents.DotNetBar.WizardPage wizPagExpBtclassicSetup1DevName;
        private DevComponents.DotNetBar.Controls.TextBoxX tbBlueClassic1DeviceNameInput;
        private DevComponents.DotNetBar.LabelX lblExpBlueClassic1Devicename2;
        private DevComponents.DotNetBar.LabelX lblExpBlueClassic1DeviceName1;
        private DevComponents.DotNetBar.WizardPage wizPagSelectExpOptions;
        private DevComponents.DotNetBar.Controls.CheckBoxX cbSettExpEasySetup;
        private DevComponents.DotNetBar.LabelX lblSettExpInfoExpModule;
        private DevComponents.DotNetBar.WizardPage wizPagTestCommExp;
        private DevComponents.DotNetBar.LabelX lblTestCommExp;
        private DevComponents.DotNetBar.Controls.ProgressBarX pbTestCommExp;
        private DevComponents.DotNetBar.WizardPage wizPagSelecCommSett;
        private DevComponents.DotNetBar.Controls.TextBoxX tbSettCommHidUsbPrefix;
        private DevComponents.DotNetBar.Controls.CheckBoxX cbSettCommExp;
        private System.Windows.Forms.Label lblSettCommHidUsbSuffix;
        private DevComponents.DotNetBar.Controls.TextBoxX tbSettCommHidUsbSuffix;
        private System.Windows.Forms.Label lblSettCommHidUsbPrefix;
        private DevComponents.DotNetBar.Controls.CheckBoxX cbSettCommSendIdHidUsb;
        private DevComponents.DotNetBar.Controls.CheckBoxX cbSettCommSendIdComm;
        private DevComponents.DotNetBar.Controls.CheckBoxX cbSettCommSendTagtype;
        private DevComponents.DotNetBar.Controls.CheckBoxX cbSettCommSendChecksum;
        private DevComponents.DotNetBar.WizardPage wizPagSelecSave;
        private System.Windows.Forms.Label lblSettSaveSavedCodesValue;
        private System.Windows.Forms.Label lblSettSaveMemoryStateValue;
        private System.Windows.Forms.Label lblSettSaveMemorySizeValue;
        private System.Windows.Forms.Label lblSettSaveSavedCodes;
        private System.Windows.Forms.Label lblSettSaveMemorySize;
        private System.Windows.Forms.Label lblSettSaveMemoryState;
        private DevComponents.DotNetBar.Controls.CheckBoxX cbSettSaveDateTime;
        private DevComponents.DotNetBar.Controls.CheckBoxX cbSettSaveCodes;
        private DevComponents.DotNetBar.WizardPage wizPagSelectGeneralSettings;
        private DevComponents.DotNetBar.Controls.CheckBoxX cbSettGenLockList;
        private DevComponents.DotNetBar.Controls.CheckBoxX cbSettGenFlashLcdAfterRead;
        private DevComponents.DotNetBar.Controls.CheckBoxX cbSettGenReadOnlyNewId;
        private DevComponents.DotNetBar.Controls.CheckBoxX cbSettGenDeleteLastCode;
        private DevComponents.DotNetBar.Controls.CheckBoxX cbSettGenShowLastCode;
        private DevComponents.DotNetBar.Controls.CheckBoxX cbSettGenUseLcdBacklight;
        private DevComponents.DotNetBar.Controls.CheckBoxX cbSettGenUseBuzzer;
        private DevComponents.DotNetBar.WizardPage wizPagSelecReadList;
        private System.Windows.Forms.ComboBox cmbxReadlistIsoApp;
        private DevComponents.DotNetBar.Controls.CheckBoxX cbReadlistAsk64b;
        private DevComponents.DotNetBar.Controls.CheckBoxX cbReadlistPsk1;
        private DevComponents.DotNetBar.Controls.CheckBoxX cbReadListPsk2;
        private DevComponents.DotNetBar.Controls.CheckBoxX cbReadlistHdxRW;
        private DevComponents.DotNetBar.Controls.CheckBoxX cbReadlistHdxRO;
        private DevComponents.DotNetBar.Controls.CheckBoxX cbReadlistAvidEnc;
        private DevComponents.DotNetBar.Controls.CheckBoxX cbReadlistFecava;
        private DevComponents.DotNetBar.Controls.CheckBoxX cbReadlistIsoFdxb;
        private DevComponents.DotNetBar.Controls.CheckBoxX cbReadlistTrovanFlex;
        private DevComponents.DotNetBar.Controls.CheckBoxX cbReadlistTrovanUnique;
        private System.Windows.Forms.Label lbReadlistReaderVersion;
        private DevComponents.DotNetBar.WizardPage wizPagTestCommunication;
        private DevComponents.DotNetBar.LabelX labelX3;
        private DevComponents.DotNetBar.Controls.ProgressBarX pbTestingCommunication;
        private DevComponents.DotNetBar.WizardPage wizPagCommunication;
        private System.Windows.Forms.PictureBox pictureBox1;
        private DevComponents.DotNetBar.WizardPage wizPagWelcome;
        private System.Windows.Forms.Label lblWelcomeTop;
        private System.Windows.Forms.Label lblWelcomeMid;
        private System.Windows.Forms.Label lblWelcomeContinue;
        /// <summary>
        /// The wizard control. Its page changes raise wiz57xSetup_WizardPageChanging, and the
        /// polling timer calls NavigateNext on it.
        /// </summary>
        private DevComponents.DotNetBar.Wizard wizSettings57x;
        private System.Windows.Forms.ComboBox cmbxSettExpMode;
        private DevComponents.DotNetBar.Controls.CheckBoxX cbSettExpUseIt;
        private DevComponents.DotNetBar.Controls.CheckBoxX cbSettGenVibAfterRead;
        private System.Windows.Forms.Label lblFinish;
        private System.Windows.Forms.Label lblSaveSettMemInd;
        private System.Windows.Forms.Label lblReadlistWarning;
        private System.Windows.Forms.Label lblSaveSettWarning;
        private System.Windows.Forms.Label lblExpBlueClassicMacPleaseSelect;
        private System.Windows.Forms.Label lblSettGenShutDownTime;
        private System.Windows.Forms.NumericUpDown numSettGenShutDownTime;
        private System.Windows.Forms.NumericUpDown numSettCommShutDownTime;
        private System.Windows.Forms.LinkLabel llWebsiteCysavex;
        private DevComponents.DotNetBar.Controls.CheckBoxX cbSettGenUseCustomNames;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.GroupBox gbSettCommSendCode;
        private System.Windows.Forms.RadioButton rbSettCommSendIdComUsb;
        private System.Windows.Forms.RadioButton rbSettCommSendIdHid;
        private System.Windows.Forms.GroupBox gbSettCommSendCodeExp;
        private System.Windows.Forms.RadioButton rbSettCommExpSentAfterFound;
        private System.Windows.Forms.RadioButton rbSettCommExpConnectBootDisconSent;
        private System.Windows.Forms.RadioButton rbSettCommExpAlwaysConnect;
        private System.Windows.Forms.RadioButton rbSettCommExpKeepConnected;
        private DevComponents.DotNetBar.Controls.CheckBoxX cbSettCommSendIdUsb;
        private System.Windows.Forms.Button btSettCommUsbSfTab;
        private System.Windows.Forms.Button btSettCommUsbPrTab;
        private System.Windows.Forms.Button btSettCommUsbSfEnter;
        private System.Windows.Forms.Button btSettCommUsbPrEnter;
        private System.ComponentModel.BackgroundWorker bgwUpdatePrefSuffix;
        private System.Windows.Forms.GroupBox gbSettCommUsbHidPreSuf;
        private System.Windows.Forms.GroupBox gbSettGenCustomNames;
        private DevComponents.DotNetBar.Controls.CheckBoxX cbSettGenUseBuzzerCustomNames;
        private DevComponents.DotNetBar.Controls.CheckBoxX cbSettGenSendCustomNames;
        private DevComponents.DotNetBar.Controls.CheckBoxX cbSettGenUseVibCustomNames;
        private DevComponents.DotNetBar.WizardPage wizPagExpBlePreSuf;
        private System.Windows.Forms.GroupBox gbExpBleHidPreSuf;
        private System.Windows.Forms.Label lblExpBleHidPrefix;
        private System.Windows.Forms.Button butExpBleHidSuffixTab;
        private System.Windows.Forms.Label lblExpBleHidSuffix;
        private System.Windows.Forms.Button butExpBleHidSuffixEnter;
        private System.Windows.Forms.Button butExpBleHidPrefixTab;
        private DevComponents.DotNetBar.Controls.TextBoxX tbExpBleHidPrefix;
        private System.Windows.Forms.Button butExpBleHidPrefixEnter;
        private DevComponents.DotNetBar.Controls.TextBoxX tbExpBleHidSuffix;
        private System.ComponentModel.BackgroundWorker bgwUpdateBleExp;
        private System.Windows.Forms.Label lblExpBleVersion;
        private DevComponents.DotNetBar.Controls.TextBoxX tbExpBleDevName;
        private System.Windows.Forms.Label lblExpBleDevName;
        private System.Windows.Forms.Label lblExpBleExampleStringShow;
        private System.Windows.Forms.Label lblExpBleExampleString;
        private System.Windows.Forms.GroupBox gbReadlistIso;
        private DevComponents.DotNetBar.Controls.CheckBoxX cbSettCommShutDownTime;
        
        /// <summary>
        /// Order matters here. The designer controls must exist before any event handler can touch
        /// them, and the text language is chosen before any message can be shown. All four USB
        /// handlers are attached before Start so that devices reported once monitoring begins reach
        /// them.
        /// </summary>
        public frmAsciiSettings()
        {
            InitializeComponent(); 
            
            // With en-US the two-letter code passed on is "en", whatever culture the computer runs
            // under.
            currentCulture = new CultureInfo("en-US");
            textWizard.SelectLanguageStrInput = currentCulture.TwoLetterISOLanguageName.ToString();
            
            // Seven vendor/product ID pairs, written as hex strings. The monitor is given only
            // these, so a device whose IDs are not in this list raises none of the events below.
            List<UsbCdcCommunication.UsbCdcVidPid> usbCdcCommunicationInput = new List<UsbCdcCommunication.UsbCdcVidPid>();
            usbCdcCommunicationInput.Add(new UsbCdcCommunication.UsbCdcVidPid("04D8", "FF97"));
            usbCdcCommunicationInput.Add(new UsbCdcCommunication.UsbCdcVidPid("04D8", "FE63"));
            usbCdcCommunicationInput.Add(new UsbCdcCommunication.UsbCdcVidPid("16D0", "0690"));
            usbCdcCommunicationInput.Add(new UsbCdcCommunication.UsbCdcVidPid("16D0", "0691"));
            usbCdcCommunicationInput.Add(new UsbCdcCommunication.UsbCdcVidPid("16D0", "0692"));
            usbCdcCommunicationInput.Add(new UsbCdcCommunication.UsbCdcVidPid("306A", "6001"));
            usbCdcCommunicationInput.Add(new UsbCdcCommunication.UsbCdcVidPid("306A", "6002"));
            m_usbCdc = new UsbCdcCommunication(usbCdcCommunicationInput);
            m_usbCdc.OnDataReceived += new UsbCdcCommunication.DataReceived(m_usbCdc_OnDataReceived);
            m_usbCdc.OnAddCdcDevice += new UsbCdcCommunication.AddCdcDevice(m_usbCdc_OnAddCdcDevice);
            m_usbCdc.OnRemoveCdcDevice += new UsbCdcCommunication.RemoveCdcDevice(m_usbCdc_OnRemoveCdcDevice);
            m_usbCdc.OnNoCdcDevice += new UsbCdcCommunication.NoCdcDevice(m_usbCdc_OnNoCdcDevice);
            m_usbCdc.Start();

            frmAsciiSettingsSetText(); 
        }
        
        private void frmAsciiSettingsSetText()
        {
           //No Strings to set

        }
        /// <summary>
        /// Acts only if a device had been connected, so the loss of a working connection ends the
        /// program. If no device was ever connected, nothing happens and the wizard keeps waiting
        /// on the communication page.
        /// </summary>
        private void m_usbCdc_OnNoCdcDevice()
        {
            if (m_deviceConnected == true)
            {
                MessageBox.Show(textWizard.Lid57xDisconnected + textWizard.UsbPleaseReconnect, textWizard.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.Exit();
            }

        }

        /// <summary>
        /// Runs for any removal, whatever the count or port names passed in. The command objects
        /// are dropped before Application.Exit so nothing keeps using the objects of the removed
        /// device.
        /// </summary>
        private void m_usbCdc_OnRemoveCdcDevice(int numberOfDevices, string[] removedPortNames)
        {
            MessageBox.Show(textWizard.Lid57xDisconnected + textWizard.UsbPleaseReconnect, textWizard.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            m_CS211 = null;
            m_CmdSumExpBt = null;
            m_CsBle = null;
            Application.Exit();
        }

        /// <summary>
        /// Accepts exactly one device. For example, a second device plugged in gives
        /// numberOfDevices = 2, which clears the flag, shows an error and exits. A count of 1 marks
        /// the device as connected and creates fresh command objects, replacing any earlier ones. A
        /// count of 0 changes nothing.
        /// </summary>
        private void m_usbCdc_OnAddCdcDevice(int numberOfDevices, string[] lastAddedPortNames)
        {
            if (numberOfDevices > 1)
            {
                m_deviceConnected = false;
                MessageBox.Show(textWizard.Lid57xConnectJustOneDevice, textWizard.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.Exit();
            }
            else if (numberOfDevices == 1)
            {
                m_deviceConnected = true;
                m_CS211 = new CmdSum();
                m_CmdSumExpBt = new CmdSumExpBT();
                m_CsBle = new CsBle();
            }
        }

        /// <summary>
        /// The sender is cast to SerialPort, so the monitor must raise this event with the port as
        /// sender. ReadExisting returns only what is buffered at that moment, which is why each
        /// result is appended rather than assigned.
        /// </summary>
        private void m_usbCdc_OnDataReceived(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
        {
            m_receivedData += ((System.IO.Ports.SerialPort)sender).ReadExisting();
        }
        
        /// <summary>
        /// A new timer is created each time the page is displayed. The previous one was stopped
        /// when the page was left.
        /// </summary>
        private void wizPagCommunication_AfterPageDisplayed(object sender, WizardPageChangeEventArgs e)
        {
            checkDeviceConnected = new System.Windows.Forms.Timer();
            // 200 ms, so the connection flag is checked up to five times a second. A Windows Forms
            // timer ticks on the UI thread, so the tick handler can change wizard controls
            // directly.
            checkDeviceConnected.Interval = (200);
            checkDeviceConnected.Tick += new EventHandler(checkDeviceConnected_Tick);

            checkDeviceConnected.Start();
        }
        
        /// <summary>
        /// Polls the flag set by the add handler instead of navigating from the USB event itself.
        /// </summary>
        private void checkDeviceConnected_Tick(object sender, System.EventArgs e)
        {
            if (m_deviceConnected == true)
            {
                // The timer is stopped before navigating so that a later tick cannot call
                // NavigateNext a second time. NavigateNext then raises the page-changing handler
                // with the communication page as the old page, and that handler stops this timer
                // again.
                checkDeviceConnected.Stop();
                // Next is enabled before the wizard advances, so the communication page's Next
                // button is usable from then on.
                wizPagCommunication.NextButtonEnabled = DevComponents.DotNetBar.eWizardButtonState.True;
                wizSettings57x.NavigateNext();
            }
        }
        
        /// <summary>
        /// Handles every page change. Each branch is chosen by the old page and usually the
        /// requested new page. Most branches also require a connected device and all four m_CS211
        /// known flags; if any of these is missing, the target page is shown without being filled.
        /// A branch either fills the target page before it appears or redirects navigation by
        /// assigning e.NewPage. Only the first matching branch in the chain runs, but the two
        /// checks after the chain run for every change.
        /// </summary>
        private void wiz57xSetup_WizardPageChanging(object sender, DevComponents.DotNetBar.WizardCancelPageChangeEventArgs e)
        {
            if (e.OldPage == wizPagWelcome)
            {
                
                // If a device is already attached when the user leaves the welcome page, the
                // communication page and its polling timer are skipped, and the wizard goes
                // straight to the test page.
                if (m_deviceConnected == true)
                {
                    e.NewPage = wizPagTestCommunication;
                }
            }
            else if (e.OldPage == wizPagCommunication)
            {
                // Stops polling once the user leaves the page, so a device connecting later cannot
                // pull the wizard forward from another page.
                checkDeviceConnected.Stop();
            }
            else if (e.OldPage == wizPagTestCommunication)
            {
                // The read list page is filled only after the device test has made all four
                // m_CS211 values known. Moving to it with any of them unknown shows the page as it
                // is.
                if (m_deviceConnected == true && e.NewPage == wizPagSelecReadList && m_CS211.FirmwareVersionKnown && m_CS211.ConfigCknown && m_CS211.FactorySettKnown && m_CS211.ExpansionSettKnown)
                {
                    updateReadlistPage();
                }
            }
            else if (e.OldPage == wizPagSelecReadList && m_deviceConnected == true && e.NewPage == wizPagSelectGeneralSettings && m_CS211.FirmwareVersionKnown && m_CS211.ConfigCknown && m_CS211.FactorySettKnown && m_CS211.ExpansionSettKnown)
            {
                updateGeneralSettingsPage();
            }
            else if (e.OldPage == wizPagSelectGeneralSettings && m_deviceConnected == true && e.NewPage == wizPagSelecSave && m_CS211.FirmwareVersionKnown && m_CS211.ConfigCknown && m_CS211.FactorySettKnown && m_CS211.ExpansionSettKnown)
            {
                    // Fills the save page when moving forward from the general settings page.
                    UpdateSaveSettings();
            }
            else if (e.OldPage == wizPagSelecSave && m_deviceConnected == true && e.NewPage == wizPagSelecCommSett && m_CS211.FirmwareVersionKnown && m_CS211.ConfigCknown && m_CS211.FactorySettKnown && m_CS211.ExpansionSettKnown)
            {
                // Fills the communication settings page when moving forward from the save page.
                updateCommSettingsPage();
            }
            else if (e.OldPage == wizPagSelecCommSett && m_deviceConnected == true && e.NewPage == wizPagTestCommExp && m_CS211.FirmwareVersionKnown && m_CS211.ConfigCknown && m_CS211.FactorySettKnown && m_CS211.ExpansionSettKnown)
            {                   
               // The module part of the wizard is skipped, and the wizard finishes, when the
               // configured expansion class is 0 or the module is not in use. Only otherwise is
               // the user asked whether to continue; answering No also finishes.
               if (m_CS211.ConfigExpClass == 0 || m_CS211.BoolConfigExpUseIt == false)
               {
                   e.NewPage = wizPagFinish;
               }
               else if (MessageBox.Show(textWizard.StartExpWiz, textWizard.StartExpWiz, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
               {
                   e.NewPage = wizPagFinish;
               }
               else
               {
                   // Reached only when a module is configured, in use, and the user answered Yes;
                   // the module test page is then prepared before it shows.
                   updateExpTestConnectionPage();
               }
            }
            else if (e.OldPage == wizPagTestCommExp && e.NewPage == wizPagSelecCommSett)
            {
                // Back goes back; a module test still running stops and starts again with Next.
                bgwTestCommExp.CancelAsync();
            }
            else if (e.OldPage == wizPagTestCommExp && m_deviceConnected == true && e.NewPage != wizPagSelectExpOptions && m_CS211.FirmwareVersionKnown && m_CS211.ConfigCknown && m_CS211.FactorySettKnown && m_CS211.ExpansionSettKnown)
            {
                // This branch covers any target other than Back and the options page. The
                // classic Bluetooth module takes priority. BLE is offered only if its firmware
                // type is also supported, and with neither the wizard finishes.
                if (m_CmdSumExpBt.AtModeEnabled == true)
                {
                    e.NewPage = wizPagSelectExpOptions;
                }
                else if (m_CsBle.AtModeEnabled == true && m_CsBle.SupporedFirmwareType == true)
                {
                    // The BLE prefix/suffix page is filled before the redirect, because the change
                    // goes straight to it instead of passing through the options page.
                    updatewizPagExpBlePreSuf();
                    e.NewPage = wizPagExpBlePreSuf;
                }
                else
                {
                    e.NewPage = wizPagFinish;
                }
            }
            else if (e.OldPage == wizPagTestCommExp && m_deviceConnected == true && e.NewPage == wizPagSelectExpOptions && m_CS211.FirmwareVersionKnown && m_CS211.ConfigCknown && m_CS211.FactorySettKnown && m_CS211.ExpansionSettKnown)
            {
                // Same priority as the branch above, but here the options page is the intended
                // target, so it is filled before it is shown.
                if (m_CmdSumExpBt.AtModeEnabled == true)
                {
                    e.NewPage = wizPagSelectExpOptions;
                    UpdateSelectExpOptions();
                }
                else if (m_CsBle.AtModeEnabled == true && m_CsBle.SupporedFirmwareType == true)
                {
                    updatewizPagExpBlePreSuf();
                    e.NewPage = wizPagExpBlePreSuf;
                }
                else
                {
                    e.NewPage = wizPagFinish;
                }
                 
            }
            else if (e.OldPage == wizPagSelectExpOptions && m_deviceConnected == true && e.NewPage == wizPagExpBtclassicSetup1DevName && m_CS211.FirmwareVersionKnown && m_CS211.ConfigCknown && m_CS211.FactorySettKnown && m_CS211.ExpansionSettKnown)
            {
                // Fills the device name page only while the classic module is still in AT mode;
                // otherwise the wizard finishes.
                if (m_CmdSumExpBt.AtModeEnabled == true)
                {
                    updateExpBtClassicDevName();
                    // With easy setup checked, the change jumps from the options page to the
                    // address page, skipping the name, PIN and security pages. The name page is
                    // still filled first. The check after this chain then fills the address page
                    // for easy setup.
                    if (cbSettExpEasySetup.Checked)
                        e.NewPage = wizPagExpBlueClassicMacOtherDev;
                }
                else
                {
                    e.NewPage = wizPagFinish;
                }              
            }
            else if (e.OldPage == wizPagExpBtclassicSetup1DevName && m_deviceConnected == true && e.NewPage == wizPagExpBlueClassicPin && m_CS211.FirmwareVersionKnown && m_CS211.ConfigCknown && m_CS211.FactorySettKnown && m_CS211.ExpansionSettKnown)
            {
            }
            else if (e.OldPage == wizPagExpBlueClassicPin && m_deviceConnected == true && e.NewPage == wizPagExpBlueClassicSecuritySett && m_CS211.FirmwareVersionKnown && m_CS211.ConfigCknown && m_CS211.FactorySettKnown && m_CS211.ExpansionSettKnown)
            {
                // Fills the security page when moving forward from the PIN page.
                updateExpBlueClassicSecuritySett();
            }
            else if (e.OldPage == wizPagExpBlueClassicSecuritySett && m_deviceConnected == true && e.NewPage == wizPagExpBlueClassicMacOtherDev && m_CS211.FirmwareVersionKnown && m_CS211.ConfigCknown && m_CS211.FactorySettKnown && m_CS211.ExpansionSettKnown)
            {
                // Fills the address page only on the normal route from the security page. The easy
                // setup route is filled by the check after this chain.
                updatewizPagExpBlueClassicMacOtherDev();
            }
            else if (e.OldPage == wizPagExpBlueClassicMacOtherDev && m_deviceConnected == true && e.NewPage == wizPagExpBlueClassicUpdateSettings && m_CS211.FirmwareVersionKnown && m_CS211.ConfigCknown && m_CS211.FactorySettKnown && m_CS211.ExpansionSettKnown)
            {
                // Fills the summary page, which shows the values that will be written to the
                // classic module.
                updatewizPagExpBlueClassicUpdateSett();
            }
            else if (e.OldPage == wizPagExpBlePreSuf && m_CS211.FirmwareVersionKnown && m_CS211.ConfigCknown && m_CS211.FactorySettKnown && m_CS211.ExpansionSettKnown)
            {
                // Leaving the BLE prefix/suffix page always ends on the finish page, whatever page
                // was requested, including the previous one.
                e.NewPage = wizPagFinish;
            }
            
            // Runs after the chain. It catches any arrival at the address page except the normal
            // one from the security page, which in the branches above is only the easy setup
            // redirect. Example: old page = options, requested = name page, easy setup checked;
            // the branch above sets NewPage to the address page, and this test then matches.
            if (e.OldPage != wizPagExpBlueClassicSecuritySett && m_deviceConnected == true && e.NewPage == wizPagExpBlueClassicMacOtherDev && m_CS211.FirmwareVersionKnown && m_CS211.ConfigCknown && m_CS211.FactorySettKnown && m_CS211.ExpansionSettKnown)
            {
                updatewizPagExpBlueClassicEasySetup();
            }
            // Every route that ends on the finish page passes here, whether by a redirect above or
            // by direct navigation. USB monitoring stops and Cancel is disabled on the finish
            // page.
            if (e.NewPage == wizPagFinish)
            {
                //disable usbcdc no device connected
                m_usbCdc.Stop();
                wizPagFinish.CancelButtonEnabled=DevComponents.DotNetBar.eWizardButtonState.False;
            }
        }
    }
}
