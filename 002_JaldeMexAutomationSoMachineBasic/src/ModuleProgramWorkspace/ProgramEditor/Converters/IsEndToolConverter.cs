/*
 * A WPF value converter that returns true only for a ProgramElementTypes value that is one of nine
 * end markers, such as EndIf, EndWhile or EndCase. Any other value, including null or a value of
 * another type, returns false.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Converters
{
    public class IsEndToolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is ProgramElementTypes)
            {
                var elementType = (ProgramElementTypes)value;
                // For example, EndRepeatUntil yields true and EndDo yields true, while any element
                // type not listed here yields false.
                return ((elementType == ProgramElementTypes.EndDefinition)
                        || (elementType == ProgramElementTypes.EndFund)
                        || (elementType == ProgramElementTypes.EndHor)
                        || (elementType == ProgramElementTypes.EndRail)
                        || (elementType == ProgramElementTypes.EndDo)
                        || (elementType == ProgramElementTypes.EndWhile)
                        || (elementType == ProgramElementTypes.EndRepeatUntil)
                        || (elementType == ProgramElementTypes.EndIf)
                        || (elementType == ProgramElementTypes.EndCase));
            }

            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any binding that uses this converter must be one-way, because converting a value
            // back throws.
            throw new NotImplementedException();
        }
    }
}
