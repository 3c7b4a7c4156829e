using System;
using System.Windows.Forms;
using Gloss_Global;

namespace WinFrm_Gloss
{
    static class Program
    {
        /// <summary>
        /// Loads the settings from SysIni\config.ini (made with the defaults when missing), then
        /// opens the main window.
        /// </summary>
        [STAThread]
        static void Main()
        {
            new ReadWriteSysPra();
            Application.EnableVisualStyles();
            Application.Run(new FrmMain());
        }
    }
}
