using System;
using System.Globalization;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring.Converters;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.MemoryManagement;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters
{
    /// <summary>
    /// Converter for ActionToTextConverter use in CompilingOption view / CompilingOptionViewModel
    /// </summary>
    public class ActionToTextConverter : IMultiValueConverter
    {

        #region Public Methods

        /// <summary>
        /// Converts source values to a value for the binding target. The data binding engine calls this method when it propagates the values from source bindings to the binding target.
        /// </summary>
        /// <param name="values">The array of values that the source bindings in the <see cref="T:System.Windows.Data.MultiBinding" /> produce. The value <see cref="F:System.Windows.DependencyProperty.UnsetValue" /> indicates that the source binding has no value to provide for conversion.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // An empty string is returned whenever the binding does not supply exactly two values of the expected types.
            string actionToText = string.Empty;
            // Expects values[0] as MemoryActionTypeEnum and values[1] as MemoryOptionTypeEnum; any
            // other type, including DependencyProperty.UnsetValue, yields the empty string.
            if (values.Length == 2 && values[0] is MemoryActionTypeEnum && values[1] is MemoryOptionTypeEnum)
            {
                var memoryActionTypeEnum = (MemoryActionTypeEnum)values[0];
                var memoryOptionTypeEnum = (MemoryOptionTypeEnum)values[1];
                // A Display action on the Target option is shown with the Download wording; the
                // remapping affects only the text, not any bound value.
                if (memoryActionTypeEnum == MemoryActionTypeEnum.Display && memoryOptionTypeEnum == MemoryOptionTypeEnum.Target) memoryActionTypeEnum = MemoryActionTypeEnum.Download;
                // Resource keys are built from the enum member name, e.g. "lblMemMgtUI" +
                // "Download"; renaming an enum member needs a matching resource key, or GetString
                // returns null and that slot of the sentence is left blank.
                var memoryActionTypeText = Resources.LocalizationResources.ResourceManager.GetString(string.Format("lblMemMgtUI{0}", memoryActionTypeEnum));
                var memoryOptionTypeText = Resources.LocalizationResources.ResourceManager.GetString(string.Format("lblMemMgtUI{0}", memoryOptionTypeEnum));
                // lblMemMgtUIActionSelect takes the action text as {0} and the option text as {1}.
                actionToText = string.Format(CultureInfo.CurrentCulture, LocalizationResources.lblMemMgtUIActionSelect, memoryActionTypeText, memoryOptionTypeText);
            }
            return actionToText;
        }

        /// <summary>
        /// Converts a binding target value to the source binding values.
        /// </summary>
        /// <param name="value">The value that the binding target produces.</param>
        /// <param name="targetTypes">The array of types to convert to. The array length indicates the number and types of values that are suggested for the method to return.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// An array of values that have been converted from the target value back to the source values.
        /// </returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only: a TwoWay binding would throw here.
            throw new System.NotImplementedException();
        }

        #endregion Public Methods
    }
}
