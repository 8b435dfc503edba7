using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring.Converters
{
    /// <summary>
    /// Displays enum values, or collections of them, as localized text for monitoring and maps
    /// typed text back to the enum.
    /// </summary>
    public class EnumToStringValueConverterForMonitoring : IValueConverter
    {
        #region IValueConverter Members

        private string GetDisplayedEnumValue(Enum enumValue)
        {
            // Lookup order is the string attribute value, then its localized resource, and the
            // plain enum name only when there is no string value.
            var enumString = StringEnum.GetStringValue(enumValue);
            if (string.IsNullOrEmpty(enumString))
            {
                return Enum.GetName(enumValue.GetType(), enumValue);
            }

            var localizedString = LocalizationResources.ResourceManager.GetString(enumString);
            if (string.IsNullOrEmpty(localizedString))
            {
                // A string value with no resource entry is shown as is, so a missing translation
                // never yields an empty label.
                return enumString;
            }
            return localizedString;
        }

        /// <summary>
        /// Converts a value. 
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return string.Empty;
            }
            
            // Strings are also enumerable, so a string value goes down this branch and, having
            // char elements, yields an empty string.
            if (typeof(System.Collections.IEnumerable).IsAssignableFrom(value.GetType()))
            {
                var result = new List<string>();
                var enumerator = ((System.Collections.IEnumerable)value).GetEnumerator();
                
                while (enumerator.MoveNext())
                {
                    if (enumerator.Current.GetType().IsEnum == false)
                    {
                        // One non-enum element makes the whole collection display as empty rather
                        // than partially converted.
                        return string.Empty;
                    }
                    result.Add(GetDisplayedEnumValue(enumerator.Current as Enum));
                }

                // Collections come back as a string array, not a single string, so the target must
                // accept a list.
                return result.ToArray();
            }

            var valueType = value.GetType();
            // Values outside the enum, such as a raw number read from the device, are shown
            // through the undefined-value message instead of a name.
            if (valueType.IsEnum && Enum.IsDefined(valueType, value))
            {
                return GetDisplayedEnumValue(value as Enum);
            }
            return string.Format(LocalizationResources.UndefinedValueForEnumErrorMessage, value.ToString());
        }

        /// <summary>
        /// Converts a value. 
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var inputValue = value as string;
            
            if (string.IsNullOrEmpty(inputValue))
            {
                return null;
            }

            // The target enum type must be passed as the converter parameter; without it nothing
            // can be parsed back.
            if (parameter == null || !(parameter is Type))
            {
                return null;
            }
            
            var enumType = parameter as Type;

            // Tried in the same order as display uses in reverse: enum name first, then string
            // value, then localized text.
            if (Enum.GetNames(enumType).Contains(inputValue))
            {
                return Enum.Parse(enumType, inputValue);
            }

            if (StringEnum.IsStringDefined(enumType, inputValue))
            {
                return StringEnum.Parse(enumType, inputValue);
            }

            ResourceManager resourceManager = LocalizationResources.ResourceManager;
            // The current UI culture's resource set is loaded if needed, or its nearest parent's
            // when it has none, as Convert's GetString falls back.
            var resourceSet = resourceManager.GetResourceSet(CultureInfo.CurrentUICulture, true, true);
            var resourceEnumerator = resourceSet.GetEnumerator();
            while (resourceEnumerator.MoveNext())
            {
                // Any resource whose text matches is tried, since several keys can share a
                // translation; the first key that parses to this enum wins.
                if ((string)resourceEnumerator.Value == inputValue)
                {
                    var parsed = StringEnum.Parse(enumType, resourceEnumerator.Key as string);
                    if (parsed != null)
                    {
                        return parsed;
                    }
                }
            }

            // Text matching none of the forms gives null, which the binding passes to the source
            // as is.
            return null;
        }
        #endregion
    }
}
