using System;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;

namespace JaldeMex.Automation.SoMachineBasic.Business.Helpers
{
    /// <summary>
    /// Writes values typed in the online editors to the controller.
    /// </summary>
    public static class MonitorableValueHelper
    {
        /// <summary>
        /// Writes the value of the object's own address.
        /// </summary>
        public static void SetMonitorableFieldValue(BasePlcObject baseObject, string value)
        {
            SetMonitorableFieldValue(baseObject, baseObject.Address, value);
        }

        /// <summary>
        /// Writes the value of the expression (the object's address or one of its members). The
        /// object reports whether the controller took it; an address the controller does not
        /// hold is kept in WatchListHelper.InvalidAddress.
        /// </summary>
        public static void SetMonitorableFieldValue(object baseObject, string expression, string value)
        {
            var plcObject = baseObject as BasePlcObject;
            bool written = false;
            try
            {
                ConnectionPollingService.Instance.WriteValue(expression, value);
                WatchListHelper.Instance.InvalidAddress.Remove(expression);
                written = true;
            }
            catch (ArgumentException)
            {
                WatchListHelper.Instance.InvalidAddress.Add(expression);
            }
            catch (InvalidOperationException)
            {
                // Not connected: nothing was written.
            }

            if (plcObject != null)
            {
                if (written && string.Equals(plcObject.Address, expression, StringComparison.OrdinalIgnoreCase))
                {
                    plcObject.RuntimeValue = value;
                }

                plcObject.ReportValueStatus(value, written);
            }
        }
    }
}
