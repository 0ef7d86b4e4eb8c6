/*
 * Drives the text box filters in MyxEvents through TypingBox, a box typed into without being
 * shown, and checks what each filter leaves. Four kinds of box are built from the KeyPress,
 * TextChanged and LostFocus handlers a form would attach: money up to 999999, percent up to 100, a
 * whole number from 1 to 28, and one line of text. Other tests call the conversion helpers
 * directly with odd inputs.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace MyFramework.Tests
{
    /// <summary>
    /// A text box that takes key presses as a user's typing: KeyPress, then the character put in
    /// at the caret, which raises TextChanged.
    /// </summary>
    class TypingBox : TextBox
    {
        public TypingBox(KeyPressEventHandler KeyPressFilter, EventHandler TextChangedFilter, EventHandler LostFocusFilter)
        {
            KeyPress += KeyPressFilter;
            TextChanged += TextChangedFilter;
            LostFocus += LostFocusFilter;
        }

        public TypingBox Type(string Keys)
        {
            foreach (char Key in Keys)
            {
                OnKeyPress(new KeyPressEventArgs(Key));
                // With no selection this inserts at the caret and moves the caret past it, so the
                // next key lands after this one.
                SelectedText = Key.ToString();
            }
            return this;
        }

        public TypingBox LoseFocus()
        {
            // Called directly because the box is never shown and cannot take focus.
            OnLostFocus(EventArgs.Empty);
            return this;
        }
    }

    public class FilterTests
    {
        static TypingBox Money()
        {
            return new TypingBox(MyxEvents.MoneyTextBox_KeyPress, MyxEvents.MoneyTextBox_Max999999_TextChanged, MyxEvents.MoneyTextBox_LostFocus_0);
        }

        static TypingBox Percent()
        {
            return new TypingBox(MyxEvents.PercentTextBox_KeyPress, MyxEvents.PercentTextBox_Max100_TextChanged, MyxEvents.PercentTextBox_LostFocus_0);
        }

        static TypingBox WholeNumber()
        {
            return new TypingBox(MyxEvents.SimpleTextBoxValue_KeyPress, MyxEvents.SimpleTextBoxValue_Min1_Max28_TextChanged, MyxEvents.SimpleTextBoxValue_LostFocus_1);
        }

        static TypingBox OneLine()
        {
            return new TypingBox(MyxEvents.TextBox_Text_1Line_KeyPress, MyxEvents.TextBox_Text_1Line_TextChanged, MyxEvents.TextBox_LostFocus_Empty);
        }

        [Fact]
        public void MoneyBoxKeepsAnAmountUpTo999999()
        {
            // The letter is dropped and the third decimal refused, leaving 1234.56.
            Assert.Equal("$ 1234.56", Money().Type("12a34.567").Text);
            // No seventh digit fits under 999999, and losing focus adds two decimals.
            Assert.Equal("$ 999999.00", Money().Type("9999999").LoseFocus().Text);
            var Negative = Money().Type("-5");
            Assert.Equal("$ (5)", Negative.Text);
            Assert.Equal("$ (5.00)", Negative.LoseFocus().Text);
            Assert.Equal("$ 0.00", Money().LoseFocus().Text);
            var Pasted = Money().Type("12");
            // (char)22 is Ctrl+V; the 400-digit paste after it is refused whole, leaving $ 12.
            MyxEvents.MoneyTextBox_KeyPress(Pasted, new KeyPressEventArgs((char)22));
            Pasted.SelectedText = new string('9', 400);
            Assert.Equal("$ 12", Pasted.Text);

            Assert.Equal(-5, MyxEvents.MoneyTextBox_ConvertToDouble("$ (5.00)"));
            Assert.Equal(1234.5, MyxEvents.MoneyTextBox_ConvertToDouble("$ 1234.5"));
            Assert.Equal("-3.50", MyxEvents.MoneyTextBox_ConvertToMoney(-3.5));
            // 1.239 gives 1.23, so extra decimals are cut off, not rounded.
            Assert.Equal("1.23", MyxEvents.MoneyTextBox_ConvertToMoney(1.239));
        }

        [Fact]
        public void PercentBoxKeepsAPercentUpTo100()
        {
            var Rate = Percent().Type("5x0.5");
            Assert.Equal("50.5 %", Rate.Text);
            Assert.Equal("50.50 %", Rate.LoseFocus().Text);
            // The 1 after 10 would make 101, which is over 100, so it is refused.
            Assert.Equal("10 %", Percent().Type("101").Text);
            // The second point is refused and so is a third decimal, so 45 keeps only its 4.
            Assert.Equal("12.34 %", Percent().Type("12.3.45").Text);

            Assert.Equal("7.50", MyxEvents.PercentTextBox_ConvertToPercent("7.5 %"));
        }

        [Fact]
        public void WholeNumberBoxKeepsANumberFrom1To28()
        {
            Assert.Equal("28", WholeNumber().Type("2x8").Text);
            // 29 is over 28, so the 9 is refused.
            Assert.Equal("2", WholeNumber().Type("29").Text);
            // Losing focus turns the 0 into 1.
            Assert.Equal("1", WholeNumber().Type("0").LoseFocus().Text);
            var Pasted = WholeNumber().Type("12");
            MyxEvents.SimpleTextBoxValue_KeyPress(Pasted, new KeyPressEventArgs((char)22));
            Pasted.SelectedText = "12345678901";
            Assert.Equal("12", Pasted.Text);

            Assert.Equal("012", MyxEvents.CleanIntValue("0a12"));
        }

        [Fact]
        public void OneLineBoxRefusesTabsAndALeadingZero()
        {
            Assert.Equal("Hello", OneLine().Type("Hello\t").LoseFocus().Text);
            // A leading 0 is removed, so only x is left.
            Assert.Equal("x", OneLine().Type("0x").Text);
        }

        [Fact]
        public void KeysTypedOnOneLineAreKept()
        {
            Assert.Equal("$ 5", Money().Type("5").Text);
            Assert.Equal("5 %", Percent().Type("5").Text);
            Assert.Equal("5", WholeNumber().Type("5").Text);
            Assert.Equal("a", OneLine().Type("a").Text);
        }

        [Fact]
        public void MoneyPointRightAfterTheDollarSignIsCounted()
        {
            Assert.Equal("$ 0.00", Money().Type("..").LoseFocus().Text);
            var Amount = Money().Type(".5.");
            Assert.Equal("$ .5", Amount.Text);
            // The second point is refused; losing focus puts a 0 before the lone point.
            Assert.Equal("$ 0.50", Amount.LoseFocus().Text);
            Assert.Equal("$ (0.55)", Money().Type("-.555").LoseFocus().Text);

            foreach (EventHandler LostFocus in new EventHandler[] { MyxEvents.MoneyTextBox_LostFocus_0, MyxEvents.MoneyTextBox_LostFocus_Empty })
            {
                // With no TextChanged filter, the LostFocus handler alone must normalize text set
                // directly.
                var Given = new TypingBox(MyxEvents.MoneyTextBox_KeyPress, null, LostFocus);
                Given.Text = "$ .5";
                Assert.Equal("$ 0.50", Given.LoseFocus().Text);
                Given.Text = "$ (.5)";
                Assert.Equal("$ (0.50)", Given.LoseFocus().Text);
            }
        }

        [Fact]
        public void WholeNumberCaretStaysAfterARewrite()
        {
            // If removing the a put the caret back at the start, the 5 would land first and give
            // 51.
            Assert.Equal("15", WholeNumber().Type("1a5").Text);
            // The point is refused, and then 72 and 75 are over 28, so each later digit is refused
            // too.
            Assert.Equal("7", WholeNumber().Type("7.25").Text);
        }

        [Fact]
        public void PercentWithNoDecimalsGetsTwo()
        {
            Assert.Equal("100.00", MyxEvents.PercentTextBox_ConvertToPercent("100"));
            Assert.Equal("100.00", MyxEvents.PercentTextBox_ConvertToPercent("100 %"));
            Assert.Equal("5.00", MyxEvents.PercentTextBox_ConvertToPercent("5."));
            Assert.Equal("0.00", MyxEvents.PercentTextBox_ConvertToPercent("0"));
        }

        [Fact]
        public void MoneyOfAValueThatPrintsWithAnExponent()
        {
            // The sum leaves a tiny remainder instead of exact zero, and 1E-05 prints with an
            // exponent; both must still come out as 0.00.
            Assert.Equal("0.00", MyxEvents.MoneyTextBox_ConvertToMoney(10.1 + 20.2 - 30.3));
            Assert.Equal("0.00", MyxEvents.MoneyTextBox_ConvertToMoney(1E-05));
        }
    }
}
