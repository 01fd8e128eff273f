/*
 * Calls the damper evaluation click handler with lap numbers typed as text and checks which stored
 * lap it draws. Shown writes -1 into lap 0 and 255 into lap 255 of the 256-row velocity array
 * before every call, so the first plotted value shows which row was read. A lap beyond the array
 * is expected to fall back to lap 0.
 */
using System.Collections.Generic;
using Xunit;

namespace TeamTelemetry.Tests
{
    // The vehicle-status damper evaluation (VehicleStatus.Eval_Click): the lap typed in its box is drawn as a trace and a histogram.
    public class DamperHistogramTests
    {
        /// <summary>
        /// The velocity array has 256 rows and one column, and Shown marks its first and last rows
        /// afresh each time, so every call starts from the same data.
        /// </summary>
        private const string Members = @"
            public class RoutedEventArgs { }
            public class TextBox { public string Text; }
            public class Trace { public List<double> Values = new List<double>(); }
            public class ColumnSeries { public string Title; public object Values; }
            public class ChartValues<T> : List<T> { }
            public class Chart { public List<object> Series = new List<object>(); public void Update(bool a, bool b) { } }
            public static class MainWindow { public static float[,] m_s_suspension3Velocity = new float[256, 1]; public static int m_s_TeleCntMax = 1; }
            TextBox TbSamplesLap = new TextBox();
            List<Trace> SeriesCollection3 = new List<Trace> { new Trace() };
            List<object> SeriesCollection = new List<object>();
            Chart MyChart3 = new Chart(), MyHistogramm = new Chart();
            string[] Labels;
            System.Func<double, string> Formatter;
            // The first sample drawn for the typed lap; lap 0 holds -1, the last stored lap 255.
            double Shown(string lap)
            {
                MainWindow.m_s_suspension3Velocity[0, 0] = -1;
                MainWindow.m_s_suspension3Velocity[255, 0] = 255;
                TbSamplesLap.Text = lap;
                Eval_Click(null, null);
                return SeriesCollection3[0].Values[0];
            }";

        [Fact]
        public void LapOutsideTheStoredLapsShowsLapZero()
        {
            SourceMethod.Probe window = SourceMethod.Compile(SourceMethod.Cut("VehicleStatus.xaml.cs", "Eval_Click") + Members,
                "System", "System.Collections.Generic");

            // 255 is the last row and is drawn as it is; 256 is one past the array and 40000 is
            // far past it, and both are expected to show lap 0's -1.
            Assert.Equal(255d, window.Call("Shown", "255"));
            Assert.Equal(-1d, window.Call("Shown", "256"));
            Assert.Equal(-1d, window.Call("Shown", "40000"));
        }
    }
}
