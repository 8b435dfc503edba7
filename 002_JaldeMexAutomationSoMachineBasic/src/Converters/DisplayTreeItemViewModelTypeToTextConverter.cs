/*
 * Turns an ApplicationOwnerType value into a localized text prefix for a binding. R2, R3 and R4
 * each map to their own button label followed by " - ", and any other owner type gives an empty
 * string, so no prefix is shown.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters
{
	internal class DisplayTreeItemViewModelTypeToTextConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Unboxing throws if the bound value is null or is not an ApplicationOwnerType.
			var viewModelType = (ApplicationOwnerType)value;

			switch (viewModelType)
			{
				case ApplicationOwnerType.R2:
					// For example, R2 yields the R2 button label with " - " appended, ready to sit
					// in front of further text.
					return String.Format("{0} - ", LocalizationResources.Display_R2_Button);
				case ApplicationOwnerType.R3:
					return String.Format("{0} - ", LocalizationResources.Display_R3_Button);
				case ApplicationOwnerType.R4:
					return String.Format("{0} - ", LocalizationResources.Display_R4_Button);
				default:
					return String.Empty;
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return null; // Not implemented
		}
	}
}
