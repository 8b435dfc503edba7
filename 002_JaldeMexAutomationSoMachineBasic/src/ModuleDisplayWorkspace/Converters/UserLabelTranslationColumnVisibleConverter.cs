/*
 * Returns true when the bound array of user label language view models holds an entry whose Code
 * equals the UserLabelLanguageCode passed as the converter parameter. A value that is not such an
 * array, or a parameter of another type, gives false.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.UserLabels;
using JaldeMex.Automation.SoMachineBasic.Display.UserLabelsInterfaces;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace.Converters
{
	public class UserLabelTranslationColumnVisibleConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// An empty array also gives false, because Any finds nothing.
			var languages = value as UserLabelLanguageViewModel[];
			if (languages == null) return false;

			if (!(parameter is UserLabelLanguageCode)) return false;

			// What are you asking for?
			var languageCode = (UserLabelLanguageCode)parameter;

			// Is there a language that matches that code?
			return languages.Any(item => item.Code == languageCode);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new InvalidOperationException();
		}
	}
}
