// Stands in for a LID57x handheld on its USB (CDC) port: registers the port as Windows records a
// USB serial device, answers the settings commands from the settings it keeps, and passes what
// follows the escape character 'z' to its expansion module (see Modules.cs).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Win32;
using ReaderStandIn;

namespace HandheldStandIn
{
    public enum ExpansionClass { None = 0, BluetoothClassic = 1, Ble = 2 }

    public interface IExpansionModule
    {
        /// <summary>
        /// The module's answer to a command, or null when it does not answer.
        /// </summary>
        string Answer(string command);
        string State { get; }
    }

    /// <summary>
    /// Lines end in '\r'. Reads: V firmware, W codesum version, C config (14 bytes in hex), R
    /// transponder types the firmware reads, F factory options, J expansion (class, flags), Tp/Ts
    /// HID prefix/suffix key lists. Writes c, j, tp, ts answer "OK", or "NO" when refused; other
    /// commands are answered with their letter and "NO".
    /// </summary>
    public class HandheldServer
    {
        const string UsbEnumKey = @"SYSTEM\CurrentControlSet\Enum\USB";
        static readonly string[] TypeNames = { "ISO-FDXb", "HDX-RO", "HDX-RW", "ASK64b", "PSK1", "PSK2", "Avid-enc", "Fecava", "Trovan-unique", "Trovan-flex" };
        static readonly string[] GeneralNames = { "buzzer", "backlight", "show-last-code", "read-only-new-id", "flash-lcd", "lock-list", "custom-names", "delete-last-code",
            "vibrate", "send-custom-names", "buzzer-custom-names", "vibrate-custom-names" };

        public readonly string Firmware = "L575H 3.12";
        public readonly string CodeSum;
        public readonly bool Mute;
        /// <summary>
        /// Config: bytes 0-1 general, 2-3 read list, 4 ISO display, 5 output (bit 0 CDC, 1 HID,
        /// 2 no checksum, 3 expansion), 6 save (bit 0 codes, 1 date/time), 7 bit 0 shut down after
        /// communication and bit 5 no tag type, 8 shut-down time (0.1 min), 9 the one after
        /// communication (5 s), 10-11 codes saved (not written by c).
        /// </summary>
        public readonly byte[] Config = { 0x07, 0x00, 0x07, 0x00, 0x00, 0x01, 0x01, 0x00, 50, 12, 0x00, 42, 0x00, 0x00 };
        public readonly int ReadlistSupported = 0x01FF;
        /// <summary>
        /// Factory options: bit 0 HID, bit 1 Bluetooth printer, bit 2 vibration motor; memory in
        /// units of 256 kbit.
        /// </summary>
        public readonly byte Factory = 0x05, FactoryMemory = 2;
        public readonly byte[] Expansion = new byte[2];
        public string Prefix = "", Suffix = "FF,28";
        public readonly IExpansionModule Module;
        /// <summary>
        /// Above 0: each answer is written in two parts this many ms apart, as a USB port may
        /// hand a reply over.
        /// </summary>
        public int SplitPause;

        Pty pty;
        string instanceKey;

        public event Action<string> StateChanged;

        public HandheldServer(ExpansionClass expansion = ExpansionClass.None, string codeSum = "2.11", bool mute = false)
        {
            CodeSum = codeSum;
            Mute = mute;
            Expansion[0] = (byte)expansion;
            Expansion[1] = (byte)(expansion == ExpansionClass.None ? 0x00 : 0x01);
            Module = expansion == ExpansionClass.BluetoothClassic ? new BtClassicModule()
                : expansion == ExpansionClass.Ble ? (IExpansionModule)new BleModule() : null;
        }

        public string LinkPath => pty?.LinkPath;

        /// <summary>
        /// "Plugs in": the pty's link, and the port under the device's vendor and product id.
        /// </summary>
        public void Start(string linkPath, string vid = "04D8", string pid = "FF97")
        {
            pty = new Pty(linkPath);
            pty.LineReceived += command =>
            {
                if (!Mute)
                    lock (this) Answer(command);
            };
            instanceKey = $@"{UsbEnumKey}\VID_{vid}&PID_{pid}\StandIn_{Path.GetFileName(linkPath)}";
            using (RegistryKey parameters = Registry.LocalMachine.CreateSubKey(instanceKey + @"\Device Parameters"))
                parameters.SetValue("PortName", linkPath);
        }

        /// <summary>
        /// "Unplugs": removes the registry entry and the link.
        /// </summary>
        public void Stop()
        {
            Pty unplugged;
            lock (this)
            {
                if (instanceKey != null)
                    Registry.LocalMachine.DeleteSubKeyTree(instanceKey, false);
                instanceKey = null;
                unplugged = pty;
                pty = null;
            }
            unplugged?.Dispose();
        }

        void Answer(string command)
        {
            if (command[0] == 'z')
            {
                string reply = Module?.Answer(command.Substring(1));
                if (reply != null)
                {
                    Write("z" + reply);
                    if (command.Contains("=") || command.Contains("*t"))
                        StateChanged?.Invoke(State);
                }
                return;
            }
            string answer = Reply(command);
            Write(answer + "\r");
            if (answer.EndsWith("OK") && char.IsLower(command[0]))
                StateChanged?.Invoke(State);
        }

        void Write(string answer)
        {
            int half = SplitPause > 0 ? answer.Length / 2 : answer.Length;
            pty?.Write(Encoding.ASCII.GetBytes(answer.Substring(0, half)));
            if (half < answer.Length)
            {
                System.Threading.Thread.Sleep(SplitPause);
                pty?.Write(Encoding.ASCII.GetBytes(answer.Substring(half)));
            }
        }

        string Reply(string command)
        {
            string arg = command.Substring(command.StartsWith("T") || command.StartsWith("t") ? Math.Min(2, command.Length) : 1);
            switch (command.Substring(0, command.Length - arg.Length))
            {
                case "V": return "V" + Firmware + "OK";
                case "W": return "W" + CodeSum;
                case "C": return "C" + Hex(Config);
                case "R": return "R" + Hex(new[] { (byte)ReadlistSupported, (byte)(ReadlistSupported >> 8) });
                case "F": return "F" + Hex(new[] { Factory, FactoryMemory });
                case "J": return "J" + Hex(Expansion);
                case "Tp": return "Tp" + Prefix;
                case "Ts": return "Ts" + Suffix;
                case "c":
                    byte[] config = Bytes(arg, Config.Length);
                    // Transponder types the firmware cannot read are refused.
                    if (config == null || ((config[2] | config[3] << 8) & ~ReadlistSupported) != 0)
                        return "cNO";
                    Array.Copy(config, Config, 10);
                    return "cOK";
                case "j":
                    byte[] expansion = Bytes(arg, 2);
                    // The module class is what is fitted; only the flags change.
                    if (expansion == null || expansion[0] != Expansion[0])
                        return "jNO";
                    Expansion[1] = expansion[1];
                    return "jOK";
                case "tp":
                case "ts":
                    if (arg.Length > 0 && arg.Split(',').Any(f => Bytes(f, 1) == null))
                        return command.Substring(0, 2) + "NO";
                    if (command[1] == 'p') Prefix = arg; else Suffix = arg;
                    return command.Substring(0, 2) + "OK";
            }
            return command[0] + "NO";
        }

        static string Hex(byte[] data) => string.Concat(data.Select(b => b.ToString("X2")));

        static byte[] Bytes(string hex, int count)
        {
            if (hex.Length != 2 * count) return null;
            var data = new byte[count];
            for (int i = 0; i < count; i++)
                if (!byte.TryParse(hex.Substring(2 * i, 2), NumberStyles.HexNumber, null, out data[i])) return null;
            return data;
        }

        static string Names(int bits, string[] names) => string.Join(" ", names.Where((n, i) => (bits & (1 << i)) != 0));

        /// <summary>
        /// The settings in words, one line a page.
        /// </summary>
        public string State
        {
            get
            {
                var state = new StringBuilder();
                state.AppendLine($"state: config C{Hex(Config)}");
                state.AppendLine($"  read list: {Names(Config[2] | Config[3] << 8, TypeNames)}; ISO display {Config[4]}");
                state.AppendLine($"  general: {Names(Config[0] | Config[1] << 8, GeneralNames)}; shut-down {Config[8] / 10.0:0.0} min");
                state.AppendLine($"  save: {Names(Config[6], new[] { "codes", "date/time" })}; {Config[10] << 8 | Config[11]} codes saved");
                state.AppendLine($"  output: {Names(Config[5], new[] { "CDC", "HID", "no-checksum", "expansion" })} {Names(Config[7] >> 5, new[] { "no-tag-type" })}; "
                    + $"shut-down after communication {((Config[7] & 1) != 0 ? "on" : "off")} {Config[9] * 5} s; prefix [{Prefix}] suffix [{Suffix}]");
                state.Append($"  expansion: class {Expansion[0]} {Names(Expansion[1], new[] { "use", "keep-connected", "always-connected", "disconnect-after-read" })}");
                if (Module != null)
                    state.Append(Environment.NewLine + "  module: " + Module.State);
                return state.ToString();
            }
        }
    }
}
