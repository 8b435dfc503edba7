/*
 * Picks the IValueConverter that a watch table uses to display an enumerated function-block
 * parameter. The first overload resolves a monitored expression to a parameter element of the
 * block and then delegates to the second. The second returns a converter specific to the block
 * type for the ObjType parameter of the read, write and write-read variable blocks, a general
 * enum-to-string monitoring converter for other enumeration parameters, and null otherwise.
 */
using System;
using System.Linq;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring.Converters;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters
{
    public class FbEnumToConverterConverter
    {
        /// <summary>
        /// Get the correct converter for a property displayed in the watchtable
        /// </summary>
        /// <param name="plcOject">The plc object</param>
        /// <param name="expression">The property path, including the FB instance name</param>
        /// <returns>Return the correct IValueConverter</returns>
        public static IValueConverter Converter(BasePlcObject plcOject, string expression)
        {
            var fbController = plcOject as IFunctionBlockMonitorable;
            if (fbController != null)
            {
                // Replace strips every occurrence of the address followed by a dot, leaving the
                // property path that is compared with the elements' visible names.
                var propertyPath = expression.Replace(string.Format("{0}.", plcOject.Address), string.Empty); // this expression is something like this: FB_read1.IOObj
                // The comparison ignores case. SingleOrDefault gives null when no element matches
                // and throws when two elements share the name.
                var functionBlockElement = fbController.GetMonitorableElements().SingleOrDefault(item => item.VisibleName.Equals(propertyPath, StringComparison.InvariantCultureIgnoreCase));
                // Only parameter elements get a converter, so other kinds and unmatched paths fall
                // through to null.
                if (functionBlockElement != null && functionBlockElement.KindOf == KindOfFunctionBlockElement.Parameter)
                {
                    var parameter = functionBlockElement as IFunctionBlockParameterElement;
                    return FbEnumToConverterConverter.Converter(fbController, parameter);
                }
            }
            // Objects that are not monitorable function blocks have no enum converter.
            return null;
        }

        /// <summary>
        /// Converter used, for each FB, to get the right enumeration converter (only for enumeration values)
        /// </summary>
        public static IValueConverter Converter(IFunctionBlock fb, IFunctionBlockParameterElement param)
        {
            if (fb != null && param != null)
            {
                if (param.IsEnumeration)
                {
                    // The ObjType id is compared case-sensitively.
                    if (param.Id == "ObjType")
                    {
                        // These is tests also match derived types, and the first test that matches
                        // wins.
                        if (fb is ReadVarBasic)
                        {
                            return new ReadVarObjectTypeEnumConverter();
                        }
                        if (fb is WriteVarBasic)
                        {
                            return new WriteVarObjectTypeEnumConverter();
                        }
                        if (fb is WriteReadVarBasic)
                        {
                            return new WriteReadVarObjectTypeEnumConverter();
                        }
                    }
                    // Reached for any other enumeration parameter, and for ObjType on a block of
                    // none of the three types.
                    return new ModuleProgramWorkspace.Monitoring.Converters.EnumToStringValueConverterForMonitoring();
                }
            }
            // Null for a missing block or parameter, or for a parameter that is not an
            // enumeration.
            return null;
        }

    }
}
