using System.Windows.Forms;
using min = MyFramework.MyzFiles.ProgramSettingsFile;
using mdf = MyFramework.MyzFiles.DataFile;
using sl = MyFramework.MyFormSecurityLogin;
using sw = MyFramework.MyFormSecurityWarning;
namespace MyFramework
{
    class MyySecurity
    {
        /// <summary>
        /// Does nothing when login is disabled; otherwise blocks until the login dialog closes.
        /// </summary>
        public static void InitializeSecurityLogin()
        {
            if (MyyObjects.Login.Enabled)
            {
                var SecLogin = new sl();
                // TopMost with CenterScreen keeps the modal dialog visible above other windows at
                // startup.
                SecLogin.TopMost = true;
                SecLogin.TopLevel = true;
                SecLogin.StartPosition = FormStartPosition.CenterScreen;
                SecLogin.ShowDialog();
            }
        }

        public static void MyzFilesError_Restart(min ThisFile)
        {
            var SecWarning = new sw(ThisFile);
            SecWarning.TopMost = true;
            SecWarning.TopLevel = true;
            SecWarning.StartPosition = FormStartPosition.CenterScreen;
            SecWarning.ShowDialog();
            try
            {
                // ShowDialog blocks, so the read stream is closed only after the user dismisses
                // the warning; the stream stays open while the dialog shows.
                ThisFile.ThisFile.MyReadStream.Close();
            }
            catch { }
        }

        public static void MyzFilesError_Restart(mdf ThisFile)
        {
            var SecWarning = new sw(ThisFile);
            SecWarning.TopMost = true;
            SecWarning.TopLevel = true;
            SecWarning.StartPosition = FormStartPosition.CenterScreen;
            SecWarning.ShowDialog();
            try
            {
                ThisFile.ThisFile.MyReadStream.Close();
            }
            catch { }
        }

        /// <summary>
        /// Unlike the damaged-file overloads, this one closes no stream.
        /// </summary>
        public static void MyzFilesMissingError_Restart(min ThisFile)
        {
            var SecWarning = new sw(ThisFile);
            SecWarning.TopMost = true;
            SecWarning.TopLevel = true;
            SecWarning.StartPosition = FormStartPosition.CenterScreen;
            SecWarning.ShowDialog();
        }

        public static void MyzFilesMissingError_Restart(mdf ThisFile)
        {
            var SecWarning = new sw(ThisFile);
            SecWarning.TopMost = true;
            SecWarning.TopLevel = true;
            SecWarning.StartPosition = FormStartPosition.CenterScreen;
            SecWarning.ShowDialog();
        }
    }
}
