// Stands in for Abt.Controls.SciChart's IChartSeriesViewModel, IDataSeries, XyDataSeries and DataSeriesColumn: series that store X/Y points.
using System;
using System.Collections.Generic;
using System.Linq;
using Abt.Controls.SciChart.Model.DataSeries;
using Abt.Controls.SciChart.Visuals.RenderableSeries;

namespace Abt.Controls.SciChart
{
    public interface IChartSeriesViewModel
    {
        IDataSeries DataSeries { get; set; }

        IRenderableSeries RenderSeries { get; set; }
    }
}

namespace Abt.Controls.SciChart.Model.DataSeries
{
    public enum DataSeriesColumn
    {
        X,
        Y
    }

    public interface IDataSeries
    {
        int Count { get; }

        IComparable XMax { get; }

        IComparable XMin { get; }

        void Clear();
    }

    public class XyDataSeries<TX, TY> : IDataSeries
        where TX : IComparable
        where TY : IComparable
    {
        private readonly List<TX> _x = new List<TX>();
        private readonly List<TY> _y = new List<TY>();

        public int Count
        {
            get { return _x.Count; }
        }

        public IList<TX> XValues
        {
            get { return _x.AsReadOnly(); }
        }

        public IList<TY> YValues
        {
            get { return _y.AsReadOnly(); }
        }

        public IComparable XMax
        {
            get { return _x.Count == 0 ? default(TX) : _x.Max(); }
        }

        public IComparable XMin
        {
            get { return _x.Count == 0 ? default(TX) : _x.Min(); }
        }

        public TY this[DataSeriesColumn column, int index]
        {
            get { return column == DataSeriesColumn.Y ? _y[index] : (TY)(object)_x[index]; }
        }

        public void Append(TX x, TY y)
        {
            _x.Add(x);
            _y.Add(y);
        }

        public void Clear()
        {
            _x.Clear();
            _y.Clear();
        }

        public int FindIndex(IComparable x, SearchMode searchMode)
        {
            int exact = _x.FindIndex(v => v.CompareTo(x) == 0);
            if (exact >= 0 || searchMode == SearchMode.Exact || _x.Count == 0)
            {
                return exact;
            }
            int below = _x.FindLastIndex(v => v.CompareTo(x) < 0);
            int above = _x.FindIndex(v => v.CompareTo(x) > 0);
            switch (searchMode)
            {
                case SearchMode.RoundDown:
                    return below;
                case SearchMode.RoundUp:
                    return above;
                default:
                    // Nearest here gives the last X below the value, or the first one above it
                    // when none is below, whichever is closer; SciChart picks the closer one.
                    return below < 0 ? above : below;
            }
        }
    }
}
