/*
 * Gives each test its own folder under the temp path, named with a fresh GUID so no two instances
 * share it, created in the constructor and deleted with its contents on Dispose; Write puts a text
 * file in it and returns the full path.
 */
using System;
using System.IO;

namespace Suite.Tests
{
    /// <summary>
    /// A fresh folder under the system's temp folder, deleted on Dispose.
    /// </summary>
    public sealed class TempFolder : IDisposable
    {
        public string Path { get; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "suite-tests-" + Guid.NewGuid().ToString("N"));

        public TempFolder()
        {
            Directory.CreateDirectory(Path);
        }

        public string Write(string name, string text)
        {
            string file = System.IO.Path.Combine(Path, name);
            File.WriteAllText(file, text);
            return file;
        }

        public void Dispose()
        {
            // An IOException while deleting is ignored, leaving the folder behind instead of
            // failing the test.
            try { Directory.Delete(Path, true); } catch (IOException) { }
        }
    }
}
