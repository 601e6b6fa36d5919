using System;
using System.Windows.Forms;

namespace Parley {
    static class Program {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] prms) {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The first command-line argument, if any, goes to Form1. Any further arguments are
            // ignored.
            if (prms.Length > 0) {
                Application.Run(new Form1(prms[0]));
            } else {
                Application.Run(new Form1());
            }
        }
    }
}
