using System.IO;
using System.Linq;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Xunit;

namespace TeamTelemetry.Tests
{
    // The overall best sectors of the race and their holders, found again over all cars when a car's best sector got slower
    // (the "if (triggerS_Recalc)" block of Udp2021, cut alone: the whole packet method is too large to stand in for).
    public class BestSectorsTests
    {
        [Fact]
        public void RecalculationSkipsCarsWithoutABestSector()
        {
            string block = CSharpSyntaxTree.ParseText(File.ReadAllText(Path.Combine(SourceText.Root(), "src", "MainWindow_Udp2021.cs"))).GetRoot()
                .DescendantNodes().OfType<IfStatementSyntax>().First(s => s.Condition.ToString() == "triggerS_Recalc").ToFullString();
            var probe = SourceMethod.Compile("void Recalc() {" + block + @"}
                public class Lap { public double m_bestLapS1, m_bestLapS2, m_bestLapS3; public int m_currentLapInvalid_old; }
                public class Participant { public int m_driverId; }
                Lap[] m_car_data2 = Enumerable.Range(0, 22).Select(c => new Lap()).ToArray();
                Participant[] m_car_data4 = Enumerable.Range(0, 22).Select(c => new Participant { m_driverId = c + 50 }).ToArray();
                const int CARS = 22;
                bool triggerS_Recalc = true;
                double temp_verybestS1R, temp_verybestS2R, temp_verybestS3R;
                int m_bestS1_DriverID, m_bestS2_DriverID, m_bestS3_DriverID, m_bestS1_DriverIndex, m_bestS2_DriverIndex, m_bestS3_DriverIndex;", "System.Linq");
            // 20 cars with sectors; slots 20 and 21 hold no car and so no best sector (0).
            dynamic cars = probe["m_car_data2"];
            for (int car = 0; car < 20; car++)
            {
                cars[car].m_bestLapS1 = 30.0 + car;
                cars[car].m_bestLapS2 = 40.0 - car;
                cars[car].m_bestLapS3 = 25.0;
            }

            probe.Call("Recalc");

            Assert.Equal(30.0, probe["temp_verybestS1R"]);
            Assert.Equal(0, probe["m_bestS1_DriverIndex"]);
            Assert.Equal(21.0, probe["temp_verybestS2R"]);
            Assert.Equal(69, probe["m_bestS2_DriverID"]);
            Assert.Equal(25.0, probe["temp_verybestS3R"]);
        }
    }
}
