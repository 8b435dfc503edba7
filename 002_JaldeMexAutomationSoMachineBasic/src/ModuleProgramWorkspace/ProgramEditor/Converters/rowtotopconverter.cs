namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Converters
{
	using System;
	using System.Windows.Data;
	using System.Globalization;
    using Business.Controllers.SystemSettings.Ladder;

	/// <summary>
	/// Row To Top Converter
	/// </summary>
	public class RowToTopConverter : IValueConverter
	{
		#region Methods

		/// <summary>
		/// Converter Method
		/// </summary>
		/// <param name="value">
		/// The value.
		/// </param>
		/// <param name="targetType">
		/// The target type.
		/// </param>
		/// <param name="parameter">
		/// The parameter.
		/// </param>
		/// <param name="culture">
		/// The culture.
		/// </param>
		/// <returns>
		/// Converted value.
		/// </returns>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			int row;
			// The row arrives boxed and is parsed from its string form, so any value whose text is
			// an integer is accepted.
			if (int.TryParse(value.ToString(), out row))
			{
			    // The top offset is the row times the cell height, e.g. row 3 gives three cell
			    // heights.
			    return row * LadderSettings.CellHeight;
			}

		    // Unparsable input places the item at the top.
		    return 0;
		}

		/// <summary>
		/// This method is invert of 'Convert'
		/// </summary>
		/// <param name="value">
		/// The value.
		/// </param>
		/// <param name="targetType">
		/// The target type.
		/// </param>
		/// <param name="parameter">
		/// The parameter.
		/// </param>
		/// <param name="culture">
		/// The culture.
		/// </param>
		/// <returns>
		/// The converted value.
		/// </returns>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			int top;
			if (int.TryParse(value.ToString(), out top))
			{
			    // Integer division drops any part of a cell, so an offset partway into a row maps
			    // back to that row.
			    return top / LadderSettings.CellHeight;
			}

		    return 0;
		}
		#endregion
	}
}
