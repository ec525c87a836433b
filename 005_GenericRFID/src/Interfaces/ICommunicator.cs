/*
 * Contract for a serial-port link: connecting to a named port yields a Commandset, then it writes
 * strings, handles received data and checks frames.
 */
using System.Collections.Generic;
using System.IO.Ports;

namespace Generic_RFID.Interfaces
{
    interface ICommunicator
    {
        Utilities.Commandset Connect( string port );

        void Disconnect();

        bool Write( string data );

        void DataReceived( object sender, SerialDataReceivedEventArgs e );

        bool IsValidFrame(List<char> theFrame, out byte tagType, out byte[] tagID);
    }
}
