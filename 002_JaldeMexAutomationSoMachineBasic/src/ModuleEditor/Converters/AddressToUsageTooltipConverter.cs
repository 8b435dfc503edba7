/*
 * Turns a PLC address string into tooltip text listing where that address is already used, or null
 * when there is nothing to show. Convert looks the address up in the shared SoMachineBasicContext
 * object list, joins the usages that pass its filter, and wraps them in an input or output message
 * chosen from the address text; ConvertBack is not supported, so this only works one way.
 */
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.Converters
{
    public class AddressToUsageTooltipConverter : IValueConverter
    {
        #region Public Methods And Operators

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null && value is string)
            {
                var address = value as string;
                BasePlcObject plcObject = SoMachineBasicContext.Instance.PlcObjects.GetPlcObject(address, false, true);

                if (null != plcObject && plcObject.Usages.Count > 0)
                {
                    string usages = string.Empty;

                    foreach (string usage in plcObject.Usages)
                    {
                        // Usages mentioning %PLS/%PWM, the localized FilteringUsage text or %FC
                        // are left out; each kept usage is followed by a space, so usages A and B
                        // give "A B ".
                        if (!usage.Contains("%PLS/%PWM") &&
                            !usage.Contains(JaldeMex.Automation.SoMachineBasic.Common.CommonResources.LocalizationResources.FilteringUsage) &&
                            !usage.Contains("%FC"))
                        {
                            usages += usage + " ";
                        }
                    }

                    // When every usage was filtered out, no tooltip is shown.
                    if (string.IsNullOrEmpty(usages))
                    {
                        return null;
                    }

                    if (address.Contains("%I"))
                    {
                        return string.Format(Resources.LocalizationResources.InputAlreadyUsed, usages);
                    }

                    if (address.Contains("%Q"))
                    {
                        return string.Format(Resources.LocalizationResources.OutputAlreadyUsed, usages);
                    }
                }
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
