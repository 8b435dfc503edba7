/*
 * Maps function-block communication object type enum values to localized display text and back,
 * with each subclass choosing the resource key prefix. Convert builds the key from the prefix plus
 * the enum's StringEnum value, either for one value or for each item of a sequence. ConvertBack
 * scans the current UI culture's resources for an entry in that prefix's key family whose text
 * matches, then parses the rest of the key back into the enum.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters
{
    public abstract class ComObjectTypeEnumConverterBase : IValueConverter
    {
        /// <summary>
        /// Convert and ConvertBack share this prefix, so the keys Convert reads are the only ones
        /// ConvertBack can match.
        /// </summary>
        protected abstract string ResourcePrefix { get; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return string.Empty;
            }

            if (value is FBComObjTypeParameterEnums)
            {
                var stringValue = StringEnum.GetStringValue((FBComObjTypeParameterEnums)value);
                var valueToReturn = LocalizationResources.ResourceManager.GetString(ResourcePrefix + stringValue);

                // A missing or empty resource falls back to the undefined-value message carrying
                // the enum's integer value, so some text is always shown.
                if (string.IsNullOrEmpty(valueToReturn))
                {
                    valueToReturn = string.Format(LocalizationResources.UndefinedValueForEnumErrorMessage, ((int)value).ToString());
                }
                return valueToReturn;
            }

            // A string value also takes this branch, since string is enumerable: a non-empty
            // string fails the item type check and gives the empty string, while an empty one
            // gives an empty array.
            if (typeof(IEnumerable).IsAssignableFrom(value.GetType()))
            {
                var localizedNames = new List<string>();
                var en = ((IEnumerable)value).GetEnumerator();
                while (en.MoveNext())
                {
                    // This is an exact type check, so any item that is not precisely this enum
                    // aborts the whole conversion with an empty string and drops the names already
                    // collected.
                    if (en.Current.GetType() != typeof(FBComObjTypeParameterEnums))
                    {
                        return string.Empty;
                    }
                    var stringValue = StringEnum.GetStringValue((FBComObjTypeParameterEnums)en.Current);
                    // Missing lookups are added as null here and filtered out on return, so the
                    // resulting array can be shorter than the input sequence.
                    localizedNames.Add(LocalizationResources.ResourceManager.GetString(ResourcePrefix + stringValue));
                }
                    // Remove the empty values
                return localizedNames.Where(item => !string.IsNullOrEmpty(item)).ToArray();
            }
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var strValue = value as string;
            var resourceManager = LocalizationResources.ResourceManager;
            // The set is loaded if needed, or its nearest parent culture's when this culture has
            // none, as Convert's GetString falls back.
            var resourceSet = resourceManager.GetResourceSet(CultureInfo.CurrentUICulture, true, true);
            var en = resourceSet.GetEnumerator();
            while (en.MoveNext())
            {
                // The first matching entry within this prefix's key family wins.
                if ((string)en.Value == strValue && (en.Key as string ?? string.Empty).StartsWith(ResourcePrefix, StringComparison.Ordinal))
                {
                    // Removing the prefix from the key leaves the StringEnum value that Convert
                    // used, and StringEnum.Parse maps it back to the enum member.
                    return StringEnum.Parse(typeof(FBComObjTypeParameterEnums), (en.Key as string).Replace(ResourcePrefix, string.Empty));
                }
            }
            // Reached when no entry of this prefix has matching text.
            return null;
        }
    }
}
