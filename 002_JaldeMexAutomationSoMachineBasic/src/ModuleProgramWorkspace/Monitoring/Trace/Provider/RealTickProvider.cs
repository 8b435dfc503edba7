/*
 * A tick provider for double axes that spreads a fixed number of evenly spaced major ticks across
 * the visible range and draws no minor ticks.
 */
using Abt.Controls.SciChart;
using Abt.Controls.SciChart.Visuals.Axes;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring.Trace.Provider
{
  public class RealTickProvider : TickProvider<double>
  {
    private readonly int _majorTickCount;

    #region Public constructors

    public RealTickProvider(int tickCount)
    {
      _majorTickCount = tickCount;
    }

    #endregion

    #region Overrides of TickProvider<double>

    public override double[] GetMajorTicks(IAxisParams axis)
    {
      var visibleRange = (DoubleRange)axis.VisibleRange;
      var majorTicks = new double[_majorTickCount + 1];

      // The range is split into _majorTickCount intervals, which gives count + 1 ticks including
      // both ends; for a 0..10 range and a count of 5, step is 2 and the ticks are 0, 2, 4, 6, 8,
      // 10.
      double step = visibleRange.Diff / _majorTickCount;
      double val = visibleRange.Min;

      for (int i = 0; i < _majorTickCount + 1; i++)
      {
        majorTicks[i] = val + (step * i);
      }
  
      return majorTicks;
    }

    public override double[] GetMinorTicks(IAxisParams axis)
    {
      // ignore the minor ticks
      return new double[0];
    }

    #endregion
  }
}
