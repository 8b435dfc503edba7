/*
 * Converts integer I/O values to prefixed base-2 or base-16 strings and parses such strings back.
 * Convert picks the base from the parameter and records the value's width and signedness in
 * RealTargetType. ConvertBack uses that recorded type when the binding target type is object.
 * Unsigned values are reinterpreted bit for bit as signed before formatting, and ConvertBack
 * reverses this with casts.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.Converters
{
    public class AnalogIoValueToBaseNumberConverter : IValueConverter
    {
        /// <summary>
        /// This is state shared between Convert and ConvertBack on the same instance, so one
        /// converter instance serves one kind of value at a time.
        /// </summary>
        public Type RealTargetType { get; set; }
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Values that are not integers, not strings parsable as int and not already "16#"
            // strings are returned unchanged.
            if (value == null || !(value is int || value is short || value is uint || value is ushort || int.TryParse(value.ToString(), out int _) || value.ToString().StartsWith("16#")))
            {
                return value;
            }
            var representationPrefix = "2#";
            var representationBase = 2;
            var parameterString = string.Empty;
            // A numeric parameter is the base. With 16, the prefix becomes "16#", and a value
            // already in "16#" form is returned as is.
            if (parameter != null && int.TryParse(parameter.ToString(), out representationBase))
            {
                if (representationBase == 16)
                {
                    representationPrefix = "16#";
                    if (value.ToString().StartsWith("16#"))
                    {
                        return value;
                    }
                }
            }
            else
            {
                // int.TryParse sets its output to 0 when it fails, so the base is reset to 2. A
                // non-numeric parameter is read as a width name, "short" or "ushort".
                representationBase = 2;
                parameterString = parameter as string;
            }
            var stringValueToConvert = value as string;
            if (stringValueToConvert != null)
            {
                // Strings take the narrowest width that parses: "1000" fits in a short and is
                // formatted as 16-bit, while "40000" fails short and is formatted as 32-bit.
                if (short.TryParse(stringValueToConvert, out short _))
                {
                    RealTargetType = typeof(short);
                    return representationPrefix + ValueTobaseNumberHelper.ConvertFromInt16(stringValueToConvert, representationBase, true);
                }
                if (int.TryParse(stringValueToConvert, out int _))
                {
                    RealTargetType = typeof(int);
                    return representationPrefix + ValueTobaseNumberHelper.ConvertFromInt32(stringValueToConvert, representationBase, true);
                }
            }
            // This 32-bit path is skipped when the parameter forces a 16-bit width.
            if (!string.Equals(parameterString, "short") && !string.Equals(parameterString, "ushort"))
            {
                if (value is uint)
                {
                    RealTargetType = typeof(uint);
                    // The uint is reinterpreted bit for bit, so 4294967295 becomes -1 before it
                    // reaches the Int32 helper.
                    value = BitConverter.ToInt32(BitConverter.GetBytes((uint)value), 0);
                }
                else
                {
                    // A short is recorded here but is not an int, so it skips the 32-bit return
                    // and is formatted at the final 16-bit return.
                    RealTargetType = value is short ? typeof(short) : typeof(int);
                }
                if (value is int)
                {
                    return representationPrefix + ValueTobaseNumberHelper.ConvertFromInt32(value.ToString(), representationBase, true);
                }
            }
            if (value is ushort || string.Equals(parameterString, "ushort"))
            {
                try
                {
                    RealTargetType = typeof(ushort);
                    // The ushort is reinterpreted bit for bit as Int16, so 65535 becomes -1.
                    value = BitConverter.ToInt16(BitConverter.GetBytes(System.Convert.ToUInt16(value, culture)), 0);
                }
                catch (Exception)
                {
                    RealTargetType = typeof(short);
                    // A value outside 0..65535, such as -1, makes ToUInt16 throw, so the value is
                    // kept as an Int32 and recorded as short.
                    value = BitConverter.ToInt32(BitConverter.GetBytes(System.Convert.ToInt32(value, culture)), 0);
                }
            }
            return representationPrefix + ValueTobaseNumberHelper.ConvertFromInt16(value.ToString(), representationBase, true);
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Here the parameter must be a boxed int. A string parameter, which Convert accepts,
            // makes ConvertBack return the value unchanged.
            if (value == null || !(parameter is int && (int.TryParse(value.ToString(), out int _) || value.ToString().StartsWith("16#") || value.ToString().StartsWith("2#"))))
            {
                return value;
            }
            int representationBase;
            if (value.ToString().StartsWith("16#"))
            {
                value = value.ToString().Substring(3);
                representationBase = 16;
            }
            else if (value.ToString().StartsWith("2#"))
            {
                // Spaces are removed from binary text, so "2#1111 0000" parses as 11110000, which
                // is 240.
                value = value.ToString().Substring(2).Replace(" ", "");
                representationBase = 2;
            }
            else
            {
                // Plain digits carry no prefix, so they are parsed in the base given by the
                // parameter.
                representationBase = (int)parameter;
            }
            var valueString = value.ToString().ToUpper(CultureInfo.InvariantCulture);
            try
            {
                // The 16-bit branch is taken for short and ushort targets (nullable too), or for
                // an object target when the last Convert recorded a 16-bit type.
                if (targetType == typeof(short) || targetType == typeof(ushort) || targetType == typeof(short?) || targetType == typeof(ushort?) || targetType == typeof(object) && (RealTargetType == typeof(short) || RealTargetType == typeof(ushort)))
                {
                    var int16 = System.Convert.ToInt16(valueString, representationBase);
                    if (targetType == typeof(short) || targetType == typeof(short?) || targetType == typeof(object) && RealTargetType == typeof(short))
                    {
                        return int16;
                    }
                    // ToInt16 in base 16 accepts two's complement, so "16#FFFF" parses to -1 and
                    // this cast returns 65535.
                    return (ushort)int16;
                }
                var int32 = System.Convert.ToInt32(valueString, representationBase);
                if (targetType == typeof(int) || targetType == typeof(int?) || targetType == typeof(object) && RealTargetType == typeof(int))
                {
                    return int32;
                }
                // In C#'s default unchecked context this cast wraps, so -1 becomes 4294967295 for
                // uint targets.
                return (uint)int32;
            }
            catch (Exception)
            {
                // Bad digits or overflow, such as "16#XYZ", return UnsetValue, which tells WPF not
                // to update the source.
                return DependencyProperty.UnsetValue;
            }
        }
    }
}
