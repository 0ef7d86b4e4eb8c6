/*
 * Stores named objects, each a line holding name and value items, in a text file that is read into
 * a fixed-size in-memory array, edited there and written back with every line padded with random
 * characters and shifted by per-position offsets. Public methods find an object line by its
 * header, split or rebuild its items, and change the array. BeginUpdate reads the file once and
 * the matching outermost EndUpdate writes it back, while most lookups made with no update open
 * read the file again first. Encrypt and Decrypt share static offset tables built by the
 * constructor and a static counter that picks the next table, so lines must be read and written in
 * order from the first. The live lines end at a sentinel line, which must also be the last line in
 * the file.
 */
using System;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.IO;

namespace MyFramework
{
    public partial class MyzFileAccess
    {
        public static MyzFileAccess[] FilesUsed;
        public static string[] Files;

        /// <summary>
        /// Static, so all instances share it; DeleteFile lowers it by one, and only when the file
        /// it deletes exists.
        /// </summary>
        public static int FileCount = 0; // Number of Files Used

        public string Name;
        public string FileObjectName;
        /// <summary>
        /// Built in the constructor from the folder, a backslash, the file name and ".txt";
        /// ReadFile, WriteFile, CreateFile and DeleteFile all act on this path.
        /// </summary>
        public string FullPath;

        public DirectoryInfo FileFolder; // To hold the folder of the File

        /// <summary>
        /// Holds MaxLines decoded lines. The live lines run up to the first entry equal to
        /// endOfFile; entries after it are left over from earlier contents and the searches never
        /// reach them.
        /// </summary>
        private string[] FileData; // To hold the data of the file
        public static bool ObjectNameChanged = false;

        /// <summary>
        /// Depth of open BeginUpdate and BeginRead calls. While it is above zero, lookups use
        /// FileData as it stands instead of reading the file again, so several edits made inside
        /// one update see each other before anything is written.
        /// </summary>
        public int UpdateCount = 0;

        /////////////////////////////////////////////////
        //
        //  File Encryption and Decryption char[]
        //
        private static int EncryptionCount = 0;
        /// <summary>
        /// Length of the padding string GetGarbage built most recently, from 7 to 24.
        /// </summary>
        private static int GarbageCount = 0;

        private static char[] MyGarbage;

        private static int[] endec;
        private static int[] endec1;
        private static int[] endec2;
        private static int[] endec3;
        private static int[] endec4;
        private static int[] endec5;
        private static int[] endec6;
        private static int[] endec7;
        private static int[] endec8;

        /// <summary>
        /// Scratch values for Encrypt, overwritten on every call; being static, they are shared by
        /// every instance.
        /// </summary>
        private static string leftGarbage = "";
        private static string rightGarbage = "";
        private static string EncryptedLine = "";

        private static char[] CompletedWriteValue;  // for Encryption

        /// <summary>
        /// Sentinel that ends the live part of FileData. It is also written to the file as its last
        /// line, encoded like any other line. ReadFile stops only when a line decodes to this
        /// value, and every loop over FileData stops at it.
        /// </summary>
        private static String endOfFile = "########";
        /// <summary>
        /// Length of each offset table. A position past it wraps through the modulo in Encrypt and
        /// Decrypt, so position 1000 reuses the offset at position 0.
        /// </summary>
        private static int MaxLineLength = 1000;
        /// <summary>
        /// Capacity of FileData, with the sentinel counted as one of the lines.
        /// </summary>
        private static int MaxLines = 5000;
        public static int MaxFiles = 100;
        //////            End
        /////////////////////////////////////////////////

        private static Random RandomGenerator;
        
        //////////////////////////////////////////////////////////////////////////////////////////////
        //
        // Constructor Function to create to find the file that is being accessed
        //
        public MyzFileAccess(String FileName, DirectoryInfo Folder)
        {
            // Each instance gets its own line buffer. The Random and the offset tables below are
            // static and rebuilt on every constructor call, so all instances share them, and the
            // tables come out the same each time.
            FileData = new string[MaxLines];

            RandomGenerator = new Random();

            // The file name is prefixed with MyzSettings.ProgramName and an underscore; for
            // FileName Config this gives that program name followed by _Config.
            FileObjectName = MyzSettings.ProgramName + "_" + FileName;

            // Each table starts from a seed, and every later entry is chosen from the entry before
            // it. The ifs all test the previous entry, which does not change during one pass, so
            // the last rule matching that value sets the new entry. The result is a short cycle
            // repeated over all 1000 entries; endec reads 15, 10, 19, 18, 2, 8, 12, 13, 4, 9, 14
            // and then 15 again. Changing any seed or rule changes how files already on disk
            // decode.
            endec = new int[MaxLineLength];

            int counter = 0;
            endec[counter] = 15;
            // Runs MaxLineLength - 1 times because index 0 already holds the seed; counter runs
            // one ahead of i and ends at the last index, 999.
            for (int i = 0; i != MaxLineLength - 1; i++)
            {
                #region endec
                counter++;
                if (endec[counter - 1] == 15)
                { endec[counter] = 10; }
                if (endec[counter - 1] == 10)
                { endec[counter] = 19; }
                if (endec[counter - 1] == 19)
                { endec[counter] = 18; }
                if (endec[counter - 1] == 18)
                { endec[counter] = 2; }
                if (endec[counter - 1] == 2)
                { endec[counter] = 8; }
                if (endec[counter - 1] == 8)
                { endec[counter] = 12; }
                if (endec[counter - 1] == 12)
                { endec[counter] = 13; }
                if (endec[counter - 1] == 13)
                { endec[counter] = 4; }
                if (endec[counter - 1] == 4)
                { endec[counter] = 9; }
                if (endec[counter - 1] == 9)
                { endec[counter] = 14; }
                if (endec[counter - 1] == 14)
                { endec[counter] = 15; }
                #endregion
            }

            // Same construction with seed 5; endec1 cycles 5, 16, 2, 12, 15, 6, 13, 7, 19, 4, 3
            // and back to 5.
            endec1 = new int[MaxLineLength];
            counter = 0;
            endec1[counter] = 5;
            for (int i = 0; i != MaxLineLength - 1; i++)
            {
                #region endec1 = new int[MaxLineLength];
                counter++;
                if (endec1[counter - 1] == 5)
                { endec1[counter] = 16; }
                if (endec1[counter - 1] == 16)
                { endec1[counter] = 2; }
                if (endec1[counter - 1] == 2)
                { endec1[counter] = 12; }
                if (endec1[counter - 1] == 12)
                { endec1[counter] = 15; }
                if (endec1[counter - 1] == 15)
                { endec1[counter] = 6; }
                if (endec1[counter - 1] == 6)
                { endec1[counter] = 13; }
                if (endec1[counter - 1] == 13)
                { endec1[counter] = 7; }
                if (endec1[counter - 1] == 7)
                { endec1[counter] = 19; }
                if (endec1[counter - 1] == 19)
                { endec1[counter] = 4; }
                if (endec1[counter - 1] == 4)
                { endec1[counter] = 3; }
                if (endec1[counter - 1] == 3)
                { endec1[counter] = 5; }
                #endregion
            }

            // Seed 17; endec2 cycles 17, 6, 20, 15, 1, 19, 4, 18, 3, 12, 8 and back to 17.
            endec2 = new int[MaxLineLength];
            counter = 0;
            endec2[counter] = 17;
            for (int i = 0; i != MaxLineLength - 1; i++)
            {
                #region endec2 = new int[MaxLineLength];
                counter++;
                if (endec2[counter - 1] == 17)
                { endec2[counter] = 6; }
                if (endec2[counter - 1] == 6)
                { endec2[counter] = 20; }
                if (endec2[counter - 1] == 20)
                { endec2[counter] = 15; }
                if (endec2[counter - 1] == 15)
                { endec2[counter] = 1; }
                if (endec2[counter - 1] == 1)
                { endec2[counter] = 19; }
                if (endec2[counter - 1] == 19)
                { endec2[counter] = 4; }
                if (endec2[counter - 1] == 4)
                { endec2[counter] = 18; }
                if (endec2[counter - 1] == 18)
                { endec2[counter] = 3; }
                if (endec2[counter - 1] == 3)
                { endec2[counter] = 12; }
                if (endec2[counter - 1] == 12)
                { endec2[counter] = 8; }
                if (endec2[counter - 1] == 8)
                { endec2[counter] = 17; }
                #endregion
            }

            // Seed 12. Value 7 has two rules and the later one wins, so 7 is followed by 12, and
            // endec3 cycles 12, 3, 9, 5, 10, 17, 14, 7.
            endec3 = new int[MaxLineLength];
            counter = 0;
            endec3[counter] = 12;
            for (int i = 0; i != MaxLineLength - 1; i++)
            {
                #region endec3
                counter++;
                if (endec3[counter - 1] == 12)
                { endec3[counter] = 3; }
                if (endec3[counter - 1] == 3)
                { endec3[counter] = 9; }
                if (endec3[counter - 1] == 9)
                { endec3[counter] = 5; }
                if (endec3[counter - 1] == 5)
                { endec3[counter] = 10; }
                if (endec3[counter - 1] == 10)
                { endec3[counter] = 17; }
                if (endec3[counter - 1] == 17)
                { endec3[counter] = 14; }
                if (endec3[counter - 1] == 14)
                { endec3[counter] = 7; }
                if (endec3[counter - 1] == 7)
                { endec3[counter] = 19; }
                if (endec3[counter - 1] == 19)
                { endec3[counter] = 4; }
                if (endec3[counter - 1] == 4)
                { endec3[counter] = 7; }
                if (endec3[counter - 1] == 7)
                { endec3[counter] = 12; }
                #endregion
            }

            // Seed 4; endec4 cycles 4, 13, 16, 3, 18, 5, 9, 11, 24, 8, 12, and 24 is the largest
            // offset in any table.
            endec4 = new int[MaxLineLength];
            counter = 0;
            endec4[counter] = 4;
            for (int i = 0; i != MaxLineLength - 1; i++)
            {
                #region endec4
                counter++;
                if (endec4[counter - 1] == 4)
                { endec4[counter] = 13; }
                if (endec4[counter - 1] == 13)
                { endec4[counter] = 16; }
                if (endec4[counter - 1] == 16)
                { endec4[counter] = 3; }
                if (endec4[counter - 1] == 3)
                { endec4[counter] = 18; }
                if (endec4[counter - 1] == 18)
                { endec4[counter] = 5; }
                if (endec4[counter - 1] == 5)
                { endec4[counter] = 9; }
                if (endec4[counter - 1] == 9)
                { endec4[counter] = 11; }
                if (endec4[counter - 1] == 11)
                { endec4[counter] = 24; }
                if (endec4[counter - 1] == 24)
                { endec4[counter] = 8; }
                if (endec4[counter - 1] == 8)
                { endec4[counter] = 12; }
                if (endec4[counter - 1] == 12)
                { endec4[counter] = 4; }
                #endregion
            }

            // Seed 23; endec5 cycles 23, 12, 11, 17, 15, 2, 20, 3, 9, 5, 16 and back to 23.
            endec5 = new int[MaxLineLength];
            counter = 0;
            endec5[counter] = 23;
            for (int i = 0; i != MaxLineLength - 1; i++)
            {
                #region endec5
                counter++;
                if (endec5[counter - 1] == 23)
                { endec5[counter] = 12; }
                if (endec5[counter - 1] == 12)
                { endec5[counter] = 11; }
                if (endec5[counter - 1] == 11)
                { endec5[counter] = 17; }
                if (endec5[counter - 1] == 17)
                { endec5[counter] = 15; }
                if (endec5[counter - 1] == 15)
                { endec5[counter] = 2; }
                if (endec5[counter - 1] == 2)
                { endec5[counter] = 20; }
                if (endec5[counter - 1] == 20)
                { endec5[counter] = 3; }
                if (endec5[counter - 1] == 3)
                { endec5[counter] = 9; }
                if (endec5[counter - 1] == 9)
                { endec5[counter] = 5; }
                if (endec5[counter - 1] == 5)
                { endec5[counter] = 16; }
                if (endec5[counter - 1] == 16)
                { endec5[counter] = 23; }
                #endregion
            }

            // Seed 6; endec6 cycles ten values: 6, 4, 8, 11, 16, 14, 12, 17, 7, 9.
            endec6 = new int[MaxLineLength];
            counter = 0;
            endec6[counter] = 6;
            for (int i = 0; i != MaxLineLength - 1; i++)
            {
                #region endec6
                counter++;
                if (endec6[counter - 1] == 6)
                { endec6[counter] = 4; }
                if (endec6[counter - 1] == 4)
                { endec6[counter] = 8; }
                if (endec6[counter - 1] == 8)
                { endec6[counter] = 11; }
                if (endec6[counter - 1] == 11)
                { endec6[counter] = 16; }
                if (endec6[counter - 1] == 16)
                { endec6[counter] = 14; }
                if (endec6[counter - 1] == 14)
                { endec6[counter] = 12; }
                if (endec6[counter - 1] == 12)
                { endec6[counter] = 17; }
                if (endec6[counter - 1] == 17)
                { endec6[counter] = 7; }
                if (endec6[counter - 1] == 7)
                { endec6[counter] = 9; }
                if (endec6[counter - 1] == 9)
                { endec6[counter] = 6; }
                #endregion
            }

            // Seed 9; endec7 cycles 9, 20, 21, 17, 1, 8, 10, 19, 3, 13, 6 and back to 9.
            endec7 = new int[MaxLineLength];
            counter = 0;
            endec7[counter] = 9;
            for (int i = 0; i != MaxLineLength - 1; i++)
            {
                #region endec7
                counter++;
                if (endec7[counter - 1] == 9)
                { endec7[counter] = 20; }
                if (endec7[counter - 1] == 20)
                { endec7[counter] = 21; }
                if (endec7[counter - 1] == 21)
                { endec7[counter] = 17; }
                if (endec7[counter - 1] == 17)
                { endec7[counter] = 1; }
                if (endec7[counter - 1] == 1)
                { endec7[counter] = 8; }
                if (endec7[counter - 1] == 8)
                { endec7[counter] = 10; }
                if (endec7[counter - 1] == 10)
                { endec7[counter] = 19; }
                if (endec7[counter - 1] == 19)
                { endec7[counter] = 3; }
                if (endec7[counter - 1] == 3)
                { endec7[counter] = 13; }
                if (endec7[counter - 1] == 13)
                { endec7[counter] = 6; }
                if (endec7[counter - 1] == 6)
                { endec7[counter] = 9; }
                #endregion
            }

            // Seed 19; endec8 cycles 19, 20, 14, 7, 9, 12, 6, 8, 21, 4, 13 and back to 19.
            endec8 = new int[MaxLineLength];
            counter = 0;
            endec8[counter] = 19;
            for (int i = 0; i != MaxLineLength - 1; i++)
            {
                #region endec8
                counter++;
                if (endec8[counter - 1] == 19)
                { endec8[counter] = 20; }
                if (endec8[counter - 1] == 20)
                { endec8[counter] = 14; }
                if (endec8[counter - 1] == 14)
                { endec8[counter] = 7; }
                if (endec8[counter - 1] == 7)
                { endec8[counter] = 9; }
                if (endec8[counter - 1] == 9)
                { endec8[counter] = 12; }
                if (endec8[counter - 1] == 12)
                { endec8[counter] = 6; }
                if (endec8[counter - 1] == 6)
                { endec8[counter] = 8; }
                if (endec8[counter - 1] == 8)
                { endec8[counter] = 21; }
                if (endec8[counter - 1] == 21)
                { endec8[counter] = 4; }
                if (endec8[counter - 1] == 4)
                { endec8[counter] = 13; }
                if (endec8[counter - 1] == 13)
                { endec8[counter] = 19; }
                #endregion
            }
            //
            //  End
            //
            /////////////////////////////////////////////////

            UpdateCount = 0;
            FileFolder = Folder;
            Name = FileName;
            // The concatenation turns the DirectoryInfo into its string form; for a folder Data
            // and the name Config the path is Data\Config.txt.
            FullPath = Folder + "\\" + FileName + ".txt";
        }

        //////////////////////////////////////////////////////////////////////////////////////////////
        //
        // Function to add a line to the File Array
        //
        private void AddLine(String Line)
        {
            // Appends by finding the sentinel, writing Line into its slot and moving the sentinel
            // one slot down. From A, sentinel the result is A, Line, sentinel.
            int counter = 0;
            while (FileData[counter] != endOfFile)
            {
                counter++;
            }
            FileData[counter++] = Line;
            FileData[counter] = endOfFile;
        }

        //////////////////////////////////////////////////////////////////////////////////////////////
        //
        // Function to get Line from File
        //
        public string GetLine(int Index)
        {
            // Reads FileData directly without reloading the file, so with no update open it
            // returns whatever the last read or edit left there, including the sentinel or stale
            // entries past it.
            return FileData[Index];
        }

        //////////////////////////////////////////////////////////////////////////////////////////////
        //
        // Function to make the file an object based file
        //
        public void CreateObject(String ObjectName)
        {
            // The file is created first because BeginUpdate reads it, and ReadFile needs the file
            // to exist.
            CreateFile();
            
            BeginUpdate();
            
            if (!ObjectExists(ObjectName))
            {
                // The object line starts as just its header, such as #&!Object#&!Window#&! for
                // ObjectName Window. Items are later appended to this same line, and an object
                // that already exists is left as it is rather than added twice.
                AddLine("#&!Object#&!" + ObjectName + "#&!");
            }

            EndUpdate();
        }

        //////////////////////////////////////////////////////////////////////////////////////////////
        //
        // Function to delete an Object from the file
        //
        public void DeleteObject(String ObjectName)
        {
            BeginUpdate();
            
            if (ObjectExists(ObjectName))
            {
                // Deletes by moving every later line up one slot, the sentinel included. From
                // Window, Other, sentinel, deleting Window leaves Other, sentinel, sentinel; the
                // second sentinel lies past the end and is never read.
                int Location = ObjectIndex(ObjectName);
                while (FileData[Location] != endOfFile)
                {
                    FileData[Location] = FileData[Location + 1];
                    Location++;
                }
            }
            else
            {
                MessageBox.Show("Delete Object: Object does not exist " + ObjectName);
            }

            EndUpdate();
        }

        //////////////////////////////////////////////////////////////////////////////////////////////
        //
        // Function to read an Object from the file
        //
        public string ReadObject(String ObjectName)
        {
            // Returns the whole object line, header and all items. A missing object shows a
            // message and returns the text "null" rather than a null reference, unlike
            // ReadObjectItemValue.
            if (ObjectExists(ObjectName))
            {
                int Location = ObjectIndex(ObjectName);
                return FileData[Location];
            }
            else { MessageBox.Show("Read Object: Object does not exist " + ObjectName); }

            return "null";
        }

        //////////////////////////////////////////////////////////////////////////////////////////////
        //
        // Function to add an Object item to the file
        //
        public void AddObjectItem(String ObjectName, String ItemName, string Value)
        {
            BeginUpdate();

            if (ObjectExists(ObjectName))
            {
                // Item names stay unique within an object: an existing item is reported and left
                // unchanged, and ModifyObjectItemValue is the way to change its value.
                if (!ObjectItemExists(ObjectName, ItemName))
                {
                    String ObjectString = GetObject(ObjectName);
                    int Location = ObjectIndex(ObjectName);
                    // Appends the item to the end of the object line. For object Window with no
                    // items, adding Width with value 800 gives
                    // #&!Object#&!Window#&![~]#&!Item#&!Width#&!800#&!.
                    FileData[Location] = ObjectString + "[~]" + "#&!Item#&!" + ItemName + "#&!" + Value + "#&!";
                }
                else
                {
                    MessageBox.Show(ObjectName + ": Item " + ItemName + " already Exists");
                }
            }
            else
            {
                // A missing object is created first. The nested CreateObject only raises and
                // lowers UpdateCount, so nothing is written until this method's own EndUpdate, and
                // the new header is already in FileData for the two lookups below.
                CreateObject(ObjectName);
                String ObjectString = GetObject(ObjectName);
                int Location = ObjectIndex(ObjectName);
                FileData[Location] = ObjectString + "[~]" + "#&!Item#&!" + ItemName + "#&!" + Value + "#&!";
            }

            EndUpdate();
        }

        //////////////////////////////////////////////////////////////////////////////////////////////
        //
        // Function to read an Object item value from the file
        //
        public string ReadObjectItemValue(String ObjectName, String ItemName)
        {
            if (ObjectExists(ObjectName))
            {
                if (ObjectItemExists(ObjectName, ItemName))
                {
                    // Location points at the first character of the value, just after the item
                    // name and its closing #&!.
                    int Location = ObjectItemValueIndex(ObjectName, ItemName);
                    char[] Object = GetObject(ObjectName).ToCharArray();
                    String WriteValue = "";

                    // Copies characters until the next #&! marker, which closes the value; for
                    // ...#&!Width#&!800#&! it collects 8, 0, 0. A value containing #&! would
                    // therefore be cut short at that point.
                    while (Object[Location] != '#' || Object[1 + Location] != '&' || Object[2 + Location] != '!')
                    {
                        WriteValue += Object[Location].ToString();
                        Location++;
                    }

                    return WriteValue;
                }
                else
                {
                    MessageBox.Show("ReadObjectItemValue: " + ObjectName + ": Item " + ItemName + " does not exist.");
                }
            }
            else
            {
                MessageBox.Show("Object " + ObjectName + " does not exist.");
            }

            // A null reference, returned after a message for a missing object or item.
            return null;
        }

        //////////////////////////////////////////////////////////////////////////////////////////////
        //
        // Function to Modify Object item value
        //
        public void ModifyObjectItemValue(String ObjectName, String ItemName, String NewValue)
        {
            BeginUpdate();

            if (ObjectExists(ObjectName))
            {
                if (ObjectItemExists(ObjectName, ItemName))
                {
                    int Location = ObjectIndex(ObjectName);
                    // Items[0] is the header, each later entry is one item's full text, and a null
                    // entry ends the list and stops the loop below.
                    string[] Items = ObjectItemsToArray(ObjectName);
                    // Rebuilds the item's exact stored text from its current value, so the item
                    // can be matched whole against each split part.
                    string CurrentValue = "#&!Item#&!" + ItemName + "#&!" + ReadObjectItemValue(ObjectName, ItemName) + "#&!";
                    string NewItemValue = "#&!Item#&!" + ItemName + "#&!" + NewValue + "#&!";
                    string newObject = Items[0];
                    int Counter = 1;
                    // Joins the header and every item back together with [~], putting the new text
                    // in place of any part equal to the old item; the items keep their order.
                    while (Items[Counter] != null)
                    {
                        if (Items[Counter] != CurrentValue)
                        {
                            newObject += "[~]" + Items[Counter];
                        }
                        else { newObject += "[~]" + NewItemValue; }
                        Counter++;
                    }
                    FileData[Location] = newObject;
                }
                else
                {
                    // A missing item is added instead, inside this same update, so it is written
                    // once at the closing EndUpdate.
                    AddObjectItem(ObjectName, ItemName, NewValue);
                }
            }
            else
            {
                MessageBox.Show("Object " + ObjectName + " does not exist.");
            }

            EndUpdate();
        }

        //////////////////////////////////////////////////////////////////////////////////////////////
        //
        // Function to Rename Object item
        //
        public void ModifyObjectItemName(String ObjectName, String ItemName, String NewName)
        {
            BeginUpdate();

            if (ObjectExists(ObjectName))
            {
                if (ObjectItemExists(ObjectName, ItemName))
                {
                    int Location = ObjectIndex(ObjectName);
                    string[] Items = ObjectItemsToArray(ObjectName);
                    // The old item text is rebuilt from the stored name and value so it can be
                    // compared whole against each part.
                    string CurrentValue = "#&!Item#&!" + ItemName + "#&!" + ReadObjectItemValue(ObjectName, ItemName) + "#&!";
                    // The value is read again and kept; only the name in the item text changes.
                    string NewItemValue = "#&!Item#&!" + NewName + "#&!" + ReadObjectItemValue(ObjectName, ItemName) + "#&!";
                    string newObject = Items[0];
                    int Counter = 1;
                    // Same rebuild as in ModifyObjectItemValue, with the renamed text put in place
                    // of the matching part.
                    while (Items[Counter] != null)
                    {
                        if (Items[Counter] != CurrentValue)
                        {
                            newObject += "[~]" + Items[Counter];
                        }
                        else { newObject += "[~]" + NewItemValue; }
                        Counter++;
                    }
                    FileData[Location] = newObject;
                }
                else
                {
                    MessageBox.Show(ObjectName + ": Item " + ItemName + " does not exist.");
                }
            }
            else
            {
                MessageBox.Show("Object " + ObjectName + " does not exist.");
            }

            EndUpdate();
        }

        //////////////////////////////////////////////////////////////////////////////////////////////
        //
        // Function to delete Object item
        //
        public void DeleteObjectItem(String ObjectName, String ItemName)
        {
            BeginUpdate();

            if (ObjectExists(ObjectName))
            {
                if (ObjectItemExists(ObjectName, ItemName))
                {
                    int Location = ObjectIndex(ObjectName);
                    string[] Items = ObjectItemsToArray(ObjectName);
                    // Rebuilds the item's stored text so the loop below can recognise it by
                    // whole-string comparison.
                    string CurrentValue = "#&!Item#&!" + ItemName + "#&!" + ReadObjectItemValue(ObjectName, ItemName) + "#&!";
                    string newObject = Items[0];
                    int Counter = 1;
                    // Same rebuild as in ModifyObjectItemValue, except that the matching part is
                    // dropped rather than replaced.
                    while (Items[Counter] != null)
                    {
                        if (Items[Counter] != CurrentValue)
                        {
                            newObject += "[~]" + Items[Counter];
                        }
                        Counter++;
                    }
                    FileData[Location] = newObject;
                }
                else
                {
                    MessageBox.Show(ObjectName + ": Item " + ItemName + " does not exist.");
                }
            }
            else
            {
                MessageBox.Show("Object " + ObjectName + " does not exist.");
            }

            EndUpdate();
        }

        //////////////////////////////////////////////////////////////////////////////////////////////
        //
        // Function to split an Object into its head and its items, followed by null
        //
        private string[] ObjectItemsToArray(String ObjectName)
        {
            // Splits on [~], so the header and each item become separate parts; header H with
            // items I1 and I2 gives H, I1, I2, null. The extra null slot is the terminator the
            // rebuild loops stop on.
            string[] Parts = GetObject(ObjectName).Split(new string[] { "[~]" }, StringSplitOptions.None);
            string[] Items = new string[Parts.Length + 1];
            Parts.CopyTo(Items, 0);
            return Items;
        }

        //////////////////////////////////////////////////////////////////////////////////////////////
        //
        // Function to find if the Item ItemName exist in ObjectName
        //
        public bool ObjectItemExists(String ObjectName, String ItemName)
        {
            char[] Object = GetObject(ObjectName).ToCharArray();
            // The search text begins with [~] and ends with #&!, so it matches only at the start
            // of an item and only the full name: Width does not match an item named WidthMax.
            String ItemString = "[~]#&!Item#&!" + ItemName + "#&!";
            char[] Item = ItemString.ToCharArray();

            int objectCounter = 0;
            int itemCounter = 0;
            try
            {
                // Matches character by character. After a partial match fails, the position in the
                // object is not advanced, so the mismatching character is tried again as the start
                // of a new match. Running past the end of the object inside the inner loop throws,
                // and the catch turns that into false.
                while (objectCounter != Object.Length)
                {
                    while (Object[objectCounter] == Item[itemCounter])
                    {
                        objectCounter++;
                        itemCounter++;
                        if (itemCounter == Item.Length)
                        {
                            return true;
                        }
                    }

                    if (itemCounter != 0) { itemCounter = 0; }
                    else { objectCounter++; itemCounter = 0; }
                }
                return false;
            }
            catch { return false; }
        }

        //////////////////////////////////////////////////////////////////////////////////////////////
        //
        // Function to return the index of the value of Item ItemName in ObjectName
        //
        private int ObjectItemValueIndex(String ObjectName, String ItemName)
        {
            // Uses the same scan as ObjectItemExists but returns the position just past the
            // matched text, which is where the value begins. Callers check ObjectItemExists first;
            // 999999 comes back when nothing matches.
            char[] Object = GetObject(ObjectName).ToCharArray();
            String ItemString = "[~]#&!Item#&!" + ItemName + "#&!";
            char[] Item = ItemString.ToCharArray();

            int objectCounter = 0;
            int itemCounter = 0;
            while (objectCounter != Object.Length)
            {
                while (Object[objectCounter] == Item[itemCounter])
                {
                    objectCounter++;
                    itemCounter++;
                    if (itemCounter == Item.Length)
                    {
                        return objectCounter;
                    }
                }

                if (itemCounter != 0) { itemCounter = 0; }
                else { objectCounter++; itemCounter = 0; }
            }
            return 999999;
        }

        //////////////////////////////////////////////////////////////////////////////////////////////
        //
        // Function to return an Object in the file
        //
        private String GetObject(String ObjectName)
        {
            // Reloads the file only when no update or read is open, so inside BeginUpdate the
            // lookup sees edits not yet written.
            if (UpdateCount == 0)
            {
                ReadFile();
            }
            // The trailing #&! keeps one name from matching another that it is a prefix of: for
            // Win the compare stops at the # where the Window header has a d.
            String ObjectHolder = "#&!Object#&!" + ObjectName + "#&!";
            char[] SearchString = ObjectHolder.ToCharArray();
            int lineCounter = 0;
            while (FileData[lineCounter] != endOfFile)
            {
                char[] WorkingArea = FileData[lineCounter].ToCharArray();
                int characterCounter = 0;
                // Compares from the start of each line only, so a match requires the header at the
                // very beginning of an object line.
                while (SearchString[characterCounter] == WorkingArea[characterCounter])
                {
                    characterCounter++;
                    if (characterCounter == SearchString.Length)
                    {
                        return FileData[lineCounter];
                    }
                }

                if (characterCounter != SearchString.Length)
                {
                    characterCounter = SearchString.Length;
                }
                lineCounter++;
            }
            // When no line matches, the loop has stopped on the sentinel, and the sentinel text is
            // what comes back.
            return (FileData[lineCounter]);
        }

        //////////////////////////////////////////////////////////////////////////////////////////////
        //
        // Function to find if the Object ObjectName exist
        //
        public bool ObjectExists(String ObjectName)
        {
            if (UpdateCount == 0)
            {
                ReadFile();
            }

            // The header is built the same way as in CreateObject, so only lines written by that
            // method match.
            String ObjectHolder = "#&!Object#&!" + ObjectName + "#&!";
            char[] SearchString = ObjectHolder.ToCharArray();
            int lineCounter = 0;
            try
            {
                while (FileData[lineCounter] != endOfFile)
                {
                    char[] WorkingArea = FileData[lineCounter].ToCharArray();
                    int characterCounter = 0;
                    // A line that ends before a mismatch is found, such as an empty line, makes
                    // the compare read past its end. The catch then shows a message, and the
                    // method returns false.
                    while (SearchString[characterCounter] == WorkingArea[characterCounter])
                    {
                        characterCounter++;
                        if (characterCounter == SearchString.Length)
                        {
                            return true;
                        }
                    }

                    if (characterCounter != SearchString.Length)
                    {
                        characterCounter = SearchString.Length;
                    }
                    lineCounter++;
                }
            }
            catch { MessageBox.Show("FileAccess(ObjectExists):\nObjectName = " + ObjectName + "\n\n The file has been modifed."); }
            return false;
        }

        //////////////////////////////////////////////////////////////////////////////////////////////
        //
        // Function to return the ObjectIndex of ObjectName
        //
        private int ObjectIndex(String ObjectName)
        {
            if (UpdateCount == 0)
            {
                ReadFile();
            }

            String ObjectHolder = "#&!Object#&!" + ObjectName + "#&!";
            char[] SearchString = ObjectHolder.ToCharArray();
            int lineCounter = 0;
            // Same line-by-line header scan as GetObject, but it returns the index of the line,
            // which the edit methods use to overwrite that slot in FileData.
            while (FileData[lineCounter] != endOfFile)
            {
                char[] WorkingArea = FileData[lineCounter].ToCharArray();
                int characterCounter = 0;
                while (SearchString[characterCounter] == WorkingArea[characterCounter])
                {
                    characterCounter++;
                    if (characterCounter == SearchString.Length)
                    {
                        return lineCounter;
                    }
                }

                if (characterCounter != SearchString.Length)
                {
                    characterCounter = SearchString.Length;
                }
                lineCounter++;
            }
            // 9999999 comes back when no line matches; callers test ObjectExists first.
            return 9999999;
        }

        //////////////////////////////////////////////////////////////////////////////////////////////
        //
        // Function to return the lines of the file
        //
        public string[] ReadLinesToStringArray()
        {
            // Returns the FileData array itself, not a copy, so changes a caller makes to it
            // change this object's lines. The live lines end at the sentinel, and entries after it
            // are stale.
            if (UpdateCount == 0)
            {
                ReadFile();
            }
            return FileData;
        }

        //////////////////////////////////////////////////////////////////////////////////////////////
        //
        // Function to create File if it doesn't exist
        //
        public void CreateFile()
        {
            if (!System.IO.File.Exists(FullPath))
            {
                // A new file holds only the sentinel line. Setting FileData[0] also cuts any lines
                // held in memory off at that point.
                FileData[0] = endOfFile;
                WriteFile();
            }
        }

        //////////////////////////////////////////////////////////////////////////////////////////////
        //
        // Function to Delete File
        //
        public void DeleteFile()
        {
            if (System.IO.File.Exists(FullPath))
            {
                // The shared count goes down only when a file is actually removed.
                FileCount--;
                System.IO.File.Delete(FullPath);
            }
        }

        //////////////////////////////////////////////////////////////////////////////////////////////
        //
        // Function to Read file into string[] FileData
        //
        public System.IO.StreamReader MyReadStream;
        /// <summary>
        /// Fills FileData from index 0 with decoded lines until one decodes to the sentinel,
        /// replacing earlier contents up to the new sentinel.
        /// </summary>
        private void ReadFile()
        {
            // Reset so the first line is decoded with endec, just as WriteFile encodes it, keeping
            // each line paired with its table.
            EncryptionCount = 0;

            // Open the file for reading.
            MyReadStream = new System.IO.StreamReader(@FullPath);
            try
            {
                int LineCounter = 0;
                // The file must end with the encoded sentinel. If the lines ran out first,
                // ReadLine would return null and Decrypt would fail on it.
                FileData[LineCounter] = Decrypt(MyReadStream.ReadLine());
                //Loop though the file untill it
                //gets to endOfFile position
                while (FileData[LineCounter] != endOfFile)
                {
                    LineCounter++;
                    FileData[LineCounter] = Decrypt(MyReadStream.ReadLine());
                }
            }
            finally
            {
                MyReadStream.Close();
            }
        }

        //////////////////////////////////////////////////////////////////////////////////////////////
        //
        // Function to Write File
        //
        private void WriteFile()
        {
            // Open the file for writing.
            EncryptionCount = 0;

            // Creates the file or replaces what it held.
            System.IO.StreamWriter MyWriteStream = new System.IO.StreamWriter(@FullPath);
            try
            {
                int LineCounter = 0;
                // Writes every line before the sentinel, then the sentinel itself, each encoded
                // with the next table in turn. The file therefore has one more line than there are
                // live entries.
                while (FileData[LineCounter] != endOfFile)
                {
                    MyWriteStream.WriteLine(Encrypt(FileData[LineCounter]));
                    LineCounter++;
                }

                MyWriteStream.WriteLine(Encrypt(FileData[LineCounter]));
            }
            finally
            {
                MyWriteStream.Close();
            }
        }

        //////////////////////////////////////////////////////////////////////////////////////////////
        //
        // Function to Return the next location to write to in the file
        //
        private int NextLocation()
        {
            // Index of the sentinel, which is also the number of live lines; for A, B, sentinel it
            // returns 2.
            int Location = 0;
            while (FileData[Location] != endOfFile) { Location++; }
            return Location;
        }

        /// <summary>
        /// Builds the random padding that Encrypt places on each side of a line, so the same
        /// content is stored differently on each write.
        /// </summary>
        private static string GetGarbage()
        {
            String GarbageString;
            int Counter = 0;

            // Random.Next leaves out its upper bound, so the length runs from 7 to 24.
            GarbageCount = RandomGenerator.Next(7, 25);    // Should be between 7 and 25
            MyGarbage = new char[GarbageCount];
            while (Counter != GarbageCount)
            {
                // Character codes 48 to 122, that is '0' to 'z'. This range contains no '!', so
                // padding can never hold the separator Encrypt uses, and Decrypt cannot take
                // padding for it.
                MyGarbage[Counter] = (char)RandomGenerator.Next(48, 123);
                Counter++;
            }

            Counter = 0;
            // Joins the random characters into one string, starting with the first so the result
            // is never empty.
            GarbageString = MyGarbage[Counter].ToString();
            Counter++;

            while (Counter != GarbageCount)
            {
                GarbageString += MyGarbage[Counter].ToString();
                Counter++;
            }

            return GarbageString;
        }

        //////////////////////////////////////////////////////////////////////////////////////////////
        //
        // Function to Write Characters to file
        //
        private static String Encrypt(String line)
        {
            // The line is framed as padding, separator, line, separator, padding before the
            // offsets are added.
            String LineBreak = "TZ!s0fT";
            leftGarbage = GetGarbage();
            rightGarbage = GetGarbage();

            EncryptedLine = leftGarbage + LineBreak + line + LineBreak + rightGarbage;
            CompletedWriteValue = EncryptedLine.ToCharArray();

            String Value = null;
            int Location = 0;

            // Exactly one branch runs, chosen by EncryptionCount. Each branch moves the counter to
            // the next table, wrapping from 8 back to 0.
            if (EncryptionCount == 0)
            {
                while (Location != CompletedWriteValue.Length)
                {
                    // Value starts as null, and adding a character to null yields just that
                    // character. For the first line with left padding that starts with '0' (48),
                    // position 0 adds endec[0] = 15 and writes '?' (63).
                    Value += (char)(CompletedWriteValue[Location] + endec[Location % MaxLineLength]);
                    Location++;
                }
                EncryptionCount = 1;
            }
            else if (EncryptionCount == 1)
            {
                while (Location != CompletedWriteValue.Length)
                {
                    Value += (char)(CompletedWriteValue[Location] + endec1[Location % MaxLineLength]);
                    Location++;
                }
                EncryptionCount = 2;
            }
            else if (EncryptionCount == 2)
            {
                while (Location != CompletedWriteValue.Length)
                {
                    Value += (char)(CompletedWriteValue[Location] + endec2[Location % MaxLineLength]);
                    Location++;
                }
                EncryptionCount = 3;
            }
            else if (EncryptionCount == 3)
            {
                while (Location != CompletedWriteValue.Length)
                {
                    Value += (char)(CompletedWriteValue[Location] + endec3[Location % MaxLineLength]);
                    Location++;
                }
                EncryptionCount = 4;
            }
            else if (EncryptionCount == 4)
            {
                while (Location != CompletedWriteValue.Length)
                {
                    Value += (char)(CompletedWriteValue[Location] + endec4[Location % MaxLineLength]);
                    Location++;
                }
                EncryptionCount = 5;
            }
            else if (EncryptionCount == 5)
            {
                while (Location != CompletedWriteValue.Length)
                {
                    Value += (char)(CompletedWriteValue[Location] + endec5[Location % MaxLineLength]);
                    Location++;
                }
                EncryptionCount = 6;
            }
            else if (EncryptionCount == 6)
            {
                while (Location != CompletedWriteValue.Length)
                {
                    Value += (char)(CompletedWriteValue[Location] + endec6[Location % MaxLineLength]);
                    Location++;
                }
                EncryptionCount = 7;
            }
            else if (EncryptionCount == 7)
            {
                while (Location != CompletedWriteValue.Length)
                {
                    Value += (char)(CompletedWriteValue[Location] + endec7[Location % MaxLineLength]);
                    Location++;
                }
                EncryptionCount = 8;
            }
            else if (EncryptionCount == 8)
            {
                while (Location != CompletedWriteValue.Length)
                {
                    Value += (char)(CompletedWriteValue[Location] + endec8[Location % MaxLineLength]);
                    Location++;
                }
                EncryptionCount = 0;
            }

            return Value;
        }

        //////////////////////////////////////////////////////////////////////////////////////////////
        //
        // Function to Return Characters from file
        //
        private static String Decrypt(String line)
        {
            String Line = "";
            char[] Encrypt = line.ToCharArray();
            String EncryptedLine = "";
            int Location = 0;
            int EndecLocation = 0;

            // Must be called in the same line order Encrypt used, because the same counter picks
            // the table. Subtracting that table's offset at each position restores the framed
            // text.
            if (EncryptionCount == 0)
            {
                while (Location != Encrypt.Length)
                {
                    // Continuing the example, '?' (63) minus endec[0] = 15 gives back '0' (48).
                    Encrypt[Location] = (char)(Encrypt[Location] - endec[EndecLocation % MaxLineLength]);
                    EncryptedLine += Encrypt[Location].ToString();
                    Location++;
                    EndecLocation++;
                }
                EncryptionCount = 1;
            }
            else if (EncryptionCount == 1)
            {
                while (Location != Encrypt.Length)
                {
                    Encrypt[Location] = (char)(Encrypt[Location] - endec1[EndecLocation % MaxLineLength]);
                    EncryptedLine += Encrypt[Location].ToString();
                    Location++;
                    EndecLocation++;
                }
                EncryptionCount = 2;
            }
            else if (EncryptionCount == 2)
            {
                while (Location != Encrypt.Length)
                {
                    Encrypt[Location] = (char)(Encrypt[Location] - endec2[EndecLocation % MaxLineLength]);
                    EncryptedLine += Encrypt[Location].ToString();
                    Location++;
                    EndecLocation++;
                }
                EncryptionCount = 3;
            }
            else if (EncryptionCount == 3)
            {
                while (Location != Encrypt.Length)
                {
                    Encrypt[Location] = (char)(Encrypt[Location] - endec3[EndecLocation % MaxLineLength]);
                    EncryptedLine += Encrypt[Location].ToString();
                    Location++;
                    EndecLocation++;
                }
                EncryptionCount = 4;
            }
            else if (EncryptionCount == 4)
            {
                while (Location != Encrypt.Length)
                {
                    Encrypt[Location] = (char)(Encrypt[Location] - endec4[EndecLocation % MaxLineLength]);
                    EncryptedLine += Encrypt[Location].ToString();
                    Location++;
                    EndecLocation++;
                }
                EncryptionCount = 5;
            }
            else if (EncryptionCount == 5)
            {
                while (Location != Encrypt.Length)
                {
                    Encrypt[Location] = (char)(Encrypt[Location] - endec5[EndecLocation % MaxLineLength]);
                    EncryptedLine += Encrypt[Location].ToString();
                    Location++;
                    EndecLocation++;
                }
                EncryptionCount = 6;
            }
            else if (EncryptionCount == 6)
            {
                while (Location != Encrypt.Length)
                {
                    Encrypt[Location] = (char)(Encrypt[Location] - endec6[EndecLocation % MaxLineLength]);
                    EncryptedLine += Encrypt[Location].ToString();
                    Location++;
                    EndecLocation++;
                }
                EncryptionCount = 7;
            }
            else if (EncryptionCount == 7)
            {
                while (Location != Encrypt.Length)
                {
                    Encrypt[Location] = (char)(Encrypt[Location] - endec7[EndecLocation % MaxLineLength]);
                    EncryptedLine += Encrypt[Location].ToString();
                    Location++;
                    EndecLocation++;
                }
                EncryptionCount = 8;
            }
            else if (EncryptionCount == 8)
            {
                while (Location != Encrypt.Length)
                {
                    Encrypt[Location] = (char)(Encrypt[Location] - endec8[EndecLocation % MaxLineLength]);
                    EncryptedLine += Encrypt[Location].ToString();
                    Location++;
                    EndecLocation++;
                }
                EncryptionCount = 0;
            }

            // Finds the first separator. Padding holds no '!', so the first TZ!s0fT found is the
            // left one. On a match Counter moves to the separator's last character, and the ++
            // below then steps past it to the start of the content.
            char[] CheckString = EncryptedLine.ToCharArray();
            int Counter = 0;
            bool Leaving = false;
            while (Leaving == false)
            {
                if (CheckString[Counter] == 'T')
                {
                    if (CheckString[Counter + 1] == 'Z')
                    {
                        if (CheckString[Counter + 2] == '!')
                        {
                            if (CheckString[Counter + 3] == 's')
                            {
                                if (CheckString[Counter + 4] == '0')
                                {
                                    if (CheckString[Counter + 5] == 'f')
                                    {
                                        if (CheckString[Counter + 6] == 'T')
                                        {
                                            Leaving = true;
                                            Counter = Counter + 6;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                Counter++;
            }

            Leaving = false;
            // Sized to the whole decoded text, which is always longer than the content between the
            // separators.
            char[] WorkingData = new char[CheckString.Length];
            int WorkingCounter = 0;

            // Copies characters into WorkingData until the second separator; content that itself
            // contained TZ!s0fT would end at that point.
            while (Leaving == false)
            {
                if (CheckString[Counter] == 'T')
                {
                    if (CheckString[Counter + 1] == 'Z')
                    {
                        if (CheckString[Counter + 2] == '!')
                        {
                            if (CheckString[Counter + 3] == 's')
                            {
                                if (CheckString[Counter + 4] == '0')
                                {
                                    if (CheckString[Counter + 5] == 'f')
                                    {
                                        if (CheckString[Counter + 6] == 'T')
                                        {
                                            Leaving = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                if (Leaving == false)
                {
                    WorkingData[WorkingCounter++] = CheckString[Counter++];
                }
            }

            Counter = 0;
            Line = "";
            // WorkingCounter is the content length, so only the copied characters become the
            // returned line.
            while (Counter != WorkingCounter) { Line += WorkingData[Counter++].ToString(); }

            return Line;
        }

        /// <summary>
        /// The outermost call loads the file into FileData; nested calls only count. While the
        /// count is above zero, lookups use memory instead of reading the file again. Each call
        /// needs a matching EndUpdate.
        /// </summary>
        public void BeginUpdate()
        {
            if (UpdateCount == 0)
            {
                ReadFile();
                UpdateCount++;
            }
            else
            {
                UpdateCount++;
            }
        }

        /// <summary>
        /// The call that brings the count from 1 to 0 writes FileData to the file; inner calls only
        /// count down. With Begin, Begin, End, End the file is read once and written once, at the
        /// last End.
        /// </summary>
        public void EndUpdate()
        {
            if (UpdateCount == 1)
            {
                UpdateCount--;
                WriteFile();
            }
            else
            {
                UpdateCount--;
            }
        }

        /// <summary>
        /// Opens a span in the same way as BeginUpdate; the only difference lies in the closing
        /// call.
        /// </summary>
        public void BeginRead()
        {
            if (UpdateCount == 0)
            {
                ReadFile();
                UpdateCount++;
            }
            else
            {
                UpdateCount++;
            }
        }

        /// <summary>
        /// Counts down without writing, so edits made while the outermost open call is a BeginRead
        /// are not saved to the file.
        /// </summary>
        public void EndRead()
        {
            UpdateCount--;
        }

        /// <summary>
        /// Shows a MyFormSecurityWarning form as a modal dialog kept on top and centered on screen;
        /// the call blocks until the form is closed.
        /// </summary>
        public void FileAccess_Error()
        {
            MyFormSecurityWarning MyForm = new MyFormSecurityWarning();
            MyForm.TopMost = true;
            MyForm.TopLevel = true;
            MyForm.StartPosition = FormStartPosition.CenterScreen;
            MyForm.ShowDialog();
        }
    }
}
