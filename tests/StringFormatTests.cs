/*
 * Tests of StringFormat, which turns values into display text by named format codes and gives a
 * column alignment and width for each code. Results are compared as invariant-culture text.
 */
using System;
using System.Globalization;
using System.Threading;
using Zalbeto.Format;
using Xunit;

public class StringFormatTests
{
	public StringFormatTests()
	{
		// Number and date texts follow the current culture.
		Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
	}

	[Fact]
	public void KillStringSplitsOnTheWholeKey()
	{
		// The key splits as a whole. A trailing key leaves an empty last part, empty input gives
		// one empty part, and an empty key throws.
		Assert.Equal(new object[] { "a", "b" }, StringFormat.KillString("a::b", "::").ToArray());
		Assert.Equal(new object[] { "a", "b", "" }, StringFormat.KillString("a,b,", ",").ToArray());
		Assert.Equal(new object[] { "" }, StringFormat.KillString("", ",").ToArray());
		Assert.Throws<ArgumentOutOfRangeException>(() => StringFormat.KillString("ab", ""));
	}

	[Fact]
	public void AlignIsLeftForDatesCenterForBoolRightForNumbersAndLeftOtherwise()
	{
		Assert.Equal("Left", StringFormat.Align("Date"));
		Assert.Equal("Center", StringFormat.Align("Bool"));
		Assert.Equal("Right", StringFormat.Align("Amount"));
		Assert.Equal("Left", StringFormat.Align("Name"));
		Assert.Equal("Left", StringFormat.Align(null));
	}

	[Fact]
	public void WidthByFormat()
	{
		// Date is 10 wide, Currency4 17, the *0.0 pattern 10 and %2 6; codes without a width, null
		// and empty give 0.
		Assert.Equal(10, StringFormat.Width("Date"));
		Assert.Equal(17, StringFormat.Width("Currency4"));
		Assert.Equal(10, StringFormat.Width("*0.0"));
		Assert.Equal(6, StringFormat.Width("%2"));
		Assert.Equal(0, StringFormat.Width("Name"));
		Assert.Equal(0, StringFormat.Width(null));
		Assert.Equal(0, StringFormat.Width(""));
	}

	[Fact]
	public void FormatNumbers()
	{
		// double0 prints whole numbers bare, other numbers with four decimals, and zero as a
		// single space.
		Assert.Equal("2", StringFormat.Format("2", "double0"));
		Assert.Equal("1.5000", StringFormat.Format("1.5", "double0"));
		Assert.Equal(" ", StringFormat.Format("0", "double0"));
		Assert.Equal("1.12345", StringFormat.Format("1.12345", "double"));
		// Int cuts toward zero (-2.7 gives -2); Int# shows a zero result as a full-width space.
		Assert.Equal("-2", StringFormat.Format("-2.7", "Int"));
		Assert.Equal("　", StringFormat.Format("0.4", "Int#"));
		Assert.Equal("3.14", StringFormat.Format("3.14159", "Number2"));
		// Amount0 groups thousands without decimals, and Amount groups them with two. Currency
		// puts ￥ in front, and % rounds 0.123 to 12%.
		Assert.Equal("1,234,567", StringFormat.Format("1234567", "Amount0"));
		Assert.Equal("1,234.50", StringFormat.Format("1234.5", "Amount"));
		Assert.Equal("￥1,234.50", StringFormat.Format("1234.5", "Currency"));
		Assert.Equal("￥1,234.5000", StringFormat.Format("1234.5", "Currency4"));
		Assert.Equal("12%", StringFormat.Format("0.123", "%"));
	}

	[Fact]
	public void FormatDates()
	{
		Assert.Equal("2024-03-05", StringFormat.Format("2024-03-05 14:05:09", "Date"));
		// The smallest date (year 1) shows as a single space.
		Assert.Equal(" ", StringFormat.Format("0001-01-01", "Date"));
		Assert.Equal("20240305", StringFormat.Format("2024-03-05", "NDate"));
		Assert.Equal("14:05", StringFormat.Format("2024-03-05 14:05:09", "Time"));
		Assert.Equal("2024-03-05 14:05:09", StringFormat.Format("2024-03-05 14:05:09", "DateTime"));
		Assert.Equal("2024", StringFormat.Format("2024-03-05", "Year"));
		Assert.Equal("03", StringFormat.Format("2024-03-05", "Month"));
		Assert.Equal("202403", StringFormat.Format("2024-03-05", "Term"));
	}

	[Fact]
	public void FormatWeeks()
	{
		Assert.Equal("星期二", StringFormat.Format("2024-03-05", "Week"));
		// WeekNumber counts Sunday as 7 (10 March 2024 is a Sunday); WeekInYear gives 10 for
		// Tuesday 5 March.
		Assert.Equal("7", StringFormat.Format("2024-03-10", "WeekNumber"));
		Assert.Equal("10", StringFormat.Format("2024-03-05", "WeekInYear"));
	}

	[Fact]
	public void FormatBool()
	{
		// Bool reads true and false in any letter case, and numbers as zero or not zero.
		Assert.Equal("√", StringFormat.Format("true", "Bool"));
		Assert.Equal("×", StringFormat.Format("FALSE", "Bool"));
		Assert.Equal("×", StringFormat.Format("0", "Bool"));
		Assert.Equal("√", StringFormat.Format("5", "Bool"));
	}

	[Fact]
	public void FormatStarAndPercentFormats()
	{
		// *0.0 formats with the pattern after the star, %2 gives a percentage with two decimals,
		// and %x returns the text unchanged.
		Assert.Equal("3.1", StringFormat.Format("3.14", "*0.0"));
		Assert.Equal("12.35%", StringFormat.Format("0.12345", "%2"));
		Assert.Equal("0.5", StringFormat.Format("0.5", "%x"));
	}

	[Fact]
	public void FormatReturnsBadInputAsItIs()
	{
		// Text that cannot be read for the format comes back unchanged, as do values under unknown
		// or null codes.
		Assert.Equal("abc", StringFormat.Format("abc", "Amount"));
		Assert.Equal("abc", StringFormat.Format("abc", "Bool"));
		Assert.Equal("12", StringFormat.Format("12", "Name"));
		Assert.Equal("12", StringFormat.Format("12", null));
		Assert.Equal("1.123456", StringFormat.Format("1.123456", "double"));
	}

	[Fact]
	public void FormatDateTime()
	{
		DateTime date = new DateTime(2024, 3, 5, 14, 5, 9);

		Assert.Equal("2024-03-05", StringFormat.Format(date, "Date"));
		// Unlike the text overload, Time keeps the seconds here, and an unknown code gives the
		// empty string instead of the input.
		Assert.Equal("14:05:09", StringFormat.Format(date, "Time"));
		Assert.Equal("2024-03-05 14:05:09", StringFormat.Format(date, "DateTime"));
		Assert.Equal("202403", StringFormat.Format(date, "Term"));
		Assert.Equal("20240305", StringFormat.Format(date, "NDate"));
		Assert.Equal("03", StringFormat.Format(date, "Month"));
		Assert.Equal("10", StringFormat.Format(date, "WW"));
		Assert.Equal("", StringFormat.Format(date, "Other"));
	}

	[Fact]
	public void WeekInYearCountsFromSunday()
	{
		// Weeks start on Sunday. 1 January 2025 is a Wednesday, Saturday 11 January is still week
		// 1, and Sunday 12 January begins week 2.
		Assert.Equal(1, StringFormat.getWeekInYear(new DateTime(2025, 1, 1)));
		Assert.Equal(1, StringFormat.getWeekInYear(new DateTime(2025, 1, 11)));
		Assert.Equal(2, StringFormat.getWeekInYear(new DateTime(2025, 1, 12)));
	}

	[Fact]
	public void DateToNumberAndNDate()
	{
		// DateToNumber ignores the time, while DateToNDate counts anything before 07:30 as the
		// previous day. So 07:29 gives 4 March, 07:30 gives 5 March, and midnight on 1 January
		// falls in the year before.
		Assert.Equal(20240305, StringFormat.DateToNumber(new DateTime(2024, 3, 5, 6, 0, 0)));
		Assert.Equal(20240304, StringFormat.DateToNDate(new DateTime(2024, 3, 5, 7, 29, 0)));
		Assert.Equal(20240305, StringFormat.DateToNDate(new DateTime(2024, 3, 5, 7, 30, 0)));
		Assert.Equal(20231231, StringFormat.DateToNDate(new DateTime(2024, 1, 1, 0, 0, 0)));
	}
}
