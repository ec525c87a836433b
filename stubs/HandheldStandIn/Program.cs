// Starts the handheld stand-in (see HandheldServer) on a pty link and answers the lines typed on
// standard input.
using System;
using System.Linq;
using System.Threading;
using Mono.Unix;
using Mono.Unix.Native;

namespace HandheldStandIn
{
    static class Program
    {
        const string Usage = "HandheldStandIn.exe [--bt | --ble] [--link PATH] [--vidpid VVVV:PPPP] [--codesum X.YY] [--mute]\n"
            + "  PATH defaults to /dev/ttyACM0, VVVV:PPPP to 04D8:FF97; --mute never answers.";

        static string Option(string[] args, string name, string fallback)
        {
            int i = Array.IndexOf(args, name);
            return i >= 0 && i + 1 < args.Length ? args[i + 1] : fallback;
        }

        static int Main(string[] args)
        {
            if (args.Contains("--help")) { Console.WriteLine(Usage); return 0; }
            string[] vidPid = Option(args, "--vidpid", "04D8:FF97").Split(':');
            var handheld = new HandheldServer(
                args.Contains("--bt") ? ExpansionClass.BluetoothClassic : args.Contains("--ble") ? ExpansionClass.Ble : ExpansionClass.None,
                Option(args, "--codesum", "2.11"), args.Contains("--mute"));
            handheld.StateChanged += state => Console.WriteLine(state);

            handheld.Start(Option(args, "--link", "/dev/ttyACM0"), vidPid[0], vidPid[1]);
            // Ctrl+C, kill or a closed terminal unplug it too.
            new Thread(() =>
            {
                UnixSignal.WaitAny(new[] { new UnixSignal(Signum.SIGINT), new UnixSignal(Signum.SIGTERM), new UnixSignal(Signum.SIGHUP) });
                handheld.Stop();
                Environment.Exit(0);
            }) { IsBackground = true }.Start();
            Console.WriteLine("Handheld stand-in on " + handheld.LinkPath + ". Type 'state' for its settings, 'quit' to unplug it.");
            string typed;
            while ((typed = Console.ReadLine()) != null && typed != "quit")
                Console.WriteLine(typed.Trim() == "state" ? handheld.State : "Type 'state' or 'quit'.");
            // With input at its end (started in the background), it stays plugged in until killed.
            if (typed == null) Thread.Sleep(Timeout.Infinite);
            handheld.Stop();
            return 0;
        }
    }
}
