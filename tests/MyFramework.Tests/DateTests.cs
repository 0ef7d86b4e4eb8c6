/*
 * Checks that the in-memory MyxWorkerObjects.Date and the file-backed MyzFileObjects.Date agree on
 * day numbers, labels, day names and month wrapping. The stored one is read back through fresh
 * instances to prove each change reached the file. Both are pinned to the same pairs, 733865 for
 * August 3, 2010 and 734441 for March 1, 2012, and a three-year sweep checks every day in between
 * both ways.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Xunit;

namespace MyFramework.Tests
{
    public class DateTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own empty folder and
        /// file.
        /// </summary>
        MyzFileAccess ThisFile = new MyzFileAccess("Dates", Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "MyFrameworkTests", Guid.NewGuid().ToString("N"))));

        public DateTests()
        {
            ThisFile.CreateFile();
        }

        [Fact]
        public void WorkerDateCountsNamesAndWrapsMonths()
        {
            var Day = new MyxWorkerObjects.Date(8, 3, 2010);
            Assert.Equal(733865, Day.Value);
            Assert.Equal("8/3/2010", Day.Label);
            Assert.Equal("Tuesday, August 3, 2010", Day.LongLabel);

            Day.Value = 734441;
            Assert.Equal("Thursday, March 1, 2012", Day.LongLabel);
            Day.LongLabel = "Monday, December 31, 2012";
            Assert.Equal("12/31/2012", Day.Label);
            // Month 13 rolls into January of the next year, and Month 0 then rolls back to
            // December, so the pair returns to 12/31/2012.
            Day.Month = 13;
            Assert.Equal("January", Day.MonthName);
            Assert.Equal(2013, Day.Year);
            Day.Month = 0;
            Assert.Equal("12/31/2012", Day.Label);
        }

        [Fact]
        public void StoredDateCountsNamesAndWrapsMonths()
        {
            var Day = new MyzFileObjects.Date(ThisFile, "Day", 8, 3, 2010);
            Assert.Equal(733865, Day.Value);
            Assert.Equal("Tuesday, August 3, 2010", Day.LongLabel);
            Day.Value = 734441;
            // A new instance with the same name reads the value the first one wrote.
            Assert.Equal("Thursday, March 1, 2012", new MyzFileObjects.Date(ThisFile, "Day").LongLabel);

            Day.LongLabel = "Monday, December 31, 2012";
            Day.Month = 13;
            Day = new MyzFileObjects.Date(ThisFile, "Day");
            Assert.Equal("1/31/2013", Day.Label);
            Assert.Equal("January", Day.MonthName);
            Day.Month = 0;
            Assert.Equal("12/31/2012", new MyzFileObjects.Date(ThisFile, "Day").Label);
        }

        [Fact]
        public void LeapDayCountsFromMarchOnAndStaysCounted()
        {
            var Worker = new MyxWorkerObjects.Date();
            var Stored = new MyzFileObjects.Date(ThisFile, "Leap");
            foreach (var Day in new[] { new DateTime(2012, 3, 1), new DateTime(2012, 12, 31), new DateTime(2013, 1, 1), new DateTime(2012, 4, 1), new DateTime(2026, 12, 13), new DateTime(2012, 2, 29) })
            {
                Worker.Month = Day.Month; Worker.Day = Day.Day; Worker.Year = Day.Year;
                Stored.Month = Day.Month; Stored.Day = Day.Day; Stored.Year = Day.Year;
                Assert.Equal(Day.DayOfWeek.ToString(), Worker.DayName);
                Assert.Equal(Day.DayOfWeek.ToString(), Stored.DayName);
                // Day numbers follow DateTime's day difference from March 1, 2012: February 29
                // gives 734440, and January 1, 2013 gives 734441 + 306 = 734747.
                Assert.Equal(734441 + (Day - new DateTime(2012, 3, 1)).Days, Worker.Value);
                Assert.Equal(Worker.Value, Stored.Value);
            }

            ThisFile.BeginUpdate();
            var Expected = new DateTime(2011, 1, 1);
            // 734016 is January 1, 2011, 425 days before 734441; the 1096 values reach December
            // 31, 2013, three whole years including the 2012 leap year.
            for (int Value = 734016; Value != 735112; Value++)
            {
                Worker.Value = Value;
                Stored.Value = Value;
                string Label = Expected.Month + "/" + Expected.Day + "/" + Expected.Year;
                Assert.Equal(Label, Worker.Label);
                Assert.Equal(Label, Stored.Label);
                Assert.Equal(Value, Worker.Value);
                Assert.Equal(Value, Stored.Value);
                Expected = Expected.AddDays(1);
            }
            ThisFile.EndUpdate();
        }

        [Fact]
        public async Task DayNameBeforeTheReferenceDayComesAtOnce()
        {
            var Stored = new MyzFileObjects.Date(ThisFile, "New");
            var Named = Task.Run(() => Stored.DayName);
            // WhenAny returns Named only if DayName finishes within five seconds.
            Assert.Same(Named, await Task.WhenAny(Named, Task.Delay(5000)));
            Assert.Equal(new MyxWorkerObjects.Date().DayName, await Named);
            // 733022 lies 843 days (120 weeks and 3 days) before the Tuesday 733865, so it falls
            // on a Saturday.
            Stored.Value = 733022;
            Assert.Equal("Saturday", Stored.DayName);
        }
    }
}
