/*
 * Runs MyyInitializeProgram.Start before the message loop, then shows MyxForms.MainForm until it
 * closes.
 */
using System;
using System.Windows.Forms;

namespace MyFramework
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            MyyInitializeProgram.Start();
            Application.Run(MyxForms.MainForm);
        }
    }
}
