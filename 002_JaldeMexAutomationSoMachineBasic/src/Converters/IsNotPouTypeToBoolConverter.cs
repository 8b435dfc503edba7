using System;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.UserFunction;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.UserFunctionBlock;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using System.Windows.Data;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters
{
    /// <summary>
    /// Converter to not activate a particular tab item in the tabmain header tabbed view.
    /// If the tabitem pou type corresponds to the converter parameter, tab item is not activable.
    /// </summary>

    public class IsNotPouTypeToBoolConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Convert pou type to bool
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>converted boolean value </returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The parameter must be a boxed PouType; a null or other type throws here.
            var pouType = (PouType)parameter;
            // Returns false only when the controller type matches the requested POU type; every
            // other combination, including a null value, is true.
            if (pouType == PouType.Transition && value is TransitionPouController) return false;
            if (pouType == PouType.Step && value is StepPouController && !(value is TransitionPouController)) return false;
            if (pouType == PouType.Grafcet && value is GrafcetController) return false;
            if (pouType == PouType.IlLadder && value is IlLadderController) return false;
            if (pouType == PouType.UserFunctionBlock && value is UserFunctionBlockPouController) return false;
            if (pouType == PouType.UserFunction && value is UserFunctionPouController) return false;
            return true;
        }

        /// <summary>
        /// Convert Back
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only; a two-way binding would throw.
            throw new NotImplementedException();
        }

        #endregion
    }
}
