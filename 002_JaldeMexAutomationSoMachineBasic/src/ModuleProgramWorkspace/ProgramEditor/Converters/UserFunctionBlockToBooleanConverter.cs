/*
 * Binds a function-block toolbox item's selection state to the editor's selected tool. Convert
 * reports true when the selected ladder element has the type given by the converter parameter and
 * a name equal to the item's TextBlock text. That text is kept in a field, and ConvertBack reads
 * it to create the new element or to restore the previous tool. ConvertBack therefore depends on
 * Convert having run first on the same instance, and one instance shared by several items holds
 * whichever name was converted last.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using Microsoft.Practices.ServiceLocation;

using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder.LadderProgram;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Converters
{
    /// <summary>
    /// Helper converter for mapping selected tool to a ui instruction in function block toolbox.
    /// </summary>
    public class UserFunctionBlockToBooleanConverter : IMultiValueConverter
    {
        #region Fields
        private string _userFunctionBlockName;
        #endregion

        #region Methods
        #region Implementation of IMultiValueConverter

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Exactly two values are required; any other shape, or a parameter that is not a
            // ProgramElementTypes, yields false.
            if (values != null && values.Length == 2 && values[0] is ILadderProgramElement && values[1] is TextBlock)
            {
                ILadderProgramElement ladderProgramElement = (ILadderProgramElement)values[0];
                _userFunctionBlockName = ((TextBlock)values[1]).Text;

                if (parameter is ProgramElementTypes)
                {
                    return ladderProgramElement.ElementType == (ProgramElementTypes)parameter && ladderProgramElement.ElementName == _userFunctionBlockName;
                }
            }
            return false;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            if (parameter is ProgramElementTypes && value is bool)
            {
                bool visibility = (bool)value;
                if (visibility)
                {
                    // The factory gets the type from the parameter and the stored name prefixed
                    // with %, so a name of "MyFb" becomes "%MyFb". The element and the name it
                    // reports are pushed back to the two bindings.
                    ILadderProgramElement ladderProgramElement = ServiceLocator.Current.GetInstance<IInstructionValidatorManager>().LadderProgramElementFactory((ProgramElementTypes)parameter, string.Format("%{0}", _userFunctionBlockName));
                    return new Object[]
                    {
                        ladderProgramElement,
                        ladderProgramElement.ElementName,
                    };
                }
                else
                {
                    //Restore to the selected tool so it will be the selected again
                    return new Object[]
                    {
                        ProgramEditorContext.SelectedTool,
                        _userFunctionBlockName
                    };
                }
            }
            // Without a ProgramElementTypes parameter or a bool value, both bindings receive the
            // enum's default member and its name.
            return new Object[]
            {
                default(ProgramElementTypes),
                default(ProgramElementTypes).ToString()
            };
        }
        #endregion
        #endregion
    }
}
