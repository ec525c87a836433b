using System;

namespace ApplicationShared.Models
{
    public delegate void ConnectionChangedEventHandler(object sender, EventArgs e);

    /// <summary>
    /// A model the COM-port ribbon connects and disconnects, and whose connection changes it
    /// follows.
    /// </summary>
    public interface IConnectionModel
    {
        event ConnectionChangedEventHandler ConnectionChanged;

        void Connect(string port);

        void Disconnect();

        bool IsConnected();
    }
}
