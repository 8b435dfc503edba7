/*
 * Turns a monitored PLC value and its expression into a "0"/"1" display string, and turns an
 * edited "0"/"1" back into a value to write. A bool value is shown directly. An expression ending
 * in ":X<n>" shows bit n of the integer value. Before that check, the expression goes through the
 * bus-coupler translation, and a reference to a user-defined function block output is replaced by
 * that output's compiled IO name. Convert stores the bit index, the source integer and whether bit
 * extraction applied in instance fields. ConvertBack uses them to rebuild the whole integer, so it
 * depends on the last Convert call on the same instance.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.UserDefineFunctionBlock;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;

using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring.
    Converters
{
    public class BooleanToNumericMultiConverter : IMultiValueConverter
    {
        private string _bitExtractionExpression;
        /// <summary>
        /// Integer read from the last converted value; it stays 0 when that value does not parse as
        /// an Int32.
        /// </summary>
        private int _bitExtractionSourceValue;
        private bool _isBitExtraction;
        private int _bitIndex;

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Reset on every call so that a non-bit expression makes ConvertBack return a plain
            // boolean rather than a rebuilt integer.
            _isBitExtraction = false;
            if (values != null && values.Length > 1 && values[0] != null)
            {
                var originalValue = values[0];
                var expression = values[1].ToString();

                // If translation throws, the untranslated text from values[1] is kept and
                // processing continues with it.
                try
                {
                    expression = PlcObjects.ConvertInstructionFromBusCoupler(
                        ServiceLocator.Current.GetInstance<ISoMachineBasicContext>().CurrentProject, values[1].ToString());
                }
                catch (Exception)
                {

                }

                // Booleans are returned before any expression handling, so a bool never sets the
                // bit-extraction state.
                if (originalValue is bool)
                {
                    return ((bool) values[0]) ? "1" : "0";
                }


                if (expression != null)
                {

                    var expressionAsString = expression.ToString();

                    UserDefineFunctionBlock userFB = SoMachineBasicContext.Instance.PlcObjects.GetPlcObject(expressionAsString, false, true) as UserDefineFunctionBlock;
                    if (userFB != null)
                    {
                        // Splitting on "<Address>." isolates the output name, for example address
                        // "A" and expression "A.Q" give ["", "Q"]; an expression without that
                        // prefix gives one part and is left unchanged.
                        string[] splitedEssentialName = expressionAsString.Split(new string[] { string.Format("{0}.", userFB.Address) }, StringSplitOptions.None);

                        if (splitedEssentialName.Length == 2 && !string.IsNullOrEmpty(splitedEssentialName[1]))
                        {
                            string outputName = splitedEssentialName[1];
                            // SingleOrDefault throws if two outputs share the name, and yields
                            // null when none matches.
                            var userFBOutput = userFB.Outputs.SingleOrDefault(output => output.Name.Equals(outputName));
                            if (userFBOutput != null)
                            {
                                expressionAsString = userFBOutput.MainCompiledIoName;
                            }
                        }
                    }


                    _bitExtractionExpression = expressionAsString.ToUpperInvariant();

                    // For example "w:x3" becomes "W:X3", splits into ["W", "3"] and gives bit
                    // index 3. With no ":X" there is one part, and a non-numeric suffix fails
                    // TryParse, so neither case counts as bit extraction.
                    var split = expressionAsString.ToUpperInvariant().Split(new [] { ":X" }, StringSplitOptions.RemoveEmptyEntries);
                    if (split.Length == 2 && int.TryParse(split[1], out _bitIndex))
                    {
                        _isBitExtraction = true;
                        // The raw integer is kept so ConvertBack can change just one bit and write
                        // the rest back unchanged.
                        int.TryParse(originalValue.ToString(), out _bitExtractionSourceValue);
                        return ValueTobaseNumberHelper.ExtractBitFromInt32(originalValue.ToString(), _bitIndex);
                    }
                }
            }
            
            // Non-bool values whose expression has no valid ":X<n>" suffix, and inputs that fail
            // the precondition, display as empty.
            return string.Empty;
        }

        public object[] ConvertBack(
            object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                // Only the exact strings "0" and "1" count as an edit; anything else writes the
                // stored source value back unchanged.
                if (value.ToString() == "0" || value.ToString() == "1")
                {
                    var b = value.ToString() == "1";                    
                    // Without bit extraction the source is itself boolean, so the parsed bool is
                    // written as is; the second binding never receives a value.
                    if (!_isBitExtraction)
                    {
                        return new object[] { b, Binding.DoNothing };
                    }

                    // The target type decides the integer width, so the rebuilt value matches the
                    // type of the bound source property.
                    if (targetTypes[0] == typeof(Int16) || targetTypes[0] == typeof(Int16?))
                    {
                        var shortReplaced = ValueTobaseNumberHelper.Int16ReplaceBit(_bitExtractionSourceValue, _bitIndex, b);
                        return new object[] { shortReplaced, Binding.DoNothing };
                    }

                    if (targetTypes[0] == typeof(UInt16) || targetTypes[0] == typeof(UInt16?))
                    {
                        var shortReplaced = ValueTobaseNumberHelper.UInt16ReplaceBit(_bitExtractionSourceValue, _bitIndex, b);
                        return new object[] { shortReplaced, Binding.DoNothing };
                    }

                    // Any other target type gets an Int32 result.
                    var replaced = ValueTobaseNumberHelper.Int32ReplaceBit(_bitExtractionSourceValue, _bitIndex, b);
                    return new object[] {replaced, Binding.DoNothing};
                }
            }

            // System.Convert throws OverflowException when the stored integer is outside the
            // 16-bit target range.
            if (targetTypes[0] == typeof(Int16) || targetTypes[0] == typeof(Int16?))
            {
                return new object[] { System.Convert.ToInt16(_bitExtractionSourceValue), Binding.DoNothing };
            }

            if (targetTypes[0] == typeof(UInt16) || targetTypes[0] == typeof(UInt16?))
            {
                return new object[] { System.Convert.ToUInt16(_bitExtractionSourceValue), Binding.DoNothing };
            }

            return new object[] { _bitExtractionSourceValue, Binding.DoNothing };
        }
    }
}
