/*
 * Runs UpdateRacePrep over a 56-sample forecast in which the test marks some samples with session
 * type 10, and checks where the weather icons are placed. MainWindow.m_weatherForecastSample
 * refers to the same array as m_forecast, so changes made through the test are what the method
 * reads. With one marked sample its icon sits at left margin 30 in white; with nine, the ninth
 * icon sits at 740.
 */
using System.Linq;
using Xunit;

namespace TeamTelemetry.Tests
{
    // The race preparation tab's forecast (TabWindow.Update.cs UpdateRacePrep): the race samples charted, one weather icon over each.
    public class RacePrepWeatherTests
    {
        [Fact]
        public void IconsSpreadOverTheChart()
        {
            // Declares the nine icon fields, iconRaceWeather0 through iconRaceWeather8, in one
            // statement.
            string icons = string.Join(", ", Enumerable.Range(0, 9).Select(i => "iconRaceWeather" + i + " = new Icon()"));
            var probe = SourceMethod.Compile(SourceMethod.Cut("TabWindow.Update.cs", "UpdateRacePrep") + @"
                public class Sample { public int m_sessionType, m_trackTemperature, m_airTemperature, m_rainPercentage, m_timeOffset, m_weather; }
                public struct Thickness { public double Left; public Thickness(double left, double top, double right, double bottom) { Left = left; } }
                public class Icon { public object Kind, Foreground; public Thickness Margin; }
                public class Series { public List<double> Values = new List<double>(); }
                public class Chart { public void Update(bool animate, bool force) { } }
                public static class Brushes { public static readonly object Transparent = ""Transparent"", White = ""White""; }
                public static class MainWindow
                {
                    public static Sample[] m_weatherForecastSample = m_forecast;
                    public static object weatherSelect(int weather) { return weather; }
                }
                static Sample[] m_forecast = Enumerable.Range(0, 56).Select(i => new Sample()).ToArray();
                Icon " + icons + @";
                Series[] SeriesCollectionRacePrepWeatherInfo1 = { new Series(), new Series() }, SeriesCollectionRacePrepWeatherInfo2 = { new Series() };
                Chart myRacePrepWeatherInfo1 = new Chart(), myRacePrepWeatherInfo2 = new Chart();
                string[] LabelsX = new string[10];",
                "System", "System.Collections.Generic", "System.Linq");
            // Typed as dynamic so the test can set fields of the probe's Sample class without
            // knowing that type here.
            dynamic forecast = probe["m_forecast"];

            // A forecast with a single race sample: its icon sits at the chart's start.
            forecast[0].m_sessionType = 10;
            // Only sample 0 is marked, so only the first icon is checked.
            probe.Call("UpdateRacePrep");
            dynamic first = probe["iconRaceWeather0"];
            Assert.Equal(30.0, (double)first.Margin.Left);
            Assert.Equal("White", (string)first.Foreground);

            // Nine race samples: the last icon sits at the chart's end, 710 past the start.
            for (int k = 1; k < 9; k++)
            {
                // Samples 1 to 8 join sample 0, giving nine marked samples in a row.
                forecast[k].m_sessionType = 10;
            }
            probe.Call("UpdateRacePrep");
            dynamic last = probe["iconRaceWeather8"];
            // 740 is 30 + 710, the first icon's margin plus the span from the first icon to the
            // last.
            Assert.Equal(740.0, (double)last.Margin.Left);
        }
    }
}
