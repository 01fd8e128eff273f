/*
 * Compiles two chart methods of the telemetry tab from the sources beside a small chart model of
 * lists, arrays and plain fields, then checks what they leave behind. One test checks the gear
 * axis's visibility after updateDiagram3 switches from one scenario to another. The other checks
 * the value drawScatter returns when five samples are too few for a polynomial fit.
 */
using System;
using Xunit;

namespace TeamTelemetry.Tests
{
    // The telemetry tab's charts of a loaded measurement (TabWindow.TelemetryCharts.cs updateDiagram3, TabWindow.SetupTab.cs drawScatter).
    public class TelemetryChartTests
    {
        /// <summary>
        /// Members both tests share: axes with settable title, visibility, bounds and separator, a
        /// chart holding one X axis and two Y axes, and the distance field.
        /// </summary>
        private const string Chart = @"
            public enum Visibility { Visible, Hidden, Collapsed }
            public class Separator { public double StrokeThickness; }
            public class Axis { public string Title; public Visibility Visibility; public double MinValue, MaxValue; public Separator Separator = new Separator(); }
            public class Chart { public List<Axis> AxisX = new List<Axis> { new Axis() }, AxisY = new List<Axis> { new Axis(), new Axis() }; public void Update() { } }
            public class Series { public List<object> Values = new List<object>(); public int ScalesYAt; }
            int distance;";

        [Fact]
        public void GearAxisShowsAfterThrottleAndBrake()
        {
            var probe = SourceMethod.Compile(SourceMethod.Cut("TabWindow.TelemetryCharts.cs", "updateDiagram3") + Chart + @"
                Series[] SeriesCollectionTelemetry3 = { new Series(), new Series() };
                Chart myTelemetry3 = new Chart();
                int telemetryScenariosSelection3;
                double[] mR_app = new double[1], mR_brk = new double[1], mR_engine = new double[1], mR_gear = new double[1];",
                "System", "System.Collections.Generic");

            // Scenario 0 and then scenario 1 run on the same chart, so the check sees the axis
            // state the second call leaves after the first.
            probe["telemetryScenariosSelection3"] = 0;
            probe.Call("updateDiagram3");
            probe["telemetryScenariosSelection3"] = 1;
            probe.Call("updateDiagram3");

            dynamic chart = probe["myTelemetry3"];
            // AxisY[1] is the chart's second Y axis. Its Visibility belongs to the compiled enum,
            // so it is compared by name.
            Assert.Equal("Visible", ((object)chart.AxisY[1].Visibility).ToString());
        }

        [Fact]
        public void FiveTemperaturesGiveNoFit()
        {
            // MathNet 4.15's Fit.Polynomial throws this for fewer samples than the order plus one.
            var probe = SourceMethod.Compile(SourceMethod.Cut("TabWindow.SetupTab.cs", "drawScatter") + Chart + @"
                public class ScatterPoint { public ScatterPoint(double x, double y) { } }
                public static class MathNet
                {
                    public static class Numerics
                    {
                        public static class LinearRegression { public enum DirectRegressionMethod { QR } }
                        public static class Fit
                        {
                            public static double[] Polynomial(double[] x, double[] y, int order, LinearRegression.DirectRegressionMethod method)
                            {
                                if (x.Length <= order)
                                {
                                    throw new ArgumentException(""A regression of the requested order requires at least "" + (order + 1) + "" samples."");
                                }
                                return new double[order + 1];
                            }
                        }
                    }
                }
                Series[] SeriesCollectionTelemetryEPMGear = { new Series(), new Series(), new Series(), new Series(), new Series(), new Series(), new Series() };
                Chart myTelemetryEPMGear = new Chart();",
                "System", "System.Collections.Generic");
            probe["distance"] = 5;

            // Five temperatures from 80 to 84 are passed with the further arguments 80, 20 and 0.
            // The Polynomial defined above throws when the sample count does not exceed the order.
            int best = (int)probe.Call("drawScatter", new double[] { 80, 81, 82, 83, 84 }, new double[] { 1, 2, 3, 2, 1 }, 80, 20, 0);

            // With no fit to use, the expected result is 80, the first value given.
            Assert.Equal(80, best);
        }
    }
}
