using System;
using System.IO;
using Xunit;

namespace MyFramework.Tests
{
    public class StartTests
    {
        const string MainWindow = "Main window: MyFramework";

        [Fact]
        public void FirstStartCreatesTheFilesWithOneKeyAndASecondStartReadsThemBack()
        {
            var ThisHome = new Home();
            Assert.Equal(new[] { MainWindow, "Exit 0" }, ThisHome.Start());

            var SecuritySettings = new MyzFileAccess("Security Settings", ThisHome.Protection);
            var DataFile = new MyzFileAccess("Security File", ThisHome.Settings);
            int Key = Home.Key(SecuritySettings);
            Assert.InRange(Key, 100000, 999999);
            Assert.Equal(Key, Home.Key(ThisHome.ProgramSettings));
            Assert.Equal(Key, Home.Key(DataFile));
            Assert.Equal(DateTime.Today.Month + "/" + DateTime.Today.Day + "/" + DateTime.Today.Year, new MyzFileObjects.Date(ThisHome.ProgramSettings, "InstallDate").Label);
            Assert.True(new MyzFileObjects.Bool(ThisHome.ProgramSettings, "TrialPeriod").Enabled);

            Assert.Equal(new[] { MainWindow, "Exit 0" }, ThisHome.Start());
            Assert.Equal(Key, Home.Key(SecuritySettings));
            Assert.Equal(Key, Home.Key(ThisHome.ProgramSettings));
            Assert.Equal(Key, Home.Key(DataFile));
        }
    }
}
