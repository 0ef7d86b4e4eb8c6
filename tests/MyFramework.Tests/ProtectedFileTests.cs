/*
 * Runs the whole program in child processes to check what happens when its protected files are
 * deleted, damaged or swapped. Each test's constructor starts the program once in a fresh home,
 * where it should only open and close the main window, and keeps the key found in the program
 * settings. Each test then harms one file. It checks the exact dialog sequence of the next starts
 * and that every file ends up holding that first key.
 */
using System.IO;
using Xunit;

namespace MyFramework.Tests
{
    public class ProtectedFileTests
    {
        const string MainWindow = "Main window: MyFramework";
        const string SettingsWarning = "Warning: The file \"Program Settings\" was found missing or changed and will be replaced.";
        const string DataWarning = "Warning: The file \"Security File\" was found missing or changed and will be replaced.";
        const string SettingsRestart = "Your Program Settings file has been replaced. Please restart the application.  Thank you";
        const string DataRestart = "Your Data files have been replaced. Please restart the application.  Thank you";
        const string SettingsReplaced = "Settings File was replaced.";
        const string DataReplaced = "Your Data Files have been replaced.";
        /// <summary>
        /// Dialogs prints each message box on one line with newlines turned into spaces, so the two
        /// newlines in the activation message show as two spaces.
        /// </summary>
        const string Activate = "This program must be activated before it can be used.  Thank you";

        Home ThisHome = new Home();
        int Key;

        string ProgramSettingsPath
        {
            get { return Path.Combine(ThisHome.Settings.FullName, "Program Settings.txt"); }
        }

        public ProtectedFileTests()
        {
            // A clean first start shows only the main window, which Dialogs closes, and exits with
            // code 0.
            Assert.Equal(new[] { MainWindow, "Exit 0" }, ThisHome.Start());
            Key = Home.Key(ThisHome.ProgramSettings);
        }

        void AssertKeysKept()
        {
            Assert.Equal(Key, Home.Key(new MyzFileAccess("Security Settings", ThisHome.Protection)));
            Assert.Equal(Key, Home.Key(ThisHome.ProgramSettings));
            Assert.Equal(Key, Home.Key(new MyzFileAccess("Security File", ThisHome.Settings)));
        }

        /// <summary>
        /// After the program settings were rebuilt, the next start reports the replacement, and
        /// the trial is over from then on.
        /// </summary>
        void AssertSettingsReplacedOnTheNextStarts()
        {
            Assert.Equal(new[] { SettingsReplaced, DataReplaced, Activate, "Exit 0" }, ThisHome.Start());
            Assert.Equal(new[] { Activate, "Exit 0" }, ThisHome.Start());
            AssertKeysKept();
        }

        [Fact]
        public void DeletedProgramSettingsAreRebuilt()
        {
            File.Delete(ProgramSettingsPath);
            // The start that finds the damage warns, reports both replacements and exits without
            // opening the main window.
            Assert.Equal(new[] { SettingsWarning, SettingsRestart, DataRestart, "Exit 0" }, ThisHome.Start());
            AssertSettingsReplacedOnTheNextStarts();
        }

        [Fact]
        public void DamagedProgramSettingsAreRebuilt()
        {
            File.WriteAllText(ProgramSettingsPath, "not a settings file\n");
            Assert.Equal(new[] { SettingsWarning, SettingsRestart, DataRestart, "Exit 0" }, ThisHome.Start());
            AssertSettingsReplacedOnTheNextStarts();
        }

        [Fact]
        public void ProgramSettingsWithAValueThatDoesNotParseAreRebuilt()
        {
            // Only the key's value is changed, to text that is not a number.
            ThisHome.ProgramSettings.ModifyObjectItemValue("MyFramework_KeyFile", "KeyValue", "abc");
            Assert.Equal(new[] { SettingsWarning, SettingsRestart, DataRestart, "Exit 0" }, ThisHome.Start());
            AssertSettingsReplacedOnTheNextStarts();
        }

        [Fact]
        public void ProgramSettingsFromAnotherHomeAreRebuiltWithThisHomesKey()
        {
            var OtherHome = new Home();
            OtherHome.Start();
            File.Copy(Path.Combine(OtherHome.Settings.FullName, "Program Settings.txt"), ProgramSettingsPath, true);

            // Unlike the cases above, no settings restart message appears here; only the data
            // restart follows the warning.
            Assert.Equal(new[] { SettingsWarning, DataRestart, "Exit 0" }, ThisHome.Start());
            AssertSettingsReplacedOnTheNextStarts();
        }

        [Fact]
        public void DeletedSecuritySettingsTakeTheProgramKeyWithNoDialog()
        {
            File.Delete(Path.Combine(ThisHome.Protection.FullName, "Security Settings.txt"));
            // The deleted file comes back with the program's key, and the start looks like a
            // normal one.
            Assert.Equal(new[] { MainWindow, "Exit 0" }, ThisHome.Start());
            AssertKeysKept();
        }

        [Fact]
        public void DeletedDataFileIsRebuiltAndTheProgramRunsAfterTheRestart()
        {
            File.Delete(Path.Combine(ThisHome.Settings.FullName, "Security File.txt"));
            Assert.Equal(new[] { DataWarning, DataRestart, "Exit 0" }, ThisHome.Start());
            // Here the next start reports the replacement and then opens the main window, with no
            // activation message.
            Assert.Equal(new[] { DataReplaced, MainWindow, "Exit 0" }, ThisHome.Start());
            AssertKeysKept();
        }
    }
}
