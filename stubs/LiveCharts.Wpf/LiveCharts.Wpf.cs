// Stand-in for the LiveCharts.Wpf library (not served by NuGet here): only the members this program uses.
// The chart keeps its series and axes and draws line series as plain polylines.
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using LiveCharts.Wpf.Charts.Base;

namespace LiveCharts.Wpf.Charts.Base
{
    public abstract class Chart : Control
    {
        public static readonly DependencyProperty SeriesProperty = DependencyProperty.Register(nameof(Series), typeof(SeriesCollection), typeof(Chart),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));
        public static readonly DependencyProperty DisableAnimationsProperty = DependencyProperty.Register(nameof(DisableAnimations), typeof(bool), typeof(Chart));
        public static readonly DependencyProperty ZoomProperty = DependencyProperty.Register(nameof(Zoom), typeof(ZoomingOptions), typeof(Chart));
        public static readonly DependencyProperty ZoomingSpeedProperty = DependencyProperty.Register(nameof(ZoomingSpeed), typeof(double), typeof(Chart), new PropertyMetadata(0.8));
        public static readonly DependencyProperty LegendLocationProperty = DependencyProperty.Register(nameof(LegendLocation), typeof(LegendLocation), typeof(Chart));

        protected Chart()
        {
            // Code reads Series.Count before it assigns any series; a binding or setter replaces this.
            SetCurrentValue(SeriesProperty, new SeriesCollection());
            AxisX = new Collection<Axis>();
            AxisY = new Collection<Axis>();
        }

        public SeriesCollection Series { get => (SeriesCollection)GetValue(SeriesProperty); set => SetValue(SeriesProperty, value); }
        public bool DisableAnimations { get => (bool)GetValue(DisableAnimationsProperty); set => SetValue(DisableAnimationsProperty, value); }
        public ZoomingOptions Zoom { get => (ZoomingOptions)GetValue(ZoomProperty); set => SetValue(ZoomProperty, value); }
        public double ZoomingSpeed { get => (double)GetValue(ZoomingSpeedProperty); set => SetValue(ZoomingSpeedProperty, value); }
        public LegendLocation LegendLocation { get => (LegendLocation)GetValue(LegendLocationProperty); set => SetValue(LegendLocationProperty, value); }
        public Collection<Axis> AxisX { get; }
        public Collection<Axis> AxisY { get; }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // Code indexes AxisX[0] and AxisY[0], also on charts whose XAML declares no axis.
            if (AxisX.Count == 0) AxisX.Add(new Axis());
            if (AxisY.Count == 0) AxisY.Add(new Axis());
            // As logical children the axes inherit the DataContext for their Labels/LabelFormatter bindings.
            foreach (var axis in AxisX.Concat(AxisY)) AddLogicalChild(axis);
        }

        // Redraws with the current series values; the arguments only matter for the animated original.
        public void Update(bool restartView = false, bool force = false) => InvalidateVisual();
    }
}

namespace LiveCharts.Wpf
{
    public class CartesianChart : Chart
    {
        protected override void OnRender(DrawingContext dc)
        {
            var area = new Rect(RenderSize);
            dc.DrawRectangle(Background ?? Brushes.Transparent, null, area);
            if (Series == null) return;
            dc.PushClip(new RectangleGeometry(area));
            // Only LineSeries are drawn. ColumnSeries and ScatterSeries are skipped, as are axes,
            // labels, gridlines, titles and the legend, whereas LiveCharts draws all of these.
            foreach (var series in Series.OfType<LineSeries>())
            {
                // Only boxed double values are plotted, at evenly spaced x positions. Int values
                // or ObservablePoint items are dropped here, whereas LiveCharts plots them.
                var values = series.Values?.OfType<double>().ToList();
                if (values == null || values.Count < 2) continue;
                // Scale into the series' Y axis limits where set, otherwise into the values' range.
                var axis = series.ScalesYAt < AxisY.Count ? AxisY[series.ScalesYAt] : null;
                double min = axis != null && !double.IsNaN(axis.MinValue) ? axis.MinValue : values.Min();
                double max = axis != null && !double.IsNaN(axis.MaxValue) ? axis.MaxValue : values.Max();
                double range = max > min ? max - min : 1;
                var line = new StreamGeometry();
                using (var ctx = line.Open())
                {
                    for (int i = 0; i < values.Count; i++)
                    {
                        // Points are joined by straight segments, and LineSmoothness, Fill and
                        // PointGeometry are ignored. LiveCharts curves the line by LineSmoothness,
                        // fills under it and draws point markers.
                        var p = new Point(area.Width * i / (values.Count - 1), area.Height * (1 - (values[i] - min) / range));
                        if (i == 0) ctx.BeginFigure(p, false, false);
                        else ctx.LineTo(p, true, false);
                    }
                }
                line.Freeze();
                dc.DrawGeometry(null, new Pen(series.Stroke ?? Foreground, series.StrokeThickness), line);
            }
            dc.Pop();
        }
    }

    public class Axis : FrameworkElement
    {
        public static readonly DependencyProperty LabelsProperty = DependencyProperty.Register(nameof(Labels), typeof(string[]), typeof(Axis));
        public static readonly DependencyProperty LabelFormatterProperty = DependencyProperty.Register(nameof(LabelFormatter), typeof(Func<double, string>), typeof(Axis));

        public string Title { get; set; }
        // NaN = take the limit from the values.
        public double MinValue { get; set; } = double.NaN;
        public double MaxValue { get; set; } = double.NaN;
        public Separator Separator { get; set; } = new Separator();
        public AxisPosition Position { get; set; }
        public string[] Labels { get => (string[])GetValue(LabelsProperty); set => SetValue(LabelsProperty, value); }
        public Func<double, string> LabelFormatter { get => (Func<double, string>)GetValue(LabelFormatterProperty); set => SetValue(LabelFormatterProperty, value); }
    }

    // The axis gridlines.
    public class Separator
    {
        public double StrokeThickness { get; set; } = 1;
    }

    public class LineSeries : ISeriesView
    {
        public string Title { get; set; }
        public IChartValues Values { get; set; }
        public int ScalesYAt { get; set; }
        public Brush Stroke { get; set; }
        public Brush Fill { get; set; }
        public Brush PointForeground { get; set; }
        public double StrokeThickness { get; set; } = 2;
        public Geometry PointGeometry { get; set; }
        public double PointGeometrySize { get; set; } = 8;
        public double LineSmoothness { get; set; } = 0.7;
    }

    public class ColumnSeries : ISeriesView
    {
        public string Title { get; set; }
        public IChartValues Values { get; set; }
        public int ScalesYAt { get; set; }
        public Brush Fill { get; set; }
    }

    public class ScatterSeries : ISeriesView
    {
        public string Title { get; set; }
        public IChartValues Values { get; set; }
        public int ScalesYAt { get; set; }
        public Brush Fill { get; set; }
        public double MinPointShapeDiameter { get; set; } = 10;
        public double MaxPointShapeDiameter { get; set; } = 15;
    }

    public static class DefaultGeometries
    {
        // No point marker.
        public static readonly Geometry None = null;
    }
}
