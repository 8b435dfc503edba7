/*
 * One-way binding converter that returns true for the Or, OrN, Xor and XorN element types and
 * false for everything else, including null.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Converters
{
    public class IsXorToolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is ProgramElementTypes)
            {
                ProgramElementTypes type = (ProgramElementTypes)value;
                // The plain Or variants count as well, so all four types are grouped under this
                // tool.
                return type == ProgramElementTypes.Or || type == ProgramElementTypes.OrN || type == ProgramElementTypes.Xor || type == ProgramElementTypes.XorN;
            }
            return false;
        }


        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
