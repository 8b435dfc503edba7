/*
 * Shows one bit of an integer value as "True" or "False" and, on write-back, puts a parsed boolean
 * into that bit of the stored integer. The parameter is first passed through the current project's
 * instruction conversion and then parsed as "NAME:X<index>". Convert keeps the source value and
 * the bit index in fields that ConvertBack reuses, so a write-back depends on the latest Convert
 * on the same instance.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring.Converters
{
    internal class ExtractedBooleanToStringConverter : IValueConverter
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
            _isBitExtraction = false;
            if (value != null && parameter != null)
            {
                // The project is fetched from the service locator on each call, so an
                // ISoMachineBasicContext must be registered before any conversion; uppercasing
                // lets a lowercase ":x" match.
                _bitExtractionExpression =
                    PlcObjects.ConvertInstructionFromBusCoupler(ServiceLocator.Current.GetInstance<ISoMachineBasicContext>().CurrentProject,
                                                                parameter.ToString()).ToUpperInvariant();
                if (int.TryParse(value.ToString(), out _bitExtractionSourceValue)
                    &&
                    _bitExtractionExpression.Contains(":X"))
                {
                    var expressions = _bitExtractionExpression.Split(new[] { ":X" }, StringSplitOptions.RemoveEmptyEntries);
                    if (expressions.Length == 2
                        &&
                        int.TryParse(expressions[1], out _bitIndex))
                    {
                        _isBitExtraction = true;
                        var bitValue = ValueTobaseNumberHelper.ExtractBitFromInt32(value.ToString(), _bitIndex);
                        if (!string.IsNullOrEmpty(bitValue))
                        {
                            // A "1" bit text maps to Boolean.TrueString and every other text maps
                            // to FalseString.
                            return bitValue.ToString() == @"1" ? Boolean.TrueString : Boolean.FalseString;
                        }
                    }
                }
            }
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetTypes, object parameter,
                                  CultureInfo culture)
        {
            bool result;
            // Boolean.TryParse accepts "True" or "False" in any letter case; "1" and "0" do not
            // parse and fall through to the unchanged value below.
            if (Boolean.TryParse((value != null ? value.ToString() : null), out result))
            {
                // No check of the extraction flag happens here, so any parsed boolean rewrites the
                // bit at the stored index, with Int16 and UInt16 targets using their own helpers.
                return targetTypes == typeof(Int16) || targetTypes == typeof(Int16?) ? (object) ValueTobaseNumberHelper.Int16ReplaceBit(_bitExtractionSourceValue, _bitIndex, result) : targetTypes == typeof(UInt16) || targetTypes == typeof(UInt16?) ? (object) ValueTobaseNumberHelper.UInt16ReplaceBit(_bitExtractionSourceValue, _bitIndex, result) : ValueTobaseNumberHelper.Int32ReplaceBit(_bitExtractionSourceValue, _bitIndex, result);
            }
            return targetTypes == typeof (Int16) || targetTypes == typeof (Int16?) ? (object) System.Convert.ToInt16(_bitExtractionSourceValue) : targetTypes == typeof (UInt16) || targetTypes == typeof (UInt16?) ? (object) System.Convert.ToUInt16(_bitExtractionSourceValue) : _bitExtractionSourceValue;
        }
        #endregion Public Methods
    }
}
