/*
 * Joins the values of a multi-binding into one space-separated tooltip and picks the number format
 * from the application-wide hexadecimal monitoring setting, read from the service locator. In
 * decimal mode, strings that HexaHelper recognizes as hexadecimal are turned into decimal
 * integers. In hexadecimal mode, integer values and strings that parse as integers are written
 * with a "16#" prefix through ValueTobaseNumberHelper. Values matching neither case keep their
 * ToString text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using System.Windows.Data;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters
{
    /// <summary>
    /// Converter used to transform the colection of commas separated values from MonitoringItem.ToolTip
    /// into a string separated by space
    /// </summary>
    public class MonitoringToolTipConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var toolTipParts = new List<string>();
            // The setting is read on each conversion, so a change applies when the binding is next
            // evaluated.
            var useHexadecimal = ServiceLocator.Current.GetInstance<ISoMachineBasicContext>().ApplicationContext.AreMonitoredValuesInHexadecimal;
            // Null values are skipped, so they add neither a part nor a separator.
            foreach (var v in values.Where(v => v != null))
            {
                var value = v.ToString();
                if (!useHexadecimal)
                {
                    if (HexaHelper.IsAHexadecimal(value))
                    {
                        short outResult;
                        int outResult2;
                        // The 16-bit conversion is tried first and the 32-bit one only if it
                        // fails. A value that fits neither is kept as written.
                        if (HexaHelper.HexaToInt(value, out outResult))
                        {
                            toolTipParts.Add(outResult.ToString(CultureInfo.InvariantCulture));
                        }
                        else if (HexaHelper.HexaToDInt(value, out outResult2))
                        {
                            toolTipParts.Add(outResult2.ToString(CultureInfo.InvariantCulture));
                        }
                        else
                        {
                            toolTipParts.Add(value);
                        }
                    }
                    else
                    {
                        toolTipParts.Add(value);
                    }
                }
                else if (v is uint || v is int)
                {
                    // Both int and uint go through the 32-bit helper using their text form.
                    toolTipParts.Add(string.Format("16#{0}", ValueTobaseNumberHelper.ConvertFromInt32(value, 16)));
                }
                else if (v is short || v is ushort)
                {
                    // Both short and ushort go through the 16-bit helper using their text form.
                    toolTipParts.Add(string.Format("16#{0}", ValueTobaseNumberHelper.ConvertFromInt16(value, 16)));
                }
                else if (v is string)
                {
                     int outResult2;
                     short outResult3;
                     // Both parses use the current culture's integer format.
                     bool int32conversion = int.TryParse(value, out outResult2);
                     bool int16conversion = Int16.TryParse(value, out outResult3);
                     // Int16 is preferred: "100" fits both types and uses the 16-bit helper, while
                     // "70000" fails Int16 and uses the 32-bit helper. The parsed number's
                     // invariant text is what gets passed.
                     if (int16conversion)
                     {
                         toolTipParts.Add(string.Format("16#{0}", ValueTobaseNumberHelper.ConvertFromInt16(outResult3.ToString(CultureInfo.InvariantCulture), 16)));
                     }
                     else if (int32conversion)
                     {
                         toolTipParts.Add(string.Format("16#{0}", ValueTobaseNumberHelper.ConvertFromInt32(outResult2.ToString(CultureInfo.InvariantCulture), 16)));
                     }
                     else
                     {
                         toolTipParts.Add(value);
                     }
                }                
                else
                {
                    // Other types, such as long, byte or floating values, keep their ToString text
                    // even in hexadecimal mode.
                    toolTipParts.Add(value);
                }
            }
            // Each part is followed by a space, so a non-empty result ends with a trailing space,
            // and an input with no non-null values gives the empty string.
            return toolTipParts.Aggregate(string.Empty, (current, t) => current + t + " ");
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }

        #endregion
    }
}
