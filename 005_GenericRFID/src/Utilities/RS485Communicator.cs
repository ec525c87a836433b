using System;
using System.Collections.Generic;
using System.Timers;
using System.IO.Ports;
using System.Threading;
using System.Text;
using System.ComponentModel;
using System.Collections.Concurrent;
using DLE;

namespace Generic_RFID.Utilities
{
    /// <summary>
    /// RS485Communicator handles the communication between the software and an RFID translator device connected
    /// to a COM port on the computer.
    /// </summary>
    public class RS485Communicator : IDisposable
    {
        /// <summary>
        /// To be subscribed to, invoked when a new transponder is read
        /// </summary>
        public delegate void TagReadEventHandler(byte[] transponderID, byte transponderType, byte unitFrom);

        /// <summary>
        /// Raised on the serial port's event thread, with the unit number the packet came from.
        /// </summary>
        public event TagReadEventHandler TagRead;
        public event PropertyChangedEventHandler PropertyChanged;

        private SerialPort m_port;
        
        private int m_numReadersFound = 0;
        /// <summary>
        /// Set to true once the connect window ends with at least one unit found.
        /// </summary>
        public bool Working
        {
            get { return m_working; }
            set
            {
                m_working = value;
                OnPropertyChanged(nameof(Working));
            }
        }
        private bool m_working;

        public bool IsInitializing
        {
            get { return m_isInitializing; }
            set
            {
                m_isInitializing = value;
                OnPropertyChanged(nameof(IsInitializing));
            }
        }
        private bool m_isInitializing;

        DLE.DLE8bit m_dle = new DLE.DLE8bit();
        private List<RfidUnit> m_connectedUnits = new List<RfidUnit>();
        private List<RfidUnit> m_newConnectedUnits = new List<RfidUnit>();
        /// <summary>
        /// Five seconds after Connect, this decides whether any unit answered on this port.
        /// </summary>
        private System.Timers.Timer connectTimeout = new System.Timers.Timer(5000);
        /// <summary>
        /// Once units are found, the line is rechecked every five seconds.
        /// </summary>
        private System.Timers.Timer m_checkConnectionTimer = new System.Timers.Timer(5000);

        /// <summary>
        /// Counts checks in a row in which no unit answered. Five in a row end the connection.
        /// </summary>
        int numConsecutiveTotalDisconnects;
        private RfidStates m_currentRfidState = RfidStates.Disconnected;
        List<byte> m_rfidData = new List<byte>();
        Thread threadBroadcastFirmwareRequest;
        /// <summary>
        /// Set to true in CheckIfUnitsHaveChanged. After that, broadcasts and checks stop until
        /// the next Connect.
        /// </summary>
        bool totalDisconnect;

        public bool IsConnected
        {
            get
            {
                return m_port != null && m_port.IsOpen;
            }
        }

        /// <summary>
        /// The first data byte must be one of these values for a packet to be raised as a tag;
        /// anything else is dropped.
        /// </summary>
        int[] m_validTransponderTypes = new int[] { 128, 64, 32, 19, 21, 23, 8, 9, 12, 13, 15, 1 }; 

        /// <summary>
        /// This is the whole 'V' reply from the first unit found, or "unknown" when none has
        /// answered yet.
        /// </summary>
        public string FirstFirmwareVersion
        {
            get
            {
                if (m_connectedUnits.Count > 0)
                {
                    return m_connectedUnits[0].FirmwareVersion;
                }

                return "unknown";
            }
        }
        public string Portname
        {
            get
            {
                return m_port?.PortName ?? "";
            }
        }
        public int NumReadersFound
        {
            get { return m_numReadersFound; }
            set
            {
                m_numReadersFound = value;
                OnPropertyChanged(nameof(NumReadersFound));
            }
        }
        /// <summary>
        /// Constructor
        /// </summary>
        public RS485Communicator()
        {
            // When no unit has answered, the port is closed and connecting has failed. Otherwise
            // initialisation ends and the connection checks begin.
            connectTimeout.Elapsed += (s, e) => {
                //this handles what happens after a COM port has been found. If after 5 seconds there are connected 
                //units then it has found the correct port, else connect fails
                if (m_port != null)
                {
                    if (m_connectedUnits.Count == 0)
                    {
                        Working = false;
                        IsInitializing = false;
                        connectTimeout.Stop();
                        m_port.Close();
                    }
                    else
                    {
                        Working = true;
                        IsInitializing = false;
                        connectTimeout.Stop();
                        //successful connection, start checking for disconnects
                        m_checkConnectionTimer.Start();
                    }
                }
            };

            // The check stops its own timer while it runs so that checks do not overlap. It
            // restarts only while the state is not Disconnected.
            m_checkConnectionTimer.Elapsed += (s, e) =>
            {
                if(totalDisconnect == false)
                {
                    m_checkConnectionTimer.Stop();
                    if (m_port != null && m_port.IsOpen && !m_isInitializing)
                    {
                        CheckIfUnitsHaveChanged();
                        RequestFirmwareVersionFromReaders();
                        if (m_currentRfidState != RfidStates.Disconnected)
                        {
                            //totalDisconnect is false, and the port is still open, keep checking
                            m_checkConnectionTimer.Start();
                        }
                    }
                }
            };
        }        
        /// <summary>
        /// Cleans up the SerialComm object and releases the COM port
        /// </summary>
        public void Dispose()
        {
            // Aborts the broadcast thread so that it does not keep writing to the closed port.
            if(m_port != null)
            {
                m_port.Close();
                m_port.Dispose();
            }
            if(connectTimeout != null)
            {
                connectTimeout.Stop();
            }
            if(m_checkConnectionTimer != null)
            {
                m_checkConnectionTimer.Stop();
            }
            if(threadBroadcastFirmwareRequest != null)
            {
                threadBroadcastFirmwareRequest.Abort();
            }
        }

        /// <summary>
        /// Opens the port connection and sends the firmware request to check if it is a valid RS485 device
        /// </summary>
        /// <param name="portname"></param>
        public void Connect(string portname)
        {
            // A port object is reused if one exists. The line runs at 19200 baud.
            if(m_port == null)
            {
                m_port = new SerialPort(portname)
                {
                    BaudRate = 19200
                };

                m_port.DataReceived += Port_DataReceived;
            }
            if (m_port != null && !m_port.IsOpen)
            {
                try
                {
                    m_port.Open();
                    MonoDataReceivedPoller.Start(m_port, Port_DataReceived);

                    // The count, the units and the failures of an earlier connection are reset
                    // and the five-second window started before broadcasting, so that the window
                    // covers the replies.
                    NumReadersFound = 0;
                    m_connectedUnits.Clear();
                    totalDisconnect = false;
                    numConsecutiveTotalDisconnects = 0;
                    IsInitializing = true;
                    connectTimeout.Start();

                    RequestFirmwareVersionFromReaders();
                    RequestFirmwareVersionFromHandhelds();
                }
                catch (Exception ex)
                {
                    // The port is dropped before the exception goes to the caller, so a later
                    // Connect starts fresh.
                    Disconnect();
                    throw ex;
                }
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Closes the port 
        /// </summary>
        public void Disconnect()
        {
            try
            {
                // The state is set first so that packets arriving during the close are ignored.
                m_currentRfidState = RfidStates.Disconnected;
                m_port.DataReceived -= Port_DataReceived;
                m_port.Close();
                m_checkConnectionTimer.Stop();
            }
            catch (System.IO.IOException)
            { }
            catch (Exception)
            { }//ignore
            finally
            {
                // m_port is always cleared, even if closing fails, so Connect builds a new port
                // next time.
                m_port = null;
            }
        }

        private void OnTagRead(byte[] transponderID, byte transponderType, byte unitFrom)
        {
            TagRead?.Invoke(transponderID, transponderType, unitFrom);
        }

        /// <summary>
        /// Broadcasts to the RS485 line for firmware version to check for units on the line
        /// </summary>
        private void RequestFirmwareVersionFromReaders()
        {
            // With no known units, the state goes back to Unverified so that the first firmware
            // reply moves it to Connected. Otherwise m_newConnectedUnits is emptied to collect
            // the units that answer this round.
            if (m_connectedUnits.Count == 0)
                {
                    m_currentRfidState = RfidStates.Unverified;
                    m_connectedUnits.Clear();
                }
                else
                {
                    m_newConnectedUnits.Clear();
                }

                // Only one broadcast thread runs at a time. A call made while it is running only
                // resets the lists.
                if(threadBroadcastFirmwareRequest == null || !threadBroadcastFirmwareRequest.IsAlive)
                {
                    threadBroadcastFirmwareRequest = new Thread(BroadcastFirmwareRequest);
                    threadBroadcastFirmwareRequest.Start();
                }
        }

        /// <summary>
        /// Broadcasts to the RS485 line for firmware version to check for handheld units on the line
        /// </summary>
        private void RequestFirmwareVersionFromHandhelds()
        {
            if (m_connectedUnits.Count == 0)
            {
                m_currentRfidState = RfidStates.Unverified;
                m_connectedUnits.Clear();
            }
            else
            {
                m_newConnectedUnits.Clear();
            }

            // This uses the same thread and broadcast as the reader request. When Connect calls it
            // straight after that request, it only resets the lists.
            if (threadBroadcastFirmwareRequest == null || !threadBroadcastFirmwareRequest.IsAlive)
            {
                threadBroadcastFirmwareRequest = new Thread(BroadcastFirmwareRequest);
                threadBroadcastFirmwareRequest.Start();
            }
        }

        /// <summary>
        /// Broadcasts five times, 500 ms apart, which takes about 2.5 s and fits inside the
        /// five-second connect window. A failed write is ignored and the loop goes on.
        /// </summary>
        private void BroadcastFirmwareRequest()
        {
            for (int i = 0; i < 5; i++)   // broadcast firmware request 5 times with a 0.5 second delay between each loop
            {
                if (totalDisconnect == true)
                {//this variable can be set while were waiting, if so stop broadcasting
                    break;
                }

                try
                {
                    List<byte> packet = new List<byte>();
                    packet.Add((byte)'V');
                    packet = m_dle.PrepareRS485Packet(0,0,packet);//00 for the ToUnit so that it broadcasts to all units. 0 for the fromUnit so it knows where its from, we can ignore this in rs232 comms
                    m_port.Write(packet.ToArray(), 0, packet.Count);
                    Thread.Sleep(500);
                }
                catch
                { }//ignore if port closed
            }
        }

        private void BroadcastFirmwareRequestForHandhelds()
        {
            for (int i = 0; i < 5; i++)   // broadcast firmware request 5 times with a 0.5 second delay between each loop
            {
                if (totalDisconnect == true)
                {//this variable can be set while were waiting, if so stop broadcasting
                    break;
                }

                try
                {
                    List<byte> packet = new List<byte>();
                    packet.Add((byte)'V');
                    packet = m_dle.PrepareRS485Packet(0, 0, packet);//00 for the ToUnit so that it broadcasts to all units. 0 for the fromUnit so it knows where its from, we can ignore this in rs232 comms
                    m_port.Write(packet.ToArray(), 0, packet.Count);
                    Thread.Sleep(500);
                }
                catch
                { }//ignore if port closed
            }
        }


        /// <summary>
        /// This checks to see if the units connected have changed then continues checking. If its been a few times
        /// that no units are connected, it could be just one response failed, but if it happens repeatedly alert
        /// that all the readers are disconnected
        /// </summary>
        private void CheckIfUnitsHaveChanged()
        {
            if(totalDisconnect != true)
            {
                // A check in which no unit answered adds to the run of failures; a check in which
                // any unit answered ends it.
                if(m_newConnectedUnits.Count != m_connectedUnits.Count)
                {
                    if(m_newConnectedUnits.Count == 0)
                    {
                        numConsecutiveTotalDisconnects++;

                        if(numConsecutiveTotalDisconnects >= 5)
                        {
                            totalDisconnect = true;
                            m_checkConnectionTimer.Stop();
                            Disconnect();
                        }
                    }
                    else
                    {
                        numConsecutiveTotalDisconnects = 0;
                    }
                }
                else
                {
                    numConsecutiveTotalDisconnects = 0;
                }
            }       
        }

        /// <summary>
        /// FirmwareReceived gets passed the information received from port_data_received. It adds the new units expecting 
        /// firmware responses, or checks off the responses to keep track of whats happening on the line... FirmwareReceived handles 
        /// it so port_data_received isn't bogged down with the logic.
        /// </summary>
        /// <param name="unitNumber"></param>
        /// <param name="firmwareVersion"></param>
        private void FirmwareReceived(byte unitNumber, string firmwareVersion)
        {
            // While initialising, each new UnitID is added once and NumReadersFound is raised.
            // Repeated replies from the same unit are ignored.
            if (m_isInitializing)
            {
                //we're still in the process of finding all the units that are connected. add new units
                bool found = false;
                for (int i = 0; i < m_connectedUnits.Count; i++)
                {
                    if (m_connectedUnits[i].UnitID == unitNumber)//we've found it. we don't need to keep adding it because it exists already.
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)//was not found, add new unit
                {
                    m_connectedUnits.Add(new RfidUnit(unitNumber, firmwareVersion));
                    NumReadersFound = m_connectedUnits.Count;
                    OnPropertyChanged(nameof(FirstFirmwareVersion));
                    OnPropertyChanged(nameof(IsConnected));
                                       
                }
            }
            else
            {
                //we're done looking for open units, now we're checking to make sure the ones we know about are still connected
                //nothing will change, but if an amp or the translator board goes off, the IDs wont result and this class will know
                bool found = false;
                // After initialising, each unit that answers this round goes once into
                // m_newConnectedUnits, which CheckIfUnitsHaveChanged compares by count with the
                // known units.
                for (int i = 0; i < m_newConnectedUnits.Count; i++)
                {
                    if (m_newConnectedUnits[i].UnitID == unitNumber)//we've found it, do nothing
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    //this unit has not answered yet this round, add it to this round's list
                    m_newConnectedUnits.Add(new RfidUnit(unitNumber, firmwareVersion));
                }
            }
        }

        /// <summary>
        /// This is the main logic for parsing the data received from the RS485 line.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        void Port_DataReceived(object sender, SerialDataReceivedEventArgs args)
        {
            // Bytes are fed in one at a time. m_rfidData keeps a partial packet across events and
            // is cleared once CheckDlePacket reports a whole one.
            DLE.DLE8bit dle = new DLE.DLE8bit();
            byte fromUnit = 0;
            byte command = 0;
            List<byte> data = new List<byte>();

            while (m_port.BytesToRead > 0)
            {
                byte newData = (byte)m_port.ReadByte();
                m_rfidData.Add(newData);

                if (dle.CheckDlePacket(m_rfidData, ref fromUnit, ref command, ref data))
                {
                    m_rfidData.Clear();
                    switch (m_currentRfidState)
                    {
                        // Packets that arrive while disconnected are discarded.
                        case RfidStates.Disconnected:
                            break;
                        // Only a 'V' reply counts here, so tag packets are dropped until the first
                        // unit answers.
                        case RfidStates.Unverified:
                            //if we havent found any other units yet, the only thing that matters in this port_data_received is if a unit responds
                            if (data[0] == (byte)'V')
                            {//was a firmware respose
                                // The firmware string is the whole reply decoded as UTF-8,
                                // including the leading 'V'.
                                string firm = Encoding.UTF8.GetString(data.ToArray()); ;
                                FirmwareReceived(fromUnit, firm);
                                m_currentRfidState = RfidStates.Connected;
                            }

                            break;
                        case RfidStates.Connected:
                            if (data[0] == (byte)'V')
                            {//was a firmware respose, checking again just reinforces that its correct
                                string firm = Encoding.UTF8.GetString(data.ToArray()); ;
                                FirmwareReceived(fromUnit, firm);
                            }
                            else
                            {//its not CMD_GET_FIRMWARE
                                //its an actual rfid tag
                                bool validTransponderType = false;
                                for(int i = 0; i < m_validTransponderTypes.Length && data[0] != (byte)'V' && !validTransponderType; i++)
                                {//checks to make sure the transponder type was found in the list of valid types
                                    if (m_validTransponderTypes[i] == data[0])
                                    {
                                        validTransponderType = true;
                                    }
                                }

                                if (data[0] != (byte)'V' && validTransponderType == true)
                                {
                                    // The first byte is the tag type and the rest is the ID. For
                                    // example, [0x20, 0xAB, 0xCD] gives type 32 and ID AB CD.
                                    byte[] transponder = new byte[data.Count - 1];//data includes control bytes
                                    for (int i = 1; i < data.Count; i++)
                                        transponder[i - 1] = data[i];

                                    OnTagRead(transponder, data[0], fromUnit);
                                }
                            }

                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Disconnected ignores packets, Unverified waits for a first firmware reply, and Connected
        /// accepts firmware replies and tags.
        /// </summary>
        private enum RfidStates
        {
            Disconnected,
            Unverified,
            Connected
        }
    }
}
