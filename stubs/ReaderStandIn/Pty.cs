// Stands in for the serial cable to a reader: a pseudo-terminal pair made through libc, whose
// other end is reached through a link (such as /dev/ttyUSB0) that a program opens as its COM port.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace ReaderStandIn
{
    /// <summary>
    /// Holds the master end of a pty in raw mode and hands every chunk of bytes the program on the
    /// link sends to Received, on a thread of its own. While no program has the link open, nothing
    /// is read and IsAttached is false.
    /// </summary>
    public sealed class Pty : IDisposable
    {
        [DllImport("libc", SetLastError = true)] static extern int posix_openpt(int flags);
        [DllImport("libc", SetLastError = true)] static extern int grantpt(int fd);
        [DllImport("libc", SetLastError = true)] static extern int unlockpt(int fd);
        [DllImport("libc")] static extern IntPtr ptsname(int fd);
        [DllImport("libc")] static extern int tcgetattr(int fd, byte[] termios);
        [DllImport("libc")] static extern void cfmakeraw(byte[] termios);
        [DllImport("libc")] static extern int tcsetattr(int fd, int when, byte[] termios);
        [DllImport("libc", SetLastError = true)] static extern int poll(ref PollFd pollfd, uint count, int timeout);
        [DllImport("libc", SetLastError = true)] static extern IntPtr read(int fd, byte[] buffer, IntPtr count);
        [DllImport("libc", SetLastError = true)] static extern IntPtr write(int fd, byte[] buffer, IntPtr count);
        [DllImport("libc")] static extern int close(int fd);
        [DllImport("libc", SetLastError = true)] static extern int symlink(string target, string link);
        [DllImport("libc")] static extern int unlink(string path);

        const int O_RDWR_NOCTTY = 0x102;
        const short POLLIN = 1;

        [StructLayout(LayoutKind.Sequential)]
        struct PollFd { public int Fd; public short Events; public short Revents; }

        readonly int master;
        readonly Thread reader;
        volatile bool stopping;

        public string LinkPath { get; }
        public string SlavePath { get; }
        public bool IsAttached { get; private set; }
        public event Action<byte[]> Received;
        /// <summary>
        /// Each non-empty line the program sends, without its ending '\r'.
        /// </summary>
        public event Action<string> LineReceived;

        readonly System.Text.StringBuilder line = new System.Text.StringBuilder();

        public Pty(string linkPath)
        {
            master = posix_openpt(O_RDWR_NOCTTY);
            if (master < 0 || grantpt(master) != 0 || unlockpt(master) != 0)
                throw new IOException("No pseudo-terminal: error " + Marshal.GetLastWin32Error());
            var termios = new byte[256];
            tcgetattr(master, termios);
            cfmakeraw(termios);
            tcsetattr(master, 0, termios);
            SlavePath = Marshal.PtrToStringAnsi(ptsname(master));

            LinkPath = linkPath;
            unlink(linkPath);
            if (symlink(SlavePath, linkPath) != 0)
                throw new IOException($"Cannot link {linkPath} to {SlavePath}: error {Marshal.GetLastWin32Error()}");

            reader = new Thread(ReadLoop) { IsBackground = true, Name = "pty " + linkPath };
            reader.Start();
        }

        void ReadLoop()
        {
            var buffer = new byte[4096];
            var pollfd = new PollFd { Fd = master, Events = POLLIN };
            while (!stopping)
            {
                pollfd.Revents = 0;
                if (poll(ref pollfd, 1, 100) <= 0 || (pollfd.Revents & POLLIN) == 0)
                {
                    // A hang-up with nothing to read: no program has the link open.
                    if (pollfd.Revents != 0) { IsAttached = false; Thread.Sleep(50); }
                    continue;
                }
                int count = (int)read(master, buffer, (IntPtr)buffer.Length);
                if (count <= 0)
                {
                    IsAttached = false;
                    Thread.Sleep(50);
                    continue;
                }
                IsAttached = true;
                var chunk = new byte[count];
                Array.Copy(buffer, chunk, count);
                Received?.Invoke(chunk);
                SplitLines(chunk);
            }
        }

        void SplitLines(byte[] chunk)
        {
            foreach (byte b in chunk)
            {
                if (b != '\r')
                {
                    line.Append((char)b);
                    continue;
                }
                string text = line.ToString();
                line.Clear();
                if (text.Length > 0)
                    LineReceived?.Invoke(text);
            }
        }

        public void Write(byte[] data)
        {
            lock (reader)
            {
                write(master, data, (IntPtr)data.Length);
            }
        }

        public void Dispose()
        {
            stopping = true;
            reader.Join();
            unlink(LinkPath);
            close(master);
        }
    }
}
