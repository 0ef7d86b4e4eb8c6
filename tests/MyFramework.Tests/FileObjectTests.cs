/*
 * Checks that MyzFileAccess and the typed MyzFileObjects keep their contents in a file across
 * instances. Each test works in its own temporary folder, and Reopen acts like a restart. Every
 * read that matters goes through a fresh MyzFileAccess, so values held only in memory would fail.
 * The tests cover the raw object and item calls, each typed object with awkward text, and text
 * stored when an object is created.
 */
using System;
using System.IO;
using Xunit;

namespace MyFramework.Tests
{
    public class FileObjectTests
    {
        DirectoryInfo Folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "MyFrameworkTests", Guid.NewGuid().ToString("N")));

        /// <summary>
        /// A new instance for the file, as after a restart.
        /// </summary>
        MyzFileAccess Reopen()
        {
            var ThisFile = new MyzFileAccess("Objects", Folder);
            // CreateFile runs on every reopen, and the reads below depend on it leaving an
            // existing file's contents in place.
            ThisFile.CreateFile();
            return ThisFile;
        }

        [Fact]
        public void ObjectStoreKeepsObjectsAndItemsAcrossInstances()
        {
            var ThisFile = Reopen();
            ThisFile.CreateObject("Car");
            ThisFile.AddObjectItem("Car", "Make", "Ford");
            ThisFile.AddObjectItem("Car", "Year", "1999");
            ThisFile.AddObjectItem("Car", "Doors", "4");
            // Boat gets an item without CreateObject, yet it still exists after the reopen.
            ThisFile.AddObjectItem("Boat", "Length", "30");
            // A 1200-character value checks that long items come back whole.
            ThisFile.AddObjectItem("Log", "Text", new string('x', 1200));

            ThisFile = Reopen();
            Assert.True(ThisFile.ObjectExists("Boat"));
            Assert.Equal("1999", ThisFile.ReadObjectItemValue("Car", "Year"));
            Assert.Equal(new string('x', 1200), ThisFile.ReadObjectItemValue("Log", "Text"));
            ThisFile.ModifyObjectItemValue("Car", "Year", "2001");
            ThisFile.ModifyObjectItemName("Car", "Make", "Maker");
            ThisFile.DeleteObjectItem("Car", "Doors");
            ThisFile.DeleteObject("Boat");

            ThisFile = Reopen();
            Assert.False(ThisFile.ObjectExists("Boat"));
            Assert.False(ThisFile.ObjectItemExists("Car", "Make"));
            // The raw record shows the rename kept Maker in Make's place ahead of Year, with Doors
            // gone.
            Assert.Equal("#&!Object#&!Car#&![~]#&!Item#&!Maker#&!Ford#&![~]#&!Item#&!Year#&!2001#&!", ThisFile.ReadObject("Car"));
        }

        [Fact]
        public void TypedObjectsAreReadBackByANewInstance()
        {
            var ThisFile = Reopen();
            // Tab, newline, quotes, an apostrophe and a backslash all have to survive storage
            // unchanged.
            new MyzFileObjects.String(ThisFile, "Note").Text = "tab\there\nnew line \"quoted\" it's C:\\path";
            new MyzFileObjects.Int(ThisFile, "Count", 5).Value = -42;
            new MyzFileObjects.Bool(ThisFile, "Flag").Enabled = true;
            new MyzFileObjects.Double(ThisFile, "Rate", 1.5).Value = 3.25;
            var Simple = new MyzFileObjects.SimpleObject(ThisFile, "Simple");
            Simple.Text = "a\\b";
            Simple.Value = 7;
            Simple.Enabled = true;
            var Key = new MyzFileObjects.KeyFileObject(ThisFile, "Key", 123456, true, true);
            Key.KeyEnabled = false;
            var Day = new MyzFileObjects.Date(ThisFile, "Day", 12, 31, 2026);
            Day.Month = 13;

            ThisFile = Reopen();
            // Defaults passed to constructors, such as "other" and 9, are ignored once the object
            // exists in the file.
            Assert.Equal("tab\there\nnew line \"quoted\" it's C:\\path", new MyzFileObjects.String(ThisFile, "Note", "other").Text);
            Assert.Equal(-42, new MyzFileObjects.Int(ThisFile, "Count", 9).Value);
            Assert.True(new MyzFileObjects.Bool(ThisFile, "Flag", false).Enabled);
            Assert.Equal(3.25, new MyzFileObjects.Double(ThisFile, "Rate").Value);
            Simple = new MyzFileObjects.SimpleObject(ThisFile, "Simple", "other", 0, false, true);
            Assert.Equal("a\\b", Simple.Text);
            Assert.Equal(7, Simple.Value);
            Assert.True(Simple.Enabled);
            Key = new MyzFileObjects.KeyFileObject(ThisFile, "Key");
            Assert.Equal(123456, Key.KeyValue);
            Assert.False(Key.KeyEnabled);
            // The stored name here is "MyFramework_" followed by the given name.
            Assert.Equal("MyFramework_Key", Key.ObjectName);
            Day = new MyzFileObjects.Date(ThisFile, "Day");
            // The Month 13 set before the reopen was stored as January 31, 2027; Month 0 then goes
            // back to December 31, 2026 for a third instance.
            Assert.Equal("1/31/2027", Day.Label);
            Day.Month = 0;
            Assert.Equal("12/31/2026", new MyzFileObjects.Date(Reopen(), "Day").Label);
        }

        [Fact]
        public void TextGivenToANewObjectIsStoredEscaped()
        {
            string Tabs = "a\tb\tc\td\te\tf\tg\th";
            var ThisFile = Reopen();
            new MyzFileObjects.String(ThisFile, "Tabs", Tabs);
            new MyzFileObjects.SimpleObject(ThisFile, "SimpleTabs", Tabs, 1, true, true);
            // Created after the tab-laden records, so reading it back as 3 shows those records did
            // not spill into it.
            new MyzFileObjects.Int(ThisFile, "After", 3);

            ThisFile = Reopen();
            Assert.Equal(Tabs, new MyzFileObjects.String(ThisFile, "Tabs").Text);
            Assert.Equal(Tabs, new MyzFileObjects.SimpleObject(ThisFile, "SimpleTabs").Text);
            Assert.Equal(3, new MyzFileObjects.Int(ThisFile, "After").Value);
        }
    }
}
