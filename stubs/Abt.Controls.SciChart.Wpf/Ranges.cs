// Stands in for Abt.Controls.SciChart's IRange, DoubleRange and IAxisParams: an axis and its visible range.
using System;

namespace Abt.Controls.SciChart
{
    public interface IRange
    {
        IComparable Min { get; }

        IComparable Max { get; }
    }

    public class DoubleRange : IRange
    {
        public DoubleRange(double min, double max)
        {
            Min = min;
            Max = max;
        }

        public double Min { get; set; }

        public double Max { get; set; }

        public double Diff
        {
            get { return Max - Min; }
        }

        IComparable IRange.Min
        {
            get { return Min; }
        }

        IComparable IRange.Max
        {
            get { return Max; }
        }
    }

    public interface IAxisParams
    {
        IRange VisibleRange { get; set; }
    }

    public enum SearchMode
    {
        Exact,
        Nearest,
        RoundDown,
        RoundUp
    }
}
