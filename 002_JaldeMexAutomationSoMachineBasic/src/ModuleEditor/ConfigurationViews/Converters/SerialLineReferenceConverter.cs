/*
 * Shows the stored serial-line reference "No Modem" as the localized no-device text and maps that
 * text back on the way to the source. Convert accepts either a single string or the whole list of
 * choices. ConvertBack restores the stored value so the source keeps "No Modem" rather than the
 * localized text.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews.Converters
{
	/// <summary>
	/// Converts the default "No Modem" value of the serial line to "No Device" in the view.
	/// </summary>
	public class SerialLineReferenceConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var serialLineReference = value as string;
			if (serialLineReference != null)
			{
				return serialLineReference.Equals("No Modem", StringComparison.InvariantCulture) ? LocalizationResources.SerialLineConfigurationNoDevice : serialLineReference;
			}

			// For a collection, the replacement is made in place at the same position, so the
			// bound list itself is changed and keeps its order. Only the first "No Modem" entry is
			// replaced. A value that is neither a string nor this collection type comes back as
			// null.
			var serialLineRefCollection = value as ObservableCollection<string>;
			if (serialLineRefCollection != null)
			{
				if (serialLineRefCollection.Any(serialLineRef => serialLineRef.Equals("No Modem", StringComparison.InvariantCulture)))
				{
					var modemNoIndex = serialLineRefCollection.IndexOf("No Modem");
					serialLineRefCollection.RemoveAt(modemNoIndex);
					serialLineRefCollection.Insert(modemNoIndex, LocalizationResources.SerialLineConfigurationNoDevice);
				}
			}

			return serialLineRefCollection;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Any other string, and any non-string value, passes through unchanged.
			var serialLineReferenceValue = value as string;
			if (serialLineReferenceValue != null && serialLineReferenceValue.Equals(LocalizationResources.SerialLineConfigurationNoDevice, StringComparison.InvariantCulture))
			{
				return "No Modem";
			}

			return value;
		}
	}
}
