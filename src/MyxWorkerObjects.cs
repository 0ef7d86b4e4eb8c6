/*
 * Keeps a date as month, day and year, formats it as short and long text, parses the long form
 * back, and converts it to and from one day count. Value is the hub: its getter turns the three
 * fields into days using the cumulative month offsets and the listed leap years, its setter
 * reverses that, and WeekDayNumber and DayName derive the weekday from it. MonthName and LongLabel
 * write the fields directly, so they skip the wrapping that the Month setter does.
 */
using System;
using System.Windows.Forms;

namespace MyFramework
{
    public class MyxWorkerObjects
    {
        /// <summary>
        /// Dates are stored as month, day and year. Value turns them into a day count using 365-day
        /// years, plus one day for each listed leap year (2012, 2016, … 2296) from its 1 March on.
        /// </summary>
        public class Date
        {
            /// <summary>
            /// Month. The constructor stores any value unchanged; only the Month setter wraps it
            /// into 1 to 12.
            /// </summary>
            private int IntItem1 = 0;
            /// <summary>
            /// Day of month. Neither the constructor nor the Day setter checks its range, so Value
            /// simply adds whatever is stored.
            /// </summary>
            private int IntItem2 = 0;
            /// <summary>
            /// Year, counted from zero by Value, so every earlier year adds 365 days.
            /// </summary>
            private int IntItem3 = 0;

            /// <summary>
            /// Days before the first of each month in a 365-day year, e.g. Mar is 31 + 28 = 59. The
            /// Value getter adds these and the setter subtracts them.
            /// </summary>
            private int Jan = 0;
            private int Feb = 31;
            private int Mar = 59;
            private int Apr = 90;
            private int May = 120;
            private int Jun = 151;
            private int Jul = 181;
            private int Aug = 212;
            private int Sep = 243;
            private int Oct = 273;
            private int Nov = 304;
            private int Dec = 334;

            public Date()
            { }

            public Date(int ThisMonth, int ThisDay, int ThisYear)
            {
                IntItem1 = ThisMonth;
                IntItem2 = ThisDay;
                IntItem3 = ThisYear;
            }

           

            public int Month
            {
                get
                {
                    return IntItem1;
                }
                set
                {
                    IntItem1 = value;
                    // A month above 12 wraps to January of the next year, e.g. setting 13 on
                    // 12/5/2020 gives 1/5/2021. Any larger value also becomes 1, not a later
                    // month.
                    if (IntItem1 > 12)
                    {
                        IntItem1 = 1;
                        IntItem3 = IntItem3 + 1;
                    }
                    // Likewise 0 or less becomes December of the previous year. Day is left as it
                    // was, so the result may name a day the new month lacks.
                    if (IntItem1 < 1)
                    {
                        IntItem1 = 12;
                        IntItem3 = IntItem3 - 1;
                    }
                }
            }

            public int Day
            {
                get
                {
                    return IntItem2;
                }
                set
                {
                    IntItem2 = value;
                }
            }

            public int Year
            {
                get
                {
                    return IntItem3;
                }
                set
                {
                    IntItem3 = value;
                }
            }

            public string Label
            {
                get
                {
                    // No padding is added, so March 1, 2012 reads "3/1/2012".
                    return IntItem1 + "/" + IntItem2 + "/" + IntItem3;
                    
                }
            }

            public string LongLabel
            {
                get
                {
                    // Gives text such as "Monday, August 3, 2010"; DayName and MonthName are
                    // computed from the stored fields each time.
                    return DayName + ", " + MonthName + " " + IntItem2 + ", " + IntItem3 ;
                }
                set//"Monday, August 3, 2010"
                {
                    // Parsing walks one character index: the weekday word up to the first space is
                    // skipped, the month word up to the next space goes to MonthName, digits up to
                    // the comma become the day, and exactly four characters after ", " become the
                    // year. The weekday text is never checked against the date.
                    char[] cArray = value.ToCharArray();
                    int i = 0;
                    //DayName
                    while (cArray[i] != ' ')
                    {
                        i++;
                    }
                    i++;//Passes 1st space
                    string s = "";
                    while (cArray[i] != ' ')
                    {
                        s=s+cArray[i];
                        i++;
                    }
                    // An unrecognised month word leaves the month unchanged, since the MonthName
                    // setter only matches the twelve exact English names.
                    MonthName = s;
                    i++;//Passes 2nd space
                    string s2 = "";
                    while (cArray[i] != ',')
                    {
                        s2 = s2 + cArray[i];
                        i++;
                    }
                    // Convert.ToInt32 throws FormatException if the day text is not digits. A
                    // string lacking a space or comma runs the index past the end and throws
                    // IndexOutOfRangeException.
                    IntItem2 = Convert.ToInt32(s2);
                    i++;
                    i++;//Passes 3rd space
                    string s3 = "";
                    // For "Monday, August 3, 2010" the index now sits on '2', so the year becomes
                    // "2010"; any characters after these four are ignored.
                    s3 = s3 + cArray[i];
                    s3 = s3 + cArray[i + 1];
                    s3 = s3 + cArray[i + 2];
                    s3 = s3 + cArray[i + 3];
                    IntItem3 = Convert.ToInt32(s3);
                    
                    
                }
            }

            /// <summary>
            /// True for the listed leap years 2012, 2016, … 2296.
            /// </summary>
            private bool LeapYear(int ThisYear)
            {
                bool YearMatch = false;
                // The test i != 2300 ends the loop after 2296, so 2000, 2004, 2008 and every year
                // from 2300 on count as common years here.
                for (int i = 2012; i != 2300; i+=4)
                {
                    if (i == ThisYear) YearMatch = true;
                }
                return YearMatch;
            }

            private int WeekDayNumber()
            {
                // A Value of 733023 maps to 1, Sunday, and each later day advances one.
                int i = Value - 733023;
                // A negative offset is moved into 1 to 7 with the same weekday: one day before
                // gives -1 % 7 + 7 = 6, which yields 7, Saturday; seven days before gives 7, which
                // wraps to 1, Sunday.
                if (i < 0) i = i % 7 + 7;
                int j = 0;
                int u = 1;
                // Counts u up once per day of offset, wrapping 8 back to 1, so the result is
                // offset mod 7 plus 1. For example, offset 9 gives 3, Tuesday. The loop runs as
                // many times as the offset.
                while (j!=i)
                { u=u + 1; 
                    if (u == 8) u = 1; 
                    j=j+1;
                }
                return u;
            }

            public string DayName
            {
               get{
               // Each test calls WeekDayNumber again and so recomputes Value. Any number other
               // than 1 to 6 falls through to Saturday.
               if (WeekDayNumber() == 1) return "Sunday";
               if (WeekDayNumber() == 2) return "Monday";
               if (WeekDayNumber() == 3) return "Tuesday";
               if (WeekDayNumber() == 4) return "Wednesday";
               if (WeekDayNumber() == 5) return "Thursday";
               if (WeekDayNumber() == 6) return "Friday";
               return "Saturday";
               }
            }

            public int Value
                {
                    get
                    {
                        // Example: 3/1/2012 gives 2012 × 365 + 59 + 1 + 1 = 734441.
                        int y = (IntItem3) * 365;
                        // m stays 0 for a month outside 1 to 12, so such a date counts from the
                        // start of its year.
                        int m = 0;
                        int d = IntItem2;
                        // Each listed leap year before this one adds its extra day.
                        for (int i = 2012; i != 2300 & i < IntItem3; i+=4) y = y + 1;
                        if (IntItem1 == 1) m=Jan;
                        if (IntItem1 == 2) m=Feb;
                        if (IntItem1 == 3) m=Mar;
                        if (IntItem1 == 4) m=Apr;
                        if (IntItem1 == 5) m=May;
                        if (IntItem1 == 6) m=Jun;
                        if (IntItem1 == 7) m=Jul;
                        if (IntItem1 == 8) m=Aug;
                        if (IntItem1 == 9) m=Sep;
                        if (IntItem1 == 10) m=Oct;
                        if (IntItem1 == 11) m=Nov;
                        if (IntItem1 == 12) m=Dec;
                        // In a listed leap year the extra day counts from 1 March on.
                        if (m >= Mar & LeapYear(IntItem3)) m = m + 1;
                       return y + m+d;
                    }
                    set
                    {
                        int IY = 0;
                        int IM = 0;

                        int Y = 0;
                        // Adds year lengths from year 0 until the running total reaches value.
                        // Year IY gets 366 days only when LeapYear(IY) holds, which matches the
                        // getter's leap-day count.
                        while(Y <value)
                         {Y = Y + 365;if (LeapYear(IY)) Y = Y + 1;IY = IY + 1;}
                        // The loop overshoots by one year, so stepping back leaves Y as the start
                        // of the year, which leaves a remainder of 1 to 365, or 366 in a listed
                        // leap year.
                        IY = IY - 1;Y = Y - 365;if (LeapYear(IY)) Y = Y - 1;

                        // For value 0 or less the loop never runs, so IY ends at -1 and Y at -365,
                        // leaving a remainder of value + 365. Value 0 reads as 12/31 of year -1.
                        IntItem3 = IY;

                        // Example: 734441 - 2012 × 365 = 61. In a listed leap year day 60 is 29
                        // February and the days after it move back one onto the 365-day offsets,
                        // so this gives month 3, day 1, the reverse of the Value getter example.
                        Y = value - Y;
                        // A remainder of 60, which is Mar + 1, means 29 February only in a listed
                        // leap year.
                        bool LeapDay = LeapYear(IY) & Y == Mar + 1;
                        if (LeapYear(IY) & Y > Mar + 1) Y = Y - 1;
                        // Picks the last month whose offset is below the remainder and subtracts
                        // that offset. For example, remainder 32 is above Feb's 31, giving month
                        // 2, day 1; remainder 1 falls through to month 1, day 1.
                        if (Y > Dec) { IM = 12; Y = Y - Dec; } else
                        if (Y > Nov) { IM = 11; Y = Y - Nov; } else
                        if (Y > Oct) { IM = 10; Y = Y - Oct; } else
                        if (Y > Sep) { IM = 9; Y = Y - Sep; } else
                        if (Y > Aug) { IM = 8; Y = Y - Aug; } else
                        if (Y > Jul) { IM = 7; Y = Y - Jul; } else
                        if (Y > Jun) { IM = 6; Y = Y - Jun; } else
                        if (Y > May) { IM = 5; Y = Y - May; } else
                        if (Y > Apr) { IM = 4; Y = Y - Apr; } else
                        if (Y > Mar) { IM = 3; Y = Y - Mar; } else
                        if (Y > Feb) { IM = 2; Y = Y - Feb; } else
                        if (Y > Jan) { IM = 1; Y = Y - Jan; }
                        // A leap-year remainder of 60 went through the cascade as 1 March, so it
                        // is replaced here.
                        if (LeapDay) { IM = 2; Y = 29; }
                        IntItem1 = IM; IntItem2 = Y;
                    }

                }

            public string MonthName
            {
                get
                {
                    if (IntItem1 == 1) return "January";
                    if (IntItem1 == 2) return "February";
                    if (IntItem1 == 3) return "March";
                    if (IntItem1 == 4) return "April";
                    if (IntItem1 == 5) return "May";
                    if (IntItem1 == 6) return "June";
                    if (IntItem1 == 7) return "July";
                    if (IntItem1 == 8) return "August";
                    if (IntItem1 == 9) return "September";
                    if (IntItem1 == 10) return "October";
                    if (IntItem1 == 11) return "November";
                    if (IntItem1 == 12) return "December";
                    // An out-of-range month gives the text "null", not a null reference.
                    return "null";

                }
                set
                {
                    // Matching is exact and case-sensitive, and any other text leaves the month as
                    // it was. Unlike the Month setter, no year wrapping happens here.
                    if (value == "January") IntItem1 = 1;
                    if (value == "February") IntItem1 = 2;
                    if (value == "March") IntItem1 = 3;
                    if (value == "April") IntItem1 = 4;
                    if (value == "May") IntItem1 = 5;
                    if (value == "June") IntItem1 = 6;
                    if (value == "July") IntItem1 = 7;
                    if (value == "August") IntItem1 = 8;
                    if (value == "September") IntItem1 = 9;
                    if (value == "October") IntItem1 = 10;
                    if (value == "November") IntItem1 = 11;
                    if (value == "December") IntItem1 = 12;
                }
            }
        }
    }
}
