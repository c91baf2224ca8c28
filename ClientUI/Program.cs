using System;
using System.Windows.Forms;

namespace ClientUI
{
    static class Program
    {
        /// <summary>
        /// The program's start: opens the one window. STA for the file and folder dialogs.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new frmData());
        }
    }
}
