// Stands in for the expansion modules a LID57x handheld may carry: a Bluetooth classic module with
// AT commands, and a BLE HID module. The handheld passes them what follows its escape character
// and sends their answers back after it.
using System;
using System.Linq;
using System.Threading;

namespace HandheldStandIn
{
    /// <summary>
    /// "///" answers with the module's name; "AT*CMD?" reads and "AT*CMD=a,b,...,store" writes a
    /// setting. Answers are lines ended by CR LF: "*CMD:value" then "OK", or "ERROR". An inquiry
    /// (AGI) finds two simulated devices, whose names name discovery (AGND) gives.
    /// </summary>
    public class BtClassicModule : IExpansionModule
    {
        static readonly string[][] Devices = { new[] { "0012F3A1B2C4", "Office-PC" }, new[] { "001A7DDA7113", "Label-Printer" } };

        public string Name = "LID57x-BT", Pin = "0000", RemotePeer = "000000000000,4,0,\" \"";
        public int Discoverability = 3, Security = 2, Connectability = 2, ClientProfile = 0, ServerProfile = 0, Pairs = 0, Dtr = 1, Dsr = 1;

        const string Ok = "\r\nOK\r\n", Error = "\r\nERROR\r\n";

        static string Read(string command, object value) => "\r\n*" + command + ":" + value + Ok;

        static string Unquote(string text) => text.Trim('"');

        public string Answer(string command)
        {
            if (command == "///")
                return Read("AGLN", "\"" + Name + "\"");
            if (!command.StartsWith("AT*"))
                return null;
            string[] parts = command.Substring(3).Split(new[] { '=' }, 2);
            string name = parts[0].TrimEnd('?');
            bool read = parts[0].EndsWith("?");
            string[] args = parts.Length > 1 ? parts[1].Split(',') : new string[0];
            int number = args.Length > 0 && int.TryParse(args[0], out int n) ? n : -1;
            switch (name)
            {
                case "AGLN":
                    if (read) return Read("AGLN", "\"" + Name + "\"");
                    if (args.Length < 1 || Unquote(args[0]).Length == 0) return Error;
                    Name = Unquote(args[0]);
                    return Ok;
                case "AGFP":
                    if (args.Length < 1 || !Unquote(args[0]).All(char.IsDigit) || Unquote(args[0]).Length == 0) return Error;
                    Pin = Unquote(args[0]);
                    return Ok;
                case "AGDM":
                    if (read) return Read("AGDM", Discoverability);
                    if (number < 1 || number > 3) return Error;
                    Discoverability = number;
                    return Ok;
                case "AGSM":
                    if (read) return Read("AGSM", Security);
                    if (number < 1 || number > 2) return Error;
                    Security = number;
                    return Ok;
                case "AGCM":
                    if (number < 1 || number > 2) return Error;
                    Connectability = number;
                    return Ok;
                case "ADDCP":
                    ClientProfile = number;
                    return number < 0 ? Error : Ok;
                case "ADDSP":
                    ServerProfile = number;
                    return number < 0 ? Error : Ok;
                case "ADNRP":
                    Pairs = number;
                    return number < 0 ? Error : Ok;
                case "ADWDRP":
                    // pair id, address, connect scheme, update on incoming, name, store
                    if (args.Length < 6 || args[1].Length != 12) return Error;
                    RemotePeer = string.Join(",", args.Skip(1).Take(4));
                    return Ok;
                case "ADRDRP":
                    return Read("ADRDRP", RemotePeer);
                case "AMDS":
                    if (args.Length < 2) return Error;
                    Dtr = number;
                    Dsr = int.TryParse(args[1], out int dsr) ? dsr : 0;
                    return Ok;
                case "AGI":
                    // The module listens for a while before it reports what answered.
                    Thread.Sleep(1500);
                    return string.Concat(Devices.Select(d => "\r\n*AGI:" + d[0] + ",5A020C,0,\"\",0,0")) + Ok;
                case "AGND":
                    string[] device = Devices.FirstOrDefault(d => args.Length > 0 && d[0] == args[0]);
                    return device == null ? Error : Read("AGND", "\"" + device[1] + "\"");
            }
            // Commands it does not know (such as the BLE module's) get no answer.
            return null;
        }

        public string State => $"Bluetooth classic \"{Name}\" PIN {Pin}, discoverability {Discoverability}, security {Security}, "
            + $"connectability {Connectability}, client/server profile {ClientProfile}/{ServerProfile}, pairs {Pairs}, peer {RemotePeer}, DTR/DSR {Dtr}/{Dsr}";
    }

    /// <summary>
    /// "///" answers AGLN:"name"OK; "AT*V" the version, "AT*Tp"/"AT*Ts" the prefix/suffix key
    /// lists, "AT*tp..."/"AT*ts..." and "AT*AGLN=..." set them, each answered CMD:valueOK and a CR.
    /// </summary>
    public class BleModule : IExpansionModule
    {
        public string Name = "LID57x-BLE", Version = "BLE-HID-V206", Prefix = "", Suffix = "FF,28";

        public string Answer(string command)
        {
            if (command == "///")
                return "AGLN:\"" + Name + "\"OK\r";
            if (!command.StartsWith("AT*"))
                return null;
            string at = command.Substring(3);
            if (at == "V") return "V:" + Version + "OK\r";
            if (at == "Tp") return "Tp:" + Prefix + "OK\r";
            if (at == "Ts") return "Ts:" + Suffix + "OK\r";
            if (at.StartsWith("tp")) { Prefix = at.Substring(2); return "tp:" + Prefix + "OK\r"; }
            if (at.StartsWith("ts")) { Suffix = at.Substring(2); return "ts:" + Suffix + "OK\r"; }
            if (at.StartsWith("AGLN=")) Name = at.Substring(5);
            if (at.StartsWith("AGLN")) return "AGLN:\"" + Name + "\"OK\r";
            if (at == "ADDM") return "OK\r";
            return null;
        }

        public string State => $"BLE {Version} \"{Name}\" prefix [{Prefix}] suffix [{Suffix}]";
    }
}
