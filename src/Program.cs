using System;
using System.Windows.Forms;
using Parley.Model;

namespace Parley {
    static class Program {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] prms) {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Without a valid licence (none, or expired) the licence dialog asks for one, and
            // the program ends unless a valid one is entered.
            License license = new License();
            if (license.LicenseType != License.LicenseTypes.T && license.LicenseType != License.LicenseTypes.F)
            {
                using (LicenseForm licenseForm = new LicenseForm(license))
                {
                    if (licenseForm.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }
                }
            }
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
