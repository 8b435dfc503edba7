/*
 * Converts page destinations through the NavigationViewModel.AvailableDestinations tuples. Convert
 * returns a tuple's Item1 text, and ConvertBack returns its Item2.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.DataObject;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace.Converters
{
    public class PageDestinationEnumConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
			// A whole collection becomes an array of its Item1 strings, one per tuple, in the same
			// order.
			if (value is System.Collections.ObjectModel.ObservableCollection<Tuple<dynamic, dynamic>>)
			{
				var collection = value as System.Collections.ObjectModel.ObservableCollection<Tuple<dynamic, dynamic>>;

				string[] collectionString = new string[collection.Count];

				for (int i = 0; i < collection.Count; i++)
				{
					collectionString[i] = collection[i].Item1.ToString();
				}

				return collectionString;
			}

			if (value == null) return String.Empty;

			// This matches on either item, so both an Item2 value and an Item1 text convert to the
			// Item1 text. Null input or no match gives an empty string.
			var tuple = NavigationViewModel.AvailableDestinations.FirstOrDefault(t => (string)t.Item2 == (string)value || (string)t.Item1 == (string)value);

			if (tuple == null) return String.Empty;

			return tuple.Item1.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null) return String.Empty;

			// ConvertBack matches Item1 only; unknown text gives an empty string.
			var tuple = NavigationViewModel.AvailableDestinations.FirstOrDefault(t => (string)t.Item1 == (string)value);

			if (tuple == null) return String.Empty;

			return tuple.Item2.ToString();
        }
    }
}
