/*
 * These tests cover a table stored in a file. Each test has its own temporary folder. Reopen
 * builds a new MyzFileAccess and Table over the same "Tables" file, so every check made after a
 * Reopen sees only what was written to disk. The tests cover typed columns and cells, renaming and
 * deleting, the messages for duplicates, wrong types and missing columns, and keys changed through
 * the ID column.
 */
using System;
using System.IO;
using Xunit;

namespace MyFramework.Tests
{
    public class TableTests
    {
        /// <summary>
        /// A new GUID folder is made for each test instance, since xUnit creates one instance per
        /// test, so tests never share a table file.
        /// </summary>
        DirectoryInfo Folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "MyFrameworkTests", Guid.NewGuid().ToString("N")));

        /// <summary>
        /// A new instance of the table and its file, as after a restart.
        /// </summary>
        MyzFileObjects.Table Reopen()
        {
            var ThisFile = new MyzFileAccess("Tables", Folder);
            // CreateFile runs on every reopen. The checks after each Reopen depend on it keeping
            // the contents of an existing file.
            ThisFile.CreateFile();
            return new MyzFileObjects.Table(ThisFile, "People");
        }

        [Fact]
        public void TableKeepsTypedCellsColumnsAndEntriesAcrossInstances()
        {
            var People = Reopen();
            People.AddColumnString("Name");
            People.AddColumnInt("Age");
            People.AddColumnBool("Member");
            People.AddColumnDouble("Balance");
            People.AddEntry("P1");
            People.AddEntry("P2");
            People.AddEntry("P3");
            // The quotes and tab in this value check that special characters come back unchanged.
            People.ModifyCell("P1", "Name", "Ann \"A\"\tB");
            People.ModifyCell("P1", "Age", 30);
            People.ModifyCell("P1", "Member", true);
            People.ModifyCell("P1", "Balance", 12.5);
            People.ModifyCell("P2", "Name", "Bob");
            People.ModifyCell("P2", "Age", 40);

            People = Reopen();
            Assert.Equal("Ann \"A\"\tB", People.GetCellValueString("P1", "Name"));
            Assert.Equal(30, People.GetCellValueInt("P1", "Age"));
            Assert.True(People.GetCellValueBool("P1", "Member"));
            Assert.Equal(12.5, People.GetCellValueDouble("P1", "Balance"));
            // An unset string cell reads back as the text "null", while unset int, bool and double
            // cells read as 0, false and 0.
            Assert.Equal("null", People.GetCellValueString("P3", "Name"));
            // The ID column lists the entry keys in the order they were added.
            Assert.Equal(new[] { "P1", "P2", "P3" }, People.GetColumnEntries("ID"));
            Assert.Equal(new[] { "Ann \"A\"\tB", "Bob", "null" }, People.GetColumnEntries("Name"));
            Assert.Equal(new[] { 30, 40, 0 }, People.GetColumnEntriesINTEGER("Age"));
            Assert.Equal(new[] { true, false, false }, People.GetColumnEntriesBOOL("Member"));
            Assert.Equal(new[] { 12.5, 0, 0 }, People.GetColumnEntriesDOUBLE("Balance"));

            People.ModifyColumnName("Age", "Years");
            People.DeleteColumn("Member");
            People.DeleteEntry("P2");
            People.AddEntry("P4");

            People = Reopen();
            Assert.False(People.ColumnExists("Age"));
            Assert.False(People.ColumnExists("Member"));
            Assert.Equal(30, People.GetCellValueInt("P1", "Years"));
            Assert.False(People.EntryExists("P2"));
            // P4 takes the position of the deleted P2 rather than going to the end: P1, P4, P3.
            Assert.Equal(new[] { "P1", "P4", "P3" }, People.GetColumnEntries("ID"));
            // The renamed column keeps P1's 30, and the new entry P4 starts at 0.
            Assert.Equal(new[] { 30, 0, 0 }, People.GetColumnEntriesINTEGER("Years"));
        }

        [Fact]
        public void TableRefusesDuplicatesAndWrongTypes()
        {
            var People = Reopen();
            People.AddColumnString("Name");
            People.AddEntry("P1");
            People.AddEntry("P2");
            People.ModifyCell("P1", "Name", "Ann");
            // While it is alive, Dialogs records each message shown, in order, in Shown.
            using (var Messages = new Dialogs())
            {
                People.AddEntry("P1");
                People.AddColumnInt("Name");
                People.ModifyCell("P1", "Name", 5);
                // Changing P1's ID to the existing key P2 is refused with the duplicate-key
                // message for "P2".
                People.ModifyCell("P1", "ID", "P2");
                Assert.Equal(new[]
                {
                    "Duplicate Key Entry Found. Cannot create \"P1\"",
                    "Duplicate ColumnName Entry Found. Cannot create \"Name\"",
                    "Modify Cell: Incorrect Type Expected",
                    "Duplicate Key Entry Found. Cannot create \"P2\""
                }, Messages.Shown);
            }

            People = Reopen();
            // None of the refused calls changed the stored keys or cells.
            Assert.Equal(new[] { "P1", "P2" }, People.GetColumnEntries("ID"));
            Assert.Equal("Ann", People.GetCellValueString("P1", "Name"));
        }

        [Fact]
        public void CellOfAMissingColumnIsNotWritten()
        {
            var People = Reopen();
            People.AddEntry("P1");
            using (var Messages = new Dialogs())
            {
                // Writing to a column that does not exist only reports a message and stores
                // nothing.
                People.ModifyCell("P1", "Age", "stray");
                Assert.Equal(new[] { "ModifyCell: ColumnName \"Age\" does not exist" }, Messages.Shown);
            }
            People.AddColumnString("Age");

            // The column added afterwards starts empty, so the earlier rejected write did not
            // reach the file.
            Assert.Equal("null", Reopen().GetCellValueString("P1", "Age"));
        }

        [Fact]
        public void KeyChangedThroughModifyCellIsStoredAsGiven()
        {
            var People = Reopen();
            People.AddEntry("O'Brien");
            // A key containing an apostrophe can be renamed through the "ID" column, and it is
            // stored exactly as given.
            People.ModifyCell("O'Brien", "ID", "O'Neil");
            Assert.True(People.EntryExists("O'Neil"));

            People = Reopen();
            Assert.True(People.EntryExists("O'Neil"));
            Assert.Equal(new[] { "O'Neil" }, People.GetColumnEntries("ID"));
        }
    }
}
