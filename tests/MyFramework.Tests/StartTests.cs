/*
 * These tests run the program's start-up through Home.Start, which returns, in order, the messages
 * and windows it shows and ends with an "Exit" line. Each test builds a new Home, then reads or
 * changes its settings files through MyzFileAccess and the MyzFileObjects wrappers before starting
 * again. The first start writes the files and one shared key. Later tests move the install date
 * back to reach the trial reminder and activation, set a login password, and open the loading form
 * to inspect its controls.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace MyFramework.Tests
{
    public class StartTests
    {
        /// <summary>
        /// This entry appears in every expected sequence that reaches the program's main window.
        /// </summary>
        const string MainWindow = "Main window: MyFramework";

        [Fact]
        public void FirstStartCreatesTheFilesWithOneKeyAndASecondStartReadsThemBack()
        {
            var ThisHome = new Home();
            // On a fresh Home, the first start shows only the main window and then exits with code
            // 0.
            Assert.Equal(new[] { MainWindow, "Exit 0" }, ThisHome.Start());

            var SecuritySettings = new MyzFileAccess("Security Settings", ThisHome.Protection);
            var DataFile = new MyzFileAccess("Security File", ThisHome.Settings);
            // The key read from the security settings must be six digits, and the other two files
            // must hold the same value.
            int Key = Home.Key(SecuritySettings);
            Assert.InRange(Key, 100000, 999999);
            Assert.Equal(Key, Home.Key(ThisHome.ProgramSettings));
            Assert.Equal(Key, Home.Key(DataFile));
            // InstallDate's label is month/day/year without zero padding, and on a first start it
            // equals today.
            Assert.Equal(DateTime.Today.Month + "/" + DateTime.Today.Day + "/" + DateTime.Today.Year, new MyzFileObjects.Date(ThisHome.ProgramSettings, "InstallDate").Label);
            Assert.True(new MyzFileObjects.Bool(ThisHome.ProgramSettings, "TrialPeriod").Enabled);

            // A second start reads the existing files back, so the key must stay unchanged in all
            // three.
            Assert.Equal(new[] { MainWindow, "Exit 0" }, ThisHome.Start());
            Assert.Equal(Key, Home.Key(SecuritySettings));
            Assert.Equal(Key, Home.Key(ThisHome.ProgramSettings));
            Assert.Equal(Key, Home.Key(DataFile));
        }
        /// <summary>
        /// This helper subtracts DaysAgo from the stored TodaysDate value, so a test can reach any
        /// point in the trial without waiting.
        /// </summary>
        static void SetInstallDate(Home ThisHome, int DaysAgo)
        {
            var TodaysDate = new MyzFileObjects.Date(ThisHome.ProgramSettings, "TodaysDate");
            new MyzFileObjects.Date(ThisHome.ProgramSettings, "InstallDate").Value = TodaysDate.Value - DaysAgo;
        }

        [Fact]
        public void TrialRemindsInItsLastDaysThenRequiresActivation()
        {
            var ThisHome = new Home();
            Assert.Equal(new[] { MainWindow, "Exit 0" }, ThisHome.Start());

            SetInstallDate(ThisHome, 25);
            // An install 25 days ago gives "ends in 5 days", which matches a 30-day trial: 30 - 25
            // = 5.
            Assert.Equal(new[] { "Your trial period ends in 5 days.", MainWindow, "Exit 0" }, ThisHome.Start());

            SetInstallDate(ThisHome, 30);
            // The expected activation text has its newlines turned into spaces to match the
            // recorded message.
            string Activate = "This program must be activated before it can be used.\n\nThank you".Replace("\n", " ");
            // At 30 days, start shows only the activation message and no main window, and it swaps
            // the TrialPeriod and ActivationRequired flags.
            Assert.Equal(new[] { Activate, "Exit 0" }, ThisHome.Start());
            Assert.False(new MyzFileObjects.Bool(ThisHome.ProgramSettings, "TrialPeriod").Enabled);
            Assert.True(new MyzFileObjects.Bool(ThisHome.ProgramSettings, "ActivationRequired").Enabled);

            // Moving the install date back to today does not lift the activation requirement once
            // it is set.
            SetInstallDate(ThisHome, 0);
            Assert.Equal(new[] { Activate, "Exit 0" }, ThisHome.Start());
        }

        [Fact]
        public void LoginRefusesAWrongOrEmptyPasswordAndCancelEndsTheProgram()
        {
            var ThisHome = new Home();
            ThisHome.Start();
            var Login = new MyzFileObjects.SimpleObject(ThisHome.ProgramSettings, "Login");
            Login.Text = "secret";
            Login.Enabled = true;

            string Incorrect = "The password is incorrect.";
            // Each argument answers one Login prompt in turn. "wrong" and "" each get the
            // incorrect-password message and a new prompt, and "secret" opens the main window.
            Assert.Equal(new[] { "Login", Incorrect, "Login", Incorrect, "Login", MainWindow, "Exit 0" }, ThisHome.Start("wrong", "", "secret"));
            // With no password supplied, the login ends the program at once with code 0.
            Assert.Equal(new[] { "Login", "Exit 0" }, ThisHome.Start());
        }

        [Fact]
        public void LoadingFormOpensWithItsProgressBarAndFiveImages()
        {
            using (var Loading = new MyFormLoading())
            {
                Loading.Show();
                Loading.progressBar1.Value = 50;
                // imageList1 is not public, so the test reads it through reflection.
                var Images = (ImageList)typeof(MyFormLoading).GetField("imageList1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Loading);

                Assert.True(Loading.Visible);
                Assert.Contains(Loading.progressBar1, Loading.Controls.Cast<Control>());
                Assert.Equal(5, Images.Images.Count);
                // The fifth image must be 16 by 16 and keyed by its file name.
                Assert.Equal(new Size(16, 16), Images.Images[4].Size);
                Assert.Equal("EmptyEnd.bmp", Images.Images.Keys[4]);
            }
        }
    }
}
