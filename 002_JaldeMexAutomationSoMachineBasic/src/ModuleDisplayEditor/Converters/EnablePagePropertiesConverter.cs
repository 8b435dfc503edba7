/*
 * Multi-binding converter that decides whether page properties are enabled. It returns false when
 * either of the first two flags is set. With a third flag, it also returns false when that flag is
 * true and the current project's management level supports display step 3. Input in the wrong
 * shape gives true, which leaves the properties enabled.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Entities;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayEditor.Converters
{
	public class EnablePagePropertiesConverter : IMultiValueConverter
	{
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			// Any count other than 2 or 3, or a non-bool value, falls back to true.
			if (values.Length != 2 && values.Length != 3) return true;
			if (!(values[0] is bool)) return true;
			if (!(values[1] is bool)) return true;

			var isH2TDownload = (bool)values[0];
			var isOnlyOneEvents = (bool)values[1];

			if (values.Length == 2)
				return !isH2TDownload && !isOnlyOneEvents;

			// Parameter checking

			if (!(values[2] is bool)) return true;

			// This reads the shared context's current project, so the result depends on that
			// global state as well as on the bound values. For example, {false, false, true} gives
			// false only when this support check passes.
			var isAllDisplayRecipes = Common.CommonCore.ManagementLevel.Supports.SupportsDisplayStep3(
				SoMachineBasicContext.Instance.CurrentProject.ManagementLevel);

			// If the project doesn't support it, then ignore the display recipes flag.
			if (!isAllDisplayRecipes) return !isH2TDownload && !isOnlyOneEvents;

			// Else disable it if there are display recipes.

			var hasDisplayRecipes = (bool)values[2];

			return !isH2TDownload && !isOnlyOneEvents && !hasDisplayRecipes;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
