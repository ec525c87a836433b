using System;
using System.Windows.Forms;
using Reader_CN_Generator.Views;

namespace Reader_CN_Generator
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new ReaderCNGenerator());
        }
    }
}
