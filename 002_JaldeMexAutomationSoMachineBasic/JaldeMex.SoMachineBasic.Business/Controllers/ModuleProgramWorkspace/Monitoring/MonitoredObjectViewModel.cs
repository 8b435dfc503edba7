using System;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Monitoring
{
    /// <summary>
    /// An operand of a program element shown online: its text and the PLC object read for it (a
    /// bit of a word is read through its word).
    /// </summary>
    public class MonitoredObjectViewModel
    {
        public MonitoredObjectViewModel(string expression, PlcObjects plcObjects)
        {
            Expression = expression ?? string.Empty;
            string address = OperandTypeHelpers.IsBitExtraction(Expression)
                ? Expression.Substring(0, Expression.LastIndexOf(":X", StringComparison.OrdinalIgnoreCase))
                : Expression;
            BaseObject = plcObjects == null ? null : plcObjects.GetPlcObject(address, false, true);
        }

        public string Expression { get; private set; }

        /// <summary>The PLC object read for the operand, or null for a constant or an unknown one.</summary>
        public BasePlcObject BaseObject { get; private set; }
    }
}
