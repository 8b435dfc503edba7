// Stands in for Abt.Controls.SciChart's surface, line series, tick and label providers (plain stand-in: no chart drawing).
using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Media;
using Abt.Controls.SciChart.Model.DataSeries;

namespace Abt.Controls.SciChart.Visuals
{
    public class SciChartSurface : ContentControl
    {
        private ObservableCollection<global::Abt.Controls.SciChart.Visuals.RenderableSeries.IRenderableSeries> _renderableSeries = new ObservableCollection<global::Abt.Controls.SciChart.Visuals.RenderableSeries.IRenderableSeries>();

        /// <summary>The series the surface shows (kept, not drawn).</summary>
        public ObservableCollection<global::Abt.Controls.SciChart.Visuals.RenderableSeries.IRenderableSeries> RenderableSeries
        {
            get { return _renderableSeries; }
            // Null is swapped for an empty collection. This is a plain property, unlike SciChart's
            // dependency property, so it can't be a binding target and raises no change notice.
            set { _renderableSeries = value ?? new ObservableCollection<global::Abt.Controls.SciChart.Visuals.RenderableSeries.IRenderableSeries>(); }
        }
    }
}

namespace Abt.Controls.SciChart.Visuals.RenderableSeries
{
    public interface IRenderableSeries
    {
        IDataSeries DataSeries { get; set; }

        Color SeriesColor { get; set; }
    }

    public class FastLineRenderableSeries : Control, IRenderableSeries
    {
        public IDataSeries DataSeries { get; set; }

        public Color SeriesColor { get; set; }

        public ControlTemplate RolloverMarkerTemplate { get; set; }
    }
}

namespace Abt.Controls.SciChart.Visuals.Axes
{
    public abstract class TickProvider<T>
        where T : IComparable
    {
        public abstract T[] GetMajorTicks(IAxisParams axis);

        public abstract T[] GetMinorTicks(IAxisParams axis);
    }

    public abstract class LabelProviderBase
    {
        public virtual string FormatLabel(IComparable dataValue)
        {
            return dataValue == null ? string.Empty : dataValue.ToString();
        }

        public virtual string FormatCursorLabel(IComparable dataValue)
        {
            return FormatLabel(dataValue);
        }
    }
}
