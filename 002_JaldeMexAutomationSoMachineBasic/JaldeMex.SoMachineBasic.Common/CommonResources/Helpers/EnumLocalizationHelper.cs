using System;
using System.Globalization;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonResources.Helpers
{

    /// <summary>
    /// Gives the texts shown for enum members: the shared text named "Type_Member" when there is
    /// one, else the member's string value, else its name.
    /// </summary>
    public class EnumLocalizationHelper
    {
        public string GetEnumMemberLocalization<T>(object value)
        {
            return GetText(typeof(T), (Enum)value, CultureInfo.CurrentUICulture);
        }

        public string[] GetEnumValuesLocalization<T>(Array values)
        {
            return values.Cast<Enum>().Select(item => GetText(typeof(T), item, CultureInfo.CurrentUICulture)).ToArray();
        }

        public T GetEnumValueFromLocalizationValue<T>(string text, CultureInfo culture)
        {
            return Enum.GetValues(typeof(T)).Cast<T>().FirstOrDefault(item => GetText(typeof(T), (Enum)(object)item, culture) == text);
        }

        private static string GetText(Type enumType, Enum value, CultureInfo culture)
        {
            return LocalizationResources.ResourceManager.GetString(enumType.Name + "_" + value, culture)
                ?? StringEnum.GetStringValue(value)
                ?? value.ToString();
        }
    }
}
