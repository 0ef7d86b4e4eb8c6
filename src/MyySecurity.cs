/*
 * Static helpers that show modal, always-on-top dialogs centred on the screen: a login form, shown
 * only when MyyObjects.Login.Enabled is true, and a warning form built around a settings or data
 * file. The error overloads then try to close that file's read stream, while the missing-file
 * overloads leave the stream untouched.
 */
using System.Windows.Forms;
namespace MyFramework
{
    class MyySecurity
    {
        public static void InitializeSecurityLogin()
        {
            // When login is disabled, nothing is shown and the method returns at once.
            if (MyyObjects.Login.Enabled)
            {
                var SecLogin = new MyFormSecurityLogin();
                SecLogin.TopMost = true;
                SecLogin.TopLevel = true;
                SecLogin.StartPosition = FormStartPosition.CenterScreen;
                // ShowDialog blocks the caller until the form closes, so the calling code waits
                // here.
                SecLogin.ShowDialog();
            }
        }

        public static void MyzFilesError_Restart(MyzFiles.ProgramSettingsFile ThisFile)
        {
            var SecWarning = new MyFormSecurityWarning(ThisFile);
            SecWarning.TopMost = true;
            SecWarning.TopLevel = true;
            SecWarning.StartPosition = FormStartPosition.CenterScreen;
            SecWarning.ShowDialog();
            // The close runs only after the warning is dismissed, and any exception it throws is
            // swallowed, so the method still returns normally.
            try
            {
                ThisFile.ThisFile.MyReadStream.Close();
            }
            catch { }
        }

        public static void MyzFilesError_Restart(MyzFiles.DataFile ThisFile)
        {
            var SecWarning = new MyFormSecurityWarning(ThisFile);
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
        /// Unlike the error overloads, this does not touch the file's read stream.
        /// </summary>
        public static void MyzFilesMissingError_Restart(MyzFiles.ProgramSettingsFile ThisFile)
        {
            var SecWarning = new MyFormSecurityWarning(ThisFile);
            SecWarning.TopMost = true;
            SecWarning.TopLevel = true;
            SecWarning.StartPosition = FormStartPosition.CenterScreen;
            SecWarning.ShowDialog();
        }

        public static void MyzFilesMissingError_Restart(MyzFiles.DataFile ThisFile)
        {
            var SecWarning = new MyFormSecurityWarning(ThisFile);
            SecWarning.TopMost = true;
            SecWarning.TopLevel = true;
            SecWarning.StartPosition = FormStartPosition.CenterScreen;
            SecWarning.ShowDialog();
        }
    }
}
