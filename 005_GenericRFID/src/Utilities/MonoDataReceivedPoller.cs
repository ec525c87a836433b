using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Threading;

namespace Generic_RFID.Utilities
{
    /// <summary>
    /// Mono's SerialPort never raises DataReceived. Started right after Open(), this polls the
    /// open port on a background thread when running on Mono and calls the handler while bytes are
    /// waiting, one call at a time, until the port closes. Elsewhere it does nothing.
    /// </summary>
    public static class MonoDataReceivedPoller
    {
        static readonly HashSet<SerialPort> polled = new HashSet<SerialPort>();

        public static void Start(SerialPort port, SerialDataReceivedEventHandler handler)
        {
            if (Type.GetType("Mono.Runtime") == null)
                return;
            lock (polled)
            {
                // A port that is closed and opened again keeps the poller it still has.
                if (!polled.Add(port))
                    return;
            }
            var args = (SerialDataReceivedEventArgs)Activator.CreateInstance(typeof(SerialDataReceivedEventArgs),
                BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { SerialData.Chars }, null);
            new Thread(() =>
            {
                while (true)
                {
                    lock (polled)
                    {
                        if (!port.IsOpen)
                        {
                            polled.Remove(port);
                            return;
                        }
                    }
                    try
                    {
                        if (port.BytesToRead > 0)
                            handler(port, args);
                    }
                    // The device behind the port is gone (the other end of a pty closed, a USB
                    // device unplugged): no more bytes can come, so polling ends.
                    catch (IOException)
                    {
                        lock (polled) polled.Remove(port);
                        return;
                    }
                    // Closing the port under a running handler ends it; anything else is the
                    // handler's own fault and is raised as on the port's event thread.
                    catch (Exception) when (!port.IsOpen)
                    {
                    }
                    Thread.Sleep(10);
                }
            }) { IsBackground = true, Name = "DataReceived poller " + port.PortName }.Start();
        }
    }
}
