/*
 * Main launcher window: each tool button starts a program expected in a subfolder of the start-up
 * folder, hides this window until that program exits, and is disabled at start-up when its file is
 * absent. Hovering a button shows its text in the information label, and leaving restores the idle
 * text. The update check reads the installed version from the registry, lists files on the update
 * server, compares versions with CheckNewer, then downloads the setup on a BackgroundWorker. After
 * the download the user either runs the setup once the form has closed or saves it elsewhere.
 * Settings are loaded from an XML file in Load and saved in FormClosing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Net;
using System.Runtime.InteropServices;
using DevComponents.DotNetBar;
using Microsoft.Win32;
using System.Xml;
using System.Xml.Serialization;
using System.Diagnostics;


namespace Lid57x_toolbox
{
    public partial class Toolbox : Office2007Form
    {
        /// <summary>
        /// Texts for the information label; each '\r' is a line break, so the wording is laid out
        /// by hand to fit the fixed-width group panel.
        /// </summary>
        private static readonly String   c_szIdleStringEng                = "Welcome to the LID57x toolbox!\r\rUsing this software you can decide\rwhich application to lauch to:\r-Configure\r-Create a menu\r-Download data\r\rusing the LID573 and LID575\rhandheld RFID readers";
        private static readonly String   c_szSoft57xEng                   = "With this tool it is possible to:\r\r-configure the reader\r\r-upload and edit custom names\r\r-download history\r\r-export history\r\r-Firmware version up to v6xx";
        private static readonly String   c_szMenuCreatorEng               = "With this tool it is possible to:\r\r-create or edit a menu for\rthe KID573 and the KID575\rhandheld RFID readers\r\rUse this tool in combination with\rthe history extractor to download all\rdata that was stored using your\rcustom menu.";
        private static readonly String   c_szHistoryExtractorEng          = "With this tool it is possible to:\r\r-extract history from a LID573,\rLID575, KID573 or a KID575\r\r-print the historical data in table\rform\r\r-export the data to CSV files to\ruse it in any spreadsheet program\rof your choice";
        private static readonly String   c_szCheckUpdatesEng              = "Click here to check for a newer\rversion of the LID57x toolbox\r\rNOTE:\ran internet connection\ris required";
        private static readonly String   c_szWizSettEng                   = "With this tool it is possible to: \r\r-Configure the reader\r\r-Firmware version v6xx and up";

        /// <summary>
        /// The 7 matches the check in Toolbox_Shown, where more than 7 whole days must pass, so in
        /// practice the check runs from the eighth day on.
        /// </summary>
        private static readonly String   c_szAutoCheckForUpdates          = "If this option is selected, the\rsoftware will automatically check\rfor updates every 7 days.";

        /// <summary>
        /// Each path is appended directly to Application.StartupPath, so each starts with a
        /// separator and names an executable inside a subfolder of the install folder.
        /// </summary>
        private static readonly String   c_szSoft57xLocation              = "\\Soft57x\\Soft57x.exe";
        private static readonly String   c_szMenuCreatorLocation          = "\\LID57x Menucreator\\LID57x Menucreator.exe";
        private static readonly String   c_szHistoryExtractorLocation     = "\\LID57x History extractor\\LID57x History extractor.exe";
        private static readonly String   c_szWizSettLocation              = "\\HandheldSettings\\LID57x Ascii Settings.exe";

        /// <summary>
        /// Base address for list.php, releasenotes.txt and the setup file, all formed by plain
        /// concatenation, so a value set in config must also end with '/'.
        /// </summary>
        private String                   g_szURL                          = "http://www.vendor.example/upload/File/vendor-id/lid57x/";
        /// <summary>
        /// Starts at 1 because Toolbox_Shown already shows image 0, so the first timer tick moves
        /// on to the next image.
        /// </summary>
        private int                      g_nImageCounter                  = 1;
        /// <summary>
        /// The three fields below are set together by the update check and read later by the
        /// worker, the save dialog and FormClosed, so they describe the last setup found online.
        /// </summary>
        private String                   g_szOnlineFileName               = "";
        private String                   g_szUrlToReadFileFrom            = "";
        private String                   g_szFilePathToWriteFileTo        = "";
        /// <summary>
        /// Per-user folder for settings.xml and downloaded setups; set in Toolbox_Load, so it is
        /// null before Load runs.
        /// </summary>
        private String                   g_szAppDataPath;

        /// <summary>
        /// Replaced entirely by read_data; it holds the update-check flag and the time of the last
        /// check, and it is written back in FormClosing.
        /// </summary>
        private AppSettings              g_cSettings                      = new AppSettings();
        private XmlSerializer            ser                              = new XmlSerializer(typeof(AppSettings));
        private String                   g_szFilename                     = "settings.xml";

        /// <summary>
        /// Set only when the user chooses to install right after the download; FormClosed then
        /// starts the downloaded setup.
        /// </summary>
        private bool g_fStartUpdate;

        #region API32 Constants

        /// <summary>
        /// The wininet call returns true when the system reports a connection; the flags it writes
        /// back are not used here.
        /// </summary>
        [DllImport("wininet.dll", EntryPoint = "InternetGetConnectedState")]
        private static extern bool InternetGetConnectedState(ref int Description, int ReservedValue);

        #endregion

        public Toolbox()
        {
            InitializeComponent();

            // The update server's address may be set in the config file (UpdateURL); the literal above is the default.
            g_szURL = System.Configuration.ConfigurationManager.AppSettings["UpdateURL"] ?? g_szURL;
        }

        /// <summary>
        /// Sets up the per-user data folder before anything reads or writes it, loads settings, and
        /// appends the installed version to the title.
        /// </summary>
        private void Toolbox_Load(object sender, EventArgs e)
        {
            g_szAppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Dorset ID\LID57x toolbox\";
            // CreateDirectory does nothing if the folder already exists, so this is fine on every
            // start.
            Directory.CreateDirectory(g_szAppDataPath);

            // Must come after g_szAppDataPath is set, because read_data builds the settings path
            // from it.
            read_data();

            // Removes every .exe in the data folder, such as a setup downloaded by an earlier run,
            // because downloads are written there and would otherwise pile up.
            foreach (String szFile in Directory.GetFiles(g_szAppDataPath))
                if (szFile.ToUpper().EndsWith(".EXE"))
                    File.Delete(szFile);


            String szVersion = "";

            RegistryKey MyReg = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Cysavex ID\LID57x toolbox\");
            if (MyReg != null)
            {
                szVersion = (string)MyReg.GetValue("Version");
                MyReg.Close();

                this.Text += szVersion;
            }
        }

        private bool ConnectionExists()
        {
            int dFlags = 0; return Toolbox.InternetGetConnectedState(ref dFlags, 0);
        }

        /// <summary>
        /// Runs after Load, so g_cSettings is already read when the checkbox is set from it.
        /// </summary>
        private void Toolbox_Shown(object sender, EventArgs e)
        {
            chkAutoCheckUpdates.Checked = g_cSettings.AutomaticallyUpdateCheck;

            SetIdleInformation(sender, e);
            // Shows the first reader image at once; the timer only replaces it every 5 seconds.
            pcbReaders.Image = imglReaders.Images[0];

            // A tool's button is enabled only if its executable exists, because the click handler
            // starts that file and Process.Start would throw otherwise.
            if (System.IO.File.Exists(Application.StartupPath + c_szSoft57xLocation))
                btnSoft57x.Enabled = true;
            else
                btnSoft57x.Enabled = false;

            if (System.IO.File.Exists(Application.StartupPath + c_szMenuCreatorLocation))
                btnMenuCreator.Enabled = true;
            else
                btnMenuCreator.Enabled = false;

            if (System.IO.File.Exists(Application.StartupPath + c_szHistoryExtractorLocation))
                btnHistoryExtractor.Enabled = true;
            else
                btnHistoryExtractor.Enabled = false;

            if (System.IO.File.Exists(Application.StartupPath + c_szWizSettLocation))
                btnWizSett57x.Enabled = true;
            else
                btnWizSett57x.Enabled = false;

            // The update button and the auto-check box stay hidden, as set in the designer, unless
            // a connection is reported.
            if (ConnectionExists())
            {
                btnCheckForUpdates.Visible = true;
                chkAutoCheckUpdates.Visible = true;

                // TimeSpan.Days counts whole days, so a check made 7 days and 23 hours ago gives 7
                // and no automatic check; at 8 days it runs, with null sender and args, which the
                // handler does not use.
                if (chkAutoCheckUpdates.Checked)
                    if (DateTime.Now.Subtract(g_cSettings.LastUpdateCheck).Days > 7)
                        btnCheckForUpdates_Click(null, null);
            }
        }

        /// <summary>
        /// Hooked to MouseLeave on every button and the checkbox, so leaving any of them brings
        /// back the welcome text.
        /// </summary>
        private void SetIdleInformation(object sender, System.EventArgs e)
        {
            lblInformation.Text = c_szIdleStringEng;
        }
        
        private void btnSoft57x_MouseEnter(object sender, EventArgs e)
        {
            lblInformation.Text = c_szSoft57xEng;
        }

        private void btnMenuCreator_MouseEnter(object sender, EventArgs e)
        {
            lblInformation.Text = c_szMenuCreatorEng;
        }

        private void btnHistoryExtractor_MouseEnter(object sender, EventArgs e)
        {
            lblInformation.Text = c_szHistoryExtractorEng;
        }

        private void btnCheckForUpdates_MouseEnter(object sender, EventArgs e)
        {
            lblInformation.Text = c_szCheckUpdatesEng;
        }

        private void btnWizSett57x_MouseEnter(object sender, EventArgs e)
        {
            lblInformation.Text = c_szWizSettEng;
        }

        private void chkAutoCheckUpdates_MouseEnter(object sender, EventArgs e)
        {
            lblInformation.Text = c_szAutoCheckForUpdates;
        }

        private void tmrChangePicture_Tick(object sender, EventArgs e)
        {
            // Shows the image at the counter, then advances it; with the three images in the list
            // the shown order is 1, 2, 0, 1 and so on, and the counter is reset once it reaches
            // the count.
            pcbReaders.Image = imglReaders.Images[g_nImageCounter++];
            if (g_nImageCounter >= imglReaders.Images.Count)
                g_nImageCounter = 0;
        }

        /// <summary>
        /// Starts the tool directly, without the shell, and blocks this thread in WaitForExit until
        /// the tool closes, so the toolbox stays hidden and unresponsive meanwhile.
        /// </summary>
        private void btnSoft57x_Click(object sender, EventArgs e)
        {
            Process process                          = new Process();
            process.StartInfo.UseShellExecute        = false;
            process.StartInfo.RedirectStandardOutput = false;
            process.StartInfo.RedirectStandardError  = false;
            process.StartInfo.RedirectStandardInput  = false;
            process.StartInfo.CreateNoWindow         = false;
            process.StartInfo.FileName               = Application.StartupPath + c_szSoft57xLocation;

            // Hidden before the start so only the launched tool is visible; Show after WaitForExit
            // brings the toolbox back once the tool exits.
            this.Hide();
            Cursor.Current = Cursors.WaitCursor;

            process.Start();
            process.WaitForExit();

            Cursor.Current = Cursors.Default;
            this.Show();
        }

        private void btnMenuCreator_Click(object sender, EventArgs e)
        {
            Process process = new Process();
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.RedirectStandardOutput = false;
            process.StartInfo.RedirectStandardError = false;
            process.StartInfo.RedirectStandardInput = false;
            process.StartInfo.CreateNoWindow = false;
            process.StartInfo.FileName = Application.StartupPath + c_szMenuCreatorLocation;

            this.Hide();
            Cursor.Current = Cursors.WaitCursor;

            process.Start();
            process.WaitForExit();

            Cursor.Current = Cursors.Default;
            this.Show();
        }

        private void btnHistoryExtractor_Click(object sender, EventArgs e)
        {
            Process process = new Process();
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.RedirectStandardOutput = false;
            process.StartInfo.RedirectStandardError = false;
            process.StartInfo.RedirectStandardInput = false;
            process.StartInfo.CreateNoWindow = false;
            process.StartInfo.FileName = Application.StartupPath + c_szHistoryExtractorLocation;

            this.Hide();
            Cursor.Current = Cursors.WaitCursor;

            process.Start();
            process.WaitForExit();

            Cursor.Current = Cursors.Default;
            this.Show();
        }

        private void btnWizSett57x_Click(object sender, EventArgs e)
        {
            Process process = new Process();
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.RedirectStandardOutput = false;
            process.StartInfo.RedirectStandardError = false;
            process.StartInfo.RedirectStandardInput = false;
            process.StartInfo.CreateNoWindow = false;
            // With the platform's separators, so that the started program finds its own folder.
            process.StartInfo.FileName = (Application.StartupPath + c_szWizSettLocation).Replace('\\', Path.DirectorySeparatorChar);

            this.Hide();
            Cursor.Current = Cursors.WaitCursor;

            process.Start();
            process.WaitForExit();

            Cursor.Current = Cursors.Default;
            this.Show();
        }

        /// <summary>
        /// Returns true only when the online version is strictly higher, comparing four
        /// dot-separated parts as integers from left to right; equal versions give false.
        /// </summary>
        private bool CheckNewer(string szCurrentVersion, string szOnlineVersion)
        {
            int[] nCurrentVersion = new int[4];
            int[] nOnlineVersion  = new int[4];
            bool  fReturn         = false;

            // Both strings need at least four numeric parts, otherwise Split or Convert.ToInt32
            // throws; extra parts are ignored, and the exception goes to the caller's catch.
            nCurrentVersion[0] = Convert.ToInt32(szCurrentVersion.Split('.')[0]);
            nCurrentVersion[1] = Convert.ToInt32(szCurrentVersion.Split('.')[1]);
            nCurrentVersion[2] = Convert.ToInt32(szCurrentVersion.Split('.')[2]);
            nCurrentVersion[3] = Convert.ToInt32(szCurrentVersion.Split('.')[3]);

            nOnlineVersion[0]  = Convert.ToInt32(szOnlineVersion.Split('.')[0]);
            nOnlineVersion[1]  = Convert.ToInt32(szOnlineVersion.Split('.')[1]);
            nOnlineVersion[2]  = Convert.ToInt32(szOnlineVersion.Split('.')[2]);
            nOnlineVersion[3]  = Convert.ToInt32(szOnlineVersion.Split('.')[3]);

            if (nOnlineVersion[0] > nCurrentVersion[0])
                fReturn = true;
            else if (nOnlineVersion[0] == nCurrentVersion[0])
            {
                if (nOnlineVersion[1] > nCurrentVersion[1])
                    fReturn = true;
                else if (nOnlineVersion[1] == nCurrentVersion[1])
                {
                    if (nOnlineVersion[2] > nCurrentVersion[2])
                        fReturn = true;
                    else if (nOnlineVersion[2] == nCurrentVersion[2])
                    {
                        if (nOnlineVersion[3] > nCurrentVersion[3])
                            fReturn = true;
                    }
                }
            }

            return fReturn;
        }

        /// <summary>
        /// Reads the installed version, scans the server's file list for the setup, asks the user
        /// with the release notes shown, and starts the background download on Yes.
        /// </summary>
        private void btnCheckForUpdates_Click(object sender, EventArgs e)
        {
            String szCurrentVersion     = "";
            String szOnlineVersion      = "";

            // Without this registry key the whole check is skipped with no message, though the
            // last-check time below is still updated.
            RegistryKey MyReg = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Cysavex ID\LID57x toolbox\");
            if (MyReg != null)
            {
                Uri link                    = new Uri(g_szURL);
                szCurrentVersion            = (string)MyReg.GetValue("Version");
                MyReg.Close();


                try
                {
                    String[] szFiles           = new String[1];

                    WebClient webClient = new WebClient();
                    // list.php is expected to return one file name per line; the text is split on
                    // '\n' below.
                    String szBuffer = webClient.DownloadString(g_szURL + "list.php");

                    szFiles = szBuffer.Split('\n');

                    // Every line passes through the filters, so if several setups match, the last
                    // one in the list is the one used.
                    foreach (String szCurrentFile in szFiles)
                    {
                        if (szCurrentFile.Contains(".exe") || szCurrentFile.Contains(".EXE"))
                        {
                            if (szCurrentFile.ToUpper().Contains("LID57X_TOOLBOX_SETUP"))
                            {
                                if (!szCurrentFile.ToUpper().Contains(".THUMB"))
                                {
                                    g_szOnlineFileName    = szCurrentFile;
                                    g_szUrlToReadFileFrom = g_szURL + szCurrentFile;
                                    g_szFilePathToWriteFileTo = g_szAppDataPath + szCurrentFile;
                                    szOnlineVersion          = szCurrentFile.Remove(0, szCurrentFile.LastIndexOf('V') + 1);

                                    szOnlineVersion = szOnlineVersion.Replace(".EXE", "");
                                    szOnlineVersion = szOnlineVersion.Replace(".exe", "");
                                }
                            }
                        }

                    }

                    if (!CheckNewer(szCurrentVersion, szOnlineVersion))
                        MessageBoxEx.Show("There's no newer version available", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    else if (szOnlineVersion != "")
                    {
                        // The release notes are loaded into the hidden browser only to read their
                        // text; the loop pumps messages with DoEvents until the document has
                        // loaded, so Document.Body is ready for the dialog below.
                        webbrowserReleasenotes.Navigate(g_szURL + "releasenotes.txt");
                        while (webbrowserReleasenotes.ReadyState != WebBrowserReadyState.Complete)
                        {
                            Application.DoEvents();
                            System.Threading.Thread.Sleep(100);
                        }


                        if (MessageBoxEx.Show("There's a newer version of the LID57x toolbox available (" + g_szOnlineFileName.Replace(" setup", "").Replace(".exe", "") + ").\n" +
                                            "Do you like to download and install this newer version with the following release notes?" +
                                            Environment.NewLine + Environment.NewLine + Environment.NewLine +
                                            webbrowserReleasenotes.Document.Body.OuterText, "New version available",
                                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            // Disabled while the download runs so a second click cannot start the
                            // worker again; RunWorkerCompleted re-enables it, except on the path
                            // that closes the form.
                            btnCheckForUpdates.Enabled = false;
                            lblDownloadFile.Text = "Progress of file download:\n" + g_szOnlineFileName;
                            pnlDownloadFile.Visible = true;

                            backgroundWorkerDownloadFile.RunWorkerAsync();
                        }
                    }
                    else
                        MessageBox.Show("Unable to check the online file version.", "Error while checking update", MessageBoxButtons.OK, MessageBoxIcon.Error);

                }
                catch
                {
                    MessageBox.Show("Unable to check the online version.", "Error while checking update", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            // Stamped after every attempt, whatever the outcome, so the automatic check waits
            // another 7 days even after a failure; it is persisted only when FormClosing saves the
            // settings.
            g_cSettings.LastUpdateCheck = DateTime.Now;
        }

        /// <summary>
        /// Runs on a worker thread: it asks for the file size first, then streams the setup into
        /// the data folder and reports progress after every read.
        /// </summary>
        private void backgroundWorkerDownloadFile_DoWork(object sender, DoWorkEventArgs e)
        {
            var request = (HttpWebRequest)WebRequest.Create(new Uri(g_szUrlToReadFileFrom));
            // This first request is used only for ContentLength; the body is not read, and the
            // file is fetched again below.
            var response = (HttpWebResponse)request.GetResponse();
            response.Close();
            var fileSize = response.ContentLength;


            long totalDownloadedByte = 0;
            using (var webclient = new WebClient())
            {
                using (Stream input = webclient.OpenRead(new Uri(g_szUrlToReadFileFrom)))
                {
                    using (Stream output = new FileStream(g_szFilePathToWriteFileTo, FileMode.Create, FileAccess.Write, FileShare.None))
                    {
                        int bytesRead = 0;
                        // The buffer is sized to the whole file when its length is known, so a
                        // typical read fills a large part of it.
                        var buffer = new byte[fileSize > 0 ? fileSize : 65536]; // ContentLength is -1 when the server sends no length
                        while ((bytesRead = input.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            output.Write(buffer, 0, bytesRead);
                            totalDownloadedByte += bytesRead;
                            double fileSize2 = System.Convert.ToDouble(totalDownloadedByte);
                            // Dividing by the larger of the two sizes keeps the result at or below
                            // 100%; for example 500,000 of 2,000,000 bytes gives 0.25, reported as
                            // 25, and with an unknown size (-1) each report is 100.
                            double bytesRead2 = System.Convert.ToDouble(Math.Max(fileSize, totalDownloadedByte));
                            double percentage = fileSize2 / bytesRead2;

                            int percentage2 = (int)(percentage * 100);
                            backgroundWorkerDownloadFile.ReportProgress(percentage2);
                        }
                        output.Close();
                    }
                    input.Close();
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread, so the controls can be updated here; the value stays within 0 to
        /// 100 because of the clamping in DoWork.
        /// </summary>
        private void backgroundWorkerDownloadFile_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressBarFileDownload.Value = e.ProgressPercentage;
            lblProgress.Text = System.Convert.ToString(e.ProgressPercentage) + "% completed";
        }

        /// <summary>
        /// Hides the progress panel, then either reports the error, installs, or offers to save the
        /// setup elsewhere.
        /// </summary>
        private void backgroundWorkerDownloadFile_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            pnlDownloadFile.Visible = false;

            if (e.Error != null)
            {
                MessageBox.Show("Unable to download the newer version.", "Error while downloading update", MessageBoxButtons.OK, MessageBoxIcon.Error);
                btnCheckForUpdates.Enabled = true;
            }
            else if (MessageBox.Show("File download completed.\nDo you like to install the newer version now?", "Download completed", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                // The setup is started in FormClosed rather than here, so FormClosing still saves
                // the settings first and the toolbox is shutting down when the installer runs.
                g_fStartUpdate = true;
                this.Close();
            }
            else
            {

                // Suggests the online file name; the move itself happens in the dialog's FileOk
                // handler, and cancelling leaves the file in the data folder, where the next Load
                // deletes it.
                saveDownloadFileDialog.FileName = g_szOnlineFileName;
                saveDownloadFileDialog.Title = "Please select a location to store the setup";
                saveDownloadFileDialog.ShowDialog();
                btnCheckForUpdates.Enabled = true;
            }
        }

        /// <summary>
        /// Starts the downloaded setup when g_fStartUpdate was set; it does not wait for the setup
        /// to finish.
        /// </summary>
        private void Toolbox_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (g_fStartUpdate)
            {


                Process process = new Process();
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.RedirectStandardOutput = false;
                process.StartInfo.RedirectStandardError = false;
                process.StartInfo.RedirectStandardInput = false;
                process.StartInfo.CreateNoWindow = false;
                process.StartInfo.FileName = g_szFilePathToWriteFileTo;

                process.Start();
            }
        }

        /// <summary>
        /// Runs only when the user confirms a file name: any existing file there is deleted first,
        /// because File.Move fails if the target exists, and the downloaded setup is then moved
        /// there.
        /// </summary>
        private void saveDownloadFileDialog_FileOk(object sender, CancelEventArgs e)
        {
            File.Delete(saveDownloadFileDialog.InitialDirectory + saveDownloadFileDialog.FileName); // overwrite was confirmed
            File.Move(g_szFilePathToWriteFileTo, saveDownloadFileDialog.InitialDirectory + saveDownloadFileDialog.FileName);
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Writes g_cSettings as indented UTF-8 XML to settings.xml in the data folder; any failure
        /// is swallowed, so the settings are simply not saved.
        /// </summary>
        public void Save_data()
        {
            try
            {
                // Makes sure the folder exists, because the writer cannot create its parent
                // folder.
                Directory.CreateDirectory(g_szAppDataPath);

                XmlTextWriter textWriter = new XmlTextWriter(g_szAppDataPath + g_szFilename, System.Text.Encoding.UTF8);
                textWriter.Formatting = Formatting.Indented;
                textWriter.WriteProcessingInstruction("xml", "version='1.0' encoding='UTF-8'");
                textWriter.LookupPrefix("urn:samples");
                ser.Serialize(textWriter, g_cSettings);
                textWriter.Close();
            }
            catch { }
        }

        /// <summary>
        /// Starts from a fresh AppSettings, so a missing or unreadable settings.xml leaves the new
        /// object rather than partial data.
        /// </summary>
        public void read_data()
        {
            g_cSettings = new AppSettings();

            try
            {
                using (FileStream myFileStream = new FileStream(g_szAppDataPath + g_szFilename, FileMode.Open))
                {
                    XmlReader r = new XmlTextReader(myFileStream);
                    g_cSettings = (AppSettings)ser.Deserialize(r);
                    r.Close();
                }
            }
            catch { }
        }
        
        /// <summary>
        /// Copies the checkbox into the settings before saving, so a change to automatic checking
        /// persists even if the update check never ran.
        /// </summary>
        private void Toolbox_FormClosing(object sender, FormClosingEventArgs e)
        {
            g_cSettings.AutomaticallyUpdateCheck = chkAutoCheckUpdates.Checked;

            Save_data();
        }

        /// <summary>
        /// Opens a fixed web address through the shell, which shows it in the default browser.
        /// </summary>
        private void pcbReaders_Click(object sender, EventArgs e)
        {
            Process.Start("http://www.vendor.example");
        }
    }
}
