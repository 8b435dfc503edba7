/*
 * A chart axis label formatter that shows each numeric axis value with exactly one decimal place,
 * on both the axis and the cursor.
 */
using System;
using System.Globalization;
using Abt.Controls.SciChart.Visuals.Axes;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring.Trace.LabelProvider
{
  public class RealChartLabelProvider : LabelProviderBase
  {
    #region Overrides of LabelProviderBase

    /// <summary>
    /// The value is converted to double using the current culture, and string.Format without a
    /// provider also uses that culture's decimal separator, so 2.36 becomes "2.4" or "2,4".
    /// </summary>
    public override string FormatLabel(IComparable dataValue)
    {
      // Display the label as double 0.0 format
      return string.Format("{0:0.0}", (double)Convert.ChangeType(dataValue, typeof(double), CultureInfo.CurrentCulture));
    }

    public override string FormatCursorLabel(IComparable dataValue)
    {
     
      // Cursor labels deliberately use the same one-decimal format as the axis labels.
      return FormatLabel(dataValue);
    }

    #endregion
  }
}
