/*
 * Shows one bit of an integer value as its text and, on write-back, rebuilds the integer with that
 * bit set or cleared. Convert parses a parameter of the form "NAME:X<index>" and stores the source
 * value, the bit index and a flag in fields that ConvertBack reads. A write-back therefore uses
 * whatever the latest Convert on the same instance stored. The rebuilt integer is narrowed to
 * Int16 or UInt16 when the target type asks for it.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring.Converters
{
    internal class ExtractedBooleanToNumericConverter : IValueConverter
    {
        #region Member Variables
        private string _bitExtractionExpression;
        private int _bitExtractionSourceValue;
        private bool _isBitExtraction;
        private int _bitIndex;
        #endregion Member Variables

        #region Public Methods
        public object Convert(object value, Type targetType, Object parameter, CultureInfo culture)
        {
            // Reset first so that any failed parse leaves ConvertBack returning a plain boolean.
            _isBitExtraction = false;
            if (value != null && parameter != null)
            {
                _bitExtractionExpression = parameter.ToString().ToUpperInvariant();
                if (int.TryParse(value.ToString(), out _bitExtractionSourceValue)
                    &&
                    _bitExtractionExpression.Contains(":X"))
                {
                    // Example: "A:X3" splits into "A" and "3", giving bit 3; ":X3" keeps only "3"
                    // because empty entries are dropped, and "A:X3:X4" gives three parts, so both
                    // of those fail.
                    var expressions = _bitExtractionExpression.Split(new[] { ":X" }, StringSplitOptions.RemoveEmptyEntries);
                    if (expressions.Length == 2
                        &&
                        int.TryParse(expressions[1], out _bitIndex))
                    {
                        _isBitExtraction = true;
                        var bitValue = ValueTobaseNumberHelper.ExtractBitFromInt32(value.ToString(), _bitIndex);
                        if (!string.IsNullOrEmpty(bitValue))
                        { 
                             return bitValue.ToString();
                        }
                       
                    }
                }
            }
            // Reached when value or parameter is null, the value is not an integer, the index is
            // missing or not a number, or no bit text comes back.
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, Object parameter,
                                  CultureInfo culture)
        {
            if (value != null)
            {
                
                // String formattage of a digital value (ex 0 or 1)
                if (value.ToString() == @"0" || value.ToString() == @"1")
                { 
                    bool boolValue = (value.ToString() == @"1");
                    if (!_isBitExtraction)
                    {
                        return boolValue;
                    }
                    // Int16 and UInt16 targets, nullable or not, get their own replace helpers;
                    // every other target gets the Int32 result.
                    return targetType == typeof (Int16) || targetType == typeof (Int16?) ? (object) ValueTobaseNumberHelper.Int16ReplaceBit(_bitExtractionSourceValue, _bitIndex, boolValue) : targetType == typeof(UInt16) || targetType == typeof (UInt16?) ? (object) ValueTobaseNumberHelper.UInt16ReplaceBit(_bitExtractionSourceValue, _bitIndex, boolValue) : ValueTobaseNumberHelper.Int32ReplaceBit(_bitExtractionSourceValue, _bitIndex, boolValue);
                }
            }

            // Input other than "0" or "1" returns the stored source value unchanged, converted to
            // the target's width.
            return targetType == typeof (Int16) || targetType == typeof (Int16?) ? (object) System.Convert.ToInt16(_bitExtractionSourceValue) : targetType == typeof (UInt16) || targetType == typeof (UInt16?) ? (object) System.Convert.ToUInt16(_bitExtractionSourceValue) : _bitExtractionSourceValue;
        }
        #endregion Public Methods
    }
}
