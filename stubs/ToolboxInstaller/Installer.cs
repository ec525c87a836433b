// Stands in for the LID57x toolbox's installer: writes the installed version where the installer
// does, the value "Version" under HKLM\SOFTWARE\Cysavex ID\LID57x toolbox (Mono keeps the registry
// in files). The version is the argument, or else the end of this program's file name after its
// last 'V': a copy named "LID57x_toolbox_setup V1.0.0.1.exe" installs 1.0.0.1.
using System;
using System.IO;
using Microsoft.Win32;

namespace ToolboxInstaller
{
    static class Installer
    {
        static int Main(String[] args)
        {
            String szName    = Path.GetFileNameWithoutExtension(typeof(Installer).Assembly.Location);
            String szVersion = args.Length > 0 ? args[0] : szName.Substring(szName.LastIndexOf('V') + 1);

            if (szVersion.Split('.').Length != 4)
            {
                Console.WriteLine("usage: ToolboxInstaller.exe <version a.b.c.d>");
                return 1;
            }

            RegistryKey MyReg = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Cysavex ID\LID57x toolbox");
            MyReg.SetValue("Version", szVersion);
            MyReg.Close();

            Console.WriteLine(@"HKLM\SOFTWARE\Cysavex ID\LID57x toolbox\Version = " + szVersion);
            return 0;
        }
    }
}
