/*
 * Converts a CompareProjectsType into a header label for project comparison. The serial and TCP IO
 * scanner kinds each map to a localized format filled with a fixed pair of numbers. CouplerBusId
 * maps to the bus coupler header. Raw values 11 through 26 map to a numbered module label, and
 * anything else gives null. Conversion runs one way only.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCompareProjects;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.Converters
{
    class CompareProjectsTypeToHeaderLabelConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Stays null unless the numeric range check below matches.
            string label = null;
            // Unboxing cast: a value of another type throws InvalidCastException, and null throws
            // NullReferenceException.
            var compareProjectsType = (CompareProjectsType)value;
            if (compareProjectsType == CompareProjectsType.ModbusSerialIoScanner_Master_Cartridge_Modbus)
            {
                // The four cartridge kinds fill the format with (1,1), (1,2), (2,1) and (2,2) in
                // turn.
                return string.Format(LocalizationResources.TreeItemNameCartridgeModbusSerialIoScanner, 1, 1);
            }
            if (compareProjectsType == CompareProjectsType.ModbusSerialIoScanner_Master1_Cartridge_Modbus)
            {
                return string.Format(LocalizationResources.TreeItemNameCartridgeModbusSerialIoScanner, 1, 2);
            }
            if (compareProjectsType == CompareProjectsType.ModbusSerialIoScanner_Master2_Cartridge_Modbus)
            {
                return string.Format(LocalizationResources.TreeItemNameCartridgeModbusSerialIoScanner, 2, 1);
            }
            if (compareProjectsType == CompareProjectsType.ModbusSerialIoScanner_Master2_Cartridge_Modbus2)
            {
                return string.Format(LocalizationResources.TreeItemNameCartridgeModbusSerialIoScanner, 2, 2);
            }

            if (compareProjectsType == CompareProjectsType.ModbusTCPIoScanner_Master)
            {
                // The two TCP kinds use (1,1) and (1,2); the placeholders the format actually
                // shows are not set here.
                return string.Format(LocalizationResources.TreeItemNameModbusTcpIoScanner, 1, 1);
            }
            if (compareProjectsType == CompareProjectsType.ModbusTCPIoScanner_Master2)
            {
                return string.Format(LocalizationResources.TreeItemNameModbusTcpIoScanner, 1, 2);
            }

            if (compareProjectsType == CompareProjectsType.ModbusSerialIoScanner_Master_Modbus)
            {
                return string.Format(LocalizationResources.TreeItemNameModbusSerialIoScanner, 1, 1);
            }
            if (compareProjectsType == CompareProjectsType.ModbusSerialIoScanner_Master_Modbus2)
            {
                return string.Format(LocalizationResources.TreeItemNameModbusSerialIoScanner, 1, 2);
            }
            if (compareProjectsType == CompareProjectsType.ModbusSerialIoScanner_Master2_Modbus)
            {
                return string.Format(LocalizationResources.TreeItemNameModbusSerialIoScanner, 2, 1);
            }
            if (compareProjectsType == CompareProjectsType.ModbusSerialIoScanner_Master2_Modbus2)
            {
                return string.Format(LocalizationResources.TreeItemNameModbusSerialIoScanner, 2, 2);
            }
            if (compareProjectsType == CompareProjectsType.CouplerBusId)
            {
                // This header and the module label below come from this module's
                // Resources.LocalizationResources, not the common resources imported at the top.
                return Resources.LocalizationResources.BusCouplerTabItemHeader;
            }
            // Maps 11..26 to module numbers 1..16; for example, value 11 gives 11-11+1 = 1 and
            // value 26 gives 26-11+1 = 16.
            const int startValue = 11;
            var currentValue = (int)compareProjectsType;
            if (currentValue >= startValue && currentValue <= startValue + 15)
            {
                label = string.Format(Resources.LocalizationResources.ModuleReferenced, currentValue - startValue + 1);
            }
            // Null for values outside 11..26 that matched none of the cases above.
            return label;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
