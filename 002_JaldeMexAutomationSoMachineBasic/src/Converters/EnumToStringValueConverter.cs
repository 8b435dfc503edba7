using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters
{
    /// <summary>
    /// Shows an enum value (or an array of them) as its string value, its first name when it has
    /// none (ToString may give an alias); converts back with the enum type given as parameter.
    /// </summary>
    public class EnumToStringValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var values = value as Array;
            if (values != null)
            {
                return values.Cast<Enum>().Select(ToText).ToArray();
            }
            var enumValue = value as Enum;
            return enumValue == null ? null : ToText(enumValue);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var enumType = parameter as Type ?? targetType;
            var text = value as string;
            if (text == null || enumType == null || !enumType.IsEnum)
            {
                return Binding.DoNothing;
            }
            return Enum.GetValues(enumType).Cast<Enum>().FirstOrDefault(e => ToText(e) == text) ?? Binding.DoNothing;
        }

        private static string ToText(Enum value)
        {
            return StringEnum.GetStringValue(value) ?? StringEnum.FirstName(value);
        }
    }
}
