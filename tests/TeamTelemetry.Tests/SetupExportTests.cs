using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace TeamTelemetry.Tests
{
    // The setup export of the vehicle-status window (VehicleStatus.ButtonExportSetupClick) and the tab window: each export adds the
    // current setup as a new column to the track's file and keeps the setups stored there before.
    public class SetupExportTests
    {
        // The window's message boxes are named with their full WinForms path, which the probe cannot declare: they call the stand-in.
        private static string Members(string folder)
        {
            return SourceMethod.Cut("VehicleStatus.xaml.cs", "ButtonExportSetupClick").Replace("System.Windows.Forms.MessageBox", "MessageBox") + @"
            public class RoutedEventArgs { }
            public class TextBox { public string Text = ""Dry""; }
            public static class MessageBox { public static void Show(string text) { } }
            TextBox TbSetupComment = new TextBox();
            public static class MainWindow
            {
                public static string[] mTrack = { ""Monza"" };
                public static string pathSetupString = @""" + folder + @""", setupName = ""Race"";
                public static byte m_trackId, m_playerCarIndex;
                public static byte[] frontWing = { 5 }, rearWing = { 6 }, onThrottle = { 50 }, offThrottle = { 50 }, frontSuspension = { 3 },
                    rearSuspension = { 3 }, frontAntiRollBar = { 4 }, rearAntiRollBar = { 4 }, frontSuspensionHeight = { 2 },
                    rearSuspensionHeight = { 5 }, brakePressure = { 100 }, brakeBias = { 55 }, ballast = { 6 };
                public static float[] frontCamber = { -2.5f }, rearCamber = { -1f }, frontToe = { 0.05f }, rearToe = { 0.2f },
                    frontLeftTyrePressure = { 23f }, frontRightTyrePressure = { 23f }, rearLeftTyrePressure = { 21f },
                    rearRightTyrePressure = { 21f }, fuelLoad = { 10.5f };
            }";
        }

        [Fact]
        public void StoredSetupsSurviveAFileThatCannotBeCopied()
        {
            string folder = Path.Combine(Path.GetTempPath(), "setups" + Guid.NewGuid().ToString("N"));
            SourceMethod.Probe window = SourceMethod.Compile(Members(folder), "System", "System.IO", "System.Text", "System.Text.RegularExpressions");
            try
            {
                window.Call("ButtonExportSetupClick", null, null);
                string file = Path.Combine(folder, "Monza.csv");
                string stored = File.ReadAllText(file);

                // A file that ends part way through its rows fails to read.
                string cut = stored.Substring(0, stored.IndexOf("Front Wing Aero", StringComparison.Ordinal));
                File.WriteAllText(file, cut);
                window.Call("ButtonExportSetupClick", null, null);
                Assert.Equal(cut, File.ReadAllText(file));

                // A row with fewer fields than setups reads, but cannot be copied into the new file.
                string shortRow = stored.Replace("Front Wing Aero;5", "Front Wing Aero");
                File.WriteAllText(file, shortRow);
                window.Call("ButtonExportSetupClick", null, null);
                Assert.Equal(shortRow, File.ReadAllText(file));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        // The tab window's export of the same file (TabWindow.SetupTab.cs SetUpExportCSV).
        [Fact]
        public void EarlierSetupsSurviveTheExport()
        {
            string export = SourceMethod.Cut("TabWindow.SetupTab.cs", "SetUpExportCSV").Replace("System.Windows.Forms.MessageBox", "MessageBox");
            string setupArrays = string.Join(", ", Regex.Matches(export, @"MainWindow\.(\w+)\[\(int\)MainWindow\.m_playerCarIndex\]")
                .Select(m => m.Groups[1].Value).Distinct().Select(name => name + " = new float[1]"));
            var probe = SourceMethod.Compile(export + @"
                public class RoutedEventArgs { }
                public class TextBox { public string Text = ""new""; }
                public static class MessageBox { public static void Show(string text) { } }
                public static class MainWindow
                {
                    public static string[] mTrack = { ""Melbourne"" };
                    public static int m_trackId, m_playerCarIndex;
                    public static string pathSetupString = m_folder, setupName = ""new"";
                    public static float[] " + setupArrays + @";
                }
                static string m_folder;
                const string V = ""##.0"";
                TextBox tb_setupComment = new TextBox();",
                "System", "System.IO", "System.Linq", "System.Text", "System.Text.RegularExpressions");
            string folder = Path.Combine(Path.GetTempPath(), "setup-export-" + Guid.NewGuid().ToString("N"));
            probe["m_folder"] = folder;
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, "Melbourne.csv");
            try
            {
                // A file written before the fuel load row existed: the comment row follows the ballast row. Its comment stays.
                File.WriteAllText(file, "Melbourne\nSetup No;1;2\nSetup Name;a;b\nDate; 01.01.2021 10:00; 02.01.2021 10:00\n;\n"
                    + string.Concat(Enumerable.Repeat("Row;5;6\n", 21)) + ";good grip;fast\n");
                probe.Call("SetUpExportCSV", null, null);
                Assert.Equal(";good grip;fast;new", File.ReadAllLines(file).Last());

                // A file that cannot be read to its end is left as it is, not rewritten from what was read of it.
                string cut = "Melbourne\nSetup No;1;2\nSetup Name;a;b\n";
                File.WriteAllText(file, cut);
                probe.Call("SetUpExportCSV", null, null);
                Assert.Equal(cut, File.ReadAllText(file));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
