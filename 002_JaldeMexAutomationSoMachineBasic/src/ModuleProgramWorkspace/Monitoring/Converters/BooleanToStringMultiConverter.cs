/*
 * Turns a monitored value and its expression text into "True", "False" or an empty string for a
 * two-way multi-binding, and writes an edited "True"/"False" back. A bool value is shown as it is.
 * An integer value is shown as one of its bits when the expression ends in ":X" plus a bit index;
 * for a user-defined function block output, the output's compiled name is checked instead of the
 * expression. Convert stores the integer, the bit index and whether a bit was extracted in fields,
 * and ConvertBack reads them. So ConvertBack must follow a Convert on the same instance, and it
 * reflects only the most recent one.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring.Converters
{
    #region Using Directives

    using System;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Data;
    using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
    using JaldeMex.Automation.SoMachineBasic.Entities;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.UserDefineFunctionBlock;
    using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock;

    #endregion

    public class BooleanToStringMultiConverter : IMultiValueConverter
    {
        #region Private Member

        /// <summary>
        /// Integer parsed from values[0] in the latest Convert. TryParse leaves it 0 when parsing
        /// fails, so it only matters while _isBitExtraction is true.
        /// </summary>
        private int _bitExtractionSourceValue;
        /// <summary>
        /// Cleared at the start of every Convert and set only once a bit index parses. ConvertBack
        /// uses it to choose between writing a bool and writing a rebuilt integer.
        /// </summary>
        private bool _isBitExtraction;

        /// <summary>
        /// Bit index parsed from the text after ":X"; each TryParse attempt overwrites it, with 0
        /// on failure.
        /// </summary>
        private int _bitIndex;

        #endregion

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            _isBitExtraction = false;

            // Needs at least two values, the value first and the expression second, and the value
            // must not be null; otherwise the result is an empty string.
            if (values != null && (values.Length > 1) && (values[0] != null))
            {
                var firtExpressionValue = values[0];
                var expression = values[1];

                if (firtExpressionValue is bool)
                {
                    return ((bool)firtExpressionValue).ToString();
                }
                else if (int.TryParse(firtExpressionValue.ToString(), out _bitExtractionSourceValue))
                {
                    if (expression != null)
                    {
                        // When the expression names a user-defined function block output, it is
                        // swapped for that output's compiled name before the bit suffix is sought.
                        // For example, with block address "F1" and expression "F1.Q", splitting on
                        // "F1." gives "" and "Q", so output "Q" is looked up by exact name.
                        var userDefineFunctionBlock =
                            SoMachineBasicContext.Instance.PlcObjects.GetPlcObject(
                                expression.ToString(), false, true) as UserDefineFunctionBlock;
                        if (userDefineFunctionBlock != null)
                        {
                            var udfbOutputSplit =
                                expression.ToString().Split(
                                    new[] { string.Format("{0}.", userDefineFunctionBlock.Address) },
                                    StringSplitOptions.None);
                            if ((udfbOutputSplit.Length == 2) && (!string.IsNullOrEmpty(udfbOutputSplit[1])))
                            {
                                var outputName = udfbOutputSplit[1];
                                // SingleOrDefault throws if more than one output carries this
                                // name; when no output matches, the original expression is kept.
                                var udfbOutput =
                                    userDefineFunctionBlock.Outputs.SingleOrDefault(
                                        output => output.Name.Equals(outputName));
                                if (udfbOutput != null)
                                {
                                    expression = udfbOutput.MainCompiledIoName;
                                }
                            }
                        }

                        // Upper-casing lets ":x" match too. For "W5:X3" the split gives "W5" and
                        // "3", so bit 3 is used; any other part count, such as no suffix or a
                        // second ":X", shows an empty string.
                        var splitAddres =
                            expression.ToString().ToUpperInvariant().Split(new[] { ":X" },
                                StringSplitOptions.RemoveEmptyEntries);
                        if (splitAddres.Length == 2)
                        {
                            if (int.TryParse(splitAddres[1], out _bitIndex))
                            {
                                // Set before the bit is read, so an empty helper result still
                                // leaves ConvertBack in bit mode while Convert returns an empty
                                // string.
                                _isBitExtraction = true;
                                var bit =
                                    ValueTobaseNumberHelper.ExtractBitFromInt32(firtExpressionValue.ToString(), _bitIndex);
                                if (!string.IsNullOrEmpty(bit))
                                {
                                    if (bit.Equals("1"))
                                    {
                                        return bool.TrueString;
                                    }
                                    else
                                    {
                                        return bool.FalseString;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return string.Empty;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            bool boolValue;
            // Text that is not "True" or "False" in any letter case leaves a bool source as it is,
            // and makes the code rebuild the source integer and return it unchanged.
            if (Boolean.TryParse((value != null) ? value.ToString() : null, out boolValue))
            {
                // Without bit extraction the parsed bool goes straight to the value source, and
                // Binding.DoNothing leaves the Expression source untouched.
                if (!_isBitExtraction)
                {
                    return new object[] { boolValue, Binding.DoNothing };
                }

                // With bit extraction, the stored integer, the bit index and the new bool go to
                // the helper that matches the value source type: Int16, UInt16, or Int32 for any
                // other type.
                if (targetTypes[0] == typeof(Int16) || targetTypes[0] == typeof(Int16?))
                {
                    var result = ValueTobaseNumberHelper.Int16ReplaceBit(_bitExtractionSourceValue, _bitIndex, boolValue);
                    return new object[] { result, Binding.DoNothing };
                }
                else if (targetTypes[0] == typeof(UInt16) || targetTypes[0] == typeof(UInt16?))
                {
                    var result = ValueTobaseNumberHelper.UInt16ReplaceBit(_bitExtractionSourceValue, _bitIndex, boolValue);
                    return new object[] { result, Binding.DoNothing };
                }

                var intResult = ValueTobaseNumberHelper.Int32ReplaceBit(_bitExtractionSourceValue, _bitIndex, boolValue);
                return new object[] { intResult, Binding.DoNothing };
            }

            if (!_isBitExtraction)
            {
                return new object[] { Binding.DoNothing, Binding.DoNothing };
            }

            // System.Convert throws OverflowException if the stored integer is outside the range
            // of the 16-bit target type.
            if (targetTypes[0] == typeof(Int16) || targetTypes[0] == typeof(Int16?))
            {
                return new object[] { System.Convert.ToInt16(_bitExtractionSourceValue), Binding.DoNothing };
            }
            else if (targetTypes[0] == typeof(UInt16) || targetTypes[0] == typeof(UInt16?))
            {
                return new object[] { System.Convert.ToUInt16(_bitExtractionSourceValue), Binding.DoNothing };
            }

            return new object[] { _bitExtractionSourceValue, Binding.DoNothing };
        }
    }
}
