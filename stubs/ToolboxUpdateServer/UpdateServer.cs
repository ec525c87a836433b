// Stands in for the LID57x toolbox's update server (the maker's web site): on 127.0.0.1 it serves
// list.php (the names of the files in a folder, one a line), releasenotes.txt and the setup file,
// all from the folder given to it.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace ToolboxUpdateServer
{
    public class UpdateServer
    {
        private readonly HttpListener g_cListener = new HttpListener();
        private readonly String       g_szFolder;

        public UpdateServer(String szFolder, int nPort)
        {
            g_szFolder = szFolder;
            g_cListener.Prefixes.Add("http://127.0.0.1:" + nPort + "/");
        }

        public void Start()
        {
            g_cListener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            g_cListener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext cContext;
                try
                {
                    cContext = g_cListener.GetContext();
                }
                catch (Exception)
                {
                    return; // stopped
                }

                String szName = Path.GetFileName(Uri.UnescapeDataString(cContext.Request.Url.AbsolutePath));
                byte[] abBody = null;

                if (szName == "list.php")
                    abBody = Encoding.UTF8.GetBytes(String.Join("\n", Directory.GetFiles(g_szFolder).Select(Path.GetFileName)));
                else if (szName != "" && File.Exists(Path.Combine(g_szFolder, szName)))
                    abBody = File.ReadAllBytes(Path.Combine(g_szFolder, szName));

                Console.WriteLine(cContext.Request.HttpMethod + " " + cContext.Request.Url.AbsolutePath + (abBody == null ? " -> not found" : " -> " + abBody.Length + " bytes"));

                cContext.Response.StatusCode = abBody == null ? 404 : 200;
                if (abBody != null)
                {
                    cContext.Response.ContentLength64 = abBody.Length;
                    cContext.Response.OutputStream.Write(abBody, 0, abBody.Length);
                }
                cContext.Response.Close();
            }
        }

        static void Main(String[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("usage: ToolboxUpdateServer.exe <folder> [port (8057)]");
                return;
            }

            int nPort = args.Length > 1 ? Convert.ToInt32(args[1]) : 8057;
            new UpdateServer(args[0], nPort).Start();
            Console.WriteLine("Serving " + Path.GetFullPath(args[0]) + " at http://127.0.0.1:" + nPort + "/ (Ctrl+C stops)");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
