/*
 * Turns a selected index, a bound item and an optional item list into a border brush: the item
 * gets an opaque colour when it is the selected one and a transparent brush otherwise.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.Converters
{
    public class SelectedIndexToBorderBrushConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            bool isHighlighted = false;

            // With fewer than three values or an unset selection the brush stays transparent;
            // otherwise values[0] must be an int or the cast throws.
            if (values.Length > 2 && values[0] != DependencyProperty.UnsetValue)
            {
                int selectedDevice = (int)values[0];
                
                ObservableCollection<ModuleDeviceViewModel> dataSource = values[2] as ObservableCollection<ModuleDeviceViewModel>;
                int itemIndex = parameter is int ? (int)parameter : 0;
                if (dataSource != null)
                {
                    // With a list, the item's position decides, so a selection of 2 highlights the
                    // item at index 2 of the list.
                    isHighlighted = (selectedDevice == dataSource.IndexOf(values[1] as ModuleDeviceViewModel));
                }
                else if (values[1] is CpuDeviceViewModel)
                {
                    // Without a list, the CPU uses the reserved index -1 and the IO scanner uses
                    // -2.
                    isHighlighted = (selectedDevice == -1);
                }
                else if (values[1] is IoScannerDeviceViewModel)
                {
                    isHighlighted = (selectedDevice == -2);
                }
                else
                {
                    // Any other item is compared with the int converter parameter, or with 0 when
                    // the parameter is absent or not an int.
                    isHighlighted = (selectedDevice == itemIndex);
                }
            }
            return new SolidColorBrush(isHighlighted ? Color.FromArgb(255, 50, 173, 60) : Colors.Transparent);
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
