using System;
using System.Windows.Forms;

namespace MyFramework
{
    internal static class MyxEvents
    {
        #region "Handles"


        /// <summary>
        /// Only shows a blocking message box and returns; nothing is reloaded or restarted in this
        /// method.
        /// </summary>
        public static void DataFileAccessError_Restart()
        {
            System.Windows.Forms.MessageBox.Show("Your Data Files have been replaced.");
        }

        /// <summary>
        /// Only shows a blocking message box and returns, like DataFileAccessError_Restart.
        /// </summary>
        public static void SettingsFileAccessError_Restart()
        {
            System.Windows.Forms.MessageBox.Show("Settings File was replaced.");
        }


        /// <summary>
        /// Environment.Exit ends the whole process with exit code 0 and does not return to the
        /// caller, so code after a call to this never runs.
        /// </summary>
        public static void ForceProgram_Exit()
        {
            Environment.Exit(0);
        }

        #endregion


        #region "Functions + Events"

        #region "Window Settings"
        /// <summary>
        /// Needs MyxForms.MainForm to exist already; calling it again subscribes each handler a
        /// second time.
        /// </summary>
        public static void InitializeFormEvents()
        {
            MyxForms.MainForm.Activated += MainForm_Activated;

            MyxForms.MainForm.LostFocus += MainForm_LostFocus;

            // Closing the main form ends the whole process through ForceProgram_Exit, even if
            // other forms are still open.
            MyxForms.MainForm.FormClosed += MainForm_FormClosed;
        }

        private static void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            ForceProgram_Exit();
        }


        private static void MainForm_LostFocus(object sender, EventArgs e)
        {
        }
        private static void MainForm_Activated(object sender, EventArgs e)
        {
        }
        #endregion


        

        #region "Textbox Filters"
        /// <summary>
        /// Returns true at the first tab character and false for an empty string; the filters use
        /// it to spot a Tab key that was typed into the text.
        /// </summary>
        private static bool CheckTab(string value)
        {
            char[] TestChars = value.ToCharArray();

            for (int x = 0; x != TestChars.Length; x += 1)
            {
                if (TestChars[x] == '\t')
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns true at the first '\r', which Enter adds as part of "\r\n" in a multiline box
        /// that accepts returns; an empty string returns false.
        /// </summary>
        private static bool CheckReturn(string value)
        {
            char[] TestChars = value.ToCharArray();

            for (int x = 0; x != TestChars.Length; x += 1)
            {
                if (TestChars[x] == '\r')
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns true when the cleaned number is out of bounds: unparsable with the invariant
        /// culture, above sizelimit, or longer than Length characters. "" and "." count as in
        /// bounds, so a box can be emptied or begin with a point. With sizelimit 999999 and Length
        /// 9, "999999" and "999999.00" pass, while "999999.5" fails because it is above the limit.
        /// </summary>
        private static bool DoubleValueGreaterThanSizeLimit(string value, double sizelimit, int Length)
        {
            double Value;
            if (value != "" & value != ".")
            {
                // Digits too many for a double lie outside the limit.
                if (!double.TryParse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out Value) || Value > sizelimit)
                {
                    return true;
                }
                else if (value.Length > Length)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
                return false;
        }
        #endregion


        #region "Filter Money"
        /// <summary>
        /// Text of a box as it was before the last key press, saved by every KeyPress handler and
        /// restored, after cleaning, by the TextChanged filters when they reject a change. One
        /// field serves all boxes, so it holds the text of whichever box last got a key press.
        /// </summary>
        private static string KeyPressReturnString = "";
        /// <summary>
        /// Code of the last typed character, or 0 after any LostFocus handler here clears it. The
        /// money, percent and simple filters take their typed-input branch only while it is
        /// nonzero.
        /// </summary>
        private static int KeyPressChar = 0;

        /// <summary>
        /// KeyPress fires before the typed character reaches the text, so the saved text is the
        /// value without that character.
        /// </summary>
        public static void MoneyTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            var ThisTextBox = (TextBox)sender;

            // Multiline with AcceptsReturn and AcceptsTab lets Enter and Tab land in the text as
            // "\r\n" and '\t', where the money filters detect and reject them; with WordWrap off,
            // only a line break can move text onto a second line, which those filters also test
            // for.
            ThisTextBox.WordWrap = false;

            ThisTextBox.Multiline = true;

            ThisTextBox.AcceptsReturn = true;

            ThisTextBox.AcceptsTab = true;

            KeyPressReturnString = ThisTextBox.Text;

            KeyPressChar = e.KeyChar;
        }

        /// <summary>
        /// Reduces displayed money text to a bare number string: drops "$ ", brackets, spaces and
        /// any other non-digit, keeps only the first '.', and cuts decimals after two. A '('
        /// anywhere marks the text negative, which only moves the leading-zero check from index 2
        /// to index 3; no sign appears in the result. For example, "$ 12.345" gives "12.34" and "$
        /// (12.5)" gives "12.5".
        /// </summary>
        private static string CleanMoneyDoubleValue(string value)
        {
            char[] TestCharsOld = value.ToCharArray();
            // One slot longer than the input, so there is room for an inserted '0'.
            char[] TestChars = new char[value.Length + 1];
            bool Negative = false;

            for (int i = 0; i != TestCharsOld.Length; i += 1)
            {
                if (TestCharsOld[i] == '(')
                {
                    Negative = true;
                }
            }

            // A text longer than five characters with a point right after "$ " gets a '0' put
            // before the point: "$ .123" becomes "$ 0.123". The copy loop shifts each character
            // one place right from index 3 onward.
            if (TestCharsOld.Length > 5)
            {
                if (TestCharsOld[2] == '.')
                {
                    TestChars[0] = '$';
                    TestChars[1] = ' ';
                    TestChars[2] = '0';

                    for (int i = 3; i < TestChars.Length; i += 1)
                    {
                        TestChars[i] = TestCharsOld[i - 1];
                    }

                    TestCharsOld = TestChars;
                }
            }

            string NewValue = "";
            // PeriodCount is 0 or 1 for the accepted point, and Count counts digits seen after it;
            // only the first two of those digits are kept.
            int PeriodCount = 0;
            int Count = 0;

            for (int i = 0; i < TestCharsOld.Length; i += 1)
            {
                // Only '.' and ASCII digits pass; '$', spaces, brackets, '-' and any other
                // character are dropped.
                if ((TestCharsOld[i] == '.' | TestCharsOld[i] == '0' | TestCharsOld[i] == '1' | TestCharsOld[i] == '2' | TestCharsOld[i] == '3' | TestCharsOld[i] == '4' | TestCharsOld[i] == '5' | TestCharsOld[i] == '6' | TestCharsOld[i] == '7' | TestCharsOld[i] == '8' | TestCharsOld[i] == '9'))
                {
                    // For positive values, index 2 is the first character after "$ ". A leading
                    // '0' there is dropped unless a point follows it, so "$ 05" becomes "5" while
                    // "$ 0.5" keeps its "0.". A point there goes through the point branch below.
                    if (!Negative & TestCharsOld.Length > 3 & i == 2 & TestCharsOld[i] != '.')
                    {
                        if (TestCharsOld[2] == '0' & !(TestCharsOld[3] == '.'))
                        {
                        }
                        else
                        {
                            NewValue += TestCharsOld[i];
                        }
                    }
                    else if (Negative & TestCharsOld.Length > 4 & i == 3 & TestCharsOld[i] != '.')
                    {
                        // In a negative text index 3 is the first character after "$ (". A '0'
                        // there is dropped unless a point or ')' follows it, so "$ (05)" gives "5"
                        // while "$ (0)" keeps "0" and "$ (0.5)" keeps "0.5".
                        if (TestCharsOld[3] == '0')
                        {
                            if (TestCharsOld[4] != '.' & TestCharsOld[4] != ')')
                            {
                            }
                            else
                            {
                                NewValue += TestCharsOld[i];
                            }
                        }
                        else
                        {
                            NewValue += TestCharsOld[i];
                        }
                    }
                    else if (TestCharsOld[i] != '.')
                    {
                        // Digits after the point raise Count, and only the first two are appended,
                        // so "$ 1.239" keeps "1.23".
                        if (PeriodCount > 0)
                        {
                            Count += 1;

                            if (Count < 3)
                                NewValue += TestCharsOld[i];
                        }
                        else
                        {
                            NewValue += TestCharsOld[i];
                        }
                    }
                    else
                    {
                        // A second point is dropped, so "$ 1.2.3" reads as "1.23".
                        if (PeriodCount == 0)
                        {
                            PeriodCount += 1;

                            NewValue += TestCharsOld[i];
                        }
                    }
                }
            }

            return NewValue;
        }

        /// <summary>
        /// Shared caret counter for a '-' typed into a money box. A money TextChanged pass that
        /// sees '-' sets it to 1. Each later check, made after the text is written, advances it
        /// from 1 to 2 and then from 2 back to 0, and the check that returns it to 0 moves the
        /// caret to just before the last character, the closing ')'.
        /// </summary>
        private static int Minus = 0;

        /// <summary>
        /// Money filter for values up to 999999 with no negative form. It adds the "$ " prefix and
        /// cleans the text, then writes back "$ " plus the cleaned number, or the cleaned saved
        /// text when the change breaks a rule. Text that is empty or exactly "$ ." is left alone.
        /// </summary>
        private static void MoneyTextBox_Max999999_TextChangedOld(object sender, EventArgs e)
        {
            var ThisTextBox = (TextBox)sender;
            string NewValue = ThisTextBox.Text;
            int SizeLimit = 999999;
            int NewStart = ThisTextBox.SelectionStart;

            string FormattedResult = "0";
            char[] Chars = NewValue.ToCharArray();

            if (Chars.Length > 1)
            {
                // Uses &, so the prefix is added only when neither of the first two characters
                // matches: "12" becomes "$ 12", but "$5" keeps its text and is rejected further
                // down when it comes from a key press.
                if (Chars[0] != '$' & Chars[1] != ' ')
                {
                    NewValue = "$ " + NewValue;
                }
            }

            if (NewValue != "" & NewValue != "$ .")
            {
                char[] TestChars = NewValue.ToCharArray();

                // Any tab, any '\r', or a cleaned value above 999999 or longer than nine
                // characters rejects the change and shows the cleaned saved text again.
                if (CheckTab(NewValue) | CheckReturn(NewValue) | DoubleValueGreaterThanSizeLimit(CleanMoneyDoubleValue(NewValue), SizeLimit, 9))
                {
                    FormattedResult = CleanMoneyDoubleValue(KeyPressReturnString);
                }
                else if (KeyPressChar != 0)
                {
                    // A one-character text is a first keystroke into an empty box; 10 is past the
                    // end of the rewritten text, such as "$ 5", so the caret is asked to go after
                    // its last character.
                    if (TestChars.Length == 1)
                    {
                        FormattedResult = CleanMoneyDoubleValue(NewValue);

                        NewStart = 10;
                    }
                    else if (TestChars[0] != '$' | TestChars[1] != ' ')
                    {
                        FormattedResult = CleanMoneyDoubleValue(KeyPressReturnString);
                    }
                    else if (TestChars.Length == 3)
                        FormattedResult = CleanMoneyDoubleValue(NewValue);
                    else
                        FormattedResult = CleanMoneyDoubleValue(NewValue);
                }
                else
                {
                    FormattedResult = CleanMoneyDoubleValue(NewValue);
                }

                // A text whose last character is on a line after the first, as when a line break
                // was typed, is rejected whatever the branches above chose.
                if (ThisTextBox.GetLineFromCharIndex(ThisTextBox.Text.Length - 1) > 0)
                {
                    FormattedResult = CleanMoneyDoubleValue(KeyPressReturnString);
                }

                // The prefix is rebuilt on every write, so the box holds "$ " followed by digits
                // and at most one point.
                ThisTextBox.Text = "$ " + FormattedResult;

                // Puts the caret back at the index read before Text was reassigned, or at 10 for a
                // first keystroke.
                ThisTextBox.SelectionStart = NewStart;
            }
        }

        /// <summary>
        /// Same steps as the 999999 version, with a limit of 99999 and eight characters, so
        /// "99999.00" is the longest value accepted.
        /// </summary>
        private static void MoneyTextBox_Max99999_TextChangedOld(object sender, EventArgs e)
        {
            var ThisTextBox = (TextBox)sender;
            string NewValue = ThisTextBox.Text;
            int SizeLimit = 99999;
            int NewStart = ThisTextBox.SelectionStart;

            string FormattedResult = "0";
            char[] Chars = NewValue.ToCharArray();

            if (Chars.Length > 1)
            {
                if (Chars[0] != '$' & Chars[1] != ' ')
                {
                    NewValue = "$ " + NewValue;
                }
            }

            if (NewValue != "" & NewValue != "$ .")
            {
                char[] TestChars = NewValue.ToCharArray();

                if (CheckTab(NewValue) | CheckReturn(NewValue) | DoubleValueGreaterThanSizeLimit(CleanMoneyDoubleValue(NewValue), SizeLimit, 8))
                {
                    FormattedResult = CleanMoneyDoubleValue(KeyPressReturnString);
                }
                else if (KeyPressChar != 0)
                {
                    if (TestChars.Length == 1)
                    {
                        FormattedResult = CleanMoneyDoubleValue(NewValue);

                        NewStart = 10;
                    }
                    else if (TestChars[0] != '$' | TestChars[1] != ' ')
                    {
                        FormattedResult = CleanMoneyDoubleValue(KeyPressReturnString);
                    }
                    else if (TestChars.Length == 3)
                        FormattedResult = CleanMoneyDoubleValue(NewValue);
                    else
                        FormattedResult = CleanMoneyDoubleValue(NewValue);
                }
                else
                {
                    FormattedResult = CleanMoneyDoubleValue(NewValue);
                }

                if (ThisTextBox.GetLineFromCharIndex(ThisTextBox.Text.Length - 1) > 0)
                {
                    FormattedResult = CleanMoneyDoubleValue(KeyPressReturnString);
                }

                ThisTextBox.Text = "$ " + FormattedResult;

                ThisTextBox.SelectionStart = NewStart;
            }
        }

        /// <summary>
        /// Turns text into a two-decimal number string: keeps digits and the first point, cuts
        /// decimals past two, and pads, so "$ 12.5" gives "12.50" and "$ 7" gives "7.00". Index 2,
        /// the first character after "$ ", is dropped only when it and the next character are both
        /// '0'.
        /// </summary>
        private static string MoneyTextBox_ConvertToMoneyOld(string value)
        {
            var CharArray = value.ToCharArray();
            string NewValue = "";
            int PeriodCount = 0;
            int Count = 0;


            if (CharArray.Length > 0)
            {
                for (int i = 0; i < CharArray.Length; i += 1)
                {
                    if ((CharArray[i] == '.' | CharArray[i] == '0' | CharArray[i] == '1' | CharArray[i] == '2' | CharArray[i] == '3' | CharArray[i] == '4' | CharArray[i] == '5' | CharArray[i] == '6' | CharArray[i] == '7' | CharArray[i] == '8' | CharArray[i] == '9'))
                    {
                        if (CharArray.Length > 3 & i == 2)
                        {
                            if (CharArray[2] == '0' & CharArray[3] == '0')
                            {
                            }
                            else
                            {
                                NewValue += CharArray[i];
                            }
                        }
                        else if (CharArray[i] != '.')
                        {
                            if (PeriodCount > 0)
                            {
                                Count += 1;

                                if (Count < 3)
                                    NewValue += CharArray[i];
                            }
                            else
                            {
                                NewValue += CharArray[i];
                            }
                        }
                        else
                        {
                            if (PeriodCount == 0)
                            {
                                PeriodCount += 1;

                                NewValue += CharArray[i];
                            }
                        }
                    }
                }
            }

            // Padding: a point with no decimals gets "00", no point gets ".00", one decimal gets
            // "0", and two decimals stay as they are.
            if (PeriodCount > 0 & Count == 0)
                NewValue += "00";

            if (PeriodCount == 0)
                NewValue += ".00";

            if (Count == 1)
                NewValue += "0";

            return NewValue;
        }

        /// <summary>
        /// Money filter for values up to 999999 that also handles negatives, shown in brackets as
        /// "$ (12.50)". Typing '-' anywhere, or leaving a '(' where the bracketed form puts it,
        /// makes the result bracketed; otherwise it follows the same clean-or-restore steps as the
        /// older filter. For example, typing '-' after "$ 5" gives "$ 5-", which is cleaned to "5"
        /// and written back as "$ (5)".
        /// </summary>
        public static void MoneyTextBox_Max999999_TextChanged(object sender, EventArgs e)
        {
            var ThisTextBox = (TextBox)sender;
            string NewValue = ThisTextBox.Text;
            int SizeLimit = 999999;
            int NewStart = ThisTextBox.SelectionStart;
            string FormattedResult = "0";
            char[] Chars = NewValue.ToCharArray();

            bool BracketNeeded = false;

            // Any '-' asks for brackets and starts the Minus caret steps; the cleaner drops the
            // '-' itself.
            for (int i = 0; i != Chars.Length; i += 1)
            {
                if (Chars[i] == '-')
                {
                    BracketNeeded = true;
                    Minus = 1;
                }
            }

            if (Chars.Length > 1)
            {
                if (Chars[0] != '$' & Chars[1] != ' ')
                {
                    NewValue = "$ " + NewValue;
                }
            }

            // These checks read the text as typed, before any prefix is added: '(' at index 2 is
            // the bracket right after "$ ", and '(' at index 3 or 4 in a text over five characters
            // is that bracket pushed right by typed characters, as in "$ 1(5)".
            if (Chars.Length > 2)
            {
                if (Chars[2] == '(')
                {
                    BracketNeeded = true;
                }
            }

            if (Chars.Length > 5)
            {
                if (Chars[3] == '(' | Chars[4] == '(')
                {
                    BracketNeeded = true;
                }
            }

            if (NewValue != "" & NewValue != "$ .")
            {
                char[] TestChars = NewValue.ToCharArray();

                // On rejection the cleaned saved text is shown again, and its own '(' at index 2
                // keeps the brackets, so a rejected keystroke in a negative value leaves it
                // negative.
                if (CheckTab(NewValue) | CheckReturn(NewValue) | DoubleValueGreaterThanSizeLimit(CleanMoneyDoubleValue(NewValue), SizeLimit, 9))
                {
                    Chars = KeyPressReturnString.ToCharArray();

                    if (Chars.Length > 2)
                    {
                        if (Chars[2] == '(')
                        {
                            BracketNeeded = true;
                        }
                    }

                    FormattedResult = CleanMoneyDoubleValue(KeyPressReturnString);
                }
                else if (KeyPressChar != 0)
                {
                    // A first keystroke into an empty box, handled as in the older filter, with
                    // the caret asked to go past the end.
                    if (TestChars.Length == 1)
                    {
                        FormattedResult = CleanMoneyDoubleValue(NewValue);

                        NewStart = 10;
                    }
                    else if (TestChars[0] != '$' | TestChars[1] != ' ')
                    {
                        FormattedResult = CleanMoneyDoubleValue(KeyPressReturnString);
                    }
                    else
                        FormattedResult = CleanMoneyDoubleValue(NewValue);
                }
                else
                {
                    FormattedResult = CleanMoneyDoubleValue(NewValue);
                }

                // Compares the line of the last character with that of the first, so a line break
                // typed anywhere brings back the saved text.
                if (ThisTextBox.GetLineFromCharIndex(ThisTextBox.Text.Length - 1) > ThisTextBox.GetLineFromCharIndex(0))
                {
                    FormattedResult = CleanMoneyDoubleValue(KeyPressReturnString);
                }

                // The cleaned digits never contain '(' or ')', so wrapping them here cannot double
                // the brackets.
                if (BracketNeeded)
                {
                    FormattedResult = "(" + FormattedResult + ")";
                }

                ThisTextBox.Text = "$ " + FormattedResult;

                // Minus steps, as set out at the field; when it returns to 0 the caret goes to
                // Text.Length - 1, which for "$ (5)" is index 4, between the 5 and the ')'.
                if (MyxEvents.Minus == 1)
                {
                    MyxEvents.Minus += 1;
                }
                else if (MyxEvents.Minus == 2)
                {
                    MyxEvents.Minus = 0;

                    NewStart = ThisTextBox.Text.Length - 1;
                }

                ThisTextBox.SelectionStart = NewStart;
            }
        }

        /// <summary>
        /// Same as the 999999 filter, with a limit of 99999 and eight characters; for example a
        /// typed "$ 100000" is rejected and the cleaned saved text comes back.
        /// </summary>
        public static void MoneyTextBox_Max99999_TextChanged(object sender, EventArgs e)
        {
            var ThisTextBox = (TextBox)sender;
            string NewValue = ThisTextBox.Text;
            int SizeLimit = 99999;
            int NewStart = ThisTextBox.SelectionStart;

            string FormattedResult = "0";
            char[] Chars = NewValue.ToCharArray();

            bool BracketNeeded = false;

            for (int i = 0; i != Chars.Length; i += 1)
            {
                if (Chars[i] == '-')
                {
                    BracketNeeded = true;
                    Minus = 1;
                }
            }

            if (Chars.Length > 1)
            {
                if (Chars[0] != '$' & Chars[1] != ' ')
                {
                    NewValue = "$ " + NewValue;
                }
            }

            if (Chars.Length > 2)
            {
                if (Chars[2] == '(')
                {
                    BracketNeeded = true;
                }
            }

            if (Chars.Length > 5)
            {
                if (Chars[3] == '(' | Chars[4] == '(')
                {
                    BracketNeeded = true;
                }
            }

            if (NewValue != "" & NewValue != "$ .")
            {
                char[] TestChars = NewValue.ToCharArray();

                if (CheckTab(NewValue) | CheckReturn(NewValue) | DoubleValueGreaterThanSizeLimit(CleanMoneyDoubleValue(NewValue), SizeLimit, 8))
                {
                    Chars = KeyPressReturnString.ToCharArray();

                    if (Chars.Length > 2)
                    {
                        if (Chars[2] == '(')
                        {
                            BracketNeeded = true;
                        }
                    }

                    FormattedResult = CleanMoneyDoubleValue(KeyPressReturnString);
                }
                else if (KeyPressChar != 0)
                {
                    if (TestChars.Length == 1)
                    {
                        FormattedResult = CleanMoneyDoubleValue(NewValue);

                        NewStart = 10;
                    }
                    else if (TestChars[0] != '$' | TestChars[1] != ' ')
                    {
                        FormattedResult = CleanMoneyDoubleValue(KeyPressReturnString);
                    }
                    else
                        FormattedResult = CleanMoneyDoubleValue(NewValue);
                }
                else
                {
                    FormattedResult = CleanMoneyDoubleValue(NewValue);
                }

                if (ThisTextBox.GetLineFromCharIndex(ThisTextBox.Text.Length - 1) > ThisTextBox.GetLineFromCharIndex(0))
                {
                    FormattedResult = CleanMoneyDoubleValue(KeyPressReturnString);
                }

                if (BracketNeeded)
                {
                    FormattedResult = "(" + FormattedResult + ")";
                }

                ThisTextBox.Text = "$ " + FormattedResult;

                if (MyxEvents.Minus == 1)
                {
                    MyxEvents.Minus += 1;
                }
                else if (MyxEvents.Minus == 2)
                {
                    MyxEvents.Minus = 0;

                    NewStart = ThisTextBox.Text.Length - 1;
                }

                ThisTextBox.SelectionStart = NewStart;
            }
        }

        /// <summary>
        /// Finishes a money box when it loses focus. Empty and zero-like texts become "$ 0.00", a
        /// point right after "$ " or "$ (" gets a '0' before it, and the value is padded to two
        /// decimals, inside the brackets for negatives. It reads index 2 directly, so it relies on
        /// the text being "$ " plus at least one character, as the money filters produce.
        /// </summary>
        public static void MoneyTextBox_LostFocus_0(object sender, EventArgs e)
        {
            // Clearing the shared key code means the TextChanged passes set off by the rewrites
            // below take the plain cleaning branch.
            KeyPressChar = 0;
            var ThisTextBox = (TextBox)sender;

            if (ThisTextBox.Text == "" | ThisTextBox.Text == "$ " | ThisTextBox.Text == "$ ." | ThisTextBox.Text == "$ 0" | ThisTextBox.Text == "$ 0." | ThisTextBox.Text == "$ .0" | ThisTextBox.Text == "$ .00" | ThisTextBox.Text == "$ 0.0" | ThisTextBox.Text == "$ 0.00" | ThisTextBox.Text == "$ ()" | ThisTextBox.Text == "$ (0)" | ThisTextBox.Text == "$ (.)" | ThisTextBox.Text == "$ (0.)" | ThisTextBox.Text == "$ (.0)" | ThisTextBox.Text == "$ (0.0)" | ThisTextBox.Text == "$ (.00)" | ThisTextBox.Text == "$ (0.00)")
                ThisTextBox.Text = "$ 0.00";

            var TextBoxChars = ThisTextBox.Text.ToCharArray();

            // '(' at index 2 marks the bracketed negative form; anything else takes the positive
            // path.
            if (TextBoxChars[2] != '(')
            {
                // A point right after "$ " gets a '0' in front, so "$ .5" becomes "$ 0.5", and the
                // array is read again for the checks below.
                if (TextBoxChars[2] == '.')
                {
                    string NewString = "";

                    NewString += TextBoxChars[0];
                    NewString += TextBoxChars[1];
                    NewString += "0";

                    int i = 2;

                    while (i != TextBoxChars.Length)
                    {
                        NewString += TextBoxChars[i];

                        i += 1;
                    }

                    ThisTextBox.Text = NewString;
                    TextBoxChars = ThisTextBox.Text.ToCharArray();
                }

                // Pads by where the point sits from the end: "$ 0.5" gets "0", "$ 5." gets "00",
                // "$ 5.25" is left as it is, and "$ 5" with no point gets ".00".
                if (TextBoxChars[ThisTextBox.Text.Length - 2] == '.')
                {
                    ThisTextBox.Text += "0";
                }
                else if (TextBoxChars[ThisTextBox.Text.Length - 1] == '.')
                {
                    ThisTextBox.Text += "00";
                }
                else if (TextBoxChars[ThisTextBox.Text.Length - 3] == '.')
                {
                }
                else
                {
                    ThisTextBox.Text += ".00";
                }

            }
            else
            {
                int i = 0;

                // In the negative form a point right after "$ (" gets a '0', so "$ (.5)" becomes
                // "$ (0.5)".
                if (TextBoxChars[3] == '.')
                {
                    string NewString = "";

                    NewString += TextBoxChars[0];
                    NewString += TextBoxChars[1];
                    NewString += TextBoxChars[2];
                    NewString += "0";

                    i = 3;

                    while (i != TextBoxChars.Length)
                    {
                        NewString += TextBoxChars[i];

                        i += 1;
                    }

                    ThisTextBox.Text = NewString;
                    TextBoxChars = ThisTextBox.Text.ToCharArray();
                }

                // Copies all but the last character, dropping the closing ')' so the padding can
                // go before a new one.
                i = 0;

                string NewString2 = "";

                while (i != TextBoxChars.Length - 1)
                {
                    NewString2 += TextBoxChars[i];

                    i += 1;
                }

                // For example, "$ (1.5)" gets "0)" appended onto "$ (1.5", giving "$ (1.50)".
                if (TextBoxChars[ThisTextBox.Text.Length - 2] == '.')
                {
                    // A point just before ')', as in "$ (5.)", gets "00)", giving "$ (5.00)".
                    NewString2 += "00)";

                    ThisTextBox.Text = NewString2;
                }
                else if (TextBoxChars[ThisTextBox.Text.Length - 3] == '.')
                {
                    NewString2 += "0)";

                    ThisTextBox.Text = NewString2;
                }
                else if (TextBoxChars[ThisTextBox.Text.Length - 4] == '.')
                {
                }
                else
                {
                    // With no point among the last four characters there are no decimals: "$ (5)"
                    // becomes "$ (5.00)", while "$ (1.25)" was already left unchanged.
                    NewString2 += ".00)";

                    ThisTextBox.Text = NewString2;
                }
            }
        }

        /// <summary>
        /// Same finishing steps as MoneyTextBox_LostFocus_0, except that a result of "$ 0.00" is
        /// cleared. An empty or zero box, including bracketed zeros such as "$ (0)" that first map
        /// to "$ 0.00", is therefore left empty.
        /// </summary>
        public static void MoneyTextBox_LostFocus_Empty(object sender, EventArgs e)
        {
            KeyPressChar = 0;
            var ThisTextBox = (TextBox)sender;

            if (ThisTextBox.Text == "" | ThisTextBox.Text == "$ " | ThisTextBox.Text == "$ ." | ThisTextBox.Text == "$ 0" | ThisTextBox.Text == "$ 0." | ThisTextBox.Text == "$ .0" | ThisTextBox.Text == "$ .00" | ThisTextBox.Text == "$ 0.0" | ThisTextBox.Text == "$ 0.00" | ThisTextBox.Text == "$ ()" | ThisTextBox.Text == "$ (0)" | ThisTextBox.Text == "$ (.)" | ThisTextBox.Text == "$ (0.)" | ThisTextBox.Text == "$ (.0)" | ThisTextBox.Text == "$ (0.0)" | ThisTextBox.Text == "$ (.00)" | ThisTextBox.Text == "$ (0.00)")
                ThisTextBox.Text = "$ 0.00";

            var TextBoxChars = ThisTextBox.Text.ToCharArray();

            if (TextBoxChars[2] != '(')
            {
                if (TextBoxChars[2] == '.')
                {
                    string NewString = "";

                    NewString += TextBoxChars[0];
                    NewString += TextBoxChars[1];
                    NewString += "0";

                    int i = 2;

                    while (i != TextBoxChars.Length)
                    {
                        NewString += TextBoxChars[i];

                        i += 1;
                    }

                    ThisTextBox.Text = NewString;
                    TextBoxChars = ThisTextBox.Text.ToCharArray();
                }

                if (TextBoxChars[ThisTextBox.Text.Length - 2] == '.')
                {
                    ThisTextBox.Text += "0";
                }
                else if (TextBoxChars[ThisTextBox.Text.Length - 1] == '.')
                {
                    ThisTextBox.Text += "00";
                }
                else if (TextBoxChars[ThisTextBox.Text.Length - 3] == '.')
                {
                }
                else
                {
                    ThisTextBox.Text += ".00";
                }

            }
            else
            {
                int i = 0;

                if (TextBoxChars[3] == '.')
                {
                    string NewString = "";

                    NewString += TextBoxChars[0];
                    NewString += TextBoxChars[1];
                    NewString += TextBoxChars[2];
                    NewString += "0";

                    i = 3;

                    while (i != TextBoxChars.Length)
                    {
                        NewString += TextBoxChars[i];

                        i += 1;
                    }

                    ThisTextBox.Text = NewString;
                    TextBoxChars = ThisTextBox.Text.ToCharArray();
                }

                i = 0;

                string NewString2 = "";

                while (i != TextBoxChars.Length - 1)
                {
                    NewString2 += TextBoxChars[i];

                    i += 1;
                }

                if (TextBoxChars[ThisTextBox.Text.Length - 2] == '.')
                {
                    NewString2 += "00)";

                    ThisTextBox.Text = NewString2;
                }
                else if (TextBoxChars[ThisTextBox.Text.Length - 3] == '.')
                {
                    NewString2 += "0)";

                    ThisTextBox.Text = NewString2;
                }
                else if (TextBoxChars[ThisTextBox.Text.Length - 4] == '.')
                {
                }
                else
                {
                    NewString2 += ".00)";

                    ThisTextBox.Text = NewString2;
                }
            }

            // Only the exact positive zero text is cleared; "$ 0.50" and "$ (0.50)" stay.
            if (ThisTextBox.Text == "$ 0.00")
                ThisTextBox.Text = "";
        }

        /// <summary>
        /// Reads finished money text back into a number. A '(' at index 2 makes it negative, the
        /// digits and the first point are kept, decimals past two are cut, and the result is parsed
        /// with the invariant culture. For example "$ (1,234.5)" gives -1234.5 and "$ 7" gives 7.
        /// </summary>
        public static double MoneyTextBox_ConvertToDouble(string value)
        {
            var CharArray = value.ToCharArray();
            string NewValue = "";
            bool NegativeFound = false;

            // Only index 2 is checked, so the sign comes from the "$ (" form alone; a bracket
            // anywhere else is dropped with the other non-digits.
            if (CharArray.Length > 2)
            {
                if (CharArray[2] == '(')
                    NegativeFound = true;
            }

            int PeriodCount = 0;
            int Count = 0;

            if (CharArray.Length > 0)
            {
                for (int i = 0; i < CharArray.Length; i += 1)
                {
                    if ((CharArray[i] == '.' | CharArray[i] == '0' | CharArray[i] == '1' | CharArray[i] == '2' | CharArray[i] == '3' | CharArray[i] == '4' | CharArray[i] == '5' | CharArray[i] == '6' | CharArray[i] == '7' | CharArray[i] == '8' | CharArray[i] == '9'))
                    {
                        if (CharArray[i] != '.')
                        {
                            if (PeriodCount > 0)
                            {
                                Count += 1;

                                if (Count < 3)
                                    NewValue += CharArray[i];
                            }
                            else
                            {
                                NewValue += CharArray[i];
                            }
                        }
                        else
                        {
                            if (PeriodCount == 0)
                            {
                                PeriodCount += 1;

                                NewValue += CharArray[i];
                            }
                        }
                    }
                }
            }

            // With no digits at all the string becomes ".00", which parses as 0; otherwise the
            // padding only shapes the text, since "7.00" and "7" give the same double.
            if (PeriodCount > 0 & Count == 0)
                NewValue += "00";

            if (PeriodCount == 0)
                NewValue += ".00";

            if (Count == 1)
                NewValue += "0";

            if (NegativeFound)
                NewValue = "-" + NewValue;

            // The invariant culture makes '.' the point whatever the user's regional settings.
            double Result = System.Convert.ToDouble(NewValue, System.Globalization.CultureInfo.InvariantCulture);

            return Result;
        }

        /// <summary>
        /// Formats a double as a plain two-decimal string with a leading '-' when negative. For
        /// example, -3.5 becomes "-3.50". Digits past the second decimal are cut, not rounded.
        /// The value is written with up to ten decimals and no exponent, with a '.' point, and
        /// any character other than a digit or '.' is dropped.
        /// </summary>
        public static string MoneyTextBox_ConvertToMoney(double value)
        {
            // Rounding happens only here, at the tenth decimal; the loop below then cuts to two,
            // so 2.999 becomes "2.99", not "3.00".
            var CharArrayString = value.ToString("0.##########", System.Globalization.CultureInfo.InvariantCulture);
            var CharArrayOldSize = CharArrayString.ToCharArray();
            char[] CharArray;
            string NewValue = "";
            bool NegativeFound = false;

            // The '-' is found here and cut off below, so that only digits and the point go
            // through the truncating loop; it is put back at the end.
            for (int i = 0; i != CharArrayOldSize.Length; i += 1)
            {
                if (CharArrayOldSize[i] == '-')
                {
                    NegativeFound = true;
                }
            }

            if (NegativeFound)
            {
                int j = 0;
                CharArray = new char[CharArrayOldSize.Length - 1];

                // Shifts each character one place left, which drops the '-' that the format puts
                // at index 0: "-3.5" becomes "3.5".
                while (j != CharArrayOldSize.Length - 1)
                {
                    CharArray[j] = CharArrayOldSize[j + 1];

                    j += 1;
                }

                CharArrayOldSize = new char[CharArray.Length];
                CharArrayOldSize = CharArray;
            }

            int PeriodCount = 0;
            int Count = 0;

            // For a value of 0 the formatted text is "0", which the padding turns into "0.00".
            if (CharArrayOldSize.Length > 0)
            {
                for (int i = 0; i < CharArrayOldSize.Length; i += 1)
                {
                    if ((CharArrayOldSize[i] == '.' | CharArrayOldSize[i] == '0' | CharArrayOldSize[i] == '1' | CharArrayOldSize[i] == '2' | CharArrayOldSize[i] == '3' | CharArrayOldSize[i] == '4' | CharArrayOldSize[i] == '5' | CharArrayOldSize[i] == '6' | CharArrayOldSize[i] == '7' | CharArrayOldSize[i] == '8' | CharArrayOldSize[i] == '9'))
                    {
                        if (CharArrayOldSize[i] != '.')
                        {
                            if (PeriodCount > 0)
                            {
                                Count += 1;

                                if (Count < 3)
                                    NewValue += CharArrayOldSize[i];
                            }
                            else
                            {
                                NewValue += CharArrayOldSize[i];
                            }
                        }
                        else
                        {
                            if (PeriodCount == 0)
                            {
                                PeriodCount += 1;

                                NewValue += CharArrayOldSize[i];
                            }
                        }
                    }
                }
            }

            // Padding: 12 formats as "12" and gets ".00", 0.1 formats as "0.1" and gets one "0",
            // and a point with no digits after it would get "00".
            if (PeriodCount > 0 & Count == 0)
                NewValue += "00";

            if (PeriodCount == 0)
                NewValue += ".00";

            if (Count == 1)
                NewValue += "0";

            if (NegativeFound)
                NewValue = "-" + NewValue;

            return NewValue;
        }
        #endregion


        #region "Filter Percentage"
        /// <summary>
        /// Only saves the text and the key code; unlike the money KeyPress it leaves the box's
        /// Multiline and Accepts settings unchanged.
        /// </summary>
        public static void PercentTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            var ThisTextBox = (TextBox)sender;

            KeyPressReturnString = ThisTextBox.Text;

            KeyPressChar = e.KeyChar;
        }
        /// <summary>
        /// Reduces percent text to a bare number: drops " %" and other non-digits, keeps the first
        /// point and at most two decimals. When the text is longer than three characters, index 0
        /// is handled on its own: a leading '0' not followed by a point is dropped, so "05 %" gives
        /// "5", and a leading point is counted as the first point, so ".5 %" gives ".5".
        /// </summary>
        private static string CleanPercentDoubleValue(string value, TextBox ThisBox)
        {
            char[] TestCharsOld = value.ToCharArray();

            string NewValue = "";
            int PeriodCount = 0;
            int Count = 0;

            if (TestCharsOld.Length > 0)
            {
                for (int i = 0; i < TestCharsOld.Length; i += 1)
                {
                    if ((TestCharsOld[i] == '.' | TestCharsOld[i] == '0' | TestCharsOld[i] == '1' | TestCharsOld[i] == '2' | TestCharsOld[i] == '3' | TestCharsOld[i] == '4' | TestCharsOld[i] == '5' | TestCharsOld[i] == '6' | TestCharsOld[i] == '7' | TestCharsOld[i] == '8' | TestCharsOld[i] == '9'))
                    {
                        if (TestCharsOld.Length > 3 & i == 0)
                        {
                            if (TestCharsOld[0] == '0' & !(TestCharsOld[1] == '.'))
                            {
                            }
                            else
                            {
                                if (TestCharsOld[0] == '.')
                                {
                                    PeriodCount += 1;

                                    NewValue += TestCharsOld[i];
                                }
                                else
                                {
                                    NewValue += TestCharsOld[i];
                                }
                            }
                        }
                        else if (TestCharsOld[i] != '.')
                        {
                            // Only the first two digits after the point are kept: "12.345 %" gives
                            // "12.34".
                            if (PeriodCount > 0)
                            {
                                Count += 1;

                                if (Count < 3)
                                {
                                    NewValue += TestCharsOld[i];
                                }
                            }
                            else
                            {
                                NewValue += TestCharsOld[i];
                            }
                        }
                        else
                        {
                            if (PeriodCount == 0)
                            {
                                PeriodCount += 1;

                                NewValue += TestCharsOld[i];
                            }
                        }
                    }
                }
            }

            return NewValue;
        }

        /// <summary>
        /// Percent filter for values up to 100. It adds " %" when missing, restores the cleaned
        /// saved text on a tab, a return, a value above 100, a cleaned text over eight characters
        /// or a line break, and writes the cleaned number followed by " %". For example typing '1'
        /// into an empty box gives "1 %", typing "00" before the suffix then gives "100 %", and one
        /// more '0' is rejected.
        /// </summary>
        public static void PercentTextBox_Max100_TextChanged(object sender, EventArgs e)
        {
            var ThisTextBox = (TextBox)sender;
            string NewValue = ThisTextBox.Text;
            int SizeLimit = 100;

            string FormattedResult = "0";
            char[] Chars = NewValue.ToCharArray();

            if (Chars.Length > 1)
            {
                // Uses &, so " %" is added only when neither of the last two characters matches:
                // "12" becomes "12 %", while "12%" with the space deleted keeps its text and, when
                // typed, is rejected below.
                if (Chars[Chars.Length - 2] != ' ' & Chars[Chars.Length - 1] != '%')
                {
                    NewValue += " %";
                }
            }

            // Text that is empty or exactly ". %" is left as it is.
            if (NewValue != "" & NewValue != ". %")
            {
                char[] TestChars = NewValue.ToCharArray();

                if (CheckTab(NewValue) | CheckReturn(NewValue) | DoubleValueGreaterThanSizeLimit(CleanPercentDoubleValue(NewValue, ThisTextBox), SizeLimit, 8))
                {
                    FormattedResult = CleanPercentDoubleValue(KeyPressReturnString, ThisTextBox);
                }
                else if (KeyPressChar != 0)
                {
                    if (TestChars.Length == 1)
                    {
                        FormattedResult = CleanPercentDoubleValue(NewValue, ThisTextBox);
                    }
                    else if (TestChars[NewValue.Length - 2] != ' ' | TestChars[NewValue.Length - 1] != '%')
                    {
                        FormattedResult = CleanPercentDoubleValue(KeyPressReturnString, ThisTextBox);
                    }
                    else
                        FormattedResult = CleanPercentDoubleValue(NewValue, ThisTextBox);
                }
                else
                {
                    FormattedResult = CleanPercentDoubleValue(NewValue, ThisTextBox);
                }

                if (ThisTextBox.GetLineFromCharIndex(ThisTextBox.Text.Length - 1) > ThisTextBox.GetLineFromCharIndex(0))
                {
                    FormattedResult = CleanPercentDoubleValue(KeyPressReturnString, ThisTextBox);
                }

                ThisTextBox.Text = FormattedResult + " %";
            }

            // The caret goes just before " %" whenever the text is longer than two characters,
            // even when the block above was skipped, so typed digits land in front of the suffix.
            if (ThisTextBox.Text.Length > 2)
                ThisTextBox.SelectionStart = ThisTextBox.Text.Length - 2;
        }

        /// <summary>
        /// Finishes a percent box when it loses focus: zero-like texts become "0.00", a leading
        /// point gets a '0', and the value is padded to two decimals. In the cases padded here the
        /// " %" is dropped: "5. %" becomes "5.00", "5.5 %" becomes "5.50" and "5 %" becomes "5.00",
        /// while a value with two decimals such as "5.55 %" is left as it is. It reads the third
        /// character from the end, so it relies on the filter's form of at least one character plus
        /// " %".
        /// </summary>
        public static void PercentTextBox_LostFocus_0(object sender, EventArgs e)
        {
            KeyPressChar = 0;
            var ThisTextBox = (TextBox)sender;

            if (ThisTextBox.Text == "" | ThisTextBox.Text == " %" | ThisTextBox.Text == ". %" | ThisTextBox.Text == "0 %" | ThisTextBox.Text == "0. %" | ThisTextBox.Text == ".0 %" | ThisTextBox.Text == "0.0 %" | ThisTextBox.Text == ".00 %")
                ThisTextBox.Text = "0.00";

            var TextBoxChars = ThisTextBox.Text.ToCharArray();

            // A leading point gets a '0': ".5 %" becomes "0.5 %", which the step below pads to
            // "0.50".
            if (TextBoxChars[0] == '.')
                ThisTextBox.Text = "0" + ThisTextBox.Text;

            int i = 0;

            TextBoxChars = ThisTextBox.Text.ToCharArray();

            // A point third from the end is the form "N. %": the characters before the point plus
            // ".00" replace the text.
            if (TextBoxChars[ThisTextBox.Text.Length - 3] == '.')
            {
                string NewString = "";

                i = 0;

                while (TextBoxChars[i] != '.')
                {
                    NewString += TextBoxChars[i];

                    i += 1;
                }

                ThisTextBox.Text = NewString + ".00";
            }
            else if (TextBoxChars.Length > 4)
            {
                // A point fourth from the end is the form "N.D %": the characters through that one
                // decimal plus "0" replace the text.
                if (TextBoxChars[ThisTextBox.Text.Length - 4] == '.')
                {
                    string NewString = "";

                    i = 0;

                    while (TextBoxChars[i] != '.')
                    {
                        NewString += TextBoxChars[i];

                        i += 1;
                    }

                    NewString += TextBoxChars[i];
                    i += 1;
                    NewString += TextBoxChars[i];

                    ThisTextBox.Text = NewString + "0";
                }
            }

            TextBoxChars = ThisTextBox.Text.ToCharArray();
            i = 0;

            // Records the last space and whether any point remains; with no point the characters
            // before that space get ".00", as "5 %" becomes "5.00".
            int SpaceLoc = 0;

            bool PeriodFound = false;

            while (i != TextBoxChars.Length)
            {
                if (TextBoxChars[i] == ' ')
                    SpaceLoc = i;

                if (TextBoxChars[i] == '.')
                {
                    PeriodFound = true;
                }

                i += 1;
            }

            i = 0;

            if (!PeriodFound)
            {
                string NewString = "";

                while (i != SpaceLoc)
                {
                    NewString += TextBoxChars[i];

                    i += 1;
                }

                ThisTextBox.Text = NewString + ".00";
            }
        }

        /// <summary>
        /// Converts text to a two-decimal percent string. For example, "7.5" becomes "7.50", "5."
        /// becomes "5.00", and text with no point, such as "100 %", gets ".00".
        /// </summary>
        public static string PercentTextBox_ConvertToPercent(string value)
        {
            char[] TestCharsOld = value.ToCharArray();

            string NewValue = "";
            int PeriodCount = 0;
            int Count = 0;

            if (TestCharsOld.Length > 0)
            {
                for (int i = 0; i < TestCharsOld.Length; i += 1)
                {
                    if ((TestCharsOld[i] == '.' | TestCharsOld[i] == '0' | TestCharsOld[i] == '1' | TestCharsOld[i] == '2' | TestCharsOld[i] == '3' | TestCharsOld[i] == '4' | TestCharsOld[i] == '5' | TestCharsOld[i] == '6' | TestCharsOld[i] == '7' | TestCharsOld[i] == '8' | TestCharsOld[i] == '9'))
                    {
                        // Index 0 follows the same rule as in CleanPercentDoubleValue: a leading
                        // '0' not followed by a point is dropped when the text is over three
                        // characters, and a leading point counts as the first point.
                        if (TestCharsOld.Length > 3 & i == 0)
                        {
                            if (TestCharsOld[0] == '0' & !(TestCharsOld[1] == '.'))
                            {
                            }
                            else
                            {
                                if (TestCharsOld[0] == '.')
                                {
                                    PeriodCount += 1;

                                    NewValue += TestCharsOld[i];
                                }
                                else
                                {
                                    NewValue += TestCharsOld[i];
                                }
                            }
                        }
                        else if (TestCharsOld[i] != '.')
                        {
                            if (PeriodCount > 0)
                            {
                                Count += 1;

                                if (Count < 3)
                                {
                                    NewValue += TestCharsOld[i];
                                }
                            }
                            else
                            {
                                NewValue += TestCharsOld[i];
                            }
                        }
                        else
                        {
                            if (PeriodCount == 0)
                            {
                                PeriodCount += 1;

                                NewValue += TestCharsOld[i];
                            }
                        }
                    }
                }
            }

            // Pads to two decimals, as MoneyTextBox_ConvertToDouble does.
            if (PeriodCount > 0 & Count == 0)
                NewValue += "00";

            if (PeriodCount == 0)
                NewValue += ".00";

            if (Count == 1)
                NewValue += "0";

            return NewValue;
        }
        #endregion


        #region "Filter Simple"
        /// <summary>
        /// Saves the text and key code for the whole-number filter, as the other KeyPress handlers
        /// do.
        /// </summary>
        public static void SimpleTextBoxValue_KeyPress(object sender, KeyPressEventArgs e)
        {
            var ThisTextBox = (TextBox)sender;

            KeyPressReturnString = ThisTextBox.Text;

            KeyPressChar = e.KeyChar;
        }
        /// <summary>
        /// Keeps only the digits. With ClearZeros true it also drops zeros until the first nonzero
        /// digit, so "007" gives "7" and "000" gives ""; with false "007" stays "007".
        /// </summary>
        private static string CleanSimpleValue(string value, bool ClearZeros)
        {
            char[] TestCharsOld = value.ToCharArray();

            string NewValue = "";
            bool SpecialClearZeros = ClearZeros;

            int i = 0;

            if (TestCharsOld.Length > 0)
            {
                for (i = 0; i < TestCharsOld.Length; i += 1)
                {
                    if ((TestCharsOld[i] == '0' | TestCharsOld[i] == '1' | TestCharsOld[i] == '2' | TestCharsOld[i] == '3' | TestCharsOld[i] == '4' | TestCharsOld[i] == '5' | TestCharsOld[i] == '6' | TestCharsOld[i] == '7' | TestCharsOld[i] == '8' | TestCharsOld[i] == '9'))
                    {
                        if (TestCharsOld[i] == '0' & SpecialClearZeros)
                        {
                        }
                        else
                        {
                            // After the first kept digit the flag is off, so later zeros stay, as
                            // in "1007".
                            SpecialClearZeros = false;
                            NewValue += TestCharsOld[i];
                        }
                    }
                }
            }

            return NewValue;
        }

        /// <summary>
        /// Returns true when the value lies outside MinLimit..MaxLimit. Empty counts as in range so
        /// the box can be cleared. Digits too many for an int lie outside.
        /// </summary>
        private static bool ValueGreaterThanSizeLimit(string value, int MaxLimit, int MinLimit)
        {
            int Value;
            if (value != "")
            {
                if (!int.TryParse(value, out Value) || Value > MaxLimit | Value < MinLimit)
                {
                    return true;
                }
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// Keeps only the digits, so "1,024" gives "1024". ClearZeros starts false and nothing in
        /// this method sets it true, so leading zeros stay and "007" gives "007".
        /// </summary>
        public static string CleanIntValue(string value)
        {
            char[] TestCharsOld = value.ToCharArray();

            string NewValue = "";
            bool ClearZeros = false;

            int i = 0;

            if (TestCharsOld.Length > 0)
            {
                for (i = 0; i < TestCharsOld.Length; i += 1)
                {
                    if ((TestCharsOld[i] == '0' | TestCharsOld[i] == '1' | TestCharsOld[i] == '2' | TestCharsOld[i] == '3' | TestCharsOld[i] == '4' | TestCharsOld[i] == '5' | TestCharsOld[i] == '6' | TestCharsOld[i] == '7' | TestCharsOld[i] == '8' | TestCharsOld[i] == '9'))
                    {
                        if (TestCharsOld[i] == '0' & ClearZeros)
                        {
                        }
                        else
                        {
                            ClearZeros = false;
                            NewValue += TestCharsOld[i];
                        }
                    }
                }
            }

            return NewValue;
        }

        /// <summary>
        /// Whole-number filter for 1 to 28. It strips non-digits and shows the saved text's digits
        /// again when the new text holds a tab or return, falls outside 1..28, or breaks onto a
        /// second line. Typing '0' into an empty box is rejected, since 0 is below 1, and typing
        /// '9' after "2" is rejected as 29.
        /// </summary>
        public static void SimpleTextBoxValue_Min1_Max28_TextChanged(object sender, EventArgs e)
        {
            var ThisTextBox = (TextBox)sender;
            string NewValue = ThisTextBox.Text;
            int SizeLimitMin = 1;
            int SizeLimitMax = 28;
            int NewStart = ThisTextBox.SelectionStart;
            string FormattedResult = "0";

            if (NewValue != "")
            {
                char[] TestChars = NewValue.ToCharArray();

                if (CheckTab(NewValue) | CheckReturn(NewValue) | ValueGreaterThanSizeLimit(CleanSimpleValue(NewValue, false), SizeLimitMax, SizeLimitMin))
                {
                    FormattedResult = CleanSimpleValue(KeyPressReturnString, false);
                }
                else if (KeyPressChar != 0)
                {
                    // A single typed character keeps its digits as they are; longer typed text
                    // drops leading zeros, so "05", whose value 5 is in range, becomes "5".
                    if (TestChars.Length == 1)
                    {
                        FormattedResult = CleanSimpleValue(NewValue, false);
                    }
                    else
                        FormattedResult = CleanSimpleValue(NewValue, true);
                }
                else
                {
                    FormattedResult = CleanSimpleValue(NewValue, false);
                }

                if (ThisTextBox.GetLineFromCharIndex(ThisTextBox.Text.Length - 1) > ThisTextBox.GetLineFromCharIndex(0))
                {
                    FormattedResult = CleanSimpleValue(KeyPressReturnString, false);
                }

                ThisTextBox.Text = FormattedResult;

                // Puts the caret back at the index read before Text was reassigned.
                ThisTextBox.SelectionStart = NewStart;
            }
        }

        /// <summary>
        /// Empty text or "0" becomes "1"; any other text stays as it is.
        /// </summary>
        public static void SimpleTextBoxValue_LostFocus_1(object sender, EventArgs e)
        {
            KeyPressChar = 0;
            var ThisTextBox = (TextBox)sender;

            if (ThisTextBox.Text == "" | ThisTextBox.Text == "0")
                ThisTextBox.Text = "1";
        }




        /// <summary>
        /// Empty text or "0" becomes "9"; any other text stays as it is.
        /// </summary>
        public static void SimpleTextBoxValue_LostFocus_9(object sender, EventArgs e)
        {
            KeyPressChar = 0;
            var ThisTextBox = (TextBox)sender;

            if (ThisTextBox.Text == "" | ThisTextBox.Text == "0")
                ThisTextBox.Text = "9";
        }
        #endregion


        #region "Filter General Text"
        /// <summary>
        /// Saves the text and key code for the single-line text filter.
        /// </summary>
        public static void TextBox_Text_1Line_KeyPress(object sender, KeyPressEventArgs e)
        {
            var ThisTextBox = (TextBox)sender;

            KeyPressReturnString = ThisTextBox.Text;

            KeyPressChar = e.KeyChar;
        }

        /// <summary>
        /// Keeps free text to one line. Tabs and '\r' are removed and a '0' at index 0 is dropped.
        /// If any tab or '\r' was present, or the last character sits exactly one line below the
        /// first, the text from before the key press is put back instead. For example, typing "0"
        /// into an empty box leaves it empty.
        /// </summary>
        public static void TextBox_Text_1Line_TextChanged(object sender, EventArgs e)
        {
            var ThisTextBox = (TextBox)sender;
            char[] TestChars = ThisTextBox.Text.ToCharArray();
            bool CheckForTab = false;
            string NewValue = "";

            for (int i = 0; i != TestChars.Length; i += 1)
            {
                if (!(TestChars[i] == '\t' | TestChars[i] == '\r'))
                {
                    if (!(i == 0 & TestChars[i] == '0'))
                    {
                        NewValue += TestChars[i];
                    }
                }

                if (TestChars[i] == '\t' | TestChars[i] == '\r')
                {
                    CheckForTab = true;
                }
            }

            if (CheckForTab)
            {
                CheckForTab = false;

                NewValue = KeyPressReturnString;
            }

            // A last character one line below the first, from a wrapped or broken line in a
            // multiline box, brings back the saved text.
            if (ThisTextBox.GetLineFromCharIndex(ThisTextBox.Text.Length - 1) == ThisTextBox.GetLineFromCharIndex(0) + 1)
            {
                NewValue = KeyPressReturnString;
            }

            ThisTextBox.Text = NewValue;
        }

        /// <summary>
        /// Only clears the shared key code, so later TextChanged passes in the money, percent and
        /// simple filters take their untyped branch; the text itself is not changed.
        /// </summary>
        public static void TextBox_LostFocus_Empty(object sender, EventArgs e)
        {
            KeyPressChar = 0;
        }
        #endregion

        #endregion
    }
}
