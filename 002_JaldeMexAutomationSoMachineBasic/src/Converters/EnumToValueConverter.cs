/*
 * Turns an enumeration value, or an array of them, into localized display values for WPF bindings
 * and turns a localized string back into an enum member. Both directions call generic methods of
 * EnumLocalizationHelper through reflection, using the runtime enum type as the type argument.
 * ConvertBack needs that enum Type passed as the binding parameter.
 */
using System;
using System.Linq;
using System.Globalization;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources.Helpers;
using System.Reflection;
using System.Diagnostics.CodeAnalysis;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters
{
    /// <summary>
    /// Converts enumeration values (Enumeration or Enumeration[])
    /// </summary>
    public class EnumToValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var helperType = typeof(EnumLocalizationHelper);
            var helperInstance = Activator.CreateInstance(helperType);

            //Is it an enumeration collection ?
            if ((value != null) && value.GetType().IsArray)
            {
                var enums = value as Array;

                // An empty array falls through to the null return, since it has no element to take
                // the enum type from.
                if ((enums != null) && (enums.Length > 0))
                {
                    // The first element's runtime type closes the generic method for the whole
                    // array, so an array of Color values calls GetEnumValuesLocalization<Color>.
                    var enumType = enums.GetValue(0).GetType();  //First element
                    var methodInfo = helperType.GetMethod("GetEnumValuesLocalization");
                    var generic = methodInfo.MakeGenericMethod(enumType);
                    return generic.Invoke(helperInstance, new object[] { enums });
                }
            }

            //Is it an enumeration value ?
            else if (value != null)
            {
                var resultType = value.GetType();
                var methodInfo = helperType.GetMethod("GetEnumMemberLocalization");
                // The boxed value's own runtime type closes the generic method, so members of any
                // enum type can be passed.
                var generic = methodInfo.MakeGenericMethod(resultType);
                return generic.Invoke(helperInstance, new object[] { value });
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            //Is an enumeration type specified by parameter(from SelectedItemBinding for instance) ?
            if ((parameter is Type) && (value is string))
            {
                var helperType = typeof(EnumLocalizationHelper);
                var helperInstance = Activator.CreateInstance(helperType);

                var methodInfo = helperType.GetMethod("GetEnumValueFromLocalizationValue");
                var generic = methodInfo.MakeGenericMethod(parameter as Type);
                // The culture argument of ConvertBack is not passed on; the current UI culture is
                // used for the lookup instead.
                return generic.Invoke(helperInstance, new object[] { value, CultureInfo.CurrentUICulture });
            }

            return null;
        }
    }
}
