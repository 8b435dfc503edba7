/*
 * WPF one-way converter that builds tooltip text for an assigned input or output that is already
 * in use, naming another usage of the same discrete IO.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Business.Resources;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.Converters
{
    public class AssignedIoToToolTipUsageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var item = value as AssignedIo;

            // Null, or an IO that is still available, gives no tooltip.
            if (item == null || item.IsAvailable)
                return string.Empty;

            var ioUsed = item.GetDiscretIo();

            if (ioUsed == null)
                return string.Empty;

            // The input or output format is picked by type and filled with the address and the
            // first usage that differs from the item's own description. First throws
            // InvalidOperationException if every usage equals that description.
            return string.Format(culture,
                                 item is AssignedInput
                                     ? LocalizationResources.InputAlreadyUsedBy
                                     : LocalizationResources.OutputAlreadyUsedBy, item.Address, ioUsed.Usages.First(x => !x.Equals(item.UsageDescription)));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
