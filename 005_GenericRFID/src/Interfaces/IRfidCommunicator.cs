using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO.Ports;

namespace Generic_RFID.Interfaces
{
    /// <summary>
    /// Raised for each tag read. The args carry the Transponder.
    /// </summary>
    public delegate void TagReadEventHandler( object sender, TagReadEventArgs e );

    /// <summary>
    /// Property changes are reported through INotifyPropertyChanged. Dispose should release the
    /// serial port.
    /// </summary>
    public interface IRfidCommunicator : INotifyPropertyChanged, IDisposable
    {
        event TagReadEventHandler TagRead;

        /// <summary>
        /// Connect to the specified port
        /// </summary>
        /// <param name="port">The name of the port to connect to</param>
        void Connect( string port );

        void Disconnect();

        bool IsConnected();

        /// <summary>
        /// True while a connection is still being set up, before IsConnected.
        /// </summary>
        bool IsConnecting();

        bool HasTagType();
        
        /// <summary>
        /// Get the firmware version
        /// </summary>
        /// <returns>The firmware version of the connected reader</returns>
        string GetFirmware();

        string GetPortname();

        /// <summary>
        /// Called when data was received on the serial port. Force a parse
        /// of the received data.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event arguments</param>
        void DataReceived( object sender, SerialDataReceivedEventArgs e );

        bool HasChecksum();

        /// <summary>
        /// Ask the reader to send its configuration
        /// </summary>
        void RequestConfiguration();

        /// <summary>
        /// Called when the reader replies with configuration or firmware data
        /// </summary>
        /// <param name="data"></param>
        void ConfigurationReceived( List<char> data );

        /// <summary>
        /// Custom name upload is only possible when this returns true.
        /// </summary>
        bool CanDoCustomNameUpload();

        /// <summary>
        /// Returns the command set of the connected reader.
        /// </summary>
        IReaderCommandSet GetCurrentCommandSet();

        void Write( string data );
    }
}
