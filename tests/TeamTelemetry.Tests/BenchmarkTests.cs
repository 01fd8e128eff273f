/*
 * Runs both benchmark-loading click handlers on preset three-sample arrays and checks the minimum
 * labels they write. The handler text is joined, its namespace prefixes are stripped, and every
 * label and sample array it names is declared, so the handlers compile beside the small classes
 * declared in the probe. ShowDialog there returns false and both Load methods are empty, so no
 * file is read and the handlers see only the arrays the test sets.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace TeamTelemetry.Tests
{
    // The benchmark tab (TabWindow.Benchmark.cs Click_LoadBench1 and Click_LoadBench2): the loaded samples' max, average and min per value.
    public class BenchmarkTests
    {
        [Fact]
        public void MinimaAreTheLowestSamples()
        {
            // Removing the "System.Windows.Forms." and "Microsoft.Win32." prefixes lets qualified
            // names in the handlers bind to the local OpenFileDialog, Label and other classes
            // declared below.
            string load = (SourceMethod.Cut("TabWindow.Benchmark.cs", "Click_LoadBench1") + SourceMethod.Cut("TabWindow.Benchmark.cs", "Click_LoadBench2"))
                .Replace("System.Windows.Forms.", "").Replace("Microsoft.Win32.", "");
            // Each distinct lb_ identifier becomes a field declaration; Distinct keeps a label
            // used by both handlers from being declared twice, which would not compile.
            string labels = string.Join(", ", Regex.Matches(load, @"\blb_\w+").Select(m => m.Value).Distinct().Select(name => name + " = new Label()"));
            // Each mB1_ or mB2_ array is declared with length 3, the same as benchmarkCounter1 and
            // benchmarkCounter2, so the three-value arrays set below fit.
            string samples = string.Join(", ", Regex.Matches(load, @"\bmB[12]_\w+").Select(m => m.Value).Distinct().Select(name => name + " = new double[3]"));
            var probe = SourceMethod.Compile(load + @"
                public class RoutedEventArgs { }
                public class OpenFileDialog { public string Filter, InitialDirectory, FileName; public bool? ShowDialog() { return false; } }
                public class Label { public object Content, Foreground; }
                public class Axis { public double MinValue, MaxValue; }
                public class Chart { public List<Axis> AxisY = new List<Axis> { new Axis() }; }
                public class Series { public List<double> Values = new List<double>(); }
                public static class Brushes { public static readonly object Red = ""Red"", White = ""White""; }
                void LoadBenchmark1(string file) { }
                void LoadBenchmark2(string file) { }
                Label " + labels + @";
                double[] " + samples + @";
                Series[] SeriesCollectionGPUUsage = { new Series(), new Series() }, SeriesCollectionGPUPower = { new Series(), new Series() },
                    SeriesCollectionCPUUsage = { new Series(), new Series() }, SeriesCollectionFPS = { new Series(), new Series() },
                    SeriesCollectionTempFan = { new Series(), new Series(), new Series(), new Series() };
                Chart chart_GPUUsage = new Chart(), chart_GPUPower = new Chart(), chart_CPUUsage = new Chart(), chart_FPS = new Chart(), chart_TempFan = new Chart();
                int benchmarkCounter1 = 3, benchmarkCounter2 = 3;
                double T2max, T2min = 100, T2avgSum, T2maxH, T2minH = 100, T2avgSumH;",
                "System", "System.Collections.Generic");
            // A discrete card's power and a frame rate that stay above 100 throughout.
            foreach (string bench in new[] { "mB1_", "mB2_" })
            {
                // Every sample is above 100, so a minimum that started from 100 would report 100
                // rather than the lowest sample; the lowest power value sits in the middle of its
                // array and the lowest frame rate at the end.
                probe[bench + "GPUPower"] = new double[] { 180, 150, 200 };
                probe[bench + "FPS"] = new double[] { 120, 150, 110 };
            }

            // Both handlers take a sender and event arguments, and null is passed for each.
            probe.Call("Click_LoadBench1", null, null);
            probe.Call("Click_LoadBench2", null, null);

            // Expected minima: 150 from {180, 150, 200} and 110 from {120, 150, 110}, written with
            // " W" for power and no unit for frame rate.
            dynamic power1 = probe["lb_b1PowerMin"], power2 = probe["lb_b2PowerMin"], fps2 = probe["lb_b2FPSMin"];
            Assert.Equal("Min: 150 W", (string)power1.Content);
            Assert.Equal("Min: 150 W", (string)power2.Content);
            Assert.Equal("Min: 110", (string)fps2.Content);
        }
    }
}
