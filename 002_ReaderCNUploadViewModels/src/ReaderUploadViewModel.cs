/*
 * Connects to an RFID reader on a named port, holds a custom-name file loaded from disk and
 * uploads its records to the reader. Connect creates the Communicator and keeps it only when the
 * reader answers and supports custom names; otherwise it tears everything down through Disconnect.
 * Outcomes reach the view through NotificationSent, ConnectionChanged and PropertyChanged. The
 * communicator's property changes are passed on through the owner form with an "Rfid." prefix.
 * Upload needs a successful Connect first and sends whatever CustomNameFile holds at that moment.
 */
using System;
using Generic_RFID.Utilities;
using Reader_CN_Processor.Models;
using Reader_CN_Upload.Views;
using System.ComponentModel;
using System.Windows.Forms;
using ApplicationShared.Interfaces;
using ApplicationShared.Models;
using ApplicationShared.Resources;

namespace Reader_CN_Upload.ViewModels
{
    class ReaderUploadViewModel:IDisposable, INotifyPropertyChanged, IConnectionModel, INotify
    {
        /// <summary>
        /// A null value means no connection; only Connect sets it and Disconnect clears it.
        /// </summary>
        private Communicator rfid;
        public CustomNameFileDTO CustomNameFile{get;private set;}
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Null until a Connect call has received a reader from the communicator.
        /// </summary>
        public string RfidFirmware { get { return connectedReader?.Firmware; } }
        private Commandset connectedReader;
        private ReaderCNUploader owner;

        
        public bool CustomNamesEnabled
        {
            get
            {
                // False when there is no communicator or it reports no connected reader.
                return rfid?.ConnectedReader?.CustomNamesEnabled ?? false;
            }
        }
        public event ConnectionChangedEventHandler ConnectionChanged;

        private void OnConnectionChanged()
        {
          ConnectionChanged?.Invoke(this, new EventArgs());          
        }
        public event NotifyEventHandler NotificationSent;
        protected internal void OnNotify(string type)
        {
            NotificationSent?.Invoke(this, new NotifyEventArgs(type));
        }

        protected internal void OnNotify(string type, object parameter)
        {
            NotificationSent?.Invoke(this, new NotifyEventArgs(type,parameter));
        }

        protected internal void OnNotify(string type,object parameter,NotificationLevel level)
        {
            NotificationSent?.Invoke(this, new NotifyEventArgs(type,parameter,level));
        }



        public ReaderUploadViewModel(ReaderCNUploader owner)
        {
            this.owner = owner;
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }



        
        /// <summary>
        /// Called off the owner form's UI thread, the handler re-invokes itself there synchronously
        /// and returns, so PropertyChanged is raised only on that thread; a change to "IsConnected"
        /// is re-raised as "Rfid.IsConnected".
        /// </summary>
        private void Rfid_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (owner.InvokeRequired)
            {
                owner.Invoke(new PropertyChangedEventHandler(Rfid_PropertyChanged), new object[] { sender, e });
                return;
            }
            this.OnPropertyChanged("Rfid." + e.PropertyName);
        }



        public bool IsConnected()
        {
            return rfid != null && rfid.IsConnected;
        }
        public string GetPortName()
        {
            // An empty string stands for no connection.
            return rfid?.Portname??"";
        }

        /// <summary>
        /// Notification type strings for OnNotify; the port name or the firmware goes along as the
        /// parameter.
        /// </summary>
        public const string ConnectFailed = "CONNECT_FAILED";
        public const string ReaderCustomnamesNotSupported = "READER_CUSTOMNAMES_NOT_SUPPORTED";

        /// <summary>
        /// Does nothing while a communicator exists, so a second call without Disconnect is
        /// ignored. The connection is kept only if the reader is connected and supports custom
        /// names; every other outcome ends in Disconnect through the finally block.
        /// </summary>
        public void Connect(string portname)
        {
            bool success=false;

            if (rfid == null)
            {
                try
                {
                    rfid = new Communicator();
                    rfid.PropertyChanged += Rfid_PropertyChanged;
                    connectedReader = rfid.Connect(portname);
                    // Raised before the outcome is checked, so listeners hear of a failed attempt
                    // too, followed by a second ConnectionChanged from Disconnect.
                    this.OnPropertyChanged("Rfid.ConnectedReader");
                    this.OnConnectionChanged();
                    if (!rfid.IsConnected)
                    {
                        string message = string.Format(MyStrings.Instance.ErrorConnectFailed, portname);
                        OnNotify(message);
                    }
                    else if (!connectedReader.SupportsCustomNames)
                    {
                        // The finally block's Disconnect then does nothing, because rfid is
                        // already null.
                        Disconnect();
                        OnNotify(ReaderCustomnamesNotSupported, connectedReader.Firmware, NotificationLevel.Error);
                    }
                    else
                        success = true;
                }
                catch (Exception)
                {
                    // Any exception from creating the communicator or connecting is reported as a
                    // connect failure for that port.
                    OnNotify(ConnectFailed, portname, NotificationLevel.Error);
                }
                finally
                {
                    if (!success)
                        Disconnect();
                }

            }
        }

        /// <summary>
        /// An IOException from closing the port is swallowed; in every case rfid is cleared and
        /// ConnectionChanged is raised, and exceptions of other types still propagate after that.
        /// </summary>
        public void Disconnect()
        {
            if (rfid != null)         
                try
                {                    
                    rfid.Disconnect();
                    rfid.Dispose();                    
                }
                catch (System.IO.IOException) { }
                finally
                {
                    rfid = null;
                    this.OnConnectionChanged();
                }
                
            
        }

        /// <summary>
        /// The first file replaces CustomNameFile and each later one is appended to it. If any file
        /// fails, CustomNameFile becomes null and the exception is rethrown, so no PropertyChanged
        /// is raised. An empty array leaves the file unchanged but still raises the event.
        /// </summary>
        public void LoadFiles(String[] files)
        {
            for (int i = 0; i < files.Length; i++)
                try
                {
                    if (i == 0)
                        CustomNameFile = CustomNameFileDTO.FromFile(files[0]);
                    else
                        CustomNameFile.AppendFromFile(files[i]);
                }
                catch (Exception e)
                { CustomNameFile = null;
                    throw e;                    
                }
            OnPropertyChanged("CustomNameFile");
        }
               
        public void LoadFile(string filepath)
        {
            // If reading throws, the assignment does not happen and the previous file stays in
            // place.
            CustomNameFile = CustomNameFileDTO.FromFile(filepath);
            OnPropertyChanged("CustomNameFile");
        }

        /// <summary>
        /// Steps run in this order: set the erase flag in the reader config, clear all names if
        /// asked, then send the records inside a start/stop batch. Replies to the config, clear and
        /// batch commands are not checked; only the per-record replies affect the result.
        /// </summary>
        public bool Upload(bool erase)
        {
            // Without a reader nothing is sent, which counts as a failed upload.
            bool success = rfid != null;
            if (rfid!=null)           
                try
                {
                    if (connectedReader.SupportsCustomNames)
                    {
                        String commandText = connectedReader.GetConfig;
                        string resultstr = new string(rfid.DoCommand(commandText));
                        // The config reply carries its first byte as two hex digits at positions
                        // 1–2. The CN_Erase flag is ORed into that byte, which is then written
                        // back as two uppercase hex digits followed by the next 26 characters,
                        // giving a 28-character value. An error reply, or one shorter than 29
                        // characters, throws here and fails the upload below.
                        byte firstbyteValue = byte.Parse(resultstr.Substring(1, 2), System.Globalization.NumberStyles.HexNumber);

                        firstbyteValue |= (byte)CustomNamesStatusFlags.CN_Erase;

                        string value = firstbyteValue.ToString("X2") + resultstr.Substring(3, 26);
                        commandText = connectedReader.SetConfig(value);
                        resultstr = new string(rfid.DoCommand(commandText));
                    }
                   
                    if (erase)
                    {
                        String commandText = connectedReader.ClearCustomNames();
                        var resultstr = new string(rfid.DoCommand(commandText));
                        
                    }
                         
                    // No batch is opened when there is no file or it has no records.
                    if (CustomNameFile!=null && CustomNameFile.HasAny)
                    {
                        string commandText = connectedReader.StartBatch();
                        var resultstr = new string(rfid.DoCommand(commandText));

                        bool continueUploading = true;
                        
                        for (int r=0; r<CustomNameFile.CustomNameRecords.Count && continueUploading;r++)
                        {
                            CustomNameRecordDTO  cnr = CustomNameFile.CustomNameRecords[r];
                            commandText = connectedReader.UploadCustomName((byte)cnr.TransponderType.Type, cnr.TransponderID, cnr.CustomName);
                           
                            bool success2 = false;
                            // A null reply counts as no answer and is retried, up to 100 times.
                            // The first non-null reply ends the retries. If all 100 attempts
                            // return null, the remaining records are stopped as for a refused one
                            // and Upload returns false.
                            for (int i = 0; i < 100  && !success2; i++)
                            {
                                char[] result2 = rfid.DoCommand(commandText);
                                if (result2 != null)
                                {
                                    success2 = true;
                                    // Any non-null reply other than "sOK" stops the remaining
                                    // records and fails the upload.
                                    if (new string(result2) != "sOK")
                                    {  
                                        continueUploading = false;
                                        success = false;
                                        
                                    }
                                }
                            }
                            if (!success2)
                            {
                                continueUploading = false;
                                success = false;
                            }
                        }
                        
                        // Sent whether or not a record failed, so every opened batch is closed
                        // unless an exception ends the upload first.
                        commandText =  connectedReader.StopBatch();
                        resultstr = new string(rfid.DoCommand(commandText));
                    }

                }
                // A broken link (Mono reports a reader gone from the port as a write timeout), or
                // a config reply that cannot be read, fails the upload.
                catch (Exception e) when (e is System.IO.IOException || e is TimeoutException
                    || e is ArgumentOutOfRangeException || e is FormatException)
                {
                    // Exceptions of other types are not caught here and reach the caller.
                    success = false;
                }
            return success;
          }


        /// <summary>
        /// Disposing only disconnects, which also raises ConnectionChanged when a communicator was
        /// held.
        /// </summary>
        public void Dispose()
        {
            Disconnect();
            
        }

        public void SetFile(CustomNameFileDTO file)
        {
              // Unlike LoadFile and LoadFiles, this raises no PropertyChanged, so bound views are
              // not told of the new file.
              this.CustomNameFile=file;
            
        }
    }
}
