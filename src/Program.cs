/*
 * Entry point: copies the command-line arguments into a list and runs MainForm on the STA UI
 * thread until the form closes.
 */
using Inspector2Installer.GenericWizard;
using System;
using System.Collections.Generic;

namespace Inspector2Installer
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            List<string> argList = new List<string>(args);
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
            System.Windows.Forms.Application.Run(new MainForm(argList));
        }
    }
}
