using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using Microsoft.Win32;

namespace HandheldSettings
{
    /// <summary>
    /// Watches for USB CDC devices with the given vendor/product ids, found as Windows records
    /// them: every device instance under HKLM\SYSTEM\CurrentControlSet\Enum\USB\VID_xxxx&amp;PID_xxxx
    /// holds its port name in "Device Parameters"\PortName, and counts only while that port is
    /// among SerialPort.GetPortNames(). A timer checks on the UI thread; with exactly one device
    /// its port is opened and every byte received is passed on through OnDataReceived.
    /// </summary>
    public class UsbCdcCommunication
    {
        public class UsbCdcVidPid
        {
            public string Vid { get; private set; }
            public string Pid { get; private set; }

            public UsbCdcVidPid(string vid, string pid)
            {
                Vid = vid;
                Pid = pid;
            }
        }

        public delegate void DataReceived(object sender, SerialDataReceivedEventArgs e);
        public delegate void AddCdcDevice(int numberOfDevices, string[] addedPortNames);
        public delegate void RemoveCdcDevice(int numberOfDevices, string[] removedPortNames);
        public delegate void NoCdcDevice();

        /// <summary>
        /// Raised on the port's receive thread with the open SerialPort as sender.
        /// </summary>
        public event DataReceived OnDataReceived;
        public event AddCdcDevice OnAddCdcDevice;
        public event RemoveCdcDevice OnRemoveCdcDevice;
        /// <summary>
        /// Raised when the first check after Start finds no device.
        /// </summary>
        public event NoCdcDevice OnNoCdcDevice;

        const string USB_ENUM_KEY = @"SYSTEM\CurrentControlSet\Enum\USB";
        const int CHECK_INTERVAL = 500;

        List<UsbCdcVidPid> m_vidPids;
        List<string> m_portNames = new List<string>();
        System.Windows.Forms.Timer m_checkTimer = new System.Windows.Forms.Timer();
        SerialPort m_port;
        bool m_firstCheck;
        bool m_checking;

        public UsbCdcCommunication(List<UsbCdcVidPid> vidPids)
        {
            m_vidPids = vidPids;
            m_checkTimer.Interval = CHECK_INTERVAL;
            m_checkTimer.Tick += (sender, e) => CheckDevices();
        }

        public void Start()
        {
            m_firstCheck = true;
            m_portNames.Clear();
            m_checkTimer.Start();
        }

        /// <summary>
        /// Stops watching for devices; an open port stays open, so commands under way finish.
        /// </summary>
        public void Stop()
        {
            m_checkTimer.Stop();
        }

        /// <summary>
        /// Stops watching and closes the port.
        /// </summary>
        public void Close()
        {
            Stop();
            ClosePort();
        }

        public void SendData(string data)
        {
            SerialPort port = m_port;
            if (port != null && port.IsOpen)
            {
                port.Write(data);
            }
        }

        /// <summary>
        /// Port names of the matching devices that are present now.
        /// </summary>
        List<string> FindPortNames()
        {
            List<string> portNames = new List<string>();
            string[] present = SerialPort.GetPortNames();
            foreach (UsbCdcVidPid vidPid in m_vidPids)
            {
                using (RegistryKey device = Registry.LocalMachine.OpenSubKey(USB_ENUM_KEY + "\\VID_" + vidPid.Vid + "&PID_" + vidPid.Pid))
                {
                    if (device == null)
                    {
                        continue;
                    }
                    foreach (string instance in device.GetSubKeyNames())
                    {
                        using (RegistryKey parameters = device.OpenSubKey(instance + "\\Device Parameters"))
                        {
                            string portName = parameters?.GetValue("PortName") as string;
                            if (portName != null && present.Contains(portName) && !portNames.Contains(portName))
                            {
                                portNames.Add(portName);
                            }
                        }
                    }
                }
            }
            return portNames;
        }

        void CheckDevices()
        {
            // A handler's message box runs a message loop, in which this timer ticks again.
            if (m_checking)
            {
                return;
            }
            m_checking = true;
            try
            {
                List<string> portNames = FindPortNames();
                string[] removed = m_portNames.Except(portNames).ToArray();
                string[] added = portNames.Except(m_portNames).ToArray();
                m_portNames = portNames;
                bool firstCheck = m_firstCheck;
                m_firstCheck = false;

                if (removed.Length > 0)
                {
                    if (m_port != null && removed.Contains(m_port.PortName))
                    {
                        ClosePort();
                    }
                    OnRemoveCdcDevice?.Invoke(portNames.Count, removed);
                }
                if (added.Length > 0)
                {
                    if (portNames.Count == 1)
                    {
                        OpenPort(portNames[0]);
                    }
                    OnAddCdcDevice?.Invoke(portNames.Count, added);
                }
                if (portNames.Count == 0 && firstCheck)
                {
                    OnNoCdcDevice?.Invoke();
                }
            }
            finally
            {
                m_checking = false;
            }
        }

        void OpenPort(string portName)
        {
            ClosePort();
            SerialPort port = new SerialPort(portName, 115200);
            port.DataReceived += port_DataReceived;
            try
            {
                port.Open();
            }
            catch (IOException)
            {
                return;
            }
            catch (UnauthorizedAccessException)
            {
                return;
            }
            m_port = port;
            // Mono's SerialPort never raises DataReceived: there the port is polled instead.
            Generic_RFID.Utilities.MonoDataReceivedPoller.Start(port, port_DataReceived);
        }

        void ClosePort()
        {
            SerialPort port = m_port;
            m_port = null;
            if (port != null)
            {
                port.DataReceived -= port_DataReceived;
                try
                {
                    port.Close();
                }
                catch (IOException)
                {
                    // the device is already gone
                }
            }
        }

        void port_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            OnDataReceived?.Invoke(sender, e);
        }
    }
}
