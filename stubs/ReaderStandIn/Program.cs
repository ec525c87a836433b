// Starts a reader stand-in (see ReaderServer and Rs485Server) on a pty link and feeds it the
// lines typed on standard input.
using System;
using System.Linq;
using System.Threading;

namespace ReaderStandIn
{
    public interface IStandIn
    {
        string Help { get; }
        void Start(string linkPath);
        void Stop();
        string Feed(string typed);
    }

    static class Program
    {
        const string Usage = "ReaderStandIn.exe [--6xx | --6xxm] [--no-type] [--no-checksum] [--link PATH]\n"
            + "ReaderStandIn.exe --rs485 UNIT... [--link PATH]          (PATH defaults to /dev/ttyUSB0)";

        static int Main(string[] args)
        {
            int link = Array.IndexOf(args, "--link");
            string linkPath = link >= 0 && link + 1 < args.Length ? args[link + 1] : "/dev/ttyUSB0";
            IStandIn standIn;
            if (args.Contains("--rs485"))
            {
                byte[] units = args.Where(a => byte.TryParse(a, out _)).Select(byte.Parse).ToArray();
                if (units.Length == 0) { Console.Error.WriteLine(Usage); return 1; }
                standIn = new Rs485Server(units);
            }
            else
            {
                var model = args.Contains("--6xxm") ? ReaderModel.L6xxMulti : args.Contains("--6xx") ? ReaderModel.L6xx : ReaderModel.L57x;
                standIn = new ReaderServer(model, !args.Contains("--no-type"), !args.Contains("--no-checksum"));
            }

            standIn.Start(linkPath);
            Console.CancelKeyPress += (s, e) => standIn.Stop();
            Console.WriteLine("Reader stand-in on " + linkPath + ". " + standIn.Help);
            string typed;
            while ((typed = Console.ReadLine()) != null && typed != "quit")
                Console.WriteLine(standIn.Feed(typed));
            // With input at its end (started in the background), it keeps answering until killed.
            if (typed == null) Thread.Sleep(Timeout.Infinite);
            standIn.Stop();
            return 0;
        }
    }
}
