/*
 * Multi-binding converter that shows either a live runtime value or a configured value as text.
 * values[0] turns runtime monitoring on, values[1] asks for hexadecimal, values[2] is the
 * configured value, values[3] is the runtime value and values[4] is an optional is-default flag.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.Converters;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring.Converters
{
    public class ConfigOrRuntimeValueConverter : IMultiValueConverter
    {
        private readonly AnalogIoValueToBaseNumberConverter _baseNumberConverter;

        public ConfigOrRuntimeValueConverter()
		{
            _baseNumberConverter = new AnalogIoValueToBaseNumberConverter();
        }

		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
		    const int expectedLength = 3;

			// Conversion needs at least four values, the first two Boolean; any other input yields
			// null.
			if (values != null && values.Length > expectedLength
                && values[0] is Boolean && values[1] is Boolean)
			{
				var runtimeMonitoring = (bool)values[0];
				var hexaMonitoring = (bool)values[1];
				var configValue = values[2];
				var runtimeValue = values.Length >= 4 ? values[3] : null;
                var isObjectByDefault = values.Length >= 5 ? (bool?)values[4] : null;

                // In runtime mode a null runtime value shows blank, and hex mode passes the value
                // to the analog converter with 16 as parameter. Outside runtime mode a default
                // object shows blank.
                if (runtimeMonitoring)
                {
                    if (runtimeValue == null)
                    {
                        return string.Empty;
                    }
                    else if (hexaMonitoring)
                    {
                        return this._baseNumberConverter.Convert(runtimeValue, null, 16, CultureInfo.CurrentUICulture);
                    }
                    else
                    {
                        return runtimeValue.ToString();
                    }
                }
                else if (isObjectByDefault.HasValue
                         && isObjectByDefault.Value)
                {
                    return string.Empty;
                }
                else
                {
                    return configValue != null ? configValue.ToString() : string.Empty;
                }
            }

			return null;
        }

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
    }
}
