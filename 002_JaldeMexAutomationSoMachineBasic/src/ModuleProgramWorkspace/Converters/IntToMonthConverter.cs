/*
 * Converts a month number to the current culture's month name and a name back to its number for
 * two-way binding. Convert maps 1 to MonthNames[0], so 3 gives the third name, for example "March"
 * under an English culture. Zero, negative, null or non-int input gives an empty string.
 * ConvertBack compares the text case-sensitively against each name and returns its 1-based
 * position, or 0 for null or no match.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Converters
{
    using System;
    using System.Globalization;
    using System.Windows.Data;

	public class IntToMonthConverter : IValueConverter
	{
	    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value != null && value is int)
			{
				var monthNumber = (int) value;
				if (monthNumber > 0 && DateTimeFormatInfo.CurrentInfo != null)
				{
					return DateTimeFormatInfo.CurrentInfo.MonthNames[monthNumber - 1];
				}
			}
			return string.Empty;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
				if (value == null)
				{
					return 0;
				}
			if (DateTimeFormatInfo.CurrentInfo != null)
			{
				// Try to match culture to find number
				for (int i = 0; i < DateTimeFormatInfo.CurrentInfo.MonthNames.Length; i++)
				{
					if (DateTimeFormatInfo.CurrentInfo.MonthNames[i].CompareTo(value.ToString()) == 0)
					{
						return i + 1;
					}
				}
			}
			else if(DateTimeFormatInfo.InvariantInfo != null)
			{
				// Try to found invariant number as none culture found
				for (int i = 0; i < DateTimeFormatInfo.InvariantInfo.MonthNames.Length; i++)
				{
					if (DateTimeFormatInfo.InvariantInfo.MonthNames[i].CompareTo(value.ToString()) == 0)
					{
						return i + 1;
					}
				}
			}
			return 0;
		}
	}
}
