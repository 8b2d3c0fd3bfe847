using System;
using System.Windows.Forms;

namespace SOLVIVIA
{
    static class Program
    {
        /// <summary>
        /// The main entry point: the console arguments go to the main window.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.Run(new frmMain(args));
        }
    }
}
