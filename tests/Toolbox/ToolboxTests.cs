/*
 * Tests the toolbox form's private version comparison, its settings save and read, and its update
 * check and download, the check against an UpdateServer started on this machine. Field and Call
 * reach the toolbox's private fields and methods by reflection. MessageShown writes the installed
 * version to the registry, runs a step on a fresh toolbox while a timer closes any other window
 * that opens, keeps the text of the message box it closes, and puts the registry value back
 * afterwards.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using Lid57x_toolbox;
using Microsoft.Win32;
using ToolboxUpdateServer;
using Xunit;

namespace Suite.Tests.Toolbox
{
    /// <summary>
    /// The toolbox's version comparison, its settings file and its update check against the update
    /// server stand-in on this machine.
    /// </summary>
    public class ToolboxTests
    {
        /// <summary>
        /// Registry path under the local machine hive whose Version value the toolbox reads as the
        /// installed version.
        /// </summary>
        private const string InstallKey = @"SOFTWARE\Cysavex ID\LID57x toolbox";
        /// <summary>
        /// Points the toolbox at the port the UpdateServer is started on in these tests.
        /// </summary>
        private const string LocalUrl   = "http://127.0.0.1:8058/";

        /// <summary>
        /// Sets the field only when value is not null, then returns its current value, so one call
        /// can write and read; null can never be written through it.
        /// </summary>
        private static object Field(object target, string name, object value = null)
        {
            FieldInfo field = typeof(Lid57x_toolbox.Toolbox).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
            if (value != null)
                field.SetValue(target, value);
            return field.GetValue(target);
        }

        private static object Call(object target, string name, params object[] args)
        {
            // Passes args through as given, so the click handler gets null for both its sender and
            // its event arguments.
            return typeof(Lid57x_toolbox.Toolbox).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
        }

        [Theory]
        [InlineData("1.2.3.4", "1.2.3.5", true)]
        [InlineData("1.2.3.4", "1.3.0.0", true)]
        [InlineData("1.9.9.9", "2.0.0.0", true)]
        [InlineData("1.2.3.4", "1.2.3.4", false)]
        [InlineData("1.2.3.4", "1.2.2.9", false)]
        [InlineData("2.0.0.0", "1.9.9.9", false)]
        public void CheckNewer_ComparesTheFourPartsInOrder(string current, string online, bool newer)
        {
            using (var toolbox = new Lid57x_toolbox.Toolbox())
                Assert.Equal(newer, (bool)Call(toolbox, "CheckNewer", current, online));
        }

        [Fact]
        public void SaveData_ThenReadData_GivesBackTheSettings()
        {
            using (var dir = new TempFolder())
            {
                DateTime lastCheck = new DateTime(2020, 5, 17, 10, 30, 0);
                using (var toolbox = new Lid57x_toolbox.Toolbox())
                {
                    // Both toolboxes use the same temp folder, so the second one reads the file
                    // the first one wrote.
                    Field(toolbox, "g_szAppDataPath", dir.Path + "/");
                    Field(toolbox, "g_cSettings", new AppSettings { AutomaticallyUpdateCheck = true, LastUpdateCheck = lastCheck });
                    toolbox.Save_data();
                }
                using (var toolbox = new Lid57x_toolbox.Toolbox())
                {
                    Field(toolbox, "g_szAppDataPath", dir.Path + "/");
                    toolbox.read_data();
                    var settings = (AppSettings)Field(toolbox, "g_cSettings");
                    Assert.True(settings.AutomaticallyUpdateCheck);
                    // The last update-check time must come back exactly as saved.
                    Assert.Equal(lastCheck, settings.LastUpdateCheck);
                }
            }
        }

        /// <summary>
        /// Clicks "Check for updates" with the version installed as given, and returns the text of the
        /// message box it shows (closed at once).
        /// </summary>
        private static string CheckForUpdates(string installedVersion)
        {
            return MessageShown(installedVersion, toolbox => Call(toolbox, "btnCheckForUpdates_Click", null, null));
        }

        /// <summary>
        /// Takes the step on a toolbox with the version installed as given, and returns the text of the
        /// message box it shows (closed at once, as is any other window it opens).
        /// </summary>
        private static string MessageShown(string installedVersion, Action<Lid57x_toolbox.Toolbox> step)
        {
            // A quit left by an earlier window's Application.Exit would end the message box at once.
            Application.DoEvents();
            RegistryKey key = Registry.LocalMachine.CreateSubKey(InstallKey);
            // The old value is kept so that finally can restore it, or delete the value when there
            // was none.
            object oldVersion = key.GetValue("Version");
            string shown = null;
            try
            {
                key.SetValue("Version", installedVersion);
                key.Flush(); // on disk, where the toolbox's own opening of the key reads it
                using (var toolbox = new Lid57x_toolbox.Toolbox())
                using (var timer = new Timer { Interval = 100 })
                {
                    Field(toolbox, "g_szURL", LocalUrl);
                    timer.Tick += (s, e) =>
                    {
                        // Each tick closes the first open form other than the toolbox; only a
                        // MessageBoxForm has its private msgbox_text kept.
                        foreach (Form form in Application.OpenForms)
                            if (form != toolbox)
                            {
                                if (form.GetType().Name == "MessageBoxForm")
                                    shown = (string)form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                                form.Close();
                                // Stops the loop once a form is closed, because closing changes
                                // OpenForms while it is being enumerated.
                                break;
                            }
                    };
                    timer.Start();
                    // A step that shows a modal box returns only after the timer has closed it.
                    step(toolbox);
                }
            }
            finally
            {
                // Deleted when there was no value before, so the registry is left as it was found.
                if (oldVersion == null)
                    key.DeleteValue("Version");
                else
                    key.SetValue("Version", oldVersion);
                key.Close();
            }
            // Null when no message box was closed.
            return shown;
        }

        [Fact]
        public void CheckForUpdates_ServerOffersTheInstalledVersion_SaysNoNewerVersion()
        {
            using (var dir = new TempFolder())
            {
                dir.Write("LID57x_toolbox_setup V1.0.0.0.exe", "setup");
                dir.Write("releasenotes.txt", "notes");
                var server = new UpdateServer(dir.Path, 8058);
                server.Start();
                try
                {
                    // Equal versions are not newer, so no download is offered.
                    Assert.Equal("There's no newer version available", CheckForUpdates("1.0.0.0"));
                }
                finally
                {
                    server.Stop();
                }
            }
        }

        [Fact]
        public void CheckForUpdates_NoServer_SaysUnableToCheck()
        {
            // No server is started, so the request to the local port fails.
            Assert.Equal("Unable to check the online version.", CheckForUpdates("1.0.0.0"));
        }

        [Fact]
        public void DownloadUpdate_NoServer_SaysUnableToDownload()
        {
            using (var dir = new TempFolder())
            {
                // Started as "Check for updates" starts it after the release notes, which no run here shows.
                string shown = MessageShown("1.0.0.0", toolbox =>
                {
                    // The URL names a setup that no server provides, so the download fails.
                    Field(toolbox, "g_szUrlToReadFileFrom", LocalUrl + "LID57x_toolbox_setup V1.0.0.1.exe");
                    Field(toolbox, "g_szFilePathToWriteFileTo", dir.Path + "/LID57x_toolbox_setup V1.0.0.1.exe");
                    var worker = (BackgroundWorker)Field(toolbox, "backgroundWorkerDownloadFile");
                    bool done = false;
                    worker.RunWorkerCompleted += (s, e) => done = true;
                    worker.RunWorkerAsync();
                    // DoEvents keeps the UI thread pumping, so the worker's completion and the
                    // timer's ticks can run.
                    while (!done)
                        Application.DoEvents();
                });
                Assert.Equal("Unable to download the newer version.", shown);
            }
        }
    }
}
