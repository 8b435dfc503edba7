/*
 * One-way binding converter that reports whether a program element type is a function-block tool.
 * It returns true when the factory manager recognizes the type or when the type is in a fixed
 * list, and false for every other value, null included.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Converters
{
    public class IsFunctionBlockToolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is ProgramElementTypes)
            {
                // The factory manager is asked first. The fixed list below adds further types, so
                // a type counts as a function block if either check accepts it.
                if (FunctionBlockFactoryManager.Instance.IsFunctionBlock((ProgramElementTypes)value))
                {
                    return true;
                }

                // Only reached for enum values the factory manager rejected.
                ProgramElementTypes type = (ProgramElementTypes)value;
                if (type == ProgramElementTypes.PidFb ||
                    type == ProgramElementTypes.FastCounter ||
                    type == ProgramElementTypes.UpDownCounter ||
                    type == ProgramElementTypes.HighSpeedCounter ||
                    type == ProgramElementTypes.Pto ||
                    type == ProgramElementTypes.TMFilter ||
                    type == ProgramElementTypes.FbStDebugToolbox ||
                    type == ProgramElementTypes.FBMove ||
                    type == ProgramElementTypes.FbStExtendedMathAndLogicalToolbox ||
                    type == ProgramElementTypes.FbStFilters ||
                    type == ProgramElementTypes.FbStMotionControlAdvancedToolbox ||
                    type == ProgramElementTypes.FbStPidToolbox)
                {
                    return true;
                }
            }
            // Non-enum input, including null, yields false rather than an error, so a binding with
            // no value simply reads as not a function block.
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The converter is one-way; a binding that tries to write back gets this exception.
            throw new NotSupportedException();
        }
    }
}
