using System;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore
{

    /// <summary>
    /// Reads the <see cref="StringValueAttribute"/> texts of enum members.
    /// </summary>
    public static class StringEnum
    {
        /// <summary>
        /// Gives the text of the member, or null when it has none.
        /// </summary>
        public static string GetStringValue(Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            if (field == null)
            {
                return null;
            }
            var attribute = (StringValueAttribute)Attribute.GetCustomAttribute(field, typeof(StringValueAttribute));
            return attribute != null ? attribute.Value : null;
        }

        /// <summary>
        /// Gives the member's first declared name; ToString of a value that has aliases may give
        /// an alias (SerialLine1View for SerialLine).
        /// </summary>
        public static string FirstName(Enum value)
        {
            return value.GetType().GetFields().First(f => f.IsLiteral && value.Equals(f.GetValue(null))).Name;
        }

        public static bool IsStringDefined(Type enumType, string stringValue)
        {
            return Parse(enumType, stringValue) != null;
        }

        /// <summary>
        /// Gives the member whose text is <paramref name="stringValue"/>, or null when none has it.
        /// </summary>
        public static object Parse(Type enumType, string stringValue)
        {
            return Enum.GetValues(enumType).Cast<Enum>().Where(item => GetStringValue(item) == stringValue)
                .Cast<object>().FirstOrDefault();
        }
    }
}
