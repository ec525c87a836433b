using System;
using System.Threading;
using Generic_RFID.Models;
using Generic_RFID.Utilities;

namespace RS485Example
{
    /// <summary>
    /// Connects an RS485Communicator to the port given on the command line, prints the units that
    /// answer within its five-second window and then every tag read, until Enter is pressed.
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("Usage: RS485Example.exe PORT   (for example /dev/ttyUSB0 or COM3)");
                return 1;
            }

            using (var line = new RS485Communicator())
            {
                line.TagRead += (id, type, unit) =>
                    Console.WriteLine($"Unit {unit}: {new TransponderType(type)} {new Transponder(id, type).FriendlyString}");

                line.Connect(args[0]);
                Console.WriteLine("Looking for units on " + args[0] + " ...");
                while (line.IsInitializing)
                    Thread.Sleep(100);

                if (!line.Working)
                {
                    Console.WriteLine("No unit answered on " + args[0] + ".");
                    return 2;
                }
                Console.WriteLine($"Units found: {line.NumReadersFound}, first firmware: {line.FirstFirmwareVersion}");
                Console.WriteLine("Reading tags; press Enter to stop.");
                Console.ReadLine();
                line.Disconnect();
            }
            return 0;
        }
    }
}
