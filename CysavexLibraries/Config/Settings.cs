using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Config
{
    /// <summary>
    /// The program's stored settings: one "key=value" line each in settings.ini, in a folder named
    /// after the program under the user's application-data folder. Every call reads or writes the
    /// file, so values are kept between runs and shared by all instances.
    /// </summary>
    public class Settings
    {
        private readonly string file;

        public Settings()
        {
            Assembly program = Assembly.GetEntryAssembly();
            string name = program != null ? program.GetName().Name : AppDomain.CurrentDomain.FriendlyName;
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), name);
            file = Path.Combine(folder, "settings.ini");
        }

        public string GetSetting(string key, string defaultValue)
        {
            string value;
            return Read().TryGetValue(key, out value) ? value : defaultValue;
        }

        public void PutSetting(string key, string value)
        {
            Dictionary<string, string> settings = Read();
            settings[key] = value;
            var lines = new List<string>();
            foreach (var setting in settings)
            {
                lines.Add(setting.Key + "=" + setting.Value);
            }
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllLines(file, lines);
        }

        private Dictionary<string, string> Read()
        {
            var settings = new Dictionary<string, string>();
            if (File.Exists(file))
            {
                foreach (string line in File.ReadAllLines(file))
                {
                    int equals = line.IndexOf('=');
                    if (equals > 0)
                    {
                        settings[line.Substring(0, equals)] = line.Substring(equals + 1);
                    }
                }
            }
            return settings;
        }
    }
}
