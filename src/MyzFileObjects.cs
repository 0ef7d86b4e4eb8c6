/*
 * Stores typed values in a MyzFileAccess store, where named objects hold named items and every
 * item value is kept as text. Each nested wrapper builds its object name from
 * MyzSettings.ProgramName and a caller name. On construction it reads the stored items if the
 * object exists, or creates the object and writes its starting values. It then caches the values
 * in fields, and each property setter updates the cache and writes one item straight back. Date
 * turns month, day and year into a single day number and back. Table lays a fixed grid of at most
 * 500 rows and 50 columns over many such objects: one SimpleObject per column definition, one
 * object per row, and in-memory arrays that mirror the names and keys.
 */
using System;
using System.Windows.Forms;
namespace MyFramework
{
    /// <summary>
    /// The outer class has no state of its own and only groups the nested wrappers. Inside it the
    /// simple names String, Double and the others refer to these nested classes, while the keywords
    /// string, int, bool and double still mean the System types.
    /// </summary>
    public class MyzFileObjects
    {
        public MyzFileObjects() { }
        /// <summary>
        /// Wraps one store object that holds a single "Text" item. The text is kept in escaped
        /// "?x?" form, so that control and quote characters never reach the store as raw
        /// characters.
        /// </summary>
        public class String 
        {
            /// <summary>
            /// This is the shared store handle, and it is public. Every wrapper built on the same
            /// MyzFileAccess reads and writes the same underlying objects.
            /// </summary>
            public MyzFileAccess ThisFile;
            /// <summary>
            /// This is the store key, and it differs from SimpleName. For example, with ProgramName
            /// "App" and Name "Title", ObjName is "App_Title" while ObjectName returns "Title".
            /// </summary>
            string ObjName;
            string SimpleName;
            /// <summary>
            /// This field caches the item exactly as stored, that is, still escaped. When the
            /// object is new, the literal text "null" is written as its first value.
            /// </summary>
            string TextItem1 = "null";
            string TextItemName1 = "Text";
            /// <summary>
            /// Reads the stored text if the object exists. Otherwise it creates the object and
            /// writes "null", so the object always has a Text item afterwards.
            /// </summary>
            public String(MyzFileAccess MyzFile, string Name) 
            {
                ThisFile = MyzFile;
                this.SimpleName = Name;
                ObjName = MyzSettings.ProgramName + "_" + Name;
                // A value already in the store always wins over the default. Two wrappers with the
                // same Name therefore load the same text.
                if (ThisFile.ObjectExists(ObjName))
                {
                    TextItem1 = ThisFile.ReadObjectItemValue(ObjName, TextItemName1);
                }
                else
                {
                    // The object is created before its item is written, so that
                    // ModifyObjectItemValue has an object to write into.
                    ThisFile.CreateObject(ObjName);
                    ThisFile.ModifyObjectItemValue(ObjName, TextItemName1, TextItem1);
                }
            }

            /// <summary>
            /// TextValue is used only when the object does not exist yet; otherwise the stored text
            /// replaces it. It is written escaped, through Text.
            /// </summary>
            public String(MyzFileAccess MyzFile, string Name, string TextValue)
            {
                ThisFile = MyzFile;
                this.SimpleName = Name;
                ObjName = MyzSettings.ProgramName + "_" + Name;
                // TextItem1 takes TextValue at once. It keeps that value only on the create
                // branch, because the read branch below replaces it with the stored text.
                TextItem1 = TextValue;
                //Read
                if (ThisFile.ObjectExists(ObjName))
                {
                    TextItem1 = ThisFile.ReadObjectItemValue(ObjName, TextItemName1);
                }
                else
                {
                    ThisFile.CreateObject(ObjName);
                    // Assigning through the Text setter escapes TextValue, updates TextItem1 and
                    // writes it. For example, "a\tb" is stored as "a?t?b".
                    Text = TextValue;
                }
            }

            /// <summary>
            /// Returns the name as passed to the constructor, without the ProgramName prefix.
            /// </summary>
            public string ObjectName
            {
                get
                {
                    return this.SimpleName;
                }
            }
            /// <summary>
            /// Reading this property decodes the cached escaped text, and writing it escapes the
            /// new value and stores it at once. The same ten-character code is repeated in
            /// SimpleObject.Text, Table.ModifyCell and Table.GetCellValueString, so any change to
            /// it has to be made in all four places.
            /// </summary>
            public string Text
            {
                get
                {
                    string CreatedString = "";
                    int index = 0;
                    // The decode walks the stored characters one index at a time and builds the
                    // result by string concatenation.
                    char[] sourceString = TextItem1.ToCharArray();
                    while (index != sourceString.Length)
                    {
                        // The three-character "?x?" form can only start where index + 2 is still
                        // inside the array. For example, with Length 5 the check is tried at index
                        // 0, 1 and 2, and the characters at 3 and 4 are copied as they are.
                        if (!(index + 2 >= sourceString.Length))
                        {
                            // The non-short-circuit & evaluates all three comparisons, which is in
                            // range only because of the window check above. For example, "a?n?b"
                            // decodes to "a", a newline and "b".
                            if (sourceString[index] == '?' & sourceString[index + 1] == 'n' & sourceString[index + 2] == '?')
                            {
                                CreatedString += '\n';
                                // These two increments, together with the loop's own increment at
                                // its end, step past all three characters of the code.
                                index++; index++;
                            }
                            else if (sourceString[index] == '?' & sourceString[index + 1] == 'r' & sourceString[index + 2] == '?')
                            {
                                CreatedString += '\r';
                                index++; index++;
                            }
                            else if (sourceString[index] == '?' & sourceString[index + 1] == 't' & sourceString[index + 2] == '?')
                            {
                                CreatedString += '\t';
                                index++; index++;
                            }
                            else if (sourceString[index] == '?' & sourceString[index + 1] == 'b' & sourceString[index + 2] == '?')
                            {
                                CreatedString += '\b';
                                index++; index++;
                            }
                            else if (sourceString[index] == '?' & sourceString[index + 1] == 'f' & sourceString[index + 2] == '?')
                            {
                                CreatedString += '\f';
                                index++; index++;
                            }
                            else if (sourceString[index] == '?' & sourceString[index + 1] == '\\' & sourceString[index + 2] == '?')
                            {
                                CreatedString += '\\';
                                index++; index++;
                            }
                            else if (sourceString[index] == '?' & sourceString[index + 1] == '"' & sourceString[index + 2] == '?')
                            {
                                CreatedString += '\"';
                                index++; index++;
                            }
                            else if (sourceString[index] == '?' & sourceString[index + 1] == '\'' & sourceString[index + 2] == '?')
                            {
                                CreatedString += '\'';
                                index++; index++;
                            }
                            else if (sourceString[index] == '?' & sourceString[index + 1] == 'a' & sourceString[index + 2] == '?')
                            {
                                CreatedString += '\a';
                                index++; index++;
                            }
                            else if (sourceString[index] == '?' & sourceString[index + 1] == 'v' & sourceString[index + 2] == '?')
                            {
                                CreatedString += '\v';
                                index++; index++;
                            }
                            else
                                CreatedString = CreatedString + sourceString[index];


                        }
                        else
                        {
                            // Near the end of the text a lone "?" or a partial code such as "?n"
                            // is copied unchanged, because no full three-character form fits
                            // there.
                            CreatedString = CreatedString + sourceString[index];

                        }

                        // Every character that is not part of a matched code advances the index by
                        // exactly one.
                        index++;
                    }


                    // An empty stored text gives an empty string. Because "?" itself has no
                    // escape, any stored "?x?" triple whose middle letter is one of the ten codes
                    // decodes to that control or quote character, whichever code wrote it.
                    return CreatedString;
                }
                set
                {
                    // The setter builds the escaped form one character at a time and then stores
                    // it.
                    string CreatedString = "";
                    int index = 0;
                    char[] sourceString = value.ToCharArray();
                    while (index != sourceString.Length)
                    {
                        {

                            // Each of ten characters (single quote, backslash, form feed, vertical
                            // tab, backspace, double quote, bell, newline, carriage return, tab)
                            // becomes "?", a letter, "?". For example, "say \"hi\"\n" becomes "say
                            // ?\"?hi?\"??n?", and every other character passes through unchanged.
                            if (sourceString[index] == '\'')
                                CreatedString += "?'?";
                            else if (sourceString[index] == '\\')
                                CreatedString += "?\\?";
                            else if (sourceString[index] == '\f')
                                CreatedString += "?f?";
                            else if (sourceString[index] == '\v')
                                CreatedString += "?v?";
                            else if (sourceString[index] == '\b')
                                CreatedString += "?b?";
                            else if (sourceString[index] == '"')
                                CreatedString += "?\"?";
                            else if (sourceString[index] == '\a')
                                CreatedString += "?a?";
                            else if (sourceString[index] == '\n')
                                CreatedString += "?n?";
                            else if (sourceString[index] == '\r')
                                CreatedString += "?r?";
                            else if (sourceString[index] == '\t')
                                CreatedString += "?t?";

                            else
                                CreatedString = CreatedString + sourceString[index];




                        }

                        index++;
                    }
                    // The cache is updated before the write, so the getter returns the new text
                    // even if the store call fails afterwards.
                    TextItem1 = CreatedString;
                    

                    // Every assignment is a separate write to the store. No BeginUpdate bracket is
                    // used here.
                    ThisFile.ModifyObjectItemValue(ObjName, TextItemName1, TextItem1);
                }
            }
        }

        /// <summary>
        /// Wraps one store object that holds a single "Value" item, kept as decimal text.
        /// </summary>
        public class Int
        {
            MyzFileAccess ThisFile;
            string ObjName;
            string SimpleName;
            /// <summary>
            /// New objects start at 0, which is written as "0".
            /// </summary>
            int IntItem1 = 0;
            string IntItemName1 = "Value";
            public Int(MyzFileAccess MyzFile, string Name)
            {
                ThisFile = MyzFile;
                SimpleName = Name;
                ObjName = MyzSettings.ProgramName + "_" + Name;
                if (ThisFile.ObjectExists(ObjName))
                {
                    // Convert.ToInt32 parses the stored text. It throws FormatException if the
                    // text is not an integer, and OverflowException if the text is outside the int
                    // range.
                    IntItem1 = Convert.ToInt32(ThisFile.ReadObjectItemValue(ObjName, IntItemName1));
                }
                else
                {
                    ThisFile.CreateObject(ObjName);
                    ThisFile.ModifyObjectItemValue(ObjName, IntItemName1, IntItem1.ToString());
                }
            }

            public Int(MyzFileAccess MyzFile, string Name, int IntValue)
            {
                ThisFile = MyzFile;
                SimpleName = Name;
                ObjName = MyzSettings.ProgramName + "_" + Name;
                // IntValue is only the starting value for a new object. If the object already
                // exists, the stored number replaces it on the next line of the read branch.
                IntItem1 = IntValue;
                //Write/Read
                if (ThisFile.ObjectExists(ObjName))
                {
                    IntItem1 = Convert.ToInt32(ThisFile.ReadObjectItemValue(ObjName, IntItemName1));
                }
                else
                {
                    ThisFile.CreateObject(ObjName);
                    ThisFile.ModifyObjectItemValue(ObjName, IntItemName1, IntItem1.ToString());
                }
            }
            public string ObjectName
            {
                get
                {
                    return this.SimpleName;
                }
            }
            /// <summary>
            /// The setter writes the value with int.ToString. For example, -5 is stored as "-5",
            /// which the constructor's Convert.ToInt32 reads back.
            /// </summary>
            public int Value
            {
                get
                {
                    return this.IntItem1 ;
                }
                set
                {
                    IntItem1 = value;
                    ThisFile.ModifyObjectItemValue(ObjName, IntItemName1, IntItem1.ToString());
                }
            }
           
        }

        /// <summary>
        /// Wraps one store object that holds a single "Enabled" item, written as bool.ToString(),
        /// which gives "True" or "False".
        /// </summary>
        public class Bool
        {
            MyzFileAccess ThisFile;
            string ObjName;
            string SimpleName;
            bool BoolItem1 = false;
            string BoolItemName1 = "Enabled";
            public Bool(MyzFileAccess MyzFile, string Name)
            {
                ThisFile = MyzFile;
                SimpleName = Name;
                ObjName = MyzSettings.ProgramName + "_" + Name;
                if (ThisFile.ObjectExists(ObjName))
                {
                    // Only the exact text "True" reads as true. "true", "1", "False" or anything
                    // else reads as false.
                    if (ThisFile.ReadObjectItemValue(ObjName, BoolItemName1) == "True")
                    {
                        BoolItem1 = true;
                    }
                    else
                    {
                        BoolItem1 = false;
                    }
                }
                else
                {
                    ThisFile.CreateObject(ObjName);
                    // A new object is written as "False", matching the field's default.
                    ThisFile.ModifyObjectItemValue(ObjName, BoolItemName1, BoolItem1.ToString());
                }
            }

            public Bool(MyzFileAccess MyzFile, string Name, bool BoolValue)
            {
                ThisFile = MyzFile;
                SimpleName = Name;
                ObjName = MyzSettings.ProgramName + "_" + Name;
                // BoolValue applies only when the object is created. For a stored object the read
                // branch overwrites it.
                BoolItem1 = BoolValue;
                //Write/Read
                if (ThisFile.ObjectExists(ObjName))
                {
                    if (ThisFile.ReadObjectItemValue(ObjName, BoolItemName1) == "True")
                    {
                        BoolItem1 = true;
                    }
                    else
                    {
                        BoolItem1 = false;
                    }
                }
                else
                {
                    ThisFile.CreateObject(ObjName);
                    ThisFile.ModifyObjectItemValue(ObjName, BoolItemName1, BoolItem1.ToString());
                }
            }
            public string ObjectName
            {
                get
                {
                    return this.SimpleName;
                }
            }
            /// <summary>
            /// Setting the value writes "True" or "False" at once. The getter returns the cache and
            /// does not re-read the store.
            /// </summary>
            public bool Enabled
            {
                get
                {
                    return this.BoolItem1;
                }
                set
                {
                    BoolItem1 = value;
                    ThisFile.ModifyObjectItemValue(ObjName, BoolItemName1, BoolItem1.ToString());
                }
            }
        }

        /// <summary>
        /// Wraps one store object that holds a single "Value" item, kept as the text form of a
        /// double.
        /// </summary>
        public class Double
        {
            
            MyzFileAccess ThisFile;
            string ObjName;
            string SimpleName;
            double DoubleItem1 = 0;
            string DoubleItemName1 = "Value";
            public Double(MyzFileAccess MyzFile, string Name)
            {
                ThisFile = MyzFile;
                SimpleName = Name;
                ObjName = MyzSettings.ProgramName + "_" + Name;
                if (ThisFile.ObjectExists(ObjName))
                {
                    DoubleItem1 = Convert.ToDouble(ThisFile.ReadObjectItemValue(ObjName, DoubleItemName1));
                }
                else
                {
                    ThisFile.CreateObject(ObjName);
                    // A new object is written as "0".
                    ThisFile.ModifyObjectItemValue(ObjName, DoubleItemName1, DoubleItem1.ToString());
                }
            }
            public Double(MyzFileAccess MyzFile, string Name, double DoubleValue)
            {
                ThisFile = MyzFile;
                SimpleName = Name;
                ObjName = MyzSettings.ProgramName + "_" + Name;
                // DoubleValue is used only on the create branch. An existing object's stored value
                // replaces it.
                DoubleItem1 = DoubleValue;
                //Write/Read
                if (ThisFile.ObjectExists(ObjName))
                {
                    DoubleItem1 = Convert.ToDouble(ThisFile.ReadObjectItemValue(ObjName, DoubleItemName1));
                }
                else
                {
                    ThisFile.CreateObject(ObjName);
                    ThisFile.ModifyObjectItemValue(ObjName, DoubleItemName1, DoubleItem1.ToString());
                }
            }
            public string ObjectName
            {
                get
                {
                    return this.SimpleName;
                }
            }
            /// <summary>
            /// Setting the value writes it at once through ToString with the current culture.
            /// </summary>
            public double Value
            {
                get
                {
                    return this.DoubleItem1;
                }
                set
                {
                    DoubleItem1 = value;
                    ThisFile.ModifyObjectItemValue(ObjName, DoubleItemName1, DoubleItem1.ToString());
                }
            }
            
        }

        /// <summary>
        /// Holds three items, "Text", "Value" and "Enabled", in one object. Those item names are
        /// the same ones that String, Int and Bool use, so any of these wrappers built with the
        /// same Name address the same object and the same items. Table stores each column
        /// definition in one of these.
        /// </summary>
        public class SimpleObject
        {
            MyzFileAccess ThisFile;
            string ObjName;
            string SimpleName;
            string TextItem1 = "null";
            string TextItemName1 = "Text";
            int IntItem1 = 0;
            string IntItemName1 = "Value";
            bool BoolItem1 = false;
            string BoolItemName1 = "Enabled";
            public SimpleObject(MyzFileAccess MyzFile, string Name)
            {
                //Read All Variables of File
                ThisFile = MyzFile;
                SimpleName = Name;
                ObjName = MyzSettings.ProgramName + "_" + Name;
                // The reads or the three creating writes are bracketed by BeginUpdate and
                // EndUpdate. Any early return added between the two calls must still reach
                // EndUpdate.
                ThisFile.BeginUpdate();
                if (ThisFile.ObjectExists(ObjName))
                {
                    // TextItem1 keeps the escaped form, and the Text getter decodes it on demand.
                    TextItem1 = ThisFile.ReadObjectItemValue(ObjName, TextItemName1);
                    // Convert.ToInt32 throws FormatException if the stored "Value" is not an
                    // integer.
                    IntItem1 = Convert.ToInt32(ThisFile.ReadObjectItemValue(ObjName, IntItemName1));
                    if (ThisFile.ReadObjectItemValue(ObjName, BoolItemName1) == "True")
                    {
                        BoolItem1 = true;
                    }
                    else
                    {
                        BoolItem1 = false;
                    }
                }
                else
                {
                    ThisFile.CreateObject(ObjName);
                    // The default "null" is written raw. It contains none of the ten escaped
                    // characters, so the raw form and the escaped form are the same.
                    ThisFile.ModifyObjectItemValue(ObjName, TextItemName1, TextItem1);
                    ThisFile.ModifyObjectItemValue(ObjName, IntItemName1, IntItem1.ToString());
                    ThisFile.ModifyObjectItemValue(ObjName, BoolItemName1, BoolItem1.ToString());
                    
                }
                ThisFile.EndUpdate();
            }

            /// <summary>
            /// The passed values are used only when the object is new; the text is written escaped,
            /// through Text. The Encrypt argument is not read here.
            /// </summary>
            public SimpleObject(MyzFileAccess MyzFile, string Name, string TextValue, int IntValue, bool BoolValue, bool Encrypt)
            {
                ThisFile = MyzFile;
                SimpleName = Name;
                ObjName = MyzSettings.ProgramName + "_" + Name;
                TextItem1 = TextValue;
                IntItem1 = IntValue;
                BoolItem1 = BoolValue;
                //Read All Variables of File
                ThisFile.BeginUpdate();
                if (ThisFile.ObjectExists(ObjName))
                {
                    TextItem1 = ThisFile.ReadObjectItemValue(ObjName, TextItemName1);
                    IntItem1 = Convert.ToInt32(ThisFile.ReadObjectItemValue(ObjName, IntItemName1));
                    if (ThisFile.ReadObjectItemValue(ObjName, BoolItemName1) == "True")
                    {
                        BoolItem1 = true;
                    }
                    else
                    {
                        BoolItem1 = false;
                    }
                }
                else
                {
                    ThisFile.CreateObject(ObjName);
                    // Only the text goes through the Text setter for escaping. The int and bool
                    // items are written directly with ToString.
                    Text = TextValue;
                    ThisFile.ModifyObjectItemValue(ObjName, IntItemName1, IntItem1.ToString());
                    ThisFile.ModifyObjectItemValue(ObjName, BoolItemName1, BoolItem1.ToString());
                }
                ThisFile.EndUpdate();

            }
            public string ObjectName
            {
                get
                {
                    return this.SimpleName;
                }
            }
            /// <summary>
            /// Uses the same "?x?" code as String.Text, with the same three-character window while
            /// decoding and the same ten escaped characters while encoding.
            /// </summary>
            public string Text
            {
                get
                {
                    string CreatedString = "";
                    int index = 0;
                    char[] sourceString = TextItem1.ToCharArray();
                    while (index != sourceString.Length)
                    {
                        if (!(index + 2 >= sourceString.Length))
                        {
                            if (sourceString[index] == '?' & sourceString[index + 1] == 'n' & sourceString[index + 2] == '?')
                            {
                                CreatedString += '\n';
                                index++; index++;
                            }
                            else if (sourceString[index] == '?' & sourceString[index + 1] == 'r' & sourceString[index + 2] == '?')
                            {
                                CreatedString += '\r';
                                index++; index++;
                            }
                            else if (sourceString[index] == '?' & sourceString[index + 1] == 't' & sourceString[index + 2] == '?')
                            {
                                CreatedString += '\t';
                                index++; index++;
                            }
                            else if (sourceString[index] == '?' & sourceString[index + 1] == 'b' & sourceString[index + 2] == '?')
                            {
                                CreatedString += '\b';
                                index++; index++;
                            }
                            else if (sourceString[index] == '?' & sourceString[index + 1] == 'f' & sourceString[index + 2] == '?')
                            {
                                CreatedString += '\f';
                                index++; index++;
                            }
                            else if (sourceString[index] == '?' & sourceString[index + 1] == '\\' & sourceString[index + 2] == '?')
                            {
                                CreatedString += '\\';
                                index++; index++;
                            }
                            else if (sourceString[index] == '?' & sourceString[index + 1] == '"' & sourceString[index + 2] == '?')
                            {
                                CreatedString += '\"';
                                index++; index++;
                            }
                            else if (sourceString[index] == '?' & sourceString[index + 1] == '\'' & sourceString[index + 2] == '?')
                            {
                                CreatedString += '\'';
                                index++; index++;
                            }
                            else if (sourceString[index] == '?' & sourceString[index + 1] == 'a' & sourceString[index + 2] == '?')
                            {
                                CreatedString += '\a';
                                index++; index++;
                            }
                            else if (sourceString[index] == '?' & sourceString[index + 1] == 'v' & sourceString[index + 2] == '?')
                            {
                                CreatedString += '\v';
                                index++; index++;
                            }
                            else
                                CreatedString = CreatedString + sourceString[index];


                        }
                        else
                        {
                            CreatedString = CreatedString + sourceString[index];

                        }

                        index++;
                    }


                    return CreatedString;
                }
                set
                {
                    string CreatedString = "";
                    int index = 0;
                    char[] sourceString = value.ToCharArray();
                    while (index != sourceString.Length)
                    {
                        {

                            if (sourceString[index] == '\'')
                                CreatedString += "?'?";
                            else if (sourceString[index] == '\\')
                                CreatedString += "?\\?";
                            else if (sourceString[index] == '\f')
                                CreatedString += "?f?";
                            else if (sourceString[index] == '\v')
                                CreatedString += "?v?";
                            else if (sourceString[index] == '\b')
                                CreatedString += "?b?";
                            else if (sourceString[index] == '"')
                                CreatedString += "?\"?";
                            else if (sourceString[index] == '\a')
                                CreatedString += "?a?";
                            else if (sourceString[index] == '\n')
                                CreatedString += "?n?";
                            else if (sourceString[index] == '\r')
                                CreatedString += "?r?";
                            else if (sourceString[index] == '\t')
                                CreatedString += "?t?";

                            else
                                CreatedString = CreatedString + sourceString[index];




                        }

                        index++;
                    }
                    TextItem1 = CreatedString;

                    ThisFile.ModifyObjectItemValue(ObjName, TextItemName1, TextItem1);
                }
            }

            /// <summary>
            /// Setting the value writes at once. Table uses this item on a column definition to
            /// hold the column's type code.
            /// </summary>
            public int Value
            {
                get
                {
                    return this.IntItem1;
                }
                set
                {
                    IntItem1 = value;
                    ThisFile.ModifyObjectItemValue(ObjName, IntItemName1, IntItem1.ToString());
                }
            }

            /// <summary>
            /// Setting the value writes "True" or "False" at once.
            /// </summary>
            public bool Enabled
            {
                get
                {
                    return this.BoolItem1;
                }
                set
                {
                    BoolItem1 = value;
                    ThisFile.ModifyObjectItemValue(ObjName, BoolItemName1, BoolItem1.ToString());
                }
            }
        }

        /// <summary>
        /// Holds two items, "KeyValue" and "KeyEnabled", in one object. Their names differ from the
        /// items of SimpleObject, so the two wrappers do not share items even if built with the
        /// same Name.
        /// </summary>
        public class KeyFileObject
        {
            MyzFileAccess ThisFile;
            string ObjName;
            string SimpleName;
            int IntItem1 = 0;
            string IntItemName1 = "KeyValue";
            bool BoolItem1 = false;
            string BoolItemName1 = "KeyEnabled";
            public KeyFileObject(MyzFileAccess MyzFile, string Name)
            {
                //Read All Variables of File
                ThisFile = MyzFile;
                SimpleName = Name;
                ObjName = MyzSettings.ProgramName + "_" + Name;
                // The two-argument constructor brackets its reads or writes with BeginUpdate and
                // EndUpdate.
                ThisFile.BeginUpdate();
                if (ThisFile.ObjectExists(ObjName))
                {
                    IntItem1 = Convert.ToInt32(ThisFile.ReadObjectItemValue(ObjName, IntItemName1));
                    if (ThisFile.ReadObjectItemValue(ObjName, BoolItemName1) == "True")
                    {
                        BoolItem1 = true;
                    }
                    else
                    {
                        BoolItem1 = false;
                    }
                }
                else
                {
                    ThisFile.CreateObject(ObjName);
                    ThisFile.ModifyObjectItemValue(ObjName, IntItemName1, IntItem1.ToString());
                    ThisFile.ModifyObjectItemValue(ObjName, BoolItemName1, BoolItem1.ToString());
                }
                ThisFile.EndUpdate();
            }

            /// <summary>
            /// Value and Enabled are starting values for a new object only. Unlike the two-argument
            /// constructor, this one makes its store calls without a BeginUpdate/EndUpdate bracket.
            /// </summary>
            public KeyFileObject(MyzFileAccess MyzFile, string Name, int Value, bool Enabled, bool Encrypt)
            {
                ThisFile = MyzFile;
                SimpleName = Name;
                ObjName = MyzSettings.ProgramName + "_" + Name;
                IntItem1 = Value;
                BoolItem1 = Enabled;
                //Read All Variables of File
                if (ThisFile.ObjectExists(ObjName))
                {
                    IntItem1 = Convert.ToInt32(ThisFile.ReadObjectItemValue(ObjName, IntItemName1));
                    if (ThisFile.ReadObjectItemValue(ObjName, BoolItemName1) == "True")
                    {
                        BoolItem1 = true;
                    }
                    else
                    {
                        BoolItem1 = false;
                    }
                }
                else
                {
                    ThisFile.CreateObject(ObjName);
                    ThisFile.ModifyObjectItemValue(ObjName, IntItemName1, IntItem1.ToString());
                    ThisFile.ModifyObjectItemValue(ObjName, BoolItemName1, BoolItem1.ToString());
                }
            }
            /// <summary>
            /// Unlike the other wrappers, this returns the full store key with the ProgramName
            /// prefix. For example, it returns "App_Key" rather than "Key".
            /// </summary>
            public string ObjectName
            {
                get
                {
                    return this.ObjName;
                }
            }

            /// <summary>
            /// Setting the value writes it at once as decimal text.
            /// </summary>
            public int KeyValue
            {
                get
                {
                    return this.IntItem1;
                }
                set
                {
                    IntItem1 = value;
                    ThisFile.ModifyObjectItemValue(ObjName, IntItemName1, IntItem1.ToString());
                }
            }

            /// <summary>
            /// Setting the value writes "True" or "False" at once.
            /// </summary>
            public bool KeyEnabled
            {
                get
                {
                    return this.BoolItem1;
                }
                set
                {
                    BoolItem1 = value;
                    ThisFile.ModifyObjectItemValue(ObjName, BoolItemName1, BoolItem1.ToString());
                }
            }

        }

        /// <summary>
        /// Holds "Month", "Day" and "Year" as three int items in one object. Value converts them to
        /// and from a single day count, which DayName and LongLabel build on, and the setters write
        /// the affected items immediately.
        /// </summary>
        public class Date
        {
            MyzFileAccess ThisFile;
            string ObjName;
            string SimpleName;
            int IntItem1 = 0;
            string IntItemName1 = "Month";
            int IntItem2 = 0;
            string IntItemName2 = "Day";
            int IntItem3 = 0;
            string IntItemName3 = "Year";

            /// <summary>
            /// These constants give the days before each month in a 365-day year, for example Mar =
            /// 31 + 28 = 59. The Value getter and setter both use them, so changing one changes
            /// both directions of the conversion.
            /// </summary>
            const int Jan = 0;
            const int Feb = 31;
            const int Mar = 59;
            const int Apr = 90;
            const int May = 120;
            const int Jun = 151;
            const int Jul = 181;
            const int Aug = 212;
            const int Sep = 243;
            const int Oct = 273;
            const int Nov = 304;
            const int Dec = 334;
            
            /// <summary>
            /// A new object is written as month 0, day 0, year 0. Label then reads "0/0/0" and
            /// MonthName returns "null".
            /// </summary>
            public Date(MyzFileAccess MyzFile, string ThisName)
            {
                ThisFile = MyzFile;
                SimpleName = ThisName;
                ObjName = MyzSettings.ProgramName + "_" + ThisName;
                if (ThisFile.ObjectExists(ObjName))
                {

                    IntItem1 = Convert.ToInt32(ThisFile.ReadObjectItemValue(ObjName, IntItemName1));
                    IntItem2 = Convert.ToInt32(ThisFile.ReadObjectItemValue(ObjName, IntItemName2));
                    IntItem3 = Convert.ToInt32(ThisFile.ReadObjectItemValue(ObjName, IntItemName3));
                    
                }
                else
                {
                    ThisFile.CreateObject(ObjName);
                    ThisFile.ModifyObjectItemValue(ObjName, IntItemName1, IntItem1.ToString());
                    ThisFile.ModifyObjectItemValue(ObjName, IntItemName2, IntItem2.ToString());
                    ThisFile.ModifyObjectItemValue(ObjName, IntItemName3, IntItem3.ToString());
                    
                }


            }
            public Date(MyzFileAccess MyzFile, string ThisName, int ThisMonth, int ThisDay, int ThisYear)
            {
                ThisFile = MyzFile;
                SimpleName = ThisName;
                ObjName = MyzSettings.ProgramName + "_" + ThisName;

                // The three arguments are kept only when the object is created. For a stored date
                // the read branch overwrites all three.
                IntItem1 = ThisMonth;
                IntItem2 = ThisDay;
                IntItem3 = ThisYear;

                if (ThisFile.ObjectExists(ObjName))
                {

                    IntItem1 = Convert.ToInt32(ThisFile.ReadObjectItemValue(ObjName, IntItemName1));
                    IntItem2 = Convert.ToInt32(ThisFile.ReadObjectItemValue(ObjName, IntItemName2));
                    IntItem3 = Convert.ToInt32(ThisFile.ReadObjectItemValue(ObjName, IntItemName3));

                }
                else
                {
                    ThisFile.CreateObject(ObjName);

                    ThisFile.ModifyObjectItemValue(ObjName, IntItemName1, IntItem1.ToString());
                    ThisFile.ModifyObjectItemValue(ObjName, IntItemName2, IntItem2.ToString());
                    ThisFile.ModifyObjectItemValue(ObjName, IntItemName3, IntItem3.ToString());
                }


            }

            public string ObjectName
            {
                get
                {
                    return this.SimpleName;
                }
            }
            /// <summary>
            /// Setting the month wraps it into the range 1 to 12 and carries into the year. Day is
            /// left as it is.
            /// </summary>
            public int Month
            {
                get
                {
                    return this.IntItem1;
                }
                set
                {
                    IntItem1 = value;
                    // Any value above 12 becomes month 1 of the next year. For example, 13 gives
                    // January of Year + 1, and so does 25, since only one year is carried.
                    if (!(IntItem1 <= 12))
                    {
                        IntItem1 = 1;
                        IntItem3++;
                    }
                    // Any value below 1 becomes month 12 of the previous year. For example, 0
                    // gives December of Year - 1.
                    if (!(IntItem1 >= 1))
                    {
                        IntItem1 = 12;
                        IntItem3--;
                    }
                    // Month and Year are written together inside one update bracket, because the
                    // wrap above may change both.
                    ThisFile.BeginUpdate();

                    ThisFile.ModifyObjectItemValue(ObjName, IntItemName1, IntItem1.ToString());
                    ThisFile.ModifyObjectItemValue(ObjName, IntItemName3, IntItem3.ToString());

                    ThisFile.EndUpdate();
                    

                }
            }
            /// <summary>
            /// Day is stored without a range check. Value simply adds it, so reading Value and
            /// setting it back normalizes the date. For example, 40 January in a non-leap year
            /// becomes 9 February.
            /// </summary>
            public int Day
            {
                get
                {
                    return this.IntItem2;
                }
                set
                {
                    IntItem2 = value;
                    ThisFile.ModifyObjectItemValue(ObjName, IntItemName2, IntItem2.ToString());
                }
            }
            /// <summary>
            /// Setting the year writes only "Year". Leap handling is applied later, when Value is
            /// computed.
            /// </summary>
            public int Year
            {
                get
                {
                    return this.IntItem3;
                }
                set
                {
                    IntItem3 = value;
                    ThisFile.ModifyObjectItemValue(ObjName, IntItemName3, IntItem3.ToString());
                }
            }

            /// <summary>
            /// Returns month/day/year with no padding. For example, it gives "3/1/2012".
            /// </summary>
            public string Label
            {
                get
                {
                    return IntItem1.ToString() + "/" + IntItem2.ToString() + "/" + IntItem3.ToString();
                }
            }

            /// <summary>
            /// Returns "DayName, MonthName Day, Year". For example, month 3, day 1, year 2012 gives
            /// "Thursday, March 1, 2012".
            /// </summary>
            public string LongLabel
            {
                get
                {
                    return DayName + ", " + MonthName + " " + IntItem2.ToString() + ", " + IntItem3.ToString();
                }
                set
                {
                    // Parses text of the same shape the getter produces. The day name up to the
                    // first space is skipped and not checked. If a space or comma is missing, an
                    // IndexOutOfRangeException is thrown.
                    char[] TextString = value.ToCharArray();
                    int Counter = 0;
                    // Moves past the day name. For "Thursday, March 1, 2012" the loop stops at
                    // index 9, and Counter++ then moves to index 10.
                    while (TextString[Counter] != ' ')
                    {
                        Counter++;
                    }
                    Counter++;
                    string CurrentString = "";
                    // Collects the month word up to the next space, which gives "March".
                    while (TextString[Counter] != ' ')
                    {
                        CurrentString += TextString[Counter];
                        Counter++;
                    }

                    // The MonthName setter sets IntItem1 and already writes "Month". An
                    // unrecognized name leaves the month unchanged.
                    this.MonthName = CurrentString;
                    Counter++;
                    CurrentString = "";
                    // Collects the day digits up to the comma. Convert.ToInt32 throws if anything
                    // other than digits and an optional sign appears there.
                    while (TextString[Counter] != ',')
                    {
                        CurrentString += TextString[Counter];
                        Counter++;
                    }
                    IntItem2 = Convert.ToInt32(CurrentString);

                    // Skips the comma and the space that follows it, which puts Counter on the
                    // first year digit.
                    Counter++; Counter++;

                    CurrentString = "";
                    // Exactly four characters are taken for the year. "2012" parses as 2012, a
                    // longer year is cut to its first four characters, and a shorter one throws
                    // when indexing past the end.
                    CurrentString += TextString[Counter];
                    CurrentString += TextString[Counter + 1];
                    CurrentString += TextString[Counter + 2];
                    CurrentString += TextString[Counter + 3];
                    IntItem3 = Convert.ToInt32(CurrentString);
                    // All three items are written, including the month that the MonthName setter
                    // already stored.
                    ThisFile.ModifyObjectItemValue(ObjName, IntItemName1, IntItem1.ToString());
                    ThisFile.ModifyObjectItemValue(ObjName, IntItemName2, IntItem2.ToString());
                    ThisFile.ModifyObjectItemValue(ObjName, IntItemName3, IntItem3.ToString());


                }

            }

            /// <summary>
            /// Returns true only for 2012, 2016 and every fourth year up to 2296. For example, 2012
            /// and 2100 give true, while 2008 and 2300 give false. The loop always runs 72
            /// iterations.
            /// </summary>
            private bool LeapYear(int ThisYear)
            {
                bool YearMatch = false;
                for (int Year = 2012; Year != 2300; Year += 4)
                {
                    if (Year == ThisYear)
                    {
                        YearMatch = true;
                    }
                }
                return YearMatch;
            }

            /// <summary>
            /// Returns 1 + (DayValue mod 7), so 1 maps to Sunday and 7 to Saturday in DayName. For
            /// example, 1 March 2012 has Value 734441, DayValue is 1418, and 1418 mod 7 = 4, so the
            /// result is 5, which DayName shows as Thursday.
            /// </summary>
            private int WeekDayNumber()
            {
                // The day number is shifted by a fixed offset before it is reduced modulo 7.
                int DayValue = Value - 733023;
                // C#'s % keeps the sign of the left operand, so 7 is added to move negative values
                // into the range 1 to 7. For example, -1 gives 6 steps and result 7, and -7 gives
                // 0 + 7 = 7 steps and result 1.
                if (DayValue < 0) DayValue = DayValue % 7 + 7;
                int SubCounterTwo = 0;
                int CurrentDaySub = 1;
                // The loop counts one step per day of difference rather than using %, so a later
                // date takes proportionally more iterations.
                while (SubCounterTwo != DayValue)
                {
                    CurrentDaySub++;
                    // The counter wraps from 7 back to 1, so the result is always in 1..7.
                    if (CurrentDaySub == 8)
                        CurrentDaySub = 1;
                    SubCounterTwo++;
                }
                return CurrentDaySub;
                
                
            }
            public string DayName
            {
                get
                {
                    // Each branch calls WeekDayNumber again; anything not 1..6 falls through to
                    // "Saturday".
                    if (WeekDayNumber() == 1)
                        return "Sunday";
                    else if (WeekDayNumber() == 2)
                        return "Monday";
                    else if (WeekDayNumber() == 3)
                        return "Tuesday";
                    else if (WeekDayNumber() == 4)
                        return "Wednesday";
                    else if (WeekDayNumber() == 5)
                        return "Thursday";
                    else if (WeekDayNumber() == 6)
                        return "Friday";
                    else
                        return "Saturday";
                }
            }
            /// <summary>
            /// Convert Current Time/Date to One Value
            /// </summary>
            public int Value
            {
                get
                {
                    // Day count built as Year*365 + one day for each listed leap year before it +
                    // days before the month + Day, with one extra day from March on in a listed
                    // leap year. Example: 1 March 2012 gives 734380 + 59 + 1 + 1 = 734441.
                    int intEvaluate = IntItem3 * 365;
                    // The loop stops at 2300, so every year after 2296 gets all 72 extra days. For
                    // example, Year 2013 adds 1, and Year 2400 adds 72.
                    for (int Year = 2012; Year != 2300 & Year < IntItem3; Year += 4)
                        intEvaluate++;
                    // Only one of these independent ifs can match. A month outside 1 to 12 keeps
                    // the offset at 0.
                    int Evaluate2 = 0;
                    if (IntItem1 == 1)
                        Evaluate2 = Jan;
                    if (IntItem1 == 2)
                        Evaluate2 = Feb;
                    if (IntItem1 == 3)
                        Evaluate2 = Mar;
                    if (IntItem1 == 4)
                        Evaluate2 = Apr;
                    if (IntItem1 == 5)
                        Evaluate2 = May;
                    if (IntItem1 == 6)
                        Evaluate2 = Jun;
                    if (IntItem1 == 7)
                        Evaluate2 = Jul;
                    if (IntItem1 == 8)
                        Evaluate2 = Aug;
                    if (IntItem1 == 9)
                        Evaluate2 = Sep;
                    if (IntItem1 == 10)
                        Evaluate2 = Oct;
                    if (IntItem1 == 11)
                        Evaluate2 = Nov;
                    if (IntItem1 == 12)
                        Evaluate2 = Dec;
                    if (Evaluate2 >= Mar & LeapYear(IntItem3))
                        Evaluate2++;

                    
                    // Months outside 1..12 add no month offset, so the result is the year's start
                    // + Day.
                    return intEvaluate + Evaluate2 + IntItem2;
                }
                set
                {
                    //Calculate Year
                    int SubCounter = 0;
                    // SubCounter becomes the year, and Evaluate accumulates the day count of whole
                    // years.
                    int SubCounter2 = 0;
                    int Evaluate = 0;
                    
                    // Steps up in whole years, 366 days for a listed leap year, until the total
                    // reaches value, then steps back one, so Evaluate is the start of the year and
                    // SubCounter the year. Example: 734441 stops at 2013*365 + 1 = 734746 and
                    // steps back to 734380, year 2012.
                    while (Evaluate < value)
                    {
                        Evaluate += 365;
                        // LeapYear is asked about every year from 0 upward, but it is true only
                        // for 2012 to 2296. All earlier years add a plain 365 days.
                        if (LeapYear(SubCounter))
                            Evaluate++;
                        SubCounter++;
                    }
                    // Undoes the last whole-year step, including its leap day if it had one, so
                    // that Evaluate is the day count at the start of year SubCounter.
                    SubCounter--; Evaluate -= 365;
                    if (LeapYear(SubCounter))
                        Evaluate--;
                    // Once the year start is subtracted, Evaluate is the day of the year, counted
                    // from 1. For example, 734441 - 734380 = 61.
                    IntItem3 = SubCounter;
            //Month and Day
                    Evaluate = value - Evaluate;
                    // In a listed leap year day 60 is 29 February, and the days after it move back
                    // one, onto the 365-day offsets.
                    bool LeapDay = LeapYear(IntItem3) & Evaluate == Mar + 1;
                    // For example, day 61 of 2012 becomes 60 here, which the chain below reads as
                    // 1 March.
                    if (LeapYear(IntItem3) & Evaluate > Mar + 1)
                        Evaluate--;
                    // The chain takes the largest month offset below Evaluate and keeps the
                    // remainder as the day. For example, 45 is above Feb (31) but not Mar (59), so
                    // it gives month 2, day 14.
                    if (Evaluate > Dec)
                    {
                        // A day of the year from 335 upward is December. For example, 365 gives 31
                        // December, which is also the result for a value equal to the next year's
                        // start.
                        SubCounter2 = 12;
                        Evaluate = Evaluate - Dec;
                    }
                    else
                        if (Evaluate > Nov)
                        {
                            SubCounter2 = 11;
                            Evaluate = Evaluate - Nov;
                        }
                        else
                            if (Evaluate > Oct)
                            {
                                SubCounter2 = 10;
                                Evaluate = Evaluate - Oct;
                            }
                            else
                                if (Evaluate > Sep)
                                {
                                    SubCounter2 = 9;
                                    Evaluate = Evaluate - Sep;
                                }
                                else
                                    if (Evaluate > Aug)
                                    {
                                        SubCounter2 = 8;
                                        Evaluate = Evaluate - Aug;
                                    }
                                    else
                                        if (Evaluate > Jul)
                                        {
                                            SubCounter2 = 7;
                                            Evaluate = Evaluate - Jul;
                                        }
                                        else
                                            if (Evaluate > Jun)
                                            {
                                                SubCounter2 = 6;
                                                Evaluate = Evaluate - Jun;
                                            }
                                            else
                                                if (Evaluate > May)
                                                {
                                                    SubCounter2 = 5;
                                                    Evaluate = Evaluate - May;
                                                }
                                                else
                                                    if (Evaluate > Apr)
                                                    {
                                                        SubCounter2 = 4;
                                                        Evaluate = Evaluate - Apr;
                                                    }
                                                    else
                                                        if (Evaluate > Mar)
                                                        {
                                                            SubCounter2 = 3;
                                                            Evaluate = Evaluate - Mar;
                                                        }
                                                        else
                                                            if (Evaluate > Feb)
                                                            {
                                                                SubCounter2 = 2;
                                                                Evaluate = Evaluate - Feb;
                                                            }
                                                            else
                                                                if (Evaluate > Jan)
                                                                {
                                                                    SubCounter2 = 1;
                                                                    Evaluate = Evaluate - Jan;
                                                                }


                    // Day 60 of a listed leap year first lands in the chain as 1 March, because 60
                    // > 59. This block then replaces it with 29 February.
                    if (LeapDay)
                    {
                        SubCounter2 = 2;
                        Evaluate = 29;
                    }
                    // The setter writes all three items without an update bracket.
                    IntItem1 = SubCounter2;
                    IntItem2 = Evaluate;
                    ThisFile.ModifyObjectItemValue(ObjName, IntItemName1, IntItem1.ToString());
                    ThisFile.ModifyObjectItemValue(ObjName, IntItemName2, IntItem2.ToString());
                    ThisFile.ModifyObjectItemValue(ObjName, IntItemName3, IntItem3.ToString());
                }
                
            }

            /// <summary>
            /// Month numbers outside 1 to 12, including the new-object default 0, give the text
            /// "null".
            /// </summary>
            public string MonthName
            {
                get
                {
                    if (IntItem1 == 1)
                        return "January";
                    if (IntItem1 == 2)
                        return "February";
                    if (IntItem1 == 3)
                        return "March";
                    if (IntItem1 == 4)
                        return "April";
                    if (IntItem1 == 5)
                        return "May";
                    if (IntItem1 == 6)
                        return "June";
                    if (IntItem1 == 7)
                        return "July";
                    if (IntItem1 == 8)
                        return "August";
                    if (IntItem1 == 9)
                        return "September";
                    if (IntItem1 == 10)
                        return "October";
                    if (IntItem1 == 11)
                        return "November";
                    if (IntItem1 == 12)
                        return "December";
                    else return "null";
                }
                // Matching is exact and case-sensitive. For example, "march" or "Mar" leaves
                // IntItem1 unchanged, and that unchanged month is still written back.
                set
                {
                    if (value == "January")
                        IntItem1 = 1;
                    if (value == "February")
                        IntItem1 = 2;
                    if (value == "March")
                        IntItem1 = 3;
                    if (value == "April")
                        IntItem1 = 4;
                    if (value == "May")
                        IntItem1 = 5;
                    if (value == "June")
                        IntItem1 = 6;
                    if (value == "July")
                        IntItem1 = 7;
                    if (value == "August")
                        IntItem1 = 8;
                    if (value == "September")
                        IntItem1 = 9;
                    if (value == "October")
                        IntItem1 = 10;
                    if (value == "November")
                        IntItem1 = 11;
                    if (value == "December")
                        IntItem1 = 12;
                    ThisFile.ModifyObjectItemValue(ObjName, IntItemName1, IntItem1.ToString());
                }
            }
        }

        /// <summary>
        /// Builds a keyed table inside one store. Each column is described by a SimpleObject whose
        /// Text is the column name and whose Value is a type code, and each row is a store object
        /// whose items are named after the columns. ColumnNames, ColumnType and KeyColumnEntries
        /// mirror that layout in memory, indexed by column slot and row number. Errors are shown
        /// with MessageBox and normally do not throw, and slot 0 is always the key column.
        /// </summary>
        public class Table
        {
            /// <summary>
            /// Row i is stored as the object TableObjectName + "_" + i. For example, ProgramName
            /// "App", file "Data" and table "People" give "App_Data_People_Row_3".
            /// </summary>
            public string TableObjectName;
            /// <summary>
            /// This name has no ProgramName prefix, because the SimpleObject constructor adds one.
            /// Direct store calls on column definitions (ObjectExists, DeleteObject) therefore
            /// prepend ProgramName themselves.
            /// </summary>
            private string ColumnObjectName;
            /// <summary>
            /// Slot 0 holds the key column's name, and a null slot is free. The array is public, so
            /// outside code can change it without touching the store.
            /// </summary>
            public string[] ColumnNames;
            /// <summary>
            /// The type codes are 0 for the key, 1 for text, 2 for int, 3 for bool and 4 for
            /// double. The value 99 is used in memory only, for a free slot.
            /// </summary>
            int[] ColumnType;
            /// <summary>
            /// MaxRows and MaxColumns size all three arrays and bound every scan loop in the class.
            /// </summary>
            int MaxRows = 500;
            int MaxColumns = 50;
            public int MaxRowCount
            {
                get
                {
                    return this.MaxRows;
                }
            }
            public int MaxColumnCount
            {
                get
                {
                    return this.MaxColumns;
                }
            }
            public MyzFileAccess TableFile;
            /// <summary>
            /// Row i's key is at index i, matching the row object number, and null marks a free
            /// row. This array is how rows are found by key, with no store lookup needed.
            /// </summary>
            private string[] KeyColumnEntries;
            string Name;
            public Table(MyzFileAccess ThisFile, string TableName)
            {
                TableFile = ThisFile;
                Name = TableName;
                TableObjectName = MyzSettings.ProgramName + "_" + ThisFile.Name + "_" + TableName +"_Row";
                // For example, file "Data" and table "People" give "Data_People_Column", which
                // SimpleObject stores as "App_Data_People_Column_0" and so on.
                ColumnObjectName = ThisFile.Name + "_" + TableName + "_Column";
                ColumnNames = new string[MaxColumns];
                KeyColumnEntries = new string[MaxRows];
                ColumnType = new int[MaxColumns];

                // The column names are loaded first, because GetKeyColumnEntries reads each row's
                // key item under ColumnNames[0].
                GetColumnNames();
                GetKeyColumnEntries();
                // A table that is new to this store gets its key column, named "ID" with type 0.
                // The keys were loaded before this point, but a new table has no row objects to
                // read them from yet.
                if (!TableFile.ObjectExists(MyzSettings.ProgramName + "_" + ColumnObjectName + "_0"))
                {
                    MyzFileObjects.SimpleObject SimpleObj1 = new MyzFileObjects.SimpleObject(TableFile, ColumnObjectName + "_0");
                    SimpleObj1.Text = "ID";
                    SimpleObj1.Value = 0;
                    // The arrays are set directly here, because GetColumnNames already ran before
                    // this column existed.
                    ColumnType[0] = 0;
                    ColumnNames[0]= "ID";
                }

            }
            //New Column Section
            public void AddColumnString(string ColumnName)
            {
                
                // Column names must be unique, and a duplicate only produces a message.
                if (!ColumnExists(ColumnName))
                {
                    // Here BeginUpdate comes before the slot search, so the early return below has
                    // to call EndUpdate itself.
                    TableFile.BeginUpdate();
                    int NewColumnIndex = FindAvailableColumnIndex();
                    // FindAvailableColumnIndex returns 9999 when slots 1 to 49 are all in use.
                    if (NewColumnIndex == 9999)
                    {
                        TableFile.EndUpdate();
                        MessageBox.Show("No Empty Column Found. Cannot create \"" + ColumnName + "\"");
                        return;
                    }
                    // Creates the definition object for the new slot, with default text "null",
                    // value 0 and Enabled false, before it is filled in.
                    MyzFileObjects.SimpleObject SimpleObj1 = new MyzFileObjects.SimpleObject(TableFile, ColumnObjectName + "_" + NewColumnIndex.ToString());
                    SimpleObj1.Text = ColumnName;
                    // Type code 1 marks a text column. ModifyCell and GetCellValueString escape
                    // and decode only columns with this code.
                    SimpleObj1.Value = 1;
                    ColumnType[NewColumnIndex] = 1;
                    ColumnNames[NewColumnIndex] = ColumnName;
                    // Adds the default item "null" for this column to every row that has a key.
                    // The arrays must be updated first, because InitializeCells reads them.
                    InitializeCells();
                    TableFile.EndUpdate();

                }
                else
                {
                    MessageBox.Show("Duplicate ColumnName Entry Found. Cannot create \"" + ColumnName + "\"");
                }
            }
            /// <summary>
            /// Here the slot search happens before BeginUpdate, so the early return does not need
            /// EndUpdate.
            /// </summary>
            public void AddColumnInt(string ColumnName)
            {
                
                if (!ColumnExists(ColumnName))
                {
                    int NewColumnIndex = FindAvailableColumnIndex();
                    if (NewColumnIndex == 9999)
                    {
                        MessageBox.Show("No Empty Column Found. Cannot create \"" + ColumnName + "\"");
                        return;
                    }
                    TableFile.BeginUpdate();
                    MyzFileObjects.SimpleObject SimpleObj1 = new MyzFileObjects.SimpleObject(TableFile, ColumnObjectName + "_" + NewColumnIndex.ToString());
                    SimpleObj1.Text = ColumnName;
                    // Type code 2 marks an int column, and new cells default to "0".
                    SimpleObj1.Value = 2;
                    ColumnType[NewColumnIndex] = 2;
                    ColumnNames[NewColumnIndex] = ColumnName;
                    InitializeCells();
                    TableFile.EndUpdate();

                }
                else
                {
                    MessageBox.Show("Duplicate ColumnName Entry Found. Cannot create \"" + ColumnName + "\"");
                }
            }
            /// <summary>
            /// Does the same as AddColumnInt, but for a bool column.
            /// </summary>
            public void AddColumnBool(string ColumnName)
            {
                
                if (!ColumnExists(ColumnName))
                {
                    int NewColumnIndex = FindAvailableColumnIndex();
                    if (NewColumnIndex == 9999)
                    {
                        MessageBox.Show("No Empty Column Found. Cannot create \"" + ColumnName + "\"");
                        return;
                    }
                    TableFile.BeginUpdate();
                    MyzFileObjects.SimpleObject SimpleObj1 = new MyzFileObjects.SimpleObject(TableFile, ColumnObjectName + "_" + NewColumnIndex.ToString());
                    SimpleObj1.Text = ColumnName;
                    // Type code 3 marks a bool column, and new cells default to "False".
                    SimpleObj1.Value = 3;
                    ColumnType[NewColumnIndex] = 3;
                    ColumnNames[NewColumnIndex] = ColumnName;
                    InitializeCells();
                    TableFile.EndUpdate();

                }
                else
                {
                    MessageBox.Show("Duplicate ColumnName Entry Found. Cannot create \"" + ColumnName + "\"");
                }
            }
            /// <summary>
            /// Does the same as AddColumnInt, but for a double column.
            /// </summary>
            public void AddColumnDouble(string ColumnName)
            {
                
                if (!ColumnExists(ColumnName))
                {
                    int NewColumnIndex = FindAvailableColumnIndex();
                    if (NewColumnIndex == 9999)
                    {
                        MessageBox.Show("No Empty Column Found. Cannot create \"" + ColumnName + "\"");
                        return;
                    }
                    TableFile.BeginUpdate();
                    MyzFileObjects.SimpleObject SimpleObj1 = new MyzFileObjects.SimpleObject(TableFile, ColumnObjectName + "_" + NewColumnIndex.ToString());
                    SimpleObj1.Text = ColumnName;
                    // Type code 4 marks a double column, and new cells default to "0".
                    SimpleObj1.Value = 4;
                    ColumnType[NewColumnIndex] = 4;
                    ColumnNames[NewColumnIndex] = ColumnName;
                    InitializeCells();
                    TableFile.EndUpdate();

                }
                else
                {
                    MessageBox.Show("Duplicate ColumnName Entry Found. Cannot create \"" + ColumnName + "\"");
                }
            }
            //Delete Column 
            public void DeleteColumn(string ColumnName)
            {
                // The key column in slot 0 cannot be deleted.
                if (ColumnNames[0] != ColumnName)
                {
                    int Counter = 0;
                    bool ColumnFound = false;
                    int ColumnIndex = 0;
                    // Scans every slot and keeps the last match. Because AddColumn rejects
                    // duplicates, that is the column's only slot.
                    while (Counter != MaxColumns)
                    {
                        if (ColumnNames[Counter] == ColumnName)
                        {
                            ColumnFound = true;
                            ColumnIndex = Counter;
                        }
                        Counter++;
                    }
                    if (ColumnFound)
                    {
                        TableFile.BeginUpdate();
                        // Deletes the definition object. ProgramName is prepended because
                        // ColumnObjectName lacks it.
                        TableFile.DeleteObject(MyzSettings.ProgramName + "_" + ColumnObjectName + "_" + ColumnIndex.ToString());
                        ColumnNames[ColumnIndex] = null;
                        // Marks the slot free in memory, so FindAvailableColumnIndex can reuse it.
                        ColumnType[ColumnIndex] = 99;
                        Counter = 0;
                        string ObjName = "";
                        // Visits all 500 row numbers, whether or not each has a key in
                        // KeyColumnEntries, and removes the column's item wherever a row object
                        // exists.
                        while (Counter != MaxRows)
                        {
                            ObjName = TableObjectName + "_" + Counter.ToString();
                            if (TableFile.ObjectExists(ObjName))
                            {
                                // A row object without the item produces one message per such row.
                                // The loop continues afterwards.
                                if (TableFile.ObjectItemExists(ObjName, ColumnName))
                                {
                                    TableFile.DeleteObjectItem(ObjName, ColumnName);
                                }
                                else
                                    MessageBox.Show("Delete Column: Object Item does not exist");
                            }
                            Counter++;
                        }

                        TableFile.EndUpdate();
                    }
                    else
                        MessageBox.Show("Delete Column:ColumnName Entry Not Found. Cannot delete \"" + ColumnName + "\"");
                }
                else
                    MessageBox.Show("Delete Column: Cannot Delete KeyColumn");

            }
            /// <summary>
            /// Renames a column in its definition, in memory and in every row object. The key
            /// column can be renamed too, because keys are tracked by row number and not by column
            /// name.
            /// </summary>
            public void ModifyColumnName(string OldColumnName, string NewColumnName)
            {
                int Counter = 0;
                int Counter2 = 0;
                if (ColumnExists(OldColumnName))
                {
                    while (ColumnNames[Counter] != OldColumnName) Counter++;
                }
                else
                {
                    MessageBox.Show("ModifyColumnName: ColumnName \"" + OldColumnName + "\" does not exist");
                    return;
                }
                TableFile.BeginUpdate();
                // Opens the existing definition object for the slot found above, so its stored
                // type code is kept.
                MyzFileObjects.SimpleObject Simple1 = new MyzFileObjects.SimpleObject(TableFile, ColumnObjectName + "_" + Counter.ToString());
                // The new name goes through SimpleObject.Text, so it is stored escaped, and
                // GetColumnNames decodes it again on the next load.
                Simple1.Text = NewColumnName;
                ColumnNames[Counter] = NewColumnName;
                while (Counter2 != MaxRows)
                {
                    string CurrentObject = TableObjectName + "_" + Counter2.ToString();
                    if (TableFile.ObjectExists(CurrentObject))
                    {
                        // The item is renamed in each row object that exists, across all 500 row
                        // numbers.
                        TableFile.ModifyObjectItemName(CurrentObject, OldColumnName, NewColumnName);
                    }
                    Counter2++;

                }
                TableFile.EndUpdate();

            }

            /// <summary>
            /// Compares every slot, including free ones. This means ColumnExists(null) is true
            /// whenever any slot is free.
            /// </summary>
            public bool ColumnExists(string ColumnName)
            {
                int Counter = 0;
                bool ColumnExists = false;
                while (Counter != MaxColumns)
                {
                    if (ColumnNames[Counter] == ColumnName)
                        ColumnExists = true;
                    Counter++;

                }
                return ColumnExists;
            }

            public void AddEntry(string EntryName)
            {
                
                // EntryExists(null) is true when at least one row slot in KeyColumnEntries is
                // free. It is used here as the "table not full" check.
                if (!EntryExists(null))
                {
                    MessageBox.Show("No Empty Row Found. Cannot create \"" + EntryName + "\"");
                    return;
                }
                if (!EntryExists(EntryName))
                {
                    TableFile.BeginUpdate();
                    // CreateRow picks the lowest row number with no object in the store, which
                    // normally matches a free slot in KeyColumnEntries.
                    int index = CreateRow();
                    // The key must be set before InitializeCells, because that method fills
                    // default cells only in rows whose key is not null.
                    KeyColumnEntries[index] = EntryName;
                    InitializeCells();
                    string CurrentObject = TableObjectName + "_" + index.ToString();
                    // The key is written raw under the key column's current name. InitializeCells
                    // adds no item for type 0, so this write is the one that gives the row its key
                    // item.
                    TableFile.ModifyObjectItemValue(CurrentObject, ColumnNames[0], EntryName);
                    TableFile.EndUpdate();

                }
                else
                {
                    MessageBox.Show("Duplicate Key Entry Found. Cannot create \"" + EntryName + "\"");
                }

            }
            /// <summary>
            /// Finds the row by key and frees both its slot and its row object.
            /// </summary>
            public void DeleteEntry(string EntryName)
            {
                int Counter = 0;
                try
                {
                    // An unknown key runs the index up to MaxRows, the array access then throws,
                    // and the catch turns that into the "Not Found" message.
                    while (KeyColumnEntries[Counter] != EntryName)
                    {
                        Counter++;
                    }
                    KeyColumnEntries[Counter] = null;
                    string CurrentObject = TableObjectName + "_" + Counter.ToString();
                    TableFile.DeleteObject(CurrentObject);
                }
                catch
                {
                    MessageBox.Show("DeleteEntry: EntryName Not Found");

                }
            }
            public bool EntryExists(string EntryName)
            {
                int Counter = 0;
                bool Found = false;
                while (Counter != MaxRows)
                {
                    if (KeyColumnEntries[Counter] == EntryName)
                    {
                        Found = true;
                    }
                    Counter++;
                }

                return Found;

            }

            /// <summary>
            /// Text cells are escaped into "?x?" form before storing, the same as String.Text; a key
            /// is stored as given, as AddEntry stores it.
            /// </summary>
            public void ModifyCell(string EntryName, string ColumnName, string Value)
            {
                // The escaped form is computed for every call, but it is used only when the column
                // turns out to be a text column.
                string CreatedString = "";
                int index = 0;
                char[] sourceString = Value.ToCharArray();
                while (index != sourceString.Length)
                {
                    {

                        if (sourceString[index] == '\'')
                            CreatedString += "?'?";
                        else if (sourceString[index] == '\\')
                            CreatedString += "?\\?";
                        else if (sourceString[index] == '\f')
                            CreatedString += "?f?";
                        else if (sourceString[index] == '\v')
                            CreatedString += "?v?";
                        else if (sourceString[index] == '\b')
                            CreatedString += "?b?";
                        else if (sourceString[index] == '"')
                            CreatedString += "?\"?";
                        else if (sourceString[index] == '\a')
                            CreatedString += "?a?";
                        else if (sourceString[index] == '\n')
                            CreatedString += "?n?";
                        else if (sourceString[index] == '\r')
                            CreatedString += "?r?";
                        else if (sourceString[index] == '\t')
                            CreatedString += "?t?";

                        else
                            CreatedString = CreatedString + sourceString[index];




                    }

                    index++;
                }

                int Counter = 0;
                int Counter2 = 0;
                // Looks up the column's slot. A missing column shows a message and returns before
                // anything else happens.
                if (ColumnExists(ColumnName))
                {
                    while (ColumnNames[Counter] != ColumnName) Counter++;
                }
                else
                {
                    MessageBox.Show("ModifyCell: ColumnName \"" + ColumnName + "\" does not exist");
                    return;
                }
                // Only text columns store the escaped form. The key column (type 0) keeps the raw
                // value, as AddEntry does.
                if (ColumnType[Counter] == 1)
                    Value = CreatedString;
                bool ColumnMatch = false;
                // Type codes 0 and 1 both accept a string, so this overload serves both the key
                // column and text columns.
                if (ColumnType[Counter] <= 1)
                {
                    ColumnMatch = true;
                }
                bool EntryExists = true;
                // Finds the row by key. An unknown key throws at MaxRows, and the catch turns that
                // into a message.
                try
                {
                    Counter2 = 0;
                    while (KeyColumnEntries[Counter2] != EntryName) Counter2++;
                }
                catch
                {
                    MessageBox.Show("ModifyCellString: Invalid EntryName");
                    EntryExists = false;
                }
                if (EntryExists)
                {
                    if (ColumnMatch)
                    {
                        //Verify No Duplicate key columns
                        bool ColumnIsKeyColumn = false;
                        bool DupKeyEntryFound = false;
                        // Changing a key is refused if the new value is already in use. For
                        // example, with keys "A" and "B", setting A's key to "B" gives the
                        // duplicate message and nothing is written.
                        if (ColumnNames[0] == ColumnName)
                        {
                            ColumnIsKeyColumn = true;
                            int Counter3 = 0;
                            DupKeyEntryFound = false;
                            while (Counter3 != MaxRows)
                            {
                                if (KeyColumnEntries[Counter3] == Value)
                                {
                                    DupKeyEntryFound = true;
                                }
                                Counter3++;
                            }
                        }
                        if (!ColumnIsKeyColumn)
                        {
                            string CurrentObject = TableObjectName + "_" + Counter2.ToString();

                            // A non-key cell is written to the row object found above.
                            TableFile.ModifyObjectItemValue(CurrentObject, ColumnName, Value);
                        }
                        else if (!DupKeyEntryFound)
                        {
                            // The cached key is updated together with the stored key, so later
                            // lookups by the new key find the row.
                            KeyColumnEntries[Counter2] = Value;
                            string CurrentObject = TableObjectName + "_" + Counter2.ToString();

                            TableFile.ModifyObjectItemValue(CurrentObject, ColumnName, Value);
                        }
                        else
                        {
                            MessageBox.Show("Duplicate Key Entry Found. Cannot create \"" + Value + "\"");
                        }
                    }
                    else
                    {
                        MessageBox.Show("Modify Cell: Incorrect Type Expected");
                    }
                }
            }
            /// <summary>
            /// Writes an int cell. The column must have type code 2.
            /// </summary>
            public void ModifyCell(string EntryName, string ColumnName, int Value)
            {
                int Counter = 0;
                int Counter2 = 0;
                // A missing column shows a message but does not return. Counter stays 0, so the
                // key column's type code is checked, and the type-mismatch message follows if the
                // entry exists.
                if (ColumnExists(ColumnName))
                {
                    while (ColumnNames[Counter] != ColumnName) Counter++;
                }
                else
                    MessageBox.Show("GetCellValue: ColumnName \"" + ColumnName + "\" does not exist");
                bool ColumnMatch = false;
                if (ColumnType[Counter] == 2)
                {
                    ColumnMatch = true;
                }
                bool EntryExists = true;
                try
                {
                    Counter2 = 0;
                    while (KeyColumnEntries[Counter2] != EntryName) Counter2++;
                }
                catch
                {
                    MessageBox.Show("ModifyCellInt: Invalid EntryName");
                    EntryExists = false;
                }
                if (EntryExists)
                {
                    if (ColumnMatch)
                    {
                        //Verify No Duplicate key columns
                        bool ColumnIsKeyColumn = false;
                        bool DupKeyEntryFound = false;
                        if (ColumnNames[0] == ColumnName & EntryExists == true)
                        {
                            ColumnIsKeyColumn = true;
                            int Counter3 = 0;
                            DupKeyEntryFound = false;
                            while (Counter3 != MaxRows)
                            {
                                if (KeyColumnEntries[Counter3] == EntryName)
                                {
                                    DupKeyEntryFound = true;
                                }
                                Counter3++;
                            }
                        }
                        if (!ColumnIsKeyColumn & EntryExists == true)
                        {
                            string CurrentObject = TableObjectName + "_" + Counter2.ToString();
                            // The value is written as decimal text, which GetCellValueInt reads
                            // back with Convert.ToInt32.
                            TableFile.ModifyObjectItemValue(CurrentObject, ColumnName, Value.ToString());
                        }
                        else if (!DupKeyEntryFound & EntryExists == true)
                        {
                            KeyColumnEntries[Counter2] = EntryName;
                            string CurrentObject = TableObjectName + "_" + Counter2.ToString();

                            TableFile.ModifyObjectItemValue(CurrentObject, ColumnName, Value.ToString());
                        }
                        else
                        {
                            MessageBox.Show("Duplicate Key Entry Found. Cannot create \"" + Value + "\"");
                        }
                    }
                    else
                    {
                        MessageBox.Show("Modify Cell: Incorrect Type Expected");
                    }
                }
            }

            /// <summary>
            /// Writes a bool cell. The column must have type code 3.
            /// </summary>
            public void ModifyCell(string EntryName, string ColumnName, bool Value)
            {
                int Counter = 0;
                int Counter2 = 0;
                if (ColumnExists(ColumnName))
                {
                    while (ColumnNames[Counter] != ColumnName) Counter++;
                }
                else
                    MessageBox.Show("GetCellValue: ColumnName \"" + ColumnName + "\" does not exist");
                bool ColumnMatch = false;
                if (ColumnType[Counter] == 3)
                {
                    ColumnMatch = true;
                }
                bool EntryExists = true;
                try
                {
                    Counter2 = 0;
                    while (KeyColumnEntries[Counter2] != EntryName) Counter2++;
                }
                catch
                {
                    MessageBox.Show("ModifyCellBool: Invalid EntryName");
                    EntryExists = false;
                }
                if (EntryExists)
                {
                    if (ColumnMatch)
                    {
                        // This gives the same "True"/"False" text that bool.ToString() produces
                        // and that GetCellValueBool compares against.
                        string ValueString = "null";
                        if (Value)
                            ValueString = "True";
                        if (!Value)
                            ValueString = "False";
                        Counter2 = 0;
                        while (KeyColumnEntries[Counter2] != EntryName) Counter2++;

                        //Verify No Duplicate key columns
                        bool ColumnIsKeyColumn = false;
                        bool DupKeyEntryFound = false;
                        if (ColumnNames[0] == ColumnName)
                        {
                            ColumnIsKeyColumn = true;
                            int Counter3 = 0;
                            DupKeyEntryFound = false;
                            while (Counter3 != MaxRows)
                            {
                                if (KeyColumnEntries[Counter3] == ValueString)
                                {
                                    DupKeyEntryFound = true;
                                }
                                Counter3++;
                            }
                        }
                        if (!ColumnIsKeyColumn)
                        {
                            string CurrentObject = TableObjectName + "_" + Counter2.ToString();

                            // A non-key cell is written as "True" or "False".
                            TableFile.ModifyObjectItemValue(CurrentObject, ColumnName, ValueString);
                        }
                        else if (!DupKeyEntryFound)
                        {
                            KeyColumnEntries[Counter2] = EntryName;
                            string CurrentObject = TableObjectName + "_" + Counter2.ToString();

                            TableFile.ModifyObjectItemValue(CurrentObject, ColumnName, ValueString);
                        }
                        else
                        {
                            MessageBox.Show("Duplicate Key Entry Found. Cannot create \"" + Value + "\"");
                        }
                    }
                    else
                    {
                        MessageBox.Show("Modify Cell: Incorrect Type Expected");
                    }
                }
            }

            /// <summary>
            /// Writes a double cell. The column must have type code 4.
            /// </summary>
            public void ModifyCell(string EntryName, string ColumnName, double Value)
            {
                int Counter = 0;
                int Counter2 = 0;
                if (ColumnExists(ColumnName))
                {
                    while (ColumnNames[Counter] != ColumnName) Counter++;
                }
                else
                    MessageBox.Show("ModifyCellDouble: ColumnName \"" + ColumnName + "\" does not exist");
                bool ColumnMatch = false;
                if (ColumnType[Counter] == 4)
                {
                    ColumnMatch = true;
                }
                bool EntryExists = true;
                try
                {
                    Counter2 = 0;
                    while (KeyColumnEntries[Counter2] != EntryName) Counter2++;
                }
                catch
                {
                    MessageBox.Show("ModifyCellDouble: Invalid EntryName");
                    EntryExists = false;
                }
                if (EntryExists)
                {
                    if (ColumnMatch)
                    {
                        //Verify No Duplicate key columns
                        bool ColumnIsKeyColumn = false;
                        bool DupKeyEntryFound = false;
                        if (ColumnNames[0] == ColumnName & EntryExists == true)
                        {
                            ColumnIsKeyColumn = true;
                            int Counter3 = 0;
                            DupKeyEntryFound = false;
                            while (Counter3 != MaxRows)
                            {
                                if (KeyColumnEntries[Counter3] == EntryName)
                                {
                                    DupKeyEntryFound = true;
                                }
                                Counter3++;
                            }
                        }
                        if (!ColumnIsKeyColumn & EntryExists == true)
                        {
                            string CurrentObject = TableObjectName + "_" + Counter2.ToString();
                            TableFile.ModifyObjectItemValue(CurrentObject, ColumnName, Value.ToString());
                        }
                        else if (!DupKeyEntryFound & EntryExists == true)
                        {
                            KeyColumnEntries[Counter2] = EntryName;
                            string CurrentObject = TableObjectName + "_" + Counter2.ToString();

                            TableFile.ModifyObjectItemValue(CurrentObject, ColumnName, Value.ToString());
                        }
                        else
                        {
                            MessageBox.Show("ModifyCellDouble: Duplicate Key Entry Found. Cannot create \"" + Value + "\"");
                        }
                    }
                    else
                    {
                        MessageBox.Show("ModifyCellDouble: Incorrect Type Expected");
                    }
                }

            }

            /// <summary>
            /// Returns the decoded text of a text cell. A missing column, a missing key or a
            /// non-text column each show a message and return the literal "null".
            /// </summary>
            public string GetCellValueString(string EntryName, string ColumnName)
            {
                int Counter = 0;
                int Counter2 = 0;
                // Counter ends on the column's slot, and its type code is checked further down.
                if (ColumnExists(ColumnName))
                {
                    while (ColumnNames[Counter] != ColumnName) Counter++;
                }
                else
                    MessageBox.Show("GetCellValue: ColumnName \"" + ColumnName + "\" does not exist");
                int EntryIndex = 0;
                bool Set = false;
                if (ColumnExists(ColumnName))
                {
                    Counter2 = 0;
                    // A full scan first confirms that the key exists, so the index search that
                    // follows cannot run past the end of the array.
                    while (Counter2 != MaxRows)
                    {
                        if (KeyColumnEntries[Counter2] == EntryName)
                            Set = true;
                        Counter2++;
                    }
                    if (Set)
                    {
                        Counter2 = 0;
                        while (KeyColumnEntries[Counter2] != EntryName) Counter2++;
                        EntryIndex = Counter2;
                    }
                    else
                        MessageBox.Show("GetCellValue: EntryName \"" + EntryName + "\" does not exist");

                }
                if (ColumnExists(ColumnName) & Set)
                {
                    string CurrentObject = TableObjectName + "_" + EntryIndex.ToString();

                    // The value is read from the row object whose number is the key's index in
                    // KeyColumnEntries.
                    string ReturnString = TableFile.ReadObjectItemValue(CurrentObject, ColumnName);
                    // Only type 1 cells are decoded and returned. The key column has type 0, so it
                    // gets the message and "null" here.
                    if (ColumnType[Counter] == 1)
                    {
                        string CreatedString = "";
                        int index = 0;
                        char[] sourceString = ReturnString.ToCharArray();
                        // Decodes with the same three-character window as String.Text. For
                        // example, "x?t?y" becomes "x", a tab and "y".
                        while (index != sourceString.Length)
                        {
                            if (!(index + 2 >= sourceString.Length))
                            {
                                if (sourceString[index] == '?' & sourceString[index + 1] == 'n' & sourceString[index + 2] == '?')
                                {
                                    CreatedString += '\n';
                                    index++; index++;
                                }
                                else if (sourceString[index] == '?' & sourceString[index + 1] == 'r' & sourceString[index + 2] == '?')
                                {
                                    CreatedString += '\r';
                                    index++; index++;
                                }
                                else if (sourceString[index] == '?' & sourceString[index + 1] == 't' & sourceString[index + 2] == '?')
                                {
                                    CreatedString += '\t';
                                    index++; index++;
                                }
                                else if (sourceString[index] == '?' & sourceString[index + 1] == 'b' & sourceString[index + 2] == '?')
                                {
                                    CreatedString += '\b';
                                    index++; index++;
                                }
                                else if (sourceString[index] == '?' & sourceString[index + 1] == 'f' & sourceString[index + 2] == '?')
                                {
                                    CreatedString += '\f';
                                    index++; index++;
                                }
                                else if (sourceString[index] == '?' & sourceString[index + 1] == '\\' & sourceString[index + 2] == '?')
                                {
                                    CreatedString += '\\';
                                    index++; index++;
                                }
                                else if (sourceString[index] == '?' & sourceString[index + 1] == '"' & sourceString[index + 2] == '?')
                                {
                                    CreatedString += '\"';
                                    index++; index++;
                                }
                                else if (sourceString[index] == '?' & sourceString[index + 1] == '\'' & sourceString[index + 2] == '?')
                                {
                                    CreatedString += '\'';
                                    index++; index++;
                                }
                                else if (sourceString[index] == '?' & sourceString[index + 1] == 'a' & sourceString[index + 2] == '?')
                                {
                                    CreatedString += '\a';
                                    index++; index++;
                                }
                                else if (sourceString[index] == '?' & sourceString[index + 1] == 'v' & sourceString[index + 2] == '?')
                                {
                                    CreatedString += '\v';
                                    index++; index++;
                                }
                                else
                                    CreatedString += sourceString[index];


                            }
                            else
                            {
                                CreatedString += sourceString[index];

                            }

                            index++;
                        }
                        ReturnString = CreatedString;
                        return ReturnString;
                    }
                    else
                        MessageBox.Show("Requested cell does not contain a string");
                    
                }


                // Every failure path ends here with the text "null", which cannot be told apart
                // from a text cell that holds "null".
                return "null";

            }
                
            /// <summary>
            /// Returns an int cell, or 0 after a message. Convert.ToInt32 throws if the stored text
            /// is not an integer.
            /// </summary>
            public int GetCellValueInt(string EntryName, string ColumnName)
            {
                int Counter = 0;
                int Counter2 = 0;
                if (ColumnExists(ColumnName))
                {
                    while (ColumnNames[Counter] != ColumnName) Counter++;
                }
                else
                    MessageBox.Show("GetCellValue: ColumnName \"" + ColumnName + "\" does not exist");
                int EntryIndex = 0;
                bool Set = false;
                if (ColumnExists(ColumnName))
                {
                    Counter2 = 0;
                    while (Counter2 != MaxRows)
                    {
                        if (KeyColumnEntries[Counter2] == EntryName)
                            Set = true;
                        Counter2++;
                    }
                    if (Set)
                    {
                        Counter2 = 0;
                        while (KeyColumnEntries[Counter2] != EntryName) Counter2++;
                        EntryIndex = Counter2;
                    }
                    else
                        MessageBox.Show("GetCellValue: EntryName \"" + EntryName + "\" does not exist");

                }
                if (ColumnExists(ColumnName) & Set)
                {
                    string CurrentObject = TableObjectName + "_" + EntryIndex.ToString();

                    string ReturnString = TableFile.ReadObjectItemValue(CurrentObject, ColumnName);
                    // The type code must be 2, so a double or key column gives the message and 0.
                    if (ColumnType[Counter] == 2)
                        return Convert.ToInt32(ReturnString);
                    else
                    {
                        MessageBox.Show("Requested cell does not contain a integer");
                        return 0;
                    }
                }
                else return 0;


            }

            /// <summary>
            /// Returns a bool cell, or false after a message. Only the exact stored text "True"
            /// gives true.
            /// </summary>
            public bool GetCellValueBool(string EntryName, string ColumnName)
            {
                int Counter = 0;
                int Counter2 = 0;
                if (ColumnExists(ColumnName))
                {
                    while (ColumnNames[Counter] != ColumnName) Counter++;
                }
                else
                    MessageBox.Show("GetCellValue: ColumnName \"" + ColumnName + "\" does not exist");
                int EntryIndex = 0;
                bool Set = false;
                if (ColumnExists(ColumnName))
                {
                    Counter2 = 0;
                    while (Counter2 != MaxRows)
                    {
                        if (KeyColumnEntries[Counter2] == EntryName)
                            Set = true;
                        Counter2++;
                    }
                    if (Set)
                    {
                        Counter2 = 0;
                        while (KeyColumnEntries[Counter2] != EntryName) Counter2++;
                        EntryIndex = Counter2;
                    }
                    else
                        MessageBox.Show("GetCellValue: EntryName \"" + EntryName + "\" does not exist");

                }
                if (ColumnExists(ColumnName) & Set)
                {
                    string CurrentObject = TableObjectName + "_" + EntryIndex.ToString();

                    string ReturnString = TableFile.ReadObjectItemValue(CurrentObject, ColumnName);
                    if (ColumnType[Counter] == 3)
                    {
                        if (ReturnString == "True")
                            return true;
                        else
                            return false;
                    }
                    else
                    {
                        MessageBox.Show("Requested cell does not contain a bool");
                       return false;
                    }
                }
                else return false;


            }

            /// <summary>
            /// Returns a double cell, or 0 after a message. It parses with the current culture.
            /// </summary>
            public double GetCellValueDouble(string EntryName, string ColumnName)
            {
                int Counter = 0;
                int Counter2 = 0;
                if (ColumnExists(ColumnName))
                {
                    while (ColumnNames[Counter] != ColumnName) Counter++;
                }
                else
                    MessageBox.Show("GetCellValue: ColumnName \"" + ColumnName + "\" does not exist");
                int EntryIndex = 0;
                bool Set = false;
                if (ColumnExists(ColumnName))
                {
                    Counter2 = 0;
                    while (Counter2 != MaxRows)
                    {
                        if (KeyColumnEntries[Counter2] == EntryName)
                            Set = true;
                        Counter2++;
                    }
                    if (Set)
                    {
                        Counter2 = 0;
                        while (KeyColumnEntries[Counter2] != EntryName) Counter2++;
                        EntryIndex = Counter2;
                    }
                    else
                        MessageBox.Show("GetCellValue: EntryName \"" + EntryName + "\" does not exist");

                }
                if (ColumnExists(ColumnName) & Set)
                {
                    string CurrentObject = TableObjectName + "_" + EntryIndex.ToString();

                    string ReturnString = TableFile.ReadObjectItemValue(CurrentObject, ColumnName);
                    if (ColumnType[Counter] == 4)
                        return Convert.ToDouble(ReturnString);
                    else
                    {
                        MessageBox.Show("Requested cell does not contain a double");
                        return 0;
                    }
                }
                else return 0;
            }

            /// <summary>
            /// Returns one value per row with a key, in row-number order. Text columns give their
            /// values decoded, as GetCellValueString does. A missing column returns an array of
            /// nulls after a message.
            /// </summary>
            public string[] GetColumnEntries(string ColumnName)
            {
                int Counter = 0;
                bool Verify = true;
                // Searching past the last slot throws, which marks the column as missing; the key
                // column's slot is then read instead, so no object is made for a slot past the last.
                try
                {
                    while (ColumnNames[Counter] != ColumnName) Counter++;
                }
                catch
                {
                    Verify = false;
                    Counter = 0;
                }
                // The column's definition object supplies its type code through Value.
                MyzFileObjects.SimpleObject SimpleObj1 = new MyzFileObjects.SimpleObject(TableFile, ColumnObjectName + "_" + Counter.ToString());

                int RowNumber = 0;
                // The result has one element per key that is not null, so rows are packed together
                // without the gaps of free slots.
                foreach (string value in KeyColumnEntries)
                {
                    if (value != null)
                        RowNumber++;
                }
                string[] Values = new string[RowNumber];
                if (Verify)
                {
                    

                    string CurrentObject = "null";
                    TableFile.BeginUpdate();
                    Counter = 0;
                    int Counter2 = 0;
                    while (Counter != MaxRows)
                    {
                        CurrentObject = TableObjectName + "_" + Counter.ToString();
                        if (KeyColumnEntries[Counter] != null)
                        {
                            // A text column is read through GetCellValueString, which searches
                            // again by key and decodes. Every other type, the key column included,
                            // is returned as the raw stored text.
                            if (SimpleObj1.Value == 1)
                                Values[Counter2] = GetCellValueString(KeyColumnEntries[Counter], ColumnName);
                            else
                                Values[Counter2] = TableFile.ReadObjectItemValue(CurrentObject, ColumnName);
                            Counter2++;
                        }
                        
                        Counter++;

                    }
                    TableFile.EndUpdate();
                }
                else
                    MessageBox.Show("GetColumnEntriesString: ColumnName does not exist \"" + ColumnName + "\"");
                return Values;
            }
            /// <summary>
            /// Returns the int cells of every keyed row in row-number order, or an array of zeros
            /// after a message.
            /// </summary>
            public int[] GetColumnEntriesINTEGER(string ColumnName)
            {
                int Counter = 0;
                bool Verify = true;
                try
                {
                    while (ColumnNames[Counter] != ColumnName) Counter++;
                }
                catch
                {
                    Verify = false;
                    Counter = 0;
                }
                MyzFileObjects.SimpleObject SimpleObj1 = new MyzFileObjects.SimpleObject(TableFile, ColumnObjectName + "_" + Counter.ToString());
                
                int RowNumber = 0;
                foreach (string value in KeyColumnEntries)
                {
                    if (value != null)
                        RowNumber++;
                }
                int[] Values = new int[RowNumber];
                // The type check comes before Verify. A missing column falls back to slot 0, whose
                // type code 0 fails here, so the message reports the wrong type rather than a
                // missing name.
                if (SimpleObj1.Value == 2)
                {
                    if (Verify)
                    {

                        string CurrentObject = "null";
                        TableFile.BeginUpdate();
                        Counter = 0;
                        int Counter2 = 0;
                        while (Counter != MaxRows)
                        {
                            CurrentObject = TableObjectName + "_" + Counter.ToString();
                            if (KeyColumnEntries[Counter] != null)
                            {
                                // Convert.ToInt32 throws FormatException on a cell that is not an
                                // integer.
                                Values[Counter2] = Convert.ToInt32(TableFile.ReadObjectItemValue(CurrentObject, ColumnName));
                                Counter2++;
                            }
                            Counter++;

                        }
                        TableFile.EndUpdate();
                    }
                    else
                        MessageBox.Show("GetColumnEntriesString: ColumnName does not exist \"" + ColumnName + "\"");
                }
                else
                    MessageBox.Show("GetColumnEntriesInt: Column does not contain integers");
                return Values;
            }
            /// <summary>
            /// Returns the bool cells in row-number order, or an array of false values after a
            /// message.
            /// </summary>
            public bool[] GetColumnEntriesBOOL(string ColumnName)
            {
                int Counter = 0;
                bool Verify = true;
                try
                {
                    while (ColumnNames[Counter] != ColumnName) Counter++;
                }
                catch
                {
                    Verify = false;
                    Counter = 0;
                }
                MyzFileObjects.SimpleObject SimpleObj1 = new MyzFileObjects.SimpleObject(TableFile, ColumnObjectName + "_" + Counter.ToString());
                
                int RowNumber = 0;
                foreach (string value in KeyColumnEntries)
                {
                    if (value != null)
                        RowNumber++;
                }
                bool[] Values = new bool[RowNumber];
                if (SimpleObj1.Value == 3)
                {
                    if (Verify)
                    {
                        

                        string CurrentObject = "null";
                        TableFile.BeginUpdate();
                        Counter = 0;
                        int Counter2 = 0;
                        while (Counter != MaxRows)
                        {
                            CurrentObject = TableObjectName + "_" + Counter.ToString();
                            if (KeyColumnEntries[Counter] != null)
                            {
                                // Only "True" counts as true, as in GetCellValueBool.
                                if (TableFile.ReadObjectItemValue(CurrentObject, ColumnName) == "True")
                                {
                                    Values[Counter2] = true;
                                }
                                else
                                {
                                    Values[Counter2] = false;
                                }
                                Counter2++;
                            }
                            Counter++;

                        }
                        TableFile.EndUpdate();
                    }
                    else
                        MessageBox.Show("GetColumnEntriesString: ColumnName does not exist \"" + ColumnName + "\"");
                }
                else
                    MessageBox.Show("GetColumnEntriesInt: Column does not contain integers");
                return Values;
            }
            /// <summary>
            /// Returns the double cells in row-number order, or an array of zeros after a message.
            /// </summary>
            public double[] GetColumnEntriesDOUBLE(string ColumnName)
            {
                int Counter = 0;
                bool Verify = true;
                try
                {
                    while (ColumnNames[Counter] != ColumnName) Counter++;
                }
                catch
                {
                    Verify = false;
                    Counter = 0;
                }
                MyzFileObjects.SimpleObject SimpleObj1 = new MyzFileObjects.SimpleObject(TableFile, ColumnObjectName + "_" + Counter.ToString());
                int RowNumber = 0;
                foreach (string value in KeyColumnEntries)
                {
                    if (value != null)
                        RowNumber++;
                }
                double[] Values = new double[RowNumber];

                if (SimpleObj1.Value == 4)
                {
                    if (Verify)
                    {
                        

                        string CurrentObject = "null";
                        TableFile.BeginUpdate();
                        Counter = 0;
                        int Counter2 = 0;
                        while (Counter != MaxRows)
                        {
                            CurrentObject = TableObjectName + "_" + Counter.ToString();
                            if (KeyColumnEntries[Counter] != null)
                            {
                                // Parses with the current culture, matching the ToString call in
                                // ModifyCell.
                                Values[Counter2] = Convert.ToDouble(TableFile.ReadObjectItemValue(CurrentObject, ColumnName));
                                Counter2++;
                            }
                            Counter++;

                        }
                        TableFile.EndUpdate();
                    }
                    else
                        MessageBox.Show("GetColumnEntriesDouble: ColumnName does not exist \"" + ColumnName + "\"");
                }
                else
                    MessageBox.Show("GetColumnEntriesDouble: Column does not contain doubles");
                return Values;
            }
            //Read Constructor Section
            private void GetColumnNames()
            {
                int Counter = 0;
                while (Counter != MaxColumns)
                {

                    // The existence check prepends ProgramName, so it does not create anything.
                    // The SimpleObject constructor below would otherwise create a missing slot.
                    if (TableFile.ObjectExists(MyzSettings.ProgramName + "_" + ColumnObjectName + "_" + Counter.ToString()))
                    {
                        // Text comes back decoded, and Value is the type code stored by AddColumn
                        // or by the Table constructor.
                        MyzFileObjects.SimpleObject SimpleObj1 = new MyzFileObjects.SimpleObject(TableFile, ColumnObjectName + "_" + Counter.ToString());
                        ColumnNames[Counter] = SimpleObj1.Text;
                        ColumnType[Counter] = SimpleObj1.Value;

                    }
                    else
                    {
                        ColumnNames[Counter] = null;
                        ColumnType[Counter] = 99;
                    }
                    Counter++;
                }
            }
            /// <summary>
            /// Fills KeyColumnEntries from the store, so that slot i holds row i's key. Row numbers
            /// without an object stay null.
            /// </summary>
            private void GetKeyColumnEntries()
            {
                int Counter = 0;
                while (Counter != MaxRows)
                {
                    string CurrentObject = TableObjectName + "_" + Counter.ToString();

                    // Each key is read from the item named after the key column's current name.
                    if (TableFile.ObjectExists(CurrentObject))
                        KeyColumnEntries[Counter] = TableFile.ReadObjectItemValue(CurrentObject, ColumnNames[0]);
                    Counter++;

                }
            }

            /// <summary>
            /// Returns the lowest row number that has no object in the store, and creates that
            /// object. The search has no upper limit of its own, so AddEntry checks for a free slot
            /// first.
            /// </summary>
            private int CreateRow()
            {
                int Counter = 0;
                bool FirstAvailable = false;
                string ObjName = "";
                while (!FirstAvailable)
                {
                    if (!TableFile.ObjectExists(TableObjectName + "_" + Counter.ToString()))
                        FirstAvailable = true;
                    else
                        Counter++;
                }
                ObjName = TableObjectName + "_" + Counter.ToString();
                TableFile.CreateObject(ObjName);
                return Counter;
            }

            /// <summary>
            /// Adds a default item to each keyed row for every defined column that the row lacks.
            /// Items that already exist keep their values, so the method can run after every column
            /// or entry is added.
            /// </summary>
            private void InitializeCells()
            {
                int Counter = 0;
                int Counter2 = 0;
                string CurrentObject = "";
                while (Counter != MaxRows)
                {

                    if (KeyColumnEntries[Counter] != null)
                    {
                        while (Counter2 != MaxColumns)
                        {
                            if (ColumnNames[Counter2] != null)
                            {
                                CurrentObject = TableObjectName + "_" + Counter.ToString();

                                // Only missing items get added. This is what keeps existing cells
                                // intact when a column is added later.
                                if (!TableFile.ObjectItemExists(CurrentObject, ColumnNames[Counter2]))
                                {
                                    // Type 0, the key column, matches none of these branches, so
                                    // its item comes only from AddEntry's own write.
                                    if (ColumnType[Counter2] == 1)
                                        TableFile.AddObjectItem(CurrentObject, ColumnNames[Counter2], "null");
                                    if (ColumnType[Counter2] == 2)
                                        TableFile.AddObjectItem(CurrentObject, ColumnNames[Counter2], "0");
                                    if (ColumnType[Counter2] == 3)
                                        TableFile.AddObjectItem(CurrentObject, ColumnNames[Counter2], "False");
                                    if (ColumnType[Counter2] == 4)
                                        TableFile.AddObjectItem(CurrentObject, ColumnNames[Counter2], "0");
                                }
                            }
                            Counter2++;

                        }
                    }
                    Counter++;
                    // Counter2 is declared outside the row loop, so it has to be reset here.
                    // Without the reset, only the first keyed row would get its cells.
                    Counter2 = 0;

                }
            }
            /// <summary>
            /// Returns the first free column slot from 1 upward, or 9999 when every slot from 1 to
            /// 49 is in use.
            /// </summary>
            private int FindAvailableColumnIndex()
            {
                // The search starts at 1 because slot 0 is reserved for the key column.
                int Counter = 1;

                while (Counter != MaxColumns)
                {

                    if (ColumnNames[Counter] == null)
                        return Counter;
                    Counter++;
                }
                // 9999 is outside every array index here, and the AddColumn methods compare
                // against it to stop before writing.
                return 9999;

            }

        }
    }
}
