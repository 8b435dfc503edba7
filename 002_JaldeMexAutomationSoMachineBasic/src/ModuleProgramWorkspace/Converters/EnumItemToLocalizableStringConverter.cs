/*
 * Turns an enum value into display text for a one-way WPF binding. It finds the field whose name
 * matches the value's ToString and returns the Description of its LocalizableDescriptionAttribute,
 * or the field name when that Description is missing or empty. Converting back is not supported.
 */
using System;
using System.Windows.Data;
using System.Reflection;
using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Business.Attributes;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Converters
{
    [ValueConversion(typeof(object), typeof(string))]
	public class EnumItemToLocalizableStringConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
            if (value != null)
            {
                // A combined flags value such as "A, B" matches no field, so GetField returns null
                // and the method falls through to an empty string, as it does for a null value.
                FieldInfo fieldInfo = value.GetType().GetField(value.ToString());
                if (fieldInfo != null)
                {
                    LocalizableDescriptionAttribute[] _EnumAttributes = (LocalizableDescriptionAttribute[])fieldInfo.GetCustomAttributes(typeof(LocalizableDescriptionAttribute), false);

                    // Return the first if there was a match.
                    return _EnumAttributes.Length > 0 && !string.IsNullOrEmpty(_EnumAttributes[0].Description) ? _EnumAttributes[0].Description : value.ToString();
                }
            }

            return string.Empty;
		}
		
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
