using System;
using System.IO;

namespace MyFramework
{
    /// <summary>
    /// Names and folders of the program's files. The folders lie under the user's application
    /// data folder, in a folder named ProgramName, and are created when missing.
    /// </summary>
    class MyzSettings
    {
        public static string ProgramName = "MyFramework";

        public static DirectoryInfo UserSettingsFolder;
        public static DirectoryInfo UserDataFolder;
        public static DirectoryInfo UserSettingsProtectionFolder;

        public static string ProgramSettingsFileName = "Program Settings";
        public static string ProgramSettingsFilePath;

        /// <summary>
        /// Today's date, always read from the system clock.
        /// </summary>
        public static DateTime SystemDate
        {
            get
            {
                return DateTime.Today;
            }
        }

        public static void InitializeSettings()
        {
            string ProgramFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + ProgramName;

            UserSettingsFolder = Directory.CreateDirectory(ProgramFolder + "\\Settings");
            UserDataFolder = Directory.CreateDirectory(ProgramFolder + "\\Data");
            UserSettingsProtectionFolder = Directory.CreateDirectory(ProgramFolder + "\\Protection");

            // Built as MyzFiles.ProgramSettingsFile builds its FilePath, so both File.Exists
            // calls look at the same file.
            ProgramSettingsFilePath = UserSettingsFolder + "\\" + ProgramSettingsFileName + ".txt";
        }
    }
}
