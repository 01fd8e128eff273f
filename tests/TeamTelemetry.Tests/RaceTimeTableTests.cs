/*
 * Checks the race timing table in two ways. The first test reads text only: it loads the XAML,
 * expects seven GridViewColumn elements, and for each simple binding requires an auto-property of
 * that name in RaceData.cs and an assignment to it in MainWindow.cs. The second compiles
 * RaceTableTiming with one car whose lap number is 0, then checks that it adds exactly one row.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Xunit;

namespace TeamTelemetry.Tests
{
    // The race timing table: each column of RaceTimeTable.xaml shows a RaceData property that MainWindow.cs fills where it builds the rows.
    public class RaceTimeTableTests
    {
        [Fact]
        public void EveryColumnShowsAPropertyTheRowsFill()
        {
            string src = Path.Combine(SourceText.Root(), "src");
            // Matching on LocalName ignores the XAML namespace, so columns are found whatever
            // prefix they carry.
            var columns = XDocument.Load(Path.Combine(src, "RaceTimeTable.xaml")).Descendants().Where(e => e.Name.LocalName == "GridViewColumn").ToList();
            string rowClass = File.ReadAllText(Path.Combine(src, "RaceData.cs"));
            string rowBuilder = File.ReadAllText(Path.Combine(src, "MainWindow.cs"));

            // Adding a column to the XAML or removing one changes this count, and the test then
            // fails.
            Assert.Equal(7, columns.Count);
            foreach (XElement column in columns)
            {
                // Only the exact form "{Binding Name}" matches; a binding with Path=, Mode or a
                // converter fails the next assertion. The first match in the column's markup is
                // used.
                Match binding = Regex.Match(column.ToString(), "\\{Binding (\\w+)\\}");
                Assert.True(binding.Success, column.Attribute("Header").Value + " shows no row property");
                string property = binding.Groups[1].Value;
                // The property must be written with single spaces exactly as "public <type> Name {
                // get; set; }".
                Assert.Matches("public \\w+ " + property + " \\{ get; set; \\}", rowClass);
                // \b keeps a longer name from counting: "ColorDriverS1 = " does not satisfy the
                // check for DriverS1.
                Assert.Matches("\\b" + property + " = ", rowBuilder);
            }
        }

        // RaceTableTiming builds the row of a car still on lap 0.
        [Fact]
        public void BuildsTheRowOfACarOnLapZero()
        {
            // RaceTableTiming plus the members it refers to, each array sized for one car.
            // m_driverStatus starts at 1, m_sessionType at 10 and m_num_cars_calc at 1, and the
            // time formatters return "".
            var probe = SourceMethod.Compile(SourceMethod.Cut("MainWindow.cs", "RaceTableTiming") + @"
                public class SolidColorBrush { }
                public static class Brushes { public static SolidColorBrush Magenta, Green, White, Red, Yellow, Black, DarkGreen; }
                public class Lap { public int m_currentLapNum; public double m_AnzahlPit, m_carPosition, m_sector1TimeShow, m_sector2TimeShow, m_sector3Time,
                    m_currentLapInvalid, m_sector, m_resultStatus, m_timer, m_pitStatus, m_driverStatus = 1, m_lastLapTime, m_bestLapTime, m_lapDistance,
                    m_driverWarnings, m_penalties, m_gridPosition; }
                public class Status { public int m_tyreVisualCompound, m_TypTyreHist1, m_TypTyreHist2, m_TypTyreHist3, m_TypTyreHist4, m_TypTyreHist5,
                    m_TypTyreHist6, m_TypTyreHist7, m_TypTyreHist8, m_TyreHist1, m_TyreHist2, m_TyreHist3, m_TyreHist4, m_TyreHist5, m_TyreHist6,
                    m_TyreHist7, m_TyreHist8; }
                public class Participant { public int m_teamId, m_driverId; }
                public class RaceData { public object DriverPos, DriverName, ColorDriverName, DriverS1, ColorS1, DriverS2, ColorS2, DriverS3, ColorS3,
                    DriverLastLap, ColorLastLap, DriverDiff, DriverWarnings, DriverPenalty, DriverBestLap, ColorBestLap, DriverTyres1, DriverTyresHist1,
                    DriverTyres2, DriverTyresHist2, DriverTyres3, DriverTyresHist3, DriverTyres4, DriverTyresHist4, DriverTyres5, DriverTyresHist5,
                    DriverTyres6, DriverTyresHist6, DriverTyres7, DriverTyresHist7, DriverTyres8, DriverTyresHist8, DriverGridPos, DriverTeam, DriverLap; }
                public class Table { public List<object> Items = new List<object>(); }
                public class TimingWindow { public Table LstNamesTemp = new Table(); }
                TimingWindow windowRaceTimingTable = new TimingWindow();
                List<RaceData> raceData_temp = new List<RaceData>();
                Lap[] m_car_data2 = { new Lap() };
                Status[] m_car_data7 = { new Status() };
                Participant[] m_car_data4 = { new Participant() };
                int[] m_Platz = new int[2];
                byte[,] data_invalid = new byte[1, 1];
                string[] driverName = new string[1], mTeam = new string[1];
                object[] mTyreImg = new object[1];
                double[] temp_bestS1R = new double[1], temp_bestS2R = new double[1], temp_bestS3R = new double[1];
                double temp_verybestS1R, temp_verybestS2R, temp_verybestS3R, temp_FastestLapTime;
                SolidColorBrush colorDriver, background_Color, temp_bestS1Color, temp_bestS2Color, temp_bestS3Color, m_LastLapColor, m_bestLapColor;
                bool triggerRaceTable, pTakeColor, pTakeColorTeammate, pLiveTimingDelta;
                int counterTrigger, m_num_cars_calc = 1, m_leader_DriverID, m_sessionType = 10;
                string timeFormat(double s) { return """"; }
                string timeFormatS(double s) { return """"; }
                string timeFormatDelta(double d) { return """"; }", "System", "System.Collections.Generic");

            // Car index 0, whose m_currentLapNum stays 0.
            probe.Call("RaceTableTiming", 0);

            // The single car yields exactly one row in raceData_temp.
            Assert.Single((System.Collections.IList)probe["raceData_temp"]);
        }
    }
}
