// Stand-in for the LiveCharts library (not served by NuGet here): only the members this program uses.
using System;
using System.Collections;
using System.Collections.Generic;

namespace LiveCharts
{
    // The program only uses the non-generic list members: Add(object), Clear, Count, RemoveAt.
    public interface IChartValues : IList
    {
    }

    public class ChartValues<T> : List<T>, IChartValues
    {
        // Callers pass boxed numbers of other types (int, float, ...); convert them to T.
        int IList.Add(object value)
        {
            Add(value is T item ? item : (T)Convert.ChangeType(value, typeof(T)));
            return Count - 1;
        }
    }

    public interface ISeriesView
    {
        IChartValues Values { get; set; }
        int ScalesYAt { get; set; }
    }

    public class SeriesCollection : List<ISeriesView>
    {
    }

    public enum LegendLocation { None, Right }

    public enum ZoomingOptions { None }

    public enum AxisPosition { LeftBottom, RightTop }
}

namespace LiveCharts.Defaults
{
    public class ScatterPoint
    {
        public ScatterPoint(double x, double y) { X = x; Y = y; }
        public double X { get; set; }
        public double Y { get; set; }
    }

    public class ObservablePoint
    {
        public ObservablePoint(double x, double y) { X = x; Y = y; }
        public double X { get; set; }
        public double Y { get; set; }
    }
}
