namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCompareProjects
{
    /// <summary>
    /// The parts of a hardware configuration that a project comparison lists: the I/O scanners,
    /// the bus coupler and the expansion modules 1 to 16 (values 11 to 26).
    /// </summary>
    public enum CompareProjectsType
    {
        ModbusSerialIoScanner_Master_Modbus,
        ModbusSerialIoScanner_Master_Modbus2,
        ModbusSerialIoScanner_Master_Cartridge_Modbus,
        ModbusSerialIoScanner_Master1_Cartridge_Modbus,
        ModbusSerialIoScanner_Master2_Modbus,
        ModbusSerialIoScanner_Master2_Modbus2,
        ModbusSerialIoScanner_Master2_Cartridge_Modbus,
        ModbusSerialIoScanner_Master2_Cartridge_Modbus2,
        ModbusTCPIoScanner_Master,
        ModbusTCPIoScanner_Master2,
        CouplerBusId,
        Module1,
        Module2,
        Module3,
        Module4,
        Module5,
        Module6,
        Module7,
        Module8,
        Module9,
        Module10,
        Module11,
        Module12,
        Module13,
        Module14,
        Module15,
        Module16
    }
}
