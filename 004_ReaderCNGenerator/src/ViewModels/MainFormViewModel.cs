/*
 * Links the main form to an RFID reader and a custom-name file: each tag read is added to
 * CustomNameFile under the next name of the current Batch, or reported as already added. While a
 * batch runs on a reader that supports a software trigger, the direct TagRead handler is
 * unsubscribed and reads arrive from a chain of SoftwareTrigger runs, each started when the
 * previous one finishes, until the batch ends. Reader and download callbacks are moved onto the
 * owner form's thread when needed before PropertyChanged or NotificationSent are raised.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using Reader_CN_Processor.Models;
using Reader_CN_Generator.Models;
using System.Collections.Generic;
using Generic_RFID.Models;
using Generic_RFID.Interfaces;
using ApplicationShared.Settings;
using ApplicationShared.Models;
using ApplicationShared.Interfaces;
using Generic_RFID.Utilities;

namespace Reader_CN_Generator.ViewModels
{
    internal class MainFormViewModel : IDisposable, INotifyPropertyChanged, IConnectionModel, INotify
    {
        /// <summary>
        /// Keys sent as the message of NotificationSent; ConnectFailed carries the port,
        /// TagAlreadyAddedWarning the tag string and DuplicateTag a count as the parameter.
        /// </summary>
        public const string SoftwareTriggerButtonPressed = "BUTTON_PRESSED";
        public const string SoftwareTriggerReaderNotReady = "READER_NOT_READY";
        public const string SoftwareTriggerLowOrNoBattery = "LOW_OR_NO_BATTERY";
        public const string TagAlreadyAddedWarning = "TAG_ALREADY_ADDED";
        public const string BatchCompletedMessage = "BATCH_COMPLETED";
        public const string ConnectFailed = "CONNECT_FAILED";
        public const string SendTagTypeEnabled = "SEND_TAGTYPE_ENABLED";
        public const string DuplicateTag = "DUPLICATE_TAG";

        /// <summary>
        /// Payload of LogMessage; for DuplicateTag the data is the transponder's friendly string.
        /// </summary>
        public class LogMessageEventArgs
        {
            public LogMessages Message { get; private set; }
            public object Data { get; private set; }

            public LogMessageEventArgs(LogMessages message, object data)
            {
                Message = message;
                Data = data;
            }
        }
        public enum LogMessages
        {
            DuplicateTag
        }

        public delegate void LogMessageHandler(object sender, LogMessageEventArgs e);


        public event NotifyEventHandler NotificationSent;
        public event LogMessageHandler LogMessage;
        public event PropertyChangedEventHandler PropertyChanged;
        public event ConnectionChangedEventHandler ConnectionChanged;

        /// <summary>
        /// Form whose thread the reader and download callbacks are invoked on.
        /// </summary>
        private Form owner;
        /// <summary>
        /// Null whenever there is no connection: Connect acts only while it is null, and Disconnect
        /// clears it.
        /// </summary>
        private Communicator rfid;
        /// <summary>
        /// Non-null while a batch is scanned by software trigger; IsAutoScanning reports exactly
        /// this.
        /// </summary>
        private SoftwareTrigger currentSoftwareTrigger;

        /// <summary>
        /// Starts with an empty custom-name file so CustomNameFile exists before any tag or
        /// download handler touches it.
        /// </summary>
        public MainFormViewModel(Form owner)
        {
            this.owner = owner;

            NewFile();
        }

        protected internal void OnConnectionChanged()
        {
            ConnectionChanged?.Invoke(this, new EventArgs());
        }

        protected internal void OnPropertyChanged(string propertyname)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyname));
        }

        protected internal void OnNotify(string message)
        {
            NotificationSent?.Invoke(this, new NotifyEventArgs(message));
        }

        protected internal void OnNotify(string message,object parameter)
        {
            NotificationSent?.Invoke(this, new NotifyEventArgs(message, parameter));
        }

        protected internal void OnNotify(string message, object parameter, NotificationLevel level)
        {
            NotificationSent?.Invoke(this, new NotifyEventArgs(message, parameter,level));
        }

        protected internal void OnLogMessage(LogMessages message, object data)
        {
            LogMessage?.Invoke(this, new LogMessageEventArgs(message, data));
        }

        public bool BatchInProgress
        {
            get { return CurrentBatch != null; }
        }

        public bool IsConnected()
        {
            return rfid != null && rfid.IsConnected;
        }

        public bool HasChecksum
        {
            get
            {
                return rfid?.HasChecksum ?? false;
            }
        }

        public bool HasTagType
        {
            get
            {
                return rfid?.HasTagType ?? false;
            }
        }

        public string RfidFirmware
        {
            get
            {
                return ConnectedReader?.Firmware;
            }
        }

        public string GetPortName()
        {
            return rfid?.Portname;
        }

        public bool IsAutoScanning
        {
            get
            {
                return currentSoftwareTrigger != null;
            }
        }

        public Commandset ConnectedReader
        {
            get
            {
                return rfid?.ConnectedReader;
            }
        }

        public CustomNameFileDTO CustomNameFile { get; private set; }

        public Batch CurrentBatch { get; private set; }

        
        /// <summary>
        /// Does nothing while a connection object exists. setupReaderSuccess turns true only after
        /// a successful connect, so a reader left unconnected, or an exception before that point,
        /// ends in Disconnect and rfid is null again; an exception after it is caught and also
        /// disconnects.
        /// </summary>
        public void Connect(string port)
        {
            bool setupReaderSuccess = false;
            if (rfid == null)
            {
                try
                {
                    rfid = new Communicator();
                    rfid.PropertyChanged += Rfid_PropertyChanged;
                    rfid.TagRead += Rfid_TagRead;
                    rfid.Connect(port);
                    if (!rfid.IsConnected)
                    {
                        OnNotify(ConnectFailed, port, NotificationLevel.Error);
                    }
                    else
                    {
                        setupReaderSuccess = true;

                        // A reader that does not send the tag type is asked to turn it on, and the
                        // view is notified only when that succeeds.
                        if (!rfid.ConnectedReader.HasTagType)
                        {
                            if (rfid.ConnectedReader.SetSendTagType(rfid, true))
                            {
                                OnNotify(SendTagTypeEnabled);
                            }
                        }
                        // A batch started before connecting gets its software trigger here, since
                        // StartBatch sets one up only when already connected.
                        if(BatchInProgress && ConnectedReader.SupportsSoftwareTrigger)
                        {
                            SetupForSoftwareTrigger();
                        }
                    }
                    
                    OnConnectionChanged();
                }
                catch (Exception)
                {
                    if (rfid != null)
                        Disconnect();
                    OnNotify(ConnectFailed, port, NotificationLevel.Error);
                }
                finally
                {
                    if (!setupReaderSuccess && rfid != null)
                        Disconnect();
                }
            }
        }

        /// <summary>
        /// Re-invokes itself on the owner's thread if needed, then forwards the reader's property
        /// name with an "Rfid." prefix, so a property X arrives as "Rfid.X".
        /// </summary>
        private void Rfid_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (owner.InvokeRequired)
            {
                owner.Invoke(new PropertyChangedEventHandler(Rfid_PropertyChanged), new object[] { sender, e });
                return;
            }
            OnPropertyChanged("Rfid." + e.PropertyName);
        }

        /// <summary>
        /// Also called by SoftwareTrigger_Finished with the trigger's result. A tag whose friendly
        /// string is already in the file only raises TagAlreadyAddedWarning and takes no batch
        /// name; otherwise it is added with the batch's next name, or an empty name when no batch
        /// runs.
        /// </summary>
        private void Rfid_TagRead(object sender, TagReadEventArgs e)
        {
            if (owner.InvokeRequired)
            {
                owner.Invoke(new TagReadEventHandler(Rfid_TagRead), new object[] { sender, e });
                return;
            }
            if (CustomNameFile.Contains(e.TagInfo.FriendlyString))
            {
                OnNotify(TagAlreadyAddedWarning, e.TagInfo.FriendlyString);
            }
            else
            {
                string customname = CurrentBatch?.GetNextName() ?? "";
                CustomNameFile.AddRecord(customname,e.TagInfo.FriendlyString, e.TagInfo.Type);
                OnPropertyChanged("BatchIndex");
                // If CheckEndOfBatch raises BatchFinished, the handler stops the batch and
                // CurrentBatch becomes null.
                if (CurrentBatch != null)
                {
                    CurrentBatch.CheckEndOfBatch();
                }
            }
        }

        /// <summary>
        /// Throws when there is no connection. A running software trigger is torn down before the
        /// reader disconnects; IOExceptions are swallowed, and rfid is cleared and
        /// ConnectionChanged raised even when disconnecting throws.
        /// </summary>
        public void Disconnect()
        {
            if(rfid == null)
            {
                throw new InvalidOperationException("Cannot disconnect when RFID is null.");
            }
            try
            {
                if(ConnectedReader != null)
                {
                    if (ConnectedReader.SupportsSoftwareTrigger)
                    {
                        if (currentSoftwareTrigger != null)
                        {
                            TearDownSoftwareTrigger();
                        }
                    }
                }
                rfid.Disconnect();
                rfid.Dispose();
            }
            catch (IOException){ }
            finally
            {
                rfid = null;
                OnConnectionChanged();
            }
        }

        /// <summary>
        /// Only one batch at a time. With a connected reader that supports the software trigger,
        /// trigger scanning starts at once; otherwise reads keep arriving through TagRead and still
        /// take names from the batch.
        /// </summary>
        public void StartBatch(int startValue, int size, string pattern, int stepSize)
        {
            if(BatchInProgress)
            {
                throw new InvalidOperationException("Cannot start batch when there is another batch in progress. Check BatchInProgress to call this method only when applicable.");
            }
            CurrentBatch = new Batch(startValue, size, pattern, stepSize);
            CurrentBatch.BatchFinished += BatchFinished;
            if(IsConnected())
            {
                if(ConnectedReader.SupportsSoftwareTrigger)
                {
                    SetupForSoftwareTrigger();
                }
            }
            OnPropertyChanged("BatchInProgress");
        }

        /// <summary>
        /// Unsubscribes the direct handler so that, while the batch runs, tags are handled only
        /// through SoftwareTrigger_Finished; TearDownSoftwareTrigger subscribes it again.
        /// </summary>
        private void SetupForSoftwareTrigger()
        {
            rfid.TagRead -= Rfid_TagRead;
            CheckStartNewSoftwareTrigger();
        }

        /// <summary>
        /// SoftwareTrigger_Error starts no new trigger, so this is how scanning resumes after an
        /// error.
        /// </summary>
        public void ContinueBatch()
        {
            CheckStartNewSoftwareTrigger();
        }

        /// <summary>
        /// While a batch runs, replaces any previous trigger with a fresh one, detaching its
        /// handlers before disposing it so it cannot call back. When no batch runs, it only clears
        /// the field, which ends the chain.
        /// </summary>
        private void CheckStartNewSoftwareTrigger()
        {
            if (BatchInProgress)
            {
                if (currentSoftwareTrigger != null)
                {
                    currentSoftwareTrigger.Finished -= SoftwareTrigger_Finished;
                    currentSoftwareTrigger.Error -= SoftwareTrigger_Error;
                    currentSoftwareTrigger.Dispose();
                }
                currentSoftwareTrigger = new SoftwareTrigger(rfid);
                currentSoftwareTrigger.Finished += SoftwareTrigger_Finished;
                currentSoftwareTrigger.Error += SoftwareTrigger_Error;
                currentSoftwareTrigger.Start(null);
            }
            else
            {
                currentSoftwareTrigger = null;
            }
        }

        /// <summary>
        /// A trigger that read a tag is handled like a direct read, then the next trigger starts;
        /// if that read ended the batch, the check finds no batch and the chain stops.
        /// </summary>
        private void SoftwareTrigger_Finished(object sender, SoftwareTriggerResult e)
        {
            if (e.TagRead && e.TagInfo != null)
            {
                Rfid_TagRead(sender, e);
            }
            CheckStartNewSoftwareTrigger();
        }

        /// <summary>
        /// Maps the trigger's error reason to one of the message keys above and notifies; no new
        /// trigger is started here.
        /// </summary>
        private void SoftwareTrigger_Error(object sender, SoftwareTrigger.ErrorEventArgs e)
        {
            string message = "";
            switch(e.Reason)
            {
                case ErrorReasons.ButtonPressed:
                    message = SoftwareTriggerButtonPressed;
                    break;
                case ErrorReasons.NoOrLowBattery:
                    message = SoftwareTriggerLowOrNoBattery;
                        break;
                case ErrorReasons.ReaderIsNotReady:
                    message = SoftwareTriggerReaderNotReady;
                    break;
            }
            OnNotify(message);
        }

        public void BatchFinished(object sender)
        {
            OnNotify(BatchCompletedMessage);
            StopBatch();
        }

        /// <summary>
        /// Throws when no batch runs. CurrentBatch is cleared first; the trigger is torn down and
        /// direct TagRead handling restored only while connected.
        /// </summary>
        public void StopBatch()
        {
            if(CurrentBatch == null)
            {
                throw new InvalidOperationException("Cannot stop batch if there is no current batch. Check BatchInProgress to ensure that this method is only called when applicable.");
            }
            CurrentBatch.BatchFinished -= BatchFinished;
            CurrentBatch = null;
            if(IsConnected())
            {
                TearDownSoftwareTrigger();
            }
            OnPropertyChanged("BatchInProgress");
        }

        /// <summary>
        /// Needs a connected reader, as ConnectedReader is read without a null check; both callers
        /// check this first. Resubscribes Rfid_TagRead only for readers with software trigger
        /// support, the same ones SetupForSoftwareTrigger unsubscribed it for.
        /// </summary>
        private void TearDownSoftwareTrigger()
        {
            if (currentSoftwareTrigger != null)
            {
                currentSoftwareTrigger.Finished -= SoftwareTrigger_Finished;
                currentSoftwareTrigger.Error -= SoftwareTrigger_Error;
                currentSoftwareTrigger.Dispose();
                currentSoftwareTrigger = null;
            }
            if(ConnectedReader.SupportsSoftwareTrigger)
            {
                rfid.TagRead += Rfid_TagRead;
            }
        }

        public void SetCustomName(string tagID, string customname)
        {
            CustomNameFile.SetCustomName(tagID, customname);
            OnPropertyChanged("CustomNames");
        }

        public void Dispose()
        {
            if(rfid != null)
            {
                rfid.Dispose();
            }
        }

        /// <summary>
        /// Replaces the whole file, whereas AppendFile merges and returns the count from
        /// AppendFromFile.
        /// </summary>
        public void LoadFile(string filepath)
        {
            CustomNameFile = CustomNameFileDTO.FromFile(filepath);
            OnPropertyChanged("CustomNames");
        }

        public int AppendFile(string filepath)
        {
            int count = CustomNameFile.AppendFromFile(filepath);
            OnPropertyChanged("CustomNames");
            return count;
        }

        public void SaveFile(string location, string filename)
        {
            CustomNameFile.SaveToFile(location, filename);
        }

        public void NewFile()
        {
            // The new file's separator is the first character of the default separator setting.
            CustomNameFile = CustomNameFileDTO.CreateNew(ProgramSettings.DefaultSeparator[0]);
            OnPropertyChanged("CustomNames");
        }

        /// <summary>
        /// Clears the current names, then fills the file when the download finishes. The handler is
        /// a local delegate so it can unsubscribe itself on its first call; on a worker thread it
        /// re-invokes itself on the owner thread and the second pass runs the body. Transponders
        /// already present are logged one by one and counted, so 3 duplicates give one DuplicateTag
        /// warning carrying 3.
        /// </summary>
        public void DownloadCustomNames()
        {
            NewFile();
            var download = new CustomNameDownload(rfid);
            CustomNameDownload.FinishedEventHandler downloadFinished = null;
            downloadFinished = delegate (object sender, List<Transponder> e)
            {
                download.Finished -= downloadFinished;
                if (owner.InvokeRequired)
                {
                    owner.Invoke(downloadFinished, new object[] { sender, e });
                    return;
                }
                int duplicateCount = 0;
                foreach (var transponder in e)
                {
                    if (!CustomNameFile.Contains(transponder.FriendlyString))
                    {
                        CustomNameFile.AddRecord(transponder.CustomName, transponder.FriendlyString, transponder.Type);
                    }
                    else
                    {
                        OnLogMessage(LogMessages.DuplicateTag,transponder.FriendlyString);
                        duplicateCount++;
                    }
                }
                if (duplicateCount > 0)
                    OnNotify(DuplicateTag, duplicateCount, NotificationLevel.Warning);
                OnPropertyChanged("CustomNames");
                // The download is disposed only after its results are merged on the owner thread.
                download.Dispose();
            };
            download.Finished += downloadFinished;
            download.Start(null);
        }

        /// <summary>
        /// Overwrites any existing file with the given text.
        /// </summary>
        public void SaveLogFile(string filename, string contents)
        {
            File.WriteAllText(filename, contents);
        }
    }
}
