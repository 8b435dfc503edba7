using System;
using System.Globalization;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;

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
            catch (FormatException)
            {
                // The controller refused the value for that object: nothing was written.
            }

            if (plcObject != null)
            {
                if (written && string.Equals(plcObject.Address, expression, StringComparison.OrdinalIgnoreCase))
                {
                    plcObject.Value = value;
                }

                plcObject.ReportValueStatus(value, written);
            }
        }

        /// <summary>The four bytes of a float, least significant first.</summary>
        public static byte[] GetByteFromFloat(float value)
        {
            return BitConverter.GetBytes(value);
        }

        /// <summary>The float of four bytes given most significant first.</summary>
        public static float GetFloatFromByte(byte byte3, byte byte2, byte byte1, byte byte0)
        {
            return BitConverter.ToSingle(new[] { byte0, byte1, byte2, byte3 }, 0);
        }

        public static string GetMonitorableValue(object baseObject, string propertyName)
        {
            string structureName;
            return GetMonitorableValue(baseObject, propertyName, out structureName);
        }

        /// <summary>
        /// The online value of a member of the object (its "Value" for a single object, a
        /// parameter of a function block), as text; the structure is the object's address.
        /// </summary>
        public static string GetMonitorableValue(object baseObject, string propertyName, out string structureName)
        {
            var plcObject = baseObject as BasePlcObject;
            structureName = plcObject == null ? string.Empty : plcObject.Address;

            var block = baseObject as IFunctionBlock;
            var parameter = block == null ? null : block.Parameters.OfType<IFunctionBlockParameterElement>().FirstOrDefault(p => string.Equals(p.RuntimeValuePropertyName, propertyName, StringComparison.OrdinalIgnoreCase));
            if (parameter != null)
            {
                return Convert.ToString(parameter.RuntimeValue ?? parameter.Value, CultureInfo.InvariantCulture);
            }

            if (plcObject != null && propertyName == "Value")
            {
                return plcObject.Value;
            }

            var property = baseObject == null ? null : baseObject.GetType().GetProperty(propertyName);
            return property == null ? string.Empty : Convert.ToString(property.GetValue(baseObject), CultureInfo.InvariantCulture);
        }
    }
}
